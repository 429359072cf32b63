/*
 * Builds the request body for a set of in-game server commands, then applies the JSON reply to the
 * player's account, heroes, inventory, achievements and guides before starting the success or fail
 * callback. sendPacket takes the command name first and, where needed, an object[] of arguments
 * second. It fills m_dicSendValues with named fields, sets the delay and sends through the base
 * class. Process is the coroutine that parses the reply: it checks resultCode and status, routes
 * every other top-level key by m_strPacketName, and then starts a callback whose arguments depend
 * on the command. stageEndWin's reply handling reads fields back out of m_dicSendValues, so that
 * request's values must still be there when its reply is processed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 인게임 헤더
/// 보내는 쪽 
/// </summary>

public class PacketInGame : PacketBase
{
	public PacketInGame()
		: base()
	{
	}

	/// <summary>
	/// _arglist[0] is the command name; it becomes both the URL suffix and the switch key.
	/// _arglist[1], when a case needs it, is an object[] whose positions that case reads. A command
	/// with no case here is still sent, with an empty body. base.sendPacket runs only after the
	/// switch, so an early return or an exception inside a case means nothing is sent.
	/// </summary>
	public override void sendPacket(params System.Object[] _arglist)
	{
        // With no arguments or a null name, nothing is sent and m_dicSendValues keeps the previous
        // request's fields.
        if (_arglist.Length <= 0)
			return;
		if (_arglist[0] == null)
			return;
		
		// Cleared before every request for two reasons: each case uses Add, which throws on a key
		// already present, and stageEndWin's reply handling reads these fields later, so they must
		// belong to the current request.
		m_dicSendValues.Clear();
		
		string strTmp = "";
		string strPacketURL = "";
        
		strPacketURL = _arglist[0].ToString();

        // An empty name also stops here, after the send values were already cleared.
        if (strPacketURL == null || strPacketURL.Length <= 0)
            return;
        
        // The full URL is set before the per-command checks. A return inside a case, such as a
        // null second argument for receiveGatchaItem, leaves it set with nothing sent.
        m_strPacketURL = Settings.GAME_SERVER_URL + strPacketURL;



        // Each case also picks the delay given to SetDelayTime: 5 seconds for receiveGatchaItem, 0
        // for stageEndWin, dailyRewardForOasis and fortReqRankList, and 1 for the rest. A command
        // without a case here makes no SetDelayTime call.
        switch (strPacketURL)
		{
		case "receiveGatchaItem":
			if (_arglist[1] == null)
				return;
			// The stage result array holds four values, or seven when the monster totals are
			// included; an array of five or six elements throws at index 5 or 6. Every element
			// must be non-null because ToString is called on it, and int.Parse throws on text that
			// isn't an integer. An element whose text is empty is left out of the body.
			object[] arglistStageEndWin = (object[]) _arglist[1];

			strTmp = arglistStageEndWin[0].ToString();
			if(strTmp != null && strTmp.Length > 0 )
				m_dicSendValues.Add("stageUID",int.Parse(strTmp));
			
			strTmp = "";
			strTmp = arglistStageEndWin[1].ToString();
			if(strTmp != null && strTmp.Length > 0 )
				m_dicSendValues.Add("clearSecond",int.Parse(strTmp));
			
			strTmp = "";
			strTmp = arglistStageEndWin[2].ToString();
			if(strTmp != null && strTmp.Length > 0 )
				m_dicSendValues.Add("killMonsterCount",int.Parse(strTmp));

			strTmp = "";
			strTmp = arglistStageEndWin[3].ToString();
			if(strTmp != null && strTmp.Length > 0 )
				m_dicSendValues.Add("acquiredActionPoint",int.Parse(strTmp));

			// Example: {stageUID, 95, 30, 12} sends four fields. {stageUID, 95, 30, 12, 8, 40,
			// 320} also sends lastKillMonsterLevel 8, totalMonsterCount 40 and totalMonsterLevel
			// 320.
			if(arglistStageEndWin.Length > 4)
			{
				strTmp = "";
				strTmp = arglistStageEndWin[4].ToString();
				if(strTmp != null && strTmp.Length > 0 )
					m_dicSendValues.Add("lastKillMonsterLevel",int.Parse(strTmp));
				
				strTmp = "";
				strTmp = arglistStageEndWin[5].ToString();
				if(strTmp != null && strTmp.Length > 0 )
					m_dicSendValues.Add("totalMonsterCount",int.Parse(strTmp));
				
				strTmp = "";
				strTmp = arglistStageEndWin[6].ToString();
				if(strTmp != null && strTmp.Length > 0 )
					m_dicSendValues.Add("totalMonsterLevel",int.Parse(strTmp));
			}

			SetDelayTime(5.0f);

			break;


		case "stageEndWin":
			
			SetDelayTime(0.0f);
			
			// There is no null check on _arglist[1] in this case, and the array needs seven
			// elements. Index 0 becomes null when it isn't a List<int>, and that null is still
			// sent under gainItemUIDList. Indexes 1 to 5 must parse as integers.
			object[] arglistDailyReward = (object[]) _arglist[1];
			
            List<int> dailyRewardItemUIDList = arglistDailyReward[0] as List<int>;

            int dailyRewardArena1Count = int.Parse(arglistDailyReward[1].ToString());
            int dailyRewardArena3Count = int.Parse(arglistDailyReward[2].ToString());
            int dailyRewardFortressStep = int.Parse(arglistDailyReward[3].ToString());
            int dailyRewardChapterRaidView = int.Parse(arglistDailyReward[4].ToString());
            int dailyRewardChapterRaidAll = int.Parse(arglistDailyReward[5].ToString());


			m_dicSendValues.Add("gainItemUIDList",dailyRewardItemUIDList);

            // Process reads arena1DailyRewardCount back as the clear flag and dailyChapterRaidView
            // as the stage slot, using an (int) unboxing cast. Both must therefore be stored as
            // int here.
            m_dicSendValues.Add("arena1DailyRewardCount", dailyRewardArena1Count);
            m_dicSendValues.Add("stageUID", dailyRewardArena3Count);
            m_dicSendValues.Add("dailyFortressStep", dailyRewardFortressStep);
            m_dicSendValues.Add("dailyChapterRaidView", dailyRewardChapterRaidView);
            m_dicSendValues.Add("dailyChapterRaidAll", dailyRewardChapterRaidAll);

            // 일일 순위 보상 받기
            m_dicSendValues.Add("dailyRewardDate", arglistDailyReward[6]);  // Json Object

			break;
			
		// 5월 7주차 - 출석 개편
		case "dailyRewardForOasis":
		// These two commands send no fields; only the name in the URL tells the requests apart.
		case "fortReqRankList":
			
			SetDelayTime(0.0f);
			
            break;
            
		case "useCharacter":
			SetDelayTime(1.0f);
			
			// Only the first element of the argument array is read, and it is sent as stageUID.
			object[] arglistGachaMove = (object[]) _arglist[1];
			
			int getGachaMoveItemCode = int.Parse(arglistGachaMove[0].ToString());
			
			m_dicSendValues.Add("stageUID",getGachaMoveItemCode);
			
			break;

		// A stage's start: the stage, and how it is paid (COMMONTYPE.eCOSTTYPE: action points or cash).
		case ResultCommand.STAGE_DATA_LOADING:
			SetDelayTime(1.0f);
			object[] arglistStageLoading = (object[]) _arglist[1];
			// Index 3 holds the admission type. Indexes 1 and 2 aren't sent, but the array must
			// still have at least four elements.
			m_dicSendValues.Add("stageUID", int.Parse(arglistStageLoading[0].ToString()));
			m_dicSendValues.Add("admissionType", int.Parse(arglistStageLoading[3].ToString()));
			break;

		// A week raid's start: the raid's weekday, its difficulty, and how it is paid.
		case ResultCommand.WEEK_RAID_DATA_LOADING:
			SetDelayTime(1.0f);
			object[] arglistRaidLoading = (object[]) _arglist[1];
			m_dicSendValues.Add("weekDay", int.Parse(arglistRaidLoading[0].ToString()));
			m_dicSendValues.Add("difficulty", int.Parse(arglistRaidLoading[1].ToString()));
			m_dicSendValues.Add("admissionType", int.Parse(arglistRaidLoading[2].ToString()));
			break;

		// A normal stage's end: the heroes who played, success, the stage, the chapter's last stage, the gold picked
		// up, the seconds played and the items gained.
		case ProtocolRequestPacketType.PLAY_NORMAL_RES:
			SetDelayTime(1.0f);
			// Indexes 0 and 6 are sent as the objects given, without parsing; indexes 1 to 5 must
			// parse as integers.
			object[] arglistClear = (object[]) _arglist[1];
			m_dicSendValues.Add("heroList", arglistClear[0]);
			m_dicSendValues.Add("isSuccess", int.Parse(arglistClear[1].ToString()));
			m_dicSendValues.Add("stageUID", int.Parse(arglistClear[2].ToString()));
			m_dicSendValues.Add("stageBadge", int.Parse(arglistClear[3].ToString()));
			m_dicSendValues.Add("gold", int.Parse(arglistClear[4].ToString()));
			m_dicSendValues.Add("clearSecond", int.Parse(arglistClear[5].ToString()));
			m_dicSendValues.Add("rewardItemList", arglistClear[6]);
			break;
		}
		
		
		
		// Sends whatever m_dicSendValues now holds; for commands without a case that is an empty
		// set.
		base.sendPacket();
	}

	/// <summary>
	/// Adds nothing to the base class's receive handling.
	/// </summary>
	public override void recvPacket(params System.Object[] _arglist)
	{
		base.recvPacket(_arglist);
		
	}

	/// <summary>
	/// Reads the reply from m_strResponseString. Works in two passes: the loop over top-level keys
	/// updates game state key by key, and the switch after the loop starts the callback suited to
	/// the command.
	/// </summary>
	protected override IEnumerator Process()
	{
		string responseBody = m_strResponseString;

		Debug.ColorLog(responseBody, "yellow");
		
		string currentKey = "";
		string currentValue = "";
		// -1 means no resultCode has been seen yet. Nothing checks it after the loop, so a reply
		// without that key goes on as if it had succeeded.
		int resultCode = -1;


		// A null or empty body goes straight to the fail callback at the end.
		if(responseBody != null && responseBody.Length>0)
		{
			// A top-level JSON array, or text that fails to parse, yields null through the
			// as-cast.
			m_dicObjects  = Json.Deserialize(responseBody) as Dictionary<string, object>;

			// When the body isn't a JSON object, the fail callback runs.
			if(m_dicObjects == null)
			{
				StartCoroutine(this.StartFailFunc(new object[]{}));
				m_strPacketURL = string.Empty;
				yield break;
			}

			// These locals collect values for the stageEndWin success callback. stageSlot is
			// filled after the loop, from the request fields rather than the reply.
			int stageSlot = 0;
			int starCount = 0;
			int extraCountA = 0;
			int extraCountB = 0;

			// 포트리스 리메이크
			Dictionary<long, GuildMember> guildMemberMap = null;
			// The three fortress maps stay null unless the reply holds the matching key. The
			// callback can therefore tell an absent list (null) from an empty one (an empty map).
			Dictionary<long, Support> supportMap = null;
			Dictionary<long, ItemScoreData> itemScoreMap = null;

			// 일일 임무 NEW 표시 줄 강화석 용
			UserInfo userInfo = UserInfo.getInstance();
			// Starts as an empty list, so a reply without itemList still hands a non-null list to
			// the useCharacter and stageEndWin callbacks.
			List<Item> itemList = new List<Item>();

			// The missing user is only logged; the loop below still runs.
			if (userInfo == null)
			{
				// 현재 유저 정보가 업다.
				Debug.LogError("Error. Cant find User Infomation.");
			}
			
			// Entries are handled in the dictionary's enumeration order. Anything applied before
			// resultCode or status is reached stays applied when one of them stops the coroutine.
			foreach(KeyValuePair<string, object> currentEntry in m_dicObjects)
			{
				currentKey = "";
				currentValue = "";
				
				if(currentEntry.Key != null && currentEntry.Value != null)
				{
					currentKey = currentEntry.Key.ToString();
					currentValue = currentEntry.Value.ToString();
					
					// A value whose text is empty, such as an empty JSON string, is skipped like a
					// missing one.
					if(currentKey == null || currentKey.Length <=0 || currentValue == null || currentValue.Length <=0)
						continue;
					
					switch(currentKey)
					{
					case "resultCode":
						// A non-zero code is handed to PacketFailCode and the coroutine stops
						// here, so the success callback never runs.
						resultCode = int.Parse(currentValue);
						
						
						if(resultCode != 0)
						{									
							PacketFailCode(resultCode, eUI_InstanceType.EUI_NONE);
							m_strPacketURL = string.Empty;
							yield break;
						}
						continue;
					case "status":
						// Any status text other than success is shown to the player in a
						// one-button popup. The coroutine then stops without starting a callback.
						if(currentValue != "success")
						{
							
							UIPopup_Default mUiPopupDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, currentValue, false, "", true, true, false, (int)eUI_InstanceType.EUI_POPUP_INTERNET_CONNECT, true);
							
							m_strPacketURL = string.Empty;
							
							yield break;
						}
						continue;
					}
					
					// Keys other than resultCode and status reach the per-command handling below.
					// The raw value is what gets converted, not its text.
					System.Object responseObject = currentEntry.Value;
					
					// The case labels here match those in sendPacket; commands missing from this
					// switch apply nothing from the reply.
					switch(m_strPacketName)
					{
					
					case "receiveGatchaItem":
						switch(currentKey)
						{						
						case "accountInfo":
							// The leaderboard report runs before the account record is replaced,
							// because the comparison needs the old level.
							AccountDetail accountDetail = PacketStructures.getObjectType<AccountDetail>(ref responseObject);
							if (accountDetail.level != userInfo.m_cAccountInfo.level)
							{
								SDKManager.getInstance.ReportLeaderBoard(Define.GOOGLE_LEADERBOARD_LEVEL_ID, accountDetail.level);
							}
							userInfo.m_cAccountInfo = accountDetail;
							userInfo.RefreshUI();
							GlobalVariables.g_nActionPointSec = userInfo.m_cAccountInfo.actionRemainSec;
							break;
						case "gachaItem":
							// The gacha result is a single Character, wrapped in a list because
							// the hero manager takes one. It is filed under the helper's nickname,
							// looked up again by its code and marked hired. Example: nickname abc
							// and code 1234 give the message abc_1234_0_0.
							Character character = PacketStructures.getObjectType<Character>(ref responseObject);
							List<Character> characterList = new List<Character>();
							characterList.Add(character);
							BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer(ref characterList, BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_cHerlperInfo.m_strNickName, true);
							characterList = null;
							InvenHeroInfo heroInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(character.code);
							heroInfo.m_bIsEmployed = true;
							string heroMessage = string.Format("{0}_{1}_{2}_{3}", heroInfo.m_strUserNickName, heroInfo.code, 0, 0);
							BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetPlayOtherHero(heroMessage, heroInfo);
							break;
						case "gachaEquipItemList":
							List<Item> ownedItems = PacketStructures.getObjectListType<Item>(ref responseObject);
							BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref ownedItems, true);
							break;
						}
						break;
					// These five commands share one set of key handlers.
					case "stageEndWin":
					case "useCharacter":
					case ResultCommand.STAGE_DATA_LOADING:
					case ResultCommand.WEEK_RAID_DATA_LOADING:
					case ProtocolRequestPacketType.PLAY_NORMAL_RES:
						switch(currentKey)
						{
							
						case "accountInfo":
							AccountDetail updatedAccount = PacketStructures.getObjectType<AccountDetail>(ref responseObject);
							if (updatedAccount.level != userInfo.m_cAccountInfo.level)
							{
								SDKManager.getInstance.ReportLeaderBoard(Define.GOOGLE_LEADERBOARD_LEVEL_ID, updatedAccount.level);
							}
							userInfo.m_cAccountInfo = updatedAccount;
							userInfo.RefreshUI();
                            GlobalVariables.g_nActionPointSec = userInfo.m_cAccountInfo.actionRemainSec;
                            // The account challenge with key 2 is topped up by the gap between the
                            // new level and its stored count. Example: stored count 5 and level 7
                            // add 2. A stored count above the level gives a negative delta.
                            AchievementData achievementData = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 2);
                            if (achievementData != null)
                            {
                                if (achievementData.m_nCount != userInfo.m_cAccountInfo.level)
                                {
                                    int achieveCountDelta = userInfo.m_cAccountInfo.level - achievementData.m_nCount;
                                    ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 2, achieveCountDelta);
                                }
                            }        
							break;
						case "heroList":
							List<Character> updatedCharacters = PacketStructures.getObjectListType<Character>(ref responseObject);
							BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().updateCharacterList_FromServer(ref updatedCharacters);
							break;
						case "itemList":
							itemList.Clear();		// 혹시 모르니 CLEAR 해준다
							// From here on, itemList holds the reply's items and is what the later
							// callbacks may receive.
							itemList = PacketStructures.getObjectListType<Item>(ref responseObject);

							// Only type-2 items matter for this part. Their codes are gathered
							// without duplicates, so the item table is queried once per code.
							var equipmentCodes = new List<int>();
							for (int itemIndex = 0; itemIndex < itemList.Count; itemIndex++)
							{
								if (itemList[itemIndex].type == 2)
								{
									if (!equipmentCodes.Contains(itemList[itemIndex].code))
									{
										equipmentCodes.Add(itemList[itemIndex].code);
									}
								}
							}
							var itemLookup = ManagerBase<ItemManager>.getInstance().getItems(equipmentCodes);
							equipmentCodes = null;
							var equipmentCount = 0;
                            // The count is per item, not per code: three type-2 items where two
                            // share a code mean two lookups but an equipmentCount of 3. An item
                            // with no entry in the lookup is logged with null equipment info.
                            for (int itemScanIndex = 0; itemScanIndex < itemList.Count; itemScanIndex++)
                            {
                                if (itemList[itemScanIndex].type == 2)
                                {
									EquipmentInfo currentEquipment = null;										
									if (itemLookup != null)
									{
										if (itemLookup.ContainsKey(itemList[itemScanIndex].code))
										{
											currentEquipment = itemLookup[itemList[itemScanIndex].code] as EquipmentInfo;
										}
									}
									equipmentCount += 1;
									SendLog.SL_GetSoulArmor(6, itemList[itemScanIndex], currentEquipment);
								}
                            }
							if(equipmentCount > 0)
							{
								ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
									AchievementGuideInfo.eContentsType.ADVENTURE,
									AchievementGuideInfo.eConditionType.SKILLARMOR,
									AchievementGuideInfo.eActionType.OBTAIN_COUNT, 
									equipmentCount,
									AchievementGuideInfo.eGradeType.NONE,
									null);
							}

							CollectionBookManager.getInstance().AddBookList(itemList);
							// The list is passed by ref, so the manager may replace it; the null
							// check below covers that case.
							BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref itemList, false);


							// 강화석 오픈일이광
							if (itemList != null)
							{
								if (itemList.Count > 0)
								{
									InvenItemManager inventoryManager = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();

									int weaponCount = 0;
									int lastItemUid = -1;
									// Type-1 items count toward the weapon missions. For each
									// type-6 item, the inventory copy is found by its sequence,
									// and every item sharing its UID is flagged new. lastItemUid
									// only skips a UID repeated in consecutive rows: UIDs A, A, B,
									// A flag A, skip, flag B, then flag A again.
									for (int rowIndex = 0; rowIndex < itemList.Count; rowIndex++)
									{
										if (itemList[rowIndex].type == 1)
											weaponCount++;

										if (itemList[rowIndex].type == 6)
										{
											InvenItemInfo currentInvenItem = inventoryManager.getValueWithKey(itemList[rowIndex].sequence);
											if (currentInvenItem != null)
											{
												if (lastItemUid != currentInvenItem.m_nUID)
												{
													var sameUidItems = inventoryManager.GetItemListWithUID(currentInvenItem.m_nUID);
													if (sameUidItems != null)
													{
														for (int sameUidIndex = 0; sameUidIndex < sameUidItems.Count; sameUidIndex++)
														{
															sameUidItems[sameUidIndex].m_bNew = true;
														}
													}

													lastItemUid = currentInvenItem.m_nUID;
												}
											}
										}
									}

									// One weaponCount feeds the daily mission, challenge and
									// achievement counters for item key 2, the equipment guide and
									// a Google event.
									if (weaponCount > 0)
									{
										// 일일 임무 갱신
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.GET_ITEM, 2, weaponCount);
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.GET_ITEM, 2, weaponCount);
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.GET_ITEM, 2, weaponCount);
										ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
											AchievementGuideInfo.eContentsType.ADVENTURE,
											AchievementGuideInfo.eConditionType.WEAPON_AND_ARMOR,
											AchievementGuideInfo.eActionType.OBTAIN_COUNT, weaponCount,
											AchievementGuideInfo.eGradeType.NONE,
											null);
										SDKManager.getInstance.ReportGoogleEvent(Define.GOOGLE_EVT_ID_GET_EQUIP, weaponCount);
									}

									// Only useCharacter keeps the parsed list for its success
									// callback. For the other commands in this group, the list is
									// emptied and dropped once it has been applied.
									if (!m_strPacketName.Equals("useCharacter"))
									{
										itemList.Clear();
										itemList = null;
									}
								}
							}
							break;
						case "beforeGainStarCount":
							// These three values are parsed for every command in this group but
							// are passed on only by the stageEndWin callback.
							starCount = int.Parse(currentValue);
                            break;
						case "beforeUseHeroInfo":
							extraCountA = int.Parse(currentValue);
                            break;
						case "beforeUseHeroWeakness":
							extraCountB = int.Parse(currentValue);
                            break;

						}
						break;
					case "dailyRewardForOasis":
						switch(currentKey)
						{
						case "accountInfo":
							// This command's account key is parsed as AccountInfo and applied with
							// setAccountInfo, unlike the AccountDetail replacement used above.
							AccountInfo accountInfo = PacketStructures.getObjectType<AccountInfo>(ref responseObject);
							userInfo.setAccountInfo(accountInfo);
							userInfo.RefreshUI();
							break;
						}
						break;
					case "fortReqRankList":
						switch(currentKey)
						{
							
						case "fortMemberList":
							// Each of the three lists becomes a map keyed by userSeq. The map is
							// created even when the list is null or empty. Null entries are
							// skipped, and a repeated userSeq makes Add throw, which ends the
							// coroutine.
							List<GuildMember> guildMembers = PacketStructures.getObjectListType<GuildMember>(ref responseObject);
							
							guildMemberMap = new Dictionary<long, GuildMember>();
							
							if(guildMembers != null)
							{
								if(guildMembers.Count > 0)
								{
									foreach(GuildMember guildMember in guildMembers)
									{
										if(guildMember == null)
											continue;
										
										guildMemberMap.Add(guildMember.userSeq, guildMember);
									}
								}
							}
							break;
							
						case "fortMemberSupportItemList":
							List<Support> supports = PacketStructures.getObjectListType<Support>(ref responseObject);
							
							supportMap = new Dictionary<long, Support>();
							
							if(supports != null)
							{
								if(supports.Count > 0)
								{
									foreach(Support support in supports)
									{
										if(support == null)
											continue;
										
										supportMap.Add(support.userSeq, support);
									}
								}
							}
							break;
							
						case "fortMemberScoreList":
							List<ItemScoreData> itemScores = PacketStructures.getObjectListType<ItemScoreData>(ref responseObject);
							
							itemScoreMap = new Dictionary<long, ItemScoreData>();
							
							if(itemScores != null)
							{
								if(itemScores.Count > 0)
								{
									foreach(ItemScoreData itemScore in itemScores)
									{
										if(itemScore == null)
											continue;
										
										itemScoreMap.Add(itemScore.userSeq, itemScore);
									}
								}
							}
							break;
						}
						break;
					}
				}
			}

			// After the loop, each command decides what reaches its callback. STAGE_DATA_LOADING,
			// WEEK_RAID_DATA_LOADING and the cases that only break get the empty-argument success
			// callback at the end.
			switch (m_strPacketName)
			{
				case "receiveGatchaItem":
					// 가챠 로그
                    SendLog.SL_UseCharacter(SendLog.USE_CHARACTER_MODE.Adventure);
					break;
				case "stageEndWin":
					// This checks that the stored request was built for stageEndWin. If it wasn't,
					// no callback runs; the coroutine only clears the URL and stops.
					if(m_dicSendValues.ContainsKey("arena1DailyRewardCount"))
					{
						int clearFlag = (int)m_dicSendValues["arena1DailyRewardCount"];
						stageSlot = (int)m_dicSendValues["dailyChapterRaidView"];
						// Both kill guides are updated even when the counts are zero. Null groups
						// and null actors are skipped.
						if(InGameLoader.m_cInGameMain != null)
						{
							int deadMonsterCount = 0;
							int deadBossCount = 0;
							List<List<ObjectActor>> enemyActorGroups = InGameLoader.m_cInGameMain.m_cActorEnemyList;
							for(int groupIndex = 0; groupIndex < enemyActorGroups.Count; groupIndex++)
							{
								List<ObjectActor> actorGroup = enemyActorGroups[groupIndex];
								if(actorGroup != null)
								{
									for(int actorIndex = 0; actorIndex < actorGroup.Count; actorIndex++)
									{
										ObjectActor actor = actorGroup[actorIndex];
                                        if (actor != null)
                                        {
											if(actor.IsDead)
											{
												deadMonsterCount++;
                                                if (actor.m_cCharInfo != null)
                                                {
													// A dead actor whose m_cCharInfo is a boss MonsterInfo
													// adds to deadBossCount. Every dead actor adds to
													// deadMonsterCount.
													MonsterInfo monsterInfo = actor.m_cCharInfo as MonsterInfo;
													if(monsterInfo != null && monsterInfo.m_bIsBoss)
													{
														deadBossCount++;
													}
                                                }
                                            }
										}
									}
								}
							}
							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
								AchievementGuideInfo.eContentsType.ADVENTURE,
								AchievementGuideInfo.eConditionType.MONSTER_ALL,
								AchievementGuideInfo.eActionType.KILL_MONSTER_COUNT,
								deadMonsterCount,
								AchievementGuideInfo.eGradeType.NONE,
								null);

							ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
								AchievementGuideInfo.eContentsType.ADVENTURE,
								AchievementGuideInfo.eConditionType.BOSS_MONSTER,
								AchievementGuideInfo.eActionType.KILL_MONSTER_COUNT,
								deadBossCount,
								AchievementGuideInfo.eGradeType.NONE,
								null);
						}
                        // Everything from here to AchieveIncrease runs only for a non-zero clear
                        // flag.
                        if (clearFlag != 0)
						{
							List<AchievementGuideInfo> clearStageGuides = ManagerBase<AchievementGuideManager>.getInstance().GetClearCertainStages(AchievementGuideInfo.eContentsType.ADVENTURE);
							// Only the first guide whose VALUE_1 equals the current stage UID is
							// updated, and that UID is passed as the amount.
							for(int guideIndex = 0; guideIndex < clearStageGuides.Count; guideIndex++)
							{
								if(clearStageGuides[guideIndex].VALUE_1 == GlobalVariables.g_nCurrentStageUID)
								{
									ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
										clearStageGuides[guideIndex].CONTENTS_TYPE,
										clearStageGuides[guideIndex].CONDITION_TYPE,
										clearStageGuides[guideIndex].ACTION_TYPE,
										clearStageGuides[guideIndex].VALUE_1,
										AchievementGuideInfo.eGradeType.NONE,
										null);
									break;
								}
							}

							// Stage 10101 alone adds one to its own stage-clear challenge. The
							// three generic clear counters after it rise by one on every clear.
							if (GlobalVariables.g_nCurrentStageUID == 10101)
							{
								ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_CLEAR_STAGE, 10101, 1);
							}

							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_CLEAR_STAGE, 0, 1);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_CLEAR_STAGE, 0, 1);
							ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.COUNT_CLEAR_STAGE, 0, 1);

							// 별3개 갯수
							if (userInfo.IsNowStageFirstRank_3_Clear() && starCount == 3)
							{
								ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_GAIN_STAR, 0, 1);
								ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.COUNT_GAIN_STAR, 0, 1);
							}
							// gainedStars comes from userInfo.nGainStarCount given starCount, and
							// the star updates below run only when it is positive. Boss stages
							// feed the rainbow-star guide and HARD chapter totals; other stages
							// feed yellow stars and NORMAL totals.
							int gainedStars = userInfo.nGainStarCount(starCount);
							if(gainedStars > 0)
							{
								if (gainedStars > 0)
								{
									// 스테이지 클리어 갱신
									bool isNormalStage = !GlobalVariables.g_bCurrentStageIsBoss;
                                    if (isNormalStage == true)
                                    {
										ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
											AchievementGuideInfo.eContentsType.ADVENTURE,
											AchievementGuideInfo.eConditionType.YELLOW_STAR,
											AchievementGuideInfo.eActionType.OBTAIN_COUNT, gainedStars,
											AchievementGuideInfo.eGradeType.NONE,
											null);
									}
									else
									{
										ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
											AchievementGuideInfo.eContentsType.ADVENTURE,
											AchievementGuideInfo.eConditionType.RAINBOW_STAR,
											AchievementGuideInfo.eActionType.OBTAIN_COUNT, gainedStars,
											AchievementGuideInfo.eGradeType.NONE,
											null);
									}
								}

								
                                COMMONTYPE.eDifficultyOfStage difficulty = GlobalVariables.g_bCurrentStageIsBoss ? COMMONTYPE.eDifficultyOfStage.HARD : COMMONTYPE.eDifficultyOfStage.NORMAL;
                                eAchieveKeyType starAchieveKey = GlobalVariables.g_bCurrentStageIsBoss ? eAchieveKeyType.RAINBOW_STAR_COUNT : eAchieveKeyType.YELLOW_STAR_COUNT;
                                // The chapter's star total for that difficulty decides whether the
                                // star achievement is already at its maximum. If it is, the gain
                                // isn't added.
                                int chapterStarCount = userInfo.getChapterStarCount(GlobalVariables.g_nCurrentChapter, (int)difficulty);
								bool maxStarGained = ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(starAchieveKey, GlobalVariables.g_nCurrentChapter, chapterStarCount);
								if(!maxStarGained)
								{
									ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, starAchieveKey, GlobalVariables.g_nCurrentChapter, gainedStars);
								}
                            }
                            // This is stored even when it is zero, so the manager doesn't keep a
                            // previous clear's value.
                            ManagerBase<AchievementManager>.getInstance().nGainStarCount = gainedStars;

							if (InGameLoader.m_cInGameMain != null)
							{
								// NORMAL difficulty adds a normal-stage clear and HARD adds a
								// boss-stage clear. Any other difficulty adds neither.
								if(InGameLoader.m_cInGameMain.m_cStageInfo.m_eLvOfDifficulty == COMMONTYPE.eDifficultyOfStage.NORMAL)
								{
									ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
										AchievementGuideInfo.eContentsType.ADVENTURE,
										AchievementGuideInfo.eConditionType.NORMAL_STAGE,
										AchievementGuideInfo.eActionType.CLEAR_COUNT, 
										1,
										AchievementGuideInfo.eGradeType.NONE,
										null);
								}
								else if(InGameLoader.m_cInGameMain.m_cStageInfo.m_eLvOfDifficulty == COMMONTYPE.eDifficultyOfStage.HARD)
								{
									ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(
										AchievementGuideInfo.eContentsType.ADVENTURE,
										AchievementGuideInfo.eConditionType.BOSS_STAGE,
										AchievementGuideInfo.eActionType.CLEAR_COUNT,
										1,
										AchievementGuideInfo.eGradeType.NONE,
										null);
								}
								// 챕터클리어 체크
								if (InGameLoader.m_cInGameMain.m_cStageInfo.m_bLastStage)
								{
                                    // On a chapter's last stage, chapter 12 alone also feeds the
                                    // chapter-clear achievements, the second of them only on HARD.
                                    // Every chapter feeds the challenge counter.
                                    if(InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter == 12)
                                    {
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.COUNT_CLEAR_NORM_CHAPTER, InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter, 1);
                                        if (InGameLoader.m_cInGameMain.m_cStageInfo.m_eLvOfDifficulty == COMMONTYPE.eDifficultyOfStage.HARD)
                                        {
											ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.CLEAR_NORM_CHAPTER, InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter, 1);
                                        }
                                    }
									ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.CLEAR_NORM_CHAPTER, InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter, 1);
								}
							}

							// Called last, after every update above.
							ManagerBase<AchievementManager>.getInstance().AchieveIncrease(null);
						}

						// The callback gets, in order: the clear flag, the stage slot, starCount,
						// the two extra counts and itemList. itemList is null here whenever a
						// non-empty item list was applied above.
						StartCoroutine(this.StartSuccessFunc( new object[] { clearFlag, 
							stageSlot,
							starCount,
							extraCountA,
							extraCountB,
							itemList } ));
					}
					m_strPacketURL = string.Empty;
					yield break;
				// Breaks out to the empty-argument success callback below.
				case "dailyRewardForOasis":
					break;
				case "fortReqRankList":
					// Each map is null when its key was missing from the reply.
					StartCoroutine(this.StartSuccessFunc( new object[] { guildMemberMap, 
						supportMap,
						itemScoreMap } ));
					m_strPacketURL = string.Empty;
					yield break;
				case "useCharacter":
					StartCoroutine(this.StartSuccessFunc( new object[] { itemList } ));
					m_strPacketURL = string.Empty;
					yield break;
				// Indexes the reply directly, so a missing exp, heroExp, rank, gold or cash key
				// throws instead of reaching the callback. The values are passed as the parsed
				// JSON objects.
				case ProtocolRequestPacketType.PLAY_NORMAL_RES:
					// The clear's rewards in the order InGameMain.EndGame reads them: account exp, hero exp, rank,
					// gold and cash.
					StartCoroutine(this.StartSuccessFunc( new object[] { m_dicObjects["exp"], m_dicObjects["heroExp"], m_dicObjects["rank"], m_dicObjects["gold"], m_dicObjects["cash"] } ));
					m_strPacketURL = string.Empty;
					yield break;
			}

			// Reached by receiveGatchaItem, dailyRewardForOasis and every command without a case
			// above.
			StartCoroutine(this.StartSuccessFunc(new object[]{}));
        }
		else
		{
			// Reached only for a null or empty body.
			StartCoroutine(this.StartFailFunc(new object[]{}));
		}

		// Every exit from this coroutine clears the URL, the early ones included.
		m_strPacketURL = string.Empty;
	}
}
