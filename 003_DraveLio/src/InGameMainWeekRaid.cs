/*
 * Runs one weekly raid battle. StartGame raises the join count and calls setStart, which resolves
 * the raid, stage and a randomly chosen stage detail, then builds the hero list and one enemy list
 * per wave, all hidden until ActorVisible shows them a frame later. Update is gated by the event,
 * start, pause and wave-viewer flags, and then drives a state machine through combat, wave
 * changes, the win pose and the result. UpdateBossInfo turns drops in the summed foe HP into the
 * boss bar width, a percentage and a score. Finish sends the result to the server and registers
 * EndGame and ReturnUIMain as its success and failure callbacks.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class InGameMainWeekRaid : InGameMainBase
{
    /// <summary>
    /// Raid table row looked up by GlobalVariables.g_nWeekRaidTargetUID in setStart. If it is null
    /// there, setStart returns before any actors are built.
    /// </summary>
    private WeekRaidInfo m_cWeekRaidInfo;

    /// <summary>
    /// In setStart this sprite is only read for its width. The bar that is actually resized is
    /// m_cTopInfo.m_sprBossHP.
    /// </summary>
    public UISprite m_sprBossHP;

    /// <summary>
    /// Localized label placed before the score number in the score text.
    /// </summary>
    private string m_strCurrent;
    /// <summary>
    /// Localized label placed after the score number in the score text.
    /// </summary>
    private string m_strPoint;

    /// <summary>
    /// Pixel width of the boss bar at 100% foe HP. The 720 default is replaced by m_sprBossHP.width
    /// in setStart when that sprite is assigned.
    /// </summary>
    private int BOSS_HP_BAR_WIDTH = 720;

    /// <summary>
    /// Score accumulated from foe HP lost. It is reset in setStart and only grows.
    /// </summary>
    private int m_nScore;
    /// <summary>
    /// Raid point passed to the result UI. It stays 0 unless Finish is called with a win.
    /// </summary>
    private int m_nRaidPoint;

    /// <summary>
    /// Foe HP at the last redraw of the boss info. setStart sets it to 0 while the current value
    /// equals the total, so the first UpdateBossInfo call sees a change and draws a full bar.
    /// </summary>
    protected float m_fPrevFoeHP;

    /// <summary>
    /// Only clears references and counters. setStart assigns the values used in play.
    /// </summary>
    public InGameMainWeekRaid()
    {
        m_cActorAllyList = null;
        m_cActorEnemyList = null;

        m_cWeekRaidInfo = null;

        m_nCurAllyWaveStats = 0;
        m_nCurEnemyWaveStats = 0;

        m_bIsEvent = false;

        m_nScore = 0;
        m_nRaidPoint = 0;
    }
    /// <summary>
    /// Builds the battle in a fixed order: strings and flags, raid row, stage row, a random stage
    /// detail, background and BGM, heroes, then enemies per wave. After that it seeds the foe HP
    /// values and AI settings. Each failed lookup logs and returns, leaving the later lists
    /// unbuilt.
    /// </summary>
    protected override void setStart()
    {
        base.setStart();

        m_bAutoSkillUIEnable = true;

        UserInfo cUserInfo = UserInfo.getInstance();

        m_nScore = 0;
        m_nRaidPoint = 0;

        if (null != m_sprBossHP)
        {
            // Adopts the sprite's real width so the ratio math in UpdateBossInfo matches the
            // layout.
            BOSS_HP_BAR_WIDTH = m_sprBossHP.width;
        }

        m_strCurrent = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(131554);
        m_strPoint = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(39151);

        if (null == m_gObjNGUIObj || null == m_gObjProjectile)
        {
            Debug.LogError(Common.Constants.DEBUG_001);
        }

        if (null == cUserInfo)
        {
            Debug.LogError(Common.Constants.DEBUG_001);
        }

        Init();

        m_bInGameStart = false;
        if (null != m_cResultUI)
        {
            m_cResultUI.gameObject.SetActive(false);
        }

        m_nCurAllyWaveStats = 0;

        GlobalVariables.g_bIsMovingWave = false;

        SetInGameState(eINGAMESTATS.PLAY);

        GameObject gObjectAlly = null;
        CharacterBase cCharInfo = null;
        List<ObjectActor> cActorList = null;
        List<ObjectActor> cEnemyList = null;
        ObjectActor cScriptCharacter = null;

        m_listDropInfo = new List<InGameMonsterDropItem>();
        m_cActorAllyList = new List<List<ObjectActor>>();
        m_cActorEnemyList = new List<List<ObjectActor>>();

        // Index 0 is the table type argument; the raid UID comes from the global target set before
        // the scene loads.
        m_cWeekRaidInfo = ManagerBase<WeekRaidManager>.getInstance().getItem<WeekRaidInfo>(0, (int)GlobalVariables.g_nWeekRaidTargetUID);
        if (null == m_cWeekRaidInfo)
            return;

        m_cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, (int)m_cWeekRaidInfo.m_nStageUID);
        if (null == m_cStageInfo)
        {
            Debug.Log("오류 = 스테이지 정보 " + m_cWeekRaidInfo.m_nStageUID.ToString());

            return;
        }

        int nUID;
        // Draws fresh random values until getStage yields a detail UID other than -1 and 0.
        while (true)
        {
            nUID = m_cStageInfo.getStage(m_cRandGenerator.getRandom());
            if (nUID != -1 && nUID != 0)
                break;
        }

        m_cStageDetailInfo = ManagerBase<StageManager>.getInstance().getItem<StageDetailInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_DETAIL, nUID);

        if (null == m_cStageDetailInfo)
        {
            Debug.Log("오류 = 스테이지 세부 정보");

            return;
        }

        m_fTotalFriendsHP = 0.0f;
        m_fTotalFoeHP = 0.0f;

        if (eGAMEMODE.WEEK_RAID == GlobalVariables.g_eGameMode)
        {
            m_cTopInfo.SetRaidStageInfo(m_cWeekRaidInfo.m_strRaidName);
        }

        if (null != m_cHeroIconList)
        {
            m_cHeroIconList.Init();
        }

        // The background prefab path comes from the chosen stage detail, so it differs between
        // runs of the same raid.
        LoadStagePrefab(ref m_cStageDetailInfo.m_strBGImgPath);

        Coroutine cdro = StartCoroutine(StartBGM());
        int i;

        Dictionary<int, List<int>> cResourcesUID = new Dictionary<int, List<int>>();
        // Fills cResourcesUID keyed by wave number. Both loops below read keys 1 through Count, so
        // the keys must be contiguous from 1 or the indexer throws KeyNotFoundException.
        InGameLoader.LoadMonster(ref cResourcesUID, m_cStageInfo, eMonsterAppearMode.RAID);


        if (null == cResourcesUID)
        {
            Debug.Log("오류 = 자원 정보");

            return;
        }

        cActorList = new List<ObjectActor>();

        SetHeroList(ref cActorList, cUserInfo.m_cAccountInfo.representChar);

        // Heroes form a single ally wave, so m_nCurAllyWaveStats indexes position 0 of this outer
        // list.
        m_cActorAllyList.Add(cActorList);

        //============================================================================
        // 튜토리얼 체력 증가
        if (TutorialManager.Instance.m_bNeedRaidBuff)
        {
            if (null != cActorList)
            {
                for (i = 0; i < cActorList.Count; ++i)
                {
                    // Doubles both maximum and current HP, so 1000/1000 becomes 2000/2000, and the
                    // icon is refreshed to match. The flag is cleared afterwards so the buff
                    // applies to one raid only.
                    cActorList[i].fullHealthPoint *= 2.0f;
                    cActorList[i].healthPoint *= 2.0f;

                    m_cHeroIconList.SetHeroHP(i, (int)cActorList[i].healthPoint, (int)cActorList[i].fullHealthPoint);
                }
            }

            TutorialManager.Instance.m_bNeedRaidBuff = false;
        }
        //============================================================================

        // 전체 몬스터 정보 로딩
        int nKeyIndex = 0;
        MonsterInfo cLoadMonsterInfo;
        List<int> listMonsterUID = new List<int>();
        List<int> listData = null;
        // First pass collects each distinct positive monster UID across all waves for one batch
        // lookup. For example, waves {1:[5,0,5], 2:[7]} give [5,7].
        for (nKeyIndex = 0; nKeyIndex < cResourcesUID.Count; ++nKeyIndex)
        {
            listData = cResourcesUID[nKeyIndex + 1];
            for (i = 0; i < listData.Count; ++i)
            {
                if (listData[i] <= 0)
                    continue;

                if (false == listMonsterUID.Contains(listData[i]))
                {
                    listMonsterUID.Add(listData[i]);
                }
            }
        }
        Dictionary<int, MonsterInfo> listMonsterInfo = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(listMonsterUID, 0);
        if (null == listMonsterInfo)
        {
            Debug.Log("오류 = 몬스터 정보");
            return;
        }

        listMonsterUID = null;
        // Second pass builds one enemy list per wave, in key order, using the batch results.
        for (nKeyIndex = 0; nKeyIndex < cResourcesUID.Count; ++nKeyIndex)
        {
            cEnemyList = new List<ObjectActor>();

            listData = cResourcesUID[nKeyIndex + 1];
            i = 0;
            // Skips non-positive and unknown UIDs and entries whose prefab fails to load. The
            // first entry that loads is turned into an actor, added, and ends the scan, so each
            // wave list holds at most one entry. For [0,12,15] with 12 loadable, only the 12 actor
            // is kept.
            while (i < listData.Count)
            {
                int nResourceUID = listData[i];

                if (0 >= nResourceUID || false == listMonsterInfo.ContainsKey(nResourceUID))
                {
                    i++;
                    continue;
                }

                cLoadMonsterInfo = new MonsterInfo();
                cLoadMonsterInfo = listMonsterInfo[nResourceUID].Clone() as MonsterInfo;

                if (cLoadMonsterInfo == null)
                {
                    continue;
                }

                cCharInfo = cLoadMonsterInfo;

                gObjectAlly = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, cLoadMonsterInfo.getResPath(0), "3DObject/Character/Enemy");
                if (gObjectAlly == null)
                {
                    Debug.LogError(cLoadMonsterInfo.m_strName + "의 리소스 경로가 잘못됨  " + cLoadMonsterInfo.getResPath(0));
                    i++;
                    continue;
                }

                float fZeroPosMaginot = 0f;
                // A prefab whose name contains "_C" counts as the boss. It gets
                // ActorWorldRaidBoss, plus InGameWorldBoss_Dragon further down, instead of going
                // through Categorization. For bosses fZeroPosMaginot stays 0, so they spawn at
                // height 0.
                bool bBoss = gObjectAlly.name.Contains("_C") && true;

                if (bBoss)
                {
                    cScriptCharacter = gObjectAlly.AddComponent<ActorWorldRaidBoss>();
                }
                else
                {
                    cScriptCharacter = ActorClassCategorization.Categorization(cLoadMonsterInfo, gObjectAlly, ref fZeroPosMaginot);
                }

                if (null != cScriptCharacter)
                {

                    if (GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID)
                    {
                        if (cCharInfo is MonsterInfo)
                        {
                            m_cTopInfo.SetRaidMonsterUI(cCharInfo as MonsterInfo);
                        }
                    }
                    cScriptCharacter.m_eActorType = eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS;
                    cScriptCharacter.m_bUseGlobalCoolTime = false;
                    cScriptCharacter.m_bIsKnockBackAble = false;
                    // Only monsters with a UID of at least 10000 end up with the raid-boss actor
                    // type. Every other monster ends as eNORMAL.
                    cScriptCharacter.m_eActorType = (cLoadMonsterInfo.m_nUID >= 10000) == true ? eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS : eOBJECTACTOR_TYPE.eNORMAL;
                    cScriptCharacter.m_bNeedRotation = false;

                    // Every enemy starts at x 3 and z 0.5. The height comes from the
                    // categorization step.
                    gObjectAlly.transform.position = new Vector3(3.0f, fZeroPosMaginot, 0.5f);

                    if (true == bBoss)
                    {
                        InGameWorldBoss_Dragon cBossDirection = gObjectAlly.AddComponent<InGameWorldBoss_Dragon>();
                    }

                    cScriptCharacter.m_bIsAlly = false;
                    cScriptCharacter.m_cCharInfo = cCharInfo;

                    // Base abilities are set first and AI skills added next;
                    // refreshTotalAbillity(true) runs after both.
                    cScriptCharacter.setCharacterAbility(ref cCharInfo);

                    if (null != cLoadMonsterInfo && true == Settings.USE_AI_PATTERN_TABLE)
                    {
                        if (cLoadMonsterInfo.m_nAIPatternInfoUID > 0)
                        {
                            AIPatternInfo cAIInfo = ManagerBase<AIPatternManager>.getInstance().getItem<AIPatternInfo>((int)TrickyCreateMode.NONE, (int)cLoadMonsterInfo.m_nAIPatternInfoUID);
                            cScriptCharacter.AddAISkill(cAIInfo);
                        }
                    }

                    cScriptCharacter.refreshTotalAbillity(true);

                    // Only actors of the wave at index m_nCurEnemyWaveStats add to m_fTotalFoeHP,
                    // which is the 100% reference for the boss bar and percentage.
                    if (nKeyIndex == m_nCurEnemyWaveStats)
                    {
                        m_fTotalFoeHP += cScriptCharacter.fullHealthPoint;
                    }

                    // The drop is prepared now with its own random value and stored so updateDead
                    // can find it by actor ID when this enemy dies.
                    InGameMonsterDropItem cDropItem = new InGameMonsterDropItem();
                    cDropItem.PreLoadDropItem(this, cScriptCharacter, cLoadMonsterInfo, m_cRandGenerator.getRandom());
                    m_listDropInfo.Add(cDropItem);

                    gObjectAlly.gameObject.layer = LayerMask.NameToLayer("Enemy");

                    bool bFlag = cScriptCharacter.init();

                    // The bar index i is the actor's position in the wave's UID list, not in
                    // cEnemyList.
                    createHealthPointBar(ref cScriptCharacter, i, true);

                    // Kept hidden until ActorVisible activates the current wave one frame after
                    // StartGame.
                    gObjectAlly.SetActive(false);
                }

                cEnemyList.Add(cScriptCharacter);

                break;
            }
            m_cActorEnemyList.Add(cEnemyList);

            cScriptCharacter = null;
        }

        // Current foe HP equals the total and the previous value is 0, so the UpdateBossInfo call
        // below draws a full bar showing 100%.
        m_fCurrFoeHP = m_fTotalFoeHP;
        m_fPrevFoeHP = 0.0f;

        m_bInGameStart = false;

        UpdateBossInfo();

        initAiPattern();

        ActorExtensionSettings();
    }

    /// <summary>
    /// Resets the play timer and opens the m_bInGameStart gate in Update. It also clears m_bIsEvent
    /// so Update stops routing to UpdateEvent.
    /// </summary>
    public override void SetInGameStart()
    {
        m_fPlayElaspedTime = 0.0f;
        m_bInGameStart = true;
        m_bIsEvent = false;
    }

    protected override void StartGame(params object[] _arglist)
    {
        base.StartGame();

        UpdateCameraFov(false);

        m_fPlayElaspedTime = 0.0f;

        Time.timeScale = GlobalVariables.g_fTimeScale;

        UserInfo cUserInfo = UserInfo.getInstance();
        if (null != cUserInfo)
        {
            // The count is raised before setStart builds the battle. Mathf.Max keeps the stored
            // short from going below 0.
            cUserInfo.WeekRaidJoinCount = (short)Mathf.Max(0, cUserInfo.WeekRaidJoinCount + 1);

            setStart();
        }
        else
        {
            // Without user info the battle is not built, but the audio loading and the
            // ActorVisible coroutine below still run.
            ReturnUIMain();
        }

        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);
        // Lets the next queued in-game step run now that the scene is set up.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);

        Coroutine cdro = StartCoroutine(ActorVisible());
    }

    private IEnumerator ActorVisible()
    {
        // Waits one frame so the actors created and hidden in setStart are activated on the
        // following frame.
        yield return null;

        foreach (ObjectActor cScriptCharacter in m_cActorAllyList[m_nCurAllyWaveStats])
        {
            if (null != cScriptCharacter)
            {
                cScriptCharacter.gameObject.SetActive(true);
            }
        }

        foreach (ObjectActor cScriptCharacter in m_cActorEnemyList[m_nCurEnemyWaveStats])
        {
            if (null != cScriptCharacter)
            {
                cScriptCharacter.gameObject.SetActive(true);
            }
        }

        if (null != m_cWaveTweenPosition)
        {
            m_cWaveTweenPosition.TweenPlay(true);
        }
    }

    #region Update
    private void UpdateEvent()
    {
        // Runs each frame while m_bIsEvent is set, taking the place of the normal update. The UID
        // kept is that of the last non-null actor in the current enemy wave.
        if (null == m_cActorEnemyList[m_nCurEnemyWaveStats]) { return; }

        int nBossUID = -1;
        foreach (ObjectActor cActor in m_cActorEnemyList[m_nCurEnemyWaveStats])
        {
            if (null == cActor) { continue; }

            nBossUID = cActor.m_cCharInfo.m_nUID;

            InGameWorldBoss cEventDragon = cActor.GetComponent<InGameWorldBoss>();
            if (null != cEventDragon)
            {
                // Once the boss appearance finishes, either a dialog starts, with m_bInGameStart
                // cleared so combat waits, or the pause UI starts the battle straight away.
                if (cEventDragon.IsAppearEventFinish)
                {
                    m_bIsEvent = false;

                    if (true == m_bEnableDialog)
                    {
                        m_bInGameStart = false;
                        Coroutine cdro = StartCoroutine(TriggerDialog(nBossUID));

                    }
                    else
                    {
                        if (null != m_cPauseUI)
                        {
                            m_cPauseUI.BattleStart();
                        }
                    }
                }
            }
            else
            {
                // An enemy without the world boss component ends the event at once and opens the
                // start gate.
                m_bIsEvent = false;
                m_bInGameStart = true;
            }
        }
    }

    private IEnumerator TriggerDialog(int _nBossUID)
    {
        // The dialog starts 2 seconds after the appearance ends. The speaker is the last hero in
        // the current ally list.
        yield return new WaitForSeconds(2.0f);

        if(0 > _nBossUID)
        {
            Debug.LogError("TriggerBossDialog 유효하지 않은 BossUID");
            yield break;
        }

        List<ObjectActor> cActorList = m_cActorAllyList[m_nCurAllyWaveStats];
        ObjectActor cTriggerChar = cActorList[cActorList.Count-1];
        if(null == cTriggerChar)
        {
            Debug.LogError("TriggerDialog 다이얼로그를 발동할 유닛을 찾지 못함.");

            yield break;
        }


        m_cDialog.gameObject.SetActive(true);
        m_cDialog.TriggerDialog(cTriggerChar.m_cCharInfo.m_nUID, _nBossUID, true, OnFinishWeekRaidDialogDelegate);
    }


    void OnFinishWeekRaidDialogDelegate(params object[] _argList)
    {
        if (null != m_cPauseUI)
        {
            m_cPauseUI.BattleStart();
        }

        if (null != m_cDialog)
        {
            // After the dialog ends, the battle starts and the dialog object is destroyed. The
            // reference is nulled so later null checks skip it.
            DestroyObject(m_cDialog.gameObject);
            m_cDialog = null;
        }
    }

    void Update()
    {
        // The gates are checked in order: event, start flag, global pause, open wave viewer. Only
        // after all of them is the boss info refreshed and the state machine run.
        if (m_bIsEvent)
        {
            UpdateEvent();
            return;
        }

        if (false == m_bInGameStart)
            return;

        if (true == GlobalVariables.g_bIsPause)
            return;

        if (null != m_cWaveViewer)
            return;

        // Called every frame, but UpdateBossInfo redraws only when foe HP changed since the last
        // call.
        UpdateBossInfo();

        switch (GlobalVariables.g_eInGameState)
        {
            case eINGAMESTATS.RESULT_SLOW_PLAY:
                {
                    // Time.deltaTime is scaled, so with a timeScale of 0.2 the 1 second threshold
                    // takes 5 real seconds. The scale is then restored to 1.
                    m_fElaspedTime += Time.deltaTime;

                    if (m_fElaspedTime >= 1f)
                    {
                        Time.timeScale = 1.0f;
                        m_fElaspedTime = 0.0f;

                        if (m_bIsWin == true)
                        {
                            SetInGameState(eINGAMESTATS.WIN_POSE_SET_CONGREGATE);
                        }
                        else
                        {
                            SetInGameState(eINGAMESTATS.RESULT);
                        }
                    }
                    break;
                }
            case eINGAMESTATS.WIN_POSE_SET_POSITION:
                {
                    // Each living hero moves to -1 + 0.75 * (3 - formation), which gives 1.25 for
                    // formation 0 and -1.0 for formation 3.
                    m_fElaspedTime = 0.0f;

                    // Sort Position
                    foreach (ObjectActor cScriptCharacter in m_cActorAllyList[m_nCurAllyWaveStats])
                    {
                        if (null != cScriptCharacter)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                cScriptCharacter.startSortMove(0.5f, -1f + (0.75f * (4 - cScriptCharacter.m_nFormation - 1)));
                            }
                        }
                    }

                    m_cUpdateCamera.setZoom(0.5f, 1.8f, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);

                    SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);

                    break;
                }
            case eINGAMESTATS.WIN_POSE_PLAY:
                {
                    // Dead and null heroes are skipped so they never hold up the pose. The state
                    // advances on the first frame every living hero reports its sort complete.
                    bool bSortCompleted = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cScriptCharacter = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (null != cScriptCharacter)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                cScriptCharacter.updateSortMove();

                                if (false == cScriptCharacter.isSortComplete)
                                {
                                    bSortCompleted = false;
                                }
                            }
                        }
                    }

                    if (true == bSortCompleted)
                    {
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY_NEXT);
                    }

                    break;
                }
            case eINGAMESTATS.WIN_POSE_PLAY_NEXT:
                {
                    // Moves to the result only after the camera zoom stops and at least 1 scaled
                    // second has passed.
                    m_fElaspedTime += Time.deltaTime;

                    if (false == m_cUpdateCamera.isPlayZoom && m_fElaspedTime >= 1.0f)
                    {
                        SetInGameState(eINGAMESTATS.RESULT);
                    }

                    break;
                }
            case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
                {
                    // Inactive heroes and heroes not gathering are ignored. The zoom and
                    // WIN_POSE_PLAY follow only on a frame when no active living hero has
                    // m_bStartCongregate set.
                    bool bCompleted = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cScriptCharacter = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (null != cScriptCharacter)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                if (false == cScriptCharacter.gameObject.activeSelf)
                                {
                                    continue;
                                }

                                if (true == cScriptCharacter.m_bStartCongregate)
                                {
                                    cScriptCharacter.updateSortMove();

                                    bCompleted = false;
                                }
                            }
                        }
                    }

                    if (true == bCompleted)
                    {
                        m_cUpdateCamera.setZoom(0.5f, 1.8f, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);

                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                    }

                    break;
                }
            case eINGAMESTATS.RESULT:
                {
                    // Switching to NONE right after Finish makes the result handling run only
                    // once.
                    Finish(m_bIsWin);
                    SetInGameState(eINGAMESTATS.NONE);
                    break;
                }
            default:
                {
                    // After a win or loss, the default branch stops updating combat.
                    if (true == m_bIsGameOver)
                        break;

                    // #. 충돌처리
                    UpdateActorCollision(false);

                    m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;

                    // A cleared wave sets m_bIsIdle. The next wave starts only when no drop item
                    // object remains and every enemy is dead and done with its death animation;
                    // each return waits for a later frame.
                    if (m_bIsIdle == true && m_fCurrFoeHP <= 0f)
                    {
                        // 드랍
                        foreach (GameObject cItem in m_listDropItemGameObject)
                        {
                            if (null != cItem)
                            {
                                return;
                            }
                        }

                        if (null == m_cActorEnemyList)
                        {
                            break;
                        }

                        if (null == m_cActorEnemyList[m_nCurEnemyWaveStats])
                        {
                            break;
                        }

                        foreach (ObjectActor cScriptCharacter in m_cActorEnemyList[m_nCurEnemyWaveStats])
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                return;
                            }

                            if (true == cScriptCharacter.gameObject.activeSelf && true == cScriptCharacter.m_bIsDeadPlayAni)
                            {
                                return;
                            }
                        }

                        m_bIsIdle = false;

                        setWave(false);

                        m_listDropItemGameObject.Clear();
                    }

                    if (GlobalVariables.g_bIsMovingWave == true)
                    {
                        // While the wave move runs, combat updates are skipped.
                        updateWave();

                        break;
                    }

                    if (null == m_cActorAllyList || null == m_cActorEnemyList)
                    {
                        break;
                    }

                    // Ally
                    m_fCurrFriendsHP = 0.0f;
                    int nCountLiveAlly = 0;
                    bool bPositionWalk = true;
                    ObjectActor cLastActor = null;

                    foreach (ObjectActor cScriptCharacter in m_cActorAllyList[m_nCurAllyWaveStats])
                    {
                        if (null != cScriptCharacter)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                cScriptCharacter.updateObject();

                                m_fCurrFriendsHP += cScriptCharacter.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                                m_cHeroIconList.SetHeroHP(cScriptCharacter.m_nUIIconIndex, (int)cScriptCharacter.healthPoint, (int)cScriptCharacter.fullHealthPoint);

                                cLastActor = cScriptCharacter;
                                nCountLiveAlly++;
                            }
                        }
                    }

                    // The warning reacts only when exactly one hero is alive: shown under 50% HP,
                    // hidden otherwise. With more heroes alive it is left as it was.
                    if (nCountLiveAlly == 1)
                    {
                        if (null != cLastActor)
                        {
                            if (cLastActor.CurrentHPProb < 0.5f)
                            {
                                UpdateWarning();
                            }
                            else
                            {
                                m_gObjWarning.SetActive(false);
                            }
                        }
                    }

                    //Enemy
                    if (null == m_cActorEnemyList)
                    {
                        break;
                    }

                    if (null == m_cActorEnemyList[m_nCurEnemyWaveStats])
                    {
                        break;
                    }

                    // The sum over living enemies is 0 when every enemy in the current wave is
                    // dead.
                    m_fCurrFoeHP = 0.0f;
                    foreach (ObjectActor cScriptCharacter in m_cActorEnemyList[m_nCurEnemyWaveStats])
                    {
                        if (null != cScriptCharacter)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                            {
                                m_fCurrFoeHP += cScriptCharacter.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

                                cScriptCharacter.updateObject();
                            }
                        }
                    }

                    //==================================================================================================
                    // 몬스터의 체력이 0 이면
                    if (m_fCurrFoeHP <= 0f)
                    {
                        // Enemy defeat is checked before hero defeat, so if both sums reach 0 in
                        // one frame the raid counts as won.
                        m_fCurrFoeHP = 0f;

                        foreach (ObjectActor cScriptCharacter in m_cActorAllyList[m_nCurAllyWaveStats])
                        {
                            if (null != cScriptCharacter)
                            {
                                if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                                {
                                    bool bFlag = cScriptCharacter.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
                                }
                            }
                        }

                        // With 2 waves, index 0 gives 0 + 1 >= 2, which is false, so the wave is
                        // marked idle. Index 1 gives true, so the raid is won.
                        if (m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
                        {
                            if (GlobalVariables.g_eInGameState != eINGAMESTATS.EVENT)
                            {
                                foreach (ObjectActor cScriptCharacter in m_cActorEnemyList[m_nCurEnemyWaveStats])
                                {
                                    if (null != cScriptCharacter)
                                    {
                                        if (true == cScriptCharacter.gameObject.activeSelf)
                                        {
                                            if (eOBJECTACTORSTATS.DEAD == cScriptCharacter.getStats)
                                            {
                                                // Each active dead enemy switches the state to EVENT
                                                // and plays its death direction before the win is
                                                // declared.
                                                SetInGameState(eINGAMESTATS.EVENT);
                                                cScriptCharacter.DeadDirection();
                                            }
                                        }
                                    }
                                }
                                
                                m_bIsGameOver = true;

                                InGameWin();
                            }

                            break;
                        }

                        // Starts the wait-and-advance block at the top of this branch on the
                        // following frames.
                        m_bIsIdle = true;
                    }
                    // 아군의 체력이 0 이면
                    else if (m_fCurrFriendsHP <= 0f)
                    {
                        // All heroes are down: the survivors go idle, a loss result is set, and
                        // the game over flag stops further combat updates.
                        m_fCurrFriendsHP = 0f;

                        foreach (ObjectActor cScriptCharacter in m_cActorEnemyList[m_nCurEnemyWaveStats])
                        {
                            if (null != cScriptCharacter)
                            {
                                if (eOBJECTACTORSTATS.DEAD != cScriptCharacter.getStats)
                                {
                                    bool bFlag = cScriptCharacter.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
                                }
                            }
                        }

                        setResult(false);

                        m_bIsGameOver = true;

                        break;
                    }
                    //==================================================================================================

                    // 다음 스테이지로 이동
                    if (m_cUpdateCamera.IsUpdateFrontPos())
                    {
                        // bPositionWalk is never changed after it is initialized, so POSITION is
                        // always chosen.
                        eCAMERAWALKSTATS eStats = (bPositionWalk == true) == true ? eCAMERAWALKSTATS.POSITION : eCAMERAWALKSTATS.SORT;

                        startBattleCameraWalk(eStats, true);
                    }

                    break;
                }
        }
    }
    #endregion

    #region Finish
    private void UpdateBossInfo()
    {
        if (null != m_cTopInfo.m_sprBossHP)
        {
            // For example, with total 20000, previous 20000 and current 15000: ratio 0.75, width
            // 540 of 720, label "75%". The score gains (int)(5000 * RAID_BOSS_HP_FACTOR).
            if (m_fCurrFoeHP != m_fPrevFoeHP)
            {
                float ratio = m_fCurrFoeHP / m_fTotalFoeHP;
                m_cTopInfo.m_sprBossHP.width = (int)(BOSS_HP_BAR_WIDTH * ratio);

                if (m_fCurrFoeHP <= 0f)
                {
                    m_cTopInfo.m_sprBossHP.gameObject.SetActive(false);
                }

                if (null != m_cTopInfo.m_lblBossHP)
                {
                    m_cTopInfo.m_lblBossHP.text = string.Format("{0}%", (int)(ratio * 100f));
                }

                if (null != m_cTopInfo.m_lblScore)
                {
                    if (m_fPrevFoeHP > m_fCurrFoeHP)
                    {
                        // Only HP losses add score, and only while the score label exists. A heal
                        // raises nothing and takes nothing away.
                        m_nScore += (int)(Mathf.Abs((int)(m_fPrevFoeHP - m_fCurrFoeHP)) * Settings.RAID_BOSS_HP_FACTOR);
                    }
                    m_cTopInfo.m_lblScore.text = string.Format("{0} {1} {2}", m_strCurrent, Common.Util.GetCommaString(m_nScore), m_strPoint);
                }
                m_fPrevFoeHP = m_fCurrFoeHP;
            }
        }
    }

    private void Finish(bool _bIsWin)
    {
        // Common finish work runs before the result UI check, so it happens even when that UI is
        // missing.
        InGameFinish();

        if (null == m_cResultUI)
        {
            Debug.LogError("Failed Get Result UI");
            return;
        }

        if (GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID)
        {
            List<int> ownerList = new List<int>();
            for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
            {
                if (null != m_cActorAllyList[m_nCurAllyWaveStats][i].m_cCharInfo)
                {
                    ownerList.Add(m_cActorAllyList[m_nCurAllyWaveStats][i].m_cCharInfo.m_nUID);
                }
            }

            List<Dictionary<string, object>> DicList = new List<Dictionary<string, object>>();
            Dictionary<int, int> listItemUID = new Dictionary<int, int>();

            if (null != m_cResultUI)
            {
                // The result UI decides the rewards; GetGainItem turns them into the dictionaries
                // sent to the server.
                listItemUID = m_cResultUI.setRewardResult(_bIsWin);
                InGameLoader.GetGainItem(ref listItemUID, ref DicList);

                if (_bIsWin == true)
                {
                    // The raid point depends only on the raid stage level and is awarded only on a
                    // win.
                    m_nRaidPoint = UserInfoBase.GetRaidPoint(GlobalVariables.g_eRaidStageLevel);
                }
                m_cResultUI.SetRaidPoint(m_nRaidPoint);
            }

            WeekRaidInfo raidInfo = ManagerBase<WeekRaidManager>.getInstance().getItem<WeekRaidInfo>(0, (int)GlobalVariables.g_nWeekRaidTargetUID);
            if (raidInfo == null)
            {
                Debug.LogError("Fail GET WEEKRAIDE INFORMATION.");
                return;
            }

            int stageUID = raidInfo.m_nStageUID;
            m_cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_INFO, stageUID);
            if (null != m_cStageInfo)
            {
                // Both callbacks are registered before the packet is sent so that either reply
                // reaches them.
                SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(Common.Constants.SOCKET_PROCESS_SAVERAIDDATA, EndGame);
                SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(Common.Constants.SOCKET_PROCESS_SAVERAIDDATA, ReturnUIMain);

                // The packet carries the raid level, 1 for a win or 0 for a loss, the total money
                // and the gained item list.
                SingletonTemplate<NetworkInstance>.Instance.sendPacket(Common.Constants.SOCKET_PROCESS_SAVERAIDDATA, (int)GlobalVariables.g_eRaidStageLevel, (_bIsWin == true) ? 1 : 0, m_cResultUI.m_nTotalMoney, DicList);
            }
            else
            {
                Debug.Log("오류 = 스테이지 정보 ");
                ReturnUIMain();
            }
        }
    }

    private void EndGame(params object[] _agrlist)
    {
        GameEndActorProcess();

        if (null == m_cResultUI)
        {
            Debug.LogError("Failed Get Result UI");
            return;
        }

        // Any missing or null argument ends the handler before the result UI is shown. Elements 0
        // and 1 must be numeric text for int.Parse.
        if (null == _agrlist)
            return;

        for (int i = 0; i < _agrlist.Length; ++i)
        {
            if (null == _agrlist[i])
                return;
        }

        m_cResultUI.gameObject.SetActive(true);

        if (eGAMEMODE.WEEK_RAID == GlobalVariables.g_eGameMode)
        {
            PlayInGameResultSound(m_bIsWin, (int)SoundManager.E_RESULT_SOUND.NORMAL);

            // Elements 0 and 1 of the server reply fill the two values after the money. The
            // account level and experience recorded at game start are passed for comparison.
            m_cResultUI.ShowRaidResult
            (
                m_bIsWin,
                m_cStageInfo.m_nAccExp,
                m_cStageInfo.m_nCharExp,
                m_cResultUI.m_nTotalMoney,
                int.Parse(_agrlist[0].ToString()),
                int.Parse(_agrlist[1].ToString()),
                m_nInGameStartAccountLevel,
                m_nInGameStartAccountExp
            );
        }

        if (m_bIsWin)
        {
            // A win adds the same level-based raid point to the account's dungeon value locally.
            UserInfo.getInstance().m_cAccountInfo.dungeon += UserInfoBase.GetRaidPoint(GlobalVariables.g_eRaidStageLevel);
        }

        //==========================================================================
        // 1. 업적 추가
        ManagerBase<AchievementGuideManager>.getInstance().
            UpdateNormalGuide(AchievementGuideInfo.eContentsType.DAILY_RAID_ALL,
                                AchievementGuideInfo.eConditionType.NONE,
                                AchievementGuideInfo.eActionType.PLAY_COUNT,
                                1, AchievementGuideInfo.eGradeType.NONE);
        //==========================================================================
        
        Time.timeScale = 1f;

        // Joins each non-null item code from element 2 with a trailing "_", so codes A and B give
        // "A_B_".
        StringBuilder cSB = new StringBuilder();
        if (null != _agrlist[1])
        {
            List<Item> listResult = (List<Item>)_agrlist[2];

            for (int j = 0; j < listResult.Count; j++)
            {
                if (null == listResult[j])
                    continue;
                cSB.Append(listResult[j].code).Append("_");
            }
        }
    }

    
    public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
    {
        if (_bAlly)
        {
            m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0f, (int)_cActor.fullHealthPoint);
        }
        else
        {
            //========================
            // 드랍아이템 처리부분
            for (int i = 0; i < m_listDropInfo.Count; ++i)
            {
                // Only the first drop entry whose actor ID matches is used.
                if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
                {
                    InGameMainWeekRaid cInGameMain = gameObject.GetComponent<InGameMainWeekRaid>();
                    if(null != cInGameMain)
                    {
                        if (null != _cActor.m_cCharInfo)
                        {
                            _vPos.y = _cActor.OriginPosY;
                            // The drop sits at the actor's original height. Its depth starts at
                            // -6.5 and moves 0.1 nearer for each later drop, because the counter
                            // is post-incremented: the first is at -6.5 and the second at -6.4.
                            _vPos.z = -6.5f + (cInGameMain.DROP_ITEM_Z_COUNT++ * 0.1f);
                            m_listDropInfo[i].DropItemDirection(cInGameMain, _vPos);
                        }
                    }
                    break;
                }            
            }
            //========================

        }
    }

    public override void OnSkill(int _nIndex, int _nFormation)
    {
        if (false == IsAbleSkillState())
            return;

        foreach (ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
        {
            // Heroes flagged employed and heroes in another formation slot are skipped. The loop
            // stops at the first hero whose OnSkill returns true.
            if (cActor.m_bIsEmployed)
                continue;

            if (cActor.m_cInvenHeroInfo.m_nFormation != _nFormation)
                continue;

            if (cActor.OnSkill(_nIndex))
            {
                break;
            }
        }
    }
    #endregion
    public override void OnDestroy()
    {
        // Adds nothing to the base cleanup.
        base.OnDestroy();
    }

}
