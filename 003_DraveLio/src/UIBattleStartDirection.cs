using UnityEngine;

/// <summary>
/// The wave banner ("WAVE n"). While it is on screen the mode's Update waits; it removes itself
/// after m_fShowTime seconds.
/// </summary>
public class UIBattleStartDirection : MonoBehaviour
{
	public UILabel m_lblWave = null;
	public float m_fShowTime = 1.5f;
	[HideInInspector]
	public int m_WaveCount = 0;

	private float m_fElapsed = 0f;

	public void Show(int _nWave)
	{
		m_WaveCount = _nWave;
		m_fElapsed = 0f;
		if (m_lblWave != null)
			m_lblWave.text = _nWave.ToString();
		gameObject.SetActive(true);
	}

	void Update()
	{
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed >= m_fShowTime)
			Destroy(gameObject);
	}
}
