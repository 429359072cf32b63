/*
 * Runs the adventure-mode battle scene on top of InGameMainBase. StartGame loads the stage record
 * and calls setStart, which draws one stage detail, builds the ally list and one enemy list per
 * wave from the monster tables, preloads each enemy's drops and sets every enemy inactive before
 * setWave(true) runs. Update then drives a per-frame state machine keyed on
 * GlobalVariables.g_eInGameState, covering battle ticks, wave changes, the win-pose sequence and
 * the RESULT step. That step calls Finish, which sends the result packet and ends in EndGame for
 * the result UI and post-game tutorials. Every step shares m_cActorAllyList and m_cActorEnemyList,
 * indexed by m_nCurAllyWaveStats and m_nCurEnemyWaveStats, and TutorialProcess can hold the whole
 * battle while a tutorial stage is active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Adventure battle controller; the base class owns the actor lists, HP totals, result UI and state
/// setter that this class reads and drives each frame.
/// </summary>
public class InGameMain : InGameMainBase
{
    /// <summary>
    /// Steps of the in-battle tutorial held in m_eTutorialStage. TutorialProcess acts on
    /// GET_TUTORIAL and TIP_WAIT, lets NONE pass, and holds the battle on every other value, while
    /// OnSkill advances the first and second skill stages.
    /// </summary>
    public enum eTutorialStage
    {
        NONE,               // 없다
        GET_TUTORIAL,				// 튜토리얼 항목을 얻음
        NPC_WAIT,						// NPC 와 대화 결과 선택을 기다림
		TOUCH_WAIT,					// 터치를 기다림
        TIP_WAIT,           // 튜토리얼 팁 결과를 기다림
        READY,							// 준비를 한다
        RUN,								// 말하기 시작함
        RUN_WAIT,						// 발화와 함께 사운드 플레이되기를 기다림
        HARDCODING_TUTORIAL_FIRSTSKILL,     // 특별 튜토리얼 : 여신 첫 스킬 사용
        HARDCODING_TUTORIAL_SECONDSKILL,    // 특별 튜토리얼 : 여신 두번째 스킬 사용
        HARDCODING_TUTORIAL_AUTOSKILL,      // 특별 튜토리얼 : 오토 스킬 완료 후 개미 스킬 안내
        HARDCODING_TUTORIAL_COMBOSKILL,     // 특별 튜토리얼 : 팀 스킬 안내
    }
    #region 임시 변수들
	
	
    //현재계산된 팀의 레벨
    public int m_nTeamLevel;

    /// <summary>
    /// Counter component taken from the top bar's gold label in setInGameStageInfo; it stays null
    /// when the stage has no reward row or the label is absent.
    /// </summary>
    public UpdateNumber m_cUpdateNumber;
    ////////////////////////////////////////////////////////
    // 튜토리얼 상황 조정
    public bool m_bMustSkillTutorial;

    // 스킬 튜토리얼 중간에 액션이 끊긴 문제로 인해
    // 대기 시간을 갖도록 한다.

    // 계산해야 하는 시간
    float m_fWaitingSkillMotionTime;
    // 튜토리얼 스테이지
    eTutorialStage m_eTutorialStage = eTutorialStage.NONE;

    // 튜토리얼 인덱스
    TutorialInfo.eIndex m_eCurrentTutorial = TutorialInfo.eIndex.NONE;

    // 튜토리얼 아이템
    TutorialInfo m_cTutorialItem = null;

    /// <summary>
    /// Filled only through AddTutorialData, which skips keys TutorialManager does not hold;
    /// SetTutorialWithInStartGame empties it at every game start.
    /// </summary>
    List<TutorialInfo.eIndex> m_lTutorialKeys = new List<TutorialInfo.eIndex>();

    // 튜토리얼 내용 있음?
    public bool m_bTutorialPossible = false;

    ObjectActor m_cObjHeroInfo;
    InvenHeroInfo m_cInvenHeroInfo;

    // 일시정지, 확성기 버튼등 숨김을 위한 참조
    public List<GameObject> m_lObjChatAndPause;

    /// <summary>
    /// These background and buff references are public so other code can assign them, but
    /// HideInInspector keeps them out of the Unity inspector.
    /// </summary>
    [HideInInspector]
    public GameObject m_gObjChangeBg;
    [HideInInspector]
    public GameObject m_gObjChangeOriginBg;
    [HideInInspector]
    public Transform m_tmBuff1;
    [HideInInspector]
    public Transform m_tmBuff2;

    /// <summary>
    /// Rewritten by updateDead for each dead enemy: true while any drop-item object is still on the
    /// field, which sends the new drop through the delayed coroutine instead of the immediate item
    /// and gold directions.
    /// </summary>
    private bool m_bDropDelay = true;
    #endregion



    /// <summary>
    /// Leaves both wave lists null and both wave indices at zero; setStart replaces the lists with
    /// fresh ones when a battle is built.
    /// </summary>
    public InGameMain()
    {
        m_cActorAllyList = null;
        m_cActorEnemyList = null;

        m_nCurAllyWaveStats = 0;
        m_nCurEnemyWaveStats = 0;

    }

    /// <summary>
    /// Lets outside tutorial code move the stage; TutorialProcess reads it on the next frame and
    /// OnSkill on the next skill input.
    /// </summary>
    public void SetTutorialStage(eTutorialStage _stageState)
    {
        m_eTutorialStage = _stageState;
    }

    /// <summary>
    /// Queues a tutorial key only when TutorialManager reports it exists, so the list never holds
    /// keys with no tutorial behind them.
    /// </summary>
    private void AddTutorialData(TutorialInfo.eIndex _eKey)
    {
        if (TutorialManager.Instance.ExistTutorial(_eKey))
            m_lTutorialKeys.Add(_eKey);
    }

    public eTutorialStage GetTutorialStage()
    {
        return m_eTutorialStage;
    }

    /// <summary>
    /// 스테이지 정보 세팅
    /// </summary>
    protected override void setInGameStageInfo()
    {
        // The chapter record is only a by-ref target for LoadStage and is not used afterwards.
        ChapterInfo cCurrentChapterInfo = null;

		m_cStageInfo = null;

        //적군 정보
        if(GlobalVariables.g_cStageInfo == null)
        {
            // LoadStage fills both locals by ref; whichever branch runs, m_cStageInfo is then
            // taken from GlobalVariables.g_cStageInfo.
            InGameLoader.LoadStage(ref cCurrentChapterInfo, ref m_cStageInfo);
        }

        m_cStageInfo = GlobalVariables.g_cStageInfo;

        // m_cStageDetailInfo가 null일 때 게임이 완전 멈춰버림, null인경우 디버그 인포를 띄우고 거기서 멈추도록
        if (m_cStageInfo == null)
        {
            // Without a stage record the scene goes back to the main UI and returns, so the reward
            // lookup below never reads a null stage.
            Debug.LogError("m_cStageInfo is null.");
            ReturnUIMain();
            return;
        }

        // The reward row is keyed by the stage UID; when no row exists, the top bar's title, boss
        // mark and gold label are left as they were.
        StageRewardInfo cStageRewardInfo = ManagerBase<StageManager>.getInstance().getItem<StageRewardInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_REWARD, m_cStageInfo.m_nUID);

        if (cStageRewardInfo != null)
        {
            // 임시 데이터 0
            string strRewardTitle = MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(cStageRewardInfo.m_strScenarioTitle ?? string.Empty);   // strKeyClearScenarioTitle
            m_cTopInfo.SetNormalStageInfo(strRewardTitle);

            m_cTopInfo.SetNormal_IsBossStage(m_cStageInfo);

            if(m_cTopInfo.m_lblNormalEarnGold != null)
            {
                // The earned-gold label restarts at "X 0" for each stage, and the UpdateNumber on
                // the same object is cached for later count-up.
                m_cTopInfo.m_lblNormalEarnGold.text = "X 0";

                m_cUpdateNumber = m_cTopInfo.m_lblNormalEarnGold.gameObject.GetComponent<UpdateNumber>();
            }
        }
    }

    /// <summary>
    /// Entry point of a battle. It logs the start, records the team level, sets stage info, runs
    /// the base start and camera setup, then either builds the battle with setStart or returns to
    /// the main UI, and finally resets tutorial flags, preloads audio and passes control to the
    /// next queued IN_GAME delegate.
    /// </summary>
    protected override void StartGame(params object[] _arglist)
    {
        SendLog.SL_InGameStart();

        // IsCharacterLevelUp compares each hero's level against this account level to derive the
        // level-gap experience bonus.
        m_nTeamLevel = UserInfo.getInstance().m_cAccountInfo.level;

        // setStart reads m_cStageInfo, so stage info is filled before the base start and setStart
        // run.
        setInGameStageInfo();
        base.StartGame();

        UpdateCameraFov(true);
        m_bIsWin = false;

        // Clears the team-skill motion wait so a new battle does not inherit time counted in the
        // previous one.
        m_fWaitingSkillMotionTime = 0;

        // 게임시작
        UserInfo cUserInfo = UserInfo.getInstance();
        if (cUserInfo == null)
        {
            ReturnUIMain();
            return;
        }

        // With no preloaded allies there is nothing to fight with, so the scene returns to the
        // main UI instead of building waves.
        if (SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count == 0)
            ReturnUIMain();
        else
            setStart();

        // Runs after setStart so the tutorial key list and m_bTutorialPossible are cleared for the
        // new battle, leaving TutorialProcess inactive until something sets the flag again.
        SetTutorialWithInStartGame();

        // Skill activation, skill cast and battle sounds are loaded by category up front so they
        // are ready before combat needs them.
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);

        // Hands control to the next delegate queued under the IN_GAME order type once the battle
        // setup is done.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
    }

    /// <summary>
    /// Returns the zero-based enemy wave index; the wave label in setStart adds 1 when showing it.
    /// </summary>
    public int GetCurWave()
    {
        return m_nCurEnemyWaveStats;
    }

    /// <summary>
    /// Keeps the played stage as the retry stage (so a retry keeps the bought buffs), or clears it
    /// when _bReset is true.
    /// </summary>
    public void SyncStageInfo(bool _bReset)
    {
        GlobalVariables.g_cRetryStageInfo = _bReset ? null : m_cStageInfo;
    }

    /// <summary>
    /// m_bInGameStart is the first gate in Update, so no frame logic runs until this is called; the
    /// play timer restarts from zero here.
    /// </summary>
    public override void SetInGameStart()
    {
        // 인게임 시간 초기화
        m_fPlayElaspedTime = 0f;

        m_bInGameStart = true;
    }



    /// <summary>
    /// 인게임 시작, 적과 아군에 대한 초기화
    /// </summary>
    protected override void setStart()
    {
        // Builds the whole battle: picks a stage detail, loads the background and BGM, creates
        // allies, gathers monster and AI data for all waves, spawns every enemy actor inactive
        // with its HP bar and drop info, and then starts the first wave. Each early return leaves
        // the lists partly built.
        base.setStart();

        UserInfo cUserInfo = UserInfo.getInstance();

        if (m_gObjNGUIObj == null || m_gObjProjectile == null)
        {
            Debug.LogError("Can't get this Objects.");
        }

        if (cUserInfo == null)
        {
            Debug.LogError("Can't get UserInfo.");
        }

        // 게임시작 UI
        Init();
        // The result window from a previous battle is hidden before the new one starts.
        if (m_cResultUI != null)
        {
            m_cResultUI.gameObject.SetActive(false);
        }
        // The ally wave index and the global moving-wave flag restart so Update begins on the
        // first ally list without a wave transition in progress.
        m_nCurAllyWaveStats = 0;
        GlobalVariables.g_bIsMovingWave = false;

        // Battle frames in Update run only after the state is PLAY.
        SetInGameState(eINGAMESTATS.PLAY);

        // 아군/적군/원정대/원정대 몬스터 생성 스테이지 몬스터 정보 불러오기
        GameObject gameObject = null;
        List<ObjectActor> cActorAllyList = null;
        List<ObjectActor> cActorEnemyList = null;
        ObjectActor cActor = null;

        // Fresh lists ensure that actors and drops from an earlier battle in the same scene are
        // not reused.
        m_listDropInfo = new List<InGameMonsterDropItem>();

        m_cActorAllyList = new List<List<ObjectActor>>();
        m_cActorEnemyList = new List<List<ObjectActor>>();

        int nStage = -1;

        // Keeps drawing from the stage's random table until getStage yields a value other than -1
        // and 0; that value is the stage detail key.
        while(nStage == -1 || nStage == 0)
            nStage = m_cStageInfo.getStage(m_cRandGenerator.getRandom());
        m_cStageDetailInfo = ManagerBase<StageManager>.getInstance().getItem<StageDetailInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_DETAIL, nStage);

        // Without a stage detail the setup stops here, leaving the ally and enemy lists empty.
        if (m_cStageDetailInfo == null)
        {
            Debug.Log("Stage is null.");
            return;
        }

        m_fTotalFriendsHP = 0;
        m_fTotalFoeHP = 0;

        if (m_cHeroIconList != null)
        {
            m_cHeroIconList.Init();
        }

        // The background prefab path comes from the drawn stage detail, so different draws of the
        // same stage can load different backgrounds.
        LoadStagePrefab(ref m_cStageDetailInfo.m_strBGImgPath);


		// BGM starts as a coroutine and runs alongside the rest of the setup.
		Coroutine lastPlayBGM = StartCoroutine (StartBGM ());

        // 영웅 정보 불러오기 : 모험
        cActorAllyList = new List<ObjectActor>();

        // SetHeroList fills the ally list around the account's representative character.
        SetHeroList(ref cActorAllyList, cUserInfo.m_cAccountInfo.representChar);

        // 이 리스트는 생성된 개체를 관리하는 일만 해준다. 삭제 X
        m_cActorAllyList.Add(cActorAllyList);

        int nCount = 0;

        //현재 스테이지에 맞는 몬스터 데이터를 가져오기위함..
        Dictionary<int, List<int>> MonsterGroup = new Dictionary<int, List<int>>();

        // MonsterGroup is filled by reference with one monster ID list per wave, keyed by wave
        // number starting at 1.
        InGameLoader.LoadMonster(ref MonsterGroup, m_cStageInfo, eMonsterAppearMode.ADVENTURE);

        if (MonsterGroup == null)
        {
            Debug.Log("global MonsterGroup dictionary is null.");
            return;
        }

        // IsCheckAbleState reads NowAllyList.Count, so the ally list must already be added above.
        if (m_cTeamSkillDirection != null)
        {
            // 순서 중요
            m_cTeamSkillDirection.IsCheckAbleState(NowAllyList.Count);
        }

        if (m_cTopInfo.m_lblNormalStageWave != null)
        {
            // Shows the current wave over the wave count; with three waves the first wave reads
            // "1/3".
            m_cTopInfo.m_lblNormalStageWave.text = string.Format("{0}/{1}", m_nCurEnemyWaveStats + 1, MonsterGroup.Count);
        }

        // The later loops read MonsterGroup[1] through MonsterGroup[m_nTotalWave], so the keys
        // must run from 1 without gaps; a missing key makes the Dictionary indexer throw
        // KeyNotFoundException.
        m_nTotalWave = MonsterGroup.Count;



        MonsterInfo cMonster;

        // 적군 영웅 : 모험
        List<int> lMonsterList = new List<int>();

        // Hero-get rows can replace one wave's monster list for a stage the player has not cleared
        // yet.
        Dictionary<int, HeroGetInfo> heroGetInfoListCopy = ManagerBase<HeroGetManager>.getInstance().getItemsAll<int, HeroGetInfo>();


        int victoryPose = 0;
        int wave = -1;

        // Only rows for the current chapter and stage count are considered. The first such row met
        // while the stage is still uncleared swaps its monster list into the wave named by its
        // WAVE value and ends the loop; when the stage is cleared, no row changes anything.
        foreach (KeyValuePair<int, HeroGetInfo> item in heroGetInfoListCopy)
        {
            if(m_cStageInfo.m_nChapter == item.Value.CHAPTER)
            {
                if( m_cStageInfo.m_nStageCount == item.Value.STAGE_COUNT)
                {
                    // A row whose GROUP_ID equals the group recorded from the previous matching
                    // row is skipped.
                    if (item.Value.GROUP_ID == wave)
                        continue;

                    if(!UserInfo.getInstance().IsClearStage(item.Value.CHAPTER, item.Value.STAGE_COUNT))
                    {
                        victoryPose = item.Value.WAVE;
                        lMonsterList = item.Value.GetMonsters();

                        if(MonsterGroup.ContainsKey(victoryPose))
                        {
                            // The swap happens only if that wave number already exists in
                            // MonsterGroup; otherwise the row's monsters are ignored and the loop
                            // still stops.
                            MonsterGroup[victoryPose]   =  (lMonsterList);
                        }
                        break;
                    }
                    // This point is reached only for a cleared stage, and it records the group so
                    // later rows of the same group are skipped.
                    wave = item.Value.GROUP_ID;
                }
            }
        }


        // 1. 필요한 모든 아이디 뽑아내기
        List<int> lAllMonsterID         = new List<int>();

        List<int> _lAllMonsterList   = null;
        // Collects each positive monster ID once across all waves; for waves {1: [101, 0, 102], 2:
        // [101, 103]} the result is [101, 102, 103], so the table is queried once per monster
        // type.
        for (nCount = 0; nCount < m_nTotalWave; nCount++)
        {
            _lAllMonsterList    =  MonsterGroup[nCount + 1];
            for (int i = 0; i < _lAllMonsterList.Count; i++)
            {
                // IDs of zero or below mark empty slots in a wave and are never looked up.
                if (_lAllMonsterList[i] <= 0)
                {
                    continue;
                }
                if(lAllMonsterID.Contains( _lAllMonsterList[i] ))
                    continue;

                lAllMonsterID.Add(_lAllMonsterList[i]);
            }
        }

        // One bulk lookup for all collected IDs; a null result stops the setup before any enemy is
        // spawned.
        Dictionary<int, MonsterInfo> MonsterInfoGroup = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(lAllMonsterID);

        if (MonsterInfoGroup == null)
        {
            Debug.Log("MonsterInfoGroup is null...");
            return;
        }

        // 2. AI패턴 정보 불러오기
        List<int> lMonsterAIInfoUID = new List<int>();

        for (int i = 0; i < lAllMonsterID.Count; i++)
        {
            int nMonsterID = lAllMonsterID[i];

            if (MonsterInfoGroup.ContainsKey(nMonsterID) == true)
            {
                // Only positive AI pattern UIDs are gathered, matching the check made when
                // patterns are attached below.
                if (MonsterInfoGroup[nMonsterID].m_nAIPatternInfoUID > 0)
                {
                    lMonsterAIInfoUID.Add(MonsterInfoGroup[nMonsterID].m_nAIPatternInfoUID);
                }
            }
        }

        Dictionary<int, AIPatternInfo> MonsterAIPatternGroup = ManagerBase<AIPatternManager>.getInstance().getItems<int, AIPatternInfo>(lMonsterAIInfoUID);

        // The ID list is not needed once both lookups are done.
        lAllMonsterID = null;
        // 3. 웨이브 데이터만큼 만들기
        for (nCount = 0; nCount < m_nTotalWave; nCount++)
        {
            cActorEnemyList = new List<ObjectActor>();
            lMonsterList = MonsterGroup[nCount + 1];
            for (int i=0; i<lMonsterList.Count; i++)
            {
                bool bIsBossMonster = false;

                int nKey = lMonsterList[i];
                // Empty slots are skipped and add nothing to the wave list.
                if (nKey <= 0)
                {
                    continue;
                }
                // 4. 필요한 UID의 MonsterInfo 들을 가상의 MonsterInfo에 매핑시키기
                if (MonsterInfoGroup.ContainsKey(nKey) == false)
                {
                    continue;
                }

                cMonster = new MonsterInfo();
                // Each actor uses the result of Clone rather than the table entry itself.
                cMonster = MonsterInfoGroup[nKey].Clone() as MonsterInfo;

                if(cMonster == null)
                {
                    continue;
                }
                else
                {
                    bIsBossMonster = cMonster.m_bIsBoss;
                }

                float fYDistance = 0.0f;
                // Non-boss monsters load their prefab and get a melee or ranged actor component
                // chosen by the monster's attack type.
                if (bIsBossMonster == false)
                {
                    gameObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cMonster.getResPath(0), "Prefabs/Monsters");

                    if(gameObject == null)
                    {
                        Debug.LogError(cMonster.m_strName + "is null..." + cMonster.getResPath(0));
                    }

                    switch (cMonster.m_eAttackType)
                    {
                        //근거리
                        case COMMONTYPE.eATTACK.MELEED:
                            cActor = gameObject.AddComponent<ObjectMeleeActor>();
                            break;

                        //원거리
                        case COMMONTYPE.eATTACK.RANGED:
                            cActor = gameObject.AddComponent<ObjectRangedActor>();
                            break;
                    }
                }
                else
                {
                    gameObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cMonster.getResPath(0), "Prefabs/Monsters");
                    if (gameObject == null)
                    {
                        Debug.LogError(cMonster.m_strName + "is null..." + cMonster.getResPath(0));
                    }
                    //그레이스 보스 대화창 , 거인이 주는 꼬맹이 ...
                    if(SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS == null)
                    {
                        SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS = GameObject.Instantiate(gameObject) as GameObject;
                        SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.SetActive(false);

                        SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.name = nKey.ToString();
                    }

                    // Categorization picks the actor component for the boss and also writes the
                    // vertical offset into fYDistance by ref.
                    cActor = ActorClassCategorization.Categorization(cMonster, gameObject, ref fYDistance);
                    // 챕터 보스 처리
                    cActor.m_eActorType = eOBJECTACTOR_TYPE.eCHAPTER_BOSS;

                    // 캐릭터의 좌, 우 여부에 따라 카메라가 이동되고, 몬스터가 공격 시, 모션이 어긋나는 문제 때문에 AI를 끄기로 편성함.
                    cActor.m_bUseGlobalCoolTime = false;

                    // A boss stage ends its last wave by switching to EVENT instead of calling
                    // InGameWin directly.
                    m_bIsBossStage = true;
                    if (cActor == null)
                    {
                        Debug.LogError("Labeled Actor is null...");
                        return;
                    }
                }

                if (cActor != null)
                {
                    if (gameObject != null)
                    {
                        // Spawn position: x moves 0.75 per formation step and gains 10 for every
                        // wave after the first; y adds this object's local height to the actor's
                        // offset; z is 0.5 per slot plus 1, so slot 0 sits at z 1 and slot 3 at z
                        // 2.5.
                        gameObject.transform.position = new Vector3(5.25f - 0.75f * (MobBatchInfo.NUM_OF_BATCH_MOB - cMonster.m_nFormation-1) + (nCount == 0 ? 0 : 10f), fYDistance + base.gameObject.transform.localPosition.y, 0.5f * i + 1f);

                        cActor.m_bIsAlly = false;
                        cActor.m_cCharInfo = cMonster;
                        // The GILGAMESH class always takes formation 1, while other monsters take
                        // NUM_OF_BATCH_MOB minus their slot index.
                        if (cActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
                        {
                            cActor.m_nFormation = 1;
                        }
                        else
                        {
                            cActor.m_nFormation = MobBatchInfo.NUM_OF_BATCH_MOB - i;
                        }

                        if (cActor.m_eHeroType != eACTOR_INGAME_TYPE.HERO)
                        {
                            // 이 캐릭터가 슈트를 가지고 있다면...

                            if (cMonster.IsAvatarMonster)
                            {
                                // Monsters flagged as avatars get their weapon look changed by
                                // class, but only when the actor is not of the HERO in-game type.
                                ChangeItemLook.changeMonsterWeapon(ref gameObject, cMonster.m_eClassType);
                            }
                        }

                        // Abilities are set from the cloned record, which is also stored as
                        // m_cCharInfo.
                        cActor.setCharacterAbility(ref cActor.m_cCharInfo);

                        // AI 패턴 패시브 적용, uid 값이 0 이하이면 적용하지 않음
                        if (Settings.USE_AI_PATTERN_TABLE)
                        {
                            // Patterns are attached only when the table switch is on, the UID is
                            // positive and the bulk lookup returned that UID.
                            if (cMonster.m_nAIPatternInfoUID > 0)
                            {
                                if (MonsterAIPatternGroup.ContainsKey(cMonster.m_nAIPatternInfoUID))
                                {
                                    AIPatternInfo cAIInfo = MonsterAIPatternGroup[cMonster.m_nAIPatternInfoUID];

                                    cActor.AddAISkill(cAIInfo);
                                }
                            }
                        }

                        // Totals are refreshed after abilities and AI skills are in place, so
                        // fullHealthPoint below reflects both.
                        cActor.refreshTotalAbillity(true);


                        // Only the wave at the current enemy index adds to the current and total
                        // foe HP; later waves are counted when their wave starts.
                        if (nCount == m_nCurEnemyWaveStats)
                        {
                            m_fCurrFoeHP += cActor.fullHealthPoint;
                            m_fTotalFoeHP += cActor.fullHealthPoint;
                        }

                        // Each enemy's drop is rolled now from the shared random generator and
                        // stored with the actor, so ItemDirection can later find it by ActorID.
                        InGameMonsterDropItem cDropItem = new InGameMonsterDropItem();
                        cDropItem.PreLoadDropItem(this, cActor, cMonster, m_cRandGenerator.getRandom());
                        m_listDropInfo.Add(cDropItem);

                        // The actor is set inactive before init, so no enemy appears until the
                        // wave logic turns it on.
                        gameObject.SetActive(false);
                        bool bCheck = cActor.init();

                        //적 체력바 생성하자
                        createHealthPointBar(ref cActor, i, bIsBossMonster);

                        // Enemies are placed on the in-game model layer.
                        gameObject.layer = LayerMask.NameToLayer("Model(ingame)");
                    }
                }

                // The actor is added even when it is null, so wave lists can hold null entries,
                // which the Update loops test for.
                cActorEnemyList.Add(cActor);
            }

            m_cActorEnemyList.Add(cActorEnemyList);

            cActor = null;
        }

        // AI patterns and actor extensions are set up for all waves before setWave(true) starts
        // the first one.
        initAiPattern();
        ActorExtensionSettings();
        setWave(true);

        // With the test-dummy switch on, the first wave is turned into a single high-HP target.
        if (Settings.INGAME_TEST_DUMMY == true)
        {
            SetTestDummy();
        }

    }

    /// <summary>
    /// Turns the first living enemy of the current wave into a test target and deals every later
    /// living enemy damage equal to its full health. The target gets a TestDummyAbillity holding
    /// its ability, 9999999 HP, zero alpha on materials with a _Smoothness property, an effect
    /// object parented to it and a fixed position of (4, 0, 0).
    /// </summary>
    public void SetTestDummy()
    {
        bool bTestDummySet = false;

        foreach (var item in m_cActorEnemyList[m_nCurEnemyWaveStats])
        {
            ObjectActor Obj = item;
            if (Obj == null || Obj.getStats == eOBJECTACTORSTATS.DEAD)
                continue;

            if (bTestDummySet == true)
            {
                // Every enemy after the target takes damage equal to its own full health.
                Obj.updateDamage(Obj.fullHealthPoint, 0, null, null, false, null, true, true, true, true);
                continue;
            }

            TestDummyAbillity comp = Obj.gameObject.AddComponent<TestDummyAbillity>();
            comp.abillity = Obj.InGameAblillity;
            comp.characterBase = Obj.m_cCharInfo;
            // The ability is re-initialised before its total HP is overwritten, and the actor's
            // current HP is then set to match.
            comp.abillity.init(true);
            comp.abillity.m_fTotalHealthPoint = 9999999f;
            Obj.healthPoint = comp.abillity.m_fTotalHealthPoint;

            bTestDummySet = true;

            Settings.INGAME_TEST_DUMMY = true;

            var objRenderer = Obj.gameObject.GetComponentsInChildren<Renderer>();
            if (objRenderer != null)
            {
                for (int i = 0; i < objRenderer.Length; i++)
                {
                    if (objRenderer[i].material.HasProperty("_Smoothness"))
                    {
                        Color _smoothness = objRenderer[i].material.color;
                        _smoothness.a = 0.0f;
                        objRenderer[i].material.color = _smoothness;
                    }
                }
            }


            // The effect prefab name comes from the resource table entry under "Fairy"; it is
            // attached at the actor's origin.
            GameObject obj = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefabs/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_CHARACTER, "Fairy"));
            obj.transform.parent = Obj.gameObject.transform;
            obj.transform.localPosition = Vector3.zero;

            Vector3 vPos = new Vector3(4, 0, 0);
            Obj.Position = (vPos);

        }
    }

    /// <summary>
    /// The params signature lets it be used as a callback; clearing the flag makes TutorialProcess
    /// return false, so Update stops holding the battle.
    /// </summary>
    public void AutoSkillTutorialDone(params object[] _argList)
    {
        m_bTutorialPossible = false;
    }

    /// <summary>
    /// 인게임 업데이트
    /// </summary>
    private void Update()
    {
        if (m_bInGameStart == false)
        {
            return;
        }

        if (GlobalVariables.g_bIsPause)
        {
            return;
        }

        if (m_cWaveViewer != null)
        {
            return;
        }

        // TutorialProcess returning true skips everything below, including collision and actor
        // updates, for this frame.
        if (TutorialProcess() == true)
        {
            return;
        }

        UpdateActorCollision(false);

        // Every listed state handles its own frame and returns, so the battle tick below runs only
        // in states not listed here, such as PLAY.
        switch (GlobalVariables.g_eInGameState)
        {
            // 이긴 상태
            case eINGAMESTATS.RESULT_SLOW_PLAY:
                {
                    // Time.deltaTime is scaled, so this one-second wait lasts longer in real time
                    // while the result is in slow motion; timeScale is then put back to 1.
                    m_fElaspedTime += Time.deltaTime;
                    if (m_fElaspedTime >= 1f)
                    {
                        Time.timeScale = 1f;
                        m_fElaspedTime = 0f;

                        //ingamestats Check
                        if (m_bIsWin == true)
                        {
                            // A win goes to the congregate step, which leads into the win pose; a
                            // loss goes straight to RESULT.
                            SetInGameState(eINGAMESTATS.WIN_POSE_SET_CONGREGATE);
                        }
                        else
                        {
                            SetInGameState(eINGAMESTATS.RESULT);
                        }

                    }
                }
                return;

            case eINGAMESTATS.WIN_POSE_SET_POSITION:
                {
                    // The counter is zeroed so WIN_POSE_PLAY_NEXT measures its one second from the
                    // start of the pose.
                    m_fElaspedTime = 0;

                    //4명이라는 가정하에 하고 있음

                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][i];
                        if (cActor != null)
                        {
                            if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
                            {
                                // Living allies walk to x = -1 + 0.75 × (3 − formation); formation
                                // 0 ends at 1.25 and formation 3 at -1.
                                cActor.startSortMove(0.5f, -1f + 0.75f * (4 - cActor.m_nFormation - 1));
                            }
                        }
                    }

                    // The victory camera target is the default in-game camera position lowered by
                    // 0.4.
                    Vector3 vTemp = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;

                    vTemp.y -= 0.4f;
                    m_cUpdateCamera.setZoom(0.5f, 1.8f, vTemp); /// 승리포즈용 목적지 카메라

                    SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                }
                return;

            // Advances every living ally's sort move each frame and moves on only once all of them
            // report isSortComplete.
            case eINGAMESTATS.WIN_POSE_PLAY:
                {
                    bool bCheck = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][i];
                        if (cActor != null)
                        {
                            if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
                            {
                                cActor.updateSortMove();
                                if (cActor.isSortComplete == false)
                                {
                                    bCheck = false;
                                }                             
                            }
                        }
                    }

                    if (bCheck)
                    {
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY_NEXT);
                    }
                }
                return;

            case eINGAMESTATS.WIN_POSE_PLAY_NEXT:
                m_fElaspedTime += Time.deltaTime;

                // Waits for the camera zoom to end and then for at least one second on the counter
                // before the result.
                if (!m_cUpdateCamera.isPlayZoom)
                {
                    if (m_fElaspedTime >= 1f)
                    {
                        SetInGameState(eINGAMESTATS.RESULT);
                    }
                }

                return;

            case eINGAMESTATS.WAVE_READY:
                m_fElaspedTime += Time.deltaTime;

                // After one second the next wave is set up, unless a revival direction is playing,
                // in which case the state keeps waiting.
                if(m_fElaspedTime >= 1)
                {
                    if(GlobalVariables.g_bRevivalDirection == false)
                    {
                        setWave(false);
                        m_fElaspedTime = 0;

                        if(m_cHelperIcon != null)
                        {
                            // The helper icon's timer is stopped at each wave change.
                            m_cHelperIcon.m_bTimeStop = true;
                        }

                    }
                }

                return;

            // Allies that are active and still have m_bStartCongregate set keep moving; once none
            // are moving, the camera zooms and the pose starts.
            case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
                {
                    bool bCheck = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        var Obj = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (Obj == null || Obj.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        if (Obj.gameObject.activeSelf == false)
                            continue;

                        if (Obj.m_bStartCongregate == true)
                        {
                            Obj.updateSortMove();
                            bCheck = false;
                        }
                    }

                    if (bCheck)
                    {
                        Vector3 vTemp = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;

                        vTemp.y -= 0.4f;
                        m_cUpdateCamera.setZoom(0.5f, 1.8f, vTemp); /// 승리포즈용 목적지 카메라

                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                    }
                }

                return;

            case eINGAMESTATS.RESULT: //
                {
                    Finish(m_bIsWin);

                    // Switching to NONE right after Finish means Finish runs once per battle.
                    SetInGameState(eINGAMESTATS.NONE);
                }
                return;

            case eINGAMESTATS.MEET_EVENT:
                {
                    // Meet events advance through their handler each frame; with no handler the
                    // state simply idles.
                    if (m_cPerformMeetHandler != null)
                    {
                        m_cPerformMeetHandler.Progress();
                    }
                }
                return;

            case eINGAMESTATS.BOSS_APPEAR:
                {
                    // nothing
                }
                return;
        }

        // After a win or loss has been decided, the battle tick below no longer runs.
        if (m_bIsGameOver)
        {
            return;
        }

        //정상적 플레이 타임 증가
        if (GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY && !GlobalVariables.g_bSpecialDirectionTiming)
        {
            m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;

            if(m_cTopInfo != null)
            {
                m_cTopInfo.SetNormalTimeOutText(m_fPlayElaspedTime);
            }
        }

        // A wave marked idle with no foe HP moves to WAVE_READY only when no special direction is
        // playing, every drop item object is gone, and every enemy of the wave is dead with no
        // active one still in its death animation; any of these returns and retries next frame.
        if (m_bIsIdle == true && m_fCurrFoeHP <= 0)
        {
            if(GlobalVariables.g_bSpecialDirectionTiming == true)
            {
                return;
            }

            for(int i=0; i< m_listDropItemGameObject.Count; ++i)
            {
                if(m_listDropItemGameObject[i] != null)
                {
                    return;
                }
            }

            if (m_cActorEnemyList == null)
            {
                return;
            }

            if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
            {
                return;
            }

            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
            {
                if (m_cActorEnemyList[m_nCurEnemyWaveStats][i] == null)
                {
                    continue;
                }
                if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].getStats != eOBJECTACTORSTATS.DEAD)
                {
                    return;
                }

                if(m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.activeSelf == true)
                {
                    if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].m_bIsDeadPlayAni == true)
                    {
                        return;
                    }
                }
            }

            // The idle flag and drop list are reset so this check does not fire again for the same
            // wave.
            m_bIsIdle = false;
            m_listDropItemGameObject.Clear();

            SetInGameState(eINGAMESTATS.WAVE_READY);

            return;
        }

        // While the party is moving between waves, updateWave drives the frame instead of combat.
        if (GlobalVariables.g_bIsMovingWave == true)
        {
            updateWave();         
        }
        else
        {
            if(CheckChoreBeforeBattle() == true)
            {
                return;
            }

            // 안해주면 오류날 위험이 있서서 null체크 해준다
            if (m_cActorAllyList == null || m_cActorEnemyList == null)
            {
                return;
            }

            int nAllyAliveCount = 0;
            bool bIsPoseTime = true;
            ObjectActor onlyAllyHeroAvatarActor = null;
            bool bAllyActionStart = true;

            m_fCurrFriendsHP = 0;
            // Ticks each living ally, keeps each HP bar current and records whether anyone is
            // mid-attack.
            for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
            {
                ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][i];
                if (cActor != null)
                {
                    if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
                    {
                        // Hired allies that are inactive are skipped entirely.
                        if (cActor.m_bIsEmployed && cActor.gameObject.activeSelf == false)
                            continue;

                        cActor.updateObject();

						// Only non-hired allies add to friendly HP, so the defeat check below
						// ignores hired allies that are still alive.
						if(cActor.m_bIsEmployed == false)
							m_fCurrFriendsHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                        // 체력바 업데이트
                        m_cHeroIconList.SetHeroHP(cActor.m_nUIIconIndex, (int)cActor.healthPoint, (int)cActor.fullHealthPoint);

						// After the loop this holds the last living ally processed, which is the
						// only one when exactly one is alive.
						onlyAllyHeroAvatarActor = cActor;

						// 아군 쌉-캐까기에 대한 대처코딩
						if (bIsPoseTime == true )
						{
							if ((int)cActor.CurrAnimeClip >= (int)eANIMATIONCLIP.Attack_001)
							{
								if ((int)cActor.CurrAnimeClip <= (int)eANIMATIONCLIP.None)
								{
									bIsPoseTime = false;
									// 현재 어떤 공격 동작 중이니 나머지 조건들을 건드리지 않는다.
								}
							}
						}


						// Hired allies count as alive here, even though their HP is left out of
						// the friendly total.
						nAllyAliveCount++;
					}
                }
            }

			// With one ally left below half HP the warning runs; at half HP or more the warning
			// object is only hidden, since HP can recover.
			if(nAllyAliveCount == 1)
			{                    
				if(onlyAllyHeroAvatarActor != null)
				{
					if(onlyAllyHeroAvatarActor.CurrentHPProb < 0.5f)
					{
						UpdateWarning();									
					}
					else
					{
						// HP가 차오를 수 있기 때문에 데드가 아니라고 판단 될때는 숨기기만 해주자.
						m_gObjWarning.SetActive(false);
					}
                }
			}

            if (m_cActorEnemyList == null)
            {
                return;
            }

            if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
            {
                return;
            }

            // Foe HP is rebuilt each frame from living enemies of the current wave while they are
            // ticked.
            m_fCurrFoeHP = 0;
            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
            {
                var Obj = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

                if (Obj == null || Obj.getStats == eOBJECTACTORSTATS.DEAD)
                    continue;

                m_fCurrFoeHP += Obj.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                Obj.updateObject();
            }

            // 팀 스킬 사용시 애니메이션이 무조건 3초 플레이 되도록 임시처리, 배치가 워낙 짧아 이전 팀스킬까지 몰아서 넘어가는 문제.
            if (m_fCurrFoeHP <= 0 && !bIsPoseTime == true)
            {
                m_fWaitingSkillMotionTime += Time.deltaTime * Time.timeScale;

                if (m_fWaitingSkillMotionTime > 3)
                {
                    bIsPoseTime = true;
                    m_fWaitingSkillMotionTime = 0;
                }
            }

			// 팀스킬 모션 중지, 시간 정지 등의 이벤트가 발생할 때에는 기다린다.
			if (m_fCurrFoeHP <= 0 && bIsPoseTime == true && !GlobalVariables.g_bSpecialDirectionTiming)
			{
				m_fCurrFoeHP = 0;                   

                for(int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                {
                    var Obj = m_cActorAllyList[m_nCurAllyWaveStats][i];
                    if(Obj == null)
                    {
                        continue;
                    }
                    if (Obj.getStats == eOBJECTACTORSTATS.DEAD)
                    {
                        continue;
                    }

                    Obj.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                }

				//마지막 웨이브를 끝냈으면
				if (m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
				{
                    // The EVENT check keeps the boss ending from running twice; a boss stage
                    // switches to EVENT and plays the death direction of the dead chapter boss.
                    if (GlobalVariables.g_eInGameState != eINGAMESTATS.EVENT)
                    {
                        if (m_bIsBossStage)
                        {
                            SetInGameState(eINGAMESTATS.EVENT);

                            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
                            {
                                var Obj = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                                if (Obj != null)
                                {
                                    if (Obj.getStats == eOBJECTACTORSTATS.DEAD && Obj.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
                                    {
                                        Obj.DeadDirection();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-boss stage ends at once: the game is marked over and InGameWin
                            // runs.
                            m_bIsGameOver = true;
                            InGameWin();
                        }
                    }
                }
                else
                {
                    // 다시한번 상태 확인
                    m_bIsIdle = true;
                }
                return;
            }

            // 패배
            if (m_fCurrFriendsHP <= 0)
            {
                m_fCurrFriendsHP = 0;
                for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
                {
                    var Obj = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                    if (Obj != null)
                    {
                        if (Obj.getStats != eOBJECTACTORSTATS.DEAD)
                        {
                            Obj.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                        }
                    }
                }

                setResult(false);
                m_bIsGameOver = true;
            }
            else
            {
                int nCameraMode = 0;

                if (bAllyActionStart == true)
                {
                    nCameraMode = 3;
                }
                else
                {
                    nCameraMode = 4;
                }

                // The battle camera walk runs every frame while both sides are still fighting.
                startBattleCameraWalk((eCAMERAWALKSTATS)nCameraMode);
            }
        }
    }

    #region Record

    /// <summary>
    /// Closes a battle: resets disposable buffs on a win, restores characters, builds display and
    /// logged reward lists, and on a win sends the stage result packet whose success reply calls
    /// EndGame and whose failure returns to the main UI; a loss calls EndGame directly.
    /// </summary>
    private void Finish(bool _bIsWin)
    {
        if (_bIsWin)
        {
            BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().ResetDisposableBuff();
        }

        //부모님의 Finish함수를 호출못해서 임의적으로 만든 함수, 캐릭터 자동회복.
        InGameFinish();

        if (m_cResultUI == null)
        {
            Debug.LogError("ResultUI is null.");
            return;
        }

        List<Dictionary<string, object>> rewardItemList = new List<Dictionary<string, object>>();
        // 보여주기용 아이템
        Dictionary<int, int> dicClearReward = new Dictionary<int, int>();

        if(m_cResultUI != null)
        {
            // The result UI decides the shown rewards for the win or loss, and GetGainItem turns
            // them into the item list sent in the packet.
            dicClearReward = m_cResultUI.setRewardResult(_bIsWin);
        }

        //로그용
        InGameLoader.GetGainItem(ref dicClearReward, ref rewardItemList);

        m_bIsWin = _bIsWin;

        if (m_bIsWin)
        {
            // 기여도 체크용도
            List<int> lPlayingCharacterUID = new List<int>();

            // UIDs of allies with a positive character UID are sent for contribution tracking.
            for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
            {
                if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cCharInfo != null)
                {
                    if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cCharInfo.m_nUID > 0)
                    {
                        lPlayingCharacterUID.Add(m_cActorAllyList[m_nCurAllyWaveStats][i].m_cCharInfo.m_nUID);
                    }
                }
            }

            ChapterInfo cChapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_CHAPTER, GlobalVariables.g_nCurrentChapter);

            // The badge is 1 on the chapter's last stage; in a chapter of 16 stages, stage 16
            // gives 1 and stage 15 gives 0.
            int nStageBadge = (GlobalVariables.g_nCurrentStageNumber >= cChapter.GetStageListCount()) ? 1 : 0;

            // 정상 보상
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(ProtocolRequestPacketType.PLAY_NORMAL_RES, EndGame);
            SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(ProtocolRequestPacketType.PLAY_NORMAL_RES, ReturnUIMain);

            SingletonTemplate<NetworkInstance>.Instance.sendPacket(ProtocolRequestPacketType.PLAY_NORMAL_RES,
                lPlayingCharacterUID,
                1, // 성공 여부
                m_cStageInfo.m_nUID, // 스테이지UID
                nStageBadge, // 챕터 마지막 스테이지 여부
                m_cResultUI.m_nTotalMoney,
                (int)m_fPlayElaspedTime, // 진행 시간
                rewardItemList // 아이템 보상
                );
        }
        else
        {
            // A loss skips the server and calls EndGame with zeros, so the rank parsed from its
            // third argument is 0.
            EndGame(0, 0, 0, 0, 0, null);
        }
    }

    /// <summary>
    /// Predicts whether the given hero would change level from this stage's monster experience,
    /// after the living non-hired allies' experience bonus, event buffs and the level-gap bonus,
    /// with the result capped at the character maximum level.
    /// </summary>
    bool IsCharacterLevelUp(InvenHeroInfo _cInven)
    {
        int nExp = InGameLoader.m_cInGameMain.GetStageMonsterExp();

        ObjectActor cActor;
        float fTmpPercent = 0;
        // Reads the first ally list on the loader's main instance, skipping null, hired and dead
        // allies.
        for (int i = 0; i < InGameLoader.m_cInGameMain.m_cActorAllyList[0].Count; i++)
        {
            cActor = InGameLoader.m_cInGameMain.m_cActorAllyList[0][i];

            if (cActor == null)
                continue;
            if (cActor.m_bIsEmployed == true || cActor.getStats == eOBJECTACTORSTATS.DEAD)
                continue;

            fTmpPercent += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.EXP_BONUS_PER);
        }

        // EXP_BONUS_PER is in thousandths: a sum of 150 on 100 experience adds (int)15, giving
        // 115.
        nExp += (int)(nExp * (fTmpPercent / 1000.0f));
        // Event buffs for character experience add their percentages together; a null list adds
        // nothing.
        var tempList = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.CHAR_EXP);
        int nPer = 0;
        if (tempList != null)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                nPer += tempList[i].m_nBuffPer;
            }
        }
        

        InGameMain cMainIngame = InGameLoader.m_cInGameMain as InGameMain;
        if(cMainIngame != null && nExp > 0)
        {
            // Example: team level 30 and hero level 25 give 3, and heroes within two levels of the
            // team give zero or less and no gap bonus.
            int nMaxGap = cMainIngame.m_nTeamLevel - _cInven.level -2;//이전 협의 할 때 cUserInfo.m_cAccountInfo.level로 하기로 했음..차이 2보다 클 경우 더 이상 계산 X 
            int nLevelGap = 0;
            if(nMaxGap > 0)
            {
                // The gap bonus is 13 percent per level plus 20, capped at 514, which is reached
                // from a gap of 38 onward; a gap of 3 gives 59.
                nLevelGap = nMaxGap * 13 + 20;
                int nMaxLevelGap = 514;
                if (nLevelGap >= nMaxLevelGap)
                    nLevelGap = nMaxLevelGap;
            }


            int nTotalPer = nPer + nLevelGap;
            if(nTotalPer >0)
            {
                // Percentages round up: 115 experience with 10 event percent and 59 gap percent
                // adds ceil(115 × 0.69) = 80, giving 195.
                nExp += Mathf.CeilToInt(nExp * nTotalPer * 0.01f);
            }
            
        }

        //레벨이 어찌될 것인가? 
        int nGetTotalEXP = 0;
        bool bIsMax = false;
        // Level 0 is treated as 1 before asking GetNextLevel for the level reached with the summed
        // experience.
        int nCurrLevel = Mathf.Max( 1, _cInven.level );
        int nLevel = UIHeroResult.GetNextLevel(nCurrLevel, _cInven.exp + nExp, ref nGetTotalEXP, ref bIsMax);

        // The predicted level is capped at the character maximum, so a hero already at the cap
        // reports no level-up.
        nLevel = Mathf.Min(ManagerBase<ExpManager>.getInstance().getMaxLevel(ExpManager.TYPE_CHAR_EXP), nLevel);

        if(_cInven.level != nLevel)
        {
            return true;
        }

        return false;
    }


    void EndGameSendPacket(params object[] _agrlist)
    {
        
    }

    /// <summary>
    /// Rank set by EndGame from the server reply, or 0 after a loss.
    /// </summary>
    public int GetCurrentRank()
    {
        return m_nRank;
    }

    /// <summary>
    /// Reloads the test scene half a second later so test runs repeat.
    /// </summary>
    IEnumerator RestartTestScene()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("IngameTest");
    }

    /// <summary>
    /// Handles the result reply. It cleans up actors, parses the rank and other values from the
    /// arguments, shows the result screen with sound, starts the win or lose tutorial, updates
    /// skill-use achievement guides and restores normal time scale. Test runs restart the test
    /// scene instead.
    /// </summary>
    private void EndGame(params object[] _agrlist)
    {
        //테스트 하는중이니 끝나면 다시 하기!
        if ( InGameStarter.m_bTest == true )
        {
            Coroutine lastRunGame = StartCoroutine(RestartTestScene());
            return;
        }

        // Actor cleanup runs before the argument checks, so it happens even when the reply carries
        // no data.
        GameEndActorProcess();

        if (_agrlist == null)
        {
            return;
        }
        // Only the first three arguments are tested for null; the fourth and fifth are parsed for
        // the result screen as well.
        if(_agrlist[0] == null || _agrlist[1] == null || _agrlist[2] == null)
        {
            return;
        }
        m_nRank = int.Parse(_agrlist[2].ToString());

        if (m_cResultUI == null)
        {
            Debug.LogError("ResultUI is null.");
            return;
        }

        PlayInGameResultSound(m_bIsWin);

        m_cResultUI.gameObject.SetActive(true);

        // Argument 1, the rank, arguments 3 and 4, and the account level and experience from the
        // start of the battle feed the result screen.
        m_cResultUI.ShowResult(m_bIsWin, m_cResultUI.m_nTotalExp, int.Parse(_agrlist[1].ToString()), m_nRank, int.Parse(_agrlist[3].ToString()), int.Parse(_agrlist[4].ToString()), m_nInGameStartAccountLevel, m_nInGameStartAccountExp);

        if (m_bIsWin == true)
        {
            CheckTutorialAsWin();
        }
        else
        {
            CheckTutorialAsLose();
        }

        // Team-skill and normal-skill use counts are reported to the adventure achievement guide
        // only when above zero.
        if(m_nTeamSkillUseCount > 0)
        {
            ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.ADVENTURE, AchievementGuideInfo.eConditionType.ATTRIBUTE_SKILL, AchievementGuideInfo.eActionType.MANUAL_SKILL_USAGE_COUNT, m_nTeamSkillUseCount);
        }

        if(m_nNormalSkillUseCount > 0)
        {
			ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.ADVENTURE, AchievementGuideInfo.eConditionType.ACTIVE_SKILL_OF_SKILLARMOR, AchievementGuideInfo.eActionType.MANUAL_SKILL_USAGE_COUNT, m_nNormalSkillUseCount);
        }

        // Time scale is reset in case the battle ended in slow motion.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Starts at most one tutorial after a win, chosen by chapter and stage count. Each branch also
    /// needs the tutorial to still exist, and in chapter 1 the else-if order decides which check
    /// wins.
    /// </summary>
    void CheckTutorialAsWin()
    {
        if (m_cStageInfo.m_nChapter == 1)
        {
            #region 1-3
            if (m_cStageInfo.m_nStageCount == 3 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_NEXT_STAGE))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_NEXT_STAGE);
            }
            #endregion
            #region 1-6
            else if (m_cStageInfo.m_nStageCount == 6 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.STORE))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.STORE);
            }
            #endregion
            #region 1-7
            else if (m_cStageInfo.m_nStageCount == 7 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_AUTO_EQUIP))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_AUTO_EQUIP);
            }
            #endregion
            #region 1-8
            else if (UserInfo.getInstance().IsClearStageAtFirst(1, 8) && UserInfo.getInstance().m_cAccountInfo.nickName == null)
            {
                TutorialManager.Instance.GetHardCodingTutorial().ReadyToSetNickName();
            }
            #endregion
            #region 1-9
            else if (m_cStageInfo.m_nStageCount == 9 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_HERO_HOUSE))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_HERO_HOUSE);
            }
            #endregion
            #region 1-10
            else if (m_cStageInfo.m_nStageCount == 10 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_SKILL_LEVEL))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_SKILL_LEVEL);
            }
            #endregion
            #region 1-12
            else if (m_cStageInfo.m_nStageCount == 12 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DEFENCE_MODE))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DEFENCE_MODE);
            }
            #endregion
            #region 1-14
            else if (m_cStageInfo.m_nStageCount == 14 && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.AUTO_EQUIP_II))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.AUTO_EQUIP_II);
            }
            #endregion
            #region 1-15
            else if (m_cStageInfo.m_nStageCount == 15 && UserInfo.getInstance().IsClearStageAtFirst(1, 15))
            {
                AchievementData cInfo = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.RAINBOW_STAR_COUNT, 1);

                if (cInfo != null && !cInfo.m_bIsCompleted)
                {
                    // Projected rainbow total: the chapter count minus this stage's stored stars
                    // plus the stars this rank gives; with 40, 1 and 3 the total is 42.
                    int nCurStarCount = UserInfo.getInstance().nGainStarCount(m_nRank);

                    int nTotalRainbowStarCount = UserInfo.getInstance().getChapterStarCount(UserInfo.eSTARTYPE.RAINBOW_FIRST, UserInfo.eSTARCONDICTION.HAVESTAR);
                    nTotalRainbowStarCount -= UserInfo.getInstance().getStageStarCount(1, m_cStageInfo.m_nStageCount, UserInfo.eSTARTYPE.RAINBOW_FIRST);
                    nTotalRainbowStarCount += nCurStarCount;

                    // The rainbow tutorial starts only when that projected total reaches the
                    // achievement's maximum star gain.
                    bool bIsMaxGain = ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(eAchieveKeyType.RAINBOW_STAR_COUNT, (int)UserInfo.eSTARTYPE.RAINBOW_FIRST, nTotalRainbowStarCount);

                    if (bIsMaxGain)
                    {
                        TutorialManager.Instance.GetHardCodingTutorial().ReceiveRainbowStarsAndEquip();
                    }
                }
            }
            #endregion
            #region 마지막
            else if (m_cStageInfo.m_bLastStage && TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_A))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.EQUIP_JEWEL_A);
            }
            #endregion
            #region 예외
            else
            {
                // For other chapter 1 stages the star tutorial runs when the projected total
                // reaches the maximum; when the achievement is missing or already completed, the
                // tutorial is marked done so it is not offered again.
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.RECEIVE_YELLOW_STARS))
                {
                    AchievementData cInfo = ManagerBase<AchievementManager>.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.YELLOW_STAR_COUNT, 1);

                    if (cInfo != null && !cInfo.m_bIsCompleted)
                    {
                        // 현재 스테이지에 대해 새롭게 얻은 별 수
                        int nCurStarCount = UserInfo.getInstance().nGainStarCount(m_nRank);

                        int nTotalYellowStarCount = UserInfo.getInstance().getChapterStarCount(UserInfo.eSTARTYPE.RAINBOW, UserInfo.eSTARCONDICTION.HAVESTAR);
                        nTotalYellowStarCount -= UserInfo.getInstance().getStageStarCount(1, m_cStageInfo.m_nStageCount, UserInfo.eSTARTYPE.RAINBOW);
                        nTotalYellowStarCount += nCurStarCount;

                        bool bIsMaxGain = ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(eAchieveKeyType.YELLOW_STAR_COUNT, (int)UserInfo.eSTARTYPE.RAINBOW, nTotalYellowStarCount);

                        if (bIsMaxGain)
                        {
                            TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.RECEIVE_YELLOW_STARS);
                        }
                    }
                    else
                    {
                        TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.RECEIVE_YELLOW_STARS);
                    }
                }
            }
            #endregion
        }
        else if (m_cStageInfo.m_nChapter == 2)
        {
            #region 2-1
            // Chapters 2 and 3 map single stage counts to one tutorial each and start it only if
            // it still exists.
            if (m_cStageInfo.m_nStageCount == 1)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_ENCHANT_ITEM))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_ENCHANT_ITEM);
            }
            #endregion
            #region 2-3
            else if (m_cStageInfo.m_nStageCount == 3)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DAILY_MISSION))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DAILY_MISSION);
            }
            #endregion
            #region 2-4
            else if (m_cStageInfo.m_nStageCount == 4)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_RAID))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_RAID);
            }
            #endregion
            #region 2-6
            else if (m_cStageInfo.m_nStageCount == 6)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_ARENA))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_ARENA);
            }
            #endregion
            #region 2-9
            else if (m_cStageInfo.m_nStageCount == 9)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_TRAINING))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_TRAINING);
            }
            #endregion
            #region 2-12
            else if (m_cStageInfo.m_nStageCount == 12)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.INFINITY_TOWER))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.INFINITY_TOWER);
            }
            #endregion
            #region 2-16
            else if (m_cStageInfo.m_nStageCount == 16)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE);
            }
            #endregion
        }
        else if (m_cStageInfo.m_nChapter == 3)
        {
            #region 3-6
            if (m_cStageInfo.m_nStageCount == 6)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.GUILD))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.GUILD);
            }
            #endregion
            #region 3-16
            else if (m_cStageInfo.m_nStageCount == 16)
            {
                if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_POLISHING))
                    TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.REWARD_POLISHING);
            }
            #endregion
        }
    }

    /// <summary>
    /// Starts a guidance tutorial after a loss according to stage ranges in chapters 2 to 5, so
    /// failing players are pointed to a matching upgrade.
    /// </summary>
    void CheckTutorialAsLose()
    {
        if (m_cStageInfo.m_nChapter == 2)
        {
            #region 2-1 ~ 2-8 등급구슬 직접강화하기 전까지
            if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_EQUIP_JEWEL) &&
                (m_cStageInfo.m_nStageCount >= 1 && m_cStageInfo.m_nStageCount <= 8))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_EQUIP_JEWEL);
            }                
            #endregion
            #region 2-9 ~ 2-16
            else if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_ATTRIBUTE_SKILL) &&
                (m_cStageInfo.m_nStageCount >= 9 && m_cStageInfo.m_nStageCount <= 16))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_ATTRIBUTE_SKILL);
            }
            #endregion
        }
        else if (m_cStageInfo.m_nChapter == 3)
        {
            #region 3-1 ~ 3-9
            if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_ENCHANT_ITEM) &&
                (m_cStageInfo.m_nStageCount >= 1 && m_cStageInfo.m_nStageCount <= 9))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_ENCHANT_ITEM);
            }
            #endregion
            #region 3-10 ~ 3-16
            else if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_MARDON_DUNGEON) && 
                (m_cStageInfo.m_nStageCount >= 10 && m_cStageInfo.m_nStageCount <= 16))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_MARDON_DUNGEON);
            }
            #endregion
        }
        else if (m_cStageInfo.m_nChapter == 4)
        {
            #region 4-1 ~ 4-16
            if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_ENCHNAT_SKILL_ARMOR) && 
                (m_cStageInfo.m_nStageCount >= 1 && m_cStageInfo.m_nStageCount <= 16))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_ENCHNAT_SKILL_ARMOR);
            }
            #endregion
        }
        else if (m_cStageInfo.m_nChapter == 5)
        {
            #region 5-1 ~ 5-16
            if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_POLISHING) &&
                (m_cStageInfo.m_nStageCount >= 1 && m_cStageInfo.m_nStageCount <= 16))
            {
                TutorialManager.Instance.OnProcess((int)TutorialInfo.eIndex.DIRECT_POLISHING);
            }
            #endregion
        }
    }

    #endregion

    /// <summary>
    /// Updates totals when an actor dies. An ally's HP leaves the friendly total and its bar drops
    /// to zero. An enemy's HP leaves the foe total; a chapter boss also sets the loader's boss-dead
    /// flag and grays and disables the pause button, and the enemy's drops are played.
    /// </summary>
    public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
    {
        if (_bAlly)
        {
            m_fTotalFriendsHP -= _cActor.fullHealthPoint;

            //체력바 관련
            m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0, (int)_cActor.fullHealthPoint);
        }
        else
        {
            m_fTotalFoeHP -= _cActor.fullHealthPoint;

            // 보스 사망체크
            int nCount = 0;
            if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
            {
                InGameLoader.m_bIsBossDead = true;

                if (InGameLoader.m_cInGameMain.m_goPauseBtnUI != null)
                {
                    UISprite cpopUpBtn = InGameLoader.m_cInGameMain.m_goPauseBtnUI.GetComponentInChildren<UISprite>();
                    if (cpopUpBtn != null)
                    {
                        cpopUpBtn.color = Color.gray;

                        // The BoxCollider sits on the sprite's parent object, so disabling it
                        // stops pause input.
                        BoxCollider cpopUpBtnBoxCollider = cpopUpBtn.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
                        if (cpopUpBtnBoxCollider != null)
                            cpopUpBtnBoxCollider.enabled = false;
                    }
                }
            }

            // Counts drop objects still on the field; any count above zero turns on the drop
            // delay.
            for(int i=0; i<m_listDropItemGameObject.Count; ++i)
            {
                if(m_listDropItemGameObject[i] != null)
                {
                    nCount++;
                }
            }

            m_bDropDelay = nCount > 0 ? true : false;

            if (m_bDropDelay == true)
            {
                // With earlier drops still out, only the item direction runs, after 0.1 seconds;
                // with none, item and gold directions run at once.
                Coroutine lastRunGame = StartCoroutine(DropItemDirection(_cActor, _vPos));
            }
            else
            {
                ItemDirection(ref _cActor, ref _vPos);
                GoldDirection(ref _cActor, ref _vPos);
            }
        }
    }

    /// <summary>
    /// Waits 0.1 seconds so this drop does not start in the same frame as the ones already on the
    /// field.
    /// </summary>
    IEnumerator DropItemDirection(ObjectActor _cActor, Vector3 _vPos)
    {
        yield return new WaitForSeconds(0.1f);
        ItemDirection(ref _cActor, ref _vPos);
    }

    /// <summary>
    /// Finds the drop preloaded for this actor by ActorID, plays it at the actor's original height
    /// and adds its money to the earned gold. The loop stops at the first match.
    /// </summary>
    void ItemDirection(ref ObjectActor _cActor, ref Vector3 _vPos)
    {
        for (int i = 0; i < m_listDropInfo.Count; ++i)
        {
            if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
            {
                InGameMain cInGameMain = this;
                if (cInGameMain != null)
                {
                    if (_cActor.m_cCharInfo != null)
                    {
                        _vPos.y = _cActor.OriginPosY;
                        // Each drop sits 0.1 further along z than the previous one; with the
                        // counter at 5 z is -6.0, and the counter increments on every call.
                        _vPos.z = -6.5f + ((DROP_ITEM_Z_COUNT++) * 0.1f);

                        m_listDropInfo[i].DropItemDirection(cInGameMain, _vPos);

                        m_nEarnGold += m_listDropInfo[i].m_nMoney;
                    }
                }
                
                break;
            }
        }
    }

    IEnumerator DropGoldDirection(ObjectActor _cActor, Vector3 _vPos)
    {
        yield return new WaitForSeconds(0.15f);
    }
    
    /// <summary>
    /// Uses the same ActorID match as ItemDirection but places gold at a fixed z of -6.0.
    /// </summary>
    void GoldDirection(ref ObjectActor _cActor, ref Vector3 _vPos)
    {
        for (int i = 0; i < m_listDropInfo.Count; ++i)
        {
            if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
            {
                if (_cActor.m_cCharInfo != null)
                {
                    _vPos.y = _cActor.OriginPosY;
                    _vPos.z = -6.0f;

                    DropGoldInGame(ref _vPos);
                }
                break;
            }
        }
    }


    //========================================================================

    //팀 스킬이면 모든 actor에서 일어나는 거고
    //일반 스킬이면 캐릭터마다 일어난다
    public override void OnSkill(int _nIndex, int _nFormation)
    {
        if (m_eTutorialStage == eTutorialStage.HARDCODING_TUTORIAL_FIRSTSKILL
            || m_eTutorialStage == eTutorialStage.HARDCODING_TUTORIAL_SECONDSKILL)
        {
            if (m_eTutorialStage == eTutorialStage.HARDCODING_TUTORIAL_FIRSTSKILL)
            {
                HardCodingTutorial cHardCoding = TutorialManager.Instance.GetComponent<HardCodingTutorial>();
                
                if (cHardCoding != null)
                {
                    cHardCoding.StartSkillTutorial_2();
                }
            }
            else
            {
                m_bMustSkillTutorial = false;
            }

            m_eTutorialStage = eTutorialStage.NONE;
        }
        else if (m_bMustSkillTutorial)
        {
            return;
        }

        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
        {
            if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_bIsEmployed)
                continue;
            if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cInvenHeroInfo.m_nFormation != _nFormation)
                continue;
            if (m_cActorAllyList[m_nCurAllyWaveStats][i].OnSkill(_nIndex))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Reports the active meet event's type, or NONE when no handler exists.
    /// </summary>
    public ePerformType eNowMeetType()
    {
        if (m_cPerformMeetHandler != null)
        {
            return m_cPerformMeetHandler.GetPerformType();
        }

        return ePerformType.NONE;
    }


    void SetForceDirect()
    {
    }

    /// <summary>
    /// 웨이브 직전 튜토리얼 체크
    /// </summary>
    void SetTutorialWithInStartGame()
    {
        m_lTutorialKeys.Clear();
        m_bTutorialPossible = false;
    }

    bool CheckChoreBeforeBattle()
    {
        if (!m_bTutorialPossible)
        {
            return false;
        }

        return false;
    }

    public void SkillCoolDone(UISkillButton _cButton)
    {
        if (_cButton == null)
        {
            return;
        }
    }

    /// <summary>
    /// Returns true when the tutorial owns this frame and Update must stop. It passes frames
    /// through when no tutorial is possible or the stage is NONE, holds the battle during the
    /// hardcoded skill stages and any stage not handled here, and loops between GET_TUTORIAL and
    /// TIP_WAIT until no tutorial item is left.
    /// </summary>
    bool TutorialProcess()
    {
        if (m_bTutorialPossible == false)
        {
            return false;
        }

        switch (m_eTutorialStage)
        {
            case eTutorialStage.HARDCODING_TUTORIAL_FIRSTSKILL:
            case eTutorialStage.HARDCODING_TUTORIAL_SECONDSKILL:
            case eTutorialStage.HARDCODING_TUTORIAL_AUTOSKILL:
                {
                    return true;
                }

            case eTutorialStage.NONE:
                {
                    return false;
                }

            // 튜토리얼 아이템을 얻었다.
            case eTutorialStage.GET_TUTORIAL:
                {
                    // 최상단에 있는 튜토리얼을 가져온다.
                    TutorialInfo cItem = TutorialManager.Instance.PeekTutorialInfo(m_eCurrentTutorial, 0);
                    if (cItem != null)
                    {
                        // When the trigger succeeds, every living ally and enemy goes idle, the
                        // item is kept, the state becomes WAIT and input is blocked while the tip
                        // shows.
                        if (TutorialManager.Instance.TriggerTutorial(m_eCurrentTutorial, cItem.m_nOrder) == true)
                        {
                            for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                            {
                                var Obj = m_cActorAllyList[m_nCurAllyWaveStats][i];
                                if (Obj != null)
                                {
                                    if (Obj.getStats != eOBJECTACTORSTATS.DEAD)
                                    {
                                        Obj.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                                    }
                                }
                            }

                            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
                            {
                                var Obj = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                                if (Obj != null)
                                {
                                    if (Obj.getStats != eOBJECTACTORSTATS.DEAD)
                                    {
                                        Obj.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                                    }
                                }
                            }

                            //일단 인게임 멈추다.
                            m_cTutorialItem = cItem;
                            m_eTutorialStage = eTutorialStage.TIP_WAIT;
                            SetInGameState(eINGAMESTATS.WAIT);
                            TutorialManager.Instance.EnableEventBlock(true);
                            return true;
                        }
                    }

                    //다음꺼에 대한 정보가 없으니 일단 초기화 시킨당
                    m_eCurrentTutorial = TutorialInfo.eIndex.NONE;
                    SetInGameState(eINGAMESTATS.PLAY);
                    m_eTutorialStage = eTutorialStage.NONE;
                    m_bTutorialPossible = false;
                }
                break;

            // 대화 튜토리얼
            case eTutorialStage.TIP_WAIT:
                {
                    // tip에 대한 selelct 화면이 빠진 상태이면
                    if (TutorialManager.Instance.ON_TUTORIAL == false)
                    {
                        // 최상단에 있는 튜토리얼을 가져온다.
                        TutorialInfo cItem = TutorialManager.Instance.PeekTutorialInfo(m_eCurrentTutorial, 0);
                        // 튜토리얼이 는다.
                        if (cItem != null)
                        {
                            m_eTutorialStage = eTutorialStage.GET_TUTORIAL;
                        }
                        else
                        {
                            //다음꺼에 대한 정보가 없으니 일단 초기화 시킨당
                            m_eCurrentTutorial = TutorialInfo.eIndex.NONE;
                            SetInGameState(eINGAMESTATS.PLAY);
                            m_eTutorialStage = eTutorialStage.NONE;
                            m_bTutorialPossible = false;
                        }
                    }
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// On scene teardown the loader's main instance keeps its stage as the retry stage before the
    /// base cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        // 튜토리얼 연결 실질적으로 Ingame에서.
        InGameMain cInGameMain = InGameLoader.m_cInGameMain as InGameMain;
        if (cInGameMain != null)
        {
            cInGameMain.SyncStageInfo(false);
        }

        base.OnDestroy();
    }
    
}
