using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The body of the guild screen: the member list of a guild (m_cGuild_Info) and the recommend /
/// join-request lists (m_cGuild_Recommend_Search) for an account without a guild.
/// </summary>
public class UIGuild_Manage : MonoBehaviour
{
	[HideInInspector]
	public UIGuild_Main m_cGuildMain;

	public UIGuild_Info_Large m_cGuild_Info;
	public UIGuild_Recommend_Search m_cGuild_Recommend_Search;

	/// <summary>Name, level and intro of the guild shown (own or another).</summary>
	public UILabel m_lblGuildName;
	public UILabel m_lblGuildLevel;
	public UILabel m_lblGuildIntro;

	/// <summary>
	/// Shows the own guild when the account has one, else the recommend lists.
	/// </summary>
	public void Init(UIGuild_Main.eGuildAuthorityType _eAuthType)
	{
		bool bHasGuild = CommunityInstance.m_cMyGuild_Info_All != null;

		if (m_cGuild_Info != null)
		{
			m_cGuild_Info.gameObject.SetActive(bHasGuild);
			if (bHasGuild)
				m_cGuild_Info.Refresh(UIGuild_Info_Large.eRefreshType.All);
		}

		if (m_cGuild_Recommend_Search != null)
			m_cGuild_Recommend_Search.gameObject.SetActive(!bHasGuild);

		if (bHasGuild)
			SetGuildTexts(CommunityInstance.m_cMyGuild_Info_All.guildName, CommunityInstance.m_cMyGuild_Info_All.guildLevel, CommunityInstance.m_cMyGuild_Info_All.guildIntro);
	}

	/// <summary>Clears the shown guild before another one is shown.</summary>
	public void GuildInfoInit()
	{
		SetGuildTexts(string.Empty, 0, string.Empty);
		if (m_cGuild_Info != null)
		{
			m_cGuild_Info.m_dicMemberList.Clear();
			m_cGuild_Info.m_cGuildJoinRequestList.Clear();
			// Refresh reads the account's own grade, so it needs the own guild.
			if (CommunityInstance.m_cMyGuild_Info_All != null)
				m_cGuild_Info.Refresh(UIGuild_Info_Large.eRefreshType.All);
		}
	}

	/// <summary>
	/// Shows another guild read-only. _bFromList is true when opened from the recommend list,
	/// which stays visible underneath.
	/// </summary>
	public void ShowOtherGuildInfo(stGuildSlotInfo_Small _stInfo, bool _bFromList = true)
	{
		if (m_cGuildMain != null)
			m_cGuildMain.m_eCurScreenDepth = UIGuild_Main.eScreenDepth_Guild.ESDG_GUILD_MANAGE_GUEST;

		SetGuildTexts(_stInfo.m_strGuildName, _stInfo.m_nGuildLevel, _stInfo.m_strGuildIntro);

		if (m_cGuild_Info != null)
			m_cGuild_Info.gameObject.SetActive(true);
		if (m_cGuild_Recommend_Search != null && !_bFromList)
			m_cGuild_Recommend_Search.gameObject.SetActive(false);
	}

	/// <summary>
	/// Asks before a join request (_bRequest) or before cancelling one; _dgYes runs on yes. A
	/// guild with auto join gets the auto-join wording.
	/// </summary>
	public void ShowRequestJoinPopup(bool _bRequest, string _strGuildName, bool _bAutoJoin, BaseDelegate.delegateFunc _dgYes)
	{
		string strKey = _bRequest ? (_bAutoJoin ? "GUILD_NOTICE_AUTO_JOIN" : "GUILD_NOTICE_REQUEST_JOIN") : "GUILD_NOTICE_CANCEL_JOIN";
		string strMsg = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strKey), _strGuildName);

		UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, _strGuildName, false, strMsg, false);
		if (cPopup != null)
			cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, _dgYes, cPopup.Cancel);
	}

	/// <summary>Lays the grid out again after a slot was added or removed.</summary>
	public void GuildSlotList_Reposition(UIGrid _cGrid)
	{
		if (_cGrid != null)
			_cGrid.Reposition();
	}

	private void SetGuildTexts(string _strName, int _nLevel, string _strIntro)
	{
		if (m_lblGuildName != null) m_lblGuildName.text = _strName ?? string.Empty;
		if (m_lblGuildLevel != null) m_lblGuildLevel.text = _nLevel > 0 ? _nLevel.ToString() : string.Empty;
		if (m_lblGuildIntro != null) m_lblGuildIntro.text = _strIntro ?? string.Empty;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cGuildMain);
		Common.Util.Del(ref m_cGuild_Info);
		Common.Util.Del(ref m_cGuild_Recommend_Search);
		Common.Util.Del(ref m_lblGuildName);
		Common.Util.Del(ref m_lblGuildLevel);
		Common.Util.Del(ref m_lblGuildIntro);
	}
}
