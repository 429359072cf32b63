using UnityEngine;

/// <summary>
/// Counts a recovery timer down in real time: ACTION_POINT ticks GlobalVariables.g_nActionPointSec
/// and SAIL_POINT ticks GlobalVariables.g_nSailRemainSec, one second at a time, down to 0. Init
/// restarts the second count from now; UpdateTimer is called every frame.
/// </summary>
public class UITimer
{
	public enum eTimerType
	{
		ACTION_POINT = 0,
		SAIL_POINT,
	}

	private eTimerType m_eType;
	private double m_dLastInterval;
	private double m_dElapsed;

	public UITimer(eTimerType _eType)
	{
		m_eType = _eType;
		Init();
	}

	public void Init()
	{
		m_dLastInterval = Time.realtimeSinceStartup;
		m_dElapsed = 0;
	}

	public void UpdateTimer()
	{
		double currTime = Time.realtimeSinceStartup;
		m_dElapsed += currTime - m_dLastInterval;
		m_dLastInterval = currTime;

		while (m_dElapsed >= 1.0)
		{
			m_dElapsed -= 1.0;
			switch (m_eType)
			{
				case eTimerType.ACTION_POINT:
					if (GlobalVariables.g_nActionPointSec > 0)
						GlobalVariables.g_nActionPointSec--;
					break;
				case eTimerType.SAIL_POINT:
					if (GlobalVariables.g_nSailRemainSec > 0)
						GlobalVariables.g_nSailRemainSec--;
					break;
			}
		}
	}
}
