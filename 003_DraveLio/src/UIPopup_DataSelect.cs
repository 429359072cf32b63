/*
 * Popup with two labels: the left describes a list of accounts and the right describes the current
 * user's account. SetDataInfo fills both labels and opens the popup, and opening sets the close
 * action to cancel the connection through SDKManager. Loading goes through a two-button
 * confirmation popup whose first button calls OnClickLoadPlayerID. Both cancel handlers call
 * OnConnectCancel, and every handler closes this popup after notifying SDKManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopup_DataSelect : UIPopupBase
{
	public UILabel		m_lbData_Left;
	public UILabel		m_lbData_Right;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OpenPopup()
	{
		base.OpenPopup();

		// Assigned after base.OpenPopup, so it replaces whatever the base set; closing through
		// m_dgSetClose then calls OnConnectCancel.
		m_dgSetClose = OnClickConnectCancel;
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}

	public void SetDataInfo (List<Account> _cAccountList)
	{
		m_lbData_Left.text = GetAccountInfoString(_cAccountList);

		// An empty nickname falls back to a localized label, the same fallback
		// GetAccountInfoString uses.
		string strNickName = UserInfo.getInstance().m_cAccountInfo.nickName;
		if (string.IsNullOrEmpty(strNickName) == true)
			strNickName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Label_Inquiry_length_0_Manor");

		m_lbData_Right.text = string.Format("{0} Lv.{1}", strNickName,UserInfo.getInstance().m_cAccountInfo.level);
		OpenPopup();
	}

	/// <summary>
	/// Sorts the caller's list in place by ascending level, then overwrites the result on each
	/// pass, so only the last account, one with the highest level, is described. Example: levels
	/// 12, 5, 30 sort to 5, 12, 30 and the result is the Lv.30 account's text. Null or empty input
	/// returns a localized placeholder instead.
	/// </summary>
	public static string GetAccountInfoString(List<Account> _cAccountList)
	{
		string strLeftInfo = string.Empty;

		if (_cAccountList == null || _cAccountList.Count <= 0)
			return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Label_Inquiry_length_0_Landlordless");

		//lv으로 sotring
		_cAccountList.Sort(delegate(Account a1, Account a2)
		{
			return a1.level.CompareTo(a2.level);
		});

		for (int i = 0; i < _cAccountList.Count; i++)
		{
			if (string.IsNullOrEmpty(_cAccountList[i].nickName) == true)
				strLeftInfo = string.Format("{0} Lv.{1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Label_Inquiry_length_0_Manor"), _cAccountList[i].level);
			else
				strLeftInfo = string.Format("{0} Lv.{1}", _cAccountList[i].nickName, _cAccountList[i].level);
		}

		return strLeftInfo;
	}

	private void OnClickLoadButton()
	{
		string strDesc;
		// The description differs when only the temporary channel is connected and a channel
		// connection is in progress.
		if (SDKManager.getInstance.bOnlyConnectedChannel(SDKManager.CHANNEL_TEMP) == true && SDKManager.m_bChannelConnecting == true)
			strDesc = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Label_Inquiry_length_54_temporaryaccount");			
		else
			strDesc = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Label_Inquiry_length_44_connectanaccount");

		UIPopup_Default Popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "Label_Inquiry_length_5_Handover", true, strDesc, false, true, true, "Label_Inquiry_length_207_Cancel", true);

		if (Popup != null)
		{
			// The first button, named with the Load key, gets OnClickLoadPlayerID; the other event
			// slots are null.
			Popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "Label_Inquiry_length_8_Load", "Label_Inquiry_length_4_ok", null, string.Empty);
			Popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, OnClickLoadPlayerID, null, null, null);
		}
	}

	/// <summary>
	/// Tells SDKManager to load the player ID with argument 0, then closes; the argument list is
	/// ignored.
	/// </summary>
	public void OnClickLoadPlayerID(params object[] _arglist)
	{
		SDKManager.getInstance.OnLoadPlayerID(0);
		ClosePopup();
	}

	public void OnClickConnectCancel(params object[] _arglist)
	{
		SDKManager.getInstance.OnConnectCancel(0);
		ClosePopup();
	}

	/// <summary>
	/// Same effect as OnClickConnectCancel, but takes no arguments.
	/// </summary>
	private void OnClickCancelButton()
	{
		SDKManager.getInstance.OnConnectCancel(0);
		ClosePopup();
	}

	public override void OnDestroy()
	{
		Common.Util.Del<UILabel>(ref m_lbData_Left);
		Common.Util.Del<UILabel>(ref m_lbData_Right);

		base.OnDestroy();
	}
}
