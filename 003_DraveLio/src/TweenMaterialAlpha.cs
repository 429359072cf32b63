using UnityEngine;

/// <summary>Tweens the alpha of the renderer's material from "from" to "to".</summary>
public class TweenMaterialAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private Material m_cMaterial = null;

	public float alpha
	{
		get
		{
			if (m_cMaterial == null && GetComponent<Renderer>() != null)
				m_cMaterial = GetComponent<Renderer>().material;
			return m_cMaterial != null ? m_cMaterial.color.a : 0f;
		}
		set
		{
			if (m_cMaterial == null && GetComponent<Renderer>() != null)
				m_cMaterial = GetComponent<Renderer>().material;
			if (m_cMaterial == null)
				return;
			Color c = m_cMaterial.color;
			c.a = value;
			m_cMaterial.color = c;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
