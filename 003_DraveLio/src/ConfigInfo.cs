using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One entry of the CDN config: server and update status, the game server's address, the SDK
/// zone, the coupon switch, the analytics sampling and the status popup's path.
/// </summary>
public class ConfigInfo
{
	public enum eUpdateStatus
	{
		UPDATE_OFF = 0,
		UPDATE_RECOMMEND,
		UPDATE_ESSENTIAL,
	}

	public enum eServerStatus
	{
		NONE = 0,
		STATUS_MAINTENANCE,
	}

	public eUpdateStatus m_eUpdateStatus;
	public eServerStatus m_eServerStatus;
	public string m_strServiceURL;
	public string m_strSDKZone;
	public bool m_bEnableCoupon;
	public bool m_bGALogEnable;
	public uint m_uiGALogFrequency;
	public string m_strStatusPopupPath;
	public bool m_bIOSReview;

	public void Init()
	{
		m_eUpdateStatus = eUpdateStatus.UPDATE_OFF;
		m_eServerStatus = eServerStatus.NONE;
		m_strServiceURL = Settings.GAME_SERVER_URL;
		m_strSDKZone = string.Empty;
		m_bEnableCoupon = false;
		m_bGALogEnable = false;
		m_uiGALogFrequency = 0;
		m_strStatusPopupPath = string.Empty;
		m_bIOSReview = false;
	}

	/// <summary>
	/// Takes the values present in one config entry; keys that are absent keep their value.
	/// </summary>
	public void SetInfo(ref Dictionary<string, object> _dic)
	{
		object value;
		if (_dic.TryGetValue("update_status", out value)) m_eUpdateStatus = (eUpdateStatus)Convert.ToInt32(value);
		if (_dic.TryGetValue("server_status", out value)) m_eServerStatus = (eServerStatus)Convert.ToInt32(value);
		if (_dic.TryGetValue("service_url", out value)) m_strServiceURL = Convert.ToString(value);
		if (_dic.TryGetValue("sdk_zone", out value)) m_strSDKZone = Convert.ToString(value);
		if (_dic.TryGetValue("enable_coupon", out value)) m_bEnableCoupon = ToBool(value);
		if (_dic.TryGetValue("ga_log_enable", out value)) m_bGALogEnable = ToBool(value);
		if (_dic.TryGetValue("ga_log_frequency", out value)) m_uiGALogFrequency = Convert.ToUInt32(value);
		if (_dic.TryGetValue("status_popup_path", out value)) m_strStatusPopupPath = Convert.ToString(value);
		if (_dic.TryGetValue("ios_review", out value)) m_bIOSReview = ToBool(value);
	}

	private static bool ToBool(object _value)
	{
		if (_value is bool) return (bool)_value;
		string str = Convert.ToString(_value);
		return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
	}
}
