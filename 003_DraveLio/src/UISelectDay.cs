using System;
using UnityEngine;

/// <summary>
/// The day slots of the week raid, one a weekday in COMMONTYPE.eDayOfWeek's order (the first slot
/// SUNDAY = 1); one of them is today's.
/// </summary>
public class UISelectDay : MonoBehaviour
{
	public UISelectDaySlot[] m_arrDaySlotList = new UISelectDaySlot[0];

	/// <summary>Flags today's slot, the one of the server's active weekday.</summary>
	public void SetToday(int _nActiveWeekDay)
	{
		for (int i = 0; i < m_arrDaySlotList.Length; i++)
		{
			m_arrDaySlotList[i].TODAYSLOT = GetWeekDay(m_arrDaySlotList[i]) == _nActiveWeekDay;
		}
	}

	/// <summary>The weekday (eDayOfWeek) the slot stands for.</summary>
	public int GetWeekDay(UISelectDaySlot _cSlot)
	{
		return Array.IndexOf(m_arrDaySlotList, _cSlot) + 1;
	}
}
