/*
 * Builds one outgoing chat packet as a single string. A chunk is created with a message type. One
 * of the Set methods then supplies the sender's nickname and only the fields that kind of message
 * carries, leaving the rest empty. Every Set method goes through ProcessMsg, which writes the
 * "p:59:" comma-joined string into m_strContent. GetMsg returns that string, which is null until a
 * Set method has run.
 */
using System;

public class ChatPacketChunk
{
	public string		m_strContent;
	/// <summary>
	/// Fixed at construction and passed to ProcessMsg by every Set method.
	/// </summary>
	private eMsgType	m_eType;

	/// <summary>
	/// Always written as the fourth field, between place and item ID.
	/// </summary>
	public static readonly string m_strLinkSTX = "LINK";

	public ChatPacketChunk (eMsgType _eType)
	{
		m_eType = _eType;
	}

	void ProcessMsg (eMsgType _eType, string _strNickname, string _strPlace,
			string _strItemID, string _strSkillUIDs,
			string _strMsg, COMMONTYPE.eLangCode _eLanguage,
			string _strRoomUID, string _strRoomNo, string _strWorldBossUID)
	{
		int type = (int)_eType;
		int eLang = (int)_eLanguage;
		_strNickname = Common.Util.GetNickName (_strNickname);


		// Field order is fixed: nickname, type number, place, link marker, item ID, skill UIDs,
		// text, language number, room UID, room number, world boss UID, then send time.
		m_strContent =
				string.Format ("p:59:{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
					_strNickname, type.ToString (), _strPlace, m_strLinkSTX, _strItemID, _strSkillUIDs,
					_strMsg, eLang.ToString (), _strRoomUID, _strRoomNo, _strWorldBossUID, GetChatTime ().ToString ());
	}

	// 주의. 내 대화를 만들 때 사용하는 함수.
	public void SetNormalMsgOfMine (string _strMsg)
	{
		string nickname = UserInfo.getInstance ().m_cAccountInfo.nickName;
		// A missing account nickname is sent as an empty field, so GetNickName gets an empty
		// string rather than null.
		if (nickname == null) nickname = string.Empty;

		ProcessMsg (m_eType, nickname, string.Empty,
				string.Empty, string.Empty, _strMsg, Common.Util.GetCurrenLangagueCode (),
				string.Empty, string.Empty, string.Empty);
	}

	// 2015-11-11 Tip을 등록할 때 사용하는 함수.
	public void SetNormalMsgOfTip (string _strMsg)
	{
		// A tip's sender field is the "Tips" entry of the Strings table, not the player's
		// nickname.
		string nickname = MultiTypeBaseListManager<StringsManager>.getInstance ().getStrings ("Tips");
		ProcessMsg (m_eType, nickname, string.Empty,
				string.Empty, string.Empty, _strMsg, Common.Util.GetCurrenLangagueCode (),
				string.Empty, string.Empty, string.Empty);
	}

	// 주의. 내 대화를 만들 때 사용하는 함수.
	public void SetItemMsgOfMine (string _strPlace, string _strItemID)
	{
		string nickname = UserInfo.getInstance ().m_cAccountInfo.nickName;
		if (nickname == null) nickname = string.Empty;
		
		ProcessMsg (m_eType, nickname, _strPlace,
				_strItemID, string.Empty, string.Empty, Common.Util.GetCurrenLangagueCode (),
				string.Empty, string.Empty, string.Empty);
	}

	public void SetAvatarItemMsgOfMine (string _strPlace, string _strItemID, string _strSkillUIDs)
	{
		string nickname = UserInfo.getInstance ().m_cAccountInfo.nickName;
		if (nickname == null) nickname = string.Empty;
		
		ProcessMsg (m_eType, nickname, _strPlace,
				_strItemID, _strSkillUIDs, string.Empty, Common.Util.GetCurrenLangagueCode (),
				string.Empty, string.Empty, string.Empty);
	}

	// 다른 사람의 대화를 수신했을 때 사용하는 함수.
	public void SetNormalMsgOfAnother (string _strNickname, string _strMsg)
	{
		ProcessMsg (m_eType, _strNickname, string.Empty,
				string.Empty, string.Empty, _strMsg, Common.Util.GetCurrenLangagueCode (),
				string.Empty, string.Empty, string.Empty);
	}

	//월드보스 초대코드 전송 - 2015.12.29
	public void SetInviteWorldBoss (int _nRoomUID, int _nRoomNO, int _nWorldBossUID)
	{
		string nickname = UserInfo.getInstance ().m_cAccountInfo.nickName;
		if (nickname == null) nickname = string.Empty;

		// The invite text is always English; the three IDs fill the last three room fields as
		// decimal strings.
		string strMsg = string.Format ("{0} invites you to world boss battle!", nickname);

		ProcessMsg (m_eType, nickname, string.Empty,
			string.Empty, string.Empty, strMsg, Common.Util.GetCurrenLangagueCode (),
			_nRoomUID.ToString (), _nRoomNO.ToString (), _nWorldBossUID.ToString ());
	}

	public string GetMsg ()
	{
		return m_strContent;
	}

	// 아이폰 기반. 보내는 시간.
	long GetChatTime ()
	{
		DateTime Jan1st1970 = new DateTime (1970, 1, 1);
		// Milliseconds since 1970-01-01 UTC; for example, 1.5 seconds past that moment gives 1500.
		long millisSinceUnixEpoch = (long)(System.DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
		return millisSinceUnixEpoch;
	}
}
