using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the platform SDK: the session and sign-in (which fill PID, GAME_TOKEN,
/// CIPHER and COUNTRY_CODE), channel connections, the SDK's views, push settings and the Google
/// Play reports. Each request ends in the success delegate set before it (run once, then cleared).
/// </summary>
public class SDKManager : SingletonTemplate<SDKManager>
{
	public enum eAndroidPermission
	{
		READ_EXTERNAL_STORAGE_PERMISSION = 0,
	}

	public static SDKManager getInstance
	{
		get { return Instance; }
	}

	// The signed-in player's platform data.
	public static string PID = string.Empty;
	public static string GAME_TOKEN = string.Empty;
	public static NMCipher CIPHER = null;
	public static string COUNTRY_CODE = string.Empty;
	public static string LANGUAGE_CODE = string.Empty;
	public static string MY_PHONE_NUM = string.Empty;

	// Push settings as last read from or sent to the server.
	public static bool PUSH_NOTICE_STATE = true;
	public static bool PUSH_INGAME_STATE = true;
	public static bool PUSH_NIGHT_NOTICE_STATE = true;

	public static bool COUPON_REWARD = false;
	public static bool m_bShowNotice = false;
	public static bool m_bRestart = false;

	/// <summary>
	/// The channel being connected while in game, and whether that connection is running.
	/// </summary>
	public static NMChannel CHANNEL_TEMP = NMChannel.GooglePlus;
	public static bool m_bChannelConnecting = false;

	public string SDK_ZONE = "LIVE";
	public bool m_bEnableCoupon = false;

	private BaseDelegate.delegateFunc m_dgSuccess = null;
	private BaseDelegate.delegateFunc m_dgTermsOfService = null;
	private List<NMChannelConnectOption> m_listConnectOption = null;

	public void SetSuccessDelegate(BaseDelegate.delegateFunc _dgFunc)
	{
		m_dgSuccess = _dgFunc;
	}

	public void SetTermsOfServiceDelegate(BaseDelegate.delegateFunc _dgFunc)
	{
		m_dgTermsOfService = _dgFunc;
	}

	private void CallSuccess()
	{
		BaseDelegate.delegateFunc dgFunc = m_dgSuccess;
		m_dgSuccess = null;
		if (dgFunc != null)
			dgFunc();
	}

	// Session -------------------------------------------------------------------------------

	public void setZone(string _strZone)
	{
		NMConfiguration.SetZone(_strZone);
	}

	public bool createSession()
	{
		return NMSession.CreateSession();
	}

	/// <summary>
	/// Signs in; on success the player's data is read and the success delegate runs.
	/// </summary>
	public void SignIn()
	{
		NMSession cSession = NMSession.GetInstance();
		if (cSession == null)
			return;
		cSession.SignIn(OnSignIn);
	}

	private void OnSignIn(NMResult _cResult, List<NMChannelConnectOption> _listOption)
	{
		if (_cResult == null || _cResult.IsSuccess() == false)
		{
			Debug.Log("SDKManager.SignIn failed: " + _cResult);
			return;
		}

		ReadSessionData();
		CallSuccess();
	}

	private void ReadSessionData()
	{
		NMSession cSession = NMSession.GetInstance();
		if (cSession == null)
			return;

		PID = cSession.GetPlayerID();
		GAME_TOKEN = cSession.GetGameToken();
		CIPHER = cSession.GetCipherData(NMCipherType.AES_128_CBC);
		COUNTRY_CODE = cSession.GetCountryCode();
	}

	public string getCountryCode()
	{
		NMSession cSession = NMSession.GetInstance();
		string strCode = (cSession != null) ? cSession.GetCountryCode() : null;
		return string.IsNullOrEmpty(strCode) ? NativeUtils.getCountryCode() ?? string.Empty : strCode;
	}

	public string getRegion()
	{
		NMSession cSession = NMSession.GetInstance();
		return (cSession != null) ? cSession.GetRegion() ?? string.Empty : string.Empty;
	}

	public string getGameCode()
	{
		return NMConfiguration.GetGameCode();
	}

	public NMLanguage getLanguage()
	{
		return NMConfiguration.GetLanguage();
	}

	public string getLanguageCode()
	{
		return NativeUtils.getLanguage();
	}

	// Channels ------------------------------------------------------------------------------

	public bool bIsConnected(NMChannel _eChannel)
	{
		NMSession cSession = NMSession.GetInstance();
		return cSession != null && string.IsNullOrEmpty(cSession.GetChannelID(_eChannel)) == false;
	}

	public bool bIsChannelConnected()
	{
		return bIsEveryFenretoConnected() || bIsFacebookConnected() || bIsGooglePlusConnected();
	}

	public bool bIsEveryFenretoConnected()	{ return bIsConnected(NMChannel.EveryFenreto); }
	public bool bIsFacebookConnected()		{ return bIsConnected(NMChannel.Facebook); }
	public bool bIsGooglePlusConnected()	{ return bIsConnected(NMChannel.GooglePlus); }

	/// <summary>
	/// True when the channel is the only one connected.
	/// </summary>
	public bool bOnlyConnectedChannel(NMChannel _eChannel)
	{
		NMChannel[] arrChannel = { NMChannel.EveryFenreto, NMChannel.Facebook, NMChannel.GooglePlus };
		foreach (NMChannel eChannel in arrChannel)
		{
			if (bIsConnected(eChannel) != (eChannel == _eChannel))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Connects the channel; the success delegate runs once it is connected. When the channel is
	/// tied to another player the options are kept for OnLoadPlayerID / OnConnectCancel.
	/// </summary>
	public void ConnectToChannel(NMChannel _eChannel)
	{
		NMSession cSession = NMSession.GetInstance();
		if (cSession == null)
			return;
		cSession.ConnectToChannel(_eChannel, OnConnectToChannel);
	}

	private void OnConnectToChannel(NMResult _cResult, List<NMChannelConnectOption> _listOption)
	{
		m_listConnectOption = _listOption;
		if (_cResult == null || _cResult.IsSuccess() == false)
		{
			m_bChannelConnecting = false;
			return;
		}

		if (_listOption != null && _listOption.Count > 0)
			return;

		m_bChannelConnecting = false;
		ReadSessionData();
		CallSuccess();
	}

	/// <summary>
	/// Connects another channel from the account screen.
	/// </summary>
	public void ChangeChannel_InGame(NMChannel _eChannel)
	{
		CHANNEL_TEMP = _eChannel;
		m_bChannelConnecting = true;
		ConnectToChannel(_eChannel);
	}

	public void RequestDisconnectFromChannel(NMChannel _eChannel)
	{
		NMSession cSession = NMSession.GetInstance();
		if (cSession == null)
			return;
		cSession.DisconnectFromChannel(_eChannel, OnDisconnectFromChannel);
	}

	private void OnDisconnectFromChannel(NMResult _cResult)
	{
		if (_cResult != null && _cResult.IsSuccess())
			CallSuccess();
	}

	/// <summary>
	/// Chooses to load the player tied to the channel.
	/// </summary>
	public void OnLoadPlayerID(params object[] _arglist)
	{
		SelectConnectOption(NMChannelConnectOptionType.LoadChannelConnection);
	}

	/// <summary>
	/// Keeps the current player and drops the channel connection.
	/// </summary>
	public void OnConnectCancel(params object[] _arglist)
	{
		SelectConnectOption(NMChannelConnectOptionType.Cancel);
	}

	private void SelectConnectOption(NMChannelConnectOptionType _eType)
	{
		NMSession cSession = NMSession.GetInstance();
		m_bChannelConnecting = false;
		if (cSession == null || m_listConnectOption == null)
			return;

		foreach (NMChannelConnectOption cOption in m_listConnectOption)
		{
			if (cOption.Type == _eType)
			{
				cSession.SelectChannelConnectOption(cOption, OnSelectChannelConnectOption);
				break;
			}
		}
		m_listConnectOption = null;
	}

	private void OnSelectChannelConnectOption(NMResult _cResult)
	{
		if (_cResult == null || _cResult.IsSuccess() == false)
			return;
		ReadSessionData();
		CallSuccess();
	}

	// Permissions ---------------------------------------------------------------------------

	public void RequestPermission(eAndroidPermission _ePermission)
	{
		NativeUtils.requestPermission((int)_ePermission, string.Empty);
	}

	/// <summary>
	/// The native side's answer to RequestPermission: login goes on whatever the answer.
	/// </summary>
	public void OnRequestPermissionResult(string _strResult)
	{
		LoginScript cLoginScript = FindObjectOfType(typeof(LoginScript)) as LoginScript;
		if (cLoginScript != null)
			cLoginScript.StartAutoLogin();
	}

	// Views ---------------------------------------------------------------------------------

	/// <summary>
	/// Shows the terms of service; the terms delegate runs when the view is closed.
	/// </summary>
	public void showTermsOfServiceView()
	{
		NMUiView.ShowTermsOfServiceView(OnTermsOfServiceView);
	}

	private void OnTermsOfServiceView(NMUiViewState _eState)
	{
		if (_eState == NMUiViewState.OPENED)
			return;
		BaseDelegate.delegateFunc dgFunc = m_dgTermsOfService;
		m_dgTermsOfService = null;
		if (dgFunc != null)
			dgFunc();
	}

	public void showNoticeView(int _nLocation)				{ NMUiView.ShowNoticeView(_nLocation, null); }
	public void showPromotionView(int _nLocation)			{ NMUiView.ShowPromotionView(_nLocation, null); }
	public void showCouponView()							{ NMUiView.ShowCouponView(null); }
	public void showCustomerSupportView(NMCustomerSupportPage _ePage) { NMUiView.ShowCustomerSupportView(_ePage, null); }

	public void showGoogleQuests()			{ NativeUtils.showGoogleQuests(); }
	public void showPGSAchievementView()	{ NativeUtils.showAchievement(); }
	public void showPGSLeaderBoardView()	{ NativeUtils.showLeaderBoard(); }

	public void ReportAchievementUnlock(string _strID)				{ NativeUtils.reportAchievementUnlock(_strID); }
	public void ReportLeaderBoard(string _strID, int _nScore)		{ NativeUtils.reportLeaderBoard(_strID, _nScore); }
	public void ReportGoogleEvent(string _strID, int _nCount)		{ NativeUtils.reportGoogleEvent(_strID, _nCount); }

	// Push ----------------------------------------------------------------------------------

	public void setAllowPushNotification(bool _bNotice, bool _bGame, bool _bNightNotice)
	{
		PUSH_NOTICE_STATE = _bNotice;
		PUSH_INGAME_STATE = _bGame;
		PUSH_NIGHT_NOTICE_STATE = _bNightNotice;
		NMPush.SetAllowPushNotification(ToAllow(_bNotice), ToAllow(_bGame), ToAllow(_bNightNotice), null);
	}

	private static NMAllowPushNotification ToAllow(bool _bOn)
	{
		return _bOn ? NMAllowPushNotification.On : NMAllowPushNotification.Off;
	}
}
