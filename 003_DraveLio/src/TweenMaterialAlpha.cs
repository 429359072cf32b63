using UnityEngine;

/// <summary>Tweens the alpha of the renderer's material from "from" to "to".</summary>
public class TweenMaterialAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private Material m_cMaterial = null;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (m_cMaterial == null && GetComponent<Renderer>() != null)
			m_cMaterial = GetComponent<Renderer>().material;
		if (m_cMaterial == null)
			return;
		Color c = m_cMaterial.color;
		c.a = Mathf.Lerp(from, to, factor);
		m_cMaterial.color = c;
	}
}
