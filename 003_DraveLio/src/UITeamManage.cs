/*
 * Runs the team formation screen that comes before a battle in adventure, raid, arena, infinity
 * tower, defence mode and ordeal sea content. Open calls RefreshHeroSlot, which reads the UI
 * history stack to pick the content type, lays out the slot panel, cost labels and top bar, and
 * loads the saved formation into m_cFormationSlotList. Touching a hero option slot adds or removes
 * that hero through UserInfo and runs RefreshHeroSlot again, so the slots, total power and saved
 * formation stay in step. OnBattle checks team size, CoGoBattle checks inventory room, and
 * per-mode handlers confirm ticket or cash costs before matching or loading the game scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Common;
using Facebook;


public class UITeamManage : UIBaseInstance
{
	public static int SKILL_ARMOR_NEED_SLOT_COUNT;
	public static int NORMAL_ITEM_NEED_SLOT_COUNT;
	/// <summary>
	/// The two _RAID counts are the free inventory slots that CoGoBattle's raid branch asks
	/// IsFull_Inventory about, equipment first and then soul armor. Nothing in this class assigns
	/// any of these four statics, so they hold whatever other code last set, or 0.
	/// </summary>
	public static int SKILL_ARMOR_NEED_SLOT_COUNT_RAID;
	public static int NORMAL_ITEM_NEED_SLOT_COUNT_RAID;

 	// Need Force Setting
	public GameObject m_gObjFormationSlotRoot = null;

	// Object
	private int m_nRquireAP = 0;
	private bool m_bIsLeaderChoiceEvent = false;

	public GameObject m_gObjBtnBattle = null;
 	public UISprite m_sprBtnMark = null;
	public GameObject m_gObjCostInfo = null;
	public UISprite m_sprCostTypeImg = null;
	/// <summary>
	/// Shows a number, the free text or a "remaining/limit" count, depending on the mode;
	/// SetTeamManageEnv toggles its parent object to show or hide the whole cost box.
	/// </summary>
	public UIDynamicWidget m_clblCostValue = null;
	public UILabel m_clblTotalBattleValue = null;
	public UIFormationHeroOptions m_cHeroOptions = null;
	[HideInInspector]
	public UIHelperMemberInfoPop m_cHelperUI = null;
	/// <summary>
	/// Created on first use by AttachHelperPopup and then reused; null until the helper popup is
	/// first opened.
	/// </summary>
	private GameObject m_gObjHelperPopup = null;
	public UIHelperMemberSlot m_cHelperOptionSlot = null;
	public UISprite m_sprHelperButton = null;
	public GameObject m_gObjHelperUIButton = null;
	public UISprite m_sprContentBG2;
	public UIFormationTeamSkill m_cTeamSkill = null;
	public GameObject m_gObjArenaTop = null;

	/*~ 추가 조건에 따라 라벨 텍스트 출력 ~*/
	public UILabel m_lblTeamSkillInfo;
	[HideInInspector]
	public UIPopup_Default m_cInvenFullPopup = null;
	/// <summary>
	/// Static, so all instances share it. CoGoBattle sets it to the inventory found full, and casts
	/// it to eEXPAND_BAG_TICKET for the alert text, so the numeric values of the two enums must
	/// line up. On a last stage CoGoBattle does not set it, and it keeps its previous value.
	/// </summary>
	public static UIInventoryItemList.eItemListType m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_NONE;
	[HideInInspector]
	public UIComboSkillPopup m_cComboSkillPopup = null;
	[HideInInspector]
	public bool m_bMatchinCancel = false;
	public UITeamSelectMenus m_cTeamSelectMenus = null;
	public Transform m_trTeamSelectPopupRoot = null;
	[HideInInspector]
	public UIPopup_TeamSelect m_cPopup_TeamSelect = null;
	public UILabel m_lblJoinCount;
	public Transform m_tmBattleStart;
	AudioSource m_cAudioSourceVoice = null;

	public GameObject m_gObjElementInfoPopupRoot = null;
	private GameObject m_gObjElementInfoPopup = null;

	public UITable m_buttonTable = null;

	// Array
	public UIFormation_Slot[] m_cFormationSlotList = new UIFormation_Slot[4];
	/// <summary>
	/// -1 means no slot event is pending. EndOutFormationHero, EndOutArenaFormationHero and
	/// SendPacketArenaFormation (when _bSlotOut is true) index the slot arrays with it, so it must
	/// be set to 0–3 before they run.
	/// </summary>
	private int m_nEventSlotNum = -1;

	/*~ 팀 구성 설정 ~*/
	[HideInInspector]
	public eTeamManageType m_eTeamManageType = eTeamManageType.ETMT_NONE;
	[HideInInspector]
	public Dictionary<int, CharacterShape> m_dicOtherCharShapeList = new Dictionary<int, CharacterShape>();

	// FormationInfo
	UIArenaFiveDeck m_cArenaFiveDeck = null;
	/// <summary>
	/// Each deck is loaded on first need by its Attach method and kept afterwards. RefreshHeroSlot
	/// checks these fields for null before it shows or hides a deck.
	/// </summary>
	UIArenaFourDeck m_cArenaFourDeck = null;
	UIRaidFourDeck m_cRaidFourDeck = null;

	public int EventSlotNum
	{
		set { m_nEventSlotNum = value; }
		get { return m_nEventSlotNum; }
	}

	public bool IsLeaderChoiceEvent
	{
		get { return m_bIsLeaderChoiceEvent; }
	}

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_TEAM_MANAGE;

		base.Awake();
		/*~ 팀 구성 초기화되도록 변경 ~*/
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear();
		// These are reset together with the other-hero list just above, so a new instance starts
		// with no helper placed and no slot event pending.
		m_nEventSlotNum = -1;
		m_bIsLeaderChoiceEvent = false;
	}

	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Switches the header between the team skill panel and the arena top bar for the content type
	/// found by RefreshHeroSlot. It also hides the helper button, which RefreshHeroSlot shows again
	/// only for adventure when the helper building is open.
	/// </summary>
	private void InAdventure(eUI_InstanceType _eCurrentType)
	{
		bool bIsSkillLabelActive = false;
		m_gObjHelperUIButton.SetActive(false);
		switch(_eCurrentType)
		{
		case eUI_InstanceType.EUI_TEAM_MANAGE: // 어드벤쳐 내 편성
		case eUI_InstanceType.EUI_INFINITY_TOWER: // 무한탑
		case eUI_InstanceType.EUI_DEFENCE_MODE:// 월드보스팀 편성화면 (UIDefenceModeTeamman.cs)
			bIsSkillLabelActive = true;
			break;
		// Raid, arena and ordeal sea leave the skill panel hidden and only set the condition
		// label, from string IDs 181 or 469, with the literal as fallback text.
		case eUI_InstanceType.EUI_RAID: // 습격
			m_lblTeamSkillInfo.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(181, "스킬 조건");
			break;
		case eUI_InstanceType.EUI_ARENA: // 아레나
			m_lblTeamSkillInfo.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(181, "스킬 조건");
			break;				
		case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
			m_lblTeamSkillInfo.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(469, "스킬 조건");
			break;				
		}

		// The two objects are always opposite. For EUI_NONE or any other unlisted type no case
		// matches, so the skill panel is hidden and the arena top bar is shown.
		m_cTeamSkill.gameObject.SetActive(bIsSkillLabelActive);
		m_gObjArenaTop.SetActive(!bIsSkillLabelActive);
	}

	//UI 열리기 직전 호출.(해당 UI가 this인 상태이며, m_GameObject는 아직 활성화 되지 않음.)
	// Opened, 열렸을 경우 [Open Order]Awake -> (SetActive(true) -> )OnEnable -> Open -> Start -> Update
	// Closed 상태에서 활성화시 -> Start의 호출은 Active의 처리속도에 따라 달라질 수 있음(대개 Open 함수 수행이후 Start가 호출됨.)
	public override void Open()
	{
		// CashAction 사용 여부 체크값 초기화
		GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.UNKNOWN;

		// 전투력 초기화
		m_cHeroOptions.RefreshLists();

		// Leader Choice Event Reset
		m_bIsLeaderChoiceEvent = false;
		// 코스튬 변경을 대비해 편성 슬롯을 풀업데이트 시킨다.
		RefreshHeroSlot();
		// Runs after RefreshHeroSlot because that call may replace m_cFormationSlotList with a
		// raid or free-arena deck's array, and this loop has to reach the slots actually on
		// screen.
		ActiveSlotCharacter(true);

		// Drops the inventory-full popup from an earlier visit; CoGoBattle creates a new one when
		// it needs it.
		m_cInvenFullPopup = null;
		// Repositions the buttons after RefreshHeroSlot has moved the table and toggled its
		// children.
		m_buttonTable.Reposition();

		/*~ 어디에서 진입했는 지 체크하여 log Screen 변경 ~*/
		switch(m_eTeamManageType)
		{
		// m_eTeamManageType was just set by RefreshHeroSlot. ETMT_ORDEAL_SEA has no case here, so
		// nothing is logged for it.
		case eTeamManageType.ETMT_ARENA:
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE ? "LogScreen_아레나_프리 팀편성" : "LogScreen_아레나_랭킹 팀편성");
			break;
		case eTeamManageType.ETMT_RAID:
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_습격 팀편성");
			break;
		case eTeamManageType.ETMT_INGAME_TEAM:
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_어드밴처 팀편성");
			break;
		case eTeamManageType.ETMT_INFINITY_TOWER:
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_무한탑 팀편성");
			break;
		case eTeamManageType.ETMT_DEFENCE_MODE:
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_월드보스 팀편성");
			break;
		}

		// The base Open comes last, after the whole layout is in place.
		base.Open();
	}

	/// <summary>
	/// Loads the combo skill popup once under this object and centres it; later calls return at
	/// once.
	/// </summary>
	public void AttachComboSkillPopup()
	{
		if(m_cComboSkillPopup != null)
			return;

		GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		                                    gameObject,
		                                    GlobalVariables.NAME_ComboSkillPopup, "Assets");
		GO.transform.localPosition = Vector3.zero;

		m_cComboSkillPopup = GO.GetComponent<UIComboSkillPopup>();
	}

	/// <summary>
	/// Same one-time load for the team select popup, but parented under m_trTeamSelectPopupRoot
	/// rather than this object.
	/// </summary>
	public void AttachTeamSelectPopup()
	{
		if(m_cPopup_TeamSelect != null)
			return;

		GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		                                    m_trTeamSelectPopupRoot.gameObject,
		                                    "Prefab/UI_Contents/TeamManage/Popup_Team_Select/Popup_Team_Select", "Assets");
		

		GO.transform.localPosition = Vector3.zero;
		
		m_cPopup_TeamSelect = GO.GetComponent<UIPopup_TeamSelect>();
	}

	/// <summary>
	/// Loads the five-slot ranking arena deck once, centred on this object.
	/// </summary>
	private void AttachArenaFiveDeck()
	{
		if(m_cArenaFiveDeck != null)
			return;
		
		GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		                                    gameObject,
		                                    "Prefab/UI_Contents/TeamManage/ArenaFive_Slot/UI_ArenaFiveDeck", "Assets");
		
		
		GO.transform.localPosition = Vector3.zero;
		
		m_cArenaFiveDeck = GO.GetComponent<UIArenaFiveDeck>();
	}

	private void AttachArenaFourDeck()
	{
		if(m_cArenaFourDeck != null)
			return;
		
		GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		                                    gameObject,
		                                    "Prefab/UI_Contents/TeamManage/ArenaFour_Slot/UI_ArenaFourDeck_Free", "Assets");
		// Both four-slot decks, arena and raid, sit 160 units to the right, while the five-slot
		// deck stays centred.
		GO.transform.localPosition = new Vector3(160, 0, 0);
		
		m_cArenaFourDeck = GO.GetComponent<UIArenaFourDeck>();
	}

	private void AttachRaidFourDeck()
	{
		if(m_cRaidFourDeck != null)
			return;

		GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		                                    gameObject,
		                                    "Prefab/UI_Contents/TeamManage/RaidFour_Slot/UI_RaidFourDeck_Free", "Assets");
		GO.transform.localPosition = new Vector3(160, 0, 0);
		 
		m_cRaidFourDeck = GO.GetComponent<UIRaidFourDeck>();
	}

	/// <summary>
	/// Re-derives the whole screen state: content type, header, which slot panel is shown, cost
	/// labels, the formation in the slots, the total battle power, and the formation save.
	/// OutFormationHero and OnTouchHeroOptionSlot call it after each change, so it must give the
	/// same result when it runs again.
	/// </summary>
	public void RefreshHeroSlot()
	{
		Stack<eUI_InstanceType> list = GlobalVariables.g_FullUIOpenList;
		// Stack<T>.ToArray lists the newest entry first, so the loop picks the most recently
		// opened screen that matches. For example, with arena opened above the main lobby, the
		// result is EUI_ARENA, not EUI_RAID.
		eUI_InstanceType[] eAry = list.ToArray();
		eUI_InstanceType eInstance = eUI_InstanceType.EUI_NONE;

		// Find Type
		bool bEnd = false;
		for(int a=0; a<eAry.Length; a++)
		{
			switch(eAry[a])
			{
			case eUI_InstanceType.EUI_ADVENTURE_STAGE:
			case eUI_InstanceType.EUI_TUTORIAL_STAGE:
				eInstance = eUI_InstanceType.EUI_TEAM_MANAGE;
				bEnd = true;
				break;
			// Reaching the main lobby without any other content screen above it is read as raid
			// formation.
			case eUI_InstanceType.EUI_MAIN_LOBBY:
				eInstance = eUI_InstanceType.EUI_RAID;
				bEnd = true;
				break;
			case eUI_InstanceType.EUI_ARENA:
				eInstance = eUI_InstanceType.EUI_ARENA;
				bEnd = true;
				break;
			case eUI_InstanceType.EUI_INFINITY_TOWER:
				eInstance = eUI_InstanceType.EUI_INFINITY_TOWER;
				bEnd = true;
				break;
			case eUI_InstanceType.EUI_DEFENCE_MODE:
				eInstance = eUI_InstanceType.EUI_DEFENCE_MODE;
				bEnd = true;
				break;
			case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
				eInstance = eUI_InstanceType.EUI_ORDEAL_SEA_WORLD;
				bEnd = true;
				break;
			}

			// Stops at the first match. If no entry matches, eInstance stays EUI_NONE, InAdventure
			// shows the arena top bar, and the type switch below uses its default, adventure,
			// branch.
			if(bEnd)
				break;
		}

		// TitleChange
		InAdventure(eInstance);

		if( eInstance == eUI_InstanceType.EUI_TEAM_MANAGE ) // 일반 게임
		{
			// Helper support is offered only in adventure formation, and only once the
			// HELPER_SUMMON lobby building reports OPEN.
			if(Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.HELPER_SUMMON) == COMMONTYPE.eBuildingState.OPEN)
			{
				m_gObjHelperUIButton.SetActive(true);

				// The helper popup is loaded once and kept in m_cHelperUI.
				if(m_cHelperUI == null)
				{
					string stringAssetPath = "Prefab/UI_Contents/TeamManage/Character_help_member/UI_Pop_Character_help";
					GameObject GO = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
					                                    gameObject,
					                                    stringAssetPath, "Assets", false);

					m_cHelperUI = GO.GetComponent<UIHelperMemberInfoPop>();
				}

				if(m_cHelperUI != null)
				{
					// Cleared on every refresh, so the next OpenHelperPopup requests the member
					// list from the server again rather than showing old data.
					m_cHelperUI.m_bSetByServer = false;

					// With auto select on, a member request goes out now, and
					// RequestHelperMemberAuto fills the helper UI without showing it.
					if(GlobalVariables.HELPER_AUTO_SELECT)
						AutoHelperPick();
				}
			}
		}

		if(eInstance == eUI_InstanceType.EUI_ARENA)
		{
			// Arena and raid lift the button table to y = -580; the other types use -600 further
			// down.
			m_buttonTable.transform.localPosition = new Vector3(640, -580, 0);

			// Ranking arena uses the five-slot deck and hides the hero option list;
			// OnTouchHeroOptionSlot also ignores touches in ranking mode.
			if(GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING)
			{
				m_gObjFormationSlotRoot.SetActive(false);
				// The first time through, the decks are still null and these checks skip them.
				// SetArenaFormationSlotInfo or InitFormationSlotInfo in the switch below attaches
				// them.
				if(m_cArenaFiveDeck != null)
					m_cArenaFiveDeck.gameObject.SetActive(true);
				if(m_cArenaFourDeck != null)
					m_cArenaFourDeck.gameObject.SetActive(false);
				if(m_cRaidFourDeck != null)
					m_cRaidFourDeck.gameObject.SetActive(false);
				m_cHeroOptions.gameObject.SetActive(false);
			}
			else if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
			{
				m_gObjFormationSlotRoot.SetActive(false);
				if(m_cArenaFiveDeck != null)
					m_cArenaFiveDeck.gameObject.SetActive(false);
				if(m_cRaidFourDeck != null)
					m_cRaidFourDeck.gameObject.SetActive(false);
				if(m_cArenaFourDeck != null)
					m_cArenaFourDeck.gameObject.SetActive(true);
				m_cHeroOptions.gameObject.SetActive(true);
			}
		}
		else if(eInstance == eUI_InstanceType.EUI_RAID)
		{
			m_buttonTable.transform.localPosition = new Vector3(640, -580, 0);

			m_gObjFormationSlotRoot.SetActive(false);
			if(m_cArenaFiveDeck != null)
				m_cArenaFiveDeck.gameObject.SetActive(false);
			if(m_cArenaFourDeck != null)
				m_cArenaFourDeck.gameObject.SetActive(false);
			if(m_cRaidFourDeck != null)
				m_cRaidFourDeck.gameObject.SetActive(true);
			m_cHeroOptions.gameObject.SetActive(true);
		}
		else
		{
			m_buttonTable.transform.localPosition = new Vector3(640, -600, 0);

			m_gObjFormationSlotRoot.SetActive(true);
			if(m_cArenaFiveDeck != null)
				m_cArenaFiveDeck.gameObject.SetActive(false);
			if(m_cArenaFourDeck != null)
				m_cArenaFourDeck.gameObject.SetActive(false);
			if(m_cRaidFourDeck != null)
				m_cRaidFourDeck.gameObject.SetActive(false);
			m_cHeroOptions.gameObject.SetActive(true);
		}

		switch(eInstance)
		{
		case eUI_InstanceType.EUI_ARENA:
			
			// m_eTeamManageType has to be set before SetTeamManageEnv, which switches on it to
			// build the cost labels.
			m_eTeamManageType = eTeamManageType.ETMT_ARENA;

			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_ARENA);
			SetTeamManageEnv();
			SetArenaFormationSlotInfo();

			// Arena always clears the stage battle power.
			GlobalVariables.g_nPlayStageBattlePower = 0;
			
			break;
		case eUI_InstanceType.EUI_RAID:
			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_RAID);
			m_eTeamManageType = eTeamManageType.ETMT_RAID;
			// Raid, ordeal sea, infinity tower and defence mode drop any placed helper heroes; the
			// default adventure branch keeps them.
			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear ();
			SetTeamManageEnv();
			InitFormationSlotInfo();
			
			// 주의사항. 아래 코드는 전투력 계산 순서 때문에 위치를 옮기지 말아주세요.
			int nTotalBattlePower = UserInfo.getInstance().RefreshUserBattlePowerPanalty(GlobalVariables.g_nPlayStageBattlePower); // 유저 전투력 계산

			break;
		case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_ORDEAL_SEA_WORLD);
			m_eTeamManageType = eTeamManageType.ETMT_ORDEAL_SEA;
			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear ();
			SetTeamManageEnv();
			InitFormationSlotInfo();
			
			GlobalVariables.g_nPlayStageBattlePower = 0; // 무한탑/디펜스모드에서는 배틀파워 계산하지 않음.
			
			break;
		case eUI_InstanceType.EUI_INFINITY_TOWER:
			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_INFINITY_TOWER);
			m_eTeamManageType = eTeamManageType.ETMT_INFINITY_TOWER;
			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear ();
			SetTeamManageEnv();
			InitFormationSlotInfo();

			GlobalVariables.g_nPlayStageBattlePower = 0; // 무한탑/디펜스모드에서는 배틀파워 계산하지 않음.

			break;
		case eUI_InstanceType.EUI_DEFENCE_MODE:
			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_DEFENCE_MODE);
			m_eTeamManageType = eTeamManageType.ETMT_DEFENCE_MODE;
			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear ();
			SetTeamManageEnv();
			InitFormationSlotInfo();
			
			GlobalVariables.g_nPlayStageBattlePower = 0; // 무한탑/디펜스모드에서는 배틀파워 계산하지 않음.
			
			break;
		default:
			// Default covers adventure, tutorial and the EUI_NONE fallback, all treated as in-game
			// team formation.
			UI_Manager.Instance.cTopBar.SetTopBarStyle(UITopBar.eTopBarType.ETBT_NORMAL);
			m_eTeamManageType = eTeamManageType.ETMT_INGAME_TEAM;
			SetTeamManageEnv();
			InitFormationSlotInfo();

			// 주의사항. 아래 코드는 전투력 계산 순서 때문에 위치를 옮기지 말아주세요.
			int nTotalBattlePower1 = UserInfo.getInstance().RefreshUserBattlePowerPanalty(GlobalVariables.g_nPlayStageBattlePower); // 유저 전투력 계산
			break;
		}

		// Only free arena saves the arena formation; ranking arena and every other type save the
		// stage formation.
		if(eInstance == eUI_InstanceType.EUI_ARENA && GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			UserInfo.getInstance().SaveArenaFormation();
		}
		else
		{
			UserInfo.getInstance().SaveStageFormation();
		}

		// The team skill info is refreshed only while InAdventure has left its panel visible.
		if(m_cTeamSkill.gameObject.activeSelf)
			m_cTeamSkill.RefreshInfo();
	}

	private void MoveToShop()
	{
		// Arena and raid open their own shop category; every other type opens the soul category.
		if( m_eTeamManageType == eTeamManageType.ETMT_ARENA )
			UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_ARENA);
		else if( m_eTeamManageType == eTeamManageType.ETMT_RAID )
			UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_RAID);
		else
			UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_SOUL);
	}

	// Dynamic Button 없어짐.
	private void OnShowTeamSelectMenus(GameObject _gObjsender)
	{
	}

	public override void Close()
	{
		// The element info popup is hidden before the base close, and the hero voice line is
		// stopped after it.
		if (null != m_gObjElementInfoPopup)
		{
			m_gObjElementInfoPopup.SetActive(false);
		}

		base.Close();

		sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
	}

	public override void OpenPreUI()
	{
		// Going back from free arena opens the main lobby directly; all other cases, ranking arena
		// included, go back through SerPrev.
		if( m_eTeamManageType == eTeamManageType.ETMT_ARENA )
		{
			if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
			{
				UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
				return;
			}
		}
		UI_Manager.Instance.SerPrev();
	}

	public void SetBattleCostEnv(int _nRequireAP)
	{
		// Sets the base entry cost. SetTeamManageEnv shows it as-is for normal stages and may
		// replace it for hard stages and raids. GoIngameTeam and the cash handlers read it later,
		// so it must be set before Open for the label to match.
		m_nRquireAP = _nRequireAP;
	}

	/// <summary>
	/// Builds the battle button's cost area for the current m_eTeamManageType: the cost icon, the
	/// cost text, the join count and the button label width and position. For adventure and raid it
	/// may also rewrite m_nRquireAP, which the battle handlers then charge.
	/// </summary>
	public void SetTeamManageEnv()
	{
		m_sprCostTypeImg.gameObject.SetActive(true);
		// The mark on the battle button is hidden only for ordeal sea.
		m_sprBtnMark.enabled = (m_eTeamManageType != eTeamManageType.ETMT_ORDEAL_SEA);

		switch(m_eTeamManageType)
		{
		case eTeamManageType.ETMT_INGAME_TEAM:
		case eTeamManageType.ETMT_RAID:
			string strCost = "";
			if(m_eTeamManageType == eTeamManageType.ETMT_INGAME_TEAM)
			{
				m_clblCostValue.transform.parent.gameObject.SetActive(true);
				// The key sprite is the default cost icon. A hard stage past its daily limit
				// switches it to jel_dungeon_bottom_02, and GoIngameTeam tests for that name to
				// choose the cash path.
				m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_01"; // 열쇠

				StageInfo cStage = GlobalVariables.g_cStageInfo;

				if(cStage != null)
				{
					// Hard stages have a daily join limit. The narrower label (width 142, x = -26)
					// leaves room for the cost box next to it.
					if(cStage.m_eLvOfDifficulty == COMMONTYPE.eDifficultyOfStage.HARD)
					{
						UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
						if(lblTemp != null) 
							lblTemp.width = 142;
						m_tmBattleStart.localPosition = new Vector3(-26f, 2f, 0f);

						m_lblJoinCount.transform.parent.gameObject.SetActive(true);
						m_lblJoinCount.text = "";

						// Looks for the user's try record for this exact chapter, stage and
						// difficulty.
						Stage stage = UserInfo.getInstance().m_TryStageList.Find (delegate (Stage tryStage) {
													return tryStage.chapter == cStage.m_nChapter &&
															tryStage.stage == cStage.m_nStageCount &&
															tryStage.difficulty == (int)cStage.m_eLvOfDifficulty;
												});

						if(stage != null)
						{
							// Example: with a limit of 3 and joinCount 1 the label reads "2/3";
							// with joinCount 4, Clamp(-1, 0, 3) gives "0/3".
							m_lblJoinCount.text = string.Format ("{0}/{1}",
								Mathf.Clamp(cStage.m_nDailyJoinLimitCount - stage.joinCount, 0, cStage.m_nDailyJoinLimitCount), 
																	cStage.m_nDailyJoinLimitCount);
						
							// Once joinCount reaches the limit, the cost turns into cash from
							// GetJoinCash, which receives the join count, the limit and the
							// chapter, with the last-stage or challenge table chosen by
							// m_bLastStage.
							if( cStage.m_nDailyJoinLimitCount <= stage.joinCount )
							{
							
								m_nRquireAP = Settings.GetJoinCash( cStage.m_bLastStage ? eLIMIT_CASH_COUNT.eADVENTURE_LAST: eLIMIT_CASH_COUNT.eADVENTURE_CHALLENGE, stage.joinCount, cStage.m_nDailyJoinLimitCount, cStage.m_nChapter ); 
								m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_02"; // 보석
								strCost = string.Format("{0}", m_nRquireAP);
								
								m_clblCostValue.SetLabel(strCost);
							}
							else
							{
								// Within the limit, the cost set earlier stays; a cost of 0 or
								// less is shown as the free text.
								if(m_nRquireAP <= 0)
								{
									strCost = string.Format("{0}", GlobalVariables.NAME_FREE);
									m_clblCostValue.SetLabel(strCost, true);
								}
								else
								{
									strCost = string.Format("{0}", m_nRquireAP);
									m_clblCostValue.SetLabel(strCost);
								}
							}
						}
						else
						{
							// With no try record, no joins have been used, so the full count is
							// shown and the stage's ticket count becomes the cost.
							m_lblJoinCount.text = string.Format ("{0}/{1}",
							                                     cStage.m_nDailyJoinLimitCount, cStage.m_nDailyJoinLimitCount);

							m_nRquireAP = cStage.m_nTicketCount;

							if(m_nRquireAP <= 0)
							{
								strCost = string.Format("{0}", GlobalVariables.NAME_FREE);
								m_clblCostValue.SetLabel(strCost, true);
							}
							else
							{
								strCost = string.Format("{0}", m_nRquireAP);
								m_clblCostValue.SetLabel(strCost);
							}
						}
					}
					else // HardMode가 아니다.
					{
						// Normal difficulty hides the join count and always shows m_nRquireAP as a
						// number, even when it is 0.
						UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
						if(lblTemp != null) 
							lblTemp.width = 162;
						m_tmBattleStart.localPosition = new Vector3(-33f, 2f, 0f);

						m_lblJoinCount.transform.parent.gameObject.SetActive(false);

						strCost = string.Format("{0}", m_nRquireAP);

						m_clblCostValue.SetLabel(strCost);
					}
				}
			}
			else
			{
				// Raid within its weekly allowance needs no cash. Example: with a default of 3 and
				// 1 join used, both labels read "2/3" next to the ticket icon.
				if(UserInfo.getInstance().WeekRaidJoinCount < Settings.DEFAULT_WEEKRAID_JOIN_COUNT)
				{
					m_tmBattleStart.localPosition = new Vector3(46f, 2f, 0f);
					UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
					if(lblTemp != null) 
						lblTemp.width = 274;
					m_clblCostValue.transform.parent.gameObject.SetActive(false);
					m_lblJoinCount.transform.parent.gameObject.SetActive(true);

					int nRemainTime = Settings.DEFAULT_WEEKRAID_JOIN_COUNT - UserInfo.getInstance().WeekRaidJoinCount;
					string strRemainTime = string.Format("{0}/{1}", nRemainTime, Settings.DEFAULT_WEEKRAID_JOIN_COUNT);
					m_clblCostValue.SetLabel(strRemainTime);
					m_lblJoinCount.text = strRemainTime;

					m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_04"; // 티켓
				}
				else
				{
					m_tmBattleStart.localPosition = new Vector3(-26f, 2f, 0f);

					UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
					if(lblTemp != null) 
						lblTemp.width = 142;
					m_clblCostValue.transform.parent.gameObject.SetActive(true);
					m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_02";

					// After the weekly allowance, the cash table is chosen by offset from
					// eRAID_EASY: raid level 1 uses eRAID_EASY itself, level 2 the next enum
					// value, and so on.
					int nRequireAP = 0;
					// 습격모드
					int nLimitCashType = (int)eLIMIT_CASH_COUNT.eRAID_EASY + ((int)GlobalVariables.g_eRaidStageLevel-1);
					nRequireAP = Settings.GetJoinCash( (eLIMIT_CASH_COUNT)(nLimitCashType), UserInfo.getInstance().WeekRaidJoinCount, Settings.DEFAULT_WEEKRAID_JOIN_COUNT, 1 ); 
					m_nRquireAP = nRequireAP;
					
					strCost = string.Format("{0}", m_nRquireAP);
					
					m_clblCostValue.SetLabel(strCost);
					m_lblJoinCount.transform.parent.gameObject.SetActive(true);
					// The join label shows the weekly limit through the
					// STR_PROCESS_REMAIN_JOINCOUNT format.
					m_lblJoinCount.text = string.Format(GlobalVariables.STR_PROCESS_REMAIN_JOINCOUNT, Settings.DEFAULT_WEEKRAID_JOIN_COUNT);
				}
			}
			break;
		case eTeamManageType.ETMT_ARENA:
			// nRemainTimeArena is joins past the free limit plus one, and costNum is the free
			// joins left. Example: with a limit of 5 and 3 joins, nRemainTimeArena = -1 and
			// costNum = 2, so the label shows "2/5"; with 5 joins, nRemainTimeArena = 1 and the
			// cash path is taken.
			int nRemainTimeArena = 0;
			int costNum = 0;
			int nLimitJoinCnt = Settings.DEFAULT_FREE_ARENA_JOIN_COUNT;
			int nLimitJoinCash = Settings.NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA;

			if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
			{
				nRemainTimeArena = UserInfo.getInstance().ArenaFreeJoinCount - Settings.DEFAULT_FREE_ARENA_JOIN_COUNT + 1;
				costNum = Settings.DEFAULT_FREE_ARENA_JOIN_COUNT - UserInfo.getInstance().ArenaFreeJoinCount;
				
				nLimitJoinCnt = Settings.DEFAULT_FREE_ARENA_JOIN_COUNT;
				nLimitJoinCash = Settings.GetJoinCash(eLIMIT_CASH_COUNT.eFREE_MATCH, UserInfo.getInstance().ArenaFreeJoinCount, Settings.DEFAULT_FREE_ARENA_JOIN_COUNT, 1);
			}
			else
			{
				nRemainTimeArena = UserInfo.getInstance().ArenaRankJoinCount - Settings.DEFAULT_RANK_ARENA_JOIN_COUNT + 1;
				costNum = Settings.DEFAULT_RANK_ARENA_JOIN_COUNT - UserInfo.getInstance().ArenaRankJoinCount;

				nLimitJoinCnt = Settings.DEFAULT_RANK_ARENA_JOIN_COUNT;
				nLimitJoinCash = Settings.GetJoinCash(eLIMIT_CASH_COUNT.eARENA_RANKING, UserInfo.getInstance().ArenaRankJoinCount, Settings.DEFAULT_RANK_ARENA_JOIN_COUNT, 1);
			}

			// Global Element
			if( nRemainTimeArena > 0 )
			{
				// Free arena joins are used up, so the cost box shows the cash price.
				m_tmBattleStart.localPosition = new Vector3(-26f, 2f, 0f);
				UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
				if(lblTemp != null) 
					lblTemp.width = 142;
				m_clblCostValue.transform.parent.gameObject.SetActive(true);
				m_sprCostTypeImg.gameObject.SetActive(true);

				// The variable is reused to hold the cash price from GetJoinCash before it is
				// shown.
				nRemainTimeArena = nLimitJoinCash;
				m_clblCostValue.SetLabel(string.Format("{0}", nRemainTimeArena));
				m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_02";

				m_lblJoinCount.transform.parent.gameObject.SetActive(true);
				m_lblJoinCount.text = string.Format(GlobalVariables.STR_PROCESS_REMAIN_JOINCOUNT, nLimitJoinCnt);
			}
			else
			{
				// Free joins remain: the cost icon is hidden and its sprite name cleared, and both
				// labels show the free joins left over the limit.
				m_tmBattleStart.localPosition = new Vector3(46f, 2f, 0f);
				UILabel lblTemp = m_tmBattleStart.GetComponent<UILabel>();
				if(lblTemp != null) 
					lblTemp.width = 274;
				m_clblCostValue.transform.parent.gameObject.SetActive(false);
				m_sprCostTypeImg.gameObject.SetActive(false);
				m_sprCostTypeImg.spriteName = "";
				m_clblCostValue.SetLabel(string.Format("{0}/{1}", costNum, nLimitJoinCnt));

				m_lblJoinCount.transform.parent.gameObject.SetActive(true);
				m_lblJoinCount.text = string.Format("{0}/{1}", costNum, nLimitJoinCnt);
			}

			break;
		case eTeamManageType.ETMT_DEFENCE_MODE:
			
			// Defence mode shows only the remaining entries, limit minus DefenceModeJoinCount,
			// over the limit.
			m_tmBattleStart.localPosition = new Vector3(46f, 2f, 0f);

			m_clblCostValue.transform.parent.gameObject.SetActive(false);
			m_sprCostTypeImg.spriteName = "jel_dungeon_bottom_04"; // 입장권
			
			m_lblJoinCount.transform.parent.gameObject.SetActive(true);
			m_lblJoinCount.text = string.Format("{0}/{1}", Settings.DEFAULT_DEFENCE_MODE_JOIN_COUNT - UserInfo.getInstance().DefenceModeJoinCount, Settings.DEFAULT_DEFENCE_MODE_JOIN_COUNT);
			break;
		case eTeamManageType.ETMT_ORDEAL_SEA:
		// Infinity tower and ordeal sea show no cost and no join count, and the label is centred.
		case eTeamManageType.ETMT_INFINITY_TOWER:
			m_lblJoinCount.transform.parent.gameObject.SetActive(false);
			m_clblCostValue.transform.parent.gameObject.SetActive(false);
			
			m_tmBattleStart.localPosition = new Vector3(0f, 2f, 0f);
			break;
		}

		// Runs for every type, so the cost icon is sized to 64×64 after any sprite change above.
		Util.SetAtlasRatio(ref m_sprCostTypeImg, 64, 64);
	}

	// Function Part
	public void InitFormationSlotInfo()
	{
		// Clears the shown characters before the slots are refilled.
		SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);

		// Raid takes its slot array from the raid deck, which fills its own slots in SetSlotList.
		if(m_eTeamManageType == eTeamManageType.ETMT_RAID)
		{
			AttachRaidFourDeck();
			if(m_cRaidFourDeck != null)
			{
				m_cRaidFourDeck.SetSlotList();
				m_cFormationSlotList = m_cRaidFourDeck.m_arrFormation_SlotList;
			}
		}
		else
		{
			// Other types take the slot components under the slot root, and entry n of lFormations
			// goes to slot n. There must be at least as many slots as formation entries.
			m_cFormationSlotList = m_gObjFormationSlotRoot.GetComponentsInChildren<UIFormation_Slot>();
			int nSlot = 0;
			foreach(int nCharUID in UserInfo.getInstance().m_cStageFormation.lFormations)
			{
				SetMyHero(nSlot, nCharUID);
				nSlot++;
			}
		}

		// Runs after the slots are filled, so the total reads the new per-slot battle power.
		SetTotalBattlePower();
	}

	public void SetArenaFormationSlotInfo()
	{
		SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);

		// Ranking arena keeps m_cFormationSlotList as it was; only free arena swaps in its deck's
		// array. SetTotalBattlePower takes the ranking total from the five-slot deck instead.
		if(GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING)
		{
			AttachArenaFiveDeck();
			if(m_cArenaFiveDeck != null)
			{
				m_cArenaFiveDeck.SetSlotList();
			}
		}
		else if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			AttachArenaFourDeck();
			if(m_cArenaFourDeck != null)
			{
				m_cArenaFourDeck.SetSlotList();
				m_cFormationSlotList = m_cArenaFourDeck.m_arrFormation_SlotList;
			}
		}

		SetTotalBattlePower();
	}

	// CharUID, 1부터 (0:비어 있음)
	public void SetMyHero(int _nSlotNum, int _nCharUID)
	{
		// Fills one slot from a character UID; 0 or less means empty. Only non-arena types are
		// handled, so an arena type leaves the slot untouched.
		InvenHeroInfo heroInfo = null;

		switch(m_eTeamManageType)
		{
		case eTeamManageType.ETMT_INGAME_TEAM:
		case eTeamManageType.ETMT_RAID:
		case eTeamManageType.ETMT_ORDEAL_SEA:
		case eTeamManageType.ETMT_INFINITY_TOWER:
		case eTeamManageType.ETMT_DEFENCE_MODE:
			// An empty slot is still passed to the slot, with level 0, so it can show itself as
			// empty.
			if(_nCharUID <= 0)
			{
				m_cFormationSlotList[_nSlotNum].SetFormationInfo(_nCharUID, true, 0);
				return;
			}
			heroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);
			// The level comes from the inventory hero found under that UID.
			m_cFormationSlotList[_nSlotNum].SetFormationInfo(_nCharUID, true, heroInfo.level);
			break;
		}
	}
	//======= 캐릭터 유무 셋팅하기=================
	public void ActiveSlotCharacter(bool _bActive)
	{
		// Applies to every slot in the current array, which RefreshHeroSlot may have just replaced
		// with a deck's array.
		foreach(UIFormation_Slot slot in m_cFormationSlotList)
		{
			slot.ActiveCharacter(_bActive);
		}
	}

	//////////////////////////////////// <-- Button Touch Part

	public void OnBattle(GameObject _gObjsender)
	{
		// Counts placed heroes, from the account formation in arena and the stage formation
		// elsewhere, then blocks an empty team, asks to confirm a short team, or goes straight to
		// OnGoBattle.
		AudioSource newSource = sAudioManager.getInstance().EffectSoundPlay("Button_General", true);

		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null)
			return;

		bool bEmptyTeam = true;
		int nFormationCount = 0;
		if(m_eTeamManageType == eTeamManageType.ETMT_ARENA)
		{
			for(int a=0; a<cUserInfo.m_cAccountInfo.formation.Length; a++)
			{
				if(cUserInfo.m_cAccountInfo.formation[a] > 0)
				{
					nFormationCount++;
					bEmptyTeam = false;
				}
			}
		}
		else
		{
			for(int a=0; a<cUserInfo.m_cStageFormation.lFormations.Length; a++)
			{
				if(cUserInfo.m_cStageFormation.lFormations[a] > 0)
				{
					nFormationCount++;
					bEmptyTeam = false;
				}
			}
		}
		
		if(bEmptyTeam)
		{
			// 편성된 캐릭터가 없습니다.
			UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN
			                                                                 , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(31)
			                                                                 , true
			                                                                 , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(32)
			                                                                 , true, true, false, GlobalVariables.CANCEL_ENABLE_SOUND);
		}
		else
		{
			// A short team is questioned only if the user owns more classes than it fills.
			// Example: 2 placed with 3 classes owned shows the confirm popup, whose second button
			// runs OnGoBattle; 2 placed with 2 owned goes on directly.
			if(nFormationCount < 4)
			{
				if(nFormationCount < PerformMeetHandler.HasObtainedClassCount())
				{
					UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN
					                                                                 ,MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(40, "캐릭터가 부족합니다. 그래도 계속하시겠습니까?")
					                                                                 , true
					                                                                 , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(329, "이어지는 전투에서 직업 상성 혜택을 받을 수 있습니다.")
					                                                                 , true, true, true, GlobalVariables.CANCEL_ENABLE_SOUND
					                                                                 );
					if(cPopup != null)
						cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
						                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2),
						                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3)
						                  );
					if(cPopup != null)
						cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
						                   null,
						                   OnGoBattle);
					return;
				}
			}
			OnGoBattle(0);
		}
	}

	// 입장권으로 대체하여 플레이하기
	private void OnTicketBattle(GameObject _gObjsender)
	{
		// Marks entry by ticket before the normal battle checks run.
		GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.ADMISSION;

		OnBattle(_gObjsender);
	}

	private void OnGoBattle(params object[] _argList)
	{
		// The argument list lets popup buttons call this; it is ignored, and the work happens in
		// CoGoBattle.
		Coroutine cCoroutine = StartCoroutine(CoGoBattle());
	}

	IEnumerator CoGoBattle()
	{
		// Waits one frame before the checks run.
		yield return null;

		if( m_eTeamManageType == eTeamManageType.ETMT_INGAME_TEAM )
		{
			StageInfo cStage = GlobalVariables.g_cStageInfo;
			if( cStage != null )
			{
	 			// 인벤토리 공간 남았는지 체크한다.
	 			int nItemTableIDX = 0;
	 			// A non-final stage drops loot: a boss stage is checked with table index 4 against
	 			// soul armor, any other with 6 against equipment. A last stage checks with index
	 			// 0.
	 			if( !cStage.m_bLastStage )
	 			{
	 				if( cStage.m_nBossUID > 0 )
	 				{
	 					nItemTableIDX = 4;
	 					m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR;
	 				}
	 				else
	 				{
	 					nItemTableIDX = 6;
						m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_EQUIPMENT;
	 				}
	 			}

				bool bFull = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(m_eFullInvenType, nItemTableIDX);

				// 빈 공간 없음
				if( bFull )
				{
					BaseDelegate.delegateFunc dppEvent = null, dppEvent2 = null;
					// If the bag can still be expanded, a four-button popup adds a go-to-last-page
					// option; otherwise three buttons are shown.
					if(UserInfo.getInstance().IsPossibleExpandBag(m_eFullInvenType))
					{
						m_cInvenFullPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
							                               , Settings.ExpandBagAlert((eEXPAND_BAG_TICKET)(int)m_eFullInvenType)
							                               , true
							                               , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(329)
							                               , true
							                               , true
							                               , true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(50));

						if(m_eFullInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
						{
							dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBag);
							dppEvent2 = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBagToLastPage);
						}
						else
						{
							dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmor);
							dppEvent2 = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmorTohLastPage);
						}
						m_cInvenFullPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
						                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2)
						                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(64), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(65));
			
						// Buttons in order: cancel, go on anyway through GoIngameTeam, open the
						// bag, and open the bag on its last page.
						m_cInvenFullPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
						                              , Cancel
						                              , GoIngameTeam, dppEvent, dppEvent2);
					}
					else
					{
						m_cInvenFullPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN
						                                                            , Settings.ExpandBagAlert((eEXPAND_BAG_TICKET)(int)m_eFullInvenType)
						                                                            , true
						                                                            , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(329)
						                                                            , true
						                                                            , true
						                                                            , true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(50));

						if(m_eFullInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
						{
							dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBag);
						}
						else
						{
							dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmor);
						}
						m_cInvenFullPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN
						                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3),
						                             MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(64));

						m_cInvenFullPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
						                              Cancel,
						                              GoIngameTeam, dppEvent, null);
					}
					// Adventure notifies the tutorial before stopping; the raid branch below stops
					// without this call.
					TutorialManager.Instance.OnProcess();
					yield break;
				}
				else
				{
					GoIngameTeam(0);
				}
	 		}
		}
		else if( m_eTeamManageType == eTeamManageType.ETMT_RAID )
		{
 			// 인벤토리 공간 남았는지 체크한다.추가되는 아이템은 장비와 소울아머가 있습니다. 둘다 체크..어떤 인벤에 자리가 있는가
			bool bFull = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, UITeamManage.NORMAL_ITEM_NEED_SLOT_COUNT_RAID);   
			// Equipment is checked first; soul armor is checked only when equipment has room, so
			// m_eFullInvenType names the first full inventory.
			if( bFull == true ) 
				m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_EQUIPMENT;
			else
			{
				bFull = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, UITeamManage.SKILL_ARMOR_NEED_SLOT_COUNT_RAID);
				if( bFull == true ) 
					m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR;
			}

			if( bFull )
			{
				BaseDelegate.delegateFunc dppEvent = null, dppEvent2 = null;
				if(UserInfo.getInstance().IsPossibleExpandBag(m_eFullInvenType))
				{
					m_cInvenFullPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
					                             , Settings.ExpandBagAlert((eEXPAND_BAG_TICKET)(int)m_eFullInvenType)
					                             , true
					                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(329)
					                             , true
					                             , true
					                             , true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(50));

					if(m_eFullInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
					{
						dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBag);
						dppEvent2 = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBagToLastPage);
					}
					else
					{
						dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmor);
						dppEvent2 = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmorTohLastPage);
					}

					m_cInvenFullPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
					                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(64), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(65));
		
					// The go-on-anyway button for raid runs GoWeekRaid instead of GoIngameTeam.
					m_cInvenFullPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN
					                              , Cancel
					                              , GoWeekRaid, dppEvent
					                              , dppEvent2);
				}
				else
				{
					m_cInvenFullPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN
					                              , Settings.ExpandBagAlert((eEXPAND_BAG_TICKET)(int)m_eFullInvenType)
					                              , true
					                              , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(329)
					                              , true
					                              , true
					                              , true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(50));

					if(m_eFullInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
					{
						dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenBag);
					}
					else
					{
						dppEvent = new BaseDelegate.delegateFunc(m_cInvenFullPopup.OpenInvenSkillArmor);
					}

					m_cInvenFullPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN
					                             , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3),
					                             MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(64));

					m_cInvenFullPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
					                              Cancel,
					                              GoWeekRaid, dppEvent);
				}
				yield break;
			}
			else
			{
				GoWeekRaid(0);
			}
 		}
		else if(m_eTeamManageType == eTeamManageType.ETMT_ARENA)
		{
			// Arena, ordeal sea, infinity tower and defence skip the inventory check.
			OnArena();
		}
		else if(m_eTeamManageType == eTeamManageType.ETMT_ORDEAL_SEA)
		{
			GoOrdealSeaBattle(0);
		}
		else if(m_eTeamManageType == eTeamManageType.ETMT_INFINITY_TOWER)
		{
			GoInfinityTowerBattle(0);
		}
		else if(m_eTeamManageType == eTeamManageType.ETMT_DEFENCE_MODE)
		{
			GoDefenceModeBattle(0);
		}

		// Reached only when no inventory popup stopped the coroutine.
		bool bComp = ManagerBase<SkillManager>.getInstance().init();
	}

	// 캐시로 습격 입장
	private void OnGoWeekRaidWithCash(params object[] _argList)
	{
		// Uses the raid cash cost that SetTeamManageEnv stored in m_nRquireAP; too little cash
		// opens the ask-to-shop popup instead.
		if(UserInfo.getInstance().m_cAccountInfo.cash < m_nRquireAP)
		{
			UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH);
			return;
		}

		GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.CASH;
		GlobalVariables.g_bCurrentStageIsBoss = true;
		// The same flags are set as in GoWeekRaid's free path, plus the cash admission type and a
		// cash-start analytics event.
		UIDungeon_WorldMap.m_bIsRaid = false;

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.WEEK_RAID);
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_GameStart_UseCash();
	}

	private void OnArena()
	{
		// Repeats SetTeamManageEnv's arena arithmetic: a positive nRemainCount means the free
		// joins are used up and nCash is charged.
		int nRemainCount = 0;
		int nCash = 0;

		if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			nRemainCount = UserInfo.getInstance().ArenaFreeJoinCount - Settings.DEFAULT_FREE_ARENA_JOIN_COUNT + 1;
			nCash = Settings.GetJoinCash(eLIMIT_CASH_COUNT.eFREE_MATCH, UserInfo.getInstance().ArenaFreeJoinCount, Settings.DEFAULT_FREE_ARENA_JOIN_COUNT, 1);
		}
		else
		{
			nRemainCount = UserInfo.getInstance().ArenaRankJoinCount - Settings.DEFAULT_RANK_ARENA_JOIN_COUNT + 1;
			nCash = Settings.GetJoinCash(eLIMIT_CASH_COUNT.eARENA_RANKING, UserInfo.getInstance().ArenaRankJoinCount, Settings.DEFAULT_RANK_ARENA_JOIN_COUNT, 1);
		}

		// The cash path needs a confirm; its OK button runs RequestBattle, and too little cash
		// shows the shop prompt instead.
		if(nRemainCount > 0)
		{
			GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.CASH;

			if(!UserInfo.getInstance().IsEnoughCost(COMMONTYPE.eCOSTTYPE.CASH, nCash))
			{
				UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH);
				return;
			}

			string strMsg = string.Format("{0}\n{1}",
			                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_CONFIRM"),
			                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_NOTICE"));
			UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOTICE"),
			                                                                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_TITLE"),
			                                                                  strMsg, nCash, COMMONTYPE.eCOSTTYPE.CASH, false, true);
			cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_OK"),
			                 MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_CANCEL"),
			                 (BaseDelegate.delegateFunc)null, RequestBattle);
		}
		else
		{
			// A free entry clears the admission type and asks for a match at once.
			GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.UNKNOWN;
			RequestBattle();
		}
	}

	private void RequestBattle(params object[] _arglist)
	{
		// Clears any earlier cancel so a new match can finish. Only arena types do anything here.
		m_bMatchinCancel = false;

		if(m_eTeamManageType == eTeamManageType.ETMT_ARENA)
		{
			if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
			{
				UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOTICE"),
				                                                                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_MATCHING_TITLE"),
				                                                                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_MATCHING_DESC"),
				                                                                  0, COMMONTYPE.eCOSTTYPE.UNKNOWN, true, true);
				cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_MATCHING_CANCEL"), OnMatchingCancel);

				// Started by name because OnMatchingCancel stops it with
				// StopCoroutine("StartFreeBattle"), which in Unity only stops coroutines started
				// by name.
				Coroutine cCoroutine = StartCoroutine("StartFreeBattle");
			}
			else
			{
				// Ranking sends both scores, each 0 when the info is missing, along with the
				// admission type; success goes to OnBattleArena and failure to OnMatchingCancel.
				int nMyScore = 0;
				int nEnemyScore = 0;

				if(UserInfo.getInstance().m_cArenaInfo != null)
					nMyScore = UserInfo.getInstance().m_cArenaInfo.score;

				ArenaMatchingInfo cMatchingInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
				if(cMatchingInfo != null)
					nEnemyScore = cMatchingInfo.nScore;

				SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("SrReqArenaRankBattle", OnBattleArena);
				SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("SrReqArenaRankBattle", OnMatchingCancel);
				SingletonTemplate<NetworkInstance>.Instance.sendPacket("SrReqArenaRankBattle",
				                                                       nMyScore,
				                                                       nEnemyScore,
				                                                       (int)GlobalVariables.g_eAdmissionType);
			}
		}
	}

	IEnumerator StartFreeBattle()
	{
		// Random.Range with float bounds waits between 1 and 3 seconds, so the search popup stays
		// up for a while.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));

		if(!m_bMatchinCancel)
		{
			// The buff flag is 1 during the tutorial or when the arena buff is flagged as needed.
			int nBuffFlag = (TutorialManager.Instance.ON_TUTORIAL || TutorialManager.Instance.m_bNeedArenaBuff) ? 1 : 0;

			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("SrReqArenaFreeMatching", OnBattleArena);
			// On failure RetryFreeMatching starts this coroutine again, so matching repeats until
			// it succeeds or is cancelled.
			SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("SrReqArenaFreeMatching", RetryFreeMatching);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("SrReqArenaFreeMatching",
			                                                       (int)GlobalVariables.g_eAdmissionType,
			                                                       nBuffFlag);
		}
	}

	private void RetryFreeMatching(params object[] _arglist)
	{
		Coroutine cCoroutine = StartCoroutine("StartFreeBattle");
	}

	public void OnMatchingCancel(params object[] _arglist)
	{
		// Closes the search popup, marks the cancel, stops the pending search, then loads the
		// local popup and gives it its sound key before showing the message.
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
		m_bMatchinCancel = true;
		StopCoroutine("StartFreeBattle");

		UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
		UIPopup_Local ui_popup_local = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
		if (ui_popup_local)
		{
			ui_popup_local.m_strSoundKey = "Popup_General_In";
		}

		UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN
		                                                                 , "Matching was cancelled."
		                                                                 , true
		                                                                 , "Please try again."
		                                                                 , true, true, false, GlobalVariables.CANCEL_ENABLE_SOUND);
		if(cPopup != null)
			cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
			                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2),
			                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3));
	}

	private void OnBattleArena(params object[] _arglist)
	{
		// A success that arrives after a cancel is ignored.
		if(m_bMatchinCancel)
			return;

		int nUseCash = 0;
		if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			// Logs the fixed cash amount for a paid join and 0 for a free one. Example: with a
			// limit of 5 and 5 joins, 5 - 5 + 1 = 1 > 0, so NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA is
			// logged.
			nUseCash = UserInfo.getInstance().ArenaFreeJoinCount - Settings.DEFAULT_FREE_ARENA_JOIN_COUNT + 1;
			if(nUseCash > 0)
				nUseCash = Settings.NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA;
			else
				nUseCash = 0;

			ArenaMatchingInfo cMatchingInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
			SendLog.SL_FreeArenaStart(cMatchingInfo.m_cAccount, nUseCash, 0);
		}
		else
		{
			nUseCash = UserInfo.getInstance().ArenaRankJoinCount - Settings.DEFAULT_RANK_ARENA_JOIN_COUNT + 1;
			if(nUseCash > 0)
				nUseCash = Settings.NUM_OF_LIMIT_JOIN_CASH_RANK_ARENA;
			else
				nUseCash = 0;

			ArenaMatchingInfo cMatchingInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
			SendLog.SL_RankArenaStart(cMatchingInfo.m_cAccount, nUseCash, 0);
		}

		// The PVP scene loads after the start log has been sent.
		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.PVP, 2);
	}

	private void GoIngameTeam(params object[] _arglist)
	{
		// Starts an adventure stage. The cost icon's sprite name decides the currency: the cash
		// sprite goes through a confirm to GoSoulStoneIngameTeam, and any other sprite is paid in
		// action points here.
		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null)
			return;

		if(m_sprCostTypeImg.spriteName.Contains("jel_dungeon_bottom_02"))
		{
			GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.CASH;

			if(cUserInfo.m_cAccountInfo.cash < m_nRquireAP)
			{
				UI_Manager.Instance.ClosePopup();
				// The current popup closes first, and the coroutine opens the shop prompt after
				// 0.1 seconds.
				Coroutine cCoroutine = StartCoroutine(NotEnoughCash());
			}
			else
			{
				string strMsg = string.Format("{0}\n{1}",
				                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_CONFIRM"),
				                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_NOTICE"));
				UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOTICE"),
				                                                                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_TITLE"),
				                                                                  strMsg, m_nRquireAP, COMMONTYPE.eCOSTTYPE.CASH, false, true);
				cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_OK"),
				                 MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_CANCEL"),
				                 (BaseDelegate.delegateFunc)null, GoSoulStoneIngameTeam);
			}
			return;
		}

		GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.UNKNOWN;

		// Not enough action points: same close-then-delayed prompt, for ACTION.
		if(cUserInfo.m_cAccountInfo.action < m_nRquireAP)
		{
			UI_Manager.Instance.ClosePopup();
			Coroutine cCoroutine = StartCoroutine(NotEnoughKey());
			return;
		}

		// Needs at least one placed helper or a representative character, or the call stops
		// silently.
		if(BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Count <= 0 && cUserInfo.m_cAccountInfo.representChar <= 0)
			return;

		// Records the action point cost and no cash for the stage that is about to load.
		GlobalVariables.g_nCurrentStageAP = m_nRquireAP;
		GlobalVariables.g_nCurrentStageCash = 0;

		inGameLoadLevel();
	}

	IEnumerator NotEnoughKey()
	{
		yield return new WaitForSeconds(0.1f);

		UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.ACTION);
	}

	IEnumerator NotEnoughCash()
	{
		yield return new WaitForSeconds(0.1f);

		UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH);
	}

	private void GoSoulStoneIngameTeam(params object[] _arglist)
	{
		// The confirmed cash entry. It checks the same team precondition as GoIngameTeam, records
		// the cash cost, and takes the cash from the local account value before loading.
		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null)
			return;

		if(BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Count <= 0 && cUserInfo.m_cAccountInfo.representChar <= 0)
			return;

		GlobalVariables.g_nCurrentStageCash = m_nRquireAP;
		GlobalVariables.g_nCurrentStageAP = 0;

		if(m_sprCostTypeImg.spriteName.Contains("jel_dungeon_bottom_02"))
		{
			GlobalVariables.g_eAdmissionType = COMMONTYPE.eCOSTTYPE.CASH;
			// m_nRquireAP is cleared after the deduction, so a second call does not charge again.
			cUserInfo.m_cAccountInfo.cash -= m_nRquireAP;
			m_nRquireAP = 0;
		}

		inGameLoadLevel();
	}

	private void Cancel(params object[] _arglist)
	{
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}

	private void GoWeekRaid(params object[] _arglist)
	{
		// Once the weekly free joins are used, a cash confirm is shown and OnGoWeekRaidWithCash
		// does the loading.
		if(UserInfo.getInstance().WeekRaidJoinCount >= Settings.DEFAULT_WEEKRAID_JOIN_COUNT)
		{
			string strMsg = string.Format("{0}\n{1}",
			                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_CONFIRM"),
			                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_NOTICE"));
			UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOTICE"),
			                                                                  MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_USE_CASH_TITLE"),
			                                                                  strMsg, m_nRquireAP, COMMONTYPE.eCOSTTYPE.CASH, false, true);
			cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_OK"),
			                 MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_CANCEL"),
			                 (BaseDelegate.delegateFunc)null, OnGoWeekRaidWithCash);
			return;
		}

		// A free raid entry marks the stage as a boss stage and clears
		// UIDungeon_WorldMap.m_bIsRaid before loading WEEK_RAID.
		GlobalVariables.g_bCurrentStageIsBoss = true;
		UIDungeon_WorldMap.m_bIsRaid = false;

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.WEEK_RAID);
	}

	private void GoOrdealSeaBattle(params object[] _arglist)
	{
		// Pops up to two history entries, stopping at an EUI_NONE entry; Stack.Peek throws on an
		// empty stack, so the stack must hold entries here.
		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eFirstType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eSecondType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.ORDEAL_SEA);
	}

	private void GoInfinityTowerBattle(params object[] _arglist)
	{
		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eFirstType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eSecondType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.INFINITY_TOWER);
		// Infinity tower and defence mode also log a combo skill game start; ordeal sea does not.
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_GameStart_ComboSkill();
	}

	private void GoDefenceModeBattle(params object[] _arglist)
	{
		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eFirstType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
		{
			eUI_InstanceType eSecondType = GlobalVariables.g_FullUIOpenList.Pop ();
		}

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.DEFENCE);
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_GameStart_ComboSkill();
	}

	// ticket 사용 확인
	private void OkUseCash(params object[] _argList)
	{
		// Charges 10 cash for each join past the weekly default, counting the current join.
		// Example: with a default of 3 and 5 joins, (5 + 1 - 3) × 10 = 30; below the default the
		// cost is 0.
		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null)
			return;

		int nWeekRaidJoinCount = cUserInfo.WeekRaidJoinCount;
		int nCash = 0;
		int nDefaultCount = Settings.DEFAULT_WEEKRAID_JOIN_COUNT;
		if(nWeekRaidJoinCount - nDefaultCount >= 0)
		{
			nCash = (nWeekRaidJoinCount + 1 - nDefaultCount) * 10;
		}

		if(nCash > cUserInfo.m_cAccountInfo.cash) // 이 돈이 있는 지 확인
		{
			UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH);
			return;
		}

		GlobalVariables.g_bCurrentStageIsBoss = true;

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.WEEK_RAID);	
	}

	private void CancelUseCash(params object[] _argList)
	{
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}

	// =====================================================================
	private void inGameLoadLevel()
	{
		// Pops the two top history entries only when more than two are present, so at least one
		// entry stays on the stack.
		if(GlobalVariables.g_FullUIOpenList.Count > 2)
		{
			if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
			{
				eUI_InstanceType eFirstType = GlobalVariables.g_FullUIOpenList.Pop ();
			}

			if(GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_NONE)
			{
				eUI_InstanceType eSecondType = GlobalVariables.g_FullUIOpenList.Pop ();
			}
		}

		// Each filled slot gets StartGame; null entries are skipped.
		for(int i = 0 ; i < m_cFormationSlotList.Length ; ++i)
		{
			if( m_cFormationSlotList[i] == null) continue;
			m_cFormationSlotList[i].StartGame();

		}

		// Clears the shown characters after the slots have started, just before the scene load.
		SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);

		SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.NORMAL);	
	}

	// 2 - 1. 전체 팀 정보 전송
	private void SendPacketArenaFormation(BaseDelegate.delegateFunc _DelegateFunc, int _nLeaderCharUID = -1, bool _bSlotOut = true)
	{
		// Sends the arena deck: the first four account formation entries plus a leader UID. The
		// success callback is the delegate passed in.
		UserInfo userInfo = UserInfo.getInstance();
		int[] nFormation = new int[4];
		for(int i=0; i<nFormation.Length; i++)
		{
			nFormation[i] = userInfo.m_cAccountInfo.formation[i];
		}

		// A leader of 0 or less falls back to the account's representative character.
		if( _nLeaderCharUID <= 0 )
			_nLeaderCharUID = userInfo.m_cAccountInfo.representChar;

		// With _bSlotOut the pending event slot is sent empty, so m_nEventSlotNum must be 0–3
		// here.
		if( _bSlotOut )
			nFormation[m_nEventSlotNum] = 0;

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("SrSetArenaDeck", _DelegateFunc);

		SingletonTemplate<NetworkInstance>.Instance.sendPacket("SrSetArenaDeck",
			                                                       nFormation[0],
			                                                       nFormation[1],
			                                                       nFormation[2],
			                                                       nFormation[3],
		                                                           _nLeaderCharUID);
	}
	// =====================================================================
	//                    Formation About  -  Member Fuction
	// =====================================================================


	// 편성된 영웅 제외시키기.
	public void OutFormationHero( int _nSlotNum, int _nCharUID )
	{
		// Removes one hero: from the user formation (the arena flag only in arena), then from the
		// shown slot, then from the option list, and rebuilds the screen with RefreshHeroSlot.
		UserInfo userInfo = UserInfo.getInstance ();
		if(userInfo == null)
			return;

		switch(m_eTeamManageType)
		{
		case eTeamManageType.ETMT_INGAME_TEAM:
		case eTeamManageType.ETMT_RAID:
		case eTeamManageType.ETMT_ORDEAL_SEA:
		case eTeamManageType.ETMT_INFINITY_TOWER:
		case eTeamManageType.ETMT_DEFENCE_MODE:
			{
				userInfo.RemoveFormation ( _nCharUID, false );
				
				// 현재 보고 있는 슬롯의 정보만 제거하기
				m_cFormationSlotList[_nSlotNum].Init();
				
				// 팀구성 리스트에서도 제외시키기
				UIFormationHeroOptionSlot cSlot = m_cHeroOptions.GetOptionSlot(_nCharUID);
				if(cSlot == null)
				{
					// With no option slot for the UID, it logs and returns before RefreshHeroSlot
					// and SetTotalBattlePower.
					Debug.LogError("Not Formation");
					return;
				}
				cSlot.Activate(false);
				
				RefreshHeroSlot();
			}
			break;
		case eTeamManageType.ETMT_ARENA:
			{
				userInfo.RemoveFormation(_nCharUID, true);
				m_cFormationSlotList[_nSlotNum].Init();
				UIFormationHeroOptionSlot cSlot = m_cHeroOptions.GetOptionSlot(_nCharUID);
				if(cSlot == null)
				{
					Debug.LogError("Not Formation");
					return;
				}
				cSlot.Activate(false);
				
				RefreshHeroSlot();
			}
			break;
		}

		SetTotalBattlePower();
	}

	// 편성된 모든 캐릭터 제외시키기.
	public void OutFormationAll()
	{
		// Goes through every hero known to HeroManager, not just placed ones, and removes each
		// from the stage formation, its shown slot and its option slot.
		UserInfo userInfo = UserInfo.getInstance ();
		
		Dictionary<int, HeroInfo> allHero = ManagerBase<HeroManager>.getInstance().getItemsAll<int,HeroInfo>();
		
		foreach(KeyValuePair<int, HeroInfo> pair in allHero)
		{
			userInfo.RemoveFormation ( pair.Key, false );
			
			// 현재 보고 있는 슬롯의 정보만 제거하기
			for(int i = 0; i < m_cFormationSlotList.Length; ++i)
			{
				// Clears only the first slot holding that UID.
				if( m_cFormationSlotList[i].m_nHeroUID == pair.Key)
				{
					// 편성 리스트에서 제외시키기
					m_cFormationSlotList[i].Init();
					break;
				}
			}
			
			// 팀구성 리스트에서도 제외시키기
			UIFormationHeroOptionSlot cSlot = m_cHeroOptions.GetOptionSlot(pair.Key);
			// Heroes with no option slot are logged and skipped.
			if(cSlot == null)
			{
				Debug.LogError("Not Formation");
				continue;
			}
			cSlot.Activate(false);
		}
	}

	// 팀구성에서 제외시키고, 슬랏 인포는 초기화 하기
	private void EndOutFormationHero(params object[] _arglist)
	{
		// Removes the helper at the pending event slot, clears that slot, gives the leader layer
		// back to whichever slot holds the representative character, updates the total, then
		// clears the pending slot number.
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().OutPlayOtherHero(m_nEventSlotNum);
		
		// 현재 보고 있는 슬롯의 정보만 제거하기
		m_cFormationSlotList[m_nEventSlotNum].Init();

		foreach(UIFormation_Slot _slot in m_cFormationSlotList)
		{
			if(_slot.CharUID == UserInfo.getInstance().m_cAccountInfo.representChar)
			{
				_slot.SetLeaderLayer();
			}
		}

		SetTotalBattlePower();

		m_nEventSlotNum = -1;
	}

	// 팀구성에서 제외시키고, 슬랏 인포는 초기화 하기
	private void EndOutArenaFormationHero(params object[] _arglist)
	{
		// The arena version clears the slot without touching the other-hero list, then re-marks
		// the leader and updates the total.
		m_cFormationSlotList[m_nEventSlotNum].Init();
		
		foreach(UIFormation_Slot _slot in m_cFormationSlotList)
		{
			if(_slot.CharUID == UserInfo.getInstance().m_cAccountInfo.representChar)
			{
				_slot.SetLeaderLayer();
			}
		}

		SetTotalBattlePower();
				
		m_nEventSlotNum = -1;
	}

	public void SetTotalBattlePower()
	{
		// Ranking mode takes the five-slot deck's total, or 0 if it is not attached; every other
		// mode sums m_nBattlePower over the current slot array. The choice reads only
		// GlobalVariables.g_eArenaMode.
		int nFormationTotalBattlePower = 0;
		if(GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING)
		{
			if(m_cArenaFiveDeck != null)
				nFormationTotalBattlePower = m_cArenaFiveDeck.GetTotalBattlePower();
		}
		else
		{
			foreach(UIFormation_Slot _slot in m_cFormationSlotList)
			{
				nFormationTotalBattlePower += _slot.m_nBattlePower;
			}
		}

		m_clblTotalBattleValue.text = Common.Util.GetCommaString(nFormationTotalBattlePower);
	}

