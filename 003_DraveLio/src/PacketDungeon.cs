/*
 * Builds requests for the dungeon operations "charge", "recovery" and "end", and applies the
 * server's replies to user, inventory and achievement state. sendPacket takes the operation name
 * as its first argument and, for "recovery" and "end", an object[] of parameters as its second. It
 * points m_strPacketURL at the game server URL plus that name, fills m_dicSendValues and hands off
 * to the base class. Process later parses the JSON reply, stops on a nonzero "ret" or a "msg"
 * other than "ok", and otherwise handles each field by m_strPacketName. The "end" handling reads
 * back the "isSuccess" value stored at send time, so m_dicSendValues must still hold the request's
 * values when Process runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App.StaticHolders;

public class PacketDungeon : PacketBase
{
	/// <summary>
	/// Returns without sending when there are no arguments, when the first is null, or when it
	/// converts to an empty string. m_dicSendValues is cleared only after the first two checks
	/// pass, so those early returns leave the previous request's values in place.
	/// </summary>
	public override void sendPacket(params object[] _arglist)
	{
		if(_arglist.Length <= 0)
			return;
		
		if( _arglist[ 0 ] == null)
			return;
		
		m_dicSendValues.Clear();
		
		string	operation = string.Empty;
		string	personKey = string.Empty;
		
		operation = _arglist[0].ToString();
		
		if( operation == null || operation.Length <= 0)
			return;
		
		//URL Setting
		m_strPacketURL = Settings.GAME_SERVER_URL + operation;
		// The operation name is also the URL suffix; "recovery", for example, is sent to
		// Settings.GAME_SERVER_URL + "recovery".
		switch(operation)
		{
		// Adds no values and does not call SetDelayTime, so the request carries only the URL.
		case "charge":			//충전 
			break;
		case "recovery":		//회복
			
			if( _arglist[ 1 ] == null)
				return;
			
			// Expects at least three entries: a person key, then a dungeon type and a dungeon
			// level that are parsed as ints. For example { key, "2", "3" } sends dungeonType 2 and
			// dungeonLevel 3. Each value is added only when its string is non-empty, and personKey
			// serves as scratch for all three.
			object[] obj	= ( object[] ) _arglist[ 1 ];
			
			personKey		= obj[ 0 ].ToString();
		
			if( personKey != null && personKey.Length > 0 )
				m_dicSendValues.Add("personKey", personKey);
			
			personKey		= obj[ 1 ].ToString();
			if( personKey != null && personKey.Length > 0 )
				m_dicSendValues.Add("dungeonType", int.Parse( personKey ) );
			
			personKey		= obj[ 2 ].ToString();
			
			if( personKey != null && personKey.Length > 0 )
				m_dicSendValues.Add("dungeonLevel", int.Parse( personKey ) );
			
			SetDelayTime( 5.0f );
			
			break;
			
		case "end":				//성공 
			
			SetDelayTime( 0.0f );
			
			int 			missionClear	= 0;
			int				dungeonType		= 0;
			int				missionState	= 0;
			
			// Expects four entries: dungeon type, clear flag, mission state, and a mission-states
			// object passed through unchanged. Only the first entry is checked for emptiness. If
			// it is non-empty, all three are parsed, so { "1", "1", "0", states } stores isSuccess
			// as the boxed int 1 that Process later unboxes.
			object[] objEnd	= ( object[] ) _arglist[ 1 ];
			
			personKey		= objEnd[ 0 ].ToString();
			
			if( personKey != null && personKey.Length > 0 )
			{
				dungeonType		= int.Parse( objEnd[ 0 ].ToString() );
				missionClear	= int.Parse( objEnd[ 1 ].ToString() );
				missionState	= int.Parse( objEnd[ 2 ].ToString() );
				
				m_dicSendValues.Add("dungeonType", dungeonType );
				m_dicSendValues.Add("isSuccess", missionClear );
				m_dicSendValues.Add(StringTable.Get(49351), missionState );
				m_dicSendValues.Add("missionStates", objEnd[ 3 ] );
			}
			
			break;
		}
		// Sent with no arguments after m_dicSendValues is filled; for "charge" the dictionary is
		// empty.
		base.sendPacket();
	}
	
	#region recvPacket
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist );
	}
	
	/// <summary>
	/// A null or empty response, or one that does not deserialize to a JSON object, ends in
	/// StartFailFunc.
	/// </summary>
	protected override IEnumerator Process()
	{
		Debug.ColorLog(m_strResponseString , "cyan");
		string	dataKey		= "";
		string	dataValue	= "";
		
		int	nErrorCode = -1;
		
		if( m_strResponseString != null &&  m_strResponseString.Length > 0 )
		{
			m_dicObjects	= Json.Deserialize(m_strResponseString)as Dictionary<string,object>;

			if(m_dicObjects == null)
			{
				StartCoroutine( StartFailFunc() );
				m_strPacketURL = string.Empty;
				yield break;
			}

			int		nActiveWeekDay		= 0;
			int		nChallengeReward	= 0;								//도전 보상 
			int		nExpReward			= 0;
			
			List<Item> items = new List<Item>();
			// Entries with a null key or value, or whose value converts to an empty string, are
			// skipped before any handling.
			foreach (KeyValuePair<string, object> data in m_dicObjects)
			{
				dataKey = "";
				dataValue = "";

				if (data.Key == null || data.Value == null)
					continue;

				dataKey = data.Key.ToString();
				dataValue = data.Value.ToString();
				
				if( dataKey == null || dataKey.Length <= 0 || dataValue == null || dataValue.Length <= 0 )
					continue;
				//에러 가막힐 경우  
				switch(dataKey)
				{
				// A nonzero "ret" hands the code to PacketFailCode and ends the coroutine. Any
				// entries handled earlier in the loop have already been applied by then. A zero
				// "ret" moves on to the next entry.
				case "ret":
					nErrorCode	= int.Parse(dataValue);
					if(nErrorCode != 0)
					{
						PacketFailCode(nErrorCode);
						m_strPacketURL = string.Empty;
						yield break;
					}
					continue;
				//1.10 이벤트 카드 보상 팝업 같은 경우 팝업이 안올 수 있기 때문에 메시지만 넘어옴 
				case "msg":
					// A message other than "ok" is shown in a one-button popup, and the coroutine
					// ends without starting either the success or the fail routine.
					if(dataValue != "ok") 
					{
						UIPopup_Default mypop = 
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, dataValue, false, string.Empty, true, true, false, StringTable.Get(47438), true);
						
						m_strPacketURL = string.Empty;
						yield break;
					}
					continue;
				}
				
				var value = data.Value;
				// For "charge", the reply's "personKey" field holds the active weekday number. It
				// is saved on UserInfo and later passed to StartSuccessFunc.
				switch(m_strPacketName)
				{
				case "charge":
					
					if(dataKey == "personKey")
					{
						nActiveWeekDay = int.Parse( dataValue );
						UserInfo.getInstance().m_nActiveWeekDay = nActiveWeekDay;
					}
					else if(dataKey == StringTable.Get(46913))
					{
						UserInfo.getInstance().WeekRaidJoinCount = short.Parse( dataValue );
					}
					
					break;
				// The account object is converted and applied only when UserInfo.getInstance()
				// returns an instance; otherwise it is dropped.
				case "recovery":									//회복
					
					if(dataKey == StringTable.Get(47044))
					{
						Account account = PacketStructures.getObjectType<Account>(ref value);
						UserInfo userInfo = UserInfo.getInstance();
						if(userInfo != null)
						{
							userInfo.setAccountInfo(account);
							userInfo.RefreshUI();
						}
					}
					
					break;
				case "end":											//전체 결과 성공 실패
					
					// Level and exp are overwritten only when the request sent isSuccess 1. The
					// gold field is added to the current gold whatever the outcome.
					if(dataKey == StringTable.Get(46640))
					{
						if((int)m_dicSendValues[ "isSuccess" ] == 1)
							UserInfo.getInstance().m_cAccountInfo.level = int.Parse( dataValue );
					}
					else if(dataKey == StringTable.Get(48544))
					{
						if((int)m_dicSendValues[ "isSuccess" ] == 1)
							UserInfo.getInstance().m_cAccountInfo.exp = long.Parse( dataValue );
					}
					else if(dataKey == StringTable.Get(49809))
					{
						UserInfo.getInstance().m_cAccountInfo.gold += int.Parse( dataValue );
					}
					
					// The two reward values are kept in locals and passed to StartSuccessFunc
					// after the loop.
					switch(dataKey)
					{
					case "challengeReward":							//도전 보상
						
						nChallengeReward = int.Parse( dataValue );
						
						break;
					case "dungeonReward":							//의뢰 보수
						
						nExpReward	= int.Parse( dataValue );
						
						break;
					case "characterList":
						
						List<Character> listCharacters = PacketStructures.getObjectListType<Character>(ref value);
						BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().updateCharacterList_FromServer(ref listCharacters);
						break;
					case "myItems":
						
						// Replaces the items list passed to StartSuccessFunc later. The first loop
						// collects distinct codes of entries whose type equals
						// (int)GESTURECAMERATYPE.ITEM, so their info can be fetched in one
						// getItems call for the per-item log below.
						items = PacketStructures.getObjectListType<Item>(ref value);

						if(items == null) break;
						if(items.Count <= 0) break;
						
						List<int> itemCodes = new List<int>();
						
						for(int i=0; i<items.Count; i++)
						{
							if (items[i].type != (int)GESTURECAMERATYPE.ITEM)
								continue;

							if (itemCodes.Contains(items[i].code))
								continue;

							itemCodes.Add(items[i].code);
						}

						int accessoryCount = 0;
						int epicJewelCount = 0;
						int gemCount = 0;
						
						Dictionary<int, ItemBase> iteminfos = ManagerBase<ItemManager>.getInstance().getItems(itemCodes);

						itemCodes = null;
						
						// Counts accessory equipment, epic jewels and gems. For example, two
						// accessories and one gem give accessoryCount 2, gemCount 1 and
						// epicJewelCount 0, so only two guide updates follow.
						for(int i=0; i<items.Count; i++)
						{
							if(items[i].type == (int)COMMONTYPE.eITEMTYPE.EQUIPMENT)
							{
								ItemBase iteminfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(items[i].code);
								EQUIPMENTTYPE.eBASE equipmentType = ((EquipmentInfo)iteminfo).m_eEquipmentType;
								
								if(equipmentType == EQUIPMENTTYPE.eBASE.ACCESSORY)
								{
									accessoryCount ++;
								}
							}
							else if(items[i].type == (int)COMMONTYPE.eITEMTYPE.JEWEL)
							{
								ItemBase iteminfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(items[i].code);
								StackableItemInfo stackiteminfo = iteminfo as StackableItemInfo;
								
								if(stackiteminfo.m_eJewelType == COMMONTYPE.eJEWELTYPE.EPIC_JEWEL)
								{
									epicJewelCount ++;
								}
							}
							else if(items[i].type == (int)COMMONTYPE.eITEMTYPE.GEM)
							{
								gemCount ++;
							}

							// Logs each such item with the batch-fetched info, or with null when
							// that code was not returned.
							if(items[i].type == (int)GESTURECAMERATYPE.ITEM)
							{ 
								EquipmentInfo itemInfo = null;
								if(iteminfos != null)
								{
									if(iteminfos.ContainsKey(items[i].code))
										itemInfo = iteminfos[items[i].code] as EquipmentInfo;
								}
								
								SendLog.SL_GetSoulArmor(5 , items[i], itemInfo);
							}
						}
						
						// The collection book and the inventory both receive the full list,
						// including entries of every type.
						CollectionBookManager.getInstance().AddBookList(items);
						BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref items);
						
						
						// Each guide update is posted only for a nonzero count.
						if(accessoryCount > 0)
						{
							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
									AchievementGuideInfo.eContentsType.DAILY_RAID_ALL,
									AchievementGuideInfo.eConditionType.ACCESSORY,
									AchievementGuideInfo.eActionType.OBTAIN_COUNT,
									accessoryCount
							);
						}
						
						if(epicJewelCount > 0)
						{
							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
									AchievementGuideInfo.eContentsType.DAILY_RAID_ALL,
									AchievementGuideInfo.eConditionType.EPIC_JEWEL,
									AchievementGuideInfo.eActionType.OBTAIN_COUNT,
									epicJewelCount
							);
						}
						
						if(gemCount > 0)
						{
							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
									AchievementGuideInfo.eContentsType.DAILY_RAID_ALL,
									AchievementGuideInfo.eConditionType.GEM,
									AchievementGuideInfo.eActionType.OBTAIN_COUNT,
									gemCount
							);
						}

						// Counts every equipment item, not only accessories. Three equipment items
						// of which one is an accessory give getItemCount 3 and accessoryCount 1.
						// The count goes to three achievement types, then AchieveIncrease runs
						// once and the event is reported.
						int getItemCount = 0;
						for(int i=0; i<items.Count; i++)
						{
							if(items[i].type != (int)COMMONTYPE.eITEMTYPE.EQUIPMENT)
								continue;

							getItemCount++;
						}

						if (getItemCount > 0)
						{
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
										eACHIEVEMENT_TYPE.DAILY_MISSION,
										eAchieveKeyType.GET_ITEM,
										(int)COMMONTYPE.ePLACE.All,
										getItemCount
							);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
										eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
										eAchieveKeyType.GET_ITEM,
										(int)COMMONTYPE.ePLACE.All,
										getItemCount
							);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
										eACHIEVEMENT_TYPE.ACHIEVEMENT,
										eAchieveKeyType.GET_ITEM,
										(int)COMMONTYPE.ePLACE.All,
										getItemCount
							);

							ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

							SDKManager.getInstance.ReportGoogleEvent(StringTable.Get(269564) , getItemCount);
						}

						break;
					}		
					
					break;	
					
				}
			}			
			
		  	// After the loop, "charge" ends with its own success call, while "recovery" queues
		  	// join updates and then falls through to the argument-less StartSuccessFunc below.
		  	switch(m_strPacketName)
			{
			case "charge":
				
				StartCoroutine( StartSuccessFunc( nActiveWeekDay ) );
				
				m_strPacketURL = string.Empty;
				
				yield break;
			case "recovery":					//회복
				
				SendLog.SL_UseCharacter(SendLog.USE_CHARACTER_MODE.Raid);
				ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
							eACHIEVEMENT_TYPE.DAILY_MISSION,
							eAchieveKeyType.COUNT_JOIN_ALL_WEEKLY_DUNGEON,
							0,
							1
				);
				ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
							eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
							eAchieveKeyType.COUNT_JOIN_ALL_WEEKLY_DUNGEON,
							0,
							1
				);
				ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
				SendLog.SL_RaidStart();
				
				break;
			case "end":							//던젼 종료 
				// StartSuccessFunc with the rewards and items starts whenever the request carried
				// "isSuccess", including failed runs. Achievement updates happen only when it is
				// 1. Without the key, neither the success nor the fail routine starts.
				if(m_dicSendValues.ContainsKey("isSuccess"))
				{
					int nSuccess = (int)m_dicSendValues[ "isSuccess" ];
					if(nSuccess == 1)
					{
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
								AchievementGuideInfo.eContentsType.DAILY_RAID_ALL,
								AchievementGuideInfo.eConditionType.NONE,
								AchievementGuideInfo.eActionType.CLEAR_COUNT,
								1
						);
						ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
									eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
									eAchieveKeyType.COUNT_CLEAR_ALL_WEEKLY_DUNGEON,
									0,
									1
						);
						ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
									eACHIEVEMENT_TYPE.ACHIEVEMENT,
									eAchieveKeyType.COUNT_CLEAR_ALL_WEEKLY_DUNGEON,
									0,
									1
						);
						
						// The weekday-specific updates run only when a positive target UID is set
						// and the manager returns info for it.
						if(GlobalVariables.g_nWeekRaidTargetUID > 0)
						{
							WeekRaidInfo weekRaidInfo = ManagerBase<WeekRaidManager>.getInstance().getItem<WeekRaidInfo>(0, GlobalVariables.g_nWeekRaidTargetUID);
							if(weekRaidInfo != null)
							{
								int weekDayCode = -1;
								// Sunday through Friday map to 1 through 6; any other day keeps
								// -1.
								switch(weekRaidInfo.GetWeekDay())
								{
								case COMMONTYPE.eDayOfWeek.SUNDAY:
									weekDayCode = 1;
									break;
								case COMMONTYPE.eDayOfWeek.MONDAY:
									weekDayCode = 2;
									break;
								case COMMONTYPE.eDayOfWeek.TUESDAY:
									weekDayCode = 3;
									break;
								case COMMONTYPE.eDayOfWeek.WEDNESDAY:
									weekDayCode = 4;
									break;
								case COMMONTYPE.eDayOfWeek.THURSDAY:
									weekDayCode = 5;
									break;
								case COMMONTYPE.eDayOfWeek.FRIDAY:
									weekDayCode = 6;
									break;
								}
								
								eAchieveKeyType achieveKey = eAchieveKeyType.UNKOWN;
								// EASY also posts an ACHIEVEMENT-type entry. All three
								// difficulties post a CHALLENGE_ASSIGNMENT entry through
								// achieveKey, and any other difficulty leaves it UNKOWN so nothing
								// is posted.
								switch(weekRaidInfo.GetDifficulty())
								{
								case COMMONTYPE.eDifficultyOfRaid.EASY:
									achieveKey = eAchieveKeyType.COUNT_CLEAR_EASY_WEEKLY_DUNGEON;
									ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
												eACHIEVEMENT_TYPE.ACHIEVEMENT,
												eAchieveKeyType.COUNT_CLEAR_EASY_WEEKLY_DUNGEON,
												weekDayCode,
												1
									);
									break;
								case COMMONTYPE.eDifficultyOfRaid.NORMAL:
									achieveKey = eAchieveKeyType.COUNT_CLEAR_NORM_WEEKLY_DUNGEON;
									break;
								case COMMONTYPE.eDifficultyOfRaid.HARD:
									achieveKey = eAchieveKeyType.COUNT_CLEAR_HARD_WEEKLY_DUNGEON;
									break;
								}
								
								if(achieveKey != eAchieveKeyType.UNKOWN)
								{
									ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
												eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
												achieveKey,
												weekDayCode,
												1
									);
								}
							}
						}
						
						// Runs once after all updates for a cleared run have been queued.
						ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
					}
					
					StartCoroutine( StartSuccessFunc( nChallengeReward , nExpReward , items) );
				}
								
				m_strPacketURL = string.Empty;
				
				yield break;
			}//switch(m_strPacketName)			
			
			// Reached for "recovery" and for any m_strPacketName not handled in the switch above.
			StartCoroutine( StartSuccessFunc() );			//처리없이 성공으로 이동해야함 
		}//if( m_strResponseString != null &&  m_strResponseString.Length > 0 )
		else
		{
			StartCoroutine( StartFailFunc() );
		}
		
		// Reached by the fall-through and empty-response paths; every earlier yield break clears
		// the URL itself.
		m_strPacketURL = string.Empty;
	}
	#endregion
}
