using UnityEngine;

/// <summary>
/// Counts the number on its UILabel up (or down) to the value set with SetNumber, in m_fTime
/// seconds, keeping the label's prefix (e.g. "X ").
/// </summary>
public class UpdateNumber : MonoBehaviour
{
	public string m_strPrefix = "X ";
	public float m_fTime = 0.5f;

	private UILabel m_lblNumber = null;
	private int m_nFrom = 0;
	private int m_nTo = 0;
	private float m_fElapsed = 0f;

	void Awake()
	{
		m_lblNumber = GetComponent<UILabel>();
	}

	public void SetNumber(int _nNumber)
	{
		m_nFrom = m_nTo;
		m_nTo = _nNumber;
		m_fElapsed = 0f;
	}

	void Update()
	{
		if (m_lblNumber == null || m_fElapsed >= m_fTime)
			return;
		m_fElapsed += Time.deltaTime;
		int nValue = (int)Mathf.Lerp(m_nFrom, m_nTo, Mathf.Clamp01(m_fElapsed / m_fTime));
		m_lblNumber.text = m_strPrefix + nValue;
	}
}
