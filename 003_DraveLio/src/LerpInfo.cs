/*
 * Plain holder for an origin width, a goal width and a per-tick increase, all zeroed on
 * construction.
 */
using UnityEngine;

public class LerpInfo 
{
	public int m_nOriginWidth;
	public int m_nGoalWidth;
	public float m_fIncreaseTickValue;

	public LerpInfo()
	{
		m_nOriginWidth = m_nGoalWidth = 0;
		m_fIncreaseTickValue = 0f;
	}
}
