/*
 * Runs the game's guided tutorials as one persistent manager. LoadData copies tutorial groups from
 * TutorialDataManager into a dictionary of pending groups keyed by tutorial index, and moves
 * groups whose first entry has apply type 2 into a separate guide list that is unlocked by team
 * level. TriggerTutorial checks the stage, item, level or screen condition of one entry, then a
 * coroutine waits for any request in flight and hands the group's prior entries to the
 * TutorialRoot for display. When a group finishes, DoneTutorial reports its index to the server,
 * and the success handler removes the group and then does one of three things: runs that index's
 * follow-up step, chains a forced completion, or raises a buff or helper flag. SkipTutorial works
 * through linked sets of indices, confirming each pending one with the server in turn.
 * m_eCurrentKey and m_bOnNetwork are shared by all of these paths, and CoTriggerTutorial waits
 * while m_bOnNetwork is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake publishes the component through the static Instance. Start hides the out-game tutorial and
/// keeps the object alive across scene loads. OnDestroy resets the shared state and sets Instance
/// back to null.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public string PREFS_KEY_TUTORIAL_ACHIEVE;

    public TutorialRoot m_cTutorial;
    /// <summary>
    /// Backing field of ON_TUTORIAL. It is set true when a group starts through a trigger, a pop, a
    /// forced completion or a custom list. It is set false on a confirmed completion, on a pop from
    /// an exhausted group, and when DoneTutorial finds the current group unfinished.
    /// </summary>
    bool m_bTutorialRunning;
    /// <summary>
    /// True from ForceDoneTutorial until the next completion response arrives. While set, the
    /// success handler takes the forced branch, which logs 'T' and chains the next index, instead
    /// of running the normal follow-up step.
    /// </summary>
    bool m_bForceDone;
    public static readonly System.Object PADLOCK = new System.Object();
    /// <summary>
    /// Each Awake overwrites this field, so the manager that woke last is the one returned.
    /// OnDestroy sets it to null.
    /// </summary>
    public static TutorialManager Instance = null;

    /// <summary>
    /// Read and written only through LAST_TUTORIAL. ClearValues resets it to NONE.
    /// </summary>
    TutorialInfo.eIndex m_eLastTutorial;
    /// <summary>
    /// Index of the group being shown or reported. DoneTutorial, SendNetworkData and
    /// SendTutorialRewardSuccess all read it. Changing it between DoneTutorial and the server
    /// response changes which group the handler removes and which follow-up it runs.
    /// </summary>
    TutorialInfo.eIndex m_eCurrentKey;
    /// <summary>
    /// Index that SkipTutorial last sent to the server. SendTutorialSkipSuccess removes this group
    /// and uses it to decide whether to keep skipping.
    /// </summary>
    TutorialInfo.eIndex m_eSkipKey;

    /// <summary>
    /// Groups whose first entry has apply type 2. LoadData keeps them out of m_dicData, and
    /// SetGuideList sorts them by the condition value of their first entry. Every guide function
    /// here treats each entry's condition value as a team level threshold.
    /// </summary>
    List<TutorialInfoGroup> m_lGuideList = new List<TutorialInfoGroup>();
    /// <summary>
    /// Pending groups keyed by tutorial index. A key is present until the server confirms a
    /// completion or skip and RemoveItem deletes it. ExistTutorial and several IsValidTutorial
    /// conditions rely on that absence to mean a group is finished.
    /// </summary>
    Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> m_dicData = new Dictionary<TutorialInfo.eIndex, TutorialInfoGroup>();
    bool m_bDonePrevAchieve;
    /// <summary>
    /// True from the frame a completion or skip request is sent until its success or fail handler
    /// runs. CoTriggerTutorial polls this flag before showing anything.
    /// </summary>
    bool m_bOnNetwork;

    /// <summary>
    /// These buff, helper and defense flags are raised by the success handler after RAID, ARENA,
    /// HELPER and DEFENCE_MODE complete normally. LoadData clears all of them, and a skip or forced
    /// completion of HELPER clears m_bNeedHelper.
    /// </summary>
    public bool m_bNeedArenaBuff;
    public bool m_bNeedRaidBuff;
    public bool m_bNeedHelper;
    public bool m_bNeedDefenseA;
    public bool m_bNeedDefenseB;

    /// <summary>
    /// LoadData calls Init on it after the dictionary is filled. ResetCheckExist passes its
    /// callback to this handler.
    /// </summary>
    public TutorialHandler m_cHandler;
    public bool m_bDoneCheckExist = false;

    /// <summary>
    /// Gate for showing and using the skip button. DelayShowSkipBtn and SkipManually both check it,
    /// and ClearValues sets it false together with the button.
    /// </summary>
    bool m_bIsActiveSkipBtn;
    bool m_bOnEnchantAndUpgrade;

    #region Hard Coding

    /// <summary>
    /// Added to this GameObject on first need, by GetHardCodingTutorial or by the success handler.
    /// It provides the Additional... follow-up steps run after a normal completion.
    /// </summary>
    HardCodingTutorial m_cHardCoding;

    #endregion

    #region 튜토리얼 진행 함수 Process
    /// <summary>
    /// Only one delegate is held at a time. Assigning PROCESS replaces it, and OnProcess forwards
    /// its arguments to it.
    /// </summary>
    BaseDelegate.delegateFunc m_fProcess;
    
    #endregion

    public TutorialInfo.eIndex GetCurrentKey()
    {
        return m_eCurrentKey;
    }

    public bool ON_ENCHANT_AND_UPGRADE
    {
        get { return m_bOnEnchantAndUpgrade; }
        set { m_bOnEnchantAndUpgrade = value; }
    }

    public bool IS_ACTIVE_SKIP_BTN
    {
        get { return m_bIsActiveSkipBtn; }
        set { m_bIsActiveSkipBtn = value; }
    }

    #region 튜토리얼 진행 전 OutGame에 버튼 활성화 시키기
    /// <summary>
    /// Shows or hides the skip button object and does nothing if the root or its out-game tutorial
    /// is unassigned. IS_ACTIVE_SKIP_BTN is left unchanged, so the button can appear while the skip
    /// gate is off.
    /// </summary>
    public void ActiveSkipBtnOnScene(bool _bActive)
    {
        if (m_cTutorial != null)
        {
            if (m_cTutorial.m_cOutGameTutorial != null)
            {
                m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn.SetActive(_bActive);
            }
        }
    }

    /// <summary>
    /// Steps the hard-coded tutorials report through OnProcess; the value is the tutorial index the
    /// handler scans next.
    /// </summary>
    public enum eTutorialProcessType
    {
        NONE = TutorialInfo.eIndex.NONE,
        FINISH_STORE = TutorialInfo.eIndex.STORE,
    }

    #region Set 함수
    /// <summary>
    /// Write-only. Assigning null turns OnProcess into a no-op.
    /// </summary>
    public BaseDelegate.delegateFunc PROCESS
    {
        set { m_fProcess = value; }
    }
    #endregion
    #endregion

    #region 진행함수로 넘어가는 부분
    /// <summary>
    /// Passes the arguments through unchanged. The success handler calls this with a fixed step
    /// number after reward-style indices, for example OnProcess(6) after REWARD_AUTO_EQUIP. With no
    /// delegate assigned, the step is silently dropped.
    /// </summary>
    public void OnProcess(params object[] _argList)
    {
        if (m_fProcess != null)
        {
            m_fProcess(_argList);
        }
    }
    #endregion

    #region Hard Coding Tutorial
    /// <summary>
    /// Adds the component on first call and returns the same instance afterwards while it exists.
    /// SendTutorialRewardSuccess fills the same field, so both paths share one component.
    /// </summary>
    public HardCodingTutorial GetHardCodingTutorial()
    {
        if (m_cHardCoding == null)
        {
            m_cHardCoding = gameObject.AddComponent<HardCodingTutorial>();
        }

        return m_cHardCoding;
    }
    #endregion

    #region IsValidTutorial
    /// <summary>
    /// Returns false when the index has no pending group, when no entry matches _nOrder (logged as
    /// an error), or when that entry is already done. Otherwise the entry's own condition A
    /// decides. For example, CLEAR_STAGE_1_7 becomes valid once UserInfo reports stage 1-7 cleared.
    /// </summary>
    public bool IsValidTutorial(TutorialInfo.eIndex _eIndex, int _nOrder)
    {
        TutorialInfoGroup group = null;
        if (m_dicData.ContainsKey(_eIndex))
        {
            group = m_dicData[_eIndex];
        }

        if (group == null)
        {
            Debug.Log("IsValidTutorial() failed - key " + _eIndex.ToString() + " didn't found in m_dicData");
            return false;
        }

        // Looks up the entry by its order value. The condition and done flag checked below belong
        // to this entry, not to the group's first entry.
        TutorialInfo check = group.AtWithOrder(_nOrder);
        if (check == null)
        {
            Debug.LogError("failed - search order doesn't exist");
            return false;
        }

        if (check.m_bDone)
        {
            Debug.Log("IsValidTutorial() failed - key " + check.m_eIndex.ToString() + " done already : order = " + _nOrder);
            return false;
        }

        // Only condition A is tested. Any condition type without a case, including an unset one,
        // falls to default and counts as valid.
        switch (check.m_sConditionA.m_eType)
        {
            default: return true;

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_3:   
                return UserInfo.getInstance().IsClearStage(1, 3);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_6:   
                return UserInfo.getInstance().IsClearStage(1, 6);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_7:   
                return UserInfo.getInstance().IsClearStage(1, 7);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_8:   
                return UserInfo.getInstance().IsClearStage(1, 8);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_9:   
                return UserInfo.getInstance().IsClearStage(1, 9);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_10: 
                return UserInfo.getInstance().IsClearStage(1, 10);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_12:  
                return UserInfo.getInstance().IsClearStage(1, 12);

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_14:  
                return UserInfo.getInstance().IsClearStage(1, 14);

            // The condition value is used as the item UID. Holding any count above zero satisfies
            // it.
            case TutorialInfo.eConditionType.OBTAIN_ITEM:
                int itemCode = check.m_sConditionA.m_nValue;
                return InvenItemManager.getInstance().GetItemCountWithUID(itemCode) > 0;

            case TutorialInfo.eConditionType.CLEAR_STAGE_1_16: 
                return UserInfo.getInstance().IsClearStage(1, 16);

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_1: 
                return UserInfo.getInstance().IsClearStage(2, 1);

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_3:   
                return UserInfo.getInstance().IsClearStage(2, 3);

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_4:   
                return UserInfo.getInstance().IsClearStage(2, 4);

            // Valid when the lobby reports the DAILY_DUNGEON_EASY building as OPEN. False is
            // passed as the second argument.
            case TutorialInfo.eConditionType.OPEN_ANY_RAID:
                return Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY, false)
                    == COMMONTYPE.eBuildingState.OPEN ? true : false;

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_6: 
                return UserInfo.getInstance().IsClearStage(2, 6);

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_12: 
                return UserInfo.getInstance().IsClearStage(2, 12);

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_16: 
                return UserInfo.getInstance().IsClearStage(2, 16);

            case TutorialInfo.eConditionType.CLEAR_STAGE_3_6: 
                return UserInfo.getInstance().IsClearStage(3, 6);

            // Needs stage 3-6 cleared and ExistTutorial(GUILD) to be false. That holds once the
            // GUILD group has been removed after completion, or if its first entry is missing or
            // has apply type 2.
            case TutorialInfo.eConditionType.AFTER_GUILD:
                bool isClear36 = UserInfo.getInstance().IsClearStage(3, 6);
                bool isNotExistGuild = !TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.GUILD);

                return isClear36 && isNotExistGuild;

            case TutorialInfo.eConditionType.CLEAR_STAGE_3_16:
                return UserInfo.getInstance().IsClearStage(3, 16);

            // Needs stage 1-6 cleared, the team manage screen open, and the current chapter and
            // stage globals at 1 and 7. For example, opening team manage for 1-7 after clearing
            // 1-6 passes; the same screen for stage 1-8 fails.
            case TutorialInfo.eConditionType.CLEAR_STAGE_1_6_DEPLOY:
                bool isClear16 = UserInfo.getInstance().IsClearStage(1, 6);
                bool isCurInstanceTypeTM = UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_TEAM_MANAGE;
                int curChap = GlobalVariables.g_nCurrentChapter;
                int curStage = GlobalVariables.g_nCurrentStageCount;

                return isClear16 && isCurInstanceTypeTM && (curChap == 1 && curStage == 7);

            // Needs stage 3-16 cleared, the team manage screen open, and the current chapter and
            // stage globals at 4 and 1.
            case TutorialInfo.eConditionType.CLEAR_STAGE_4_1_DEPLOY:
                bool isClear14 = UserInfo.getInstance().IsClearStage(3, 16);
                bool isCurInstanceTypeTM4 = UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_TEAM_MANAGE;
                int curChap4 = GlobalVariables.g_nCurrentChapter;
                int curStage4 = GlobalVariables.g_nCurrentStageCount;

                return isClear14 && isCurInstanceTypeTM4 && (curChap4 == 4 && curStage4 == 1);

            // These failure-range conditions add no check here, so the entry is valid as soon as
            // it exists and is not done.
            case TutorialInfo.eConditionType.FAIL_STAGE_2_1_TO_2_8:
            case TutorialInfo.eConditionType.FAIL_STAGE_2_9_TO_2_16:
            case TutorialInfo.eConditionType.FAIL_STAGE_3_1_TO_3_9:
            case TutorialInfo.eConditionType.FAIL_STAGE_3_10_TO_3_16:
            case TutorialInfo.eConditionType.FAIL_STAGE_4_1_TO_4_16:
            case TutorialInfo.eConditionType.FAIL_STAGE_5_1_TO_5_16:
                return true;

            // Compares the account's team level against a fixed 45. Level 45 passes and level 44
            // fails.
            case TutorialInfo.eConditionType.TEAM_LEVEL_45:
                return UserInfo.getInstance().m_cAccountInfo.level >= 45 ? true : false;

            case TutorialInfo.eConditionType.CLEAR_STAGE_2_9:
                return UserInfo.getInstance().IsClearStage(2, 9);

            // Valid only after the USE_ATTR_SKILL_AND_EQUIP group is no longer pending and while
            // the current globals point at chapter 1 stage 7.
            case TutorialInfo.eConditionType.NOT_EXIST_ATTR_EXP:
                int curChap3 = GlobalVariables.g_nCurrentChapter;
                int curStage3 = GlobalVariables.g_nCurrentStageCount;
                return !TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.USE_ATTR_SKILL_AND_EQUIP) 
                    && (curChap3 == 1 && curStage3 == 7);
        }
    }
    #endregion

    /// <summary>
    /// Takes the next entry from the group's Pop. A non-null entry marks the tutorial running and
    /// makes this index current. A null entry from an exhausted group clears the running flag. An
    /// index with no group returns null and leaves all state unchanged.
    /// </summary>
    public TutorialInfo PopTutorialInfo(TutorialInfo.eIndex _eKey)
    {
        TutorialInfoGroup group = null;
        if (m_dicData.ContainsKey(_eKey))
        {
            group = m_dicData[_eKey];
        }

        if (group == null)
        {
            return null;
        }
        
        TutorialInfo _cTutorialInfo = group.Pop();
        if (_cTutorialInfo != null)
        {
            ON_TUTORIAL = true;
            m_eCurrentKey = _eKey;
            return _cTutorialInfo;
        }

        ON_TUTORIAL = false;
        return null;
    }

    /// <summary>
    /// Reads the entry at _nIdx through the group's Peek without changing any manager state. It
    /// returns null when the index has no pending group.
    /// </summary>
    public TutorialInfo PeekTutorialInfo(TutorialInfo.eIndex _eKey, int _nIdx = 0)
    {
        TutorialInfoGroup group = null;
        if (m_dicData.ContainsKey(_eKey))
        {
            group = m_dicData[_eKey];
        }

        if (group == null)
        {
            return null;
        }

        TutorialInfo _cTutorialInfo = group.Peek(_nIdx);
        if (_cTutorialInfo != null)
        {
            return _cTutorialInfo;
        }

        return null;
    }

    /// <summary>
    /// Returns the manager's own dictionary rather than a copy, so a caller's edits change which
    /// groups count as pending everywhere above.
    /// </summary>
    public Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> GetDictionary()
    {
        return m_dicData;
    }

    /// <summary>
    /// Collects the IMAGE_TIP_A entries, marks them done, and shows them through InitTutorial with
    /// the flag true and no callback. The scan stops at the first entry with apply type 1 and then
    /// shows nothing, but tips before that entry stay marked done. For example, a list of tip,
    /// other, tip, all with apply type 0, shows two tips.
    /// </summary>
    public void ShowTip(TutorialInfoGroup _cGroup)
    {
        if (_cGroup == null)
        {
            return;
        }

        List<TutorialInfo> lInfo = _cGroup.GetList();
        List<TutorialInfo> lTip = new List<TutorialInfo>();
        for (int i = 0; i < lInfo.Count; ++i)
        {
            if (lInfo[i].m_nApplyType == 1)
            {
                return;
            }

            if (lInfo[i].m_eType == TutorialInfo.eType.IMAGE_TIP_A)
            {
                lInfo[i].m_bDone = true;
                lTip.Add(lInfo[i]);
            }
        }

        // The out-game object is activated even when no tip was collected, and InitTutorial then
        // receives an empty list.
        m_cTutorial.m_cOutGameTutorial.gameObject.SetActive(true);
        m_cTutorial.InitTutorial(lTip, true, null);
    }

    /// <summary>
    /// Returns true once the coroutine has started, not once the tutorial is visible. Display can
    /// lag by frames while a server request is pending.
    /// </summary>
    public bool TriggerTutorial(TutorialInfo.eIndex _eKey, int _nOrder)
    {
        if (!IsValidTutorial(_eKey, _nOrder))
        {
            Debug.Log("TriggerTutorial() failed - invalid tutorial");
            return false;
        }

        TutorialInfoGroup group = null;
        if (m_dicData.ContainsKey(_eKey))
        {
            group = m_dicData[_eKey];
        }

        if (group == null)
        {
            Debug.LogError("TriggerTutorial() failed - group doesn't exist : key = " + _eKey.ToString());
            return false;
        }

        // The requested order must belong to the group's prior set. The whole prior list is handed
        // on, not just the matched entry. For example, with prior orders 1 and 2 and _nOrder 2,
        // both entries are shown.
        List<TutorialInfo> lPrior = group.GetPriorGroup();
        bool bFound = false;
        for (int i = 0; i < lPrior.Count; ++i)
        {
            if (lPrior[i].m_nOrder == _nOrder)
            {
                bFound = true;
                break;
            }
        }

        if (!bFound)
        {
            Debug.Log("TriggerTutorial() failed - order doesn't exist in prior group : order = " + _nOrder);
            return false;
        }

        StartCoroutine(CoTriggerTutorial(lPrior, _eKey));

        // The bottom menu is hidden right away, before the coroutine has shown anything.
        if (UI_Manager.Instance.cTopBar != null)
        {
            UI_Manager.Instance.cTopBar.m_cUIBottomMenu.MenuOnOff(false);
        }

        return true;
    }

    /// <summary>
    /// Waits one frame at a time while a request is in flight. m_eCurrentKey is changed only after
    /// the wait, so the pending response is still handled against the index it was sent for.
    /// </summary>
    IEnumerator CoTriggerTutorial(List<TutorialInfo> _lInfo, TutorialInfo.eIndex _eIndex)
    {
        while (m_bOnNetwork)
        {
            yield return null;
        }

        SendLog.SL_TutorialStart((int)_eIndex);
        m_eCurrentKey = _eIndex;
        ON_TUTORIAL = true;
        m_cTutorial.m_cOutGameTutorial.gameObject.SetActive(true);
        // Passes false and no callback to InitTutorial, unlike CustomTriggerTutorial and ShowTip.
        m_cTutorial.InitTutorial(_lInfo, false, null);
        SingletonTemplate<ChatManager>.Instance.SetChatViewEnable(false);

        // In a normal battle whose result screen shows the victory text, the skip button is
        // hidden. DelayShowSkipBtn is handed to the result UI so the button can be shown later.
        if (Instance.IsNormalBattleMode())
        {
            InGameMain main = InGameLoader.m_cInGameMain as InGameMain;
            if (main != null)
            {
                if (main.m_cResultUI != null)
                {
                    if (main.m_cResultUI.m_cWin != null)
                    {
                        UIInGame_Win resultWin = main.m_cResultUI.m_cWin;
                        if (resultWin.m_cVictory != null)
                        {
                            if (resultWin.m_cVictory.m_sprVictoryText.enabled == true)
                            {
                                TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn.SetActive(false);
                                main.m_cResultUI.m_dgDelaySkipBtnForTutorial = DelayShowSkipBtn;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds everything from TutorialDataManager. It clears the flags and both collections,
    /// sends groups whose first entry has apply type 2 to the guide list, and puts the rest into
    /// m_dicData. When two entries share a key, the first one is kept. The handler Init and
    /// SetGuideList run last, so both see the finished collections.
    /// </summary>
    public void LoadData()
    {
        m_bNeedArenaBuff = false;
        m_bNeedRaidBuff = false;
        m_bNeedHelper = false;
        m_bNeedDefenseA = m_bNeedDefenseB = false;
        m_dicData.Clear();
        m_lGuideList.Clear();

        Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> dicData = ManagerBase<TutorialDataManager>.getInstance().GetDictionary();
        TutorialInfo info = null;
        foreach (KeyValuePair<TutorialInfo.eIndex, TutorialInfoGroup> value in dicData)
        {
            // A group with no first entry skips the switch and goes into m_dicData.
            info = value.Value.At(0);
            if (info != null)
            {
                switch (info.m_nApplyType)
                {
                    case 2:
                        {
                            if (!m_lGuideList.Contains(value.Value))
                            {
                                m_lGuideList.Add(value.Value);
                                // The continue keeps a newly listed guide group out of m_dicData.
                                // A group reference that is already in the guide list reaches the
                                // break instead and is added to the dictionary.
                                continue;
                            }
                        }
                        break;
                }
            }

            if (!m_dicData.ContainsKey(value.Key))
            {
                m_dicData.Add(value.Key, value.Value);
            }
        }
        
        m_cHandler.Init();
        SetGuideList();
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Resets and hides the out-game tutorial at start. DontDestroyOnLoad keeps the manager, and
    /// the pending groups it holds, alive across scene changes.
    /// </summary>
    private void Start()
    {
        m_cTutorial.m_cOutGameTutorial.Reset();
        m_cTutorial.m_cOutGameTutorial.gameObject.SetActive(false);

        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Hands _cFunc to the handler's top-menu callback. No state in this manager changes.
    /// </summary>
    public void ResetCheckExist(BaseDelegate.delegateFunc _cFunc)
    {
        m_cHandler.SetTopMenuFunc(_cFunc);
    }

    #region 튜토리얼 진행상황
    public bool ON_TUTORIAL
    {
        get { return m_bTutorialRunning; }
        set { m_bTutorialRunning = value; }
    }

    public TutorialInfo.eIndex LAST_TUTORIAL
    {
        get { return m_eLastTutorial; }
        set { m_eLastTutorial = value; }
    }
    #endregion

    /// <summary>
    /// Backing flag m_bDonePrevAchieve. ClearValues sets it false.
    /// </summary>
    public bool IsOkToProcess
    {
        get { return m_bDonePrevAchieve; }
        set { m_bDonePrevAchieve = value; }
    }

    #region Send/Receive Success & Fail Delegate
    /// <summary>
    /// Success handler for both RQ_ChecktutorialReward and RQ_ChecktutorialStep as registered by
    /// SendNetworkData. It releases the event block and network flag, hides the tutorial, and
    /// removes the m_eCurrentKey group before choosing a branch.
    /// </summary>
    void SendTutorialRewardSuccess( params object[] _arglist )
    {
        Debug.Log("SendTutorialRewardSuccess() success - move next tutorial");

        ON_TUTORIAL = false;
        m_cTutorial.EnableEventBlock( false );
        m_bOnNetwork = false;

        m_cTutorial.DisableAll();

        // The group is removed first, so it is gone even when the STORE branch below returns
        // early.
        RemoveItem(m_eCurrentKey);
        
        #region Hard Coding
        // The follow-up calls below dereference m_cHardCoding, so it is created here if
        // GetHardCodingTutorial was never called.
        if (m_cHardCoding == null)
        {
            m_cHardCoding = gameObject.AddComponent<HardCodingTutorial>();
        }
        #endregion

        #region 한번만 튜토리얼 끝
        // m_bForceDone picks the branch. Normal completions log 'F' and run the index's follow-up;
        // forced ones log 'T' and chain the next linked index.
        if (!m_bForceDone)
        {
            SendLog.SL_TutorialEnd((int)m_eCurrentKey, 'F');

            switch (m_eCurrentKey)
            {
                case TutorialInfo.eIndex.STORE:
                    #region Store Gacha 을 위해
                    // STORE expects _arglist[0] to be a List<Item> and shows the first item's code
                    // in the gacha result popup. Missing or empty arguments, or a missing common
                    // popup, return here and skip the shop reset and AdditionalStore.
                    if (_arglist == null || _arglist.Length == 0)
                    {
                        Debug.LogError("failed - _arglist == null || _arglist.Length == 0");
                        return;
                    }

                    List<Item> items = _arglist[0] as List<Item>;
                    if (items == null || items.Count == 0)
                    {
                        Debug.LogError("failed - items == null || items.Count == 0");
                        return;
                    }

                    UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
                    UIPopup_Common common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
                    if (common == null)
                    {
                        return;
                    }

                    UIPopup_Gacha_Result viewer = (UIPopup_Gacha_Result)common.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
                    if (viewer != null)
                    {
                        viewer.SetGachaResult(items[0].code, false, string.Empty);
                    }

                    UINormalShop shop = UI_Manager.Instance.GetUI_Script<UINormalShop>(eUI_InstanceType.EUI_SHOP);
                    if (shop != null)
                    {
                        shop.ResetDataFromTutorial();
                    }
                    #endregion
                    
                    // Reached when the common popup exists, even if the gacha viewer cast gave
                    // null.
                    m_cHardCoding.AdditionalStore();
                    
                    break;
                case TutorialInfo.eIndex.EQUIP_SKILL_ARMOR:
                    m_cHardCoding.AdditionalEquipSkillArmor();
                    break;
                case TutorialInfo.eIndex.REWARD_AUTO_EQUIP:
                    // Reward-style indices forward a fixed step number to the PROCESS delegate.
                    // The other indices continue through m_cHardCoding methods or by setting a
                    // flag.
                    Instance.OnProcess(6);
                    break;
                case TutorialInfo.eIndex.AUTO_EQUIP:
                    m_cHardCoding.AdditionalAutoEquip();
                    break;
                case TutorialInfo.eIndex.DEPLOY_ARCHER_A:
                    Instance.OnProcess(8);
                    break;
                case TutorialInfo.eIndex.DEPLOY_ARCHER_B:
                    m_cHardCoding.AdditionalDeployArcher();
                    break;
                case TutorialInfo.eIndex.REWARD_HERO_HOUSE:
                    Instance.OnProcess(10);
                    break;
                case TutorialInfo.eIndex.HERO_HOUSE:
                    Instance.OnProcess(11);
                    break;
                case TutorialInfo.eIndex.HERO_HOUSE_COMPLETE:
                    m_cHardCoding.AdditionalHeroHouse();
                    break;
                
                case TutorialInfo.eIndex.DEFENCE_MODE:
                    // Completing DEFENCE_MODE raises both defense flags together.
                    m_bNeedDefenseA = m_bNeedDefenseB = true;
                    break;

                case TutorialInfo.eIndex.RECEIVE_YELLOW_STARS:
                    m_cHardCoding.AdditionalReceiveYellowStarts();
                    break;

                case TutorialInfo.eIndex.EQUIP_JEWEL_A:
                    Instance.OnProcess(15);
                    break;
                case TutorialInfo.eIndex.EQUIP_JEWEL_B:
                    m_cHardCoding.AdditionalEquipJewel();
                    break;

                case TutorialInfo.eIndex.REWARD_ENCHANT_ITEM:
                    Instance.OnProcess(17);
                    break;
                case TutorialInfo.eIndex.ENCHANT_ITEM:
                    // ENCHANT_ITEM, APPLY_ATTRIBUTE_ENCHANT and USE_ATTR_SKILL_AND_EQUIP have no
                    // follow-up. Any index without a case also ends here after logging.
                    break;
                case TutorialInfo.eIndex.UPGRADE_ITEM:
                    m_cHardCoding.AdditionalUpgradeItem();
                    break;
                case TutorialInfo.eIndex.DAILY_MISSION:
                    m_cHardCoding.AdditionalDailyMission();
                    break;

                case TutorialInfo.eIndex.RAID:
                    m_bNeedRaidBuff = true;
                    break;

                case TutorialInfo.eIndex.REWARD_ARENA:
                    Instance.OnProcess(22);
                    break;

                case TutorialInfo.eIndex.ARENA:
                    m_bNeedArenaBuff = true;
                    break;

                case TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE:
                    Instance.OnProcess(25);
                    break;
                case TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT:
                    break;
                case TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE:
                    m_cHardCoding.AdditionalApplyAttributeUpgrade();
                    break;

                case TutorialInfo.eIndex.GUILD:
                    Instance.OnProcess(28);
                    break;

                case TutorialInfo.eIndex.HELPER:
                    m_bNeedHelper = true;
                    break;

                case TutorialInfo.eIndex.REWARD_SKILL_LEVEL:
                    Instance.OnProcess(30);
                    break;
                case TutorialInfo.eIndex.SKILL_LEVEL:
                    m_cHardCoding.AdditionalSkillLevel();
                    break;

                case TutorialInfo.eIndex.REWARD_POLISHING:
                    Instance.OnProcess(32);
                    break;
                case TutorialInfo.eIndex.POLISHING:
                    m_cHardCoding.AdditionalPolishing();
                    break;

                case TutorialInfo.eIndex.USE_ATTR_SKILL_AND_EQUIP:
                    break;

                case TutorialInfo.eIndex.AUTO_EQUIP_II:
                    m_cHardCoding.AdditionalAutoEquipII();
                    break;

                case TutorialInfo.eIndex.REWARD_TRAINING:
                    Instance.OnProcess(46);
                    break;
                case TutorialInfo.eIndex.TRAINING:
                    m_cHardCoding.AdditionalTraining();
                    break;

                case TutorialInfo.eIndex.USE_ATTR_SKILL:
                    {
                        // The direct cast expects the in-game main to be an InGameMain. A null
                        // reference skips the auto-skill completion call.
                        InGameMain main = (InGameMain)InGameLoader.m_cInGameMain;
                        if (main != null)
                        {
                            main.AutoSkillTutorialDone();
                        }
                    }
                    break;
            }
        }
        #endregion
        #region 한번만 튜토리얼 스킵
        else
        {
            // The flag is cleared before chaining, and the chained ForceDoneTutorial sets it again
            // for the next link. For example, forcing REWARD_HERO_HOUSE leads to HERO_HOUSE, then
            // HERO_HOUSE_COMPLETE, which has no case, so the chain ends with the flag false. A
            // link whose index is no longer pending also ends the chain.
            SendLog.SL_TutorialEnd((int)m_eCurrentKey, 'T');
            m_bForceDone = false;

            switch (m_eCurrentKey)
            {
                case TutorialInfo.eIndex.REWARD_AUTO_EQUIP:
                    ForceDoneTutorial(TutorialInfo.eIndex.AUTO_EQUIP);
                    break;
                case TutorialInfo.eIndex.DEPLOY_ARCHER_A:
                    ForceDoneTutorial(TutorialInfo.eIndex.DEPLOY_ARCHER_B);
                    break;
                case TutorialInfo.eIndex.REWARD_HERO_HOUSE:
                    ForceDoneTutorial(TutorialInfo.eIndex.HERO_HOUSE);
                    break;
                case TutorialInfo.eIndex.HERO_HOUSE:
                    ForceDoneTutorial(TutorialInfo.eIndex.HERO_HOUSE_COMPLETE);
                    break;
                
                case TutorialInfo.eIndex.EQUIP_JEWEL_A:
                    ForceDoneTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_B);
                    break;

                case TutorialInfo.eIndex.REWARD_ENCHANT_ITEM:
                    ForceDoneTutorial(TutorialInfo.eIndex.ENCHANT_ITEM);
                    break;
                case TutorialInfo.eIndex.ENCHANT_ITEM:
                    ForceDoneTutorial(TutorialInfo.eIndex.UPGRADE_ITEM);
                    break;
                case TutorialInfo.eIndex.REWARD_RAID:
                    ForceDoneTutorial(TutorialInfo.eIndex.RAID);
                    break;

                case TutorialInfo.eIndex.REWARD_ARENA:
                    ForceDoneTutorial(TutorialInfo.eIndex.ARENA);
                    break;

                case TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE:
                    ForceDoneTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT);
                    break;

                case TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT:
                    ForceDoneTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE);
                    break;

                case TutorialInfo.eIndex.REWARD_SKILL_LEVEL:
                    ForceDoneTutorial(TutorialInfo.eIndex.SKILL_LEVEL);
                    break;

                case TutorialInfo.eIndex.REWARD_POLISHING:
                    ForceDoneTutorial(TutorialInfo.eIndex.POLISHING);
                    break;
                case TutorialInfo.eIndex.REWARD_TRAINING:
                    ForceDoneTutorial(TutorialInfo.eIndex.TRAINING);
                    break;

                case TutorialInfo.eIndex.HELPER:
                    // A forced HELPER completion clears the helper flag instead of raising it.
                    m_bNeedHelper = false;
                    break;
            }
        }
        #endregion
    }

    #region 한번만 튜토리얼
    /// <summary>
    /// Marks every entry of the group done, makes the index current, and calls DoneTutorial, which
    /// starts the request coroutine. m_bForceDone is set after that call and still before the
    /// request goes out, because SendNetworkData yields one frame first. An index that is not
    /// pending changes nothing.
    /// </summary>
    public void ForceDoneTutorial(TutorialInfo.eIndex _eIndex)
    {
        if (!m_dicData.ContainsKey(_eIndex))
        {
            return;
        }

        m_eCurrentKey = _eIndex;
        ON_TUTORIAL = true;

        TutorialInfoGroup data = m_dicData[_eIndex];
        List<TutorialInfo> lInfo = data.GetList();
        for (int i = 0; i < lInfo.Count; ++i)
        {
            lInfo[i].m_bDone = true;
        }

        DoneTutorial();
        m_bForceDone = true;
    }
    #endregion

    #region 커스텀 튜토리얼
    /// <summary>
    /// Shows a caller-supplied entry list without any validity check and without waiting for a
    /// pending request. It leaves m_eCurrentKey untouched and passes true plus _func to
    /// InitTutorial. A null or empty list logs an error and returns before any state changes.
    /// </summary>
    public void CustomTriggerTutorial( List<TutorialInfo> _lInfo, BaseDelegate.delegateFunc _func = null )
    {
        if (_lInfo == null || _lInfo.Count <= 0)
        {
            Debug.LogError("CustomTriggerTutorial() failed - _lInfo == null || _lInfo.Count <= 0" );
            return;
        }
        ON_TUTORIAL = true;
        m_cTutorial.m_cOutGameTutorial.gameObject.SetActive(true);
        m_cTutorial.InitTutorial(_lInfo, true, _func);
        SingletonTemplate<ChatManager>.Instance.SetChatViewEnable(false);

        if (UI_Manager.Instance.cTopBar != null)
        {
            UI_Manager.Instance.cTopBar.m_cUIBottomMenu.MenuOnOff(false);
        }

        #region Auto Attack Start
        if (Instance.IsNormalBattleMode())
        {
            InGameMain main = (InGameMain)InGameLoader.m_cInGameMain;
            if (main != null)
            {
                if (main.m_cResultUI != null)
                {
                    if (main.m_cResultUI.m_cWin != null)
                    {
                        UIInGame_Win resultWin = main.m_cResultUI.m_cWin;
                        if (resultWin.m_cVictory != null)
                        {
                            if (resultWin.m_cVictory.m_sprVictoryText.enabled == true)
                            {
                                TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn.SetActive(false);
                                main.m_cResultUI.m_dgDelaySkipBtnForTutorial = DelayShowSkipBtn;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    #region delegate
    /// <summary>
    /// Delegate given to the result UI. It shows the skip button only while a tutorial is running,
    /// skipping is allowed, and the current index is not STORE. In every other case the button is
    /// left as it is.
    /// </summary>
    public void DelayShowSkipBtn(params object[] _arglist)
    {
        if (!Instance.ON_TUTORIAL)
        {
            return;
        }

        if (Instance.IS_ACTIVE_SKIP_BTN)
        {
            if (Instance.GetCurrentKey() != TutorialInfo.eIndex.STORE)
            {
                Instance.m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// Forwards to the root and does nothing if no root is assigned.
    /// </summary>
    public void EnableEventBlock( bool _bEnable)
    {
        if (m_cTutorial != null)
        {
            m_cTutorial.EnableEventBlock(_bEnable);
        }
    }
    #endregion

    /// <summary>
    /// True only when the index is pending and its first entry exists with an apply type other than
    /// 2. After a completion is confirmed and the group removed, this returns false, which is what
    /// AFTER_GUILD and NOT_EXIST_ATTR_EXP rely on.
    /// </summary>
    public bool ExistTutorial(TutorialInfo.eIndex _eKey)
    {
        if (m_dicData.ContainsKey(_eKey))
        {
            var infoGroup = m_dicData[_eKey];
            var info = infoGroup.Peek(0);
            if (info == null || info.m_nApplyType == 2)
            {
                return false;
            }
        
            return true;
        }

        return false;
    }

    /// <summary>
    /// Called after the server confirms a completion or skip. The success message is logged even
    /// when the key is absent, and an absent key is a no-op.
    /// </summary>
    public void RemoveItem( TutorialInfo.eIndex _eIndex )
    {
        Debug.Log("RemoveItem() success = " + _eIndex.ToString() );

        if (m_dicData.ContainsKey(_eIndex))
        {
            bool _Removed = m_dicData.Remove(_eIndex);
        }
    }

    /// <summary>
    /// Does nothing while the current index is NONE. A pending group that is not yet done clears
    /// the running flag and returns without contacting the server. A finished group, or an index
    /// with no pending group, starts the request coroutine.
    /// </summary>
    public void DoneTutorial()
    {
        if (m_eCurrentKey == TutorialInfo.eIndex.NONE)
        {
            return;
        }

        TutorialInfoGroup group = null;
        if (m_dicData.ContainsKey(m_eCurrentKey))
        {
            group = m_dicData[m_eCurrentKey];
        }
        
        if (group != null)
        {
            if (!group.IsDone())
            {
                Debug.Log("not yet end - key : " + m_eCurrentKey.ToString() + " - " + "wait until end all tutorial");
                ON_TUTORIAL = false;
                return;
            }
            else
            {
                Debug.Log("done tutorial - key " + m_eCurrentKey.ToString());
            }
        }

        StartCoroutine( SendNetworkData() );
    }
    /// <summary>
    /// Waits one frame, sets the network flag, then sends the current index. STORE uses the reward
    /// request and every other index uses the step request. Both route success to
    /// SendTutorialRewardSuccess and failure to SendTutorialRewardFail, and the delegates are
    /// registered before each send.
    /// </summary>
    IEnumerator SendNetworkData()
    {
        yield return null;

        m_bOnNetwork = true;

        if (m_eCurrentKey == TutorialInfo.eIndex.STORE)
        {
            //튜토리얼 창구가 하나라, eIndex를 택배처럼 보내서 핸들링하도록 한다
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("RQ_ChecktutorialReward", SendTutorialRewardSuccess);
            SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("RQ_ChecktutorialReward", SendTutorialRewardFail);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("RQ_ChecktutorialReward", (int)m_eCurrentKey);
        }
        else
        {
            //튜토리얼 창구가 하나라, eIndex를 택배처럼 보내서 핸들링하도록 한다
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("RQ_ChecktutorialStep", SendTutorialRewardSuccess);
            SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("RQ_ChecktutorialStep", SendTutorialRewardFail);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("RQ_ChecktutorialStep", (int)m_eCurrentKey);
        }
    }

    /// <summary>
    /// Only the network flag is cleared. The group stays in m_dicData, and the running flag and
    /// tutorial UI are left as they were.
    /// </summary>
    void SendTutorialRewardFail(params object[] _arglist)
    {
        m_bOnNetwork = false;
        Debug.Log("SendTutorialRewardFail() failed - stop tutorial");
    }
    #endregion

    #region 스킵
    /// <summary>
    /// For an index in a linked set, sends the highest pending index of that set. The skip success
    /// handler removes it and calls this again, so the set is cleared one request at a time. For
    /// example, from HERO_HOUSE with all three hero house groups pending, it sends
    /// HERO_HOUSE_COMPLETE, then HERO_HOUSE, then REWARD_HERO_HOUSE, and finally finds none and
    /// releases the loading indicator.
    /// </summary>
    public void SkipTutorial()
    {
        // Indices outside every linked set skip only themselves, and only while still pending.
        m_eSkipKey = m_eCurrentKey;

        TutorialInfoGroup validGroup = null;
        switch (m_eCurrentKey)
        {
            case TutorialInfo.eIndex.REWARD_AUTO_EQUIP:
            case TutorialInfo.eIndex.AUTO_EQUIP:

                // Presetting NONE means that if no group of the set is still pending, nothing is
                // sent.
                m_eSkipKey = TutorialInfo.eIndex.NONE;
                //	장비 설정 순차적으로 해준다
                for (int i = (int)TutorialInfo.eIndex.AUTO_EQUIP; i >= (int)TutorialInfo.eIndex.REWARD_AUTO_EQUIP; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.DEPLOY_ARCHER_A:
            case TutorialInfo.eIndex.DEPLOY_ARCHER_B:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.DEPLOY_ARCHER_B; i >= (int)TutorialInfo.eIndex.DEPLOY_ARCHER_A; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.REWARD_HERO_HOUSE:
            case TutorialInfo.eIndex.HERO_HOUSE:
            case TutorialInfo.eIndex.HERO_HOUSE_COMPLETE:

                #region 영웅의 집
                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.HERO_HOUSE_COMPLETE; i >= (int)TutorialInfo.eIndex.REWARD_HERO_HOUSE; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                #endregion

                break;
            case TutorialInfo.eIndex.EQUIP_JEWEL_A:
            case TutorialInfo.eIndex.EQUIP_JEWEL_B:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.EQUIP_JEWEL_B; i >= (int)TutorialInfo.eIndex.EQUIP_JEWEL_A; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.REWARD_ENCHANT_ITEM:
            case TutorialInfo.eIndex.ENCHANT_ITEM:
            case TutorialInfo.eIndex.UPGRADE_ITEM:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.UPGRADE_ITEM; i >= (int)TutorialInfo.eIndex.REWARD_ENCHANT_ITEM; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            #region 레이드
            case TutorialInfo.eIndex.RAID:
            case TutorialInfo.eIndex.REWARD_RAID:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                // The raid pair is not adjacent, so the step goes from the one straight to the other.
                for (int i = (int)TutorialInfo.eIndex.RAID; i <= (int)TutorialInfo.eIndex.REWARD_RAID; i += (int)TutorialInfo.eIndex.REWARD_RAID - (int)TutorialInfo.eIndex.RAID)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;
            #endregion

            #region 아레나
            case TutorialInfo.eIndex.REWARD_ARENA:
            case TutorialInfo.eIndex.ARENA:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.ARENA; i >= (int)TutorialInfo.eIndex.REWARD_ARENA; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;
            #endregion

            case TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE:
            case TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT:
            case TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE; i >= (int)TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.REWARD_SKILL_LEVEL:
            case TutorialInfo.eIndex.SKILL_LEVEL:

                m_eSkipKey = TutorialInfo.eIndex.NONE;

                for (int i = (int)TutorialInfo.eIndex.SKILL_LEVEL; i >= (int)TutorialInfo.eIndex.REWARD_SKILL_LEVEL; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;
            case TutorialInfo.eIndex.REWARD_POLISHING:
            case TutorialInfo.eIndex.POLISHING:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.POLISHING; i >= (int)TutorialInfo.eIndex.REWARD_POLISHING; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.REWARD_TRAINING:
            case TutorialInfo.eIndex.TRAINING:

                m_eSkipKey = TutorialInfo.eIndex.NONE;
                for (int i = (int)TutorialInfo.eIndex.TRAINING; i >= (int)TutorialInfo.eIndex.REWARD_TRAINING; --i)
                {
                    if (m_dicData.ContainsKey((TutorialInfo.eIndex)i))
                    {
                        validGroup = m_dicData[(TutorialInfo.eIndex)i];
                    }

                    if (validGroup != null)
                    {
                        break;
                    }
                }
                break;

            case TutorialInfo.eIndex.HELPER:

                // HELPER clears the helper flag, and the skip key stays HELPER, so it is sent if
                // that group is still pending.
                Instance.m_bNeedHelper = false;
                break;
        }

        if (validGroup != null)
        {
            // The key sent is the found group's own m_eIndex, not the index the scan counter
            // stopped at.
            m_eSkipKey = validGroup.m_eIndex;
        }

        // Nothing to send: the retained loading indicator is released and the tutorial is hidden.
        // The network flag is not touched.
        if (m_eSkipKey == TutorialInfo.eIndex.NONE ||
            !m_dicData.ContainsKey(m_eSkipKey))
        {
            SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cCenterRound.m_bIsRetain		= false;
            SingletonTemplate<LoadingInstance>.Instance.EndLoading();
            m_cTutorial.DisableAll();

            return;
        }

        // Blocks input and keeps the loading indicator retained until one of the skip handlers, or
        // a later SkipTutorial pass with nothing left, releases it.
        m_cTutorial.EnableEventBlock(true);

        SingletonTemplate<LoadingInstance>.Instance.StartLoading();
        SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cCenterRound.m_bIsRetain		= true;

        m_bOnNetwork = true;

        // The current index follows the skip key, so the 'T' log in the success handler and any
        // later DoneTutorial call use it.
        m_eCurrentKey = m_eSkipKey;
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("RQ_ChecktutorialStep", (int)m_eSkipKey);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("RQ_ChecktutorialStep", SendTutorialSkipSuccess);
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("RQ_ChecktutorialStep", SendTutorialSkipFail);
    }

    /// <summary>
    /// Removes the skipped group and logs the end with m_eCurrentKey, which SkipTutorial set equal
    /// to the skip key. Linked sets call SkipTutorial again, which keeps the loading indicator
    /// retained until a pass finds no pending group.
    /// </summary>
    void SendTutorialSkipSuccess( params object[] _arglist )
    {
        Debug.Log("SendTutorialSkipSuccess() success key = " + m_eSkipKey.ToString() );
        RemoveItem(m_eSkipKey);

        SendLog.SL_TutorialEnd((int)m_eCurrentKey, 'T');

        m_bOnNetwork = false;

        switch (m_eSkipKey)
        {
            case TutorialInfo.eIndex.REWARD_AUTO_EQUIP:
            case TutorialInfo.eIndex.AUTO_EQUIP:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.DEPLOY_ARCHER_A:
            case TutorialInfo.eIndex.DEPLOY_ARCHER_B:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_HERO_HOUSE:
            case TutorialInfo.eIndex.HERO_HOUSE:
            case TutorialInfo.eIndex.HERO_HOUSE_COMPLETE:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.EQUIP_JEWEL_A:
            case TutorialInfo.eIndex.EQUIP_JEWEL_B:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_ENCHANT_ITEM:
            case TutorialInfo.eIndex.ENCHANT_ITEM:
            case TutorialInfo.eIndex.UPGRADE_ITEM:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_ARENA:
            case TutorialInfo.eIndex.ARENA:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.RAID:
            case TutorialInfo.eIndex.REWARD_RAID:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE:
            case TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT:
            case TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_SKILL_LEVEL:
            case TutorialInfo.eIndex.SKILL_LEVEL:

                SkipTutorial();
                break;
            case TutorialInfo.eIndex.REWARD_POLISHING:
            case TutorialInfo.eIndex.POLISHING:

                SkipTutorial();
                break;

            case TutorialInfo.eIndex.REWARD_TRAINING:
            case TutorialInfo.eIndex.TRAINING:

                SkipTutorial();
                break;

            // A single index finishes here. The lobby gets OnSkip, or in a normal battle the
            // in-game main is told the auto-skill tutorial is done. Then loading is released, the
            // tutorial is hidden, and a STORE skip resets the open shop.
            default:
                if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_MAIN_LOBBY)
                {
                    UIMainLobby m_script = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
                    if (m_script != null)
                    {
                        m_script.OnSkip();
                    }
                }
                else if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_NONE)
                {
                    if (Instance.IsNormalBattleMode())
                    {
                        InGameMain main = (InGameMain)InGameLoader.m_cInGameMain;
                        if (main != null)
                        {
                            main.AutoSkillTutorialDone();
                        }
                    }
                }

                SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cCenterRound.m_bIsRetain		= false;
                SingletonTemplate<LoadingInstance>.Instance.EndLoading();
                m_cTutorial.DisableAll();

                #region 상점 구매클릭 처리

                if (m_eSkipKey == TutorialInfo.eIndex.STORE)
                {
                    if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_SHOP)
                    {
                        UINormalShop script = UI_Manager.Instance.GetUI_Script<UINormalShop>(eUI_InstanceType.EUI_SHOP);
                        if (script != null)
                        {
                            script.ResetDataFromTutorial();
                        }
                    }
                }
                #endregion
                break;
        }
    }

    /// <summary>
    /// Releases the network flag, the loading indicator and the tutorial display. The skipped group
    /// stays in m_dicData, so it is still pending.
    /// </summary>
    void SendTutorialSkipFail( params object[] _arglist )
    {
        Debug.LogError("SendTutorialSkipFail() failed key = " + m_eSkipKey.ToString() );
        m_bOnNetwork = false;

        SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cCenterRound.m_bIsRetain		= false;
        SingletonTemplate<LoadingInstance>.Instance.EndLoading();
        m_cTutorial.DisableAll();
    }

    /// <summary>
    /// Returns true when the skip was handed to the root's OnSkipTutorial. Returns false when
    /// skipping is not allowed or no root is assigned.
    /// </summary>
    public bool SkipManually()
    {
        if (IS_ACTIVE_SKIP_BTN)
        {
            if (m_cTutorial != null)
            {
                m_cTutorial.OnSkipTutorial();
                return true;
            }
        }

        return false;
    }
    #endregion

    #region custom functions
    /// <summary>
    /// True only when no UI instance type is active (EUI_NONE) and the game mode is NORMAL. The
    /// arena and raid checks below share the same EUI_NONE test.
    /// </summary>
    public bool IsNormalBattleMode()
    {
        return (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_NONE &&
        GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL);
    }

    /// <summary>
    /// Also requires the PVP game mode and the RANKING arena mode.
    /// </summary>
    public bool IsArenaRankingMode()
    {
        return (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_NONE &&
            GlobalVariables.g_eGameMode == eGAMEMODE.PVP &&
            GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING);
    }

    public bool IsRaidMode()
    {
        return (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_NONE &&
        GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID);
    }
    #endregion

    #region utils
    /// <summary>
    /// Moves the parent to x = 30 in the scene named "InGame" and to the origin in any other scene.
    /// With no parent, nothing moves.
    /// </summary>
    public void ApplyPosition()
    {
        Transform parent = this.transform.parent;
        if (SingletonTemplate<SceneManager>.Instance.CUR_SCENE == "InGame")
        {
            if (parent != null)
            {
                parent.position = new Vector3(30, 0, 0);
            }
        }
        else
        {
            if (parent != null)
            {
                parent.position = Vector3.zero;
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears TutorialDataManager values, the running and prev-achieve flags, and all three keys.
    /// The skip button and its gate are reset only when the button object exists, and the enchant
    /// flag is reset last. m_dicData and the guide list are kept until LoadData rebuilds them.
    /// </summary>
    public void ClearValues()
    {
        if (ManagerBase<TutorialDataManager>.getInstance() != null)
        {
            ManagerBase<TutorialDataManager>.getInstance().clearValues();
        }

        m_bTutorialRunning = false;
        m_bDonePrevAchieve = false;

        m_eLastTutorial = m_eCurrentKey = m_eSkipKey = TutorialInfo.eIndex.NONE;

        if (m_cTutorial != null)
        {
            if (m_cTutorial.m_cOutGameTutorial != null)
            {
                if (m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn != null)
                {
                    m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn.SetActive(false);
                    IS_ACTIVE_SKIP_BTN = false;
                }
            }
        }

        ON_ENCHANT_AND_UPGRADE = false;
    }

    public TutorialInfo GetTutorialListValue(string _strTagetValue)
    {
        // Returns the first entry from the root's list whose m_strTargetValue equals the argument,
        // using an ordinal, case-sensitive comparison. Returns null when no entry matches.
        return m_cTutorial.getTutorialInfoList().Find((_info) => { return _info.m_strTargetValue.Equals(_strTagetValue); });
    }

    #region Guide List - Common
    /// <summary>
    /// Refreshes the done flags, then sorts guide groups by their first entry's condition value in
    /// ascending order. For example, thresholds 10, 5 and 20 become 5, 10, 20.
    /// </summary>
    public void SetGuideList()
    {
        TutorialInfo cInfoA = null;
        TutorialInfo cInfoB = null;

        SetGuideListDone();

        // The comparison writes the outer locals on each call. List.Sort is not stable, so groups
        // with equal thresholds may change order.
        m_lGuideList.Sort((A, B) =>
         {
             cInfoA = A.At(0);
             cInfoB = B.At(0);

             if (cInfoA.m_sConditionA.m_nValue > cInfoB.m_sConditionA.m_nValue)
             {
                 return 1;
             }
             else if (cInfoA.m_sConditionA.m_nValue < cInfoB.m_sConditionA.m_nValue)
             {
                 return -1;
             }
             return 0;
         });
    }

    //현재 레벨 기준으로 열린 가이드만 가져온다
    public List<TutorialInfoGroup> GetGuideList()
    {
        // Keeps every guide group with at least one entry whose threshold is at or below the team
        // level, in sorted order, whether or not it is done. For example, at level 12 a group with
        // thresholds 15 and 10 is included, while one with 15 and 20 is not.
        List<TutorialInfoGroup> GuideList = new List<TutorialInfoGroup>();
        List<TutorialInfo> cTutorInfoGroup = new List<TutorialInfo>();

        for (int i = 0; i < m_lGuideList.Count; ++i)
        {
            cTutorInfoGroup = m_lGuideList[i].GetList();
            for (int j = 0; j < cTutorInfoGroup.Count; ++j)
            {
                if (UserInfo.getInstance().m_cAccountInfo.level >= cTutorInfoGroup[j].m_sConditionA.m_nValue)
                {
                    GuideList.Add(m_lGuideList[i]);
                    break;
                }
            }
        }

        return GuideList;
    }

    public bool bOpenNewGuide()
    {
        // Uses the same level test as GetGuideList but skips groups reported done, and returns
        // true at the first unlocked entry found.
        List<TutorialInfo> cTutorInfoGroup = new List<TutorialInfo>();

        for (int i = 0; i < m_lGuideList.Count; ++i)
        {
            if (m_lGuideList[i].IsDone())
            {
                continue;
            }

            cTutorInfoGroup = m_lGuideList[i].GetList();
            for (int j = 0; j < cTutorInfoGroup.Count; ++j)
            {
                if (UserInfo.getInstance().m_cAccountInfo.level >= cTutorInfoGroup[j].m_sConditionA.m_nValue)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sets each guide entry's done flag to level &gt;= threshold, so a flag can also go back to
    /// false. For example, at level 12, entries at 10 and 15 become true and false. Nothing changes
    /// when account info is not loaded yet.
    /// </summary>
    public void SetGuideListDone()
    {
        if (UserInfo.getInstance().m_cAccountInfo == null)
        {
            return;
        }

        List<TutorialInfo> cTutorInfoGroup = new List<TutorialInfo>();

        for (int i = 0; i < m_lGuideList.Count; ++i)
        {
            cTutorInfoGroup = m_lGuideList[i].GetList();
            for (int j = 0; j < cTutorInfoGroup.Count; ++j)
            {
                cTutorInfoGroup[j].m_bDone = (UserInfo.getInstance().m_cAccountInfo.level >= cTutorInfoGroup[j].m_sConditionA.m_nValue);
            }
        }
    }
    #endregion

    /// <summary>
    /// Resets shared state before clearing Instance, so nothing reads a half-cleared manager
    /// through the static.
    /// </summary>
    private void OnDestroy()
    {
        ClearValues();

        Instance = null;
    }
}
