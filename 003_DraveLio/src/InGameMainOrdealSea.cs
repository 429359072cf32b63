/*
 * Runs one battle of an ordeal-sea stage: it builds the player's team, builds one enemy wave, and
 * then drives the fight frame by frame until a win or loss result is shown. StartGame calls
 * setStart only when preloading produced allies. setStart fills m_cActorAllyList and
 * m_cActorEnemyList, where each inner list is one wave, and both are indexed by
 * m_nCurAllyWaveStats and m_nCurEnemyWaveStats. Enemies come from other players' hero data through
 * SetEnemy_PVP, or from the stage's monster UIDs through SetEnemy_Monster when no such data
 * exists. Update runs only after SetInGameStart. It steps the win-pose and result states, then
 * sums both sides' HP to detect a cleared wave, a win or a wipe. Finish sends the result: on a win
 * it first updates achievements, then sends the end packet, and only the server's reply marks the
 * stage cleared and shows the result screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameMainOrdealSea : InGameMainBase
{
    /// <summary>
    /// Holds the account level, copied at the start of each StartGame before the stage is built.
    /// </summary>
    public int m_nTeamLevel;

    /// <summary>
    /// Scaled seconds spent waiting with enemy HP at zero while an ally is still in a skill clip.
    /// Once it passes 3 seconds, Update stops waiting for the skill motion. It is reset in
    /// StartGame and whenever the threshold is passed.
    /// </summary>
    private float m_fWaitingSkillMotionTime = 0;

    private ObjectActor m_cObjHeroInfo;

    private InvenHeroInfo m_cInvenHeroInfo;

    // 일시정지 우타입 출력 컨트롤을 위한 배열
    public List<GameObject> m_lObjChatAndPause;

    /// <summary>
    /// Until setStart runs, both actor lists are null and both wave indexes are 0, so nothing may
    /// index the lists before then.
    /// </summary>
    public InGameMainOrdealSea()
        : base()
    {
        m_cActorAllyList = null;
        m_cActorEnemyList = null;
        m_nCurAllyWaveStats = 0;
        m_nCurEnemyWaveStats = 0;
    }
    
    /// <summary>
    /// Turns on the auto-skill UI and matches its button and auto-skill mode to the global flag. It
    /// then starts the scene manager's final loading task with a 1.2 second argument, reports 90
    /// percent loading progress and advances the IN_GAME ordered-call chain to its next step.
    /// </summary>
    protected override void InitializeSkill(params object[] _arglist)
    {
        m_bAutoSkillUIEnable = true;
        m_objAutoSkillOnBtn.SetActive(GlobalVariables.g_bAutoSkillPlay);
        SetAutoSkill(GlobalVariables.g_bAutoSkillPlay, false);
        Coroutine LastTaskCompleted = StartCoroutine(SceneManager.Instance.LastTaskCompleted(1.2f));       

        SingletonTemplate<global::LoadingInstance>.Instance.SetProgress(90);

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
    }

    /// <summary>
    /// The only work at this step is closing the loading UI, done as a coroutine so it can span
    /// frames.
    /// </summary>
    protected override void InGameStart(params object[] _arglist)
    {
        StartCoroutine(LoadingUIClose());
    }
    protected override void setInGameStageInfo()
    {
        // Shows the stage's element in the top info bar.
        m_cTopInfo.SetOrdealSeaStage(GlobalVariables.g_cOrdealSeaStageInfo.m_eElement);
    }
    protected override void StartGame(params object[] _arglist)
    {
        // The team level is read before base.StartGame so it is already set for any code run from
        // there.
        m_nTeamLevel = UserInfo.getInstance().m_cAccountInfo.level;
        setInGameStageInfo();
        base.StartGame();

        // These resets run after base.StartGame, so they override whatever the base leaves in
        // these fields.
        m_bIsWin = false;
        m_fWaitingSkillMotionTime = 0f;
        UpdateCameraFov(false);
        m_cUpdateCamera.isPlayMoving = true;

        // When preloading produced no allies, no battle is built and the scene returns to the main
        // UI instead of calling setStart.
        if (0 != SceneManager.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count)
        {
            setStart();
        }
        else
        {
            ReturnUIMain();
        }
        // Audio for skill activation, skill casting and battle is loaded before the IN_GAME chain
        // moves on.
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);

        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
        StartCoroutine(ActorVisible());
    }

    /// <summary>
    /// Actors are created inactive during setup. This coroutine waits one frame, then activates
    /// every non-null actor of the current ally wave and the current enemy wave, and finally plays
    /// the wave tween if one exists.
    /// </summary>
    IEnumerator ActorVisible()
    {
        //액터가 보이기 까지 약간시간을 준다.
        yield return null;

        foreach (ObjectActor actor in m_cActorAllyList[m_nCurAllyWaveStats])
        {
            if (null != actor)
            {
                actor.gameObject.SetActive(true);
            }
        }
        foreach (ObjectActor actor in m_cActorEnemyList[m_nCurEnemyWaveStats])
        {
            if (null != actor)
            {
                actor.gameObject.SetActive(true);
            }
        }

        if (null != m_cWaveTweenPosition)
        {
            m_cWaveTweenPosition.TweenPlay(true);
        }
    }


    /// <summary>
    /// Returns the zero-based index of the enemy wave that Update reads from m_cActorEnemyList.
    /// </summary>
    public int GetCurWave()
    {
        return m_nCurEnemyWaveStats;
    }

    /// <summary>
    /// Arms Update, which returns at once while m_bInGameStart is false, and zeroes the play timer
    /// shown in the top bar.
    /// </summary>
    public override void SetInGameStart()
    {
        m_fPlayElaspedTime = 0f;
        m_bInGameStart = true;
    }

    /// <summary>
    /// Order matters here: base setup and Init run first, then the wave lists are rebuilt, the
    /// stage background and BGM are loaded, the one-time buff is placed, allies are built, and
    /// enemies are built last.
    /// </summary>
    protected override void setStart()
    {
        base.setStart();
        UserInfo cUserInfo = UserInfo.getInstance();

        // Missing UI or projectile roots, or a missing UserInfo, are only logged; setup continues.
        if (m_gObjNGUIObj == null || m_gObjProjectile == null)
        {
            Debug.LogError("DEBUG ----------------------  UI 를 로드할 수 없음  ---------------------------");
        }

        if (null == cUserInfo)
        {
            Debug.LogError("DEBUG ----------------------  UserInfo 를 찾을 수 없음  ---------------------------");
        }

        Init();

        if (m_cResultUI != null)
        {
            m_cResultUI.gameObject.SetActive(false);
        }

        m_nCurAllyWaveStats = 0;
        GlobalVariables.g_bIsMovingWave = false;
        SetInGameState(eINGAMESTATS.PLAY);

        List<ObjectActor> kAllyActorList;

        // Fresh outer lists for each start. Setup adds one ally wave, and at most one enemy wave,
        // because SetEnemy_Monster returns without adding one when the monster lookup fails.
        m_cActorAllyList = new List<List<ObjectActor>>();
        m_cActorEnemyList = new List<List<ObjectActor>>();

        // Both totals start at zero; each enemy builder adds every actor's full HP to the foe
        // total.
        m_fTotalFriendsHP = 0;
        m_fTotalFoeHP = 0;

        if (null != m_cHeroIconList)
            m_cHeroIconList.Init();

        string stageBGSpriteName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, GlobalVariables.g_cOrdealSeaStageInfo.m_strStageBgImgResKey);
        // Formatting with "{0}" keeps the name's text and turns a null into an empty string.
        stageBGSpriteName = string.Format("{0}", stageBGSpriteName);
        LoadStagePrefab(ref stageBGSpriteName);

        StartCoroutine(StartBGM());


        kAllyActorList = new List<ObjectActor>();

        // A stage with a buff option puts one entry into either the ally or the enemy
        // disposable-buff dictionary. The dictionary is created on first use and cleared first, so
        // it holds only this stage's buff; Finish resets these buffs when the battle ends.
        if(UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType != ITEMTYPE.eOPTION.UNKNOWN)
        {
            if(UserInfo.getInstance().m_cCurrentOrdealStage.m_bBuffAlly)
            {
                if (BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff == null)
                {
                    BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff = new Dictionary<ITEMTYPE.eOPTION, float>();
                }
                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff.Clear();
                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff.Add(UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType, UserInfo.getInstance().m_cCurrentOrdealStage.m_fBuffValue);
            }
            else
            {
                if (BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny == null)
                {
                    BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny = new Dictionary<ITEMTYPE.eOPTION, float>();
                }
                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny.Clear();
                BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny.Add(UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType, UserInfo.getInstance().m_cCurrentOrdealStage.m_fBuffValue);
            }            
        }

        // Allies are built from the account's representative character before InitBuffInfo runs on
        // the current stage.
        SetHeroList(ref kAllyActorList, cUserInfo.m_cAccountInfo.representChar);
        UserInfo.getInstance().m_cCurrentOrdealStage.InitBuffInfo();

        m_cActorAllyList.Add(kAllyActorList);

        // Other players' hero data takes priority. Only when SetEnemy_PVP returns false are stage
        // monsters built and AI patterns initialized.
        if (true == SetEnemy_PVP())
        { }
        else
        {
            SetEnemy_Monster();
            initAiPattern();
        }


        // Runs after both sides exist, so it can see every ally and enemy actor.
        ActorExtensionSettings();


    }

    /// <summary>
    /// Builds the single monster wave from the stage's monster UIDs. Duplicates are removed first,
    /// so an array such as {101, 101, 205} becomes {101, 205} and yields two actors, one per unique
    /// UID found by the monster manager.
    /// </summary>
    private void SetEnemy_Monster()
    {
        GameObject actorObj = null;
        ObjectActor cObjActor = null;

        List<int> kMonsterUIDList = new List<int>();

        for (int i = 0; i < GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID.Length; ++i)
        {
            if (false == kMonsterUIDList.Contains(GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID[i]))
            {
                kMonsterUIDList.Add(GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID[i]);
            }
        }

        // If the lookup returns null, the method logs and returns, and no enemy wave is added.
        Dictionary<int, MonsterInfo> dicMonsters = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(kMonsterUIDList, 0);

        if (null == dicMonsters)
        {
            Debug.Log("DEBUG : ------------------  StageManager 로부터 몬스터를 읽어올 수 없음  ---------------------");
            return;
        }

        // Only positive AI pattern UIDs are requested; the monster loop below checks the returned
        // dictionary before attaching a pattern.
        List<int> patternUids = new List<int>();
        for (int i = 0; i < kMonsterUIDList.Count; ++i)
        {
            int nKey = kMonsterUIDList[i];
            if (dicMonsters.ContainsKey(nKey))
            {
                if (0 < dicMonsters[nKey].m_nAIPatternInfoUID)
                {
                    patternUids.Add(dicMonsters[nKey].m_nAIPatternInfoUID);
                }

                
            }
        }
        Dictionary<int, AIPatternInfo> retDicWaveAisPattern = ManagerBase<AIPatternManager>.getInstance().getItems<int, AIPatternInfo>(patternUids, 0);


        kMonsterUIDList = null;
        List<ObjectActor> kEnemyActorList = new List<ObjectActor>();

        int nMonsterCount = 0;

        MonsterInfo cMonsterInfo = null;

        bool bIsBoss = false;

        // nMonsterCount follows the dictionary's enumeration order, and it sets each monster's
        // depth, health-bar index and formation.
        foreach (var item in dicMonsters)
        {
            // Works on the result of Clone rather than the manager's entry. An entry whose clone
            // is not a MonsterInfo is skipped without being counted.
            cMonsterInfo = item.Value.Clone() as MonsterInfo;

            if (null == cMonsterInfo)
            {
                continue;
            }

            bIsBoss = cMonsterInfo.m_bIsBoss;

            float fYPos = 0f;

            if (false == bIsBoss)
            {
                actorObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cMonsterInfo.getResPath(0), "Character");

                if (null == actorObj)
                {
                    Debug.LogError(cMonsterInfo.m_strName + " :: 해당 캐릭터의 Graphic 를 찾을 수 없음 :: " + cMonsterInfo.getResPath(0));
                }

                // A non-boss gets a melee or ranged actor component according to its attack type.
                switch (cMonsterInfo.m_eAttackType)
                {
                    case COMMONTYPE.eATTACK.MELEED:
                        cObjActor = actorObj.AddComponent<ObjectMeleeActor>();
                        break;
                    case COMMONTYPE.eATTACK.RANGED:
                        cObjActor = actorObj.AddComponent<ObjectRangedActor>();
                        break;
                }
            }
            else
            {
                actorObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cMonsterInfo.getResPath(0), "Character");

                if (null == actorObj)
                {
                    Debug.LogError(cMonsterInfo.m_strName + " :: 해당 캐릭터의 Graphic 를 찾을 수 없음 :: " + cMonsterInfo.getResPath(0));
                }

                // The first boss loaded is also copied into the global DIALOG_BOSS object, which
                // is kept inactive and named by the monster UID. Later bosses leave it unchanged.
                if (null == SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS)
                {
                    SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS = UnityEngine.Object.Instantiate(actorObj) as GameObject;
                    SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.SetActive(false);
                    SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.name = cMonsterInfo.m_nUID.ToString();
                }

                // The categorization picks the boss's actor component and may set its vertical
                // offset through fYPos.
                cObjActor = ActorClassCategorization.Categorization(cMonsterInfo, actorObj, ref fYPos);

                cObjActor.m_eActorType = eOBJECTACTOR_TYPE.eCHAPTER_BOSS;
                cObjActor.m_bUseGlobalCoolTime = false;
                m_bIsBossStage = true;
                if (null == cObjActor)
                {
                    Debug.LogError("DEBUG :: ObjectActor 스크립트 부착 에러");
                    return;
                }
            }


            if (null != cObjActor)
            {
                if (null != actorObj)
                {
                    // x = 5.25 - 0.75 * (NUM_OF_BATCH_MOB - formation - 1), so the highest
                    // formation slot sits at 5.25 and each lower slot sits 0.75 further left. z =
                    // 0.5 * count + 1, so the third monster (count 2) is at 2.0. y adds this
                    // object's local y to the vertical offset.
                    actorObj.transform.position = new Vector3((5.25f - (0.75f * (MobBatchInfo.NUM_OF_BATCH_MOB - cMonsterInfo.m_nFormation - 1))),
                                                              (fYPos + (gameObject.transform.localPosition.y)), (0.5f * nMonsterCount) + 1.0f);

                    cObjActor.m_bIsAlly = false;
                    cObjActor.m_cCharInfo = cMonsterInfo;

                    // GILGAMESH is fixed at formation 1. Every other monster gets NUM_OF_BATCH_MOB
                    // minus its count, so the first monster built gets the largest value.
                    if (cObjActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
                    {
                        cObjActor.m_nFormation = 1;
                    }
                    else
                    {
                        cObjActor.m_nFormation = MobBatchInfo.NUM_OF_BATCH_MOB - nMonsterCount;
                    }

                    cObjActor.setCharacterAbility(ref cObjActor.m_cCharInfo);

                    // An AI skill is attached only when the pattern table is enabled, the monster
                    // has a positive pattern UID and that pattern was returned by the lookup
                    // above.
                    if (Settings.USE_AI_PATTERN_TABLE)
                    {
                        if(cMonsterInfo.m_nAIPatternInfoUID > 0)
                        {
                            if (retDicWaveAisPattern.ContainsKey(cMonsterInfo.m_nAIPatternInfoUID))
                            {
                                AIPatternInfo newAisPatternInfo = retDicWaveAisPattern[cMonsterInfo.m_nAIPatternInfoUID];
                                cObjActor.AddAISkill(newAisPatternInfo);
                            }
                        }
                    }

                    // Totals are refreshed before the stage monster level is applied, and the HP
                    // added to both foe sums is read afterwards, so it includes that level.
                    cObjActor.refreshTotalAbillity();
                    cObjActor.InGameAblillity.EnchantMonster(GlobalVariables.g_cOrdealSeaStageInfo.m_nMonsterLevel);
                    m_fCurrFoeHP += cObjActor.fullHealthPoint;
                    m_fTotalFoeHP += cObjActor.fullHealthPoint;
                    actorObj.SetActive(false);
                    // Bosses are not rotated. The actor type is then set again from m_bIsBoss, and
                    // that later value is the one kept.
                    cObjActor.m_bNeedRotation = !cMonsterInfo.m_bIsBoss;
                    if (cMonsterInfo.m_bIsBoss)
                    {
                        cObjActor.m_eActorType = eOBJECTACTOR_TYPE.eORDEAL_SEA_BOSS;
                    }
                    else
                    {
                        cObjActor.m_eActorType = eOBJECTACTOR_TYPE.eNORMAL;
                    }


                    // The health bar is created after init, using the monster's count as its index
                    // and marked as a boss bar when needed.
                    bool ret = cObjActor.init();
                    createHealthPointBar(ref cObjActor, nMonsterCount, bIsBoss);
                    actorObj.gameObject.layer = LayerMask.NameToLayer("LessPPI");
                }
            }

            kEnemyActorList.Add(cObjActor);
            ++nMonsterCount;
        }

        m_cActorEnemyList.Add(kEnemyActorList);

        cObjActor = null;
    }

    /// <summary>
    /// Builds one enemy actor per entry in the other-hero list. It returns false when that list is
    /// null or empty, which makes setStart fall back to stage monsters.
    /// </summary>
    private bool SetEnemy_PVP()
    {
        Dictionary<long, InvenHeroInfo> enemyOtherHeroList = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList();

        // 상대방이 없는 경우 Monster 등록으로 넘김
        if (null == enemyOtherHeroList || enemyOtherHeroList.Count <= 0)
            return false;


        GameObject actorObj = null;
        InvenHeroInfo invenHeroInfo = null;
        HeroInfo heroInfo = null;
        CharacterBase charInfo = null;

        ObjectActor cObjActor = null;
        List<ObjectActor> kEnemyActorList = new List<ObjectActor>();
        int nHeroCount = 0;

        string nickname = null;

        foreach (var item in enemyOtherHeroList)
        {
            // The label has the form "<nickname>_Player_<code>_Wave_0" and is registered as the
            // hero being played against.
            nickname = string.Format("{0}_Player_{1}_Wave_{2}", item.Value.m_strUserNickName, item.Value.code, 0, 0);
            BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetPlayOtherHero(nickname, item.Value);

            var ips = item.Value.calcEquipItemAbillity();


            heroInfo = new HeroInfo();
            // The hero is cloned from the hero table by code, then marked as another player's hero
            // and given that player's nickname and item-based resource paths.
            heroInfo = (ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(item.Value.code, null)).Clone() as HeroInfo;
            heroInfo.m_bIsAnotherHero = true;
            heroInfo.m_strUserNickName = item.Value.m_strUserNickName;
            heroInfo.setResPathFromItem();
            if (null == heroInfo)
            {
                Debug.LogError("DEBUG :: nID / 들어온 nID : " + item.Value.code);
            }

            charInfo = heroInfo as CharacterBase;

            actorObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, heroInfo.getResPath(0), "Character");

            Debug.Log(actorObj.ToString());

            switch (charInfo.m_eAttackType)
            {
                case COMMONTYPE.eATTACK.MELEED:
                    cObjActor = actorObj.AddComponent<ObjectMeleeActor>();
                    break;
                case COMMONTYPE.eATTACK.RANGED:
                    cObjActor = actorObj.AddComponent<ObjectRangedActor>();
                    break;
            }

            if (null != actorObj)
            {
                if (null != cObjActor)
                {
                    // x = 5.25 - 0.75 * (3 - nHeroCount), so hero 0 is at 3.0 and hero 3 is at
                    // 5.25. y and z come from the base's POS_Y and POS_Z tables at the same index,
                    // so the hero count must stay within those tables.
                    cObjActor.Position = new Vector3((5.25f - (0.75f * (4 - nHeroCount - 1))), (InGameMainBase.POS_Y[nHeroCount] + (gameObject.transform.localPosition.y)), (InGameMainBase.POS_Z[nHeroCount]));

                    cObjActor.m_bIsAlly = false;
                    cObjActor.m_cCharInfo = charInfo;
                    cObjActor.m_cCharInfo.m_nLevel = charInfo.m_nLevel;
                    cObjActor.m_cInvenHeroInfo = item.Value;
                    cObjActor.m_nFormation = nHeroCount;
                    cObjActor.m_eHeroType = eACTOR_INGAME_TYPE.HERO;
                    cObjActor.m_nUIIconIndex = -1;

                    // Copies equipment for ten slots, where slot j is EQUIPMENTTYPE value j. Slots
                    // with no item stay null.
                    cObjActor.m_cInvenItemInfo = new InvenItemInfo[10];

                    InvenItemInfo cInvenItem = null;

                    for (int j = 0; j < 10; ++j)
                    {
                        cInvenItem = item.Value.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)j);

                        if (null != cInvenItem)
                        {
                            cObjActor.m_cInvenItemInfo[j] = cInvenItem;
                        }
                    }

                    if (eACTOR_INGAME_TYPE.HERO == cObjActor.m_eHeroType)
                    {
                        // Swaps the displayed weapon to match the hero's class and equipment.
                        ChangeItemLook.changeWeapon(ref actorObj, cObjActor.m_cCharInfo.m_eClassType, cObjActor.m_cInvenHeroInfo);
                    }

                    cObjActor.setCharacterAbility(ref charInfo);

                    invenHeroInfo = new InvenHeroInfo();
                    invenHeroInfo = item.Value;
                    // Skills come from the other player's inventory hero entry.
                    AddActorSkills(ref cObjActor, ref invenHeroInfo);

                    cObjActor.refreshTotalAbillity();
                    actorObj.SetActive(false);

                    m_fTotalFoeHP += cObjActor.fullHealthPoint;
                    m_fCurrFoeHP += cObjActor.fullHealthPoint;

                    actorObj.gameObject.layer = LayerMask.NameToLayer("LessPPI");

                    bool ret = cObjActor.init();
                    createHealthPointBar(ref cObjActor, cObjActor.m_cCharInfo.m_nLevel, false);

                    kEnemyActorList.Add(cObjActor);
                    charInfo = null;
                    actorObj = null;
                }
            }

            ++nHeroCount;
        }

        // After adding the wave, Update is disarmed until SetInGameStart is called again.
        m_cActorEnemyList.Add(kEnemyActorList);
        m_bInGameStart = false;
        return true;
    }

    /// <summary>
    /// Each frame: gate checks, collision, the result and pose states, then battle updates,
    /// wave-clear checks, win and loss checks, and the camera walk. Each state case returns, so the
    /// battle part runs only in states not listed.
    /// </summary>
    void Update()
    {
        if (!m_bInGameStart)
            return;
        
        if (GlobalVariables.g_bIsPause)
            return;

        // While a wave viewer exists, no game logic runs.
        if (null != m_cWaveViewer)
        {
            return;
        }

        UpdateActorCollision();


        switch (GlobalVariables.g_eInGameState)
        {
            // Time.deltaTime is scaled, so the 1 second here is game time. If timeScale were 0.25,
            // about 4 real seconds would pass before normal speed returns. A win then moves to the
            // gathering pose, and a loss moves straight to the result.
            case eINGAMESTATS.RESULT_SLOW_PLAY:
                m_fElaspedTime += Time.deltaTime;
                if (1f <= m_fElaspedTime)
                {
                    Time.timeScale = 1.0f;
                    m_fElaspedTime = 0f;
                    if (m_bIsWin)
                    {
                        SetInGameState(eINGAMESTATS.WIN_POSE_SET_CONGREGATE);
                    }
                    else
                    {
                        SetInGameState(eINGAMESTATS.RESULT);
                    }
                }
                return;
            // Living allies start sliding to x = -1 + 0.75 * (3 - formation): formation 0 goes to
            // 1.25 and formation 3 goes to -1. The camera zooms toward a point 0.4 below its
            // default position.
            case eINGAMESTATS.WIN_POSE_SET_POSITION:
                {
                    m_fElaspedTime = 0.0f;

                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cObjActor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (null != cObjActor)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                            {
                                cObjActor.startSortMove(0.5f, -1 + (0.75f * (4 - cObjActor.m_nFormation - 1)));
                            }
                        }
                    }

                    Vector3 newVector3 = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
                    newVector3.y -= 0.4f;
                    m_cUpdateCamera.setZoom(0.5f, 1.8f, newVector3);
                    SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                }
                return;
            // Steps every living ally's slide. The state advances only when none of them reports
            // an unfinished sort.
            case eINGAMESTATS.WIN_POSE_PLAY:
                {
                    bool isOver = true;

                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cObjActor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (null != cObjActor)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                            {
                                cObjActor.updateSortMove();

                                if (false == cObjActor.isSortComplete)
                                {
                                    isOver = false;
                                }
                            }
                        }
                    }

                    if (isOver)
                    {
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY_NEXT);
                    }
                }
                return;
            // Waits until the camera zoom has ended and at least 1 second has built up in
            // m_fElaspedTime, which was zeroed on the way into the pose states.
            case eINGAMESTATS.WIN_POSE_PLAY_NEXT:
                m_fElaspedTime += Time.deltaTime;
                if (false == m_cUpdateCamera.isPlayZoom && 1f <= m_fElaspedTime)
                {
                    SetInGameState(eINGAMESTATS.RESULT);
                }
                return;
            // Only living, active allies still flagged to gather keep moving. Once none are left,
            // the camera zooms the same way as the set-position step and the pose plays.
            case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
                {
                    bool isOver = true;

                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
                    {
                        ObjectActor cObjActor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (null != cObjActor)
                        {
                            if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                            {
                                if (false == cObjActor.gameObject.activeSelf)
                                {
                                    continue;
                                }

                                if (cObjActor.m_bStartCongregate)
                                {
                                    cObjActor.updateSortMove();
                                    isOver = false;
                                }           
                            }
                        }
                    }

                    if (isOver)
                    {
                        Vector3 newVector3 = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
                        newVector3.y -= 0.4f;
                        m_cUpdateCamera.setZoom(0.5f, 1.8f, newVector3);
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                    }
                }
                return;
            // Finish runs once, because the state changes to NONE straight after.
            case eINGAMESTATS.RESULT:
                Finish(m_bIsWin);
                SetInGameState(eINGAMESTATS.NONE);
                return;
            case eINGAMESTATS.MEET_EVENT:
                return;
            case eINGAMESTATS.BOSS_APPEAR:
                return;
        }

        // After a win or loss only the states above keep running, which is how the result sequence
        // proceeds after the battle ends.
        if (m_bIsGameOver)
        {
            return;
        }

        // The on-screen timer advances only during normal play and not during special direction
        // timing.
        if ((eINGAMESTATS.PLAY == GlobalVariables.g_eInGameState) && (false == GlobalVariables.g_bSpecialDirectionTiming))
        {
            m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;

            if (null != m_cTopInfo)
            {
                m_cTopInfo.SetNormalTimeOutText(m_fPlayElaspedTime);
            }
        }

        // m_bIsIdle is set when a wave is cleared with more waves left. This waits until every
        // non-null enemy of that wave is dead and no active enemy is still playing its death
        // animation, then moves to WAVE_READY.
        if (m_bIsIdle && 0f >= m_fCurrFoeHP)
        {
            if (GlobalVariables.g_bSpecialDirectionTiming)
                return;

            if (null == m_cActorEnemyList)
                return;
            if(null == m_cActorEnemyList[m_nCurEnemyWaveStats])
                return;

            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
            {
                if (null == m_cActorEnemyList[m_nCurEnemyWaveStats][i])
                    continue;

                if (eOBJECTACTORSTATS.DEAD != m_cActorEnemyList[m_nCurEnemyWaveStats][i].getStats)
                {
                    return;
                }
                else if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.activeSelf)
                {
                    if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].m_bIsDeadPlayAni)
                    {
                        return;
                    }
                }
            }

            m_bIsIdle = false;

            SetInGameState(eINGAMESTATS.WAVE_READY);
            return;
        }


        // While the wave transition runs, it replaces all battle logic for the frame.
        if (GlobalVariables.g_bIsMovingWave)
        {
            updateWave();
            return;
        }

        if (null == m_cActorAllyList || null == m_cActorEnemyList)
            return;

        int nAllyCount = 0;
        bool bIsDisableSkill = true;
        ObjectActor ActorAlly = null;
        bool renewIdelSkill = true;

        // Friend HP is rebuilt each frame from living allies' HEALTH_POINT stat. renewIdelSkill
        // becomes false when any living ally's current clip lies between Skill_001 and Skill_006
        // by enum value.
        m_fCurrFriendsHP = 0f;
        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
        {
            ObjectActor cObjActor = m_cActorAllyList[m_nCurAllyWaveStats][i];
            if (null != cObjActor)
            {
                if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                {
                    cObjActor.updateObject();

                    m_fCurrFriendsHP += cObjActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                    m_cHeroIconList.SetHeroHP(cObjActor.m_nUIIconIndex, (int)cObjActor.healthPoint, (int)cObjActor.fullHealthPoint);
                    ActorAlly = cObjActor;

                    if (renewIdelSkill)
                    {
                        if ((int)cObjActor.CurrAnimeClip >= (int)eANIMATIONCLIP.Skill_001 &&
                            (int)cObjActor.CurrAnimeClip <= (int)eANIMATIONCLIP.Skill_006)
                        {

                            renewIdelSkill = false;
                        }
                    }

                    ++nAllyCount;
                }
            }
        }

        // The low-HP warning is handled only when exactly one ally is alive: below half HP it
        // updates, otherwise it is hidden. With two or more living allies it is left as it is.
        if (1 == nAllyCount)
        {
            if (null != ActorAlly)
            {
                if (0.5f > ActorAlly.CurrentHPProb)
                {
                    UpdateWarning();
                }
                else
                {
                    m_gObjWarning.SetActive(false);
                }
            }
        }

        // (일반 스테이지) 최종 웨이브의 몬스터가 다 죽었는가?
        if (null == m_cActorEnemyList)
            return;
        if (null == m_cActorEnemyList[m_nCurEnemyWaveStats])
            return;

        // Foe HP is rebuilt from living enemies, and those enemies are updated.
        m_fCurrFoeHP = 0f;
        for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
        {
            ObjectActor cObjActor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
            if (null != cObjActor)
            {
                if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                {
                    m_fCurrFoeHP += cObjActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                    cObjActor.updateObject();
                }
            }
        }


        // Renew the Idle Skill Motion and go next Wave
        if (0f >= m_fCurrFoeHP && false == renewIdelSkill)
        {
            m_fWaitingSkillMotionTime += Time.deltaTime * Time.timeScale;
            if (m_fWaitingSkillMotionTime > 3.0f)
            {
                renewIdelSkill = true;
                m_fWaitingSkillMotionTime = 0f;
            }
        }


        // Living allies return to idle. With one enemy wave at index 0, 0 + 1 >= 1 holds, so the
        // battle is won unless the state is EVENT. With more waves, the idle wait above takes
        // over.
        if (0f >= m_fCurrFoeHP && true == renewIdelSkill && false == GlobalVariables.g_bSpecialDirectionTiming)
        {
            m_fCurrFoeHP = 0f;
            for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
            {
                ObjectActor cObjActor = m_cActorAllyList[m_nCurAllyWaveStats][i];
                if (null != cObjActor)
                {
                    if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                    {
                        cObjActor.playAnimation(eANIMATIONCLIP.Idle_001);
                    }
                }
            }

            if (m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
            {
                if (eINGAMESTATS.EVENT != GlobalVariables.g_eInGameState)
                {
                    m_bIsGameOver = true;
                    InGameWin();
                }
                return;
            }
            else
            {
                m_bIsIdle = true;
                return;
            }
        }

        // 아군이 전멸, 게임패배 처리
        if (0f >= m_fCurrFriendsHP)
        {
            m_fCurrFriendsHP = 0f;

            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
            {
                ObjectActor cObjActor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                if (null != cObjActor)
                {
                    if (eOBJECTACTORSTATS.DEAD != cObjActor.getStats)
                    {
                        cObjActor.playAnimation(eANIMATIONCLIP.Idle_001);
                    }
                }
            }

            setResult(false);

            m_bIsGameOver = true;
            return;
        }

        int nCameraState = (int)eCAMERAWALKSTATS.BATTLE_START;

        if (bIsDisableSkill)
        {
            nCameraState = (int)eCAMERAWALKSTATS.FOCUS_ALLY;
        }
        else
        {
            nCameraState = (int)eCAMERAWALKSTATS.FOCUS_ENEMY;
        }

        // The camera walk is started every battle frame with the state chosen above.
        startBattleCameraWalk((eCAMERAWALKSTATS)nCameraState, false);
    }

    /// <summary>
    /// Disposable buffs are reset first, for both sides, whatever the outcome. A win goes through
    /// the achievement update, and its callback sends the end packet. A loss shows the result at
    /// once with zero rewards and logs the end with the last flag false.
    /// </summary>
    private void Finish(bool _bIsWin)
    {
        BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().ResetDisposableBuff(true);

        InGameFinish();

        if (null == m_cResultUI)
        {
            Debug.LogError("DEBUG :: ------------------------  ResultUI Not Found In Scene ------------------------");
            return;
        }

        m_bIsWin = _bIsWin;

        if (m_bIsWin)
        {
            //미션을 올린다.
            ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.ORDEAL_SEA, eAchieveKeyType.ORDEALSEA_CLEAR, GlobalVariables.g_cOrdealSeaStageInfo.m_nUID, 1);
            ManagerBase<AchievementManager>.getInstance().AchieveIncrease(SendEndGameSendPacket);
        }
        else
        {
            EndGame(0, 0, 0, 0, 0);

            UserInfo cUserInfo = UserInfo.getInstance();
            SendLog.SL_OrdealSeaEnd(false, cUserInfo.m_cOrdealShip, cUserInfo.m_cCurrentOrdealStage, false);
        }
    }

    void SendEndGameSendPacket(params object[] _agrlist)
    {
        // The success handler is registered before sending, so the server's reply reaches
        // RecvEndGameSendPacket.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(NetworkConstants.ePACKET_TYPE.ORDEALSEA_END_SEND, RecvEndGameSendPacket);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(NetworkConstants.ePACKET_TYPE.ORDEALSEA_END_SEND, GlobalVariables.g_cOrdealSeaStageInfo.m_nUID, 1);
    }

    void RecvEndGameSendPacket(params object[] _agrlist)
    {
        // The stage is marked CLEAR only after the server confirms the end packet; the result
        // screen follows.
        UserInfo.getInstance().m_cCurrentOrdealStage.status = OrdealStage.eOrdealStageStatus.CLEAR;

        EndGame();

        UserInfo cUserInfo = UserInfo.getInstance();
        SendLog.SL_OrdealSeaEnd(false, cUserInfo.m_cOrdealShip, cUserInfo.m_cCurrentOrdealStage, true);
    }
    /// <summary>
    /// Returns the rank held in the base field m_nRank.
    /// </summary>
    public int GetCurrentRank()
    {
        return m_nRank;
    }

    /// <summary>
    /// Shared by the win reply and the loss path. It processes the actors, plays the result sound,
    /// shows the result UI and restores normal speed. On a win the confirm button appears later.
    /// </summary>
    private void EndGame(params object[] _agrlist)
    {
        GameEndActorProcess();

        if (null == m_cResultUI)
        {
            Debug.LogError("DEBUG :: ------------------------  ResultUI Not Found In Scene ------------------------");
            return;
        }

        PlayInGameResultSound(m_bIsWin, 3);
        m_cResultUI.gameObject.SetActive(true);

        m_cResultUI.ShowOrdealSeaResult(m_bIsWin);

        Time.timeScale = 1f;

        if (m_bIsWin)
        {            
            StartCoroutine(SetOrdealSeaUI());
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, and EndGame has just set timeScale to 1, so the button
    /// appears after about 4 real seconds.
    /// </summary>
    IEnumerator SetOrdealSeaUI()
    {
        yield return new WaitForSeconds(4.0f);
        m_cResultUI.m_cWin.m_gObjBtnConfirm.SetActive(true); 
    }


    /// <summary>
    /// Removes a dead actor's full HP from its side's total, and an ally's icon shows 0 HP. When an
    /// enemy with the chapter-boss type dies, the static boss-dead flag is set, and the pause
    /// button is greyed and its parent's BoxCollider disabled so it can no longer be pressed.
    /// </summary>
    public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
    {
        if (_bAlly)
        {
            m_fTotalFriendsHP -= _cActor.fullHealthPoint;
            m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0, (int)_cActor.fullHealthPoint);
        }
        else
        {
            m_fTotalFoeHP -= _cActor.fullHealthPoint;

            if(eOBJECTACTOR_TYPE.eCHAPTER_BOSS == _cActor.m_eActorType)
            {
                InGameLoader.m_bIsBossDead = true;
                if (null != InGameLoader.m_cInGameMain.m_goPauseBtnUI)
                {
                    UISprite pauseBtnImg = InGameLoader.m_cInGameMain.m_goPauseBtnUI.GetComponentInChildren<UISprite>();
                    if (null != pauseBtnImg)
                    {
                        pauseBtnImg.color = Color.gray;
                        BoxCollider collider = pauseBtnImg.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
                        if (null != collider)
                        {
                            collider.enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fires the skill on the first ally of the current wave that is not employed and whose
    /// formation matches. If that ally's OnSkill returns false, the next matching ally is tried.
    /// </summary>
    public override void OnSkill( int _nIndex, int _nFormation)
    {
        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
        {
            if (true == m_cActorAllyList[m_nCurAllyWaveStats][i].m_bIsEmployed)
                continue;

            if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cInvenHeroInfo.m_nFormation != _nFormation)
                continue;

            if (m_cActorAllyList[m_nCurAllyWaveStats][i].OnSkill(_nIndex))
                return;
        }
    }

    /// <summary>
    /// Releases the chat and pause object list before the base cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        Common.Util.Del(ref m_lObjChatAndPause);

        base.OnDestroy();
    }
}
