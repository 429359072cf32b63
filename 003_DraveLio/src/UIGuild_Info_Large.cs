/*
 * Builds the slots of the member and join-request lists from m_dicMemberList and
 * m_cGuildJoinRequestList, which callers fill before calling Refresh. Each rebuild destroys the
 * old slots of the chosen list and clones m_gObjOriSlot under the table again, so the slot lists
 * only ever hold the current slots. Both kinds of slot share one table, which is laid out again
 * after every refresh. Refresh reads CommunityInstance.m_cMyGuild_Info_All.grade with no null
 * check, so the account must have a guild before it is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The member page of the guild management screen: one large slot for each guild member and,
/// for the leaders, one for each join request. The lists are rebuilt by Refresh, wholly or only
/// the part that changed.
/// </summary>
public class UIGuild_Info_Large : MonoBehaviour
{
	public enum eRefreshType
	{
		All,
		Member,
		Request,
	}

	public UIScrollView m_cScrollView;
	public UITable m_cTable;
	public GameObject m_gObjOriSlot;

	[HideInInspector]
	public Dictionary<long, GuildMember> m_dicMemberList = new Dictionary<long, GuildMember>();

	[HideInInspector]
	public List<GuildRequest> m_cGuildJoinRequestList = new List<GuildRequest>();

	[HideInInspector]
	public List<UIGuild_Slot_Large> m_cGuildSlotList = new List<UIGuild_Slot_Large>();

	private List<UIGuild_Slot_Large> m_cRequestSlotList = new List<UIGuild_Slot_Large>();

	public void Refresh(eRefreshType _eType)
	{
		// The cast relies on the server grades following the enum order: 0 is the leader, 1 a
		// second leader and 2 a normal member.
		UIGuild_Main.eGuildAuthorityType eMyAuth = (UIGuild_Main.eGuildAuthorityType)CommunityInstance.m_cMyGuild_Info_All.grade;

		if (_eType == eRefreshType.All || _eType == eRefreshType.Member)
			RefreshMembers(eMyAuth);

		if (_eType == eRefreshType.All || _eType == eRefreshType.Request)
			RefreshRequests(eMyAuth);

		// The table is repositioned once after both lists are rebuilt, so a member-only refresh
		// still lays out the request slots below it; the scroll view then goes back to its start.
		m_cTable.Reposition();
		m_cScrollView.ResetPosition();
	}

	private void RefreshMembers(UIGuild_Main.eGuildAuthorityType _eMyAuth)
	{
		ClearSlots(m_cGuildSlotList);

		// Counted in a pass of its own so that every member slot gets the same flag: with two
		// second leaders the flag is true on all slots, with one it is false on all.
		int nSecondLeader = 0;
		foreach (KeyValuePair<long, GuildMember> pair in m_dicMemberList)
		{
			if (pair.Value != null && pair.Value.grade == (int)UIGuild_Main.eGuildAuthorityType.EGMT_SECOND_LEADER)
				nSecondLeader++;
		}

		foreach (KeyValuePair<long, GuildMember> pair in m_dicMemberList)
		{
			GuildMember cMember = pair.Value;
			if (cMember == null)
				continue;

			stGuildSlotInfo_Large stInfo = new stGuildSlotInfo_Large();
			stInfo.Init();
			stInfo.m_lUserSeq = cMember.userSeq;
			stInfo.m_nGameDB = cMember.gameDB;
			stInfo.m_strAccountName = cMember.nickName;
			stInfo.m_nAccountLv = cMember.accLevel;
			stInfo.m_eAuthType = (UIGuild_Main.eGuildAuthorityType)cMember.grade;
			stInfo.m_nGainGuildExp = cMember.guildMemberExp;
			stInfo.m_nRepresentUID = cMember.representChar;
			stInfo.m_nRepresendAvatar = cMember.representAvatar;
			// A guild has room for two second leaders.
			stInfo.m_bIsFullSecondLeaderSpace = nSecondLeader >= 2;

			// The name carries the userSeq, such as "Member_1024", which keeps member and request
			// slots apart in the hierarchy.
			UIGuild_Slot_Large cSlot = AddSlot(string.Format("Member_{0}", cMember.userSeq));
			cSlot.SetGuildSlot(UIGuild_Slot_Large.eGuildSlotType.EGST_GUILD_MEMBER_INFO, stInfo, _eMyAuth);
			m_cGuildSlotList.Add(cSlot);
		}
	}

	/// <summary>
	/// Join requests are listed to the leader and second leaders only.
	/// </summary>
	private void RefreshRequests(UIGuild_Main.eGuildAuthorityType _eMyAuth)
	{
		ClearSlots(m_cRequestSlotList);
		// The old request slots are cleared before this check, so a normal member is left with no
		// request slots at all.
		if (_eMyAuth == UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER)
			return;

		for (int i = 0; i < m_cGuildJoinRequestList.Count; ++i)
		{
			GuildRequest cRequest = m_cGuildJoinRequestList[i];
			if (cRequest == null)
				continue;

			stGuildSlotInfo_Large stInfo = new stGuildSlotInfo_Large();
			stInfo.Init();
			stInfo.m_lUserSeq = cRequest.requestUserSeq;
			stInfo.m_nGameDB = cRequest.requestGameDb;
			stInfo.m_strAccountName = cRequest.nickName;
			stInfo.m_nAccountLv = cRequest.level;
			stInfo.m_nRepresentUID = cRequest.representChar;
			stInfo.m_nRepresendAvatar = cRequest.representAvatar;

			UIGuild_Slot_Large cSlot = AddSlot(string.Format("Request_{0}", cRequest.requestUserSeq));
			cSlot.SetGuildSlot(UIGuild_Slot_Large.eGuildSlotType.EGST_GUILD_LEADER_REQUEST_JOIN, stInfo, _eMyAuth);
			m_cRequestSlotList.Add(cSlot);
		}
	}

	private UIGuild_Slot_Large AddSlot(string _strName)
	{
		// AddChild clones the template under the table, and the clone is activated on the next
		// line because it copies the template's active state.
		GameObject gObj = NGUITools.AddChild(m_cTable.gameObject, m_gObjOriSlot);
		gObj.name = _strName;
		gObj.SetActive(true);
		return gObj.GetComponent<UIGuild_Slot_Large>();
	}

	private void ClearSlots(List<UIGuild_Slot_Large> _listSlot)
	{
		// Destroy takes the whole slot GameObject, not only its component; null entries are
		// skipped, and the list is emptied afterwards either way.
		for (int i = 0; i < _listSlot.Count; ++i)
		{
			if (_listSlot[i] != null)
				Object.Destroy(_listSlot[i].gameObject);
		}
		_listSlot.Clear();
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_cTable);
		Common.Util.Del(ref m_gObjOriSlot);
		Common.Util.Del(ref m_dicMemberList);
		Common.Util.Del(ref m_cGuildJoinRequestList);
		Common.Util.Del(ref m_cGuildSlotList);
		Common.Util.Del(ref m_cRequestSlotList);
	}
}
