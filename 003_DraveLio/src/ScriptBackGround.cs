using UnityEngine;

/// <summary>A scrolling battle background layer; it scrolls while the camera walks.</summary>
public class ScriptBackGround : MonoBehaviour
{
	public float m_fScrollSpeed = 0.1f;
	private Renderer m_cRenderer = null;
	private float m_fOffset = 0f;

	void Awake()
	{
		m_cRenderer = GetComponent<Renderer>();
	}

	void Update()
	{
		if (m_cRenderer == null || GlobalVariables.g_bIsMovingWave == false)
			return;
		m_fOffset += Time.deltaTime * m_fScrollSpeed;
		m_cRenderer.material.mainTextureOffset = new Vector2(m_fOffset, 0f);
	}
}
