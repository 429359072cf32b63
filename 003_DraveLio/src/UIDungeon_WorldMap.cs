/*
 * Drives the adventure-stage world map screen, keeping the chapter, world-map type and
 * stage-difficulty state in shared globals. Awake loads the UIWorldMap scene object and links it
 * back to this class. Open resets daily stage try counts when the server day changes, then picks
 * the chapter and world-map type. It then registers Load_1 to Load_4 with InOrderDelegateManager,
 * and each step advances the chain with CallNext only if the screen is still current and active.
 * Popups such as stage detail, rolling paper, first-clear reward, star achievement and element
 * info are loaded from the UI asset bundle on first request and cached in fields for later calls.
 * Chapters are grouped in blocks of six, and the static m_nChapterDividedValue selects which block
 * the local chapter indexes refer to.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class UIDungeon_WorldMap : UIBaseInstance {

	/// <summary>
	/// Last chapter passed to SetOpenChapterArrow; OnChapterBtn compares against it to ignore a tap
	/// on the chapter already shown while the camera's zoom flag is set.
	/// </summary>
	public int m_nChapter = 0;
	
	/// <summary>
	/// Loaded in Awake without a parent when nothing was assigned, so it lives outside this UI
	/// hierarchy and is shown and hidden by Open and Close.
	/// </summary>
	[HideInInspector] public UIWorldMap m_cWorldmap = null;
	public UISelectWorldLevel m_cLevelSelect = null;
	
	public GameObject m_gObjAnchor_BottomLeft = null;
	public GameObject m_gObjCenterParent = null;
	
	/// <summary>
	/// Checked in Load_4 only when the previous UI was hero management; it is cleared after the
	/// world map characters are refreshed.
	/// </summary>
	[HideInInspector] public bool m_bNeedUpdateCharater = false;

	/// <summary>
	/// 월드맵 타입 
	/// </summary>

	[HideInInspector] 
	public eDungeonWorldMapType m_eWorldMapType = eDungeonWorldMapType.EDWMT_NONE;
	
	/// <summary>
	/// 월드맵 진화 팝업에서 사용
	/// </summary>
	[HideInInspector] public UIStageDetailInfo m_cStageDetailInfo = null;
	
	/// <summary>
	/// 롤링페이퍼
	/// </summary>
	private UIWorldMap_RollingPaper m_cUIRollingPaper = null;

	/// <summary>
	/// Static so it outlives this screen: OnRaidBtn sets it, and CloseWorldMap then closes the raid
	/// popup instead of returning to the previous UI, clearing it again.
	/// </summary>
	public static bool m_bIsRaid = false;
	
	public enum eDungeonWorldMapType
	{
		EDWMT_NONE = -1,
		EDWMT_STAGE_ADVENTURE = 0,
	}
	
	/// <summary>
	/// 스타 획득 업적 버튼
	/// </summary>
	public UIStarGainAchievementBtn m_cStarGainAchieveBtn = null;

	public GameObject m_objPopupRoot = null;

	[HideInInspector] public UIPopup_StarGainAchievement m_cStarGainAchievemetPopup = null;

	/// <summary>
	/// 좌 우 월드맵 방향 표시 화살표
	/// </summary>
	public GameObject m_gObjLeftArrow = null;
	public GameObject m_gObjRightArrow = null;

	public GameObject m_gObjShipBtn = null;

	/// <summary>
	/// Static and shared; the default value means Open has not stored a date yet, otherwise it
	/// holds the server time from the last day change.
	/// </summary>
	static System.DateTime m_dtTodayDate;

	[HideInInspector] public GameObject m_gObjElementInfoPopup = null;
	public Transform m_gObjElementInfoPopupRoot = null;
	public GameObject m_gObjElementInfoBtn = null;

	public enum eScreenDepth_WorldMap
	{
		ESDW_NONE = -1,
	}
	
	[HideInInspector] public eScreenDepth_WorldMap m_eScreenDepth = eScreenDepth_WorldMap.ESDW_NONE;
	
	/// <summary>
	/// Static block index of six chapters; Awake resets it to 0 and ChangeWorldMap recomputes it,
	/// and GetRealChapter depends on it.
	/// </summary>
	public static int m_nChapterDividedValue = 0;
	
	/// <summary>
	/// A value of -1 means no override; OnGotoCustomMove sets it, Open prefers it over
	/// g_nCurrentChapter when it is 0 or more, and Close resets it.
	/// </summary>
	private int m_nCustomChapter = -1;
	
	/// <summary>
	/// Converts a zero-based index within the current block to an absolute chapter, e.g. index 2
	/// with block 1 gives 2 + 1 + 6 = 9.
	/// </summary>
	public int GetRealChapter(int _nChapterIdx)
	{
		return _nChapterIdx + 1 + 6 * m_nChapterDividedValue;
	}
	
	/// <summary>
	/// Inverse of GetRealChapter for the block index: chapter 9 gives (9 - 1) % 6 = 2, and chapter
	/// 0 or below clamps to index 0.
	/// </summary>
	public int GetChapterIdx(int _nChapter)
	{
		return Mathf.Max(0, _nChapter - 1) % 6;
	}
	
	/// <summary>
	/// Offsets the local index by six per world-map enum step above 1, e.g. index 2 with an enum
	/// value of 2 gives 2 + 6 = 8.
	/// </summary>
	public int GetChapterResourceIdx(int _nChapterIdx)
	{
		return _nChapterIdx + 6 * ((int)GlobalVariables.g_eCurrentWorldMap - 1);
	}
	
	/// <summary>
	/// Loads the stage detail UI under the center parent on the first call only; the name is
	/// stripped of "(Clone)" on every call.
	/// </summary>
	public UIStageDetailInfo StageDetailInfo()
	{
		if(m_cStageDetailInfo == null)
		{
			GameObject g = Util.LoadGameObjectWithScript<UIStageDetailInfo>(
				AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cStageDetailInfo, 
				m_gObjCenterParent, "UI_StageDetail", eUI_InstanceType.EUI_NONE.ToString(), true);
		}
		
		m_cStageDetailInfo.gameObject.name = m_cStageDetailInfo.gameObject.name.Replace("(Clone)", string.Empty);
		
		return m_cStageDetailInfo;
	}
	
	/// <summary>
	/// The rolling paper is created hidden; the back-reference to this screen is assigned again on
	/// every call, so callers always get a linked instance.
	/// </summary>
	public UIWorldMap_RollingPaper WorldMap_RollingPaper()
	{
		if(m_cUIRollingPaper == null)
		{
			GameObject g = Util.LoadGameObjectWithScript<UIWorldMap_RollingPaper>(
				AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cUIRollingPaper, 
				m_gObjCenterParent, "UI_Worldmap_RollingPaper", 
				eUI_InstanceType.EUI_NONE.ToString(), false);
			
			m_cUIRollingPaper.gameObject.SetActive(false);
		}
		
		m_cUIRollingPaper.gameObject.name = m_cUIRollingPaper.gameObject.name.Replace("(Clone)", string.Empty);
		m_cUIRollingPaper.m_cUIDungeonWorldmap = this;
		
		return m_cUIRollingPaper;
	}
	
	/// <summary>
	/// Cached first-clear reward popup, created on demand by FirstClearPopup and parented to this
	/// object.
	/// </summary>
	UIFirstClearRewardInfoPopup m_cFirstClearPopup = null;
	
	public UIFirstClearRewardInfoPopup FirstClearPopup()
	{
		if( m_cFirstClearPopup == null)
		{
			GameObject g = Util.LoadGameObjectWithScript<UIFirstClearRewardInfoPopup>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
			                                                                          out m_cFirstClearPopup, base.gameObject, "UI_FirstClearRewardInfoPopup", eUI_InstanceType.EUI_NONE.ToString(), true);
		}
		
		return m_cFirstClearPopup;
	}
	
	/// <summary>
	/// 기본 함수들
	/// </summary>
	public override void Awake () 
	{
		// Reset before base.Awake so a freshly created screen starts at the first block of
		// chapters.
		m_nChapterDividedValue = 0;
		m_eUI_InstanceType = eUI_InstanceType.EUI_ADVENTURE_STAGE;
		
		base.Awake();

		if(m_cWorldmap == null) {
			GameObject delUIDataRoot = Util.LoadGameObjectWithScript<UIWorldMap>(
				AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
				out m_cWorldmap,
				null,
				"UI_Worldmap",
				eUI_InstanceType.EUI_NONE.ToString(),
				true
				);
			// Moves the separately loaded map away from the origin.
			m_cWorldmap.transform.position = new Vector3(-20, 0, 0);
		}
		
		// Runs even when the map was assigned beforehand, so the map always refers back to this
		// instance.
		m_cWorldmap.SetParentClass( this );

		// The level selector starts hidden; ChangeWorldMap updates its buttons later.
		m_cLevelSelect.gameObject.SetActive(false);

		m_eWorldMapType = eDungeonWorldMapType.EDWMT_STAGE_ADVENTURE;
	}

	public override void Start () 
	{
		base.Start();
	}
	
	public override void Open()
	{
		// Ignores the call unless the UI manager already treats the adventure stage as current, so
		// Init, the map and the load chain are not started for another screen.
		if(UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ADVENTURE_STAGE)	return;
		
		base.Open();

		// First open only records the date; later opens reset every tried stage's joinCount when
		// the server's day of month differs.
		if(m_dtTodayDate == default(System.DateTime))
		{
			m_dtTodayDate = DontDestroyInstance.Instance.ServerTime;
		}
		else if(m_dtTodayDate.Day != DontDestroyInstance.Instance.ServerTime.Day)
		{
			m_dtTodayDate = DontDestroyInstance.Instance.ServerTime;
			
			for(int i=0; i<UserInfo.getInstance().m_TryStageList.Count; ++i)
			{
				UserInfo.getInstance().m_TryStageList[i].joinCount = 0;
			}
		}

		Init();
		
		m_cWorldmap.gameObject.SetActive(true);
		m_cWorldmap.m_camMain.Open();

		m_gObjShipBtn.SetActive(false);
		
		// Keeps the chapter within 1 and OPEN_LIMIT_CHAPTER, e.g. 0 becomes 1, before the
		// world-map type is derived from it.
		GlobalVariables.g_nCurrentChapter = Mathf.Clamp(GlobalVariables.g_nCurrentChapter, 1, GlobalVariables.OPEN_LIMIT_CHAPTER);
		int nNowChapter = GlobalVariables.g_nCurrentChapter;

		if (0 <= m_nCustomChapter)
		{
			nNowChapter = m_nCustomChapter;
		}

		// The world-map type must be set before SetChapterTotalInfo and before
		// GetChapterResourceIdx is used, since both read the current world map.
		GlobalVariables.g_eCurrentWorldMap = ManagerBase<StageManager>.getInstance().GetWorldMapType(nNowChapter);
			
		m_cWorldmap.SetChapterTotalInfo(nNowChapter);

		// Registers the four load steps in order; the CallNext below starts Load_1 with the
		// chapter as its only argument.
		SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.WORLDMAP_OPEN, 
		                                                         new InOrderDelegateBase.delegateFunc(Load_1),
		                                                         new InOrderDelegateBase.delegateFunc(Load_2),
		                                                         new InOrderDelegateBase.delegateFunc(Load_3),
		                                                         new InOrderDelegateBase.delegateFunc(Load_4));        
			
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.WORLDMAP_OPEN, nNowChapter);
		
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Exploration_stage_view");
	}
	
	/// <summary>
	/// Each load step returns early on null arguments, a different current UI, or an inactive
	/// object; returning skips CallNext, so the remaining steps never run.
	/// </summary>
	void Load_1(params object[] _arglist)
	{	
		if(_arglist == null)	return;
		
		if(UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ADVENTURE_STAGE)	return;
		
		if(!this.gameObject.activeSelf)	return;
		
		int nNowChapter = (int)_arglist[0];
		
		// Shows the map's roads before the chain moves on.
		m_cWorldmap.ShowRoads(true);
		
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.WORLDMAP_OPEN, nNowChapter);		
	}
	
	/// <summary>
	/// Only passes the chapter through to Load_3 after the same guards.
	/// </summary>
	void Load_2(params object[] _arglist)
	{
		if(_arglist == null)	return;
		
		if(UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ADVENTURE_STAGE)	return;
		
		if(!this.gameObject.activeSelf)	return;
		
		int nNowChapter = (int)_arglist[0];
		
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.WORLDMAP_OPEN, nNowChapter);
	}
	
	void Load_3(params object[] _arglist)
	{	
		if(_arglist == null)	return;
		
		if(!this.gameObject.activeSelf)	return;
		
		if(UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ADVENTURE_STAGE)	return;
		
		int nNowChapter = (int)_arglist[0];

		// Updates the top bar title, mark and element for the chapter.
		SetChapterText(nNowChapter);
		
		m_gObjAnchor_BottomLeft.SetActive(true);

		// 일반 모드 진행가능일때
		if(GlobalVariables.g_bContinueNormalModePlay)
		{
			OnGotoCustomMove(GlobalVariables.g_nCurrentChapter, GlobalVariables.g_nCurrentStageUID, (int)GlobalVariables.g_eCurrentStageDifficult);
			GlobalVariables.g_bContinueNormalModePlay = false;
		}

		// Passes an empty, non-null array; Load_4 reads no arguments and has no null check.
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.WORLDMAP_OPEN, new object[0]);
	}
	
	void Load_4(params object[] _arglist)
	{
		if(UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ADVENTURE_STAGE)	return;
		
		if(!this.gameObject.activeSelf)	return;

		// 일반 모드 진행가능일때
		if(GlobalVariables.g_bContinueNormalModePlay)
		{
			OnGotoCustomMove(GlobalVariables.g_nCurrentChapter, GlobalVariables.g_nCurrentStageUID, (int)GlobalVariables.g_eCurrentStageDifficult);
			GlobalVariables.g_bContinueNormalModePlay = false;
		}

		// In both auto-open branches the chain is not advanced and loading is not ended here; the
		// coroutines open another view instead. Only slot 3 is cleared at this point.
		if(InGameLoader.AUTO_OPEN_UI[3])
		{
			Coroutine c = StartCoroutine(AutoOpenEquipmentCraft());

			InGameLoader.AUTO_OPEN_UI[3] = false;
		}
		else if(InGameLoader.AUTO_OPEN_UI[2] || InGameLoader.AUTO_OPEN_UI[4])
		{
			Coroutine c = StartCoroutine(AutoOpenHeroManage());
		}
		else
		{
			// Refreshes map characters only after returning from hero management with the refresh
			// flag set.
			if(UI_Manager.Instance.GetPrevUI_Type() == eUI_InstanceType.EUI_HERO_MANAGE
			   && m_bNeedUpdateCharater)
			{
				m_cWorldmap.UpdateCharacter();
				m_bNeedUpdateCharater = false;
			}
			
			// The final plain step marks the scene task done after a 1.2 second delay, advances
			// the chain and ends the loading screen.
			Coroutine c = StartCoroutine( SceneManager.Instance.LastTaskCompleted(1.2f));
			
			SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.WORLDMAP_OPEN, new object[0]);
			SingletonTemplate<LoadingInstance>.Instance.EndLoading(true);
		}
	}
	
	/// <summary>
	/// Waits one frame, plus a second frame if SceneManager still reports pending tasks, then opens
	/// the produce view on soul crafting. Setting g_bContinueNormalModePlay makes the next world
	/// map open return to the stage detail.
	/// </summary>
	IEnumerator AutoOpenEquipmentCraft()
	{
		yield return 0;

		if(SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() != 0)
		{
			yield return 0;
		}
		
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE, false);
		
		UIProduceRoot cRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
		
		if(cRoot != null)
		{
			cRoot.SetProduceType(UIProduce.eProduceType.SOUL_CRAFT, UIProduce.eMainTitleItemType.NONE);
		}
		
		GlobalVariables.g_bContinueNormalModePlay = true;
		
		TutorialManager.Instance.EnableEventBlock(false);
		sAudioManager.getInstance().BGMPlay("ShadowAmbitions", true, true);
		UI_Manager.Instance.m_bContentsAutoOpen = true;
	}
	
	/// <summary>
	/// Same wait and follow-up as AutoOpenEquipmentCraft, but opens the inventory from the bottom
	/// menu.
	/// </summary>
	IEnumerator AutoOpenHeroManage()
	{
		yield return 0;

		if(SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() != 0)
		{
			yield return 0;
		}		

		UI_Manager.Instance.cTopBar.m_cUIBottomMenu.OpenInventory();
		
		GlobalVariables.g_bContinueNormalModePlay = true;
		
		TutorialManager.Instance.EnableEventBlock(false);
		sAudioManager.getInstance().BGMPlay("ShadowAmbitions", true, true);
		UI_Manager.Instance.m_bContentsAutoOpen = true;
	}
	
	public override void Close()
	{	
		// Clears the chapter override so the next Open uses g_nCurrentChapter again.
		m_nCustomChapter = -1;
		
		m_cWorldmap.Close();
		m_cWorldmap.gameObject.SetActive(false);
		
		if(m_cUIRollingPaper != null)
			m_cUIRollingPaper.CloseImmediately();

		if(m_cStarGainAchieveBtn != null)
		{
			m_cStarGainAchieveBtn.gameObject.SetActive(false);
		}
		
		base.Close();
	}
	
	private void BuffPopupClose(params object[] _arglist)
	{
		UI_Manager.Instance.ClosePopup();
	}
	
	/// <summary>
	/// Resets disposable hero buffs, then leaves the world map through CloseWorldMap.
	/// </summary>
	private void BuffCancel(params object[] _arglist)
	{
		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().ResetDisposableBuff(true);
		this.CloseWorldMap();
	}
	
	/// <summary>
	/// Back handling: an open element info popup is closed first and consumes the back action;
	/// otherwise the world map is left.
	/// </summary>
	public override void OpenPreUI()
	{		
		if(m_gObjElementInfoPopup != null)
		{
			if(m_gObjElementInfoPopup.activeSelf)
			{
				m_gObjElementInfoPopup.SetActive(false);
				
				return;
			}
		}

		CloseWorldMap();
	}
	
	private void CloseWorldMap()
	{
		if(m_bIsRaid)
		{
			UI_Manager.Instance.ClosePopupUI(eUI_InstanceType.EUI_RAID, false);
			m_bIsRaid = false;
		}
		else
		{
			UI_Manager.Instance.SerPrev();
		}
		
	}
	
	public void Init()
	{		
	}
	
	/// <summary>
	/// Activates the screen if needed, records the chapter as the override and opens its stage
	/// detail. The stage table lookup uses type 1; if no stage is found, the detail stays open but
	/// the chapter and boss globals are left unchanged.
	/// </summary>
	public void OnGotoCustomMove(int _nChapter, int _nStageUID, int _nChapterLevel = 1)
	{
		if(!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		
		m_nCustomChapter = _nChapter;
		
		StageDetailInfo().Open( _nChapter, _nStageUID, _nChapterLevel );
		
		StageInfo cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>(1, _nStageUID, string.Empty);
		
		if(cStageInfo == null)	return;
		
		GlobalVariables.g_nCurrentChapter = _nChapter;
		GlobalVariables.g_bCurrentStageIsBoss = (cStageInfo.m_nBossUID > 0);
	}
		
	void OnGoMain(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
	}

	void OnGoStageSlide(GameObject _gObjsender)
	{
		// The direction depends only on whether the sender's name contains "Left"; any other name
		// slides right.
		bool bLeft = _gObjsender.name.Contains("Left");

		if(m_cWorldmap != null)
		{
			m_cWorldmap.OnGoStageSlide( bLeft ? eChapterSwipe.Left : eChapterSwipe.Right );
		}
	}

	public void SetChapterText(int _nChapter)
	{
		// Looks up the chapter in table type 3; if nothing is found, the top bar keeps its
		// previous title.
		ChapterInfo cInfo = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>(3, _nChapter, string.Empty);
		
		if(cInfo != null)
		{
			UI_Manager.Instance.cTopBar.SetUI_TitleName(cInfo.m_strName);
			UI_Manager.Instance.cTopBar.SetTitleMark( string.Format("Chapter_{0}", cInfo.m_nUID.ToString() ) );
			UI_Manager.Instance.cTopBar.SetCurrentElement( UI_Manager.Instance.GetAttributeImageName( cInfo.m_eELEMENTTYPE ) );
		}
	}

	/// <summary>
	/// Despite its name, this only records the chapter both globally and locally.
	/// </summary>
	public void SetOpenChapterArrow(int _nNowChapter)
	{
		GlobalVariables.g_nCurrentChapter = _nNowChapter;
		m_nChapter = _nNowChapter;
	}
		
	void OnZoom(GameObject _gObjsender)
	{
		if(m_cWorldmap != null)
		{
			m_cWorldmap.Zoom();
			SetShowState();
		}
	}

	void SetShowState()
	{
		m_cWorldmap.SetShow(m_cWorldmap.m_camMain.m_bZoomInitializePlay);
	}
	
	public void UpdateChapterStarCount(int _nChapter)
	{
		// Converts the local index to an absolute chapter before passing it on with the
		// achievement manager's gained star count.
		m_cStarGainAchieveBtn.SetBtn(GetRealChapter(_nChapter), ManagerBase<AchievementManager>.getInstance().nGainStarCount); 
	}
	
	void OnLevel(GameObject _gObjsender)
	{
		
	}
	
	void GoBack(params object[] _arglist)
	{
		OpenPreUI();
	}
	
	public void OnChapterBtn(GameObject _gObjsender)
	{
		// Keeps only the digits of the button name, e.g. "Chapter_12" gives 12; a name with no
		// digits makes int.Parse throw.
		int nBtnChapter = int.Parse(Util.getRegexReplace("[^0-9]", _gObjsender.name, string.Empty));
		
		// Values below 1000 are chapters checked against the build limit and the user's opened
		// chapter; values of 1000 or more encode a world-map type as value minus 1000.
		if(nBtnChapter < 1000)
		{
			if(nBtnChapter > GlobalVariables.OPEN_LIMIT_CHAPTER)
			{
				UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
				                                        "PopUp_NotPlayableCBT_Extra"
				                                        , true, string.Empty);	
				return;
			}
			
			if(nBtnChapter > UserInfo.getInstance().m_nOpenChapterID)
			{
				UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
				                                        "Popup_Chapter_Info_NoOpenChapter_2"
				                                        , true, string.Empty);
				return;
			}
		
			// While the zoom flag is set, a tap on the chapter already shown is ignored.
			if(m_cWorldmap.m_camMain.m_bZoomInitializePlay)
			{
				if(nBtnChapter == m_nChapter)	return;
			}
		}
		else
		{
			// While the zoom flag is clear, a tap on the world map already current is ignored.
			if(!m_cWorldmap.m_camMain.m_bZoomInitializePlay)
			{
				ChapterInfo.eWorldMapType eType = (ChapterInfo.eWorldMapType)(nBtnChapter - 1000);
				
				if(eType == GlobalVariables.g_eCurrentWorldMap)	return;
			}
			
		}
		
		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("SFX_Pop_up", true);

		// Closing the rolling paper with the chosen value and true performs the actual move to it.
		WorldMap_RollingPaper().Close(nBtnChapter, true);
	}
	
	void OnAreaViewHelp(GameObject _gObjsender)
	{
		UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
		                                        "Popup_HowtoView_AreaView"
		                                        , true, string.Empty);							
	}
	
	void OnMercenaryRank(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MERCENARY_RANKING, false);
	}
	
	void OnInventory(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE, false);
	}
	
	void OnRaidBtn(GameObject _gObjsender)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_RAID, false);
		m_bIsRaid = true;
	}
	
	/// <summary>
	/// 스타 획득 업적 팝업 보여준다
	/// </summary>
	public void ShowStarGainAchievementPopup(int _nChapter)
	{
		// The popup is loaded once under the popup root, placed at the origin and moved to the UI
		// layer recursively; if the component is missing, only the analytics screen is logged.
		if(m_cStarGainAchievemetPopup == null)
		{
			GameObject popup = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_objPopupRoot, "UI_StarGainAchievement_Popup", eUI_InstanceType.EUI_NONE.ToString(), true);
			
			popup.transform.position = Vector3.zero;
			Util.setLayerRecursively(popup, LayerMask.NameToLayer("UI"), true);

			m_cStarGainAchievemetPopup = popup.GetComponent<UIPopup_StarGainAchievement>();
		}
		
		if(m_cStarGainAchievemetPopup != null)
		{
			m_cStarGainAchievemetPopup.ShowUI(_nChapter);	
		}
		
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Exploration_Stage_StarAchievement_view");
	}

	public void CloseRollingPaper(int _nChapter)
	{
		if(m_cUIRollingPaper != null)
		{
			if(m_cUIRollingPaper.gameObject.activeSelf)
			{
				WorldMap_RollingPaper().Close(_nChapter, false);
	   		}
	   }
	}
	
	/// <summary>
	/// Toggles between the two world maps; any other type is left as it is.
	/// </summary>
	public void ChangeWorldMap()
	{
		m_cWorldmap.SetFadeInOut(true);
			
		switch(GlobalVariables.g_eCurrentWorldMap)
		{
		case ChapterInfo.eWorldMapType.RAGNAHEIM:
			GlobalVariables.g_eCurrentWorldMap = ChapterInfo.eWorldMapType.ETERNUM;
			break;
		case ChapterInfo.eWorldMapType.ETERNUM:
			GlobalVariables.g_eCurrentWorldMap = ChapterInfo.eWorldMapType.RAGNAHEIM;
			break;
		}
					
		// Uses the user's opened chapter when it lies on this map, otherwise twelve times the enum
		// value. For opened chapter 14, the block is 13 / 6 = 2, giving difficulty 2 % 2 + 1 = 1;
		// for enum value 1, chapter 12 gives block 11 / 6 = 1 and difficulty 2.
		int nChapter = 0;
		
		if(UserInfo.getInstance().m_eOpenWorldMapType == GlobalVariables.g_eCurrentWorldMap)
		{
			nChapter = UserInfo.getInstance().m_nOpenChapterID;
		}
		else
		{
			nChapter = (int)GlobalVariables.g_eCurrentWorldMap * 6 * 2;
		}
		
		m_nChapterDividedValue = Mathf.Max(0, nChapter - 1) / 6;
		
		GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)((m_nChapterDividedValue) % 2 + 1);
		
		// The level selector is updated to show the difficulty derived from the block.
		m_cLevelSelect.SetLevelSelectBtn(GlobalVariables.g_eCurrentStageDifficult);
	}
	
	/// <summary>
	/// 월드맵 선택
	/// </summary>
	/// <param name="_gObjsender">_gObjsender.</param>
	public void OnChangeWorldMap(GameObject _gObjsender)
	{
		// The order is needed: the block and type change first, then the rolling paper closes on
		// the current chapter, then the map redraws.
		ChangeWorldMap();
		CloseRollingPaper( GlobalVariables.g_nCurrentChapter );
		
		// 맵 갱신
		m_cWorldmap.SetWorldMap();
	}

	/// <summary>
	/// Elemnt info open
	/// </summary>
	private void OnClickElementInfoPop()
	{
		// Creates the popup on the first call, then restarts its tween from the beginning each
		// time it is shown.
		AttachElementInfoPopup();

		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("SFX_LevelUp_1", true);
		
		m_gObjElementInfoPopup.SetActive(true);
		UITweener cTween = m_gObjElementInfoPopup.GetComponent<UITweener>();
		
		if(cTween != null)
		{
			cTween.ResetToBeginning();
			cTween.Play(true);
		}
		
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Exploration_Stage_ElementInfo");
	}

	private void AttachElementInfoPopup()
	{
		// The popup is built once; later calls reuse it.
		if(m_gObjElementInfoPopup != null) return;
		
		m_gObjElementInfoPopup = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS
		                                             , base.gameObject, "UI_Popup_ElementInfo"
		                                             , eUI_InstanceType.EUI_NONE.ToString(), false);
		
		// Instantiated under this object, then reparented to the element info root.
		m_gObjElementInfoPopup.transform.parent = m_gObjElementInfoPopupRoot.transform;
		
		// Adds a child with a large box collider and a background texture behind the popup, so
		// taps outside its buttons hit this layer.
		GameObject cColliderObj = new GameObject();
		cColliderObj.transform.parent = m_gObjElementInfoPopup.transform;
		cColliderObj.transform.localScale = Vector3.one;
		cColliderObj.transform.localPosition = Vector3.zero;
		
		BoxCollider cCollider = cColliderObj.AddComponent<BoxCollider>();
		if ( cCollider != null )
			cCollider.size = new Vector3( 2880, 2048, 1 );
		
		UITexture cTexture = cColliderObj.AddComponent<UITexture>();
		if( cTexture != null )
			Util.MakeBGTexture(ref cTexture, -1);
		
		// Retargets every button message, including those on inactive children, to this object so
		// handlers such as OnClose_ElementInfoPop receive them.
		UIButtonMessage[] cButtonArray = m_gObjElementInfoPopup.GetComponentsInChildren<UIButtonMessage>(true);
		
		if(cButtonArray != null)
		{
			for(int i=0; i<cButtonArray.Length; i++)
			{
				cButtonArray[i].target = this.gameObject;
			}
		}
		
		Transform cEffect = m_gObjElementInfoPopup.transform.FindChild("Ani");
		if(cEffect != null)
		{
			cEffect.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Close element info
	/// </summary>
	private void OnClose_ElementInfoPop()
	{
		// Safe to call before the popup exists; it only hides the popup and never destroys it.
		if(m_gObjElementInfoPopup == null)
			return;
		
		m_gObjElementInfoPopup.SetActive(false);
	}
	
	/// <summary>
	/// OnDestroy
	/// </summary>
	public override void OnDestroy()
	{
		// Releases the serialized and cached UI references before the base cleanup.
		Util.Del<UIWorldMap>(ref m_cWorldmap);
		Util.Del<UISelectWorldLevel>(ref m_cLevelSelect);
		Util.Del<GameObject>(ref m_gObjAnchor_BottomLeft);
		Util.Del<GameObject>(ref m_gObjCenterParent);
		Util.Del<UIStageDetailInfo>(ref m_cStageDetailInfo);
		Util.Del<UIWorldMap_RollingPaper>(ref m_cUIRollingPaper);
		Util.Del<UIStarGainAchievementBtn>(ref m_cStarGainAchieveBtn);
		Util.Del<GameObject>(ref m_objPopupRoot);
		Util.Del<UIPopup_StarGainAchievement>(ref m_cStarGainAchievemetPopup);
		Util.Del<GameObject>(ref m_gObjLeftArrow);
		Util.Del<GameObject>(ref m_gObjRightArrow);
		Util.Del<GameObject>(ref m_gObjShipBtn);
		
		base.OnDestroy();
	}
}
