/*
 * Runs the main lobby screen. On Awake it finds or builds the persistent lobby world and links
 * itself and the character mover to it. On Open it handles at most one pending auto-open request,
 * reports scene tasks complete and builds the leader icon grid. It then starts a chain of server
 * requests: Init, RefreshInfo, CheckEventShopInfo, optional event-shop and soul-point requests,
 * and finally SetLobbyInfo, which refreshes building new-marks, leader icons, the clock and the
 * last scene task. Several coroutines wait for SceneManager.IsDone before showing attendance,
 * tutorials, guide quests or chat. The leader-select region keeps the selected hero UID, the
 * selection sprites and the icon dictionary in step with the account's representChar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIMainLobby : UIBaseInstance
{
    /// <summary>
    /// Lobby building and menu identifiers. They key building new-marks, building-state checks and
    /// MenuEvent. NONE is 0, so ADVENTURE is 1 and each later entry counts up from there.
    /// </summary>
    public enum eLobbyMenuType
    {
        NONE = 0,
        ADVENTURE,              // 이계의 탐사
        SOUL_CRAFT,             // 소울 제작
        SHOP,                   // 상점 및 소환의 탑
        GUILD,                  // 길드
        ARENA_FREE,             // 아레나
        ARENA_RANK,             // 아레나(랭킹)
        POST,                   // 우편함
        PUB,                    // 음유시인의 노래
        DAILY_DUNGEON_EASY,     // 극한의 내성 (쉬움)
        DAILY_DUNGEON_NORMAL,   // 극한의 내성 (보통)
        DAILY_DUNGEON_HARD,     // 극한의 내성 (어려움)
        DAILY_DUNGEON_VERY_HARD,// 극한의 내성 (아주 어려움)
        INGAME_AUTOSKILL_OPEN,  // 인게임 자동스킬 해금
        LIMIT_FINAL_CHAPTER,    // 10스테이지 해금을 위해 이계의 탐사 10-9에서 막음
        POLISHING,              // 무기 연마 공방
        EPICSWORD_TAB,          // 전설검 제작 공방
        ORDEAL_SEA,             // 시련의 바다
        WORLD_BOSS,             // 월드보스 진입지역 - (월드보스 UI는 오픈 안했음)
        FITTING_ROOM,           // 탈 것 및 의상
        HERO_HOUSE,             // 영웅의 집
        INFINITY_TOWER,         // 무한의 탑
        DEFENCE_MODE,           // 수호의 탑
        HELPER_SUMMON,          // 아군 소환
    }

    public GameObject           m_gObjLeftArrow;
    public GameObject           m_gObjRightArrow;

    public UILabel              m_lblAccount_Level; //아이디의 레벨 표시
    public UISprite             m_sprAccountLeader; //리더표시
    /// <summary>
    /// Hidden from the inspector because Awake fills it from the lobby world's own mover rather
    /// than from a scene reference.
    /// </summary>
    [HideInInspector] public UICharcterMove_InLobby m_cCharMove;
    private bool m_ProcessTutorial = false;

    /// <summary>
    /// Starts at 60 so the very first UtcTimeUpdate call fills the date and time labels at once
    /// instead of waiting a minute.
    /// </summary>
    private float m_fTestTimeUpdate = 60f;
    public UILabel m_lblDate;
    public UILabel m_lblTime;

    public UIArenaModeSelect modeSelect;
    public UIGuideQuestPopup m_cGuideQuest;                         // 가이드 퀘스트
    public UIPopup_GuideQuestPreview m_cGuidePreview;               // 가이드 퀘스트
    public GameObject m_gObjGuideQuestBtn;                          // 가이드 퀘스트
    public GameObject m_gObjGuideQuestBtnEffect;                    // 가이드 퀘스트

    [HideInInspector] public UIMainLobbyWorld m_LobbyWorld;   // 로비 배경
    public UIEventShopMenus m_cEventShopMenus;
    public UIGrowthPackage m_cGrowthPackage;
    /// <summary>
    /// True only until the first OnEnable, which clears it and returns without running any checks.
    /// </summary>
    private bool m_bFirstEntered = true;
    public NoticeMenu m_cNoticeMenu;
    public TweenPosition m_TweenNoticeMenu;
    public UIAttendance m_cAttendanceUI;    //출석 UI
    UIPopup_DataSelect m_cDataSelectPopup;  //이계의 데이터 선택 팝업
    public TweenRotation360 m_transClockHour;
    public TweenRotation360 m_transClockMin;

    public GameObject m_gObjHeroList;
    public GameObject m_gObjHeroIcon;
    public UIGrid m_cUIGrid;
    public int m_nRankingArenaLimitLevle = 26;
    /// <summary>
    /// Maps hero key to the icon sprite in the hero grid. Init fills it once, and only for keys 1
    /// to 14. SetLeaderIconList reads it and skips heroes that have no entry.
    /// </summary>
    private Dictionary<long, UISprite> m_dicIcons = new Dictionary<long, UISprite>();

    public GameObject           m_gObjWorldBossBtn;
    public TweenScale           m_twWorldBossScale;

    // 레이드 최초 입장 가이드 퀘스트 용
    private bool m_bIsOpenHeroIconList = false;
    /// <summary>
    /// One selection-check sprite per grid slot, stored at index hero key minus one. It stays null
    /// until the first Init, and its size is the full hero count at that moment.
    /// </summary>
    private UISprite[] sprSelectList                = null;
    /// <summary>
    /// Hero UID the player last picked in the leader list. Init resets it from representChar, and
    /// so does a failed change request.
    /// </summary>
    private int m_nSelectedReaderCharUID            = 0;

    public override void Awake()
    {
        // Set before base.Awake is called at the end of this method.
        m_eUI_InstanceType = eUI_InstanceType.EUI_MAIN_LOBBY;

        // The world object survives scene loads, so a later lobby reuses it. Only the first lobby
        // loads the prefab from the asset bundle.
        m_LobbyWorld = UIMainLobbyWorld.getInstance();
        if (m_LobbyWorld == null)
        {
            GameObject go = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, "Contents_Main_Lobby");
            // getObject returns the asset; Instantiate makes the scene copy that is renamed and
            // wired up below.
            go = GameObject.Instantiate(go) as GameObject;
            go.name = "World";
            m_LobbyWorld = go.GetComponent<UIMainLobbyWorld>();
            m_LobbyWorld.m_UIMainLobby = this;
            m_cCharMove = m_LobbyWorld.m_cCharMove;
            // Only on first creation does the mover get the world's arrow references. The reuse
            // branch leaves the mover's existing references in place.
            m_cCharMove.m_ScarecrowArrow = m_LobbyWorld.m_ScarecrowArrow;
            m_cCharMove.m_gObjMisteryCircleArrow = m_LobbyWorld.m_gObjMisteryCircleArrow;

            // Keeping the world across scene loads is what lets getInstance find it the next time
            // the lobby is built.
            GameObject.DontDestroyOnLoad(go);
        }
        else
        {
            m_LobbyWorld.m_UIMainLobby = this;
            m_cCharMove = m_LobbyWorld.m_cCharMove;
            // Close deactivates the world, so a reused one has to be switched back on here.
            m_LobbyWorld.gameObject.SetActive(true);
        }

        SingletonTemplate<IAPInstance>.Instance.RemainTransactionsItemCheck(); // IAP 결제후 소비 처리 실패한 아이템
        InGameLoader.DestroyFonts();
        base.Awake();
    }

    /// <summary>
    /// 닉 네임 팝업을 표시한다
    /// </summary>
    public void OpenNicknamePop()
    {
        // A null nickname is the "not set" state that this class checks in several places. With
        // any nickname set, the method does nothing.
        if(UserInfo.getInstance().m_cAccountInfo.nickName == null)
        {
            // 닉네임이 없다면 NickNamePop을 띄워준다.

            // 이 영역이 반복될 경우 자식에 DummyPopup을 주객체로 유지시켜서 팝업계 한번에 관리되도록 처리 할 수도 있을 듯.
            GameObject pop = new GameObject("InputNicknamePop");
            // Parents the popup under the lobby at its centre, scaled up 2.4 times, so it sits
            // inside the lobby UI hierarchy.
            pop.transform.parent        = this.gameObject.transform;
            pop.transform.localPosition = Vector3.zero;
            pop.transform.localScale    = Vector3.one * 2.4f;

            InputNickNameAttachDummy nickNamePopCom = pop.AddComponent<InputNickNameAttachDummy>();
            // When the nickname popup closes, FinishSettingNickname continues the scripted
            // tutorial dialog.
            nickNamePopCom.SetCloseDelegate(FinishSettingNickname);

            // Moves the whole popup hierarchy onto the UI layer so the UI camera renders it.
            Common.Util.setLayerRecursively(pop, LayerMask.NameToLayer("UI"), true);

            // 튜토리얼 처리 보다 우선함
            SendLog.SL_Join();
        }
    }

    private void FinishSettingNickname(params object[] _arglist)
    {
        // Arguments are ignored. It only resumes the hard-coded tutorial dialog that follows
        // nickname entry.
        TutorialManager.Instance.GetHardCodingTutorial().ShowDialogAfterNickname();
    }


    // Use this for initialization
    public override void Start()
    {
        Common.Util.SetArenaFormation();

        #region 출시 전 공지뷰 및 이벤트 뷰
        // A missing or zero DEBUG_MODE preference skips the notice views. Only a non-zero value
        // shows the SDK notice and promotion views, and only once per session because
        // SDKManager.m_bShowNotice is then set.
        bool bSkipNotice = PlayerPrefs.GetInt(Define.DEBUG_MODE, 0) == 0 ? true : false;
        if (bSkipNotice)
        {

        }
        else
        {
            if (!SDKManager.m_bShowNotice)
            {
                int geniePopup = AssetBundleManager.Instance.m_cConfigInfo.m_bIOSReview == true ? 100 : 1;

                SDKManager.getInstance.showNoticeView(2);
                SDKManager.getInstance.showPromotionView(geniePopup);
                SDKManager.m_bShowNotice = true;
            }
        }
        #endregion

        //줌 인
        Settings.FOV_ZOOM_IN_INDEX = 2;

        //레이드 난이도 정보
        GlobalVariables.RAID_LEVEL_IDX = PlayerPrefs.GetInt(string.Format("{0}_RaidLevelIdx", UserInfo.getInstance().m_cAccountInfo.userSeq), GlobalVariables.RAID_LEVEL_IDX);

        base.Start();
    }

    /// <summary>
    /// Takes two paths. If attendance has not been shown yet this session, it opens the popup
    /// directly when a reward is available. Otherwise it re-requests the attendance table only when
    /// the server day differs from the last refresh day, and SuccessAttendanceTableList decides the
    /// rest.
    /// </summary>
    public void CheckShowAttendancePopup()
    {
        if(UserInfo.getInstance().m_bShowAttendance == false)
        {
            if (UserInfo.getInstance().IsRewardAttendance() == true)
                OpenAttendanceUI(eAttendanceType.NONE);
        }
        else
        {
            // Only the day-of-month values are compared. A refresh stamped on the 5th counts as
            // stale on the 6th, but the same day number in another month does not.
            if (SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Day != UserInfo.getInstance().m_dRefreshAttendanceTime.Day)
            {
                SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_ATTENDANCE_TABLE, SuccessAttendanceTableList);
                SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_ATTENDANCE_TABLE);
            }
        }            
    }

    /// <summary>
    /// Public entry that forwards to the private opener, with optional attendance type and event
    /// index.
    /// </summary>
    public void ShowAttendancePopupByType(eAttendanceType eType = eAttendanceType.NONE, int _nEventIndex = 0)
    {
        OpenAttendanceUI(eType, _nEventIndex);
    }

    /// <summary>
    /// When the lobby camera FOV setting is still 0 and the caller passes true, the effect is
    /// stored as SceneManager's done callback. SetLobbyInfo runs that callback once no scene tasks
    /// remain. Every other call starts the effect immediately.
    /// </summary>
    public void StartMainLobbyEffect(bool _bMainLobby = false)
    {
        if (Settings.LOBBY_WORLD_CARMERA_FOV == 0f && _bMainLobby)
            SingletonTemplate<SceneManager>.Instance._delDoneFunc = m_LobbyWorld.EffectActionStart;
        else
            m_LobbyWorld.EffectActionStart();
    }

    /// <summary>
    /// Stamps the refresh time first, so a later CheckShowAttendancePopup on the same server day
    /// sends no new request. The popup and menu updates are skipped while the nickname is still
    /// null.
    /// </summary>
    private void SuccessAttendanceTableList(params object[] args)
    {
        // 연결 후 필요한 정보를 받으면 출석 팝업을 띄워준다.
        UserInfo.getInstance().m_dRefreshAttendanceTime = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;

        if (UserInfo.getInstance().m_cAccountInfo.nickName != null)
        {
            if (UserInfo.getInstance().IsRewardAttendance() == true )
                OpenAttendanceUI(eAttendanceType.NONE);

            m_cNoticeMenu.SetAttendanceMenu();
            // 우편함
            CheckMailBoxNewMark();
        }
    }

    /// <summary>
    /// Marks attendance as shown before the coroutine runs. Any later call this session therefore
    /// takes the day-check path in CheckShowAttendancePopup.
    /// </summary>
    private void OpenAttendanceUI(eAttendanceType eType = eAttendanceType.NONE, int _nEventIndex = 0)
    {
        UserInfo.getInstance().m_bShowAttendance = true;

        Coroutine cor = StartCoroutine(CreateAttendanceUI(eType, _nEventIndex));
    }

    IEnumerator CreateAttendanceUI(eAttendanceType eType, int _nEventIndex)
    {
        // Loads the attendance prefab under the lobby on first use, assigning m_cAttendanceUI
        // through the out parameter. Later calls reuse that instance.
        if (m_cAttendanceUI == null)
        {
            GameObject gObj = Common.Util.LoadGameObjectWithScript<UIAttendance>(
                        AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                        out m_cAttendanceUI,
                        this.gameObject,
                        "UI_Attendance",
                        "Widget_BasePopup");
        }
        // The load happens at once, but Open is only called after SceneManager reports IsDone.
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false)
            yield return null;

        m_cAttendanceUI.Open(eType, _nEventIndex);
    }


    /// <summary>
    /// Lazily loads the growth package popup under the lobby the same way, passing one extra true
    /// argument, then opens it on every call.
    /// </summary>
    public void OpenGrowthPackage()
    {
        if (m_cGrowthPackage == null)
        {

            GameObject gObj = Common.Util.LoadGameObjectWithScript<UIGrowthPackage>(
                  AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                  out m_cGrowthPackage,
                  this.gameObject,
                  "UI_GrowthPackage",
                  "Widget_BasePopup",true);
        }
        m_cGrowthPackage.OpenPopup();
    }

    //첫 실행시 OnEnable이 처리 되기 전에 Update가 처리 되기 때문에 가이드 퀘스트가 제대로 실행되지 않는 경우가 발생 함.
    private void OnEnable()
    {
        // 첫 실행시 Enable시에는 체크 하지 않도록 해보자.
        if (m_bFirstEntered)
        {
            m_bFirstEntered = false;
            return;
        }


        // 다른 UI가 실행 될 떄 진입하기 때문에 튜토리얼 이외에 여러가지 정보 체크를 넣지 않도록 변경
        foreach(bool ui in InGameLoader.AUTO_OPEN_UI)
        {
            // Any raised auto-open flag means another UI is about to open, so the tutorial checks
            // are skipped.
            if (ui)
                return;
        }

        Coroutine cor = StartCoroutine(CheckTutorialWhenReady());
    }

    /// <summary>
    /// Waits for the scene to finish, then starts the lobby effect with the default false, so it
    /// never defers. The tutorial runs first. Attendance is checked only when no tutorial is
    /// active, and the completed-quest popup only when the guide quest popup is not already
    /// visible.
    /// </summary>
    private IEnumerator CheckTutorialWhenReady()
    {
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false)
            yield return null;

        StartMainLobbyEffect();

        if (UserInfo.getInstance().m_cAccountInfo != null)
        {
            TutorialManager.Instance.OnProcess();
            if(TutorialManager.Instance.ON_TUTORIAL == false)
                CheckShowAttendancePopup();

            if (m_cGuideQuest.gameObject.activeSelf == false)                
                ManagerBase<AchievementGuideManager>.getInstance().ShowCompleteQuestPopup();
        }
    }

    /// <summary>
    /// Auto-open flags are checked in a fixed priority order and only the first raised one is
    /// handled. The SoulCrete and hero-manage branches return early and skip everything below,
    /// including base.Open. The GuildQuest and WeekDungeon branches fall through to the normal
    /// open.
    /// </summary>
    public override void Open()
    {
        if (InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.GuildQuest])
        {
            StartCoroutine(AutoOpenGuideQuest());
            // The coroutine waits for the scene before acting, so clearing the flag here happens
            // before OnGuideQuest runs.
            InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.GuildQuest] = false;            
        }
        else if (InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.SoulCrete])
        {
            StartCoroutine(AutoOpenEquipmentCraft());
            InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.SoulCrete] = false;
            return;
        }
        else if (InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.ManageHero]
            || InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.HeroLevelup]) // 임시
        {
            StartCoroutine(AutoOpenHeroManage());
            return;
        }
        else if(InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.WeekDungeon])
        {
            // 임시

            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_RAID, false);
            InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAutoOpen.WeekDungeon] = false;
        }

        base.Open();

        // Close hides the lobby world, so Open shows it again.
        m_LobbyWorld.gameObject.SetActive(true);
        // Open, Init and SetLobbyInfo each report one TaskCompleted to SceneManager during a
        // normal lobby open.
        SingletonTemplate<SceneManager>.Instance.TaskCompleted();

        // 가이드 퀘스트 활성화 여부
        EnableGuideQuestBtn(ManagerBase<AchievementGuideManager>.getInstance().ExistNormalGuide());
        // Does nothing when no normal guide exists.
        ShowGuideQuestPreview();

        // Reads the guide button's active state that EnableGuideQuestBtn set just above, so these
        // two calls must stay in this order.
        RefreshGuideQuestPreview();

        // Builds the hero icon grid on first use and starts the server request chain that ends in
        // SetLobbyInfo.
        Init();


        // A static flag lets other screens ask for the account info popup to appear on the next
        // lobby open.
        if (UIPopup_AccountInfo.m_bShouldOpen)
        {
            ShowAccountInfo();
        }

        Coroutine cor = StartCoroutine(FirstTutorialChecker());

        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("MainScreen");

        // Each link down to the subtitle is null-checked. If any link is missing, UpdateAnchors is
        // skipped.
        if (TutorialManager.Instance != null)
        {
            if (TutorialManager.Instance.m_cTutorial != null)
            {
                if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial != null)
                {
                    if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cDialog != null)
                    {
                        if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cDialog.m_cSubtitle != null)
                        {
                            TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cDialog.m_cSubtitle.UpdateAnchors();
                        }
                    }
                }
            }
        }

        // 채팅 여부 활성화
        SingletonTemplate<ChatManager>.Instance.EnableChatTip(true);
    }

    /// <summary>
    /// After the scene is done, there are two cases. If stage 1-1 is not cleared, the saved
    /// adventure chapter, stage and auto-helper preferences are reset to 0 and the player is sent
    /// straight to adventure. Otherwise, once the nickname stage is cleared, a still-null nickname
    /// starts nickname input, but only when no tutorial is running.
    /// </summary>
    IEnumerator FirstTutorialChecker()
    {
        while(SingletonTemplate<SceneManager>.Instance.IsDone == false)
            yield return null;

        if (!UserInfo.getInstance().IsClearStage(1, 1))
        {
            // 시작부터 이계로 들어가는 튜토리얼은 중간에 끊어진 튜토리얼이기 때문에 막음.

            PlayerPrefs.SetInt(Define.ADVENTURE_CH, 0);
            PlayerPrefs.SetInt(Define.ADVENTURE_STAGE, 0);
            PlayerPrefs.SetInt(UIHelperMemberInfoPop.AUTO_HELPER_SELECT, 0);

            TutorialManager.Instance.GetHardCodingTutorial().DirectToAdventure();
        }
        else if (UserInfo.getInstance().IsClearStage(Define.FIRST_NICKNAME_INPUT_CHAPTER, Define.FIRST_NICKNAME_INPUT_STAGE))
        {
            if (UserInfo.getInstance().m_cAccountInfo.nickName == null)
            {
                if (TutorialManager.Instance.ON_TUTORIAL == false)
                    TutorialManager.Instance.GetHardCodingTutorial().ReadyToSetNickName();
            }
        }
    }

    /// <summary>
    /// Waits for IsDone and then for SceneManager's task count to reach zero, so the guide quest
    /// opens only after every pending lobby task has reported.
    /// </summary>
    IEnumerator AutoOpenGuideQuest()
    {
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false)
            yield return null;

        while(SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() != 0)
            yield return null;

        OnGuideQuest();

        // 튜토이얼은 OnGuideQuest으로 처리하지 않기 때문에 따로 처리해줌.
        TutorialManager.Instance.EnableEventBlock(false);
    }

    /// <summary>
    /// Same two-stage wait as AutoOpenGuideQuest, then opens soul crafting and lifts the tutorial
    /// event block.
    /// </summary>
    IEnumerator AutoOpenEquipmentCraft()
    {
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false)
            yield return null;

        while (SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() != 0)
            yield return null;

        OnEquipmentCraft();

        // 튜토이얼은 OnGuideQuest으로 처리하지 않기 때문에 따로 처리해줌.
        TutorialManager.Instance.EnableEventBlock(false);
    }

    /// <summary>
    /// Skips one frame instead of waiting for IsDone, then waits for the task count to reach zero
    /// before opening the inventory through the bottom menu.
    /// </summary>
    IEnumerator AutoOpenHeroManage()
    {
        yield return null;

        while (SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() != 0)
            yield return null;

        UI_Manager.Instance.cTopBar.m_cUIBottomMenu.OpenInventory();

        // 튜토이얼은 OnGuideQuest으로 처리하지 않기 때문에 따로 처리해줌.
        TutorialManager.Instance.EnableEventBlock(false);
    }

    /// <summary>
    /// A notice tween at its end position (factor 1) is rewound to its start, so the notice menu
    /// begins collapsed the next time the lobby opens.
    /// </summary>
    public override void Close()
    {
        if(m_TweenNoticeMenu.tweenFactor == 1f)
        {
            m_TweenNoticeMenu.tweenFactor = 0f;
            m_TweenNoticeMenu.Reset_From();
        }

        // Hides the shared world and the world boss button while another screen is in front.
        m_LobbyWorld.gameObject.SetActive(false);
        m_gObjWorldBossBtn.SetActive(false);

        GameTooltip.Hide();

        // Resets the UFO action and voice state of each lobby character. Null entries are skipped.
        if(m_cCharMove != null && m_cCharMove.m_cCharacters != null)
        {
            for(int nIndex = 0; nIndex < m_cCharMove.m_cCharacters.Count; ++nIndex)
            {
                if(m_cCharMove.m_cCharacters[nIndex] != null)
                {
                    m_cCharMove.m_cCharacters[nIndex].InitUFOAction();
                    m_cCharMove.m_cCharacters[nIndex].AudioVoiceInit();
                }                    
            }            
        }

        // Resets the world through its singleton accessor rather than through the m_LobbyWorld
        // field.
        UIMainLobbyWorld.getInstance().Init();
        
        base.Close();
    }

    /// <summary>
    /// First network step after Init. Its success callback continues the chain in
    /// CheckEventShopInfo.
    /// </summary>
    private void RefreshInfo()
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_BUILDINGSTATE_MAINLOBBY, CheckEventShopInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_BUILDINGSTATE_MAINLOBBY);
    }

    private void CheckEventShopInfo(params object[] _arglist)
    {
        // StartCoroutine cannot run on an inactive GameObject, so chat handling only starts while
        // the lobby is active.
        if (gameObject.activeSelf)
        {
            StartCoroutine(HandleChatting());

        }



        // When event shop data is still current, SetLobbyInfo runs immediately. Otherwise two more
        // requests run first, event type list and then soul point list, and the second one's
        // callback is SetLobbyInfo.
        if (!ManagerBase<ShopDataManager>.getInstance().IsNeedRefreshEventShopInfo())
        {
            SetLobbyInfo();
            return;
        }

        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_SHOP_BUY_EVENT_TYPE_LIST, RequestEventList);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_SHOP_BUY_EVENT_TYPE_LIST);        
    }

    private void RequestEventList(params object[] _arglist)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST, SetLobbyInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST);
    }

    /// <summary>
    /// Cuts the nickname at the first occurrence of the symbol, but only when that index is above
    /// zero. With '#', "Hero#12" becomes "Hero", while "#Hero", a name without '#', and null or
    /// empty input come back unchanged.
    /// </summary>
    private string GetNickNameWithoutSymbol(string _strNick, char _chSymbol)
    {
        if (!string.IsNullOrEmpty(_strNick))
        {
            int nIndex = _strNick.IndexOf(_chSymbol);
            if (nIndex > 0)
                _strNick = _strNick.Substring(0, nIndex);
        }
        return _strNick;
    }

    /// <summary>
    /// Last step of the request chain. It refreshes every building badge, the leader icons, the
    /// soul craft checker, deferred scene callbacks and the clock. Every step reads data the
    /// earlier requests just refreshed.
    /// </summary>
    private void SetLobbyInfo(params object[] _arglist)
    {
        SetLeaderIconList();

        // 우편함
        CheckMailBoxNewMark();

        // 소환의 탑
        CheckSummonShopNewMark();

        // 음유시인의 노래
        CheckPubNewMark();

        // 영웅의 집
        CheckHeroHouseNewMark();

        // 월드보스 버튼 출현 체크
        CheckAppearWorldBoss();

        // 소울 제작
        UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_PRODUCE);
        // LoadView makes sure the produce UI exists so GetUI_Script can find it. CheckAll then
        // updates the checker counts that CheckSoulCraftNewMark reads below, so this must come
        // first.
        UIProduceRoot cProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
        if (cProduce != null)
        {
            cProduce.m_cProduce.CHECKER.CheckAll();
        }

        // 제작 및 제련 완료 시간 체크
        if (Common.Util.LobbyBuildingState(eLobbyMenuType.SOUL_CRAFT, false) == COMMONTYPE.eBuildingState.OPEN)
        {
            CheckSoulCraftNewMark();
        }

        // The mover is initialized with the world's scroll view only while its first-entry flag is
        // set.
        if (m_cCharMove.m_bUnitSettingFirstEntered)
        {
            m_cCharMove.Init(m_LobbyWorld.m_ScrollView.transform);
        }

        Common.Util.setSortingOrder(m_cCharMove.gameObject, 104);

        // 위치를 강제 조정하기 위해서 메인로비에서 처리해줌.
        if(SingletonTemplate<SceneManager>.Instance._delDoneFunc != null)
        {
            if(SingletonTemplate<SceneManager>.Instance.GetTotalTackCount() == 0)
                SingletonTemplate<SceneManager>.Instance._delDoneFunc();
        }

        // 여기 있는 완료 체크는 SceneManager에서 걸려놓은 체크이기 때문에 맨 마지막에 호출 함.
        SingletonTemplate<SceneManager>.Instance.TaskCompleted();
        
        m_cNoticeMenu.SetAttendanceMenu();
        m_cEventShopMenus.SetEventShopState();
        m_cEventShopMenus.RefreshNewMark(UIShop.eShopType.EST_NORMAL_GROTH);

        RefreshBuildings();

        // GMT 따로
        DateTime dtSet = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
        // The clock hands start at the server time and each tween sweeps a further -360 degrees.
        // Negative z turns them clockwise. At 15:30 the hour hand starts at -(450 + 6) = -456,
        // which looks the same as -96, and the minute hand starts at -(30 * 6) = -180.
        m_transClockHour.from = new Vector3(0f, 0f, -(dtSet.Hour * 30f + dtSet.Minute * 0.2f));
        m_transClockHour.to = m_transClockHour.from + new Vector3(0f, 0f, -360f);

        m_transClockMin.from = new Vector3(0f, 0f, -dtSet.Minute * 6f);
        m_transClockMin.to = m_transClockMin.from + new Vector3(0f, 0f, -360f);
    }

    /// <summary>
    /// Refreshes grid icons from the current hero list. Keys above 14 and heroes without an icon in
    /// m_dicIcons are skipped, so only icons that Init created are touched.
    /// </summary>
    void SetLeaderIconList()
    {
        // 리스트 갱신
        Dictionary<long, InvenHeroInfo> dicHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();

        foreach (KeyValuePair<long, InvenHeroInfo> kvp in dicHero)
        {
            // 정식 클래스는 14까지
            if(14 < kvp.Key)
                continue;

            UISprite sprIcon = null;

            if(m_dicIcons.ContainsKey(kvp.Key) == false)
                continue;

            sprIcon = m_dicIcons[kvp.Key];

            SetHeroIconWithUID(ref sprIcon, kvp.Value);
        }
    }

    private void OnGuildInfoArea()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_GUILD_MAIN, false);
    }

    public void CheckMailBoxNewMark()
    {
        // The post building's badge count is the account's unread mail count.
        m_LobbyWorld.SetBuildingNewMark(eLobbyMenuType.POST, UserInfo.getInstance().m_cAccountInfo.newMailCount);
    }

    /// <summary>
    /// Counts summon entries with a free cooldown whose free pull is ready. Each jewel or equipment
    /// entry adds one once its unlock stage is cleared. If the user's summon history has the same
    /// shopId and the cooldown has not run out, one is taken back. Other item types are ignored.
    /// </summary>
    void CheckSummonShopNewMark()
    {
        UserInfo userInfo = UserInfo.getInstance();

        int nLobbyCount = 0;
        int nShopCount = 0;
        int nNew = 0;

        ShopDataManager cShopData = ManagerBase<ShopDataManager>.getInstance();
        List<ShopDataBase> lstBase = cShopData.getList(7, UIShop.eShopCategoryType.ESCT_SUMMON, 0);

        nLobbyCount = lstBase.Count;
        nShopCount = userInfo.m_cShopSummonList.Count;


        for (int nIndex = 0; nIndex < nLobbyCount; ++nIndex)
        {
            // List entries that are not ShopSummonData are skipped.
            ShopSummonData cSummonData = lstBase[nIndex] as ShopSummonData;
            if (cSummonData == null)
                continue;

            if (cSummonData.m_lMaxFreeCoolTime > 0)
            {
                switch (cSummonData.m_eItemInvenType)
                {
                    case UIInventoryItemList.eItemListType.ILT_JEWEL:
                        {
							if( userInfo.IsClearStage( 1, 16 ) )
							{
                            	++nNew;
							}
							
                            // An entry with no matching record in the user's summon list keeps its
                            // added count, so it is shown as ready.
                            for (int nInIndex = 0; nInIndex < nShopCount; ++nInIndex)
                            {
                                if (lstBase[nIndex].m_nUID != userInfo.m_cShopSummonList[nInIndex].shopId)
                                    continue;

                                TimeSpan timeElasp = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime - Common.Util.GetDateTime(userInfo.m_cShopSummonList[nInIndex].lastDate);
                                // Remaining cooldown is the maximum minus the seconds since the
                                // last pull, and it is stored on the shop data itself. With a
                                // 600-second maximum and a pull 200 seconds ago, 400 remains, so
                                // the count is reduced.
                                cSummonData.m_fLeftCoolTime = cSummonData.m_lMaxFreeCoolTime - (float)timeElasp.TotalSeconds;
                                if (cSummonData.m_fLeftCoolTime > 0)
                                    --nNew;
                                break;
                            }

                            break;
                        }


                    case UIInventoryItemList.eItemListType.ILT_EQUIPMENT:
                        {
							if( userInfo.IsClearStage( 1, 8 ) )
							{
                            	++nNew;
							}
							
                            for (int nInIndex = 0; nInIndex < nShopCount; ++nInIndex)
                            {
                                if (lstBase[nIndex].m_nUID != userInfo.m_cShopSummonList[nInIndex].shopId)
                                    continue;

                                TimeSpan timeElasp = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime - Common.Util.GetDateTime(userInfo.m_cShopSummonList[nInIndex].lastDate);
                                cSummonData.m_fLeftCoolTime = cSummonData.m_lMaxFreeCoolTime - (float)timeElasp.TotalSeconds;
                                if (cSummonData.m_fLeftCoolTime > 0)
                                    --nNew;
                                break;
                            }

                            break;
                        }
                }
            }
        }

        m_LobbyWorld.SetBuildingNewMark(eLobbyMenuType.SHOP, nNew);
    }

    /// <summary>
    /// Reads the craftable count that CheckAll computed in SetLobbyInfo. If the produce UI is not
    /// loaded, the badge is left as it is.
    /// </summary>
    void CheckSoulCraftNewMark()
    {
        UIProduceRoot cProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
        if (cProduce != null)
        {
            // 제작 중 이고 완료 된 개체
            int nCount = cProduce.m_cProduce.CHECKER.m_nPossibleToCraftCount;
            m_LobbyWorld.SetBuildingNewMark(eLobbyMenuType.SOUL_CRAFT, nCount);
        }
    }

    void CheckPubNewMark()
    {
        // CheckReward runs first so m_nBookNewCount is current when it is read.
        CollectionBookManager.getInstance().CheckReward();
        m_LobbyWorld.SetBuildingNewMark(eLobbyMenuType.PUB, CollectionBookManager.getInstance().m_nBookNewCount);
    }

    /// <summary>
    /// The hero house badge is the number of training entries that report completion.
    /// </summary>
    void CheckHeroHouseNewMark()
    {
        int nNewCount = 0;
        List<HeroHouseData> trainingList = ManagerBase<HeroHouseManager>.getInstance().GetTrainingList();
        for (int i = 0; i < trainingList.Count; i++)
        {
            if (trainingList[i].bIsComplete())
                ++nNewCount;
        }

        m_LobbyWorld.SetBuildingNewMark(eLobbyMenuType.HERO_HOUSE, nNewCount);
    }

    void CheckAppearWorldBoss()
    {
        // Only hides the button. ShowWorldBossIcon is the routine that shows it.
        m_gObjWorldBossBtn.SetActive(false);
    }

    /// <summary>
    /// The do-while waits at least one frame, then waits until the scene is done. It then shows the
    /// button and replays its scale tween from the start.
    /// </summary>
    IEnumerator ShowWorldBossIcon()
    {
        do
            yield return null;
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false);

        m_gObjWorldBossBtn.SetActive(true);
        m_twWorldBossScale.ResetToBeginning();
        m_twWorldBossScale.PlayForward();
    }

    public void OnClickMenu(GameObject _sender)
    {
        // A sender without a MenuBuildingSlot component is ignored.
        MenuBuildingSlot cMenuSlot = _sender.GetComponent<MenuBuildingSlot>();
        if(cMenuSlot != null)
            MenuEvent(cMenuSlot.m_eLobbyMenuType);
    }

    public void MenuEvent(eLobbyMenuType _eType)
    {
        // Only buildings whose state is OPEN respond. Types that have no case below do nothing
        // even when open.
        if (Common.Util.LobbyBuildingState(_eType, true) != COMMONTYPE.eBuildingState.OPEN)
            return;

        switch (_eType)
        {
            case eLobbyMenuType.ADVENTURE:          // 이계의 탐사
                // Adventure closes the top-bar menu only during a tutorial. Every other case
                // closes it unconditionally.
                if(TutorialManager.Instance.ON_TUTORIAL)
                {
                    UI_Manager.Instance.TopbarMenuBtnClosed();
                }
                OnAdventure();                
                break;
            case eLobbyMenuType.SOUL_CRAFT:         // 소울 제작
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnEquipmentCraft();
                break;
            case eLobbyMenuType.SHOP:               // 상점 및 소환의 탑
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnShop();
                break;
            case eLobbyMenuType.GUILD:              // 길드
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnGuild();
                break;
            case eLobbyMenuType.ARENA_FREE:         // 아레나
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnArena();
                break;
            case eLobbyMenuType.POST:                // 우편함
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnMail();
                break;
            case eLobbyMenuType.DAILY_DUNGEON_EASY: // 극한의 내성
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnWeekDungeon();
                break;                
            case eLobbyMenuType.PUB:                // 음유시인의 노래
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnPub();
                break;
            case eLobbyMenuType.DEFENCE_MODE:       // 수호의 탑
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnChallengeMode();
                break;
            case eLobbyMenuType.FITTING_ROOM:        // 탈 것 및 의상
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnFittingRoom();
                break;
            case eLobbyMenuType.HERO_HOUSE:          // 영웅의 집
                UI_Manager.Instance.TopbarMenuBtnClosed();
                OnHeroHouse();
                break;
        }
    }

    /// <summary>
    /// Shows the loading screen, opens the stage view, then switches its world map to
    /// adventure-stage mode when the script is found.
    /// </summary>
    void OnAdventure()
    {
        SingletonTemplate<LoadingInstance>.Instance.StartLoading("PMG_Loading@image002");

        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ADVENTURE_STAGE, false);
        UIDungeon_WorldMap cWorldMapUI = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);
        if (cWorldMapUI != null)
        {
            cWorldMapUI.m_eWorldMapType = UIDungeon_WorldMap.eDungeonWorldMapType.EDWMT_STAGE_ADVENTURE;
        }
    }

    /// <summary>
    /// Opens the produce view in soul craft mode and plays the NPC button tween.
    /// </summary>
    void OnEquipmentCraft()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE, false);
        UIProduceRoot cProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
        if (cProduce != null)
        {
            cProduce.SetProduceType(UIProduce.eProduceType.SOUL_CRAFT);
            cProduce.m_cProduce.GetNpcMain().PlayTweenButtonPosition();
        }
    }

    void OnJewelCraft()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_JEWEL, false);
    }

    /// <summary>
    /// Rechecks unconsumed purchases and starts the SKU list before opening the shop. It then sets
    /// normal shop type with summon as the starting category, and returns early if the shop script
    /// is missing.
    /// </summary>
    void OnGacha()
    {
        SingletonTemplate<IAPInstance>.Instance.RemainTransactionsItemCheck(); // IAP 결제후 소비 처리 실패한 아이템
        SingletonTemplate<IAPInstance>.Instance.StartSkuList();

        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_SHOP, false);
        UIShop cShop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
        if (cShop == null) return;

        cShop.m_eShopType = UIShop.eShopType.EST_NORMAL;
        cShop.m_eInitCategoryType = UIShop.eShopCategoryType.ESCT_SUMMON;
    }

    void OnShop()
    {
        OnGacha();
    }

    /// <summary>
    /// Opens the common popup view first so its script exists, then shows the challenge popup and
    /// fills it in when the cast result is not null.
    /// </summary>
    void OnChallengeMode()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
        UIPopup_Common cPopupCmmon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

        UIPopup_Challenge cPopup = (UIPopup_Challenge)cPopupCmmon.ShowPopup(UIPopup_Common.ePopupType.PT_CHALLENGE_MODE);
        if(cPopup != null)
            cPopup.SetPopupInfo();
    }

    void OnGuild()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_GUILD_MAIN, false);
    }

    void OnWeekDungeon()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_RAID, false);
    }

    void OnPub()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PUB, false);
        UIPub cPub = UI_Manager.Instance.GetUI_Script<UIPub>(eUI_InstanceType.EUI_PUB);
        if (cPub != null)
        {
            cPub.SetPageType = UIPub.ePubPageType.PUB;
            cPub.m_cNpcMain.PlayTweenButtonPosition();
        }
    }

    void OnFittingRoom()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_FITTING_ROOM, false);
    }

    /// <summary>
    /// The hero house view opens only after the build info response arrives, in RecvHeroHouseInfo.
    /// </summary>
    void OnHeroHouse()
    {
        // 영웅의 집 정보 가완료 된 영웅의 수 갱신
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_HERO_BUILD_INFO, RecvHeroHouseInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_HERO_BUILD_INFO);
    }

    void RecvHeroHouseInfo(params object[] _arglist)
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_HOUSE, false);
    }

    public void OnArena()
    {
        modeSelect.OpenPopup();
    }

    /// <summary>
    /// Shows a one-button default popup with lobby string keys. OnNotice shows the same popup.
    /// </summary>
    void OnRank()
    {
        UIPopup_Default popupDefault = UI_Manager.Instance.GetOpenDefaultPopup(
                                                                        UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                                                        "PMG_UIMainLobby_0001",
                                                                        true,
                                                                        string.Empty,
                                                                        true,
                                                                        true,
                                                                        false,
                                                                        "PMG_Common@str02",
                                                                        true);
    }



    /// <summary>
    /// Ignored during a tutorial, which is why the auto-open coroutines lift the event block
    /// themselves.
    /// </summary>
    void OnGuideQuest()
    {
        if (TutorialManager.Instance.ON_TUTORIAL)
            return;

        m_cGuideQuest.OpenPopup();
    }

    /// <summary>
    /// Opens the preview only when a normal guide exists, filled with the current normal guide.
    /// </summary>
    public void ShowGuideQuestPreview()
    {
        if (!ManagerBase<AchievementGuideManager>.getInstance().ExistNormalGuide())
            return;

        m_cGuidePreview.OpenPopup();
        m_cGuidePreview.SetInfo(ManagerBase<AchievementGuideManager>.getInstance().GetCurrentGuide(AchievementGuideInfo.eType.NORMAL));
    }

    void OnMail()
    {
        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("MenuScreen_MailBox");

        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIL, false);
    }

    void OnEvent(GameObject gObjsender)
    {
    }

    void OnNotice()
    {
        UIPopup_Default popupDefault = UI_Manager.Instance.GetOpenDefaultPopup(
                                                                        UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                                                        "PMG_UIMainLobby_0001",
                                                                        true,
                                                                        string.Empty,
                                                                        true,
                                                                        true,
                                                                        false,
                                                                        "PMG_Common@str02",
                                                                        true);


    }

    void OnWorldBoss_WorldMap()
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_WORLD_BOSS_WORLDMAP, false);
    }


    /// <summary>
    /// Back-button handling. It records the previous UI, then asks for confirmation, and Exit is
    /// the confirm callback.
    /// </summary>
    public override void OpenPreUI()
    {
        UI_Manager.Instance.SerPrev();

        UIPopup_Default popupDefault = 
            UI_Manager.Instance.GetOpenExitGamePopup(
                  Exit,
                  null
                );

        Debug.Log( "뒤로가기 버튼 입력받음" );        

    }

    /// <summary>
    /// Quits the application. It is called only from the exit confirmation popup.
    /// </summary>
    void Exit(params object[] _args)
    {
        Application.Quit();
    }

    private void ShowAccountInfo()
    {
        UI_Manager.Instance.OpenAccountInfo();
    }

    /// <summary>
    /// A representChar of zero or below looks up that key and sets the sprite name directly. A
    /// positive UID picks the icon the same way as SetHeroIconWithUID: costume item first, then the
    /// equipped avatar item, otherwise the hero's own icon and atlas.
    /// </summary>
    public void RefreshLeaderIcon()
    {
        UserInfo userinfo = UserInfo.getInstance();

        int nHeroUID = userinfo.m_cAccountInfo.representChar;
        if (nHeroUID <= 0)
        {
            m_sprAccountLeader.spriteName = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey
                (
                    userinfo.m_cAccountInfo.representChar                        
                ).getHeroInfo().getResPath(ObjectStats.IDX_RES_ICON);
        }
        else
        {
            InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)userinfo.m_cAccountInfo.representChar);

            ItemBase cItemBase = cHeroInfo.GetCostumeItem();
            if (cItemBase == null)
            {
                InvenItemInfo cInvenItem = cHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
                if (cInvenItem != null)
                    cItemBase = cInvenItem.getItemInfo(ITEMTYPE.eBASE.AVATAR);
            }

            if (cItemBase == null)
            {
                HeroInfo cHero = cHeroInfo.getHeroInfo();
                Common.Util.SetAtlasImg(ref m_sprAccountLeader, cHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
                                        cHero.getResPath(ObjectStats.IDX_RES_ICON), false);
            }
            else
            {
                Common.Util.SetAtlasImg(ref m_sprAccountLeader, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
                                        cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
            }
        }
    }

    private void OnChatBtn(GameObject _gObjsender)
    {
        SingletonTemplate<ChatManager>.Instance.SetChatViewEnable(true);
    }

    public void OnEventPopupAPITest()
    {
        UIPopup_Default cPop =
            UI_Manager.Instance.GetOpenDefaultPopup(
          UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
          "PMG_UIMainLobby_Event",
          false,
          string.Empty,
          true,
          true,
          false,
          "PMG_Common@str02",
          true);
    }

    /// <summary>
    /// Loads the popup once under the "MainSceneGUI" object and scales it 2.5 times. If that object
    /// cannot be found, the method returns without showing anything. Later calls only refill the
    /// account list.
    /// </summary>
    public void OnOpenDataSelectPopup(List<Account> _cAccountList)
    {
        if (m_cDataSelectPopup == null)
        {
            // 최초 한번만 아래로 찾으면 됨.
            GameObject gMSG = GameObject.Find("MainSceneGUI");

            if (gMSG == null)
                return;

            GameObject gObj = Common.Util.LoadGameObjectWithScript<UIPopup_DataSelect>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                out m_cDataSelectPopup, gMSG, "UI_Select_Popup", "Widget_BasePopup", true);
            m_cDataSelectPopup.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
        }
        m_cDataSelectPopup.SetDataInfo(_cAccountList);
    }

    /// <summary>
    /// Waits at least one frame and for the scene to finish. On the first visit it signs into chat
    /// and enables common chat. Later visits act only while connected. If signed in, the guild
    /// channel is matched to guildSeq. If not signed in, sign-in is retried only when
    /// NEED_RETRY_SIGNIN is set.
    /// </summary>
    IEnumerator HandleChatting()
    {
        do
            yield return null;
        while (SingletonTemplate<SceneManager>.Instance.IsDone == false);

        if(!SingletonTemplate<ChatManager>.Instance.m_bFirstEnterd)
        {
            //최초 방문이면
            SingletonTemplate<ChatManager>.Instance.m_bFirstEnterd = true;
            SingletonTemplate<ChatNetworkInstance>.Instance.SignIn(GlobalVariables.g_strAccountID);
            SingletonTemplate<ChatManager>.Instance.m_bActiveCommonChat = true;
        }
        else
        {
            //최초 방문이 아니면
            if (SingletonTemplate<ChatNetworkInstance>.Instance.IS_CONNECTED)
            {
                //로그인이 되어있다면
                if (SingletonTemplate<ChatNetworkInstance>.Instance.IS_SIGNIN_SERVER)
                {
                    //채널 체크
                    //길드채널이 이미 들어와 있다면
                    bool bCheck = false;
                    if (SingletonTemplate<ChatNetworkInstance>.Instance.IS_GUILD_CHANNEL_IN)
                    {
                        // A guildSeq of zero or below means no guild, so the open guild channel is
                        // left and the chat type is switched back.
                        if (UserInfo.getInstance().m_cAccountInfo.guildSeq <= 0)
                        {
                            //그런데 길드가 없다면 길드채널 탈퇴
                            bCheck = SingletonTemplate<ChatNetworkInstance>.Instance.GuildChattingLeave();
                            SingletonTemplate<ChatManager>.Instance.m_cChatGroup.m_cChatType.ChangeChatType(true);
                        }
                    }
                    else
                    {
                        //길드채널이 안들어와 있다면
                        if (UserInfo.getInstance().m_cAccountInfo.guildSeq > 0)
                        {
                            //그런데 길드가 있다면 길드채널 입장
                            bCheck = SingletonTemplate<ChatNetworkInstance>.Instance.GuildChattingJoin(UserInfo.getInstance().m_cAccountInfo.guildSeq.ToString());
                        }
                    }
                }
                else
                {
                    //로그인 되어 있지 않다면
                    if (SingletonTemplate<ChatNetworkInstance>.Instance.NEED_RETRY_SIGNIN)
                    {
                        SingletonTemplate<ChatNetworkInstance>.Instance.SignIn(GlobalVariables.g_strAccountID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds frame time and refreshes the labels once it reaches 60. The counter is then reseeded
    /// with the current server second, so a refresh at 12:05:17 sets 17 and the next one lands near
    /// 12:06:00.
    /// </summary>
    public void UtcTimeUpdate()
    {
        m_fTestTimeUpdate += Time.deltaTime;

        if (m_fTestTimeUpdate >= 60f)
        {
            // GMT 따로, 캐릭터 열쇠
            DateTime dtSet = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;

            SetDate("Guild", dtSet.Year, dtSet.Month, dtSet.Day);
            SetTime(dtSet.Hour, dtSet.Minute);

            m_fTestTimeUpdate = dtSet.Second;
        }
    }

    /// <summary>
    /// Chooses a date order by lower-case country code. The first group shows day/month/year and
    /// the second shows year/month/day. The third group and any unknown code both show
    /// month/day/year. Numbers are not zero-padded.
    /// </summary>
    public void SetDate(string _strGuild, int _nYear, int _nMonth, int _nDay)
    {
        string str = string.Empty;

        // format delegation
        string strCountryCode = SDKManager.getInstance.getCountryCode().ToLower();
        string strValue = strCountryCode;
        switch (strValue)
        {
            case "ad": //Andorra Euro (EUR)
            case "at": // Austria Euro (EUR)
            case "be": //Belgium Euro (EUR)
            case "bg": //Bulgaria Bulgarian lev (BGN)
            case "by": //Belarus Belarusian Ruble (BYR)
            case "cy": //Cyprus Euro (EUR)
            case "cz": //Czech Republic Czech Koruna (CZK)
            case "de": //Germany Euro (EUR)
            case "dk": //Denmark Danish Krone (DKK)
            case "ee": //Estonia Euro (EUR)
            case "es": //Spain Euro (EUR)
            case "fi": //Finland Euro (EUR)
            case "fr": //France Euro (EUR)
            case "gi": //Gibraltar Gibraltar pound (GIP)
            case "gr": //Greece Euro (EUR)
            case "hr": //Croatia Croatian kuna (HRK)
            case "hu": //Hungary Hungarian forint (HUF)
            case "it": //Italy Euro (EUR)
            case "li": //Liechtenstein Swiss franc (CHF)
            case "lt": //Lithuania Lithuanian litas (LTL)
            case "lu": //Luxembourg Euro (EUR)
            case "lv": //Latvia Latvian lats (LVL)
            case "mc": //Monaco Euro (EUR)
            case "md": //Moldova Moldovan leu (MDL)
            case "me": //Montenegro Euro (EUR)
            case "mk": //Macedonia Macedonian denar (MKD)
            case "mt": //Malta Euro (EUR)
            case "nl": //Netherlands Euro (EUR)
            case "no": //Norway Norwegian krone (NOK)
            case "pl": //Poland Polish złoty (PLN)
            case "pt": //Portugal Euro (EUR)
            case "ro": //Romania Romanian leu (RON)
            case "rs": //Serbia Serbian dinar (RSD)
            case "ru": //Russia Russian ruble (RUB)
            case "se": //Sweden Swedish krona (SEK)
            case "si": //Slovenia Euro (EUR)
            case "sk": //Slovakia Euro (EUR)
            case "sm": //San Marino Euro (EUR)
            case "ua": //Ukraine Ukrainian hryvnia (UAH)
            case "uk": //United Kingdom British pound (GBP)
            case "va": //The Vatican Euro (EUR)
                str = string.Format("{0}/{1}/{2}", _nDay, _nMonth, _nYear); break;
            case "bn": //Brunei Brunei dollar (BND)
            case "id": //Indonesia Indonesian rupiah (IDR)
            case "jp": //Japan Japanese yen (JPY)
            case "kh": //Cambodia Cambodian Riel (KHR)
            case "kr": //Korea South Korean won (KRW)
            case "la": //Laos Lao kip (LAK)
            case "mm": //Myanmar Burmese Kyat (MMK)
            case "my": //Malaysia Malaysian Ringgit (MYR)
            case "ph": //Philippines Philippine peso (PHP)
            case "sg": //Singapore Singapore dollar (SGD)
            case "th": //Thailand Thai baht (THB)
            case "tw": //Taiwan New Taiwan dollar (TWD)
            case "vn": //Vietnam Vietnamese dong (VND)
                str = string.Format("{0}/{1}/{2}", _nYear, _nMonth, _nDay); break;
            case "ie": //Ireland Euro (EUR)
            case "ae": //United Arab Emirates UAE dirham (AED)
            case "au": //Australia Australian dollar (AUD)
            case "bh": //Bahrain Bahraini dinar (BHD)
            case "bw": //Botswana Botswana pula (BWP)
            case "bz": //Belize Belize dollar (BZD)
            case "ca": //Canada Canadian dollar (CAD)
            case "dz": //Algeria Algerian dinar (DZD)
            case "eg": //Egypt Egyptian pound (EGP)
            case "ge": //Georgia Georgian lari (GEL)
            case "gh": //Ghana Ghana new cedi (GHS)
            case "gl": //Greenland Danish krone (DKK)
            case "gu": //Guam US Dollar (USD)
            case "hk": //Hong Kong Hong Kong dollar (HKD)
            case "is": //Iceland Icelandic króna (ISK)
            case "il": //Israel Israeli new sheqel (ILS)
            case "jo": //Jordan Jordanian dinar (JOD)
            case "ke": //Kenya Kenyan shilling (KES)
            case "kw": //Kuwait Kuwaiti dinar (KWD)
            case "kz": //Kazakhstan Kazakhstani tenge (KZT)
            case "lk": //Sri Lanka Sri Lankan rupee (LKR)
            case "mo": //Macao Macanese pataca (MOP)
            case "mu": //Mauritius Mauritian rupee (MUR)
            case "na": //Namibia Namibian dollar (NAD)
            case "ng": //Nigeria Nigerian Naira (NGN)
            case "nz": //New Zealand New Zealand dollar (NZD)
            case "om": //Oman Omani rial (OMR)
            case "pr": //Puerto Rico US Dollar (USD)
            case "qa": //Qatar Qatari Riyal (QAR)
            case "sa": //Saudi Arabia Saudi Arabian riyal (SAR)
            case "sh": //Saint Helena Saint Helenian pound (SHP)
            case "st": //São Tomé and Príncipe São Tomé and Príncipe dobra (STD)
            case "sz": //Swaziland Swazi lilangeni (SZL)
            case "tn": //Tunisia Tunisian dinar (TND)
            case "tz": //Tanzania Tanzanian shilling (TZS)
            case "us": //United States US Dollar (USD)
            case "za": //South Africa South African rand (ZAR)
            default:
                str = string.Format("{0}/{1}/{2}", _nMonth, _nDay, _nYear);
                break;
        }

        m_lblDate.text = str;
    }

    public void SetTime(int _nHour, int _nMinute)
    {
        // Pads both parts to two digits, so 9 and 5 become "09 : 05".
        m_lblTime.text = string.Format("{0:D2} : {1:D2}", _nHour, _nMinute);
    }

    /// <summary>
    /// Key presses L, W, F and Q move the world to the defence building, open the world boss map,
    /// the challenge popup and the hero house. UtcTimeUpdate runs every frame.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.L))
        {
            UIMainLobbyWorld.getInstance().MovePosition(eLobbyMenuType.DEFENCE_MODE);
        }

        if(Input.GetKeyDown(KeyCode.W))
        {
            OnWorldBoss_WorldMap();
        }

        if(Input.GetKeyDown(KeyCode.F))
        {
            OnChallengeMode();
        }

        if(Input.GetKeyDown(KeyCode.Q))
        {
            OnHeroHouse();
        }

        UtcTimeUpdate();
    }

    /// <summary>
    /// The params signature lets it serve as a network callback. The arguments are ignored and all
    /// buildings are refreshed.
    /// </summary>
    public void RefreshBuildings( params object[] _args )
    {
        m_LobbyWorld.RefreshAll();
    }

#region HERO_SELECT

    public override void OnDestroy()
    {
        Common.Util.Del<UILabel>(ref m_lblAccount_Level);

        // 에셋 번들로 넣었기 때문에 리소스는 언로드 시켜주지 않고 오브젝트만 삭제 해준다.
        // 로드 중 에셋 번들을 언로드 시켜주어서 복구후 에셋을 리소스 체크시 삭제된 에셋으로 확인되는 예외 처리 방식을 막기 위해서 넣은 코드임.
        Common.Util.Del<UISprite>(ref m_sprAccountLeader);
        Common.Util.Del<UICharcterMove_InLobby>(ref m_cCharMove);

        Common.Util.Del<UILabel>(ref m_lblDate);
        Common.Util.Del<UILabel>(ref m_lblTime);

        Common.Util.Del<UIArenaModeSelect>(ref modeSelect);

        Common.Util.Del<UIMainLobbyWorld>(ref m_LobbyWorld);
        Common.Util.Del<UIEventShopMenus>(ref m_cEventShopMenus);
        Common.Util.Del<TweenPosition>(ref m_TweenNoticeMenu);
        Common.Util.Del<UIAttendance>(ref m_cAttendanceUI);

        Common.Util.Del<UIPopup_DataSelect>(ref m_cDataSelectPopup);

        Common.Util.Del<TweenRotation360>(ref m_transClockHour);
        Common.Util.Del<TweenRotation360>(ref m_transClockMin);

        Common.Util.Del<GameObject>(ref m_gObjHeroList);
        Common.Util.Del<GameObject>(ref m_gObjHeroIcon);
        Common.Util.Del<UIGrid>(ref m_cUIGrid);
        if (sprSelectList != null)
        {
            // Each selection sprite reference is released on its own before the array is dropped.
            for (int nIndex = 0; nIndex < sprSelectList.Length; ++nIndex)
                Common.Util.Del<UISprite>(ref sprSelectList[nIndex]);
        }

        if (m_dicIcons != null)
        {
            // The icon map is cleared and nulled after its sprites have been handled along with
            // the grid.
            m_dicIcons.Clear();
            m_dicIcons = null;
        }

        // The base class is destroyed last, after every reference this class holds has been
        // released.
        base.OnDestroy();
    }

    /// <summary>
    /// Builds the hero grid only on the first call, while sprSelectList is null. Each hero key from
    /// 1 to 14 gets a child named by its key, an icon in m_dicIcons and a selection sprite at index
    /// key minus one. Then it selects the leader slot, closes the list, sets the level label,
    /// reports a task and starts the request chain.
    /// </summary>
    private void Init()
    {
        Dictionary<long, InvenHeroInfo> dicHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
        if (sprSelectList == null)
        {
            sprSelectList = new UISprite[dicHero.Count];

            foreach (KeyValuePair<long, InvenHeroInfo> kvp in dicHero)
            {
                // 정식 클래스는 14까지
                if(14 < kvp.Key)
                    continue;

                GameObject go = NGUITools.AddChild(m_cUIGrid.gameObject, m_gObjHeroIcon);
                go.name = kvp.Key.ToString();
                go.SetActive(true);

                UISprite sprIcon = go.transform.FindChild("Sprite_HeroIcon").GetComponent<UISprite>();
                m_dicIcons.Add(kvp.Key, sprIcon);

                sprSelectList[kvp.Key - 1] = go.transform.FindChild("Texture_SelectCheck").GetComponent<UISprite>();

            }
        }

        UserInfo userInfo = UserInfo.getInstance();

        if (userInfo.m_cAccountInfo != null)
        {
            m_nSelectedReaderCharUID = userInfo.m_cAccountInfo.representChar;
            // Slot index is the UID minus one, so a representChar of 3 lights index 2.
            SelectIconSlot(m_nSelectedReaderCharUID - 1);
        }

        m_bIsOpenHeroIconList = false;
        m_gObjHeroList.SetActive(false);

        // With level 27 the label reads "Lv.27".
        m_lblAccount_Level.text = string.Format("Lv.{0}", (UserInfo.getInstance().m_cAccountInfo.level).ToString());

        // 준비 완료
        SingletonTemplate<SceneManager>.Instance.TaskCompleted();

        // The achievement list is requested only when the manager reports it as stale.
        // RecvAchieveList handles the reply.
        if(ManagerBase<AchievementManager>.getInstance().IsNeedRefreshAchievementInfo())
        {
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_ACHIEVEMENT_LIST, RecvAchieveList);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_ACHIEVEMENT_LIST);
        }

        // Starts the network chain that ends in SetLobbyInfo. The leader icon is refreshed at once
        // from local data.
        RefreshInfo();
        RefreshLeaderIcon();
    }

    /// <summary>
    /// Queues one daily-mission and one challenge-assignment account update, then applies the
    /// queued updates with a null argument.
    /// </summary>
    void RecvAchieveList(params object[] _arglist)
    {
        ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1, 1);
        ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 1, 1);

        ManagerBase<AchievementManager>.getInstance().AchieveIncrease(null);
    }

    /// <summary>
    /// Toggles the list. When the list is open, EndSetLeader commits the current selection and
    /// closes it. When opening, each child's name is parsed as a class number and the child is
    /// shown only if that class is obtained.
    /// </summary>
    public void ShowLeaderList()
    {
        if (m_bIsOpenHeroIconList)
        {
            EndSetLeader();
            return;
        }

        // 리스트 갱신
        Transform tr = m_cUIGrid.transform;

        for (int i = 0; i < tr.childCount; ++i)
        {
            string strIndex = m_cUIGrid.transform.GetChild(i).name;
            int nIndex = 0;
            try
            {
                // A name that is not a number leaves nIndex at 0 and is checked as class 0.
                nIndex = int.Parse(strIndex);
            }
            catch (Exception)
            {

            }

            // 탐색 확장 점검
            bool bVisibility = PerformMeetHandler.HasObtainedClass((COMMONTYPE.eCLASS)nIndex);

            m_cUIGrid.transform.GetChild(i).gameObject.SetActive(bVisibility);
        }

        m_bIsOpenHeroIconList = true;
        m_gObjHeroList.SetActive(true);

        // Hero 찾기 끝나면 그때 위치 조절
        m_cUIGrid.Reposition();

        m_gObjHeroList.transform.FindChild("Texture_BackMask").GetComponent<UITexture>().alpha = 0.8f;

        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("LeaderCostumeScreen");

    }

    /// <summary>
    /// The sender's name goes through getRegexReplace with a digit pattern and the result is parsed
    /// as the hero UID. int.Parse throws if that result is not numeric.
    /// </summary>
    private void OnHeroSelect(GameObject _sender)
    {
        int nIndex = int.Parse(Common.Util.getRegexReplace(@"\d+", _sender.name, string.Empty, 0));

        m_nSelectedReaderCharUID = nIndex;

        sAudioManager.getInstance().SkillActiveSoundPlay(m_nSelectedReaderCharUID, "Sound_CharacterSelect");

        AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay("SelectClick_UI", true);

        // 변경 요청
        if (m_nSelectedReaderCharUID != UserInfo.getInstance().m_cAccountInfo.representChar)
        {
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Protocol.Cmd.E_REQ_REP_SET, EndSetLeader);
            SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(Protocol.Cmd.E_REQ_REP_SET, EndSetLeaderFail);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket(Protocol.Cmd.E_REQ_REP_SET, m_nSelectedReaderCharUID);
        }
    }



    /// <summary>
    /// Enables only the slot at the given index and disables the rest. An index outside the array,
    /// such as -1, leaves every slot off. The account leader icon is then redrawn from
    /// m_nSelectedReaderCharUID, not from the index.
    /// </summary>
    private void SelectIconSlot(int _nIdx)
    {
        for (int i = 0; i < sprSelectList.Length; ++i)
        {
            if (sprSelectList[i] == null)
                continue;

            if (i == _nIdx)  //select
            {
                sprSelectList[i].enabled = true;
            }
            else  //non select
            {
                sprSelectList[i].enabled = false;
            }
        }

        SetHeroIconWithUID(ref m_sprAccountLeader, m_nSelectedReaderCharUID);
    }

    /// <summary>
    /// Looks up the hero by UID and hands it to the InvenHeroInfo overload.
    /// </summary>
    private void SetHeroIconWithUID(ref UISprite _sprIcon, int _nHeroUID)
    {
        InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nHeroUID);
        SetHeroIconWithUID(ref _sprIcon, cHeroInfo);
    }

    /// <summary>
    /// 정식 클래스 보유 한 경우 정식으로 출력 아니면 일반 영웅으로 출력
    /// </summary>
    /// <param name="_sprIcon"></param>
    /// <param name="_cHeroInfo"></param>
    private void SetHeroIconWithUID(ref UISprite _sprIcon, InvenHeroInfo _cHeroInfo)
    {
        // Missing hero data only logs an error, and the sprite keeps whatever it showed before.
        if (_cHeroInfo == null)
        {
            Debug.LogError("영웅 정보를 로드하는데 실패함.");
            return;
        }

        // 아바타 설정을 요한 영웅들.
        // 클래스 체크, 의상 무기 체크 해서 아바타 출력

        ItemBase cItemBase = _cHeroInfo.GetCostumeItem();
        if (cItemBase == null)
        {
            InvenItemInfo cInvenItem = _cHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
            if (cInvenItem != null)
                cItemBase = cInvenItem.getItemInfo(ITEMTYPE.eBASE.AVATAR);
        }

        if (cItemBase == null)
        {
            HeroInfo cHero = _cHeroInfo.getHeroInfo();
            Common.Util.SetAtlasImg(ref _sprIcon, cHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
                                    cHero.getResPath(ObjectStats.IDX_RES_ICON), false);
        }
        else
        {
            Common.Util.SetAtlasImg(ref _sprIcon, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
                                    cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
        }
    }

    /// <summary>
    /// Serves both as the request success callback and as the toggle-close in ShowLeaderList. It
    /// updates selection marks, writes representChar locally and closes the list. representAvatar
    /// is set to the costume or avatar item UID, or 0 when there is neither.
    /// </summary>
    private void EndSetLeader(params object[] _args)
    {
        SelectIconSlot(m_nSelectedReaderCharUID - 1);
        UserInfo.getInstance().m_cAccountInfo.representChar = m_nSelectedReaderCharUID;

        ClosedHeroList();

        // 아바타
        InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_nSelectedReaderCharUID);

        ItemBase cItemBase = cHeroInfo.GetCostumeItem();
        if (cItemBase == null)
        {
            InvenItemInfo cInvenItem = cHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
            if (cInvenItem != null)
                cItemBase = cInvenItem.getItemInfo(ITEMTYPE.eBASE.AVATAR);
        }
        
        if(cItemBase == null)
          UserInfo.getInstance().m_cAccountInfo.representAvatar = 0;
        else
           UserInfo.getInstance().m_cAccountInfo.representAvatar = cItemBase.m_nUID;
        
        //로깅
        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_TeamLeader(m_nSelectedReaderCharUID);
    }

    /// <summary>
    /// Reverts the selection to the stored representChar and closes the list without changing any
    /// account data.
    /// </summary>
    private void EndSetLeaderFail(params object[] _args)
    {
        m_nSelectedReaderCharUID = UserInfo.getInstance().m_cAccountInfo.representChar;
        SelectIconSlot(m_nSelectedReaderCharUID - 1);

        ClosedHeroList();
    }

    private void ClosedHeroList()
    {
        m_bIsOpenHeroIconList = false;
        m_gObjHeroList.SetActive(false);
    }

    public bool GetIsOpenHeroIconList()
    {
        return m_bIsOpenHeroIconList;
    }
#endregion

    public void ShowGuideQuest()
    {
        OnGuideQuest();
    }


    /// <summary>
    /// Does nothing while the guide button is hidden. The effect turns on when the normal guide,
    /// checked first, or the complete-quest guide has a reward available. Otherwise it turns off.
    /// </summary>
    public void RefreshGuideQuestPreview()
    {
        if (!m_gObjGuideQuestBtn.activeSelf)
            return;

        // 변경 내역 확인
        AchievementGuideInfo cNormalDir  = ManagerBase<AchievementGuideManager>.getInstance().GetCurrentGuide(AchievementGuideInfo.eType.NORMAL);
        AchievementGuideInfo cQuestGuide = ManagerBase<AchievementGuideManager>.getInstance().GetCurrentGuide(AchievementGuideInfo.eType.COMPLETE_QUEST);

        if( cNormalDir != null )
        {
            if (cNormalDir.CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.AVAILABLE_REWARD)
            {
                m_gObjGuideQuestBtnEffect.SetActive(true);
                return;
            }
        }

        if (cQuestGuide != null)
        {
            if (cQuestGuide.CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.AVAILABLE_REWARD)
            {
                m_gObjGuideQuestBtnEffect.SetActive(true);
                return;
            }
        }

        m_gObjGuideQuestBtnEffect.SetActive(false);
    }

    public void OnSkip()
    {
        if(m_LobbyWorld != null)
            m_LobbyWorld.Skip();
    }

    /// <summary>
    /// Each arrow and button toggle below does nothing when its object reference is missing.
    /// </summary>
    public void EnableArrowLeft(bool _enable)
    {
        if (m_gObjLeftArrow != null)
            m_gObjLeftArrow.SetActive(_enable);
    }
    public void EnableArrowRight(bool _enable)
    {
        if (m_gObjRightArrow != null)
            m_gObjRightArrow.SetActive(_enable);
    }

    public void EnableGuideQuestBtn(bool _enable)
    {
        if(m_gObjGuideQuestBtn != null)
            m_gObjGuideQuestBtn.SetActive(_enable);
    }

    void OnMoveToAutoScrollRight()
    {
        if(m_LobbyWorld != null)
            m_LobbyWorld.OnMoveToAutoScrollRight();
    }

    void OnMoveToAutoScrollLeft()
    {
        if (m_LobbyWorld != null)
            m_LobbyWorld.OnMoveToAutoScrollLeft();
    }

    /// <summary>
    /// Opens the attendance UI in package mode. Because it goes through OpenAttendanceUI, it also
    /// marks attendance as shown for this session.
    /// </summary>
    public void OpenMonthPackageUI()
    {
        OpenAttendanceUI(eAttendanceType.PACKAGE);
    }
}
