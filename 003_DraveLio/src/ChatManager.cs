using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chat of the signed-in player: the chat window (loaded under the main UI), the messages received
/// (NewAddContent) and the guild history, the slang filter, the chat language, and the messages the
/// game posts itself (items obtained, world boss invites), sent through ChatNetworkInstance.
/// </summary>
public class ChatManager : SingletonTemplate<ChatManager>
{
	/// <summary>
	/// The chat window: its type tabs and its message list.
	/// </summary>
	public class UIChatGroup : MonoBehaviour
	{
		public UIChatType m_cChatType;

		/// <summary>
		/// The chat language options (open over the chat window).
		/// </summary>
		public GameObject m_cLangOption;

		public void CloseLangOption()
		{
			if (m_cLangOption != null)
				m_cLangOption.SetActive(false);
		}

		public void ClosePopup()
		{
			gameObject.SetActive(false);
		}

		public void OpenPopup()
		{
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The chat window's tabs: general and guild chat.
	/// </summary>
	public class UIChatType : MonoBehaviour
	{
		public bool m_bGuild = false;

		public void ChangeChatType(bool _bGuild)
		{
			m_bGuild = _bGuild;
		}
	}

	/// <summary>
	/// Prefab of the chat window in the UI bundle.
	/// </summary>
	public const string CHAT_PREFAB_NAME = "UIChat";

	/// <summary>
	/// Received messages kept for the window (oldest dropped first).
	/// </summary>
	public const int MAX_CONTENT_COUNT = 100;

	public UIChatGroup m_cChatGroup = null;
	public COMMONTYPE.eLangCode m_eCurrentLanguage = COMMONTYPE.eLangCode.MAX;
	public List<string> m_lFilterList = new List<string>();
	public bool m_bFirstEnterd = false;
	public bool m_bActiveCommonChat = false;

	public List<string> m_listContent = new List<string>();
	public List<LogChat> m_listGuildHistory = new List<LogChat>();
	public int m_nCurrentChannel = 0;

	private bool m_bChatViewEnable = true;
	private bool m_bChatTip = false;

	public void Init(params object[] _arglist)
	{
		m_listContent.Clear();
		m_listGuildHistory.Clear();
		m_bFirstEnterd = false;
		m_bActiveCommonChat = false;
		if (m_eCurrentLanguage == COMMONTYPE.eLangCode.MAX)
			m_eCurrentLanguage = Common.Util.GetCurrenLangagueCode();
	}

	/// <summary>
	/// Loads the chat window under the UI root (once).
	/// </summary>
	public void LoadUIChat(GameObject _gObjRoot)
	{
		if (m_cChatGroup == null)
		{
			GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, _gObjRoot, CHAT_PREFAB_NAME, CHAT_PREFAB_NAME, true);
			if (gObj != null)
				m_cChatGroup = gObj.GetComponentInChildren<UIChatGroup>(true);
		}
		SetChatViewEnable(m_bChatViewEnable);
	}

	public void SetChatViewEnable(bool _bEnable)
	{
		m_bChatViewEnable = _bEnable;
		if (m_cChatGroup != null)
			m_cChatGroup.gameObject.SetActive(_bEnable);
	}

	public void EnableChatTip(bool _bEnable)
	{
		m_bChatTip = _bEnable;
	}

	/// <summary>
	/// Moves the chat window with the loading screen's parent.
	/// </summary>
	public void MovePosition(Vector3 _vPosition)
	{
		if (m_cChatGroup != null)
			m_cChatGroup.transform.position = _vPosition;
	}

	// Messages ----------------------------------------------------------------------------

	public void NewAddContent(string _strMsg)
	{
		if (string.IsNullOrEmpty(_strMsg))
			return;
		m_listContent.Add(FilterSlangs(_strMsg));
		while (m_listContent.Count > MAX_CONTENT_COUNT)
			m_listContent.RemoveAt(0);
	}

	public void AddGuildHistoryFromServer(List<LogChat> _listLogs)
	{
		if (_listLogs == null)
			return;
		m_listGuildHistory.AddRange(_listLogs);
	}

	/// <summary>
	/// The channel was joined: tells the player in the chat.
	/// </summary>
	public void ChannelChanged(int _nChannel)
	{
		m_nCurrentChannel = _nChannel;
		m_bFirstEnterd = true;
		ChatPacketChunk cChunk = new ChatPacketChunk(eMsgType.SYSTEM_CLIENT_SELF);
		cChunk.SetNormalMsgOfTip(_nChannel.ToString());
		NewAddContent(cChunk.GetMsg());
	}

	/// <summary>
	/// Tells the channel that the player obtained the item (by its item id) at the place.
	/// </summary>
	public void NotifyObtainItem(long _lItemID, string _strPlace)
	{
		ChatPacketChunk cChunk = new ChatPacketChunk(eMsgType.NORMAL_OBTAIN_ITEM_FROM_PLACE);
		cChunk.SetItemMsgOfMine(_strPlace, _lItemID.ToString());
		Send(eMsgType.NORMAL_OBTAIN_ITEM_FROM_PLACE, cChunk.GetMsg());
	}

	public void NotifyObtainItem(InvenItemInfo _cItem, string _strPlace)
	{
		if (_cItem == null)
			return;
		NotifyObtainItem((long)_cItem.m_nUID, _strPlace);
	}

	/// <summary>
	/// Invites the channel to the world boss room.
	/// </summary>
	public void InviteWorldBoss(int _nRoomUID, int _nRoomNo, int _nWorldBossUID)
	{
		ChatPacketChunk cChunk = new ChatPacketChunk(eMsgType.NORMAL);
		cChunk.SetInviteWorldBoss(_nRoomUID, _nRoomNo, _nWorldBossUID);
		Send(eMsgType.NORMAL, cChunk.GetMsg());
	}

	private void Send(eMsgType _eType, string _strMsg)
	{
		if (string.IsNullOrEmpty(_strMsg))
			return;
		ChatNetworkInstance cNet = SingletonTemplate<ChatNetworkInstance>.Instance;
		if (cNet != null)
			cNet.OnSendMessage(_eType, _strMsg);
	}

	// Slang filter ------------------------------------------------------------------------

	/// <summary>
	/// Adds a word to the filter; false when it is empty or already listed.
	/// </summary>
	public bool AddFilterList(string _strWord)
	{
		if (string.IsNullOrEmpty(_strWord) || m_lFilterList.Contains(_strWord))
			return false;
		m_lFilterList.Add(_strWord);
		return true;
	}

	public void ClearFilterList()
	{
		m_lFilterList.Clear();
	}

	/// <summary>
	/// The text with every listed word replaced by asterisks (case-insensitive).
	/// </summary>
	public string FilterSlangs(string _strText)
	{
		if (string.IsNullOrEmpty(_strText) || m_lFilterList.Count == 0)
			return _strText;

		string strResult = _strText;
		foreach (string strWord in m_lFilterList)
		{
			int nIndex = strResult.IndexOf(strWord, StringComparison.OrdinalIgnoreCase);
			while (nIndex >= 0)
			{
				strResult = strResult.Substring(0, nIndex) + new string('*', strWord.Length) + strResult.Substring(nIndex + strWord.Length);
				nIndex = strResult.IndexOf(strWord, nIndex + strWord.Length, StringComparison.OrdinalIgnoreCase);
			}
		}
		return strResult;
	}
}
