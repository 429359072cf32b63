/*
 * Base component for a world boss's appearance event. Awake builds a one-slot delegate table whose
 * slot 0 runs BossAppear. Every frame, Update casts the current BossEvent to int and calls the
 * handler in that slot when one is set. Subclasses override BossAppear, Init and Update to add
 * their own behaviour.
 */
using UnityEngine;
using Common;

public class InGameWorldBoss : MonoBehaviour
{
	public delegate void delegateEvent();

	public delegateEvent[]			m_delEvent;

	protected Transform				m_tmTM;

	protected eAPPEAR_EVENT			m_eEvent;
	protected bool					m_bEventPlay;
	protected bool					m_bAppearEventFinish;
	public    bool					m_bAllEventEnd;

	public eAPPEAR_EVENT BossEvent
	{
		set { m_eEvent = value; }
		get { return m_eEvent; }
	}

	public bool IsAppearEventFinish
	{
		set { m_bAppearEventFinish = value; }
		get { return m_bAppearEventFinish; }
	}

	public virtual void Awake()
	{
		// The table has one entry, so only an event whose integer value is 0 has a slot.
		m_delEvent = new delegateEvent[1];
		m_delEvent[0] = BossAppear;
		m_bEventPlay = false;
		m_bAppearEventFinish = false;
	}

	public virtual void Start()
	{

	}

	public virtual void Init()
	{

	}

	public virtual void Update()
	{
		if(null != m_delEvent)
		{
			// The null check skips a cleared slot but not an index outside the array.
			if(null != m_delEvent[(int)m_eEvent])
			{
				m_delEvent[(int)m_eEvent]();
			}
		}
	}

	protected virtual void BossAppear()
	{

	}
}
