/*
 * Tracks timed event buffs and server-pushed event data. Buffs in m_UsedBuffList count down by
 * real time in BuffTimeUpdate and are queried by table UID or category. Network event structures
 * are collected per packet type through AddEventBuff. RefreshBuffValues then turns the EVENT_GAME
 * events that are active at server time into BuffEffectValue entries in the static
 * m_dicGameTotalBuff, which GetInGameBuffValue and GetEventAttendanceValue read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventBuffTableInfo
{
	public int					m_nUID;
	public eEventBuffType		m_eBuffType;
	public string				m_strName;
	public string				m_strDesc;
}

public class EventBuffDataInfo
{
	public EventBuffTableInfo	m_cEventBuffTableInfo;
	public int					m_nCategory;
	public int					m_nBuffValue;
	public float				m_fDurationTime;
	public float				m_fStartTime;

	public EventBuffDataInfo()
	{
		// The countdown starts from creation time; BuffTimeUpdate then measures elapsed time from
		// this stamp.
		m_fStartTime = RealTime.time;
	}
}

public class BuffEffectValue
{
	public eEventBuffCategory m_eCategory;
	public int	m_nBuffPer;
	public int	m_nBuffAddCount;
	public int	m_nBuffCost;

	public int m_nCode;
	public long m_lEndTime;
	public string m_strEventTitle;
	public string m_strEventContents;

	/// <summary>
	/// Defaults to an INC_PER category with all amounts at zero, so any amount
	/// SetCategoryInGameValue does not touch stays zero.
	/// </summary>
	public BuffEffectValue()
	{
		m_eCategory = eEventBuffCategory.INC_PER; 
		m_nBuffPer = 0;	
		m_nBuffAddCount = 0;	
		m_nBuffCost = 0; 
		m_nCode = 0;
		m_lEndTime  = 0;
		m_strEventTitle = string.Empty;
		m_strEventContents = string.Empty;
	}
}

public class EventBuffManager : BaseListManager<EventBuffManager, EventBuffTableInfo, int>
{
	public static float BUFF_PER_CALC;
	private List<EventBuffDataInfo> m_UsedBuffList = new List<EventBuffDataInfo>();

	//Network Event
	private Dictionary<eEVENT_PACKETTYPE,List<StructureBase>> m_dicEventBuff = new Dictionary<eEVENT_PACKETTYPE, List<StructureBase>>();

    public EventBuffManager()
	{

	}

	// 인게임 보유 임시 버프효과  Dictionary 
	public static Dictionary<eEventBuffType, List<BuffEffectValue>> m_dicGameTotalBuff = new Dictionary<eEventBuffType, List<BuffEffectValue>>();

	/// <summary>
	/// Structures of one packet type accumulate in arrival order until ClearEventBuffList empties
	/// that type's list; the key itself is kept.
	/// </summary>
	public void AddEventBuff(eEVENT_PACKETTYPE _Type, StructureBase _structure)
	{
		if(m_dicEventBuff == null)
			return;
		if(m_dicEventBuff.ContainsKey(_Type))
		{
			m_dicEventBuff[_Type].Add(_structure);
		}
		else
		{
			List<StructureBase> structList = new List<StructureBase>();
			structList.Add(_structure);
			m_dicEventBuff.Add(_Type, structList);
		}
	}

	public void ClearEventBuffList(eEVENT_PACKETTYPE _Type)
	{
		if(m_dicEventBuff == null)
			return;
		if(m_dicEventBuff.ContainsKey(_Type))
		{
			m_dicEventBuff[_Type].Clear();
		}

	}

	private List<StructureBase> GetEventBuff(eEVENT_PACKETTYPE _Type)
	{
		if(m_dicEventBuff.ContainsKey(_Type))
			return m_dicEventBuff[_Type];
		return null;
	}

    /// <summary>
    /// Each call subtracts the time elapsed since the previous stamp from the remaining duration
    /// and moves the stamp to now. For example, a duration of 10 with a stamp at 100, updated at
    /// 103, leaves 7 with a stamp of 103.
    /// </summary>
    public void BuffTimeUpdate()
    {
        float fTimeGap = 0;

		EventBuffDataInfo info = null;
		for(int i = 0; i < m_UsedBuffList.Count; i++ )
		{
			info = m_UsedBuffList[i];

			if( null == info )
			{
				continue;
			}

			fTimeGap = RealTime.time - info.m_fStartTime;
			info.m_fDurationTime = info.m_fDurationTime - fTimeGap;

			if(info.m_fDurationTime <= 0)	
			{
				m_UsedBuffList.Remove(info);
				// Stepping the index back after removal keeps the element that shifted into slot i
				// from being skipped.
				i--;
						
			}
			else
			{
				info.m_fStartTime = RealTime.time;	
			}
		}
    }

	/// <summary>
	/// Buffs are matched by table UID against the enum's integer value. With values 5 and 8,
	/// overlapping returns 13 and non-overlapping returns 8; when nothing matches, the result is 0.
	/// </summary>
	public int GetValueByBuffType( eEventBuffType _eType, bool _bOverlapping = true )
	{
		int nReturnValue = 0;
		int nBuffType = (int)_eType;

		foreach( EventBuffDataInfo info in m_UsedBuffList )
		{
			if( null == info )
			{
				continue;
			}

			if( info.m_cEventBuffTableInfo.m_nUID == nBuffType )
			{
				if( true == _bOverlapping )
				{
					nReturnValue += info.m_nBuffValue;
				}
				else
				{
					nReturnValue = Mathf.Max(nReturnValue, info.m_nBuffValue);
				}
			}
		}

		return nReturnValue;
	}

	/// <summary>
	/// Only the first buff in list order with that category is returned.
	/// </summary>
	public EventBuffDataInfo GetBuffByCategory(eEventBuffCategory _eType)
	{
		foreach( EventBuffDataInfo info in m_UsedBuffList )
		{
			if( info.m_nCategory == (int)_eType )
			{
				return info;
			}
		}

		return null;
	}

	public void RemoveBuffByCategory ( eEventBuffCategory _eType )
	{

		for(int i = 0; i < m_UsedBuffList.Count; i++)
		{
			if(m_UsedBuffList[i].m_nCategory == (int)_eType)
			{
				m_UsedBuffList.RemoveAt(i);
				i--;
			}
		}
	}

	public void RefreshBuffValues(eEVENT_PACKETTYPE _eEventPacketType)
	{

		List<StructureBase> structList = GetEventBuff (_eEventPacketType);
		if(structList == null)
			return;

		// The loop works on a copy, so calls to AddEventBuff or ClearEventBuffList during
		// processing do not alter what is iterated.
		List<StructureBase> copyStructBaseList = new List<StructureBase>(structList);
		System.DateTime currentTime = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;

		switch ( _eEventPacketType ) 
		{
		// Only EVENT_GAME does any work; the other packet types return without changing anything.
		case eEVENT_PACKETTYPE.EVENT_BILLING:
			{
			}
			break;
		case eEVENT_PACKETTYPE.EVENT_PURCHASE:
			{
				
			}
			break;
		case eEVENT_PACKETTYPE.EVENT_PUSH:
			{
				
			}
			break;
		case eEVENT_PACKETTYPE.EVENT_GAME:
			{

				// 이벤트 시간이 끝난다면, 적용시키지말기. 
				m_dicGameTotalBuff.Clear();
				for(int i =0; i < copyStructBaseList.Count; i++)
				{
					EventGame eventGame =copyStructBaseList[i] as EventGame;
					if(eventGame != null)
					{
						DateTime ts_Start = Common.Util.GetDateTime(eventGame.startDate);
						DateTime ts_End = Common.Util.GetDateTime(eventGame.endDate);

						TimeSpan calc_ts_Start  = currentTime - ts_Start;
						TimeSpan calc_ts_End  = currentTime - ts_End;

						// An event applies only when the server time is at or after its start and
						// strictly before its end.
						if(0 <= calc_ts_Start.TotalMinutes)
						{
							if(0 > calc_ts_End.TotalMilliseconds)
							{
								SetCategoryInGameValue(eventGame, eventGame.endDate );
							}
						}
					}
				}
			}
			break;
		}
	}


	private void SetCategoryInGameValue(EventGame _eventGame, long _tsEnd )
	{
		BuffEffectValue bufeValue = new BuffEffectValue();
		bufeValue.m_nCode =  _eventGame.code;
		bufeValue.m_eCategory = (eEventBuffCategory)_eventGame.category;
		bufeValue.m_lEndTime =  _tsEnd;
		bufeValue.m_strEventTitle = _eventGame.eventTitle;
		bufeValue.m_strEventContents = _eventGame.eventContents;


        // The sign of count is discarded, and the category decides the direction. For example,
        // count -30 with category 11 gives m_nBuffPer -30, and any category outside 1-3 and 11-13
        // leaves every amount at zero.
        int nCount = Mathf.Abs(_eventGame.count);
		switch(_eventGame.category)
		{
		// 증가
		case 1: bufeValue.m_nBuffPer	+= nCount; 			break; 	
		case 2: bufeValue.m_nBuffAddCount +=  nCount; 	break; 	
		case 3: bufeValue.m_nBuffCost +=  nCount; 		break; 
		// 감소
		case 11: bufeValue.m_nBuffPer -= nCount; 		break; 	
		case 12: bufeValue.m_nBuffAddCount -= nCount; 	break; 	
		case 13: bufeValue.m_nBuffCost -=  nCount; 		break; 
		}
		// Only an upper cap applies, so count 150 with category 1 yields 100, while decreases can
		// go below zero.
		bufeValue.m_nBuffPer = ( 100 <= bufeValue.m_nBuffPer ) ? 100 : bufeValue.m_nBuffPer;

		// Entries are grouped by the event's content cast to eEventBuffType, and several active
		// events of one content each add their own entry.
		eEventBuffType eType = (eEventBuffType)_eventGame.content;
		if(m_dicGameTotalBuff.ContainsKey(eType))
		{
			m_dicGameTotalBuff[eType].Add(bufeValue);
		}
		else
		{
			List<BuffEffectValue> bufeList = new List<BuffEffectValue>();
			bufeList.Add(bufeValue);
			m_dicGameTotalBuff.Add( eType, bufeList);
		}
	}

	public List<BuffEffectValue> GetInGameBuffValue(eEventBuffType _Type)
	{
		if(m_dicGameTotalBuff.ContainsKey(_Type))
			return m_dicGameTotalBuff[_Type];
		return null;
	}


	/// <summary>
	/// Returns the first ATTENDANCE entry whose event code equals _nEventIndex, reading the list
	/// through the singleton instance, or null when none matches.
	/// </summary>
	public BuffEffectValue GetEventAttendanceValue(int _nEventIndex)
	{

		List<BuffEffectValue> atteList = EventBuffManager.getInstance().GetInGameBuffValue(eEventBuffType.ATTENDANCE);

		if(atteList != null)
		{
			for(int i =0; i <atteList.Count ; i++)
			{
				if(atteList[i].m_nCode ==_nEventIndex)
					return atteList[i];
			}
		}

		return null;

	}



}
