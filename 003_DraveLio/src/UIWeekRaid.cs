using UnityEngine;

/// <summary>
/// The week raid panel of the raid screen: the day slots and the detail panel of the day pressed
/// (its difficulties and join).
/// </summary>
public class UIWeekRaid : MonoBehaviour
{
	public UISelectDay m_cSelectDay = null;
	public UIDetailDayInfo m_cDetailDayInfo = null;

	/// <summary>
	/// Shows the panel and asks the server for its active weekday (the charge reply), whose slot is
	/// today's.
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("charge", SetToday);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("charge");
	}

	void SetToday(params object[] _arglist)
	{
		m_cSelectDay.SetToday(UserInfo.getInstance().m_nActiveWeekDay);
	}

	// A day slot's press: the detail panel shows that weekday's raids, and the stage its join enters.
	void OnSelectDay(GameObject _gObjsender)
	{
		m_cDetailDayInfo.m_nTargetWeekDay = m_cSelectDay.GetWeekDay(_gObjsender.GetComponent<UISelectDaySlot>());
		m_cDetailDayInfo.Init();

		WeekRaidInfo cWeekRaidInfo = ManagerBase<WeekRaidManager>.getInstance().getItem<WeekRaidInfo>(0, m_cDetailDayInfo.m_nWeekRaidUID);
		m_cDetailDayInfo.m_cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, cWeekRaidInfo.m_nStageUID);
	}
}
