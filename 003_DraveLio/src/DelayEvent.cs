using UnityEngine;

/// <summary>
/// A function run once after a delay. StartDelay arms it; the owner calls UpdateDelayTime every
/// frame, and when the delay has passed the function runs with the arguments given to StartDelay.
/// </summary>
public class DelayEvent
{
	public delegate void DelayFunction(params object[] _arglist);

	public bool m_bStartDelay = false;
	private DelayFunction m_dgFunction = null;
	private float m_fDelayTime = 0f;
	private float m_fElapsedTime = 0f;
	private object[] m_arrArgs = null;

	public DelayEvent(DelayFunction _dgFunction)
	{
		m_dgFunction = _dgFunction;
	}

	public void StartDelay(float _fDelayTime, object[] _arrArgs)
	{
		m_fDelayTime = _fDelayTime;
		m_fElapsedTime = 0f;
		m_arrArgs = _arrArgs;
		m_bStartDelay = true;
	}

	public void UpdateDelayTime()
	{
		if (m_bStartDelay == false)
			return;

		m_fElapsedTime += Time.deltaTime * Time.timeScale;
		if (m_fElapsedTime >= m_fDelayTime)
		{
			m_bStartDelay = false;
			if (m_dgFunction != null)
				m_dgFunction(m_arrArgs ?? new object[0]);
		}
	}
}
