/*
 * Chooses and starts at most one tutorial sequence per request, based on the current UI screen and
 * the player's state, by asking the shared TutorialManager singleton to trigger it. Start
 * registers OnProcess as the manager's PROCESS callback, and Init must run first so that m_dicData
 * holds the groups to scan. OnProcess starts the TriggerTutorial coroutine only while m_bOnProcess
 * is false, and that coroutine clears the flag again when it finishes. TriggerTutorial checks each
 * group's head entry against InRightArea, which holds one rule set per tutorial index and may
 * force-complete, pop or rewrite manager entries as a side effect. When no tutorial starts, the
 * callback stored by SetTopMenuFunc is called with true and then cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TutorialHandler : MonoBehaviour {
	
	public static int KNIGHT_SUMMON_SHOP_UID;
	
	/// <summary>
	/// Tutorial groups keyed by index, taken from the manager in Init; TriggerTutorial enumerates
	/// it, so it must be non-null before the first OnProcess call.
	/// </summary>
	private Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> m_dicData = null;
	
	//Hard Coding
	private readonly string HERO_MANAGE_PATH = "0/./3/./0";
	private readonly string TOP_MENU_PATH = "3/./0";
	
	private readonly int AUTO_EQUIP_TARGET_ITEM = 118500150;
	
	/// <summary>
	/// Item data id used by the EQUIP_SKILL_ARMOR case; only the first inventory entry with this id
	/// is checked for being equipped.
	/// </summary>
	private readonly int EQUIP_SKILL_ARMOR_DATA = 200138320;
	
	/// <summary>
	/// Item data id counted by the AUTO_EQUIP case; a count of zero force-completes that tutorial.
	/// </summary>
	private readonly int AUTO_EQUIP_DATA = 113500150;
	
	/// <summary>
	/// Item data id checked by EquipJewelSkipper; holding none of it keeps EQUIP_JEWEL_A from
	/// starting, without force-completing it.
	/// </summary>
	private readonly int EQUIP_JEWEL_A = 600002010;
	/// <summary>
	/// Item data id the EQUIP_JEWEL_B case needs at least one of before it returns true.
	/// </summary>
	private readonly int EQUIP_JEWEL_B = 600001010;
	
	/// <summary>
	/// ENCHANT_ITEM needs at least one item of each of these two data ids; missing either one only
	/// defers the tutorial.
	/// </summary>
	private readonly int ENCHANT_ITEM_DATA = 120600240;
	private readonly int ENCHANT_ITEM_MATERIAL_DATA = 121000000;
	
	/// <summary>
	/// APPLY_ATTRIBUTE_ENCHANT needs both ids held and gold not below the cost; the test is gold
	/// &lt; cost, so 69999 gold fails and exactly 70000 passes.
	/// </summary>
	private readonly int APPLY_ATTRIBUTE_DATA_A = 200128230;
	private readonly int APPLY_ATTRIBUTE_DATA_B = 200128320;
	private readonly int APPLY_ATTRIBUTE_COST = 70000;
	
	/// <summary>
	/// POLISHING uses the same pattern as APPLY_ATTRIBUTE_*: both ids held and gold of at least
	/// 2000, e.g. 1999 fails and 2000 passes.
	/// </summary>
	private readonly int POLISHING_DATA_A = 120600450;
	private readonly int POLISHING_DATA_B = 600004040;
	private readonly int POLISHING_COST = 2000;
	
	/// <summary>
	/// Set by SetTopMenuFunc and cleared at the end of every completed run; it is called with true
	/// only when a run starts no tutorial, and the early ON_TUTORIAL exit drops it without calling
	/// it.
	/// </summary>
	BaseDelegate.delegateFunc m_cTopFunc = null;
	
	/// <summary>
	/// Re-entrance guard for OnProcess, set before the coroutine starts and reset on each of the
	/// coroutine's three return paths.
	/// </summary>
	bool m_bOnProcess = false;
	#region [NEW][튜토리얼 프로세싱]
	
	/// <summary>
	/// Stores the manager's dictionary reference, which TriggerTutorial enumerates and OnDestroy
	/// clears.
	/// </summary>
	public void Init()
	{
		m_dicData = TutorialManager.Instance.GetDictionary();
	}
	
	// Use this for initialization.
	void Start()
	{
		// After this assignment, requests the manager routes through PROCESS land in OnProcess
		// with their arguments unchanged.
		TutorialManager.Instance.PROCESS = OnProcess; // OnProcess 호출하여 해결..
	}
	
	/// <summary>
	/// A request that arrives while m_bOnProcess is true is dropped, not queued, and its arguments
	/// are lost.
	/// </summary>
	public void OnProcess(params object[] _argList)
	{
		if (!m_bOnProcess)
		{
			m_bOnProcess = true;
			// TriggerTutorial contains no yield return, so StartCoroutine runs it to completion
			// before returning, and the flag is already reset when OnProcess exits.
			StartCoroutine(TriggerTutorial(_argList));
		}
	}
	
	/// <summary>
	/// Runs at most one successful TutorialManager.TriggerTutorial call per run. Groups are
	/// enumerated in dictionary order, and the first that passes every filter and triggers ends the
	/// scan. A run ending with no trigger turns the event block off and invokes the top-menu
	/// callback.
	/// </summary>
	private IEnumerator TriggerTutorial(params object[] _argList)
	{
		// A tutorial is already showing, so nothing is scanned; the event block is left as it is.
		if (TutorialManager.Instance.ON_TUTORIAL)
		{
			Debug.Log("[Debug][TutorialHandler]TriggerTutorial(1) - On Tutorial");
			m_cTopFunc = null;
			m_bOnProcess = false;
		}
		else
		{
			// Blocks input events for the duration of the scan; the final EnableEventBlock call
			// keeps the block only if a tutorial started.
			TutorialManager.Instance.EnableEventBlock(true);
			
			bool bTriggerTutorial = false;
			TutorialInfo.eIndex eIndex = TutorialInfo.eIndex.NONE;
			// A first argument limits the scan to that tutorial index. It must convert to an
			// integer, e.g. an enum value or the string "3". With no arguments every group is
			// considered.
			if (_argList != null && _argList.Length > 0)
			{
				// Convert.ToInt32 throws on any argument that does not convert to an integer.
				eIndex = (TutorialInfo.eIndex)(System.Convert.ToInt32(_argList[0]));
			}
			
			// Dictionary enumeration order acts as the priority: when two groups qualify, the one
			// enumerated first wins.
			foreach(KeyValuePair<TutorialInfo.eIndex, TutorialInfoGroup> cKVP in m_dicData)
			{
				//코루틴을 너무 많이 타다보니 이렇게.. 처리.. 허.. 진짜 할거없는 능력자.
				if (TutorialManager.Instance.ON_TUTORIAL)
				{
					// bTriggerTutorial is always false here, because a success breaks out of the
					// loop before the next pass. Reaching this exit therefore disables the block
					// and calls the callback. It is entered when InRightArea, such as the
					// USE_ATTR_SKILL case, set ON_TUTORIAL during an earlier pass.
					TutorialManager.Instance.EnableEventBlock(bTriggerTutorial);
					if (!bTriggerTutorial)
					{
						if (m_cTopFunc != null) m_cTopFunc(true);
					}
					m_cTopFunc = null;
					m_bOnProcess = false;
					yield break;
				}
				
				// Each group is judged only by its entry at position 0, which is its current head.
				TutorialInfo cInfo = TutorialManager.Instance.PeekTutorialInfo(cKVP.Key, 0);
				
				if (cInfo != null)
				{
					// With an index argument, every group except the matching one is skipped; NONE
					// means no filter.
					if (eIndex != TutorialInfo.eIndex.NONE)
					{
						if (cInfo.m_eIndex != eIndex)
							continue;
					}
					
					// Only head entries with apply type 1 are triggered by this scan; other apply
					// types are never started here.
					if (cInfo.m_nApplyType != 1)
						continue;
					
					// cInfo is passed by ref because several cases pop the head and hand back the
					// new head, so the trigger below uses the order of that replacement entry.
					if (!InRightArea(ref cInfo))
						continue;
					
					// The replacement returned through ref can be null when the popped head was
					// the group's last entry, so the check is repeated after InRightArea.
					if (cInfo != null) //잘못된 캐쉬 방지.
					{
						// A false result from the manager does not end the run; the scan continues
						// with the next group.
						if (TutorialManager.Instance.TriggerTutorial(cInfo.m_eIndex, cInfo.m_nOrder))
						{
							bTriggerTutorial = true;
							break;
						}
					}
				}
			}
			
			TutorialManager.Instance.EnableEventBlock(bTriggerTutorial);
			
			if (!bTriggerTutorial)
			{
				if (m_cTopFunc != null) m_cTopFunc(true);
			}
			
			m_cTopFunc = null;
			m_bOnProcess = false;
		}
	}
	#region [íŠœí† ë¦¬ì–¼ ì¡°ê±´]
	
	/// <summary>
	/// Only one callback is held at a time; a second call before a run replaces the first, and each
	/// run clears it, so it has to be set again before every OnProcess run it should report back
	/// from.
	/// </summary>
	public void SetTopMenuFunc(BaseDelegate.delegateFunc _cFunc)
	{
		m_cTopFunc = _cFunc;
	}
	
	/// <summary>
	/// Returns true when the given tutorial should be triggered now. Nothing passes unless the
	/// manager reports the tutorial valid. Each case then checks the current screen type, battle
	/// mode, inventory room, owned items or gold, and whether a prerequisite tutorial still exists.
	/// Cases whose tutorial can no longer apply call ForceDoneTutorial before returning false. A
	/// plain false only defers the tutorial to a later request. Unknown indexes and unmatched
	/// screens fall through to the final return false.
	/// </summary>
	private bool InRightArea(ref TutorialInfo _cInfo)
	{
		bool bTrigger = TutorialManager.Instance.IsValidTutorial(_cInfo.m_eIndex, _cInfo.m_nOrder);
		
		
		if (bTrigger)
		{
			// The screen type is read once, so every case below tests the same snapshot.
			eUI_InstanceType eType = UI_Manager.Instance.UI_CurInstanceType;
			
			switch (_cInfo.m_eIndex)
			{
			#region [ÀÏ¹Ý °ø°ÝÀ¸·Î °¡¼­ »óÁ¡ÆâÈ¸]
			case TutorialInfo.eIndex.STORE:
				// In battle (no UI instance) the store tutorial needs normal battle mode. In the
				// main lobby it drops its head step and resumes from the next one. Both paths
				// force-complete it when the equipment list reports full for a count of 1.
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					//장비템 슬롯이 꽉찼으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}
					
					return true;
				}
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					//장비템 슬롯이 꽉찼으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}
					
					// The popped entry is not used; the call only advances the manager's queue,
					// and the peek below returns the new head through _cInfo.
					TutorialInfo cInfo = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);
					
					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);
					
					return true;
				}
				break;
			#endregion
			#region [상점에서 팝업 되는 튜토리얼]
			case TutorialInfo.eIndex.EQUIP_SKILL_ARMOR:
				// Waits while the STORE tutorial still exists. It is force-completed when the
				// player holds no item of this data id or the first such item is already equipped.
				// Otherwise the top-bar menu is closed before returning true.
				if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.STORE) == true)
					return false;
				
				if (eType == eUI_InstanceType.EUI_SHOP || eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					{
						List<InvenItemInfo> cList = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemListWithUID(EQUIP_SKILL_ARMOR_DATA);
						if (cList.Count > 0)
						{
							InvenItemInfo cInven = cList[0];
							if (cInven.m_bIsEquip == true)
							{
								TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
								return false;
							}
						}
						else
						{
							TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
							return false;
						}
						UI_Manager.Instance.TopbarMenuBtnClosed();
						return true;
					}
				}
				break;
			#endregion
			#region [팀편성 : 각성]
			// On the team-manage screen in ETMT_TEAM_MANAGE mode, this looks for an avatar item of
			// grade UNIQUE or any grade after it in the enum whose characterCode is in the stage
			// formation. Example: formation [3,0,7] and a UNIQUE avatar with code 7 gives true; if
			// no such avatar exists, the tutorial is force-completed.
			case TutorialInfo.eIndex.USE_ATTR_SKILL_AND_EQUIP:
			{
				if (eType == eUI_InstanceType.EUI_TEAM_MANAGE)
				{
					UITeamManage cManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
					if (cManage == null)
					{
						Debug.LogError("[Debug][TutorialHandler]TriggerTutorial(2) - Invalid Cast!!");
						return false;
					}
					
					if (cManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_TEAM_MANAGE)
					{
						bool bFind = false;
						int[] nArrUID = UserInfo.getInstance().m_cStageFormation.lFormations;
						Dictionary<long, InvenItemInfo> cMap = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemList(ITEMTYPE.eBASE.AVATAR);
						foreach (KeyValuePair<long, InvenItemInfo> cKVP in cMap)
						{
							ItemBase cInfo = cKVP.Value.getItemInfo(ITEMTYPE.eBASE.AVATAR);
							if (cInfo != null)
							{
								if (cInfo.m_eGrade >= COMMONTYPE.eGRADE.UNIQUE)
								{
									for (int i = 0; i < nArrUID.Length; ++i)
									{
                                        if (cKVP.Value.cItem.characterCode == nArrUID[i])
										{
											bFind = true;
											break;
										}
									}
								}
							}
							// Stops scanning avatars once one matching avatar is found.
							if (bFind)
								break;
						}
						
						if (!bFind)
						{
							TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.USE_ATTR_SKILL_AND_EQUIP);
							return false;
						}
						
						return true;
					}
				}
				
				break;
			}
			#endregion
			#region [전투후: 각성]
			// Also configures the in-game scene directly. If the InGameMain cast yields null, the
			// case still returns true without setting the stage. Setting ON_TUTORIAL here means
			// that if the manager's trigger then returns false, the next loop pass in
			// TriggerTutorial ends the run.
			case TutorialInfo.eIndex.USE_ATTR_SKILL:	//전투화면에서.
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					InGameMain cInGame = InGameLoader.m_cInGameMain as InGameMain;
					if (cInGame != null)
					{
						//InGame에서 수동으로 조정 해 줘야 함.
						cInGame.SetTutorialStage(InGameMain.eTutorialStage.HARDCODING_TUTORIAL_COMBOSKILL);
						cInGame.m_bTutorialPossible = true;
						TutorialManager.Instance.ON_TUTORIAL = true;
					}
					
					return true;
				}
				break;
			#endregion
			#region [일반 공격으로 가서 장비를 얻다]
			// Requires normal battle mode and room in the equipment list; a full list
			// force-completes the reward step.
			case TutorialInfo.eIndex.REWARD_AUTO_EQUIP:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					//장비 슬롯이 꽉찼으면 튜토리얼 패스다!
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}
					
					return true;
				}
				break;
			#endregion
			#region [가방에서 자동장착 클릭]
			case TutorialInfo.eIndex.AUTO_EQUIP:
				// Waits until REWARD_AUTO_EQUIP no longer exists, then needs the lobby and at
				// least one AUTO_EQUIP_DATA item; holding none force-completes it.
				if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_AUTO_EQUIP) == true)
					return false;
				
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(AUTO_EQUIP_DATA) == 0)
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}
					
					return true;
				}
				break;
			#endregion
			#region [팀편성 : Arrow]
			// Counts formation slots with a positive code. For example, [4,0,0] counts 1 and
			// force-completes the tutorial, while [4,9,0] counts 2 and returns true.
			case TutorialInfo.eIndex.DEPLOY_ARCHER_A:
			{
				if (eType == eUI_InstanceType.EUI_TEAM_MANAGE)
				{
					UITeamManage cManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
					if (cManage == null)
					{
						Debug.LogError("[Debug][TutorialHandler]TriggerTutorial(2) - Invalid Cast!!");
						return false;
					}
					
					if (cManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_TEAM_MANAGE)
					{
						int nCnt = 0;
						foreach (int nCode in UserInfo.getInstance().m_cStageFormation.lFormations)
						{
							if (nCode > 0)
								nCnt++;
						}
						
						//배치된 인원이 한명 이하면 패스
						if (nCnt <= 1)
						{
							TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.DEPLOY_ARCHER_A);
							return false;
						}

						return true;
					}
				}
				break;
			}
			// Needs the team-manage screen and waits until DEPLOY_ARCHER_A no longer exists; it
			// never force-completes itself.
			case TutorialInfo.eIndex.DEPLOY_ARCHER_B:
			{
				if (eType == eUI_InstanceType.EUI_TEAM_MANAGE)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DEPLOY_ARCHER_A) == true)
						return false;
					
					UITeamManage cManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
					if (cManage == null)
					{
						Debug.LogError("[Debug][TutorialHandler]TriggerTutorial(2) - Invalid Cast!!");
						return false;
					}
					
					if (cManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_TEAM_MANAGE)
					{
						return true;
					}
				}
				break;
			}
			#endregion
			#region [영웅관리 : 영웅보상]
			// REWARD_HERO_HOUSE, HERO_HOUSE and HERO_HOUSE_COMPLETE form a chain. Each later step
			// waits until the earlier one no longer exists and then needs its own screen: battle,
			// lobby, then the hero-house screen.
			case TutorialInfo.eIndex.REWARD_HERO_HOUSE:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					return true;
				}	
				break;
			#endregion

			#region [영웅관리 : 가방(ENCHANT)]
			case TutorialInfo.eIndex.HERO_HOUSE:
				if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_HERO_HOUSE) == true)
					return false;

				{
					if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
					{
						return true;
					}
				}
				break;
			#endregion

			#region [영웅관리 : 가방에서 가속]
			case TutorialInfo.eIndex.HERO_HOUSE_COMPLETE:
				if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.HERO_HOUSE) == true)
					return false;

				{
					if (eType == eUI_InstanceType.EUI_HERO_HOUSE)
					{
						return true;
					}
				}
				break;
			#endregion

			#region [디펜스 던전 완료 후 보상]
			// Follows the STORE pattern without the inventory check: battle needs normal mode, and
			// the lobby pops the head step and continues from the next.
			case TutorialInfo.eIndex.DEFENCE_MODE:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					return true;
				}
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					TutorialInfo cInfo = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);

					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);

					return true;
				}
				break;
			#endregion

			#region [일곱별 던전 완료 후 보상]
			case TutorialInfo.eIndex.RECEIVE_YELLOW_STARS:
				// In battle this needs normal mode and room in the soul-armor list. On the
				// adventure-stage screen, a missing or completed yellow-star achievement
				// force-completes it. The chapter (1,1) star count must reach the maximum, and the
				// soul-armor list must not be full. If the world-map script exists, it must show
				// the adventure stage map for chapter 1. Only then is the head step popped.
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					//스턴 인챈트 슬롯이 가득찼으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					return true;
				}
				else if (eType == eUI_InstanceType.EUI_ADVENTURE_STAGE)
				{
					AchievementData cInfo = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.YELLOW_STAR_COUNT, 1);

					if (cInfo == null || cInfo.m_bIsCompleted == true)
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					int nCurStarCnt = UserInfo.getInstance().getChapterStarCount(1, 1);

					bool bMax = ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(eAchieveKeyType.YELLOW_STAR_COUNT, 1, nCurStarCnt);

					if (bMax == false)
						return false;


					//스텁 인챈트 슬롯이 가득 찼으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					UIDungeon_WorldMap cWorldmap = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);
					if (cWorldmap != null)
					{
						// This mismatch returns false without force-completing, so the tutorial is
						// retried on a later request; a null world-map script skips the check
						// entirely.
						if (cWorldmap.m_eWorldMapType != UIDungeon_WorldMap.eDungeonWorldMapType.EDWMT_STAGE_ADVENTURE || GlobalVariables.g_nCurrentChapter != 1)
							return false;
					}

					TutorialInfo cInfo2 = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);
					
					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);

					return true;
				}
				break;
			#endregion
			#region [jewel]
			// Both screens need EquipJewelSkipper to return true; that helper force-completes the
			// tutorial itself in some of its false cases. On the adventure-stage screen the head
			// step is then popped.
			case TutorialInfo.eIndex.EQUIP_JEWEL_A:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					if (EquipJewelSkipper(_cInfo) == false)
					{
						return false;
					}
					
					return true;
				}				
				else if (eType == eUI_InstanceType.EUI_ADVENTURE_STAGE)
				{
					if (EquipJewelSkipper(_cInfo) == false)
					{
						return false;
					}
					
					TutorialInfo cInfo = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);
					
					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);
					
					return true;
				}	
				break;
			case TutorialInfo.eIndex.EQUIP_JEWEL_B:
				// Only on the jewel screen, after EQUIP_JEWEL_A no longer exists, and while at
				// least one EQUIP_JEWEL_B item is held; failures here never force-complete it.
				if (eType == eUI_InstanceType.EUI_JEWEL)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_A))
					{
						return false;
					}
					
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(EQUIP_JEWEL_B) == 0)
					{
						return false;
					}
					
					return true;
				}
				break;
			#endregion
			#region [Rune Enchant]
			#region [Effect Enchant]
			case TutorialInfo.eIndex.REWARD_ENCHANT_ITEM:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					//Runes, Powerstones -> Item (Always 2 stacked slots: Scaled equivalent of 4).
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 2))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					return true;
				}
				break;
			// Only on the adventure-stage screen once REWARD_ENCHANT_ITEM is gone; missing items
			// defer the tutorial rather than completing it.
			case TutorialInfo.eIndex.ENCHANT_ITEM:
				if (eType == eUI_InstanceType.EUI_ADVENTURE_STAGE)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_ENCHANT_ITEM) == true)
						return false;

					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(ENCHANT_ITEM_DATA) == 0)
						return false;
					
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(ENCHANT_ITEM_MATERIAL_DATA) == 0)
						return false;
					
					return true;
				}
				break;
			#endregion

			#region [Skill Enchant]
			// After ENCHANT_ITEM is gone, this triggers only while the hero-manage screen's
			// enchant process object is active. Any null in the chain, or an inactive object,
			// falls through to false.
			case TutorialInfo.eIndex.UPGRADE_ITEM:
				if (eType == eUI_InstanceType.EUI_HERO_MANAGE)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.ENCHANT_ITEM) == true)
						return false;

					UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
					if (cHeroManage != null)
					{
						if (cHeroManage.m_cEnchantMgr != null)
						{
							if (cHeroManage.m_cEnchantMgr.m_cEnchant_Process != null)
							{
								if (cHeroManage.m_cEnchantMgr.m_cEnchant_Process.gameObject.activeSelf == true)
								{
									return true;
								}
							}
						}
					}
				}
				break;
			#endregion
			#endregion

			#region [퀘스트]
			case TutorialInfo.eIndex.DAILY_MISSION:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					return true;
				}
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					// In the lobby, the entries at positions 0 and 8 are marked done. _cInfo is
					// then re-read at position 0, so the caller gets whatever the manager reports
					// there after the flags are set.
					TutorialInfo cNext = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);
					TutorialInfo cNext2 = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 8);

					cNext.m_bDone = true;
					cNext2.m_bDone = true;

					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);

					return true;
				}
				break;
			#endregion

			#region [원정]
			// The battle reward step checks the equipment list with a count of 2 and the
			// soul-armor list with a count of 0; either reporting full force-completes it.
			case TutorialInfo.eIndex.REWARD_RAID:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					//원정 or 각인석 or 장비가 4칸 모자르면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 2))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 0))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					return true;
				}

				break;
			// Waits until REWARD_RAID is gone, and force-completes RAID if either list reports
			// full for a count of 2.
			case TutorialInfo.eIndex.RAID:
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_RAID) == true)
						return false;

					//원정 or 각인석 or 장비가 4칸 모자르면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 2))
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.RAID);
						return false;
					}

					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 2))
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.RAID);
						return false;
					}

					return true;
				}	
				break;
			#endregion
			#region [AUTO_EQUIP_II]
			#region [ARENA]
			// The reward step needs normal battle mode and soul-armor room for a count of 1; ARENA
			// then waits for it to be gone and needs the lobby.
			case TutorialInfo.eIndex.REWARD_ARENA:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
				
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
						return false;
					}

					return true;
				}
				break;
			case TutorialInfo.eIndex.ARENA:
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_ARENA) == true)
						return false;
                    
					return true;
				}	
				break;
			#endregion
			#region [INFINITY TOWER]
			// Follows the same battle/lobby pattern as DEFENCE_MODE: the lobby pops the head step
			// and hands back the next one.
			case TutorialInfo.eIndex.INFINITY_TOWER:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					return true;
				}
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					TutorialInfo cInfo = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);

					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);

					return true;
				}
				break;
			#endregion

			#region [인챈트 보상 받기]

			// Needs normal battle mode; a soul-armor list full for a count of 2 force-completes
			// it.
			case TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					//스턴 인챈트 슬롯이 가득찼으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 2))
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE);
						return false;
					}

					return true;
				}
				break;

			#endregion
			#region [인챈트 각성 - 엑셀 119 Event_ Attirbute_Enchant]
			case TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT:
				// On the adventure-stage screen, once the reward step is gone, this needs both
				// attribute items and enough gold. None of these failures force-completes it.
				if (eType == eUI_InstanceType.EUI_ADVENTURE_STAGE)
				{
					//보상 튜토리얼이 활성화
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE) == true)
						return false;
					
					//나이트 킬러 세트2c, 헌터 세트2a 각인석 없으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(APPLY_ATTRIBUTE_DATA_A) == 0)
						return false;
					
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(APPLY_ATTRIBUTE_DATA_B) == 0)
						return false;
					
					//골드 없으면 패스
					if (UserInfo.getInstance().m_cAccountInfo.gold < APPLY_ATTRIBUTE_COST)
						return false;
					
					return true;
				}
				break;
			#endregion
			#region [인챈트 각성 - 업그레이드 - 120 Event_ Attirbute_Upgrade]
			case TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE:
				// Same enchant-process visibility test as UPGRADE_ITEM, gated on
				// APPLY_ATTRIBUTE_ENCHANT no longer existing.
				if (eType == eUI_InstanceType.EUI_HERO_MANAGE)
				{
					//영웅의 성좌
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT) == true)
						return false;
					
					UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

					if (cHeroManage != null)
					{
						if (cHeroManage.m_cEnchantMgr != null)
						{
							if (cHeroManage.m_cEnchantMgr.m_cEnchant_Process != null)
							{
								if (cHeroManage.m_cEnchantMgr.m_cEnchant_Process.gameObject.activeSelf == true)
								{
									return true;
								}
							}
						}
					}
				}
				break;
			#endregion
			#region [길드]
			// Same battle/lobby pattern as INFINITY_TOWER, including the pop of the head step in
			// the lobby.
			case TutorialInfo.eIndex.GUILD:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					return true;
				}
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					TutorialInfo cInfo = TutorialManager.Instance.PopTutorialInfo(_cInfo.m_eIndex);
					
					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);
					
					return true;
				}
				break;
			#endregion
			#endregion
			#region [헬퍼]

			// Triggers whenever the team-manage screen is open in ETMT_TEAM_MANAGE mode; there are
			// no other conditions.
			case TutorialInfo.eIndex.HELPER:
			{
				if (eType == eUI_InstanceType.EUI_TEAM_MANAGE)
				{
					UITeamManage cManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
					if (cManage == null)
					{
						Debug.LogError("[Debug][TutorialHandler]TriggerTutorial(2) - Invalid Cast!!");
						return false;
					}
					
					if (cManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_TEAM_MANAGE)
					{
						return true;
					}
				}
				break;
			}

			#endregion

			#region [보상에서 스킬진화 확인하고가기]			
			// Looks at avatar items whose characterCode is 1. Finding one sets bEquip, and any
			// soul skill on it above level 1 force-completes the tutorial. Example: skill levels
			// [1,1] keep it, [1,2] completes it. If no such item exists, it is force-completed as
			// well.
			case TutorialInfo.eIndex.REWARD_SKILL_LEVEL:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					bool bEquip = false;
					Dictionary<long, InvenItemInfo> cMap = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemList(ITEMTYPE.eBASE.AVATAR);
					foreach (KeyValuePair<long, InvenItemInfo> cKVP in cMap)
					{
						ItemBase cInfo = cKVP.Value.getItemInfo(ITEMTYPE.eBASE.AVATAR);
						if (cInfo != null)
						{
                            if (cKVP.Value.cItem.characterCode == 1)    //나이트(왕녀)에게 영혼무기가 있는 경우
                            {
                                bEquip = true;
                                EquipmentInfo cArmorInfo = cInfo as EquipmentInfo;
								List<SkillInfo> cList = cKVP.Value.getSoulSkillList();
                                //각인석의 스킬이 하나라도 1 이상의 레벨인가?
								for (int i = 0; i < cList.Count; ++i)
								{
									if (cList[i].m_shLevel > 1)
                                    {
                                        TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_SKILL_LEVEL);
                                        return false;
                                    }
								}
                            }
						}
					}

                    //나이트에게 각인석이 없으면 제스킵!
                    if (bEquip == false)
                    {
                        TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_SKILL_LEVEL);
                        return false;
                    }

					return true;
				}
				break;
			// Needs the adventure-stage screen once REWARD_SKILL_LEVEL no longer exists.
			case TutorialInfo.eIndex.SKILL_LEVEL:
				if (eType == eUI_InstanceType.EUI_ADVENTURE_STAGE)
				{
					//보상 튜토리얼이 활성화
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_SKILL_LEVEL) == true)
						return false;
					
					return true;
				}	
				break;
			#endregion
			#region [무기 연마]
			// Needs normal battle mode; an equipment list full for a count of 1 force-completes
			// the reward step.
			case TutorialInfo.eIndex.REWARD_POLISHING:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					//장비칸이 하나라도 비어있지 않으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1))
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_POLISHING);
						return false;
					}
					
					return true;
				}
				break;
			case TutorialInfo.eIndex.POLISHING:
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					//보상 튜토리얼이 활성화
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_POLISHING) == true)
						return false;
					
					//지젤수 & 지젤도 없으면 패스
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(POLISHING_DATA_A) == 0)
						return false;
					
					if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(POLISHING_DATA_B) == 0)
						return false;
					
					//골드 없으면 패스
					if (UserInfo.getInstance().m_cAccountInfo.gold < POLISHING_COST)
						return false;
					
					return true;
				}	
				break;
			#endregion
			#region [상시 : 영웅간 궁합]
			// Same team-manage test as HELPER: any ETMT_TEAM_MANAGE visit qualifies.
			case TutorialInfo.eIndex.EXP_ATTR_INCOMPATIBLE:
				if (eType == eUI_InstanceType.EUI_TEAM_MANAGE)
				{
					UITeamManage cManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
					if (cManage == null)
					{
						Debug.LogError("[Debug][TutorialHandler]TriggerTutorial(2) - Invalid Cast!!");
						return false;
					}
					
					if (cManage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_TEAM_MANAGE)
					{
						return true;
					}
				}
				break;
			#endregion

			#region [DIRECT SKIP]
			// All six indexes share one test. It needs normal battle mode,
			// UIFailedTipWindow.m_bIgnoreAssist to be false, and an InGameMain whose result UI
			// exists and is active. None of the failures force-complete.
			case TutorialInfo.eIndex.DIRECT_EQUIP_JEWEL:
			case TutorialInfo.eIndex.DIRECT_ATTRIBUTE_SKILL:
			case TutorialInfo.eIndex.DIRECT_ENCHANT_ITEM:
			case TutorialInfo.eIndex.DIRECT_MARDON_DUNGEON:
			case TutorialInfo.eIndex.DIRECT_ENCHNAT_SKILL_ARMOR:
			case TutorialInfo.eIndex.DIRECT_POLISHING:
			{
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;
					
					if (UIFailedTipWindow.m_bIgnoreAssist == true)
						return false;
					
					InGameMain cInGame = InGameLoader.m_cInGameMain as InGameMain;
					if (cInGame == null)
						return false;
					
					if (cInGame.m_cResultUI == null || (!cInGame.m_cResultUI.gameObject.activeSelf))
						return false;
					
					return true;
				}
				break;
			}
			#endregion
			#region [return 하기]
			// In the lobby, this force-completes when any EPIC_SWORD item is already held or the
			// DAILY_DUNGEON_EASY building is not OPEN.
			case TutorialInfo.eIndex.CREATE_EPICSWORD:
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					Dictionary<long, InvenItemInfo> cMap = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemList(ITEMTYPE.eBASE.EPIC_SWORD);

					if (cMap.Count > 0)
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.CREATE_EPICSWORD);
						return false;
					}
				
					
					if (Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY) != COMMONTYPE.eBuildingState.OPEN)
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.CREATE_EPICSWORD);
						return false;
					}

					return true;
				}
				break;
			#endregion
			#region [DIRECT_NEXT_STAGE]
			case TutorialInfo.eIndex.DIRECT_NEXT_STAGE:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					return true;
				}
				break;
			#endregion
			#region [AUTO_EQUIP_II]
			// Only the boolean from CheckAutoEquipList is used; the uid map it fills is discarded.
			// A false result force-completes the tutorial.
			case TutorialInfo.eIndex.AUTO_EQUIP_II:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					Dictionary<long, long> dicInvenUid = new Dictionary<long, long>();
					bool bChange = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().CheckAutoEquipList(COMMONTYPE.eCLASS.KNIGHT, ref dicInvenUid);

					if (bChange)
						return true;
					else
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.AUTO_EQUIP_II);
						return false;
					}
				}
				break;
			#endregion
			#region [히어로하우스 보상루틴]
			// Both screens force-complete when TrainingSkipper returns true. The lobby branch does
			// not pop: it re-peeks the head and sets its kind to FOR_REWARD and its type to NONE
			// on the returned entry.
			case TutorialInfo.eIndex.REWARD_TRAINING:
				if (eType == eUI_InstanceType.EUI_NONE)
				{
					if (TutorialManager.Instance.IsNormalBattleMode() == false)
						return false;

					if (TrainingSkipper())
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_TRAINING);
						return false;
					}

					return true;
				}				
				else if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					if (TrainingSkipper())
					{
						TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.REWARD_TRAINING);
						return false;
					}

					_cInfo = TutorialManager.Instance.PeekTutorialInfo(_cInfo.m_eIndex, 0);
					_cInfo.m_eKind = TutorialInfo.eKind.FOR_REWARD;
					_cInfo.m_eType = TutorialInfo.eType.NONE;
					return true;
				}
				break;
			#endregion
			#region [히어로하우스]
			// Needs the lobby and waits until REWARD_TRAINING no longer exists.
			case TutorialInfo.eIndex.TRAINING:
				if (eType == eUI_InstanceType.EUI_MAIN_LOBBY)
				{
					if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_TRAINING) == true)
						return false;

					return true;
				}	
				break;
			#endregion
			}
		}
		
		// Reached when IsValidTutorial fails, the index has no case, or the screen matched no
		// branch.
		return false;
	}
	
	/// <summary>
	/// Returns true for every index without inspecting it.
	/// </summary>
	private bool PreProcessing(TutorialInfo.eIndex _eIndex)
	{
		return true;
	}
	
	/// <summary>
	/// Returns true only when the jewel tutorial should run. The stage and item checks return false
	/// without completing it, so it is retried later. An equipped jewel on any hero, or a hero with
	/// code 1 or 5 below level 10, force-completes it. Heroes with other codes are ignored.
	/// </summary>
	private bool EquipJewelSkipper(TutorialInfo _cInfo)
	{
		//여명의 숲 6스테이지 미클라이어언 유저
		if (!UserInfo.getInstance().IsClearStage(1, 16))
		{
			return false;
		}
		
		//루비 1개가 없으면 무조건 패스!
		if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(EQUIP_JEWEL_A) == 0)
		{
			return false;
		}
		
		Dictionary<long, InvenHeroInfo> heroes_list = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
		//유저의 보유 영웅 목록중 하나의 영웅이라도 장착된 보석이 있으면 무조건 패스!
		foreach (var item in heroes_list)
		{
			InvenHeroInfo heroInfo = item.Value;
			Dictionary<int, JewelInfo> jewel_map = heroInfo.GetJewelList();
			foreach (var entry in jewel_map)
			{
				// A uid above zero counts as an equipped jewel; one is enough to end the tutorial.
				if (entry.Value.m_nUID > 0)
				{
					TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
					return false;
				}
			}
		}
		
		//유저의 보유 영웅 목록중 나이트 10레벨 이상인 영웅이 없으면 무조건 패스!
		Dictionary<long, InvenHeroInfo> heroes_list2 = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
		foreach (var item in heroes_list2)
		{
			//나이트는 코드가 1번
			if (item.Value.code == 1 || item.Value.code == 5)
			{
				// Example: a code 5 hero at level 9 force-completes the tutorial even if a code 1
				// hero is level 30; with no code 1 or 5 hero, the method returns true.
				if (item.Value.level < 10)
				{
					TutorialManager.Instance.ForceDoneTutorial(_cInfo.m_eIndex);
					return false;
				}
			}
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Returns exactly the soul-armor fullness result for a count of 2.
	/// </summary>
	private bool SoulEnchantIISkipper()
	{
		if (BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 2))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the training tutorial should be skipped. This happens when the hero-house
	/// building is not OPEN, or any training entry is a TRAINING_ROOM or uses character code 2. It
	/// also happens when the experience achievement is missing or completed, or its count is
	/// already above zero. Only when every check fails does it return false.
	/// </summary>
	private bool TrainingSkipper()
	{
		if (Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.HERO_HOUSE) != COMMONTYPE.eBuildingState.OPEN)
			return true;
		
		List<HeroHouseData> list = ManagerBase<HeroHouseManager>.getInstance().GetTrainingList();

		// A null or empty training list skips straight to the achievement check.
		if (list != null)
		{
			if (list.Count > 0)
			{
				for (int i = 0; i < list.Count; ++i) 
				{
					//변신수련실 중 하나라도 설정되어진 시설이 있으면 패스
					if (list[i].m_eObjectType == eHeroHouseObjectType.TRAINING_ROOM || list[i].m_nUseCharCode == 2)
					{
						return true;
					}
				}
			}
		}

		AchievementData cData = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.HEROHOUSE_GET_EXP, 2);

		if (cData == null || cData.m_bIsCompleted == true)
		{
			return true;
		}

		if (cData.m_nCount > 0)
		{
			return true;
		}

		return false;
	}
	
	#endregion
	
	void OnDestroy()
	{
		// Clear empties the dictionary object obtained from the manager in Init before the
		// reference is dropped.
		if (null != m_dicData)
		{
			m_dicData.Clear();
			m_dicData = null;
		}
        Common.Util.Del<BaseDelegate.delegateFunc>(ref m_cTopFunc);
        Common.Util.Del<BaseDelegate.delegateFunc>(ref m_cTopFunc);
	}
	#endregion
}
