/*
 * Runs one Infinity Tower battle on top of InGameMainBase, using the current floor from
 * GlobalVariables.g_cInfinityTowerStageInfo. StartGame calls setStart, which builds the player's
 * party and every enemy wave up front into m_cActorAllyList and m_cActorEnemyList. Those lists are
 * indexed by m_nCurAllyWaveStats and m_nCurEnemyWaveStats, and ActorVisible reveals the current
 * wave one frame later. Update counts down the floor time limit, steps through the result and
 * win-pose states, and sums live HP to detect a cleared wave or a wiped party. Finish reports a
 * win to the server and shows the result through EndGame, either directly or from the packet
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameMainInfinityTower : InGameMainBase
{
    // 나의 팀 레벨 (발사체 연출를 위함)
    public int m_nTeamLevel = 0;

    // 웨이브 넘어가기 전, 스킬 모션 처리 시간
    float m_fWaitingSkillMotionTime;

    /// <summary>
    /// Hero info fields held by this class alongside the per-wave actor lists.
    /// </summary>
    ObjectActor m_cObjHeroInfo;
    InvenHeroInfo m_cInvenHeroInfo;

    // NGUI/xml에 있는 채팅&옵션버튼 => 씬 공통
    public List<GameObject> m_lObjChatAndPause;

    /// <summary>
    /// Remaining seconds of the floor's time limit, copied from the stage info in the constructor
    /// and decremented in Update while in PLAY. It stays 0 when no stage info exists, and then the
    /// timeout branch in Update never runs because it requires a positive value.
    /// </summary>
    float m_fLimitTimeOut;

    /// <summary>
    /// Both wave indices start at 0, so the first wave built in setStart is the one that feeds the
    /// HP totals and is revealed by ActorVisible.
    /// </summary>
    public InGameMainInfinityTower()
    {
        m_cActorAllyList = null;
        m_cActorEnemyList = null;
        m_nCurAllyWaveStats = 0;
        m_nCurEnemyWaveStats = 0;
        if (GlobalVariables.g_cInfinityTowerStageInfo != null)
            m_fLimitTimeOut = GlobalVariables.g_cInfinityTowerStageInfo.m_fLimitTime;

    }

    /// <summary>
    /// Turns on the auto-skill UI and matches both the button and the auto-skill state to the saved
    /// global flag. It then starts the scene's last-task coroutine with a 1.2 second argument,
    /// moves the loading bar to 90, and advances the IN_GAME in-order chain to its next step.
    /// </summary>
    protected override void InitializeSkill(params object[] _arglist)
    {
        m_bAutoSkillUIEnable = true;
        m_objAutoSkillOnBtn.SetActive(GlobalVariables.g_bAutoSkillPlay);
        SetAutoSkill(GlobalVariables.g_bAutoSkillPlay);

        var InOrderEvent = StartCoroutine(SceneManager.Instance.LastTaskCompleted(1.2f));
        LoadingInstance.Instance.SetProgress(90);
        InOrderDelegateManager.Instance.CallNext(eInOrderType.IN_GAME);
    }

    /// <summary>
    /// Only starts the LoadingUIClose coroutine; the battle itself does not tick until
    /// SetInGameStart sets m_bInGameStart.
    /// </summary>
    protected override void InGameStart(params object[] _arglist)
    {
        var InGameStarteEvent = this.StartCoroutine(LoadingUIClose());
    }

    /// <summary>
    /// Without stage info for the current floor, it sends the player back to the main UI. Otherwise
    /// it fills the top bar with the floor info and the starting time limit.
    /// </summary>
    protected override void setInGameStageInfo()
    {
        if (GlobalVariables.g_cInfinityTowerStageInfo == null)
        {
            Debug.LogError(Common.Localization.GetText(131366)); // 현재 층에 대한 데이터가 없습니다.
            ReturnUIMain();
            return;
        }
        if (m_cTopInfo != null)
        {
            m_cTopInfo.SetInfinityTowerStageInfo();
            m_cTopInfo.SetInfinityTowerTimeOutText(m_fLimitTimeOut);
        }
    }

    /// <summary>
    /// The team level is read before setup so projectile presentation can use it during the battle.
    /// </summary>
    protected override void StartGame(params object[] _arglist)
    {
        SendLog.SL_InfinityStart();
        m_nTeamLevel = UserInfo.getInstance().m_cAccountInfo.level;

        // Runs before base.StartGame so the top bar already shows the floor and remaining time
        // when the base setup continues.
        setInGameStageInfo();

        base.StartGame();

        m_bIsWin = false;
        m_fWaitingSkillMotionTime = 0.0f;

        // UI 화면 비율 수정으로 인한 것, 캐릭 배치 맞춰주려면 깊이감을 줄이는 수밖에 없음
        Settings.INGAME_MAX_FOV = 3.6f;
        // Scales the orthographic size from the per-mode table entry (game mode enum minus one) so
        // framing holds across aspect ratios. On a 16:9 screen the table value is used unchanged.
        // On an aspect of 2.0 it becomes value × 1.778 / 2.0, about 0.89 × value.
        Camera.main.orthographicSize = INGAME_CAM_FOV[(int)GlobalVariables.g_eGameMode - 1] * (16.0f / 9.0f) / Camera.main.aspect;
        m_cUpdateCamera.setFieldOfView(Camera.main.orthographicSize);

        m_cUpdateCamera.isPlayMoving = true;

        // Actors are only built when the preloading step produced at least one ally; an empty
        // party returns to the main UI instead of starting a battle with nobody to control.
        if (SceneManager.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count > 0)
            setStart();
        else
            ReturnUIMain();

        // Preloads the skill and battle sound categories before combat so the first cast does not
        // load audio mid-fight.
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);


        InOrderDelegateManager.Instance.CallNext(eInOrderType.IN_GAME);

        // Actors are created inactive in setStart; this coroutine turns them on a frame later.
        var initActorEvent = this.StartCoroutine(ActorVisible());
    }

    /// <summary>
    /// Waits one frame, then activates every non-null actor of the current ally wave and the
    /// current enemy wave, and finally plays the wave tween if one is assigned. Actors of other
    /// enemy waves stay inactive until the wave logic brings them in.
    /// </summary>
    protected IEnumerator ActorVisible()
    {
        yield return null;
        foreach (var actor in m_cActorAllyList[m_nCurAllyWaveStats])
        {
            if (actor != null)
            {
                actor.gameObject.SetActive(true);
            }
        }

        foreach (var actor in m_cActorEnemyList[m_nCurEnemyWaveStats])
        {
            if (actor != null)
            {
                actor.gameObject.SetActive(true);
            }
        }

        if (m_cWaveTweenPosition != null)
        {
            m_cWaveTweenPosition.TweenPlay();
        }
    }

    /// <summary>
    /// Returns the zero-based enemy wave index; the top bar displays this value plus one.
    /// </summary>
    public int GetCurWave()
    {
        return m_nCurEnemyWaveStats;
    }

    /// <summary>
    /// Update does nothing until this sets m_bInGameStart, and the elapsed play clock restarts from
    /// zero here.
    /// </summary>
    public override void SetInGameStart()
    {
        m_fPlayElaspedTime = 0.0f;
        m_bInGameStart = true;
    }

    #region :: Super.InGameMain Virtual Method Implementation ::
    // virtual 함수의 구현부
    protected override void setStart()
    {
        // After the base setup, it checks the scene references and user info, logging an error if
        // any is null, but it does not stop on them.
        base.setStart();

        UserInfo cUserInfo = UserInfo.getInstance();

        if (m_gObjNGUIObj == null || m_gObjProjectile == null
        )
        {
            Debug.LogError(Common.Localization.GetText(126992)); //있지 말아야 할 곳에 null 이 있어요!
        }

        if (cUserInfo == null)
            Debug.LogError(Common.Localization.GetText(126992)); //있지 말아야 할 곳에 null 이 있어요!

        Init();

        if (m_cResultUI != null)
            m_cResultUI.gameObject.SetActive(false);

        // Resets the ally wave index and the moving-wave flag and puts the game in PLAY before any
        // actor is built, so Update sees a fresh battle.
        m_nCurAllyWaveStats = 0;
        GlobalVariables.g_bIsMovingWave = false;

        SetInGameState(eINGAMESTATS.PLAY);

        GameObject PrefabActor = null;
        List<ObjectActor> ListActorParty = null;
        List<ObjectActor> ListActorEnemy = null;
        ObjectActor cActor = null;

        // Both lists are replaced on every call. Each inner list holds one wave, so index 0 of the
        // enemy list is the first wave.
        m_cActorAllyList = new List<List<ObjectActor>>();
        m_cActorEnemyList = new List<List<ObjectActor>>();

        m_fTotalFriendsHP = 0.0f;
        m_fTotalFoeHP = 0.0f;

        if (m_cHeroIconList != null)
            m_cHeroIconList.Init();

        ListActorParty = new List<ObjectActor>();

        // Resolves the floor's background key through the resource table (table 6) and prefixes it
        // with the Battle_BG folder before loading the stage prefab.
        string StageBgName = string.Format("Battle_BG/{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(
                        6,
                        GlobalVariables.g_cInfinityTowerStageInfo.m_strBGResKey));
        LoadStagePrefab(ref StageBgName);

        // BGM 플레이
        var StartBGMEvent = this.StartCoroutine(StartBGM());

        // The whole party goes into one ally list added as wave 0; the ally index stays 0 for the
        // rest of the battle.
        SetHeroList(ref ListActorParty, cUserInfo.m_cAccountInfo.representChar);
        m_cActorAllyList.Add(ListActorParty);
        int nActorIndex = 0;
        Dictionary<int, List<int>> dicMonsterUIDDataList = new Dictionary<int, List<int>>();
        {
            // Fills a dictionary mapping each wave number, starting at 1, to the monster UIDs of
            // its slots. A null result aborts setup before any enemy is built.
            InGameLoader.LoadMonster(ref dicMonsterUIDDataList, GlobalVariables.g_cInfinityTowerStageInfo, eMonsterAppearMode.INFINITY_TOWER);

            if (dicMonsterUIDDataList == null)
            {
                Debug.Log(Common.Localization.GetText(127209));//몬스터가 놓여있는 데이타베이스 객체가 존재하지 않습니다. 스테이지 정보를 확인 해주세요
                return;
            }
        }
        if (m_cTeamSkillDirection != null)
            m_cTeamSkillDirection.IsCheckAbleState(NowAllyList.Count);

        // The wave count is the number of dictionary entries. The loops below read keys 1 through
        // that count, so any other key layout would throw KeyNotFoundException.
        m_nTotalWave = dicMonsterUIDDataList.Count;
        //웨이브 & 중간정보 설정
        m_cTopInfo.SetInfinityTowerWaveInfo(m_nCurEnemyWaveStats + 1, m_nTotalWave);

        MonsterInfo cMonsterInfo;
        {
            // First pass: gathers each distinct positive monster UID across all waves so the
            // monster table is queried once. For example, waves {3, 3, 0} and {3, 7} yield [3, 7];
            // zero or negative UIDs mark empty slots.
            List<int> lengthForMasPosition = new List<int>();
            for (int nWave = 0; nWave < m_nTotalWave; ++nWave)
            {
                List<int> dataList = dicMonsterUIDDataList[nWave + 1];
                for (int idx = 0; idx < dataList.Count; ++idx)
                {
                    int nMobUID = dataList[idx];
                    if (nMobUID <= 0) continue;
                    if (!lengthForMasPosition.Contains(dataList[idx]))
                    {
                        lengthForMasPosition.Add(dataList[idx]);
                    }
                }
            }

            Dictionary<int, MonsterInfo> dicMonsterInfo = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(lengthForMasPosition);
            if (dicMonsterInfo == null)
            {
                Debug.Log(Common.Localization.GetText(127269)); //"몬스터에 대한 데이타베이스 객체가 존재하지 않습니다.
                return;
            }

            List<int> listAIPatternTableId = new List<int>();

            // Collects the AI pattern ID of each fetched monster that has one (ID > 0), so the
            // patterns can also be loaded in one batch.
            for (int i = 0; i < lengthForMasPosition.Count; ++i)
            {
                int nMobId = lengthForMasPosition[i];
                if (dicMonsterInfo.ContainsKey(nMobId))
                {
                    if (dicMonsterInfo[nMobId].m_nAIPatternInfoUID > 0) // ai skilll 검색 후 있으면 추가
                        listAIPatternTableId.Add(dicMonsterInfo[nMobId].m_nAIPatternInfoUID);
                }
            }


            Dictionary<int, AIPatternInfo> dicAIPattern = ManagerBase<AIPatternManager>.getInstance().getItems<int, AIPatternInfo>(listAIPatternTableId);
            // 스테이지 웨이브 몬스터 생성
            lengthForMasPosition = null;
            // Second pass: builds one actor list per wave, in slot order. Every wave is created
            // now, and the current wave is picked later by index.
            for (nActorIndex = 0; nActorIndex < m_nTotalWave; nActorIndex++)
            {
                List<ObjectActor> lstWaveListEnemy = new List<ObjectActor>();

                List<int> dataList = dicMonsterUIDDataList[nActorIndex + 1];
                for (int idx = 0; idx < dataList.Count; ++idx)
                {

                    bool isBoss = false;

                    int nMobUID = dataList[idx];

                    // Empty slots and UIDs missing from the fetched table are skipped, so a wave
                    // list can be shorter than its slot list.
                    if (nMobUID <= 0)
                        continue;

                    if (!dicMonsterInfo.ContainsKey(nMobUID))
                        continue;

                    cMonsterInfo = new MonsterInfo();
                    // Each actor gets its own clone of the table entry, so changing one monster's
                    // stats does not affect the shared data or other slots with the same UID.
                    cMonsterInfo = dicMonsterInfo[nMobUID].Clone() as MonsterInfo;
                    if (cMonsterInfo == null) continue;
                    isBoss = cMonsterInfo.m_bIsBoss;

                    float fYPosition = 0.0f;

                    if (isBoss == false)
                    {

                        PrefabActor = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                 m_gObjEnemies,
                                                                 cMonsterInfo.getResPath(), "prefabs/", false);

                        if (PrefabActor == null)
                        {
                            Debug.LogError(
                            cMonsterInfo.m_strName + Common.Localization.GetText(127342) + cMonsterInfo.getResPath()
                            );
                        }


                        // A regular monster's behaviour component is picked by attack type. Melee
                        // and ranged get different actor classes, and any other type leaves cActor
                        // as set earlier.
                        switch (cMonsterInfo.m_eAttackType)
                        {
                            case COMMONTYPE.eATTACK.MELEED:
                                cActor = PrefabActor.AddComponent<ObjectMeleeActor>();
                                break;
                            case COMMONTYPE.eATTACK.RANGED:
                                cActor = PrefabActor.AddComponent<ObjectRangedActor>();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        PrefabActor = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                 m_gObjEnemies,
                                                                 cMonsterInfo.getResPath(), "prefabs/", false);

                        if (PrefabActor == null)
                        {
                            Debug.LogError(
                              cMonsterInfo.m_strName + Common.Localization.GetText(127342) + cMonsterInfo.getResPath()
                            );
                        }

                        // The first boss loaded keeps an inactive copy of its prefab on the global
                        // DIALOG_BOSS slot, named by its UID. Later bosses do not replace it while
                        // it is set.
                        if (SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS == null)
                        {
                            SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS = (GameObject)GameObject.Instantiate(PrefabActor);
                            SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.SetActive(false);
                            SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.name = nMobUID.ToString();
                        }


                        // 가진온 경우도 고려해서 걍 타입으로 가도록 함
                        cActor = ActorClassCategorization.Categorization(cMonsterInfo, PrefabActor, ref fYPosition);
                        // Bosses are tagged as chapter bosses. Update and updateDead use this tag
                        // to run the boss death direction and to lock the pause button, and
                        // setting the stage flag sends a cleared last wave into EVENT instead of
                        // an immediate win.
                        cActor.m_eActorType = eOBJECTACTOR_TYPE.eCHAPTER_BOSS;
                        cActor.m_bUseGlobalCoolTime = false;
                        m_bIsBossStage = true;

                        if (cActor == null)
                        {
                            Debug.LogError(Common.Localization.GetText(127369));
                            return;
                        }
                    }

                    if (cActor != null)
                    {
                        if (PrefabActor != null)
                        {
                            Transform objActorTransform = PrefabActor.transform;

                            // X position from formation. Each step of (NUM_OF_BATCH_MOB −
                            // formation − 1) moves the monster 0.75 to the left of 5.25; a result
                            // of 0 places it at 5.25, and 2 places it at 3.75.
                            float fArrange = 5.25f - 0.75f * (MobBatchInfo.NUM_OF_BATCH_MOB - cMonsterInfo.m_nFormation - 1);


                            // Only the first wave (index 0) is placed on screen. Every later wave
                            // is built 10 units further right, and each slot's depth is 0.5 × idx
                            // + 1, so slot 2 sits at z = 2.0.
                            objActorTransform.position = new Vector3(fArrange + ((nActorIndex == 0) ? 0.0f : 10.0f), fYPosition + (float)gameObject.transform.localPosition.y, 0.5f * idx + 1.0f);

                            cActor.m_bIsAlly = false;
                            cActor.m_cCharInfo = cMonsterInfo;

                            // Gilgamesh-class monsters always take formation 1; others count down
                            // from NUM_OF_BATCH_MOB by slot index.
                            if (cActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
                            {
                                cActor.m_nFormation = 1;
                            }
                            else
                            {
                                cActor.m_nFormation = MobBatchInfo.NUM_OF_BATCH_MOB - idx;
                            }

                            if (cActor.m_eHeroType != eACTOR_INGAME_TYPE.HERO)
                            {
                                if (cMonsterInfo.IsAvatarMonster)
                                    ChangeItemLook.changeMonsterWeapon(ref PrefabActor, cMonsterInfo.m_eClassType, -1, true);

                            }
                            cActor.setCharacterAbility(ref cActor.m_cCharInfo);

                            // AI skills are attached only when the global setting is on and the
                            // monster's pattern was in the batch fetched above.
                            if (Settings.USE_AI_PATTERN_TABLE)
                            {
                                if (cMonsterInfo.m_nAIPatternInfoUID > 0)
                                {
                                    if (dicAIPattern.ContainsKey(cMonsterInfo.m_nAIPatternInfoUID))
                                    {
                                        AIPatternInfo cAIPatternInfo = dicAIPattern[cMonsterInfo.m_nAIPatternInfoUID];
                                        cActor.AddAISkill(cAIPatternInfo);
                                    }
                                }
                            }

                            // Totals are refreshed after abilities and AI skills are applied, so
                            // fullHealthPoint below reflects the final stats.
                            cActor.refreshTotalAbillity(true);

                            // Only the current enemy wave adds to the foe HP totals; later waves
                            // are not counted here.
                            if (nActorIndex == m_nCurEnemyWaveStats)
                            {
                                m_fCurrFoeHP += cActor.fullHealthPoint;
                                m_fTotalFoeHP += cActor.fullHealthPoint;
                            }

                            // The actor is deactivated before init, and ActorVisible turns it back
                            // on. Each enemy is moved to the layer whose name is the string of
                            // END_SIDE + 1.
                            PrefabActor.SetActive(false);
                            bool bResult = cActor.init();

                            createHealthPointBar(ref cActor, idx, isBoss);

                            PrefabActor.gameObject.layer = LayerMask.NameToLayer((Common.Define.END_SIDE + 1).ToString());
                        }
                        lstWaveListEnemy.Add(cActor);
                    }
                }

                m_cActorEnemyList.Add(lstWaveListEnemy);
                cActor = null;
            }
        }
        // AI patterns and actor extensions are set up only after every wave exists, so they can
        // see the full enemy lists.
        initAiPattern();

        ActorExtensionSettings();
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Update runs nothing before SetInGameStart, while paused, or while a wave viewer is open.
        if (m_bInGameStart == false)
            return;

        if (GlobalVariables.g_bIsPause)
            return;

        if (m_cWaveViewer != null)
            return;

        // The floor timer runs only in PLAY, outside special directions, and only while time
        // remains; a floor with no limit (0) skips this block.
        if (m_fLimitTimeOut > 0.0f && GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY && m_bInGameStart == true && !GlobalVariables.g_bSpecialDirectionTiming)
        {
            m_fLimitTimeOut -= Time.deltaTime;
            m_cTopInfo.SetInfinityTowerTimeOutText(m_fLimitTimeOut);

            // On timeout the battle ends at once. Living, active allies and living enemies go idle
            // and are counted. It is a win only if at least one ally remains and no enemy is
            // alive; for example, 2 allies against 1 surviving enemy is a loss. The state then
            // jumps straight to RESULT.
            if (m_fLimitTimeOut <= 0)
            {
                m_fLimitTimeOut = 0.0f;
                // IDLE 처리
                int pcSlosNum = 0;
                int mobSkolNum = 0;
                foreach (ObjectActor actor in m_cActorAllyList[m_nCurAllyWaveStats])
                {
                    if (actor != null
                        && actor.getStats != eOBJECTACTORSTATS.DEAD
                        && actor.gameObject.activeSelf
                        )
                    {
                        actor.playAnimation(eANIMATIONCLIP.Idle_001);

                        Debug.Log(Common.Localization.GetText(131461));
                        pcSlosNum++;
                    }
                }
                foreach (ObjectActor actor in m_cActorEnemyList[m_nCurEnemyWaveStats])
                {
                    if (actor != null
                        && actor.getStats != eOBJECTACTORSTATS.DEAD
                        )
                    {
                        if (actor.gameObject.activeSelf)
                        {
                            actor.playAnimation(eANIMATIONCLIP.Idle_001);
                            Debug.Log(Common.Localization.GetText(131461));
                        }
                        mobSkolNum++;
                    }
                }
                m_bIsWin = (pcSlosNum > 0 && mobSkolNum <= 0) ? true : false;
                SetInGameState(eINGAMESTATS.RESULT);
                return;
            }
        }

        // Collision is updated every frame that passed the early returns, before the state switch.
        UpdateActorCollision();

        switch (GlobalVariables.g_eInGameState)
        {
            // After 1 second of the result slow motion, normal speed is restored. A win continues
            // into the win-pose sequence; a loss goes straight to RESULT.
            case eINGAMESTATS.RESULT_SLOW_PLAY:
                {
                    m_fElaspedTime += Time.deltaTime;

                    if (m_fElaspedTime >= 1.00f)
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

                    return;
                }
            // Sends each living ally toward a line-up spot. Target x is −1.0 + 0.75 × (4 −
            // formation − 1), so formation 0 goes to 1.25 and formation 3 to −1.0. It then zooms
            // the camera slightly below the default position.
            case eINGAMESTATS.WIN_POSE_SET_POSITION:
                {
                    m_fElaspedTime = 0.0f;

                    for (int idx = 0; idx < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++idx)
                    {
                        ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][idx];
                        if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                            cActor.startSortMove(0.5f, (float)(-1.0f + (0.75f * (4 - cActor.m_nFormation - 1))));
                    }

                    Vector3 vPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
                    vPos.y -= 0.40f;
                    m_cUpdateCamera.setZoom(0.5f, 1.8f, vPos);

                    SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);

                    return;
                }
            // Moves allies each frame and waits until every living ally reports its sort move
            // complete.
            case eINGAMESTATS.WIN_POSE_PLAY:
                {
                    bool bIsSortComplete = true;

                    for (int idx = 0; idx < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++idx)
                    {
                        ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][idx];
                        if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                        {
                            cActor.updateSortMove();

                            if (cActor.isSortComplete == false)
                                bIsSortComplete = false;
                        }
                    }

                    if (bIsSortComplete)
                    {
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY_NEXT);
                    }

                    return;
                }
            // Waits until the camera zoom has ended and at least 1 second has passed before
            // showing the result.
            case eINGAMESTATS.WIN_POSE_PLAY_NEXT:
                {
                    m_fElaspedTime += Time.deltaTime;

                    if (m_cUpdateCamera.isPlayZoom == false && m_fElaspedTime >= 1.0f)
                    {
                        SetInGameState(eINGAMESTATS.RESULT);
                    }

                    return;
                }
            // The next wave is set up 1 second after the previous one was cleared, and not while a
            // revival direction is playing.
            case eINGAMESTATS.WAVE_READY:
                {
                    m_fElaspedTime += Time.deltaTime;
                    if (m_fElaspedTime >= 1.0f && !GlobalVariables.g_bRevivalDirection)
                    {
                        setWave(false);
                        m_fElaspedTime = 0.0f;
                    }
                    return;
                }
            // Keeps moving active allies that are still gathering. Once none are still gathering,
            // it zooms in and switches to the win pose.
            case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
                {
                    bool bIsCongregateCmplt = true;

                    for (int idx = 0; idx < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++idx)
                    {
                        ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][idx];
                        if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                        {
                            if (cActor.gameObject.activeSelf == false) continue;

                            if (cActor.m_bStartCongregate)
                            {
                                cActor.updateSortMove();
                                bIsCongregateCmplt = false;
                            }
                        }
                    }

                    if (bIsCongregateCmplt)
                    {
                        Vector3 vPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
                        vPos.y -= 0.40f;
                        m_cUpdateCamera.setZoom(0.5f, 1.8f, vPos);

                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                    }

                    return;
                }
            // Finish runs once, because the state is cleared to NONE in the same frame.
            case eINGAMESTATS.RESULT:
                {
                    Finish(m_bIsWin);
                    SetInGameState(eINGAMESTATS.NONE);
                    return;
                }
            // These states pause normal battle updates; their own handling happens elsewhere.
            case eINGAMESTATS.MEET_EVENT:
                {

                    return;
                }
            case eINGAMESTATS.BOSS_APPEAR:
                {
                    return;
                }
            default:
                break;
        }

        if (m_bIsGameOver)
        {
            return;
        }

        // The shown play time grows only in PLAY and outside special directions.
        if (GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY && m_bInGameStart == true && !GlobalVariables.g_bSpecialDirectionTiming)
        {
            m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;

            if (m_cTopInfo != null)
                m_cTopInfo.SetNormalTimeOutText(m_fPlayElaspedTime);
        }

        // The wave was cleared earlier (m_bIsIdle). The code returns and waits while any enemy in
        // it is still alive, or is dead but active and still playing its death animation; only
        // then does it move to WAVE_READY.
        if (m_bIsIdle && m_fCurrFoeHP <= 0.0f)
        {
            if (GlobalVariables.g_bSpecialDirectionTiming == true)
                return;

            if (m_cActorEnemyList == null)
                return;

            if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
                return;

            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
            {
                if (m_cActorEnemyList[m_nCurEnemyWaveStats][i] == null)
                    continue;
                else if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].getStats != eOBJECTACTORSTATS.DEAD)
                {
                    return;
                }
                else if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.activeSelf)
                {
                    if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].m_bIsDeadPlayAni == true)
                    {
                        return;
                    }
                }
            }

            m_bIsIdle = false;
            SetInGameState(eINGAMESTATS.WAVE_READY);
        }
        else if (GlobalVariables.g_bIsMovingWave)
        {
            updateWave();
        }
        else
        {
            // Main combat tick: each living ally and enemy is updated, and the HP of each side is
            // summed again from scratch.
            if (m_cActorAllyList == null || m_cActorEnemyList == null)
                return;

            int nCnt = 0;
            bool bSinglePC = true;
            ObjectActor cSinglePCActor = null;
            bool bIsLastOne = true;

            m_fCurrFriendsHP = 0.0f;
            for (int idx = 0; idx < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++idx)
            {
                ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][idx];
                if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                {
                    cActor.updateObject();
                    m_fCurrFriendsHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

                    m_cHeroIconList.SetHeroHP(cActor.m_nUIIconIndex, (int)cActor.healthPoint, (int)cActor.fullHealthPoint);

                    cSinglePCActor = cActor;
                    // An ally whose current clip lies in the Gilgamesh active-skill range (Ready
                    // through Loop) delays the wave-clear check below so the skill motion can
                    // finish.
                    if (bIsLastOne == true)
                    {
                        if (cActor.CurrAnimeClip >= eANIMATIONCLIP.Gilgamesh_ActiveSkill_Ready
                            && cActor.CurrAnimeClip <= eANIMATIONCLIP.Gilgamesh_ActiveSkill_Loop)
                        {
                            bIsLastOne = false;
                        }
                    }
                    nCnt++;
                }
            }

            // 체력바 경고 체크
            if (nCnt == 1)
            {
                if (cSinglePCActor != null)
                {
                    if (cSinglePCActor.CurrentHPProb < 0.5f) // 50% HP 이하
                    {
                        UpdateWarning();
                    }
                    else
                    {
                        m_gObjWarning.SetActive(false);
                    }
                }
            }

            if (m_cActorEnemyList == null)
                return;

            if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
                return;

            m_fCurrFoeHP = 0.0f;
            for (int idx = 0; idx < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++idx)
            {
                ObjectActor cActor = m_cActorEnemyList[m_nCurEnemyWaveStats][idx];
                if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                {
                    m_fCurrFoeHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                    cActor.updateObject();
                }
            }

            // When all foes are down but a skill motion is running, it waits with this timer.
            // After more than 3 seconds it goes on anyway; the timer lives in a field, so it keeps
            // counting across frames.
            if (m_fCurrFoeHP <= 0.0f && bIsLastOne == false)
            {
                m_fWaitingSkillMotionTime += Time.deltaTime * Time.timeScale;

                if (m_fWaitingSkillMotionTime > 3.0f)
                {
                    bIsLastOne = true;
                    m_fWaitingSkillMotionTime = 0.0f;
                }
            }

            // Every ally goes idle once the wave is cleared. If this was the last wave, the battle
            // ends; otherwise m_bIsIdle hands over to the wave-transition branch above on later
            // frames.
            if (m_fCurrFoeHP <= 0.0f && bIsLastOne == true && !GlobalVariables.g_bSpecialDirectionTiming)
            {
                m_fCurrFoeHP = 0.0f;
                for (int idx = 0; idx < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++idx)
                {
                    ObjectActor cActor = m_cActorAllyList[m_nCurAllyWaveStats][idx];
                    if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                    {
                        var b = cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                    }
                }

                // On the last wave, the EVENT check keeps this from running again each frame. A
                // boss floor enters EVENT and plays the death direction of each dead chapter boss;
                // any other floor ends with a win at once.
                if (m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
                {
                    if (GlobalVariables.g_eInGameState != eINGAMESTATS.EVENT) //cheat 판정을 위해 임시로 상태 인젝트
                    {
                        // 이곳에 왔다는 것은 마지막 몹의 체력이 다 닳았다고 확인되었을 때임
                        if (m_bIsBossStage) //보스 전 직전의 상태
                        {
                            SetInGameState(eINGAMESTATS.EVENT); //보스 컷씬시에 보스의 업데이트(무적 판단 부분) 생략함
                            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
                            {
                                var actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                                if (actor != null)
                                {
                                    if (actor.getStats == eOBJECTACTORSTATS.DEAD &&
                                        actor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
                                    {
                                        actor.DeadDirection();
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_bIsGameOver = true;
                            InGameWin();
                        }
                    }
                    return;
                }

                m_bIsIdle = true;
            
                return;
            }

            // Party wiped: every surviving enemy goes idle, the defeat is recorded through
            // setResult, and further ticks stop because of m_bIsGameOver.
            if (m_fCurrFriendsHP <= 0.0f)
            {
                m_fCurrFriendsHP = 0.0f;
                for (int idx = 0; idx < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++idx)
                {
                    ObjectActor cActor = m_cActorEnemyList[m_nCurEnemyWaveStats][idx];
                    if (cActor != null && cActor.getStats != eOBJECTACTORSTATS.DEAD)
                    {
                        var b = cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                    }
                }

                setResult(false);
                m_bIsGameOver = true;

                return;
            }
            
            var state = (bSinglePC == true) ? eCAMERAWALKSTATS.HERO_AT : eCAMERAWALKSTATS.MOB_AT;
            startBattleCameraWalk(state);
        }
    }

    /// <summary>
    /// A win sends the end packet with the floor UID, and the result screen opens in
    /// RecvEndGameSendPacket. A loss opens it directly through EndGame. A loss caused by the timer
    /// also sets the global pause flag, which stops Update from ticking.
    /// </summary>
    void Finish(bool _bIsWin)
    {
        InGameFinish();

        if (m_cResultUI == null)
        {
            Debug.LogError(Common.Localization.GetText(127448));//ResultUI 객체가 null 입니다.
            return;
        }

        m_bIsWin = _bIsWin;

        if (m_bIsWin)
        {
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("INGAME_END_LOG", RecvEndGameSendPacket);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("INGAME_END_LOG", GlobalVariables.g_cInfinityTowerStageInfo.m_nUID);
        }
        else
        {
            // 마지막에 정지 되는 화면 없이 감.
            // 자연사로 무한의 탑 클리어하지 못하면 (결과창 보여줌)
            if (!_bIsWin && m_fLimitTimeOut <= 0.0f)
                GlobalVariables.g_bIsPause = true;

            // Zeroing the limit keeps the timeout branch in Update from firing again after a loss.
            m_fLimitTimeOut = 0.0f;
            EndGame();
        }
    }

    /// <summary>
    /// Server callback for the end packet. It shows the result with the returned reward arguments,
    /// then on a win queues clear-count and per-floor clear updates. Floor UID 50 also gets an
    /// achievement entry, and the queued updates are applied together by AchieveIncrease.
    /// </summary>
    void RecvEndGameSendPacket(params object[] _agrlist)
    {
        EndGame(_agrlist);
        if (m_bIsWin)
        {
            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
                                                                                eAchieveKeyType.COUNT_CLEAR_INFINITYSTAGE, 0, 1);

            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT,
                                                                               eAchieveKeyType.INFINITYSTAGE_CLEAR,
                                                                               GlobalVariables.g_cInfinityTowerStageInfo.m_nUID, 1);
            if (GlobalVariables.g_cInfinityTowerStageInfo.m_nUID == 50)
            {
                ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ACHIEVEMENT,
                                                                                    eAchieveKeyType.INFINITYSTAGE_CLEAR,
                                                                                    GlobalVariables.g_cInfinityTowerStageInfo.m_nUID, 1);
            }
            ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
        }

        // 월드채팅 비활성화
        ChatManager.Instance.SetChatViewEnable(false);
    }

    /// <summary>
    /// On a win, the arguments must hold the reward type (castable to int) and two values that
    /// parse as integers. A loss shows the result with UNKNOWN and −1 for both values. Time scale
    /// is restored to normal in either case.
    /// </summary>
    void EndGame(params object[] _agrlist)
    {
        GameEndActorProcess();

        if (m_cResultUI == null)
        {
            Debug.LogError(Common.Localization.GetText(127448)); //ResultUI 객체가 null 입니다.
            return;
        }

        PlayInGameResultSound(m_bIsWin);

        m_cResultUI.gameObject.SetActive(true);

        if (m_bIsWin)
        {
            m_cResultUI.ShowInfinityTowerResult(m_bIsWin, (COMMONTYPE.eREWARDTYPE)(int)_agrlist[0], int.Parse(_agrlist[1].ToString()), int.Parse(_agrlist[2].ToString()));
        }
        else
        {
            m_cResultUI.ShowInfinityTowerResult(m_bIsWin, COMMONTYPE.eREWARDTYPE.UNKNOWN, -1, -1);
        }

        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Removes the dead actor's full HP from its side's total. An ally's icon is set to 0 HP. A
    /// dead chapter boss raises the loader's boss-dead flag, greys the pause button sprite and
    /// disables the BoxCollider on its parent so it cannot be pressed.
    /// </summary>
    public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
    {
        if (_bAlly == true) // 아군
        {
            m_fTotalFriendsHP -= _cActor.fullHealthPoint;
            m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0f, (int)_cActor.fullHealthPoint);
        }
        else // 적
        {
            m_fTotalFoeHP -= _cActor.fullHealthPoint;

            //보스가 죽었을 경우, UI 조정
            if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
            {
                InGameLoader.m_bIsBossDead = true; //보스 데스 신호줌

                if (InGameLoader.m_cInGameMain.m_goPauseBtnUI != null)
                {
                    UISprite s = InGameLoader.m_cInGameMain.m_goPauseBtnUI.GetComponentInChildren<UISprite>();
                    if (s != null)
                    {
                        s.color = Color.gray;
                        BoxCollider col = s.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
                        if (col != null)
                            col.enabled = false;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Finds the first non-employed ally whose inventory formation matches the pressed slot and
    /// tries its skill, stopping at the first one that accepts. Employed allies are always skipped
    /// here.
    /// </summary>
    public override void OnSkill(int _nIndex, int _nFormation)
    {
        // idx 확인 후 입력 작동 막기
        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
        {
            if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_bIsEmployed)
            {
                // 고용한 첫번째 캐릭터
            }
            else
            {
                if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cInvenHeroInfo.m_nFormation == _nFormation)
                {
                    if (m_cActorAllyList[m_nCurAllyWaveStats][i].OnSkill(_nIndex)) return;
                }
            }
        }
    }

    /// <summary>
    /// If the active main is an InGameMain, it syncs its stage info with false before the scene's
    /// chat and pause objects are deleted and base cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        InGameMain t = InGameLoader.m_cInGameMain as InGameMain;

        if (t != null)
        {
            t.SyncStageInfo(false);
        }

        // InGame Scene에 배치된 전투화면 관련 ngui 제거
        Common.Util.Del(ref m_lObjChatAndPause);

        base.OnDestroy();
    }
}
