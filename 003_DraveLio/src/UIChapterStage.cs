/*
 * Drives one stage node on a chapter map. It resets the node, fills it from a StageInfo as a
 * normal or a boss stage, and turns taps into either the stage detail view or a battle-entry flow.
 * What the node shows is set through the UIAppearAlpha lists: SetSpriteActive and
 * SetCharacterActive add or remove entries, and Init empties both lists at alpha 0, so each fill
 * starts from Init. The entry flow runs in order: team checks in OnStep_Press, then CoGoBattle
 * writes cost globals and checks inventory space, then GoIngameTeam or GoSoulStoneIngameTeam
 * checks AP or cash, and finally inGameLoadLevel loads the battle scene. m_nStatus, read from the
 * user's tried-stage record, decides whether the first-clear reward badge appears.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIChapterStage : MonoBehaviour
{
// Data

    private int m_nChapterNum = 0;
    /// <summary>
    /// Passed to the stage detail view when the node is tapped. It is 0 after Init until a fill
    /// coroutine copies StageInfo.m_nUID in.
    /// </summary>
    private int m_nStageUID = 0;

    /// <summary>
    /// Copied from StageInfo.m_nTicketCount. GoIngameTeam compares it against the account's action
    /// points, and CoGoBattle publishes it as GlobalVariables.g_nCurrentStageAP.
    /// </summary>
    private int m_nRquireAP = 0;
    /// <summary>
    /// These three flags are written only by the fill coroutines and Init. Taps read
    /// m_bIsActiveStage to ignore locked stages.
    /// </summary>
    private bool m_bIsClearStage = false;
    private bool m_bIsActiveStage = false;
    private bool m_bIsCurrentStage = false;

    public GameObject m_gObjCharacterDummy;
    [HideInInspector] public UI3DCharacterLoad m_cCharacterLoad;
    /// <summary>
    /// Only DelayStageSetting sets this to true; the boss path does not. Once it is true, Awake
    /// skips Init, so a normal node that is already filled keeps its state.
    /// </summary>
    private bool m_bAlreadySetting = false;

    public UISprite m_sprNormalCircle;

    public UISprite m_sprRankBG;
    public UISprite m_sprRank1;
    public UISprite m_sprRank2;
    public UISprite m_sprRank3;

    public UISprite m_sprSoulRankBG;

    /// <summary>
    /// The tap handlers copy this into GlobalVariables.g_bCurrentStageIsBoss.
    /// </summary>
    private bool m_bBoss        = false;
    private int  m_nStageNum    = 0;

    public UISprite m_sprBoardPanel;

    public UILabel m_lblClearCount;

    /// <summary>
    /// If the Inspector does not assign it, Awake takes it from this GameObject. Every
    /// SetSpriteActive and SetCharacterActive call dereferences it, so it must exist before Init or
    /// a fill runs.
    /// </summary>
    [HideInInspector] public UIAppearAlpha m_cAppearAlpha;

    public UISprite m_sprProfile;

    /// <summary>
    /// Reset in Init and replayed from factor 0 when a boss stage still has daily attempts left.
    /// </summary>
    public TweenPosition m_cTweenPosition;
    public StageInfo m_cStageInfo;

    public UILabel m_lblStageText;
    public UISprite m_sprStageText;
    /// <summary>
    /// The number of frames a fill coroutine waits before writing state. Both public fill methods
    /// set it to 0.
    /// </summary>
    private int m_nDelayTickCount;

    /// <summary>
    /// True when the user's join count for a boss stage has reached its daily limit. CoGoBattle and
    /// GoIngameTeam then charge cash instead of action points.
    /// </summary>
    private bool m_bIsDailyCountOver = false;

    public UISprite m_sprFirstClearReward;
    public UISprite m_sprFirstClearRewardLight;
    
    public int ChapterNum
    {
        get { return m_nChapterNum; }
        set { m_nChapterNum = value; }
    }
    public int StageUID
    {
        get { return m_nStageUID; }
        set { m_nStageUID = value; }
    }
    public int RequireAP
    {
        get { return m_nRquireAP; }
        set { m_nRquireAP = value; }
    }
    public bool IsClearStage
    {
        get { return m_bIsClearStage; }
        set { m_bIsClearStage = value; }
    }
    public bool IsActiveStep
    {
        get { return m_bIsActiveStage; }
        set { m_bIsActiveStage = value; }
    }
    public bool bIsCurrentStage
    {
        get { return m_bIsCurrentStage; }
        set { m_bIsCurrentStage = value; }
    }

    /// <summary>
    /// -1 after Init, meaning no record has been read. Otherwise it holds the status from the
    /// user's tried-stage record. Status 2 hides the first-clear reward badge, and status 1 is
    /// passed to the reward popup as a flag.
    /// </summary>
    private int m_nStatus;

// Function

    void Awake()
    {
        // The node turns its own GameObject on before anything else, so a node that is already set
        // up still ends up active.
        gameObject.SetActive(true);

        if (m_bAlreadySetting)
            return;

        // Init and SetSpriteActive need this component, so it is resolved before Init runs.
        if (m_cAppearAlpha == null)
        {
            m_cAppearAlpha = GetComponent<UIAppearAlpha>();
        }

        Init();
    }
    public void Init()
    {
        // Emptying both lists drops every sprite and model the previous fill registered, so
        // refilling the node cannot leave stale entries behind.
        m_cAppearAlpha.SetAlpha(0.0f);
        m_cAppearAlpha.m_lActiveSpr.Clear();
        m_cAppearAlpha.m_gObjListMeshRenderer.Clear();
        m_nChapterNum               = 0;
        m_nStageUID                 = 0;
        m_bIsActiveStage            = false;
        m_bIsClearStage             = false;

        // Rewinding the tween lets the remaining-attempts animation on a boss node replay from its
        // start on the next fill.
        if (m_cTweenPosition)
        {
            m_cTweenPosition.enabled = false;
            m_cTweenPosition.Reset_From();
            m_cTweenPosition.ResetToBeginning();
        }

        // These calls only remove sprites from the appear list. The lists were just cleared, so
        // they repeat that state explicitly for each sprite.
        SetSpriteActive(m_sprProfile,           false);
        SetSpriteActive(m_sprNormalCircle,      false);
        SetSpriteActive(m_sprBoardPanel,        false);

        SetSpriteActive(m_sprRankBG,            false);
        SetSpriteActive(m_sprRank1,             false);
        SetSpriteActive(m_sprRank2,             false);
        SetSpriteActive(m_sprRank3,             false);
        SetSpriteActive(m_sprSoulRankBG,        false);

        SetSpriteActive(m_sprStageText,         false);

        m_bIsDailyCountOver = false;

        SetShowFirstClearRewardUI(false);
        // -1 matches neither 1 nor 2, so the first-clear checks treat the node as having no record
        // until a fill finds one.
        m_nStatus = -1;
    }
    /// <summary>
    /// Moves the parent of the reward icon to y 110 when the second argument is true and to y 40
    /// otherwise, keeping its x and z. It then shows or hides that parent. The third argument
    /// enables or disables only the light sprite.
    /// </summary>
    public void SetShowFirstClearRewardUI(bool _bShow, bool _bBoss = false, bool _bIsActive = true)
    {
        
        Transform cBackground = m_sprFirstClearReward.gameObject.transform.parent.transform;

        // Stage 사이의 빈공간 때문에 조건 나눔.
        if (_bBoss)
        {
            cBackground.localPosition = new Vector3(cBackground.localPosition.x, 110.0f, cBackground.localPosition.z);
        }
        else
        {
            cBackground.localPosition = new Vector3(cBackground.localPosition.x, 40.0f, cBackground.localPosition.z);
        }

        cBackground.gameObject.SetActive(_bShow);

        // The icon name is looked up by reward type only when a StageInfo has been stored.
        // Otherwise the sprite keeps its previous icon.
        if (m_cStageInfo != null)
        {
            m_sprFirstClearReward.spriteName = ManagerBase<AchievementManager>.getInstance().GetRewardIconName(m_cStageInfo.m_eFirstRewardType);
        }

        
        m_sprFirstClearRewardLight.enabled = _bIsActive;
    }


    public void SetChapterStage(StageInfo _cStageInfo, bool _bIsActive, bool _bIsClear, bool bIsCurrentStage)
    {
        // Init runs first so the coroutine fills a node with empty lists and a rewound tween.
        Init();
        m_nDelayTickCount = 0;

        // StartCoroutine runs the body right away up to its first yield. With the tick count at 0
        // the loop is skipped, so the whole setup finishes inside this call.
        Coroutine cCoroutine = StartCoroutine(DelayStageSetting(_cStageInfo, _bIsActive, _bIsClear, bIsCurrentStage));
    }
    IEnumerator DelayStageSetting(StageInfo _cStageInfo, bool _bIsActive, bool _bIsClear, bool bIsCurrentStage)
    {
        // Waits one frame per remaining tick, counting m_nDelayTickCount down to 0.
        while (m_nDelayTickCount > 0)
        {
            m_nDelayTickCount--;
            yield return null;
        }

        // Marks the node as set up so a later Awake does not clear what follows.
        m_bAlreadySetting   = true;
        m_cStageInfo        = _cStageInfo;
        m_nChapterNum       = _cStageInfo.m_nChapter;
        m_nStageUID         = _cStageInfo.m_nUID;
        m_bIsActiveStage    = _bIsActive;
        m_bIsClearStage     = _bIsClear;
        m_bIsCurrentStage   = bIsCurrentStage;

        // The label reads chapter dash stage number. For example, chapter 3 and stage count 5 give
        // "3-5".
        if (m_bIsCurrentStage)
        {
            SetSpriteActive(m_sprStageText, true);
            m_lblStageText.text = string.Format("{0}-{1}", _cStageInfo.m_nChapter, (int)_cStageInfo.m_nStageCount);
        }
        else
        {
            SetSpriteActive(m_sprStageText, false);
        }

        m_nRquireAP = _cStageInfo.m_nTicketCount;
        // A normal stage clears the boss flag, so the plain circle is registered as shown.
        m_bBoss = false;
        SetSpriteActive(m_sprNormalCircle, !m_bBoss);
        m_sprNormalCircle.MakePixelPerfect();
        m_sprNormalCircle.spriteName = "X_N_GO_S_2"; // 스테이지 원 기본 이미지
        m_lblClearCount.text = string.Empty;
        // Only NORMAL difficulty tints the circle: white when playable, gray when locked. Other
        // difficulties keep whatever color the sprite already had.
        if (_cStageInfo.m_eLvOfDifficulty == COMMONTYPE.eDifficultyOfStage.NORMAL)
        {
            if (m_bIsActiveStage)
            {
                m_sprNormalCircle.color = Color.white;
            }
            else
            {
                m_sprNormalCircle.color = Color.gray;
            }
        }

        
        // A playable cleared stage shows its stars from the user's record. A playable uncleared
        // stage shows the character model, but only when the account's representative character
        // value is above 0.
        if (_bIsActive)
        {
            if (_bIsClear)
            {
                if (_cStageInfo != null)
                {
                    // Matches the record by chapter and stage number only. The lookup in
                    // CoGoBattle also matches difficulty.
                    Stage cStageInfo = UserInfo.getInstance().m_TryStageList.Find(stage => stage.chapter == _cStageInfo.m_nChapter && stage.stage == (int)_cStageInfo.m_nStageCount);
                    if (cStageInfo != null)
                    {
                        UpdateSlotUIRank(false, cStageInfo.rank);
                        m_nStatus = cStageInfo.status;
                    }
                }
            }
            else
            {
                if (UserInfo.getInstance().m_cAccountInfo.representChar > 0)
                {
                    if (m_cCharacterLoad == null)
                    {
                        // The loader component is added lazily on the first fill that needs it and
                        // reused afterwards.
                        m_cCharacterLoad = m_gObjCharacterDummy.AddComponent<UI3DCharacterLoad>();
                    }
                    SetCharacterActive(m_cCharacterLoad.gameObject, true);
                    m_cCharacterLoad.m_bBoss = false;
                    m_cCharacterLoad.Init();
                }
            }
        }

        // The badge is considered only when the stage has a first-clear reward type above NONE.
        // The light is on only when the stage is both cleared and active.
        if (_cStageInfo.m_eFirstRewardType > COMMONTYPE.eREWARDTYPE.NONE)
        {
            if(m_nStatus == 2)
            {
                SetShowFirstClearRewardUI(false);
            }
            else
            {
                // The current-stage flag fills the layout argument here, so the current normal
                // stage puts the badge at y 110 instead of 40.
                SetShowFirstClearRewardUI(true, bIsCurrentStage, (_bIsClear && _bIsActive));
            }
        }
    }
    /// <summary>
    /// Accepts a rank from 0 to 3. Any other value returns before touching the stars. For example,
    /// rank 2 shows stars 1 and 2 and hides star 3, while rank 0 shows only the background.
    /// </summary>
    private void UpdateSlotUIRank(bool _bBoss, int _nRank)
    {
        if (_nRank < 0 ||
            3 < _nRank)
            return;

        // Local positions are saved because setting transform.parent keeps the world position and
        // changes localPosition. Restoring the saved values afterwards gives each star the same
        // offset under its new background.
        Vector3 vRank01Pos = m_sprRank1.gameObject.transform.localPosition;
        Vector3 vRank02Pos = m_sprRank2.gameObject.transform.localPosition;
        Vector3 vRank03Pos = m_sprRank3.gameObject.transform.localPosition;

        // Boss ranks move the stars under the soul rank background with boss star art. Normal
        // ranks use the ordinary background and star art.
        if (_bBoss)
        {
            m_sprRank1.spriteName = "X_B_Star"; // 엠블렘 보스 이미지
            m_sprRank2.spriteName = "X_B_Star";
            m_sprRank3.spriteName = "X_B_Star";

            m_sprRank1.gameObject.transform.parent = m_sprSoulRankBG.transform;
            m_sprRank2.gameObject.transform.parent = m_sprSoulRankBG.transform;
            m_sprRank3.gameObject.transform.parent = m_sprSoulRankBG.transform;
            SetSpriteActive(m_sprSoulRankBG, true);
        }
        else
        {
            m_sprRank1.spriteName = "X_N_Star"; // 엠블렘 기본 이미지
            m_sprRank2.spriteName = "X_N_Star";
            m_sprRank3.spriteName = "X_N_Star";
            
            m_sprRank1.gameObject.transform.parent = m_sprRankBG.transform;
            m_sprRank2.gameObject.transform.parent = m_sprRankBG.transform;
            m_sprRank3.gameObject.transform.parent = m_sprRankBG.transform;
            SetSpriteActive(m_sprRankBG, true);
        }

        m_sprRank1.gameObject.transform.localPosition = vRank01Pos;
        m_sprRank2.gameObject.transform.localPosition = vRank02Pos;
        m_sprRank3.gameObject.transform.localPosition = vRank03Pos;

        // Each star is registered only when the rank reaches it, so star 3 needs exactly rank 3.
        SetSpriteActive(m_sprRank1, _nRank >= 1);
        SetSpriteActive(m_sprRank2, _nRank >= 2);
        SetSpriteActive(m_sprRank3, _nRank == 3);
    }
    public void UpdateCharacterPos()
    {
        if (m_cCharacterLoad != null)
        {
            m_cCharacterLoad.UpdateCharacterPos();
        }
    }
    public void SetChapterBossStage(StageInfo _cStageInfo, bool _bIsActive, bool _bIsClear, bool bIsCurrentStage, COMMONTYPE.eCLASS _eMonsterClass)
    {
        // Same reset as the normal path. The boss fill differs in the coroutine it starts.
        Init();
        m_nDelayTickCount = 0;

        Coroutine cCoroutine = StartCoroutine(DelayBossStageSetting(_cStageInfo, _bIsActive, _bIsClear, bIsCurrentStage, _eMonsterClass));
    }
    /// <summary>
    /// Fills a boss node. Unlike DelayStageSetting, it leaves m_bAlreadySetting unchanged.
    /// </summary>
    IEnumerator DelayBossStageSetting(StageInfo _cStageInfo, bool _bIsActive, bool _bIsClear, bool bIsCurrentStage, COMMONTYPE.eCLASS _eMonsterClass)
    {
        while (m_nDelayTickCount > 0)
        {
            m_nDelayTickCount--;
            yield return null;
        }

        m_cStageInfo        = _cStageInfo;
        m_nChapterNum       = _cStageInfo.m_nChapter;
        m_nStageUID         = _cStageInfo.m_nUID;
        m_bIsActiveStage    = _bIsActive;
        m_bIsClearStage     = _bIsClear;
        m_nRquireAP         = _cStageInfo.m_nTicketCount;
        m_bBoss             = true;
        m_bIsCurrentStage   = bIsCurrentStage;

        // The board panel with the attempt counter is first shown only for playable bosses. The
        // record lookup below can widen this to cleared stages.
        SetSpriteActive(m_sprBoardPanel, m_bIsActiveStage);
        SetSpriteActive(m_sprNormalCircle, true);
        m_sprNormalCircle.spriteName = "X_B_GO_S_2"; // 보스 스테이지 원 이미지
        // The counter starts at full, for example "3/3" for a limit of 3, until a record is found.
        // The bracketed hex tag colors the first number and [-] ends the color.
        m_lblClearCount.text = string.Format("[000000]{0}[-]/{1}", _cStageInfo.m_nDailyJoinLimitCount, _cStageInfo.m_nDailyJoinLimitCount);

        if (bIsCurrentStage)
        {
            SetSpriteActive(m_sprStageText, true);
            m_lblStageText.text = string.Format("{0}-{1}", _cStageInfo.m_nChapter, (int)_cStageInfo.m_nStageCount);

            // The character model appears only on the current boss stage. It loads with the boss
            // flag off and a boss UID of 0.
            if (m_cCharacterLoad == null)
            {
                m_cCharacterLoad = m_gObjCharacterDummy.AddComponent<UI3DCharacterLoad>();
            }

            SetCharacterActive(m_cCharacterLoad.gameObject, bIsCurrentStage);
            m_cCharacterLoad.m_bBoss = false;
            m_cCharacterLoad.m_nBossUID = 0;
            m_cCharacterLoad.Init();
        }
        else
        {
            SetSpriteActive(m_sprStageText, false);
        }

        m_bBoss = true;
        SetSpriteActive(m_sprProfile, true);
        // An active stage shows the boss icon only when it is cleared and not current, and
        // otherwise hides the profile. A locked stage shows a lock, with a separate icon for the
        // last stage.
        if (_bIsActive)
        {
            if (m_bIsCurrentStage == false && _bIsClear)
            {
                m_sprProfile.spriteName = _cStageInfo.m_strBossIcon;
            }
            else
            {
                SetSpriteActive(m_sprProfile, false);
            }
        }
        else
        {
            m_sprProfile.spriteName = _cStageInfo.m_bLastStage ? "X_B_Locktreasure" : "X_B_Lock";
        }
        m_sprProfile.MakePixelPerfect();

        if (_cStageInfo != null)
        {
            // Like the normal path, this matches the record by chapter and stage number without
            // difficulty.
            Stage cStageInfo = UserInfo.getInstance().m_TryStageList.Find(stage => stage.chapter == _cStageInfo.m_nChapter && 
                                                                                                   stage.stage == (int)_cStageInfo.m_nStageCount);
            if (cStageInfo != null)
            {
                // A cleared boss always shows its board. An uncleared one shows it only when
                // active, and a locked one also gets an empty counter.
                if(_bIsClear)
                {
                    SetSpriteActive(m_sprBoardPanel, true);
                }
                else
                {
                    SetSpriteActive(m_sprBoardPanel, m_bIsActiveStage);

                    if (m_bIsActiveStage == false)
                    {
                        m_lblClearCount.text = string.Empty;
                    }
                }

                UpdateSlotUIRank(true, cStageInfo.rank);

                m_nStatus = cStageInfo.status;

                // Reaching the daily limit switches entry to cash pricing.
                m_bIsDailyCountOver = cStageInfo.joinCount >= _cStageInfo.m_nDailyJoinLimitCount ? true : false;
                
                // Example: a limit of 3 with 1 join leaves 2, shows "2/3" and plays the tween. A
                // limit of 3 with 5 joins gives -2, which clamps to "0/3", sets the daily-over
                // flag and skips the tween.
                int nRemainCount = _cStageInfo.m_nDailyJoinLimitCount - cStageInfo.joinCount;

                m_lblClearCount.text = string.Format("[000000]{0}[-]/{1}", Mathf.Clamp(nRemainCount, 0, _cStageInfo.m_nDailyJoinLimitCount), _cStageInfo.m_nDailyJoinLimitCount);

                if (nRemainCount > 0)
                {
                    // 잔여 보스 도전 횟수 연출.
                    if (m_cTweenPosition)
                    {
                        m_cTweenPosition.tweenFactor = 0.0f;
                        m_cTweenPosition.PlayForward();
                    }
                }
            }
        }

        // Set whenever a loader exists, including one kept from an earlier fill where no model was
        // re-registered.
        if (m_cCharacterLoad != null)
        {
            m_cCharacterLoad.m_bEnableObjCharacter = true;
        }

        if (_cStageInfo.m_eFirstRewardType > COMMONTYPE.eREWARDTYPE.NONE)
        {
            if(m_nStatus == 2)
            {
                SetShowFirstClearRewardUI(false);
            }
            else
            {
                // Boss nodes always pass true for the layout argument, so their badge sits at y
                // 110.
                SetShowFirstClearRewardUI(true, true, (_bIsClear && _bIsActive));
            }
        }
    }

    /// <summary>
    /// Clears the raid flag before checking the lock, so the flag is reset even when the tap is
    /// ignored. It opens the detail view with the global difficulty, then records this node's
    /// chapter and boss flag in globals.
    /// </summary>
    void OnStep(GameObject _gObjsender)
    {
        UIDungeon_WorldMap.m_bIsRaid = false;

        if (m_bIsActiveStage == false)  // 비 활성화된 스테이지는 클릭하지 않음.
            return;

        UIDungeon_WorldMap scriptWorldMap;
        scriptWorldMap = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
        if (scriptWorldMap == null)
        {
            return;
        }

        scriptWorldMap.StageDetailInfo().Open(m_nChapterNum, m_nStageUID, (int)GlobalVariables.g_eCurrentStageDifficult);

        GlobalVariables.g_nCurrentChapter = m_nChapterNum;
        GlobalVariables.g_bCurrentStageIsBoss = m_bBoss;

    }

    /// <summary>
    /// Hands the reward popup this node's stage info, the node itself, and whether the status
    /// equals 1.
    /// </summary>
    void OnFirstClear(GameObject _gObjsender)
    {
        UIDungeon_WorldMap scriptWorldMap;
        scriptWorldMap = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
        if (scriptWorldMap == null)
        {
            return;
        }
        UIFirstClearRewardInfoPopup popup = scriptWorldMap.FirstClearPopup();
        popup.ShowRewardInfo(m_cStageInfo, this, m_nStatus == 1);
    }

    void OnStep_Press(GameObject _gObjsender)
    {
        // The device vibrates on every press, before any check.
        NativeUtils.vibrate();

        // At force touch LEVEL_1 the press behaves like OnStep. Any other level skips the detail
        // view and starts battle entry directly.
        if (GlobalGameObject.Instance.TouchController.ForceTouchLevel == eFORCE_TOUCH_LEVEL.LEVEL_1)
        {
            UIDungeon_WorldMap.m_bIsRaid = false;

            if (!m_bIsActiveStage)
                 return;

            UIDungeon_WorldMap scriptWorldMap;
            scriptWorldMap = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
            if (scriptWorldMap == null)
            {
                return;
            }

            scriptWorldMap.StageDetailInfo().Open(m_nChapterNum, m_nStageUID, (int)GlobalVariables.g_eCurrentStageDifficult);

            GlobalVariables.g_nCurrentChapter = m_nChapterNum;
            GlobalVariables.g_bCurrentStageIsBoss = m_bBoss;
        }
        else
        {
            UIDungeon_WorldMap.m_bIsRaid = false;
            if (m_bIsActiveStage == false)  // 비 활성화된 스테이지는 클릭하지 않음.
                return;

            UIDungeon_WorldMap scriptWorldMap;
            scriptWorldMap = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
            if (scriptWorldMap == null)
            {
                return;
            }
            
            // The effect sound plays before the user and team checks, so it sounds even if entry
            // stops later.
            AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay("X_SFX_12", true);

            UserInfo cUserInfo = UserInfo.getInstance();
            if (cUserInfo == null)
                return;

            // The stage's recommended item score becomes the global battle power used for the
            // penalty refresh. Without a reward row, the previous global value stays.
            StageRewardInfo cRewardInfo = ManagerBase<StageManager>.getInstance().getItem<StageRewardInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_REWARD, m_cStageInfo.m_nUID);

            if (cRewardInfo != null)
            {
                GlobalVariables.g_nPlayStageBattlePower = cRewardInfo.m_nRecommandItemScore;

                int nPenalty = cUserInfo.RefreshUserBattlePowerPanalty(GlobalVariables.g_nPlayStageBattlePower);
            }

            // Counts formation slots holding an id above 0. For example, [12, 0, 7, 0] gives 2
            // members.
            int nTeamCount = 0;
            bool bTeamEmpty = true;
            for (int i = 0; i < cUserInfo.m_cStageFormation.lFormations.Length; i++)
            {
                if (cUserInfo.m_cStageFormation.lFormations[i] > 0)
                {
                    nTeamCount++;
                    bTeamEmpty = false;
                }
            }

            // An empty team gets a one-button alert, and battle entry stops.
            if (bTeamEmpty)
            {
                UIPopup_Default newPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "MainHero_NonHero", true,
                                                                                   "Button_OK", true,
                                                                                   true, false,
                                                                                   "Alert", true);
            }
            else if (nTeamCount < 4 && nTeamCount < PerformMeetHandler.HasObtainedClassCount())
            {
                // A partial team is prompted when it has fewer than 4 members and fewer members
                // than obtained classes. For example, 2 members with 3 obtained classes prompts,
                // while 2 with 2 goes straight in. The popup's second button is wired to
                // OnGoBattle.
                UIPopup_Default newPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "MainHero_EmptyHero", true,
                                                                                  "Button_Battle", true,
                                                                                  true, true,
                                                                                  "Alert", true);
                if (newPopup != null)
                {
                    newPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
                                                    "Button_Cancel",
                                                    "Button_Inventory",
                                                    null, true);
                    newPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
                                                      null, OnGoBattle, null, null);
                }
            }
            else
            {
                // A full enough team records its chapter and boss flag, then proceeds without a
                // prompt.
                GlobalVariables.g_nCurrentChapter = m_nChapterNum;
                GlobalVariables.g_bCurrentStageIsBoss = m_bBoss;

                OnGoBattle();
            }
        }
    }

    /// <summary>
    /// Its params signature matches the popup button callbacks. The work is deferred to a
    /// coroutine.
    /// </summary>
    private void OnGoBattle(params object[] _argList)
    {
        Coroutine cCoroutine = StartCoroutine(CoGoBattle());
    }
    IEnumerator CoGoBattle()
    {
        // Yields one frame, so the rest runs on the frame after the press or popup button.
        yield return null;

        GlobalVariables.g_cStageInfo = m_cStageInfo;

        StageInfo cStageInfo = GlobalVariables.g_cStageInfo;
        GlobalVariables.g_nCurrentStageUID = m_cStageInfo.m_nUID;
        GlobalVariables.g_nCurrentStageAP = m_nRquireAP;
        // When over the daily limit, the cash price comes from Settings.GetJoinCash using the join
        // count, the limit and the chapter, with the last stage priced by a different cost type.
        // Without a record it uses the stage's fixed cash cost. Under the limit the price is 0.
        if(m_bIsDailyCountOver)
        {
            // Unlike the display lookups, this match also requires the same difficulty.
            Stage cStageData = UserInfo.getInstance().m_TryStageList.Find(
                                    stage => stage.chapter == cStageInfo.m_nChapter && stage.stage == (int)cStageInfo.m_nStageCount && stage.difficulty == (int)cStageInfo.m_eLvOfDifficulty);
            if(cStageData != null)
            {
                eLIMIT_CASH_COUNT eCashType;
                if (cStageInfo.m_bLastStage)
                {
                    eCashType = eLIMIT_CASH_COUNT.eMARDON_DUNGEON;
                }
                else
                {
                    eCashType = eLIMIT_CASH_COUNT.eSOUL_DUNGEON;
                }

                GlobalVariables.g_nCurrentStageCash = Settings.GetJoinCash(eCashType, cStageData.joinCount, cStageInfo.m_nDailyJoinLimitCount, cStageInfo.m_nChapter);
            }
            else
            {
                GlobalVariables.g_nCurrentStageCash = m_cStageInfo.CASH_JOIN_COST;
            }
        }
        else
        {
            GlobalVariables.g_nCurrentStageCash = 0;
        }

        // check equipment full inventory
        if (cStageInfo != null)
        {
            // Storage limit and inventory kind depend on the stage: a boss UID above 0 selects
            // soul armor, otherwise equipment. For a last stage neither is assigned, so
            // nMaxStorage stays 0 and the static m_eFullInvenType keeps its previous value.
            int nMaxStorage = 0;
            if (cStageInfo.m_bLastStage == false)
            {
                if (cStageInfo.m_nBossUID > 0)
                {
                    nMaxStorage = (int)COMMONTYPE.eINVENTORY_COUNT.SOUL_ARMOR;
                    UITeamManage.m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR;
                }
                else
                {
                    nMaxStorage = (int)COMMONTYPE.eINVENTORY_COUNT.EQUIP;
                    UITeamManage.m_eFullInvenType = UIInventoryItemList.eItemListType.ILT_EQUIPMENT;
                }
            }

            bool bIsFullInven = InvenItemManager.getInstance().IsFull_Inventory(UITeamManage.m_eFullInvenType, nMaxStorage);
            // A full inventory opens a three-button popup and ends the coroutine with yield break,
            // which skips the SkillManager init below. Otherwise entry continues directly.
            if (bIsFullInven)
            {
                UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
                UIPopup_Local sciptPopupLocal = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
                if (sciptPopupLocal)
                {
                    sciptPopupLocal.m_strSoundKey = "X_SFX_30";
                }
                UIPopup_Default newPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "Alert_FullInventory", true,
                                                                                   "Button_OK", true,
                                                                                   true, true,
                                                                                   "Alert", true);

                if (newPopup != null)
                {
                    newPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
                                                    "Button_Cancel",
                                                    "Button_Destroy",
                                                    "Btn_setFullCancel",
                                                    true);
                    // Cancel closes the popup, the destroy-labelled button continues into
                    // GoIngameTeam, and the third button opens the inventory tab that matches the
                    // full type.
                    newPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
                                                      Cancel, GoIngameTeam, OpenInventory, null);
                    TutorialManager.Instance.OnProcess();
                }
                yield break;
            }
            else
            {
                GoIngameTeam();
            }

        }

        // Reached only when the inventory was not full.
        SkillManager.getInstance().init();
    }

// OnGoBattle Check
    void GoIngameTeam(params object[] _arglist)
    {
        // Its params signature lets it serve as a popup button callback.
        UserInfo cUserInfo = UserInfo.getInstance();
        if (cUserInfo == null)
            return;

        // Over the daily limit the stage costs cash and needs a confirmation popup whose OK leads
        // to GoSoulStoneIngameTeam. Otherwise it costs action points and loads directly.
        if (m_bIsDailyCountOver)
        {
            if(cUserInfo.m_cAccountInfo.cash < GlobalVariables.g_nCurrentStageCash)
            {
                // The current popup is closed first, and the shop prompt follows 0.1 s later from
                // a coroutine.
                UI_Manager.Instance.ClosePopup();
                StartCoroutine(NotEnoughCash());
                return;
            }

            string strDesc = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Alert_ClassHerosTicketConsume"),
                                             MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Button_Ticket"),
                                             MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Goods_SoulStone"));
            UIPopup_Searching scriptPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Alert"),
                                                                              MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_PAINT_ALERT_DESC_5283"),
                                                                              strDesc,
                                                                              GlobalVariables.g_nCurrentStageCash,
                                                                              COMMONTYPE.eCOSTTYPE.CASH, false, true);
            scriptPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Button_OK"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Button_Cancel"),
                                               null,
                                               GoSoulStoneIngameTeam);
        }
        else
        {
            if (cUserInfo.m_cAccountInfo.action < m_nRquireAP)
            {
                UI_Manager.Instance.ClosePopup();
                StartCoroutine(NotEnoughKey());
                return;
            }
            
            // 팀에 캐릭터가 하나는 있어야 합니다.
            if (0 >= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Count &&
                0 >= cUserInfo.m_cAccountInfo.representChar)
            {
                // Needs at least one other hero or a representative character value above 0.
                // Otherwise it returns silently.
                return;
            }

            inGameLoadLevel();
        }
    }
// OnGoBattle Check End

    void inGameLoadLevel()
    {
        // Runs only when the full-screen UI stack has more than 2 entries. It pops up to two top
        // entries and stops at the main lobby. For example, a stack with top A, B, Lobby pops A
        // and B, which leaves Lobby on top.
        if (GlobalVariables.g_FullUIOpenList.Count > 2)
        {
            if (GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_MAIN_LOBBY)
                GlobalVariables.g_FullUIOpenList.Pop();
            if (GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_MAIN_LOBBY)
                GlobalVariables.g_FullUIOpenList.Pop();
        }

        // Characters are reset before the normal-mode in-game scene loads.
        GlobalGameObject.Instance.ResetCharacter();
        SceneManager.Instance.LoadLevelInGame(eGAMEMODE.NORMAL, (int)TrainingMobType.TrainingMob_Normal);
    }

    /// <summary>
    /// The cash confirmation callback. It repeats the hero-presence check, subtracts the price from
    /// the locally held cash when over the daily limit, then loads the battle.
    /// </summary>
    void GoSoulStoneIngameTeam(params object[] _arglist)
    {
        UserInfo cUserInfo = UserInfo.getInstance();
        if (cUserInfo == null)
            return;

        if (0 >= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Count &&
            0 >= cUserInfo.m_cAccountInfo.representChar)
        {
            return;
        }

        if(m_bIsDailyCountOver)
        {
            UserInfo.getInstance().m_cAccountInfo.cash -= GlobalVariables.g_nCurrentStageCash;
        }

        inGameLoadLevel();
    }

    /// <summary>
    /// Waits 0.1 s before asking the user to go to the shop for action points.
    /// </summary>
    IEnumerator NotEnoughKey()
    {
        yield return new WaitForSeconds(0.1f);

        UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.ACTION, null, 0);
    }

    /// <summary>
    /// Same as NotEnoughKey, but asks about cash.
    /// </summary>
    IEnumerator NotEnoughCash()
    {
        yield return new WaitForSeconds(0.1f);

        UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH, null, 0);
    }

    /// <summary>
    /// Closes the common popup view. It has the same body as ClosePopup.
    /// </summary>
    void Cancel(params object[] _arglist)
    {
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }

    /// <summary>
    /// Opens hero management and chooses its starting tab from the static full-inventory type.
    /// Equipment and any other value open the bag tab, and soul armor opens the soul armor tab.
    /// </summary>
    void OpenInventory(params object[] _arglist)
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE, false);
        UIHeroManage ScriptHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (ScriptHeroManage != null)
        {
            switch (UITeamManage.m_eFullInvenType)
            {
                case UIInventoryItemList.eItemListType.ILT_EQUIPMENT:
                default:
                    {
                        ScriptHeroManage.m_eInitHeroManageTabState = UIHeroManage.eHeroManageTabState.EHMTS_BAG;
                    }
                    break;
                case UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR:
                    {
                        ScriptHeroManage.m_eInitHeroManageTabState = UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR;
                    }
                    break;

            }
            
        }
    }

    /// <summary>
    /// Leaves the sprite's own enabled and active state alone and changes only its membership in
    /// the appear list. Adding an entry that is already there, or removing one that is missing,
    /// does nothing.
    /// </summary>
    public void SetSpriteActive(UISprite _spr, bool _bActive)
    {
        if (_bActive)
        {
            if (m_cAppearAlpha.m_lActiveSpr.Contains(_spr) == false)
            {
                m_cAppearAlpha.m_lActiveSpr.Add(_spr);
            }
        }

        if (_bActive == false)
        {
            if (m_cAppearAlpha.m_lActiveSpr.Contains(_spr))
            {
                bool bRemove = m_cAppearAlpha.m_lActiveSpr.Remove(_spr);
            }
        }
    }

    public void RemoveSpriteActive(UISprite _spr)
    {
        // Finds the entry through Equals rather than reference lookup, then removes that match.
        UISprite sprRemove = m_cAppearAlpha.m_lActiveSpr.Find(_sprite => _sprite.Equals(_spr));
        if (sprRemove != null)
        {
            bool bRemove = m_cAppearAlpha.m_lActiveSpr.Remove(sprRemove);
        }
    }

    /// <summary>
    /// Same rule as SetSpriteActive, applied to the list of model objects.
    /// </summary>
    public void SetCharacterActive(GameObject _objCharacter, bool _bActive)
    {
        if (_bActive)
        {
            if (m_cAppearAlpha.m_gObjListMeshRenderer.Contains(_objCharacter) == false)
            {
                m_cAppearAlpha.m_gObjListMeshRenderer.Add(_objCharacter);
            }
        }

        if (_bActive == false)
        {
            if (m_cAppearAlpha.m_gObjListMeshRenderer.Contains(_objCharacter))
            {
                bool bRemove = m_cAppearAlpha.m_gObjListMeshRenderer.Remove(_objCharacter);
            }
        }
    }

    void ClosePopup(params object[] _arglist)
    {
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }


    /// <summary>
    /// Releases the dummy, the loader and the circle, rank and counter references through Util.Del.
    /// The other serialized references are not passed to it.
    /// </summary>
    public void OnDestroy()
    {
        Util.Del<GameObject>(ref m_gObjCharacterDummy);
        Util.Del<UI3DCharacterLoad>(ref m_cCharacterLoad);
        Util.Del<UISprite>(ref m_sprNormalCircle);
        Util.Del<UISprite>(ref m_sprRankBG);
        Util.Del<UISprite>(ref m_sprRank1);
        Util.Del<UISprite>(ref m_sprRank2);
        Util.Del<UISprite>(ref m_sprRank3);
        Util.Del<UISprite>(ref m_sprSoulRankBG);
        Util.Del<UISprite>(ref m_sprBoardPanel);
        Util.Del<UILabel>(ref m_lblClearCount);
    }
}
