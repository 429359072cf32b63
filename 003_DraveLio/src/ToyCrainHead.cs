/*
 * Each frame moves this object to the linked crane's head position, doing nothing without one.
 */
using UnityEngine;

public class ToyCrainHead : MonoBehaviour 
{
	private Transform		m_tm;

	public ToyCrain m_cToyCrain;

	void Awake()
	{
		m_tm = gameObject.transform;
	}

	void Update()
	{
		if(m_tm == null) return;

		if(m_cToyCrain == null) return;

		m_tm.position = m_cToyCrain.m_vTargetPos;
	}
}