//////////////////////////////////// <--Touch Event Part
	private void OnOtherHeroInfo(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		// Opens the other-hero info view and, if its script is found, closes its sub-windows and
		// flags it as guild user info.
		UIAnotherHeroInfo cAnotherinfo = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo> (eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		if(cAnotherinfo != null)
		{
			cAnotherinfo.CloseAllWindow ();
			cAnotherinfo.IsGuildOtherUserInfo = true;
		}
	}

	private void OnHeroManage(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE);
	}

	private void OnMoveToSkill(GameObject _sender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_SKILL_MANAGE);
	}

	// 편성 선택 슬랏를 활성화, 비활성화 시킨다.
	public void OnTouchHeroOptionSlot(UIFormationHeroOptionSlot _cOptionSlot)
	{
		// Ranking arena formation cannot be changed from the option list.
		if( m_eTeamManageType == eTeamManageType.ETMT_ARENA )
		{
			if( GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING )
			{
				return;
			}
		}

		// 슬롯이 선택됐는가?
		if(_cOptionSlot.IS_SELECTED)
		{
			// Finds the slot that shows this hero, to get its slot number for OutFormationHero.
			int nDeleteFormationNum = -1;

			for(int n = 0; n < m_cFormationSlotList.Length; n++)
			{
				if(m_cFormationSlotList[n].m_nHeroUID == _cOptionSlot.m_nUID)
				{
					nDeleteFormationNum = m_cFormationSlotList[n].m_nSlotNum;
					break;
				}
			}

			if(nDeleteFormationNum < 0 )
			{
				Debug.LogError("Invalid Formation Index : " + nDeleteFormationNum);
				return;
			}
			OutFormationHero(nDeleteFormationNum, _cOptionSlot.m_nUID);
		}
		else // 그렇지 않으면 
		{
			// 더 이상 추가할 수 없는 상태이다.
			UserInfo cUserInfo = UserInfo.getInstance();
			// Arena asks IsFormationAvailable with the arena flag and adds the hero as leader
			// type; other modes use the stage formation.
			bool bFormationAvailable = false;
			bool bLeaderType = false;
			if(m_eTeamManageType == eTeamManageType.ETMT_ARENA)
			{
				bFormationAvailable = cUserInfo.IsFormationAvailable(true);
				bLeaderType = true;
			}
			else
			{
				bFormationAvailable = cUserInfo.IsFormationAvailable(false);
			}

			// A full formation shows the limit message in the local popup and adds nothing.
			if( !bFormationAvailable )
			{
				UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
				UIPopup_Local ui_popup_local = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
				if (ui_popup_local)
				{
					ui_popup_local.m_strSoundKey = "Popup_General_In";
				}

				UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN
				                                                                 , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(192, "캐릭터는 5명까지 편성할 수 있습니다. 잠들어 있는 캐릭터는 선택할 수 없습니다.")
				                                                                 , true
				                                                                 , MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(32), true, true, false, GlobalVariables.CANCEL_ENABLE_SOUND);                
				return;
			}
			
			cUserInfo.AddFormation(_cOptionSlot.m_nUID, bLeaderType);
			_cOptionSlot.Activate(true);

			// The previous voice line is stopped before a new one starts, so only one plays at a
			// time.
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);

			// Only UIDs 1 to 5 have voice lines; any other UID is added silently.
			switch(_cOptionSlot.m_nUID)
			{
			case 1:
				{
					// Random.Range with int bounds excludes the maximum, so this picks one of 113
					// to 117, five clips; each case below also picks one of five.
					string strSound = string.Format("Voice_HL_S1_M{0}", UnityEngine.Random.Range(113, 118).ToString());
					m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strSound, true);
				}
				break;
			case 2:
				{
					string strSound = string.Format("Voice_TK_S1_M{0}", UnityEngine.Random.Range(45, 50).ToString());
					m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strSound, true);
				}
				break;
			case 3:
				{
					string strSound = string.Format("Voice_TR_S1_M{0}", UnityEngine.Random.Range(47, 52).ToString());
					m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strSound, true);
				}
				break;
			case 4:
				{
					string strSound = string.Format("Voice_GW_S1_M{0}", UnityEngine.Random.Range(41, 46).ToString());
					m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strSound, true);
				}
				break;
			case 5:
				{
					string strSound = string.Format("Voice_PT_S1_M{0}", UnityEngine.Random.Range(56, 61).ToString());
					m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strSound, true);
				}
				break;
			}

			// The screen is rebuilt after the add so the new hero appears in a slot.
			RefreshHeroSlot();
		}

		// Checked again after the change: for a hero just added, the facial set of its new slot is
		// applied. The loop uses lFormations' length, so the slot array must be at least that
		// long.
		if(_cOptionSlot.IS_SELECTED)
		{
			for(int idx = 0 ; idx < UserInfo.getInstance().m_cStageFormation.lFormations.Length ; ++idx)
			{
				if(m_cFormationSlotList[idx].CharUID == _cOptionSlot.m_nUID )
				{
					ObjectChangeFacial _faceChange = m_cFormationSlotList[idx].m_gObjCharacter.GetComponent<ObjectChangeFacial>();
					if(_faceChange != null)
					{
						InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_cOptionSlot.m_nUID);
						
						if(cHeroInfo != null)
						{
							_faceChange.SetTeammanageFacial(cHeroInfo.getHeroInfo().getResPath(0), cHeroInfo.getHeroInfo().m_eClassType);
						}
					}
				}
			}
		}
	}

	private void ShowComboSkillList()
	{
		// Loads the combo popup if needed and fills it from the team skill panel's current list.
		if(m_cComboSkillPopup == null)
			AttachComboSkillPopup();

		if(m_cComboSkillPopup != null)
			m_cComboSkillPopup.ShowPopup(m_cTeamSkill.GetSkillList());
	}

	public void ShowTeamSavePopup()
	{
		// Loads the team select popup if needed, then opens it at the team index step.
		if(m_cPopup_TeamSelect == null)
			AttachTeamSelectPopup();
		
		m_cPopup_TeamSelect.OpenPopup();
		m_cPopup_TeamSelect.SetPopupInfo(UIPopup_TeamSelect.eTeamSelectStep.SELECT_TEAM_IDX);
	}

	private void OpenHelperPopup()
	{
		// Data already received from the server is shown again and refreshed; otherwise a member
		// request goes out, and RequestHelperMember shows the popup when it returns.
		if( m_cHelperUI.m_bSetByServer ) // 이미 서버에서 받은 데이터라면
		{
			AudioSource newSource = sAudioManager.getInstance().EffectSoundPlay("Button_General_Refresh", true);

			m_cHelperUI.gameObject.SetActive(true);
			m_cHelperUI.Refresh();
		}
		else
		{
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("SrReqReinforcementMember", RequestHelperMember);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("SrReqReinforcementMember");
		}
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_지원 멤버");
	}

	private void AutoHelperPick()
	{
		// The same request as OpenHelperPopup, but the reply goes to RequestHelperMemberAuto,
		// which fills the data without showing the popup.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("SrReqReinforcementMember", RequestHelperMemberAuto);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("SrReqReinforcementMember");
	}

	private void RequestHelperMember(params object[] _arglist)
	{
		// 1 받기
		CommunityInstance.m_dicGuildMemberList.Clear();

		// The guild list is already cleared, so a null or empty reply leaves it empty and shows
		// nothing.
		if(_arglist == null)
			return;

		if(_arglist.Length <= 0)
			return;

		if(_arglist[0] != null)
		{
			// Reply entries: 0 guild members, 1 support members, 2 item scores. Each is replaced
			// only when present, and "as" yields null for an entry of another type.
			CommunityInstance.m_dicGuildMemberList = _arglist[0] as Dictionary<long, GuildMember>;
		}
		if (_arglist.Length > 1 && _arglist[1] != null)
		{
			CommunityInstance.m_dicSupportMemberList = _arglist[1] as Dictionary<long, Support>;
		}
		if(_arglist.Length > 2 && _arglist[2] != null)
		{
			CommunityInstance.m_dicGuildMemberItemScoreList = _arglist[2] as Dictionary<long, ItemScoreData>;
		}

		// 2 보여주는 방식에서.. 데이터매니저 내용 SetSimpleData
		m_cHelperUI.gameObject.SetActive(true);
		// The popup is activated before its data is set.
		m_cHelperUI.SetDataByGuildMember();

		AudioSource newSource = sAudioManager.getInstance().EffectSoundPlay ("Button_General_Refresh", true);
	}

	private void RequestHelperMemberAuto(params object[] _arglist)
	{
		// Fills the same three lists as RequestHelperMember but leaves the popup hidden.
		CommunityInstance.m_dicGuildMemberList.Clear();

		if(_arglist.Length > 0){
			if(_arglist != null){
				if(_arglist[0] != null){
					CommunityInstance.m_dicGuildMemberList = _arglist[0] as Dictionary<long, GuildMember>;
				}
			}
		}
		if (_arglist.Length > 1 && _arglist[1] != null)
		{
			CommunityInstance.m_dicSupportMemberList = _arglist[1] as Dictionary<long, Support>;
		}
		if(_arglist.Length > 2 && _arglist[2] != null)
		{
			CommunityInstance.m_dicGuildMemberItemScoreList = _arglist[2] as Dictionary<long, ItemScoreData>;
		}

		m_cHelperUI.SetDataByGuildMember();
	}

	private void OnAdvice()
	{
		// Ordeal sea shares the adventure advice; the other types have their own content entries.
		switch(m_eTeamManageType)
		{
		case eTeamManageType.ETMT_ARENA:
			if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
				ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.ARENA_FREE, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			else
				ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.ARENA_RANKING, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		case eTeamManageType.ETMT_RAID:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.DAILY_RAID, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		case eTeamManageType.ETMT_INGAME_TEAM:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.ADVENTURE, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		case eTeamManageType.ETMT_ORDEAL_SEA:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.ADVENTURE, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		case eTeamManageType.ETMT_INFINITY_TOWER:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.INFINITY_TOWER, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		case eTeamManageType.ETMT_DEFENCE_MODE:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.DEFENCE_MODE, AdviceManager.eAdviceSubType.TEAM_MANAGE);
			break;
		}
	}

	private void AttachElementInfoPopup()
	{
		// Builds the element info popup once: loads the align prefab, parents it under the popup
		// root, adds a background layer, points its buttons at this object and shows its close
		// button.
		if (null != m_gObjElementInfoPopup)
		{
			return;
		}

		m_gObjElementInfoPopup = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, BaseInstantiateObject.PATH_UI_POPUP_ALIGN, "Assets", false);
		m_gObjElementInfoPopup.transform.parent = m_gObjElementInfoPopupRoot.transform;

		// A child covering 2880×2048 units gets a collider and a background texture, so the area
		// behind the popup is covered while it is open.
		GameObject gObjBox = new GameObject();
		gObjBox.transform.parent = m_gObjElementInfoPopup.transform;
		gObjBox.transform.localScale = Vector3.one;
		gObjBox.transform.localPosition = Vector3.zero;

		BoxCollider cBox = gObjBox.AddComponent<BoxCollider>();
		if (null != cBox)
		{
			cBox.size = new Vector3(2880, 2048, 1);
		}

		UITexture cTexture = gObjBox.AddComponent<UITexture>();
		if (null != cTexture)
		{
			Util.MakeBGTexture (ref cTexture, -1);
		}

		// Its button messages are sent to this object, so its close button can reach
		// OnClose_ElementInfoPop here.
		UIButtonMessage[] msgs = m_gObjElementInfoPopup.GetComponentsInChildren<UIButtonMessage>(true);
		if (null != msgs)
		{
			for (int i=0; i<msgs.Length; i++)
			{
				msgs[i].target = this.gameObject;
			}
		}

		Transform trBtnClose = m_gObjElementInfoPopup.transform.FindChild(UIPopupAlign.PATH_BUTTON_CLOSE);
		if (null != trBtnClose)
		{
			trBtnClose.gameObject.SetActive(true);
		}
	}

	public void OnClickElementInfoPop()
	{
		AttachElementInfoPopup();
		
		m_gObjElementInfoPopup.SetActive(true);
		
		// If the popup has a tween, it plays from the start on every open.
		UITweener cTween = m_gObjElementInfoPopup.GetComponent<UITweener>();
		if (null != cTween)
		{
			cTween.ResetToBeginning();
			cTween.Play(true);
		}

		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LogScreen_속성 정보");
	}

	private void OnClose_ElementInfoPop()
	{
		// Does nothing if the popup has never been built.
		if (null == m_gObjElementInfoPopup)
		{
			return;
		}

		m_gObjElementInfoPopup.SetActive(false);
	}

	private void OnClickHelperPopup()
	{
		// Builds the helper popup if needed, shows it and replays its tween from the start.
		AttachHelperPopup();

		m_gObjHelperPopup.SetActive(true);
		
		UITweener cTween = m_gObjHelperPopup.GetComponent<UITweener>();
		if (null != cTween)
		{
			cTween.ResetToBeginning();
			cTween.Play(true);
		}
	}

	private void AttachHelperPopup()
	{
		if (null != m_gObjHelperPopup)
		{
			return;
		}
		
		// Built the same way as the element info popup, from the same prefab path and under the
		// same root.
		m_gObjHelperPopup = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, BaseInstantiateObject.PATH_UI_POPUP_ALIGN, "Assets", false);
		m_gObjHelperPopup.transform.parent = m_gObjElementInfoPopupRoot.transform;
		
		GameObject gObjBox = new GameObject();
		gObjBox.transform.parent = m_gObjHelperPopup.transform;
		gObjBox.transform.localScale = Vector3.one;
		gObjBox.transform.localPosition = Vector3.zero;
		
		BoxCollider cBox = gObjBox.AddComponent<BoxCollider>();
		if (null != cBox)
		{
			cBox.size = new Vector3(2880, 2048, 1);
		}
		
		UITexture cTexture = gObjBox.AddComponent<UITexture>();
		if (null != cTexture)
		{
			Util.MakeBGTexture (ref cTexture, -1);
		}
		
		UIButtonMessage[] msgs = m_gObjHelperPopup.GetComponentsInChildren<UIButtonMessage>(true);
		if (null != msgs)
		{
			for (int i=0; i<msgs.Length; i++)
			{
				msgs[i].target = this.gameObject;
			}
		}
		
		Transform trBtnClose = m_gObjHelperPopup.transform.FindChild(UIPopupAlign.PATH_BUTTON_CLOSE);
		if (null != trBtnClose)
		{
			trBtnClose.gameObject.SetActive(true);
		}

	}

	public void SetHelperMember(HelperMemberUIInfo cHelperInfo)
	{
		// Null clears the helper: the slot is hidden and the add-helper button shown again;
		// otherwise the slot shows the member and the button is hidden.
		if(cHelperInfo == null)
		{
			m_cHelperOptionSlot.gameObject.SetActive(false);
			m_sprHelperButton.gameObject.SetActive(true);
			return;
		}

		m_cHelperOptionSlot.gameObject.SetActive(true);
		m_cHelperOptionSlot.SetSimpleData(cHelperInfo);
		m_sprHelperButton.gameObject.SetActive(false);
	}

	public bool CloseHelperPopup()
	{
		// Returns true only when it actually hid an open helper popup; otherwise it leaves
		// everything as it is and returns false.
		if(m_cHelperUI != null)
		{
			if(m_cHelperUI.gameObject.activeSelf)
			{
				m_cHelperUI.gameObject.SetActive(false);
				return true;
			}
		}

		return false;
	}

	public override void OnDestroy()
	{
		// Checks that the audio manager still exists before stopping the voice line.
		if (null != sAudioManager.getInstance())
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
		}

		// Releases the serialized references before the base teardown; the dictionaries and the
		// linked UI list are cleared and set to null.
		Util.Del(ref m_cFormationSlotList);
		Util.Del(ref m_gObjBtnBattle);
		Util.Del(ref m_gObjCostInfo);
		Util.Del(ref m_sprCostTypeImg);
		Util.Del(ref m_clblCostValue);
		Util.Del(ref m_clblTotalBattleValue);
		Util.Del(ref m_cHeroOptions);
		Util.Del(ref m_cTeamSkill);
		Util.Del(ref m_gObjArenaTop);
		Util.Del(ref m_cComboSkillPopup);
		m_dicOtherCharShapeList.Clear();
		m_dicOtherCharShapeList = null;
		m_listLinkedUI.Clear();
		m_listLinkedUI = null;
		
		base.OnDestroy();
	}

	public enum eTeamManageType
	{
		/// <summary>
		/// Values match the int casts other code may use; ETMT_NONE is the state before
		/// RefreshHeroSlot first runs.
		/// </summary>
		ETMT_NONE = -1,
		ETMT_INGAME_TEAM = 0,
		/// <summary>
		/// An alias with the same value as ETMT_INGAME_TEAM, so switches that test ETMT_INGAME_TEAM
		/// also match it.
		/// </summary>
		ETMT_TEAM_MANAGE = ETMT_INGAME_TEAM,
		ETMT_RAID = 1,
		ETMT_ARENA = 2,
		ETMT_ORDEAL_SEA = 3,
		ETMT_INFINITY_TOWER = 4,
		ETMT_DEFENCE_MODE = 5,
	};

}
