/*
 * Builds arena battle requests and handles the server's replies. sendPacket reads the protocol
 * path from its first argument and fills m_dicSendValues with parameters that depend on that path.
 * It then passes only the path to the base class. Process later parses the JSON reply: a nonzero
 * error code or a non-success alert stops it early, and other keys update the user or build an
 * opponent's matching info. It then starts a success or fail coroutine, chosen from the URL and
 * from the values kept in m_dicSendValues at send time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class PacketBattle : PacketBase	
{
	public PacketBattle()	: base()	{	}

	public override void sendPacket(params object[] _arglist)	
	{
		Debug.Log("## Client >> Server ## " + this.GetType());
		// With no arguments or a null path it returns before m_dicSendValues is cleared, so
		// nothing is sent.
		if (_arglist.Length <= 0)	return;
		else if (_arglist[0] == null)	return;
		
		// Clearing here keeps parameters from an earlier request out of this one, and Process
		// later reads only this request's ARENA value.
		m_dicSendValues.Clear();
		
		string strURL = string.Empty;
		string strValue = string.Empty;
		
		strURL = _arglist[0].ToString();
		if (strURL == null || strURL.Length <= 0)	return;
		// Process tests this full address with Contains to choose how the request completes.
		m_strPacketURL = Settings.GAME_SERVER_URL + strURL;
		switch (strURL) 
		{
		case Protocol.ARENA_FREE_JOIN:
			// The second argument must be an object array. Its first element becomes TID, skipped
			// when empty, and an optional second element becomes AUTO_SUPPORT. Both are parsed
			// with int.Parse.
			object[] arrTmp = (object[])_arglist[1];
			strValue = arrTmp[0].ToString();
			if (strValue != null)
			{
				if (strValue.Length > 0)
					m_dicSendValues.Add(Protocol.TID, int.Parse(strValue));
			}
			if (arrTmp.Length > 1)
			{
				strValue = arrTmp[1].ToString();
				if (strValue != null)
				{
					m_dicSendValues.Add(Protocol.AUTO_SUPPORT, int.Parse(strValue));
				}	
			}
			break;
		// Opponent info sends no extra parameters.
		case Protocol.ARENA_OPPONENT_INFO:
			break;
		case Protocol.ARENA_JOIN:
			// The first element is the battle result. Process treats the value 1 as a win.
			object[] arrTmp2 = (object[])_arglist[1];
			strValue = arrTmp2[0].ToString();
			if (strValue != null)
			{
				if (strValue.Length > 0)
					m_dicSendValues.Add(Protocol.ARENA, int.Parse(strValue));
			}
			break;
		}
		// Only the path goes to the base class; the parameters travel in m_dicSendValues.
		object[] arrPacketValue = new object[1];
		arrPacketValue[0] = strURL;
		base.sendPacket(arrPacketValue);
	}
	public override void	recvPacket(params object[] _arglist)	
	{
		Debug.Log("## Client << Server ## " + this.GetType());
		base.recvPacket(_arglist);	
	}

	//	Server Massge --> Packet Manager --> Packet
	override protected IEnumerator	Process()	
	{
		Debug.Log("## Client << Server ## " + this.GetType() + " Process");
		string responseText = m_strResponseString;
		Debug.ColorLog(responseText, "gray");
		string responseKey;
		string responseValue;

		int failCode = -1;
		// These are declared outside the loop so they keep their values across entries. Opponent
		// character and item lists are applied only if the USERTABLE_POINT_ARENA entry was
		// enumerated before them.
		ArenaMatchingInfo matchingInfo = null;
		List<Character> characterList = null;
		List<Item> itemList = null;
		if (responseText != null && responseText.Length > 0)
		{
			m_dicObjects = Json.Deserialize(responseText) as Dictionary<string, object>;
			if (m_dicObjects != null)
			{	
				foreach (KeyValuePair<string, object> currentEntry in m_dicObjects)
				{
					if (currentEntry.Key == null || currentEntry.Value == null)	continue;
			
					responseKey = currentEntry.Key.ToString();
					responseValue = currentEntry.Value.ToString();

					if (responseKey != null && responseKey.Length > 0 && responseValue != null && responseValue.Length > 0)
					{
						switch (responseKey)
						{
						case Protocol.ERROR_CODE:
							// Code 0 lets parsing continue. Any other code reports the failure
							// with the main lobby UI type, clears the URL and ends without running
							// the success or fail function.
							failCode = int.Parse(responseValue);
							if (failCode != 0)
							{
								PacketFailCode(failCode, eUI_InstanceType.EUI_MAIN_LOBBY);
								m_strPacketURL = string.Empty;
								yield break;
							}
							break;

						case Protocol.ALERT_MSG:
							// A non-success alert shows a one-button popup prefixed "ERROR: " and
							// ends the same way as an error code.
							if (responseValue != ProtocolError.SUCCESS)	//	Success가 아닌 경우
							{
								UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
								                                                                responseValue, false, string.Empty, true, true, false, "ERROR: ", true);
								m_strPacketURL = string.Empty;
								yield break;
							}
							break;
						default :
							object valueObject = currentEntry.Value;
						
							// The request name picks per-request handling; keys not listed here
							// are ignored.
							switch (m_strPacketName)
							{
							case Protocol.ARENA_OPPONENT_INFO:
								switch (responseKey)	{
								case Protocol.ARENA_FREE_JOIN_COUNT:	UserInfo.getInstance().ArenaFreeJoinCount	= short.Parse(valueObject.ToString());	break;
								}
								break;

							case Protocol.ARENA_FREE_JOIN:
								switch (responseKey)
								{
								case Protocol.USER_PLAYER:
									Account userAccount = PacketStructures.getObjectType<Account>(ref valueObject);
									UserInfo userInfoCache = UserInfo.getInstance();
									if (userInfoCache != null)
									{
										userInfoCache.setAccountInfo(userAccount);
										userInfoCache.RefreshUI();													//유저 정보 갱신
									}
									GlobalVariables.g_nActionPointSec			= userAccount.actionRemainSec;
									break;
								case UserInfo.USERTABLE_POINT_ARENA:			//	투기장 승점
									Account matchAccount = PacketStructures.getObjectType<Account>(ref valueObject);
									// An existing entry for the same userSeq is reused. Otherwise
									// a new one marked as an arena user is registered.
									matchingInfo = ArenaMatchingInfoManager.getInstance().GetMatchingInfo(matchAccount.userSeq);
									if (matchingInfo == null)
									{
										matchingInfo = new ArenaMatchingInfo();
										matchingInfo.SetAccount(matchAccount);
										matchingInfo.IsArenaUser	= true;
										ArenaMatchingInfoManager.getInstance().Add(matchAccount.userSeq, matchingInfo);
									}
									break;
								case Protocol.CHARACTER_LIST:	//	상대방 캐릭터 리스트
									if (matchingInfo != null)
									{
										characterList = PacketStructures.getObjectListType<Character>(ref valueObject);
										matchingInfo.SetCharacterList(characterList);
										OtherHeroManager.getInstance().setCharacterList_FromServer(ref matchingInfo.m_cCharList, matchingInfo.m_cAccount.nickName, false);
									}
									break;
								case Protocol.ITEM_LIST:		//	상대방 아이템 리스트
									if (matchingInfo != null)
									{
										itemList = PacketStructures.getObjectListType<Item>(ref valueObject);
										matchingInfo.SetItemList(itemList);
										OtherHeroItemManager.getInstance().setItemList_FromServer(ref matchingInfo.m_cItemList, false);
										OtherHeroManager.getInstance().SetMatchingInfo(matchingInfo);
									}
									break;
								}
								break;
							}
							break;
						}
					}
				}
				// A free join records character use, adds 1 to the daily mission and challenge
				// arena counters, then succeeds with no arguments.
				if (m_strPacketURL.Contains(Protocol.ARENA_FREE_JOIN))
				{
					SendLog.SL_UseCharacter(SendLog.USE_CHARACTER_MODE.ArenaFree);
					ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.ARENA, 1, 1);
					ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ARENA, 1, 1);
					ManagerBase<AchievementManager>.getInstance().AchieveIncrease(null);
					
					StartCoroutine(StartSuccessFunc(new object[0]));
				}
				else if (m_strPacketURL.Contains(Protocol.ARENA_JOIN))
				{
					if (m_dicSendValues.ContainsKey(Protocol.ARENA))			//	승패가 함께 있는 정상적인 경우
					{
						// For example, a sent value of 1 gives three achievement updates and a
						// guide clear count of 1 before success. A value of 0 skips those and
						// passes 0 to the success function.
						bool isWinResult = (int.Parse(m_dicSendValues[Protocol.ARENA].ToString()) == 1);
						if (isWinResult)
						{
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ARENA, 2, 1);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.ARENA, 2, 1);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.ARENA, 4, 1);
							ManagerBase<AchievementManager>.getInstance().AchieveIncrease(null);
							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(	AchievementGuideInfo.eContentsType.ARENA_FREE_MATCH,
																									AchievementGuideInfo.eConditionType.NONE,
																									AchievementGuideInfo.eActionType.CLEAR_COUNT, 1,
																									AchievementGuideInfo.eGradeType.NONE, null);
						}
						StartCoroutine(StartSuccessFunc(new object[] { m_dicSendValues[Protocol.ARENA] }));
					}
					else																//	승패가 없는, 승점하락 실패
					{
						// No result value was sent, so the fail function runs.
						StartCoroutine(StartFailFunc(new object[0]));
					}
				}
				else
				{
					// Other paths, such as opponent info, succeed with no arguments.
					StartCoroutine(StartSuccessFunc(new object[0]));
				}
			}
			// If the text does not deserialize into a dictionary, neither the success nor the fail
			// function is started.
			yield break;
		}
		// Reached only when the response text is null or empty.
		StartCoroutine(StartFailFunc(new object[0]));
	}
}
