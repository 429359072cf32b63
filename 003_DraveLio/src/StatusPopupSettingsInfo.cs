using System;
using System.Collections.Generic;

/// <summary>
/// Texts of the server status popups (maintenance, recommended and compulsory update), read from
/// the CDN's status file.
/// </summary>
public class StatusPopupSettingsInfo
{
	public string m_strCheckTitle = string.Empty;
	public string m_strCheckDesc = string.Empty;
	public string m_strCheckTime = string.Empty;
	public string m_strRecommendUpdateTitle = string.Empty;
	public string m_strRecommendUpdateDesc = string.Empty;
	public string m_strCompulsionUpdateTitle = string.Empty;
	public string m_strCompulsionUpdateDesc = string.Empty;

	/// <summary>
	/// Takes the texts present in the status file; absent keys keep their text.
	/// </summary>
	public void SetInfo(ref Dictionary<string, object> _dic)
	{
		if (_dic == null)
			return;
		Read(_dic, "check_title", ref m_strCheckTitle);
		Read(_dic, "check_desc", ref m_strCheckDesc);
		Read(_dic, "check_time", ref m_strCheckTime);
		Read(_dic, "recommend_update_title", ref m_strRecommendUpdateTitle);
		Read(_dic, "recommend_update_desc", ref m_strRecommendUpdateDesc);
		Read(_dic, "compulsion_update_title", ref m_strCompulsionUpdateTitle);
		Read(_dic, "compulsion_update_desc", ref m_strCompulsionUpdateDesc);
	}

	private static void Read(Dictionary<string, object> _dic, string _strKey, ref string _strField)
	{
		object value;
		if (_dic.TryGetValue(_strKey, out value) && value != null)
			_strField = value.ToString();
	}
}
