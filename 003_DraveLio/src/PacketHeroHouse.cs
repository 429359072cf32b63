/*
 * Sends hero-house requests and handles their JSON replies. sendPacket builds the request URL from
 * the request name, fills m_dicSendValues with a house index and a character index for the four
 * training requests, then passes control to the base sender. Process reads the response. A
 * non-zero result code or a result description other than COMMON.KEY_DEFAULT_NULL ends handling
 * early. Other entries are routed by m_strPacketName to the hero house manager, the account info
 * or local reward fields. Training results and instant successes then start the success handler
 * with the reward data and update the achievement guide.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

using LitJson;

public class PacketHeroHouse : PacketBase
{
	public PacketHeroHouse() : base()
	{
	}
	
	public override void sendPacket(params object[] _arglist)
	{
		if(_arglist.Length > 0)
		{
			if(_arglist[0] == null)
				return;
			
			// The values are cleared before any of the checks below, so a call that returns early
			// still leaves the dictionary empty.
			m_dicSendValues.Clear();
			
			string strSendAccount = string.Empty;
			string strSessionKey = string.Empty;
			
			strSendAccount = _arglist[0].ToString();
			if(strSendAccount == null || strSendAccount.Length <= 0)
				return;
			
			// The request name is also the last part of the URL, so the switch below keys on that
			// same string.
			m_strPacketURL = Settings.GAME_SERVER_URL + strSendAccount;
			
			switch(strSendAccount)
			{
				case REQ.ON_CHARACTER_TRAINING:
				case REQ.ON_CHARACTER_TRAINING_RESULT:
				case REQ.ON_CHARACTER_TRAINING_CANCLE:
				case REQ.ON_CHARACTER_TRAINING_INSTANT_SUCCESS:
				{
					// For these four requests the caller must pass a second argument: an object
					// array whose items 0 and 1 hold the house index and the character index.
					// int.Parse throws if either one is not numeric.
					if(_arglist[1] == null)
						return;
					
					object[] objArray1 = (object[])_arglist[1];
					
					strSessionKey = objArray1[0].ToString();
					if(strSessionKey != null && strSessionKey.Length > 0)
					{
						m_dicSendValues.Add(COMMON.KEY_HERO_HOUSE_IDX, int.Parse(strSessionKey));
					}
					
					strSessionKey = string.Empty;
					strSessionKey = objArray1[1].ToString();
					if(strSessionKey != null && strSessionKey.Length > 0)
					{
						m_dicSendValues.Add(COMMON.KEY_CHARACTER_IDX, int.Parse(strSessionKey));
					}
				}
				break;
			}
			
			// Request names outside the switch are sent with an empty value dictionary.
			base.sendPacket(new object[0]);
		}	
	}
	
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}
	
	/* private override functions */
	protected override IEnumerator Process()
	{
		string ResponseText = m_strResponseString;
		Debug.ColorLog(ResponseText, "gray");

		// FailCode starts at -1, so it keeps that value if no result-code entry arrives.
		int FailCode = -1;
		int RewardAmount = 0;
		Character RewardCharacter = null;
		COMMONTYPE.eREWARDTYPE RewardType = COMMONTYPE.eREWARDTYPE.UNKNOWN;
		// Cash is captured before any account entry in this response is applied. It is the
		// baseline for CashChange.
		int CashBefore = UserInfo.getInstance().m_cAccountInfo.cash;
		int CashChange = 0;

		if (ResponseText != null && ResponseText.Length > 0)
		{
			this.m_dicObjects = (Json.Deserialize(ResponseText) as Dictionary<string, object>);
			if (this.m_dicObjects != null)
			{
				foreach (KeyValuePair<string, object> CurrentEntry in this.m_dicObjects)
				{
					string EntryKey = string.Empty;
					string EntryValue = string.Empty;
					if (CurrentEntry.Key != null && CurrentEntry.Value != null)
					{
						EntryKey = CurrentEntry.Key.ToString();
						EntryValue = CurrentEntry.Value.ToString();
						if (EntryKey != null && EntryKey.Length > 0 && EntryValue != null && EntryValue.Length > 0)
						{
							if (EntryKey == COMMON.KEY_RESULT_CODE)
							{
								// Any non-zero code goes to the shared failure handler and stops
								// the coroutine. Entries later in the dictionary are not
								// processed.
								FailCode = int.Parse(EntryValue);
								if (FailCode != 0)
								{
									base.PacketFailCode(FailCode, eUI_InstanceType.EUI_NONE);
									this.m_strPacketURL = string.Empty;
									yield break;
								}
							}
							else if (EntryKey == COMMON.KEY_RESULT_DESC)
							{
								// A description other than the default-null marker is shown in a
								// one-button confirm popup, and handling stops there.
								if (EntryValue != COMMON.KEY_DEFAULT_NULL)
								{
									UIPopup_Default openDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EntryValue, false, string.Empty, true, true, false, UI_StringTable.get(UI_StringTable.eTEXT.UITEXT_CONFIRM), true);
									this.m_strPacketURL = string.Empty;
									yield break;
								}
							}
							else
							{
								object RawValue = CurrentEntry.Value;
								switch (base.m_strPacketName)
								{
								case REQ.ON_HERO_HOUSE_LIST:
									switch (EntryKey)
									{
									case PktInfoHeroHouse.eInfo.heroHouseList:
									{
										List<HeroHouseInfo> HeroHouseList = PacketStructures.getObjectListType<HeroHouseInfo>(ref RawValue);
										if (HeroHouseList != null)
										{
											ManagerBase<HeroHouseManager>.getInstance().setHeroHouseList(HeroHouseList);
										}
										break;
									}
									}
									break;
								case REQ.ON_CHARACTER_TRAINING:
									switch (EntryKey)
									{
									case PktInfoHeroHouse.eInfo.account:
									{
										Account AccountUpdate = PacketStructures.getObjectType<Account>(ref RawValue);
										if (AccountUpdate != null)
										{
											UserInfo.getInstance().setAccountInfo(AccountUpdate);
											UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
										}
										break;
									}
									case PktInfoHeroHouse.eInfo.heroHouseInfo:
									{
										HeroHouseInfo TrainingInfo = PacketStructures.getObjectType<HeroHouseInfo>(ref RawValue);
										if (TrainingInfo != null)
										{
											ManagerBase<HeroHouseManager>.getInstance().AddTraining(TrainingInfo);
										}
										break;
									}
									}
									break;
								case REQ.ON_CHARACTER_TRAINING_RESULT:
								case REQ.ON_CHARACTER_TRAINING_INSTANT_SUCCESS:
									switch (EntryKey)
									{
									case PktInfoHeroHouse.eInfo.account:
									{
										Account AccountRefresh = PacketStructures.getObjectType<Account>(ref RawValue);
										if (AccountRefresh != null)
										{
											UserInfo.getInstance().setAccountInfo(AccountRefresh);
											UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
										}
										break;
									}
									case PktInfoHeroHouse.eInfo.rewardType:
										// The reward type is kept so the rewardValue case can
										// branch on it. That case sees UNKNOWN unless this entry
										// was met earlier in the loop.
										RewardType = (COMMONTYPE.eREWARDTYPE)int.Parse(RawValue.ToString());
										break;
									case PktInfoHeroHouse.eInfo.rewardValue:
									{
										RewardAmount = int.Parse(RawValue.ToString());
										if (RewardType == COMMONTYPE.eREWARDTYPE.CASH)
										{
											// Example: cash read now is 90 and the reward is 20,
											// so CashSpent is 70. With CashBefore at 100,
											// CashChange is 30. The current cash includes an
											// account update only if that entry was handled
											// earlier in the loop.
											int CashSpent = UserInfo.getInstance().m_cAccountInfo.cash - RewardAmount;
											CashChange = CashBefore - CashSpent;
										}
										else
										{
											// Example: CashBefore is 100 and current cash is 90,
											// so CashChange is 10.
											CashChange = CashBefore - UserInfo.getInstance().m_cAccountInfo.cash;
										}
										break;
									}
									case PktInfoHeroHouse.eInfo.character:
										RewardCharacter = PacketStructures.getObjectType<Character>(ref RawValue);
										break;
									}
									break;
								}
							}
						}
					}
				}
				string strPacketName2;
				if ((strPacketName2 = this.m_strPacketName) != null && (strPacketName2 == REQ.ON_CHARACTER_TRAINING_RESULT || strPacketName2 == REQ.ON_CHARACTER_TRAINING_INSTANT_SUCCESS))
				{
					// The success handler gets four items in this order: the reward type as an
					// int, the amount, the cash change and the character. The character is null if
					// no character entry was present.
					base.StartCoroutine(this.StartSuccessFunc(new object[]
					{
						(int)RewardType,
						RewardAmount,
						CashChange,
						RewardCharacter
					}));
					// The reward type picks the achievement condition: GOLD counts as GOLD,
					// PROB_EXP as EXP and ACTION as KEY. Other types do not update the guide.
					if (RewardType == COMMONTYPE.eREWARDTYPE.GOLD)
					{
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.HERO_HOUSE, AchievementGuideInfo.eConditionType.GOLD, AchievementGuideInfo.eActionType.OBTAIN_COUNT, RewardAmount, AchievementGuideInfo.eGradeType.NONE, null);
					}
					else if (RewardType == COMMONTYPE.eREWARDTYPE.PROB_EXP)
					{
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.HERO_HOUSE, AchievementGuideInfo.eConditionType.EXP, AchievementGuideInfo.eActionType.OBTAIN_COUNT, RewardAmount, AchievementGuideInfo.eGradeType.NONE, null);
					}
					else if (RewardType == COMMONTYPE.eREWARDTYPE.ACTION)
					{
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.HERO_HOUSE, AchievementGuideInfo.eConditionType.KEY, AchievementGuideInfo.eActionType.OBTAIN_COUNT, RewardAmount, AchievementGuideInfo.eGradeType.NONE, null);
					}
					yield break;
				}
				else
				{
					base.StartCoroutine(base.StartSuccessFunc(new object[0]));
				}
			}
			else
			{
				// A response that does not parse to a dictionary is treated as a failure, the same
				// as an empty response.
				base.StartCoroutine(this.StartFailFunc(new object[0]));
			}
		}
		else
		{
			base.StartCoroutine(this.StartFailFunc(new object[0]));
		}
		// Clearing the URL marks the packet as finished on the paths that reach this point.
		this.m_strPacketURL = string.Empty;
		yield break;
	}
}
