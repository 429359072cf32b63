/*
 * Runs a networked world-boss raid battle on top of InGameMainBase. setStart builds a single ally
 * wave from other players' representative heroes, each attached to its TCP account's game object,
 * plus a single enemy wave holding one cloned world-boss actor; ActorVisible then shows them and
 * tells the server the client has loaded. Update counts down a real-time timer, refreshes the boss
 * HP bar and score, and runs a state machine that moves from battle through win poses to the
 * result screen. Movement and attack packets come in through TCP_Move and TCP_Attack and go out
 * through TCP_InGameSend. Ranged boss hits wait in a queue until HitProjectile applies them, and
 * AttackProcess applies the damage flags the server decided.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

public class InGameMainWorldBoss : InGameMainBase
{
    public static float[] CHAR_LINE_POS_Y = { 0.3f, 0.15f, 0.0f };

    public UISprite m_sprBossHP;
    /// <summary>
    /// Width in pixels that stands for 100% boss HP. UpdateBossInfo scales it by the current HP
    /// ratio. setStart replaces the 720 default with m_sprBossHP's width when that sprite is
    /// assigned.
    /// </summary>
    private int BOSS_HP_BAR_WIDTH = 720;
    /// <summary>
    /// Seconds left on the raid timer. Update lowers it by unscaled real time each frame while it
    /// is positive and shows it in the top info. Once it reaches zero or below, the countdown and
    /// its display stop updating.
    /// </summary>
    private float m_fTimeOut = 120.0F;

    //Text
    
    private string m_strCurrent;
    private string m_strPoint;

    /// <summary>
    /// Points earned from boss HP lost. UpdateBossInfo adds to it, and both the constructor and
    /// setStart reset it to zero.
    /// </summary>
    private int m_nScore;

    //compare
    protected float m_fPrevFoeHP;

    //TCP
    public TCP_WorldRaidInGame   m_cTcpInGame;
    /// <summary>
    /// The ally actor whose owner nickname matches the local account, picked in setStart.
    /// TCP_InGameSend only sends actions for this actor, so it must be set before any send arrives.
    /// </summary>
    public ObjectActor           m_cMyActor;

    /// <summary>
    /// Optional damage panel. setStart initializes it only when it is assigned.
    /// </summary>
    public UIWorldBossDamageInfo m_cWorldBossDamageInfo;
    /// <summary>
    /// realtimeSinceStartup at the previous timer tick. The first delta in Update is measured from
    /// this value, so it has to hold the start time before play begins. Left at 0, the first tick
    /// would take the whole time since application start off m_fTimeOut.
    /// </summary>
    private double m_dLastInterval = 0;

    /// <summary>
    /// FIFO of boss ranged hits waiting for their projectile to land. TCP_Attack enqueues them and
    /// each HitProjectile call applies the oldest one. Created in the constructor so it is never
    /// null during play.
    /// </summary>
    private Queue<ProjectileDamage> m_projData = null;

	// Use this for initialization
	public InGameMainWorldBoss()
    {
        // The actor lists stay null until setStart builds them. Update checks for null in its
        // battle branch before reading them.
        m_cActorAllyList = null;
        m_cActorEnemyList = null;
        m_nCurAllyWaveStats = 0;
        m_nCurEnemyWaveStats = 0;
        m_bIsEvent = false;

        m_nScore = 0;

        // Created here rather than in setStart, so hits queued before setStart runs are not lost.
        m_projData = new Queue<ProjectileDamage>();
    }

    protected override void InitializeSkill(params object[] _arglist)
    {
        // The added TCP component converts coordinates between client and server in the packet
        // handlers, so it has to exist before any packet is handled.
        m_cTcpInGame = gameObject.AddComponent<TCP_WorldRaidInGame>();
        m_objAutoSkillOnBtn.SetActive(false);

        // Advances the loading bar to 90 before the in-order sequence moves on.
        SingletonTemplate<LoadingInstance>.Instance.SetProgress(90);

        // Moves the IN_GAME in-order sequence to its next step; skill setup must finish before
        // this call.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
    }

    protected override void InGameStart(params object[] _arglist)
    {
        StartCoroutine(LoadingUIClose());
    }

    /// <summary>
    /// Called when the server signals that the raid has started. It completes the pause UI's
    /// battle-start delegate, then resets the timer baseline so time spent loading is not taken off
    /// m_fTimeOut.
    /// </summary>
    public void TCP_GameStart()
    {
        if (m_cPauseUI != null)
            m_cPauseUI.m_cBattleStart.m_dgComplete();

        m_dLastInterval = Time.realtimeSinceStartup;
    }

    protected override void setStart()
    {
        // The base setup runs first; everything below replaces the base lists and totals with
        // raid-specific ones.
        base.setStart();

        UserInfo cUserInfo = UserInfo.getInstance();

        m_nScore = 0;
        // Takes the bar's real width so the HP ratio maps onto the sprite as it was laid out.
        if ( m_sprBossHP != null )
            BOSS_HP_BAR_WIDTH = m_sprBossHP.width;

        // Localized label parts for the score line that UpdateBossInfo builds.
        m_strCurrent = StringsManager.getInstance().getStrings(131554);    //"CURRENT"
        m_strPoint = StringsManager.getInstance().getStrings(39151);       //"POINT"

        if (m_gObjNGUIObj == null || m_gObjProjectile == null)
        {
            Debug.LogError(" [ setStart ] : The Reference value is null. Is connected to the Script for NGUI??");
        }

        if (cUserInfo == null)
        {
            Debug.LogError(" [ setStart ] : The Reference value is null. Is connected to the Script for NGUI??");
        }

        Init();

        // Keeps Update idle until SetInGameStart or UpdateEvent sets the flag again.
        m_bInGameStart = false;
        if ( m_cResultUI != null )
            m_cResultUI.gameObject.SetActive(false);

        m_nCurAllyWaveStats = 0;
        GlobalVariables.g_bIsMovingWave = false;

        SetInGameState(eINGAMESTATS.PLAY);

        GameObject cGameObject      = null;
        CharacterBase pcCharBase    = null;
        List<ObjectActor> cAllyActor = null;
        List<ObjectActor> cFoeActor  = null;
        ObjectActor cActor          = null;

        // Fresh drop list; updateDead matches its entries to a dying enemy by ActorID.
        m_listDropInfo = new List<InGameMonsterDropItem>();

        m_cActorAllyList = new List<List<ObjectActor>>();
        m_cActorEnemyList = new List<List<ObjectActor>>();

        m_fTotalFriendsHP = 0;
        m_fTotalFoeHP = 0;

        // Fills the top bar with the world-boss monster's display data.
        m_cTopInfo.SetWorldBossMonsterUI(GlobalVariables.g_cWorldBossInfo);


        if (m_cHeroIconList != null)
        {
            m_cHeroIconList.Init();
        }

        // Loads the stage background named in the world-boss info.
        LoadStagePrefab(ref GlobalVariables.g_cWorldBossInfo.m_strBG);

        StartCoroutine(StartBGM());

        int nCount = 0;
        InvenHeroInfo cAllyInvenHeroInfo = null;
        HeroInfo pcAllyItem = null;
        TCP_UserInfo pcAllyAccountInfo = null;
        ObjectActor pcNewAllyActor = null;

        Dictionary<int, List<int>> cWaveMonsterList = new Dictionary<int, List<int>>();
        // Fills the wave monster table from the stage info. This method only checks the result for
        // null and returns early; the boss itself comes from g_cWorldBossInfo.
        InGameLoader.LoadMonster(ref cWaveMonsterList, GlobalVariables.g_cStageInfo, eMonsterAppearMode.ADVENTURE);
        if (cWaveMonsterList == null)
        {
            Debug.Log("Current Wave Data is null");
            return;
        }

        cAllyActor = new List<ObjectActor>();

        // Each other player's hero in the play list becomes one ally. Entries without a matching
        // TCP account, or that are not that account's representative hero, are skipped.
        foreach( KeyValuePair<string, InvenHeroInfo> item in OtherHeroManager.getInstance().m_dicPlayOtherHeroList )
        {
            // Equipment stats are computed on a clone of the list entry, not on the entry itself.
            cAllyInvenHeroInfo = item.Value.Clone() as InvenHeroInfo;

            pcAllyAccountInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(item.Value.m_strUserNickName);
            if (pcAllyAccountInfo == null)
                continue;

            if (false == pcAllyAccountInfo.m_cRepresentCharInven.Equals(item.Value))
                continue;

            bool bResult = cAllyInvenHeroInfo.calcEquipItemAbillity();
            pcAllyItem = new HeroInfo();
            // The hero template is cloned by code from HeroManager and marked as another player's
            // hero. The mark is cleared below if the hero turns out to be the local player's.
            pcAllyItem = HeroManager.getInstance().getItem<HeroInfo>(cAllyInvenHeroInfo.code).Clone() as HeroInfo;
            pcAllyItem.m_bIsAnotherHero = true;
            pcAllyItem.m_strUserNickName = cAllyInvenHeroInfo.m_strUserNickName;
            pcAllyItem.setResPathFromItem();

            if (pcAllyItem == null)
            {
                Debug.LogError(" [ GetAllyHero ] : Cannot Find Ally Hero Information of [ " + cAllyInvenHeroInfo.code + " ] Item. Please Check it");
            }

            pcCharBase = pcAllyItem;

            // The ally reuses the account's existing game object instead of loading a prefab, so
            // the actor component is added onto that object.
            cGameObject = pcAllyAccountInfo.m_gObj;

            cGameObject.transform.localScale = Vector3.one;

            Debug.Log(cGameObject.ToString());

            // Attack type picks the actor component: melee or ranged. Any other type adds no
            // component, and the cGameObject/cActor check that follows skips the hero.
            switch (pcCharBase.m_eAttackType)
            {
                case COMMONTYPE.eATTACK.MELEED:
                    cActor = cGameObject.AddComponent<ObjectMeleeActor>();
                    break;
                case COMMONTYPE.eATTACK.RANGED:
                    cActor = cGameObject.AddComponent<ObjectRangedActor>();
                    break;
            }

            if ( cGameObject == null || cActor == null )
            {
                continue;
            }

            // Formation sets x: -5.25 + 0.75 * (3 - formation). Formation 0 gives -3.0 and
            // formation 3 gives -5.25. Y and z come from POS_Y/POS_Z indexed by nCount, the order
            // in which heroes were added, and y is offset by this object's local y.
            cActor.Position = new Vector3(-5.25f + 0.75f * (3 - cAllyInvenHeroInfo.m_nFormation), InGameMainBase.POS_Y[nCount] + gameObject.transform.localPosition.y, InGameMainBase.POS_Z[nCount]);

            cActor.m_bIsAlly = true;
            cActor.m_cCharInfo = pcCharBase;
            cActor.m_cCharInfo.m_nLevel = pcCharBase.m_nLevel;
            cActor.m_cInvenHeroInfo = cAllyInvenHeroInfo;
            cActor.m_nFormation = cAllyInvenHeroInfo.m_nFormation;
            cActor.m_eHeroType = eACTOR_INGAME_TYPE.HERO;
            // The account sequence is the id this actor uses in attack packets and in server
            // lookups.
            cActor.m_lSequence = pcAllyAccountInfo.m_cAck_Account.sequence;
            cActor.m_cInvenItemInfo = null;

            cActor.setCharacterAbility(ref pcCharBase);
            cActor.SetEventBuff();

            AddActorSkills(ref cActor, ref cAllyInvenHeroInfo);

            // Both ally totals grow by full HP. Update later recomputes the current total from
            // living allies every frame.
            m_fTotalFriendsHP += cActor.fullHealthPoint;
            m_fCurrFriendsHP += cActor.fullHealthPoint;

            cGameObject.layer = LayerMask.NameToLayer("P1Main");

            // The actor is initialized and given an HP bar, then hidden until ActorVisible shows
            // it.
            bool bInit = cActor.init();
            createHealthPointBar(ref cActor, cActor.m_cInvenHeroInfo.level, false);
            cGameObject.SetActive(false);

            cAllyActor.Add(cActor);
            // The first ally whose nickname equals the local account's becomes m_cMyActor, and its
            // hero flag is set back to own hero.
            if (m_cMyActor == null)
            {
                if (cAllyInvenHeroInfo.m_strUserNickName.Equals(UserInfo.getInstance().m_cAccountInfo.nickName))
                {
                    m_cMyActor = cActor;
                    pcAllyItem.m_bIsAnotherHero = false;
                }
            }

            // Back-link from account to actor, so TCP_Move and TCP_Attack can find the actor from
            // a packet's sequence.
            pcAllyAccountInfo.m_cActor = cActor;

            Common.Util.setLayerRecursively(cGameObject, LayerMask.NameToLayer("P1Main"), true);

            nCount++;
        }


        // nCount restarts at 0 for the enemy build, where it is compared with m_nCurEnemyWaveStats
        // (also 0), so the boss's HP counts toward m_fTotalFoeHP.
        nCount = 0;

        m_cActorAllyList.Add(cAllyActor);

        cFoeActor = new List<ObjectActor>();

        int nIndex = 0;

        // The block runs once and then reaches the break below, so the enemy wave holds exactly
        // one boss actor.
        while (true)
        {

            {
                MonsterInfo pcMonster = new MonsterInfo();
                // The boss is a clone of the shared world-boss info. A failed clone leaves the
                // loop before any enemy is added.
                pcMonster = GlobalVariables.g_cWorldBossInfo.Clone() as MonsterInfo;

                if (pcMonster == null)
                    break;

                pcCharBase = pcMonster;

                // Loads the boss prefab from the graphic asset bundle using the monster's first
                // resource path.
                cGameObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, pcMonster.getResPath(0), "Actor");

                if (cGameObject == null)
                {
                    Debug.LogError(pcMonster.m_strName + "의 Pos 값이 null. 캐릭이름을 확인하시오. " + pcMonster.getResPath(0));
                }

                float Yvalue = -1.1f;

                switch (pcMonster.m_eAttackType)
                {
                    case COMMONTYPE.eATTACK.MELEED:
                        cActor = cGameObject.AddComponent<ObjectMeleeActor>();
                        break;
                    case COMMONTYPE.eATTACK.RANGED:
                        cActor = cGameObject.AddComponent<ObjectRangedActor>();
                        break;
                }

                // The raid boss does not use the global cooldown, cannot be knocked back and does
                // not rotate. Its sequence of -1 marks it as having no player account.
                if (cActor != null)
                {
                    cActor.m_bUseGlobalCoolTime = false;
                    cActor.m_bIsKnockBackAble = false;
                    cActor.m_eActorType = eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS;
                    cActor.m_bNeedRotation = false;

                    cActor.m_lSequence = -1;
                    cActor.m_bUseAnimationBlend = true;

                    // The boss stands at a fixed point on the right side of the field, at x 5.6
                    // and y -1.1.
                    cGameObject.transform.position = new Vector3(5.6f, Yvalue, 0.5f);

                    cActor.m_bIsAlly = false;

                    cActor.m_cCharInfo = pcCharBase;

                    cActor.setCharacterAbility(ref pcCharBase);

                    if (pcMonster != null)
                    {
                        // AI skills are added only when the pattern table setting is on and the
                        // monster has a positive pattern UID.
                        if (Settings.USE_AI_PATTERN_TABLE)
                        {
                            if (pcMonster.m_nAIPatternInfoUID > 0)
                            {
                                AIPatternInfo pcAIPatternInfo = AIPatternManager.getInstance().getItem<AIPatternInfo>(0, pcMonster.m_nAIPatternInfoUID);
                                cActor.AddAISkill(pcAIPatternInfo);
                            }
                        }
                    }

                    // Totals are refreshed here so that fullHealthPoint is current before it is
                    // added to the foe total.
                    cActor.refreshTotalAbillity(true);

                    if (nCount == m_nCurEnemyWaveStats)
                    {
                        m_fTotalFoeHP += cActor.fullHealthPoint;
                    }

                    //몬스터 드랍 테이블.
                    InGameMonsterDropItem pcRaidBossMonsterDropItem = new InGameMonsterDropItem();
                    // The drop table is prepared now, using the shared random generator, and
                    // played later by updateDead when the boss dies.
                    pcRaidBossMonsterDropItem.PreLoadDropItem(this, cActor, pcMonster, m_cRandGenerator.getRandom());
                    m_listDropInfo.Add(pcRaidBossMonsterDropItem);

                    cGameObject.layer = LayerMask.NameToLayer("P2Main");

                    bool bInit = cActor.init();
                    // HP bar index nIndex is 0, since there is a single boss.
                    createHealthPointBar(ref cActor, nIndex, true);
                    cGameObject.SetActive(false);
                }




                cFoeActor.Add(cActor);
            }

            break;
        }

        m_cActorEnemyList.Add(cFoeActor);

        cActor = null;

        // Current foe HP starts equal to the total and previous foe HP starts at 0. The first
        // UpdateBossInfo therefore sees a change and draws a full bar, and it adds no score
        // because the previous value is not above the current one.
        m_fCurrFoeHP = m_fTotalFoeHP;
        m_fPrevFoeHP = 0;

        m_bInGameStart = false;

        UpdateBossInfo();

        ActorExtensionSettings();

        if (m_cWorldBossDamageInfo != null)
        {
            m_cWorldBossDamageInfo.Init();
        }
    }

    /// <summary>
    /// Lets Update run normal battle logic and restarts the play timer. UpdateEvent does the same
    /// on its non-directed path.
    /// </summary>
    public override void SetInGameStart()
    {
        m_fPlayElaspedTime = 0.0F;
        m_bInGameStart = true;
        m_bIsEvent = false;
    }

    protected override void StartGame(params object[] _arglist)
    {
        base.StartGame();

        // Order matters below: time scale is set before setStart builds actors, and CallNext and
        // ActorVisible come after the build, so the sequence only moves on once the build has run.
        UpdateCameraFov(false);

        m_fPlayElaspedTime = 0.0F;

        Time.timeScale = GlobalVariables.g_fTimeScale;

        UserInfo cUserInfo = UserInfo.getInstance();

        if (cUserInfo != null)
        {
            setStart();
        }
        else
        {
            // Without account info there is nothing to build, so control goes back to the main UI.
            ReturnUIMain();
        }

        // Preloads skill and battle sounds so the first use does not have to load them.
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);

        StartCoroutine(ActorVisible());
    }
    

    /// <summary>
    /// Resumes on the next frame, shows every ally and enemy of the current waves, and plays the
    /// wave tween. It then starts the loading screen and sends load-finished, which tells the
    /// server this client is ready.
    /// </summary>
    IEnumerator ActorVisible()
    {
        yield return null;

        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
        {
            ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];
            if (actor == null)
                continue;
            
            {
                actor.gameObject.SetActive(true);
            }
        }

        for ( int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i )
        {
            ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
            if ( actor != null )
            {
                actor.gameObject.SetActive(true);
            }
        }

        if (m_cWaveTweenPosition != null)
        {
            m_cWaveTweenPosition.TweenPlay(true);
        }

        if (m_cUImanager != null)
        {
            m_cUImanager.Init();
        }

        SingletonTemplate<LoadingInstance>.Instance.StartLoading("");
        SingletonTemplate<TCPInstance>.Instance.sendLoadFinish();
    }

    /// <summary>
    /// Runs only while m_bIsEvent is set. A boss with InGameWorldBoss holds the battle until
    /// its appear event ends; a boss without one starts play at once.
    /// </summary>
    void UpdateEvent()
    {
        // Each enemy in the current wave is checked. A directed boss clears the event flag only
        // once its appear event is finished, and then starts play through the pause UI's
        // BattleStart rather than by setting m_bInGameStart.
        if (m_cActorEnemyList[m_nCurEnemyWaveStats] != null)
        {
            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; i++)
            {
                ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

                if (actor == null)
                    continue;

                InGameWorldBoss _direction = actor.GetComponent<InGameWorldBoss>();

                if (_direction != null)
                {
                    if (_direction.IsAppearEventFinish)
                    {
                        m_bIsEvent = false;
                        if (m_cPauseUI != null)
                        {
                            m_cPauseUI.BattleStart();
                        }
                    }
                }
                else
                {
                    m_bIsEvent = false;
                    m_bInGameStart = true;
                }
            }
        }
    }

    /// <summary>
    /// Per-frame order: event wait, start flag, wave viewer, raid timer, boss HP display, then the
    /// state machine. Each earlier gate returns before any battle logic runs.
    /// </summary>
    void Update()
    {
        if (m_bIsEvent)
        {
            UpdateEvent();
            return;
        }
        if (m_bInGameStart == false)
            return;

        if (m_cWaveViewer != null)
            return;

        if ( m_fTimeOut > 0.0F )
        {
            // Real time is used so that changes to Time.timeScale do not slow the raid timer. For
            // example, last 10.0 and now 10.5 takes 0.5 s off, so 120 becomes 119.5.
            double dTimeScale = Time.realtimeSinceStartup;
            double dDeltaTime = dTimeScale - m_dLastInterval;
            m_dLastInterval = dTimeScale;

            m_fTimeOut -= (float)dDeltaTime;

            m_cTopInfo.SetWorldBossTimeOutText( m_fTimeOut );
        }

        // Runs every frame, but UpdateBossInfo only redraws when foe HP has changed.
        UpdateBossInfo();

        int nLoopCount = 0;

        switch (GlobalVariables.g_eInGameState)
        {
            // Waits one second of scaled time, then restores normal speed. A win goes to the
            // congregate pose and a loss goes straight to the result.
            case eINGAMESTATS.RESULT_SLOW_PLAY:
                {
                    m_fElaspedTime += Time.deltaTime;

                    if (m_fElaspedTime >= 1.0F)
                    {
                        Time.timeScale = 1.0F;
                        m_fElaspedTime = 0.0F;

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
                }

            // Each living ally sort-moves to x = -1 + 0.75 * (3 - formation). Formation 0 goes to
            // 1.25 and formation 3 to -1.0. The camera zooms in before the state moves to
            // WIN_POSE_PLAY.
            case eINGAMESTATS.WIN_POSE_SET_POSITION:
                {
                    m_fElaspedTime = 0.0F;

                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
                    {
                        ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (actor == null)
                            continue;

                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        actor.startSortMove(0.5f, -1f + 0.75f * (4 - actor.m_nFormation - 1));
                    }

                    m_cUpdateCamera.setZoom(0.5f, 1.8f, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);

                    SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                }
                return;

            // Steps every living ally's sort move and only leaves the state once every one of them
            // reports completion.
            case eINGAMESTATS.WIN_POSE_PLAY:
                {
                    bool bSortComplete = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
                    {
                        ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (actor == null)
                            continue;

                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        actor.updateSortMove();
                        if (!actor.isSortComplete)
                            bSortComplete = false;
                    }

                    if (bSortComplete)
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY_NEXT);

                    return;
                }

            // Holds until at least one second has passed and the camera zoom has finished, then
            // goes to the result.
            case eINGAMESTATS.WIN_POSE_PLAY_NEXT:
                {
                    m_fElaspedTime += Time.deltaTime;
                    if ((m_cUpdateCamera.isPlayZoom == false) && (1.0f <= m_fElaspedTime))
                    {
                        SetInGameState(eINGAMESTATS.RESULT);
                    }
                    return;
                }

            // Active living allies still congregating keep moving. Once none are left, the camera
            // zooms and the pose is played.
            case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
                {
                    bool bStartCongregateComplete = true;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
                    {
                        ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (actor == null)
                            continue;

                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        if ( false == actor.gameObject.activeSelf )
                            continue;

                        if (actor.m_bStartCongregate)
                        {
                            actor.updateSortMove();
                            bStartCongregateComplete = false;
                        }
                    }

                    if (bStartCongregateComplete)
                    {
                        m_cUpdateCamera.setZoom(0.5f, 1.8f, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);
                        SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
                    }
                    return;
                }

            // Finish runs once, because the state is set to NONE straight after.
            case eINGAMESTATS.RESULT:
                {
                    Finish(m_bIsWin);
                    SetInGameState(eINGAMESTATS.NONE);
                    return;
                }

            // Normal battle frame. It stops once m_bIsGameOver is set, so win or loss handling
            // below happens a single time.
            default:
                {

                    if (m_bIsGameOver)
                        return;

                    UpdateActorCollision(true);

                    // Play time follows scaled game time, unlike the raid timer.
                    m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;

                    // After the foe HP reaches zero on a wave that is not the last, the next wave
                    // only starts once every drop icon has gone, every enemy is dead and no active
                    // enemy is still playing its death animation.
                    if (m_bIsIdle)
                    {
                        if (m_fCurrFoeHP <= 0.0f)
                        {
                            // 해당 Item 아이콘 모두 날라갈때 까지 대기
                            for (int i = 0; i < m_listDropItemGameObject.Count; ++i)
                            {
                                if (m_listDropItemGameObject[i] != null)
                                {
                                    return;
                                }
                            }

                            // 현재 Wave 의 모든 Monster가 사망해서 모두 Clear 해야만 다음 Wave로 이동할 수 있기 때문에, Monster 정보가 Valid 하지 않을 시엔 return
                            if (m_cActorEnemyList == null)
                                return;

                            if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
                                return;

                            // Monster Dead Ani 보장
                            for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
                            {
                                ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                                if (actor.getStats != eOBJECTACTORSTATS.DEAD)
                                {
                                    return;
                                }

                                if (actor.gameObject.activeSelf && actor.m_bIsDeadPlayAni)
                                {
                                    return;
                                }
                            }

                            m_bIsIdle = false;
                            setWave(false);

                            m_listDropItemGameObject.Clear();
                        }
                    }                  

                    if (m_cActorAllyList == null || m_cActorEnemyList == null)
                        return;

                    // Ally HP is recomputed each frame from living allies only. Each of them is
                    // also updated here, so dead allies stop updating.
                    m_fCurrFriendsHP = 0.0f;
                    nLoopCount = 0;

                    ObjectActor lastActor = null;
                    for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
                    {
                        ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                        if (actor == null)
                            continue;

                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        actor.updateObject();

                        m_fCurrFriendsHP += actor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

                        lastActor = actor;
                        ++nLoopCount;
                    }

                    // The low-HP warning only applies when exactly one ally is alive. For example,
                    // that ally at 40% HP shows the warning, and at 60% HP hides it.
                    if (nLoopCount == 1)
                    {
                        if (lastActor != null)
                        {
                            if (lastActor.CurrentHPProb < 0.5f)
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

                    // The boss HP is summed before its update, so this frame's total does not
                    // include damage dealt inside updateObject.
                    m_fCurrFoeHP = 0.0f;

                    //잡몹용.
                    for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; i++)
                    {
                        ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

                        if (actor == null)
                            continue;

                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                            continue;

                        m_fCurrFoeHP += actor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
                        actor.updateObject();
                    }

                    // Foe HP is checked before ally HP, so if both reach zero in the same frame
                    // the result is a win.
                    if (m_fCurrFoeHP <= 0)
                    {
                        m_fCurrFoeHP = 0.0f;
                        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
                        {
                            ObjectActor actor = m_cActorAllyList[m_nCurAllyWaveStats][i];

                            if (actor == null)
                                continue;

                            if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                                continue;

                            actor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                        }

                        // With the single enemy wave built in setStart, index 0 + 1 >= 1 holds, so
                        // a dead boss always leads to the win path and not to the next-wave idle.
                        if ( m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count )
                        {
                            // Skipped once the state is EVENT. Otherwise each active dead enemy
                            // starts its dead direction, and the game is marked over before
                            // InGameWin is called.
                            if (GlobalVariables.g_eInGameState != eINGAMESTATS.EVENT)
                            {
                                // Event
                                for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; i++)
                                {
                                    ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                                    if (actor == null)
                                        continue;

                                    if (actor.gameObject.activeSelf)
                                    {
                                        if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                                        {
                                            // Wave End Event
                                            SetInGameState(eINGAMESTATS.EVENT);
                                            actor.DeadDirection();
                                        }
                                    }
                                }

                                m_bIsGameOver = true;
                                InGameWin();
                            }

                            return;
                        }
                        else
                        {
                            m_bIsIdle = true;
                        }
                    }
                    else if (m_fCurrFriendsHP <= 0)
                    {
                        m_fCurrFriendsHP = 0.0f;
                        for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; i++)
                        {
                            ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];
                            if (actor == null)
                                continue;

                            if (actor.getStats == eOBJECTACTORSTATS.DEAD)
                                continue;

                            actor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
                        }

                        setResult(false);
                        m_bIsGameOver = true;
                        return;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Redraws only when foe HP changed since the last call. For example, a total of 10000 and a
    /// current value of 2500 give a ratio of 0.25, a bar width of 720 * 0.25 = 180, and a label of
    /// "25%". The bar is hidden once its width reaches 0 and is not shown again here.
    /// </summary>
    void UpdateBossInfo()
    {
        if (m_cTopInfo.m_sprBossHP != null)
        {
            if (m_fCurrFoeHP != m_fPrevFoeHP)
            {
                float fHPratio = m_fCurrFoeHP / m_fTotalFoeHP;
                m_cTopInfo.m_sprBossHP.width = (int)(BOSS_HP_BAR_WIDTH * fHPratio);
                if (m_cTopInfo.m_sprBossHP.width <= 0)
                {
                    m_cTopInfo.m_sprBossHP.gameObject.SetActive(false);
                }

                if (m_cTopInfo.m_lblBossHP != null)
                {
                    m_cTopInfo.m_lblBossHP.text = string.Format(@"{0}%", (int)(fHPratio * 100.0f));
                }

                if (m_cTopInfo.m_lblScore != null)
                {
                    if (m_fPrevFoeHP > m_fCurrFoeHP)
                    {
                        // Score only grows when HP drops. The loss is truncated to int before
                        // RAID_BOSS_HP_FACTOR is applied, so a drop from 3000.7 to 2500 counts as
                        // 500.
                        m_nScore += (int)(Mathf.Abs((int)(m_fPrevFoeHP - m_fCurrFoeHP)) * Settings.RAID_BOSS_HP_FACTOR);
                    }

                    // Label is the CURRENT string, two spaces, the score formatted by
                    // GetCommaString, then the POINT string.
                    m_cTopInfo.m_lblScore.text = string.Format(@"{0}  {1}{2}", m_strCurrent, Common.Util.GetCommaString(m_nScore), m_strPoint);
                }

                // Remembered so that the next call only adds the new loss to the score.
                m_fPrevFoeHP = m_fCurrFoeHP;
            }
        }
    }
    
    /// <summary>
    /// Ends the game, then turns the result UI's reward table into a gained-item list and returns
    /// to the main UI. Without a result UI it stops after InGameFinish and does not go back to the
    /// main UI.
    /// </summary>
    void Finish(bool _bIsWin)
    {
        InGameFinish();

        if (m_cResultUI == null)
        {
            Debug.LogError(" [ Finish ] : ResultUI is null ");
            return;
        }

        List<int> currentAllyCharacterList = new List<int>();
        for (int index = 0; index < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++index)
        {
            if (m_cActorAllyList[m_nCurAllyWaveStats][index].m_cCharInfo != null)
                currentAllyCharacterList.Add(m_cActorAllyList[m_nCurAllyWaveStats][index].m_cCharInfo.m_nUID);
        }

        List<Dictionary<string, object>> gainItemList = new List<Dictionary<string, object>>();

        Dictionary<int, int> m_dicDropListTable = new Dictionary<int, int>();

        if (m_cResultUI != null)
        {
            // setRewardResult gives the drop table that GetGainItem turns into item entries.
            m_dicDropListTable = m_cResultUI.setRewardResult(_bIsWin);
            InGameLoader.GetGainItem(ref m_dicDropListTable, ref gainItemList);
        }

        ReturnUIMain();
    }

    /// <summary>
    /// Expects at least three arguments: [0] and [1] as integer text for ShowRaidResult and [2] as
    /// a List&lt;Item&gt;. Any null argument stops the method before the result is shown, and
    /// non-numeric text makes int.Parse throw.
    /// </summary>
    void EndGame(params object[] _agrlist)
    {
        GameEndActorProcess();

        if (m_cResultUI == null)
        {
            Debug.LogError(" [ Finish ] : ResultUI is null ");
            return;
        }

        if (_agrlist == null)
            return;

        for (int i = 0; i < _agrlist.Length; ++i)
        {
            if (_agrlist[i] == null)
                return;
        }

        m_cResultUI.gameObject.SetActive(true);

        PlayInGameResultSound(m_bIsWin, 1);

        m_cResultUI.ShowRaidResult(m_bIsWin,
            m_cStageInfo.m_nAccExp,
            m_cStageInfo.m_nCharExp,
            m_cResultUI.m_nTotalMoney,
            int.Parse(_agrlist[0].ToString()),
            int.Parse(_agrlist[1].ToString()),
            m_nInGameStartAccountLevel,
            m_nInGameStartAccountExp);

        // The time scale goes back to normal once the result screen is up.
        Time.timeScale = 1.0f;

        StringBuilder stringBuilder = new StringBuilder();
        if (_agrlist[1] != null)
        {
            List<Item> itemList = (List<Item>)_agrlist[2];
            int nItemListCount = itemList.Count;
            for (int index = 0; index < nItemListCount; ++index)
            {
                if (itemList[index] == null)
                    continue;

                stringBuilder.Append(itemList[index].code).Append("/");
            }
        }
    }

    /// <summary>
    /// A dead ally's icon is set to 0 HP. A dead enemy plays its preloaded drops through the
    /// InGameMainWeekRaid component on the same object, if there is one. Only the first drop entry
    /// whose ActorID matches is used.
    /// </summary>
    public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
    {
        if (_bAlly)
        {
            if (m_cHeroIconList != null)
            {
                m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0, (int)_cActor.fullHealthPoint);
            }
        }
        else
        {
            for (int i = 0; i < m_listDropInfo.Count; ++i)
            {
                if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
                {
                    InGameMainWeekRaid pcRaidMain = gameObject.GetComponent<InGameMainWeekRaid>();

                    if (pcRaidMain != null && _cActor.m_cCharInfo != null)
                    {
                        _vPos.y = _cActor.OriginPosY;
                        // Each drop is pushed a little further along z through the shared counter:
                        // counter 0 gives -6.5, and the next drop gives -6.4.
                        _vPos.z = -6.5f + (pcRaidMain.DROP_ITEM_Z_COUNT++ * 0.1f);
                        m_listDropInfo[i].DropItemDirection(pcRaidMain, _vPos, false);
                    }

                    return;
                }
            }
        }
    }
    #region UI Event

    /// <summary>
    /// Fires the skill on the first non-employed ally with the given formation whose OnSkill
    /// accepts it. Nothing happens when skills are not allowed in the current state.
    /// </summary>
    public override void OnSkill(int _nIndex, int _nFormation)
    {
        if (IsAbleSkillState() == false)
            return;

        for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
        {
            ObjectActor _cAlly = m_cActorAllyList[m_nCurAllyWaveStats][i];

            if (_cAlly.m_bIsEmployed)
                continue;

            if (_cAlly.m_cInvenHeroInfo.m_nFormation != _nFormation)
                continue;

            if (_cAlly.OnSkill(_nIndex))
                return;
        }
    }

    #endregion UI Event
    #region TCP Socket Functions

    /// <summary>
    /// Reports the local actor's idle, move or attack state to the server. Actions of any other
    /// actor are ignored, and a missing first argument ends the call.
    /// </summary>
    public void TCP_InGameSend( packet.header.Status _status, params object[] _arglist )
    {
        if (_arglist == null)
            return;
        if (_arglist[0] == null)
            return;

        switch (_status)
        {
            case packet.header.Status.idle:
            case packet.header.Status.move:
                {
                    ObjectActor cActor = _arglist[0] as ObjectActor;

                    if (m_cMyActor.Equals(cActor) == false)
                        return;

                    // Client position is converted to server coordinates and truncated to int. The
                    // direction is 1 when the actor is inverted and 0 otherwise.
                    Vector2 vec = m_cTcpInGame.TransToServerCoordinate(cActor.Position.x, cActor.Position.y);

                    int dir = cActor.isInverse == true ? 1 : 0;

                    if (_status == packet.header.Status.move)
                    {
                        // Move speed is sent as hundredths, so a CalcMoveSpd of 1.25 is sent as
                        // 125. An idle state always sends speed 0.
                        int spd = (int)(cActor.CalcMoveSpd * 100.0f);
                        SingletonTemplate<TCPInstance>.Instance.sendMove((int)vec.x, (int)vec.y, dir, _status, spd);
                    }
                    else if(_status == packet.header.Status.idle)
                        SingletonTemplate<TCPInstance>.Instance.sendMove((int)vec.x, (int)vec.y, dir, _status, 0);

                    break;
                }
            case packet.header.Status.attack:
                {
                    ObjectActor cActor = _arglist[0] as ObjectActor;

                    if (m_cMyActor.Equals(cActor) == false)
                        return;

                    // For an attack, [1] is the defender and [2] is a bool melee flag, read only
                    // when a defender exists. Without a defender the attack is sent as a
                    // projectile shot instead.
                    ObjectActor cDefActor = _arglist[1] as ObjectActor;

                    Vector2 vec = m_cTcpInGame.TransToServerCoordinate(cActor.Position.x, cActor.Position.y);

                    int dir = cActor.isInverse == true ? 1 : 0;

                    List<long> sequenceList = new List<long>();

                    if (cDefActor != null)
                    {
                        sequenceList.Add((long)cDefActor.m_lSequence);

                        bool bIsMelee = (bool)_arglist[2];

                        SingletonTemplate<TCPInstance>.Instance.sendAttack((int)vec.x, (int)vec.y, dir, (int)cActor.m_lSequence, sequenceList, bIsMelee);
                    }
                    else
                    {
                        SingletonTemplate<TCPInstance>.Instance.sendShotProjectile((int)vec.x, (int)vec.y, dir, (int)cActor.m_lSequence);
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Finds the actor a position packet is about. Players and summons are looked up by positive
    /// account sequence, and the boss is always the first actor in the current enemy list.
    /// </summary>
    public void TCP_Move(packet.ack_point _Point)
    {
        ObjectActor pcObjectActor = null;

        Debug.ColorLog( " [ TCP_Move ] : [" + ((packet.header.Status)_Point.statetype).ToString() + "] + Type : " + ((packet.header.entityType)_Point.entityType).ToString(), "pink");

        if ((int)packet.header.entityType.player == _Point.entityType)
        {
            if (_Point.sequence > 0)
            {
                TCP_UserInfo cUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(_Point.sequence);

                pcObjectActor = cUserInfo.m_cActor;
            }
        }
        else if ((int)packet.header.entityType.boss == _Point.entityType)
        {
            pcObjectActor = InGameLoader.m_cInGameMain.NowEnemyList[0];
        }
        else if ((int)packet.header.entityType.summon == _Point.entityType)
        {
            if (_Point.sequence > 0)
            {
                TCP_UserInfo cUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(_Point.sequence);

                pcObjectActor = cUserInfo.m_cActor;
            }
        }

        Vector2 pos = m_cTcpInGame.TransToClientCoordinate(_Point.x, _Point.y);

        switch((packet.header.Status)_Point.statetype)
        {
            // Only x is taken from the server; the actor keeps its own y and z.
            case packet.header.Status.move:
                {
                    pcObjectActor.Position = new Vector3(pos.x, pcObjectActor.Position.y, pcObjectActor.Position.z);
                    string log = "move : [" + pcObjectActor.gameObject.name + "] position [" + pcObjectActor.Position.ToString() + "] dir [" + _Point.dir.ToString() + "] type [ " + ((packet.header.Status)_Point.statetype).ToString() + "] value [" + _Point.stateValue.ToString() + "]";

                    Debug.ColorLog(log, "pink");
                }
                break;
            case packet.header.Status.attack:
                pcObjectActor.playAnimation(eANIMATIONCLIP.Attack_001);
                break;
            case packet.header.Status.skill:
                break;
            case packet.header.Status.hit:
                pcObjectActor.DoKnockBack();
                break;
        }
    }

    /// <summary>
    /// Applies server-decided attack results. Boss attacks can target several players; player
    /// attacks always hit the boss.
    /// </summary>
    public void TCP_Attack(packet.ack_attack _ackMsg)
    {
        ObjectActor atkActor = null;

        ObjectActor defActor = null;

        if ( (int)packet.header.entityType.boss == _ackMsg.fromType )
        {
            atkActor = InGameLoader.m_cInGameMain.NowEnemyList[0];

            for (int i = 0; i < _ackMsg.to.Count; i++)  // to 에는 타겟 유저들이 찍힌다.
            {
                bool bMiss = false;
                packet.ack_atkData attackData = _ackMsg.to[i];
                
                if (attackData.sequence > 0)
                {
                    TCP_UserInfo cUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(attackData.sequence);
                    // The defender is the current ally whose game object is the target account's
                    // object.
                    defActor = InGameLoader.m_cInGameMain.NowAllyList.Find(_actor => _actor.gameObject.Equals(cUserInfo.m_gObj));
                }

                // A damage index of 0 from a ranged boss plays the attack and holds the damage in
                // the queue until HitProjectile applies it when the projectile lands. Any other
                // boss hit is applied at once.
                if (0 == attackData.damageIdx)
                {
                    ObjectRangedActor pcRanged = atkActor as ObjectRangedActor;
                    if (pcRanged != null)
                    {
                        pcRanged.playAnimation(eANIMATIONCLIP.Attack_001);

                        ProjectileDamage pcProjectileDamage = new ProjectileDamage();
                        pcProjectileDamage.m_cAtkActor = atkActor;
                        pcProjectileDamage.m_cDefActor = defActor;
                        pcProjectileDamage.m_cData = attackData;
                        m_projData.Enqueue(pcProjectileDamage);

                        bMiss = true;
                    }
                }

                if (false == bMiss)
                {
                    AttackProcess(atkActor, defActor, attackData);
                }

            }
        }
        else if ((int)packet.header.entityType.player == _ackMsg.fromType)
        {
            TCP_UserInfo cUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(_ackMsg.from);
            atkActor = cUserInfo.m_cActor;
            
            for (int i = 0; i < _ackMsg.to.Count; i++)  // to 에는 타겟 유저들이 찍힌다.
            {
                packet.ack_atkData attackData = _ackMsg.to[i];

                // A bumped flag knocks the attacking player back, once for each target entry in
                // the packet.
                if (_ackMsg.bumped == 1)
                {
                    atkActor.DoKnockBack();
                }

                // The attack animation only plays for target entries with a positive sequence;
                // both branches hit the boss.
                if (attackData.sequence > 0)
                {
                    atkActor.playAnimation(eANIMATIONCLIP.Attack_001);
                    defActor = InGameLoader.m_cInGameMain.NowEnemyList[0];
                }
                else
                {
                    defActor = InGameLoader.m_cInGameMain.NowEnemyList[0];
                }

                AttackProcess(atkActor, defActor, attackData);
            }
        }
    }

    /// <summary>
    /// Applies the oldest queued boss projectile hit, one per call. Calls with an empty queue do
    /// nothing, so impacts are matched to attacks in arrival order.
    /// </summary>
    public void HitProjectile()
    {
        if (m_projData == null)
            return;

        if (m_projData.Count <= 0)
            return;

        ProjectileDamage pcData = m_projData.Dequeue();
        if (pcData != null)
        {
            AttackProcess(pcData.m_cAtkActor, pcData.m_cDefActor, pcData.m_cData);
        }
    }

    /// <summary>
    /// damageType is a bit set: 1 dodge, 2 critical, 4 shield and 8 hit, where the hit bit is only
    /// logged. For example, 6 marks the attacker critical and the defender shielded.
    /// </summary>
    void AttackProcess(ObjectActor _cAtkActor, ObjectActor _cDefActor, packet.ack_atkData _cData)
    {
        bool log_isDodge = false;
        bool log_isCritical = false;
        bool log_isHit = false;
        bool log_isShield = false;

        if ((_cData.damageType & 1) == 1)
        {
            _cDefActor.processDodge();
            log_isDodge = true;
        }

        if ((_cData.damageType & 2) == 2)
        {
            _cAtkActor.isCritical = true;
            log_isCritical = true;
        }

        if ((_cData.damageType & 8) == 8)
        {
            log_isHit = true;
        }

        if ((_cData.damageType & 4) == 4)
        {
            _cDefActor.m_bIsShieldRate = true;
            log_isShield = true;
        }

        string damageLog = "damageValue [ [" + _cDefActor.gameObject.name + "]" + _cData.damageValue + ", isDodge [" + log_isDodge + "], isCritical [" + log_isCritical + "], isHit [" + log_isHit + "], isShield [" + log_isShield + "]";
        Debug.ColorLog(damageLog, Color.blue.ToString());

        // Positive elemental damage marks the defender with elemental superiority and stores the
        // element type for the damage timing.
        if (_cData.attrDamageValue > 0)
        {
            _cDefActor.m_bIsSuperiorityAttr = true;
            _cDefActor.m_eDmgTimingAttr = (eELEMENTTYPE)_cData.attrDamageType;
        }

        // Server values are applied as given. The defender is then knocked back and the attacker's
        // critical flag is cleared, so the flag does not carry into the next hit.
        _cDefActor.updateDamage(_cData.damageValue, _cData.attrDamageValue, _cAtkActor, null, false, null, true, true, true, true);

        _cDefActor.DoKnockBack();

        _cAtkActor.isCritical = false;
    }

    public void TCP_SendTest(ObjectActor _cActor, int _nY)
    {
        if (m_cMyActor.Equals(_cActor) == false)
            return;
    }

    #endregion TCP Socket Functions

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
