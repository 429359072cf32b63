/*
 * Builds arena requests for the game server and turns their JSON replies into game state or
 * callback data. sendPacket resets the per-request state, sets the URL from the packet name and,
 * for the start, rank-list and end packets, fills m_dicSendValues from a positional argument array
 * before handing off to the base class. Process then checks the reply's error code and description
 * and passes the dictionary enumerator, already advanced to the description entry, to the Recv
 * handler chosen by m_strPacketName. Handlers either write straight into the UserInfo singleton or
 * collect lists into the fields and pass them as an object array to StartSuccessFunc. RecvArenaEnd
 * reads the result value kept in m_dicSendValues from the send, so a reply must be processed
 * before the next sendPacket clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PacketArena : PacketBase
{
	/// <summary>
	/// Per-reply results filled by the Recv handlers and handed to StartSuccessFunc; Init sets them
	/// back to null, so a key missing from a reply reaches the callback as a null slot.
	/// </summary>
	private List<Account> m_cAccountList;
	private List<ArenaScore> m_cArenaScoreList;
	private List<Character> m_cCharList;
	private List<Item> m_cItemList;
	private List<RankingHonor> m_cRankHonorList;
	private List<ArenaInfo> m_cInfoList;
	/// <summary>
	/// Streak count and score from an end reply; they stay 0 when the reply lacks those keys.
	/// </summary>
	private int m_nSuccessive;
	private int m_nScore;

	public PacketArena()
	{

	}

	/// <summary>
	/// Clears every piece of per-request state, including the delay, so nothing from the previous
	/// packet leaks into the next one.
	/// </summary>
	private void Init()
	{
		SetDelayTime(0);
		m_dicSendValues.Clear();
		m_cAccountList = null;
		m_cArenaScoreList = null;
		m_cCharList = null;
		m_cItemList = null;
		m_cRankHonorList = null;
		m_cInfoList = null;
		m_nSuccessive = 0;
		m_nScore = 0;
	}

	/// <summary>
	/// Expects _arglist[0] to be the packet name and, for the three packets that take parameters,
	/// _arglist[1] to be an object[] of values in the order each Send method reads them. Other
	/// arena packets are sent with an empty parameter set.
	/// </summary>
	public override void sendPacket(params object[] _arglist)
	{
		Init();

		// With no name, or a null one, nothing is sent at all, although Init has already cleared
		// the previous state.
		if( _arglist.Length <= 0 ) return;

		if( _arglist[0] == null ) return;

		string packetName = _arglist[0].ToString();

		m_strPacketURL = Settings.GAME_SERVER_URL + packetName;

		switch( packetName )
		{
			case NetPacket.REQ_ARENA_RANK_START:
				{
					// Only the start request is sent with a 5 second delay; the other packets keep
					// the 0 set by Init.
					SendArenaStart((object[])_arglist[1], 5.0f);
				}
				break;

			case NetPacket.REQ_ARENA_RANK_LIST:
				{
					SendArenaRank((object[])_arglist[1]);
				}
				break;

			case NetPacket.REQ_ARENA_RANK_END:
				{
					SendArenaEnd((object[])_arglist[1]);
				}
				break;
		}

		Debug.Log( packetName );

		// Sent only after the switch, so the base send sees the parameters just added.
		base.sendPacket();
	}

	/// <summary>
	/// Reads three positional values: enemy id, party index and rune index. A value whose text is
	/// empty is left out of the request instead of being sent blank.
	/// </summary>
	void SendArenaStart(object[] _objList, float _fDelayTime = 0)
	{
		SetDelayTime(_fDelayTime);

		int nIndex = 0;

		string strParam = string.Empty;
		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			// Add cannot hit a duplicate key here because Init cleared the dictionary at the start
			// of sendPacket.
			m_dicSendValues.Add(NetPacket.REQ_PARAM_ENEMY_UIID, strParam);
		}

		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_PARTY_IDX, strParam);
		}

		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_RUNE_IDX, strParam);
		}
	}

	/// <summary>
	/// Reads party index then result. The result is read back later by RecvArenaEnd, which needs it
	/// to be present.
	/// </summary>
	void SendArenaEnd(object[] _objList, float _fDelayTime = 0)
	{
		SetDelayTime(_fDelayTime);

		int nIndex = 0;

		string strParam = string.Empty;
		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_PARTY_IDX, strParam);
		}
		
		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_RESULT, strParam);
		}
	}

	/// <summary>
	/// Reads list type then season id, each skipped when its text is empty.
	/// </summary>
	void SendArenaRank(object[] _objList, float _fDelayTime = 0)
	{
		SetDelayTime(_fDelayTime);

		int nIndex = 0;

		string strParam = string.Empty;
		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_LIST_TYPE, strParam);
		}

		strParam = _objList[nIndex++].ToString();
		if( strParam != null && strParam.Length > 0 )
		{
			m_dicSendValues.Add(NetPacket.REQ_PARAM_SEASON_UIID, strParam);
		}
	}

	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}

	/// <summary>
	/// An empty reply goes to the fail coroutine; otherwise the scan below stops on a failing error
	/// code or description, and only then is the handler for the packet run.
	/// </summary>
	protected override IEnumerator Process()
	{
		if( m_strResponseString == null || m_strResponseString.Length == 0 )
		{
			StartCoroutine(StartFailFunc());
		}
		else
		{
			Debug.ColorLog( m_strResponseString, "#A5F4F7" );
			m_dicObjects = Json.Deserialize(m_strResponseString) as Dictionary<string, object>;

			// Declared outside the null check so the same enumerator, with its current position,
			// can be handed to a handler below.
			Dictionary<string, object>.Enumerator Enumer = new Dictionary<string, object>.Enumerator();

			if( m_dicObjects != null )
			{
				Enumer = m_dicObjects.GetEnumerator();
				while( Enumer.MoveNext() )
				{
					KeyValuePair<string, object> obj = Enumer.Current;
					if( obj.Key == null || obj.Value == null ) continue;

					if( obj.Key.ToString() == ProtocolManager.RESPONE_KEY_ERROR_CODE )
					{
						// For example a code that parses to anything other than SUCCESS reports
						// the failure against the main lobby and ends the coroutine, so no handler
						// runs.
						int nErrorCode = int.Parse( obj.Value.ToString() );
						if( nErrorCode != (int)eERROR_CODE.SUCCESS )
						{
							PacketFailCode( nErrorCode, eUI_InstanceType.EUI_MAIN_LOBBY );
							yield break;
						}
					}
					else if( obj.Key.ToString() == ProtocolManager.RESPONE_KEY_ERROR_DESC )
					{
						string strErrorMsg = string.Empty;
						strErrorMsg = obj.Value.ToString();
						// Any description other than the literal SUCCESS is shown in a one-button
						// popup and processing ends.
						if( strErrorMsg != "SUCCESS" )
						{
							UIPopup_Default defaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strErrorMsg, false, string.Empty, true, true, false, MAIN_LOBBY_POPUP.SET_POPUP_CALLBACK, true);
							yield break;
						}
						// Leaving the loop here keeps the enumerator on the description entry, so
						// each handler's MoveNext starts from the entry after it; entries
						// enumerated before it are never seen by the handler.
						break;
					}
				}
			}

			switch( m_strPacketName )
			{
				case NetPacket.REQ_ARENA_INFO:
					{
						RecvArenaInfo(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_RANK_LIST:
					{
						RecvArenaRank(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_RANK_HONOR:
					{
						RecvArenaRankHonor(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_MATCH_LIST:
					{
						RecvArenaMatchList(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_RANK_START:
					{
						RecvArenaStart(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_RANK_END:
					{
						RecvArenaEnd(Enumer);
					}
					break;

				case NetPacket.REQ_ARENA_RANK_REWARD_LIST:
					{
						RecvArenaReward(Enumer);
					}
					break;

				// The join checks and matchings carry no reply data of their own: their callers go on.
				default:
					StartCoroutine(StartSuccessFunc());
					break;
			}
		}

		yield break;
	}

	/// <summary>
	/// Copies the arena summary straight into UserInfo's m_cArenaInfo rather than into fields, so
	/// the success callback gets no arguments.
	/// </summary>
	void RecvArenaInfo(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_RANK_SEASON:
					{
						UserInfo.getInstance().m_cArenaInfo.season = (RankSeason)PacketStructures.getObjectType<RankSeason>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_RANKING:
					{
						UserInfo.getInstance().m_cArenaInfo.ranking = (Ranking)PacketStructures.getObjectType<Ranking>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_ENTRY:
					{
						UserInfo.getInstance().m_cArenaInfo.entryCount = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_MY_RANK:
					{
						UserInfo.getInstance().m_cArenaInfo.myRank = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_SCORE:
					{
						UserInfo.getInstance().m_cArenaInfo.score = int.Parse( strValue.ToString() );
						// A score of -1 is stored as 1000, for example for a player the server
						// reports as -1.
						if( UserInfo.getInstance().m_cArenaInfo.score == -1 )
							UserInfo.getInstance().m_cArenaInfo.score = 1000;
					}
					break;

				case NetPacket.RESPONE_PARAM_SUCCESSIVE_CNT:
					{
						UserInfo.getInstance().m_cArenaInfo.successive = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_RATE_WIN:
					{
						UserInfo.getInstance().m_cArenaInfo.rateWin = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_RATE_LOSE:
					{
						UserInfo.getInstance().m_cArenaInfo.rateLose = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_ENTER_POSSIBLE_COUNT:
					{
						// Parsed as a 16-bit value, so a count outside -32768 to 32767 makes
						// Int16.Parse throw.
						UserInfo.getInstance().ArenaRankJoinCount = Int16.Parse( strValue.ToString() );
					}
					break;

			}
		}

		StartCoroutine(StartSuccessFunc());
	}

	void RecvArenaRank(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_ACCOUNT:
					{
						m_cAccountList = PacketStructures.getObjectListType<Account>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_ARENA_SCORE:
					{
						m_cArenaScoreList = PacketStructures.getObjectListType<ArenaScore>(ref strValue);
					}
					break;

			}
		}

		// Slot 0 holds the accounts and slot 1 the scores; the callback relies on this order.
		object[] arrObjList = new object[2];
		arrObjList[0] = m_cAccountList;
		arrObjList[1] = m_cArenaScoreList;

		StartCoroutine(StartSuccessFunc(arrObjList));
	}

	void RecvArenaRankHonor(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_ACCOUNT:
					{
						m_cAccountList = PacketStructures.getObjectListType<Account>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_RANK_HONOR:
					{
						m_cRankHonorList = PacketStructures.getObjectListType<RankingHonor>(ref strValue);
					}
					break;

			}
		}

		// Slot 0 holds the accounts and slot 1 the honor list.
		object[] arrObjList = new object[2];
		arrObjList[0] = m_cAccountList;
		arrObjList[1] = m_cRankHonorList;

		StartCoroutine(StartSuccessFunc(arrObjList));
	}

	void RecvArenaMatchList(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_ACCOUNT:
					{
						m_cAccountList = PacketStructures.getObjectListType<Account>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_CHAR:
					{
						m_cCharList = PacketStructures.getObjectListType<Character>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_ITEM:
					{
						m_cItemList = PacketStructures.getObjectListType<Item>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_ARENA_SCORE:
					{
						m_cArenaScoreList = PacketStructures.getObjectListType<ArenaScore>(ref strValue);
					}
					break;

				case NetPacket.RESPONE_PARAM_ARENA_INFO:
					{
						m_cInfoList = PacketStructures.getObjectListType<ArenaInfo>(ref strValue);
					}
					break;

			}
		}

		// Fixed order for the callback: accounts, characters, items, scores, arena info; each is
		// null if its key was absent.
		object[] arrObjList = new object[5];
		arrObjList[0] = m_cAccountList;
		arrObjList[1] = m_cCharList;
		arrObjList[2] = m_cItemList;
		arrObjList[3] = m_cArenaScoreList;
		arrObjList[4] = m_cInfoList;

		StartCoroutine(StartSuccessFunc(arrObjList));
	}

	/// <summary>
	/// Updates the player's account from the reply, then counts one arena play toward the daily
	/// mission and challenge before reporting success.
	/// </summary>
	void RecvArenaStart(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_ACCOUNT:
					{
						Account account = PacketStructures.getObjectType<Account>(ref strValue);
						UserInfo userInfo = UserInfo.getInstance();
						if(userInfo != null)
						{
							userInfo.setAccountInfo(account);
							userInfo.RefreshUI();
						}

						// This guide update runs only when the reply contains an account entry.
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.ARENA_RANKING_MATCH, AchievementGuideInfo.eConditionType.NONE, AchievementGuideInfo.eActionType.CLEAR_COUNT, 1);
					}
					break;

			}
		}

		// 사용자 카운트 보내기
		SendLog.SL_UseCharacter(SendLog.USE_CHARACTER_MODE.ArenaRank);

		// Both entries are queued first and applied together by AchieveIncrease.
		ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.ARENA, eDayKeyType.ARENA_PLAY_1, 1);
		ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ARENA, eChallengeKeyType.CHALLENGE_ARENA_1, 1);

		ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

		StartCoroutine(StartSuccessFunc());
	}

	/// <summary>
	/// Collects the streak and score from the reply, and counts win achievements using the result
	/// this object sent.
	/// </summary>
	void RecvArenaEnd(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_SUCCESSIVE_CNT:
					{
						m_nSuccessive = int.Parse( strValue.ToString() );
					}
					break;

				case NetPacket.RESPONE_PARAM_SCORE:
					{
						m_nScore = int.Parse( strValue.ToString() );
					}
					break;

			}
		}

		// The result comes from the request parameters, not the reply: a sent value of 1 counts as
		// a win. If no result was added when sending, the indexer throws KeyNotFoundException.
		bool bWin = int.Parse(m_dicSendValues[NetPacket.REQ_PARAM_RESULT].ToString()) == 1 && true;
		if (bWin == true)
		{
			ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ARENA, eChallengeKeyType.CHALLENGE_ARENA_2, 1);
			ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.ARENA, eAchieveOrder.ARENA_2, 1);
			ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.ARENA, eAchieveOrder.ARENA_4, 1);

			ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
		}

		// Slot 0 is the streak count and slot 1 the score, both as boxed ints.
		object[] arrObjList = new object[2];
		arrObjList[0] = m_nSuccessive;
		arrObjList[1] = m_nScore;

		StartCoroutine(StartSuccessFunc(arrObjList));
	}

	/// <summary>
	/// Only the mail list is read, and only to be logged; the callback receives no data.
	/// </summary>
	void RecvArenaReward(Dictionary<string, object>.Enumerator _Enumer)
	{
		string strKey = string.Empty;
		object strValue = null;

		while( _Enumer.MoveNext() )
		{
			KeyValuePair<string, object> obj = _Enumer.Current;
			if( obj.Key == null || obj.Value == null ) continue;

			strKey = obj.Key.ToString();
			strValue = obj.Value;

			switch( strKey )
			{
				case NetPacket.RESPONE_PARAM_MAIL:
					{
						// 로그 보내기 
						List<Mail> _maillist = PacketStructures.getObjectListType<Mail>(ref strValue);
						SendLog.SL_Arena_Reward(_maillist);
					}
					break;

			}
		}

		StartCoroutine(StartSuccessFunc());
	}
}
