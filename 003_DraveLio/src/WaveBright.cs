using UnityEngine;

/// <summary>The white flash between waves: Play fades the sprite in and out.</summary>
public class WaveBright : MonoBehaviour
{
	public UISprite m_sprBright = null;
	public float m_fTime = 0.5f;
	private float m_fElapsed = -1f;

	public void Play()
	{
		m_fElapsed = 0f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_fElapsed < 0f || m_sprBright == null)
			return;
		m_fElapsed += Time.deltaTime;
		float fRate = m_fElapsed / m_fTime;
		m_sprBright.alpha = fRate < 1f ? fRate : Mathf.Max(0f, 2f - fRate);
		if (fRate >= 2f)
		{
			m_fElapsed = -1f;
			gameObject.SetActive(false);
		}
	}
}
