/*
 * Runs a weekday raid detail screen with a column of difficulty buttons, a tabbed detail table and
 * join buttons. Init builds the difficulty buttons once by cloning the first, then looks up one
 * WeekRaidInfo per difficulty at UIDs spaced 100 apart. It selects either the saved difficulty in
 * GlobalVariables.RAID_LEVEL_IDX or the first one available. Refresh_Detail_Info chains the
 * lookups from week raid to stage to boss monster and hands each category slot its records. The
 * handlers that take a sender object update m_nWeekRaidUID and store the chosen difficulty. OnJoin
 * prunes the open-UI list, writes the selection into globals and opens team management.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDetailDayInfo : MonoBehaviour
{
    #region Control Var
    public UIScrollView m_cScrollView_Difficulty = null;
    public UIGrid m_cGrid_Difficulty = null;
    /// <summary>
    /// The first entry must already be present. It is the clone template and becomes the EASY
    /// button. Index ii holds the button for UID base + 100 * ii.
    /// </summary>
    public List<UIDifficultyBtnSlot> m_DifficultyBtnSlotList = null;
    public UIImageTabButtonInstance m_cDefaultTabBtn = null;
    /// <summary>
    /// Needs at least two entries, because Refresh_Detail_Info writes category types to indices 0
    /// and 1.
    /// </summary>
    public UIDetailCategorySlot[] m_cDetailCategorySlotList;
    public UIScrollView m_cScrollView_Detail = null;
    public UITable m_cTable_Detail = null;
    #endregion

    #region DataVar
    [HideInInspector]
    public int m_nTargetWeekDay = -1;

    [HideInInspector]
    public int m_nWeekRaidUID = -1;

    [HideInInspector]
    public StageInfo m_cStageInfo;

    [HideInInspector]
    public DateTime m_dtEndToday;
    #endregion

    /// <summary>
    /// The tab shown in the detail table. It is updated only after a refresh completes.
    /// </summary>
    private int m_nCurrentTabIdx = -1;

    public GameObject m_gObjBtnJoinEnable = null;
    public GameObject m_gObjBtnJoinDisable = null;

    /// <summary>
    /// Keeps the buttons from being cloned again if Init runs a second time.
    /// </summary>
    private bool m_bMakeDifficultyBtns = false;

    public void Init()
    {
        // Example: weekday 3 gives a base UID of 103.
        m_nWeekRaidUID = 100 + m_nTargetWeekDay;
        // Starts on tab 2, the default-reward and reward categories.
        m_nCurrentTabIdx = 2;

        Init_DifficultyBtns();
        Init_Detail_Info();
    }

    private void Init_DifficultyBtns()
    {
        if (!m_bMakeDifficultyBtns)
        {
            //모두 복사본을 만든다.
            GameObject clone = null;
            UIDifficultyBtnSlot cloneScript = null;
            // With ii from 1 to 4, the template becomes EASY and three clones take the difficulty
            // values 2, 3 and 4 by cast, giving four buttons in order.
            for (int ii = 1; ii < 5; ii++)
            {
                if (ii == 1)
                {
                    m_DifficultyBtnSlotList[0].m_eDifficulty = COMMONTYPE.eDifficultyOfRaid.EASY;
                }
                else
                {
                    clone = NGUITools.AddChild(m_cGrid_Difficulty.gameObject, m_DifficultyBtnSlotList[0].gameObject);
                    clone.name = string.Format("DifficultySlot#{0}", ii);
                    // Scale and position are reset so that the grid alone places each clone.
                    clone.transform.localScale = Vector3.one;
                    clone.transform.localPosition = Vector3.zero;

                    cloneScript = clone.GetComponent<UIDifficultyBtnSlot>();
                    cloneScript.m_eDifficulty = (COMMONTYPE.eDifficultyOfRaid)ii;

                    m_DifficultyBtnSlotList.Add(cloneScript);
                }
            }
            m_bMakeDifficultyBtns = true;
        }
        // The layout is redone on every Init, even when no buttons were cloned.
        m_cGrid_Difficulty.Reposition();
        m_cScrollView_Difficulty.ResetPosition();


        //요일에 따른 WeekRaidInfo를 구한다.
        // 난이도가 낮은순으로 얻는다.
        // 가장 빠른 난이도의 데이터를 기본으로 Detail에 뿌린다.
        List<int> p_IntArrList = new List<int>();
        // UIDs base, base + 100, base + 200 and base + 300. For weekday 3 these are 103, 203, 303
        // and 403.
        for (int ii = 0; ii < 4; ii++)
        {
            p_IntArrList.Add(m_nWeekRaidUID + ii * 100);
        }

        Dictionary<int, WeekRaidInfo> pInfos = ManagerBase<WeekRaidManager>.getInstance().getItems<int, WeekRaidInfo>(p_IntArrList, 0);
        bool p_bSetFirstBtn = true;
        int p_nTargetWeekRaidUID = -1;
        for (int ii = 0; ii < m_DifficultyBtnSlotList.Count; ii++)
        {
            WeekRaidInfo p_cWeekRaidInfo = null;
            //없으면 해당 버튼을 비활성화하고 grid를 reposition한다.
            if (!pInfos.ContainsKey(m_nWeekRaidUID + (100 * ii)))
            {
                m_DifficultyBtnSlotList[ii].gameObject.SetActive(false);
                m_cGrid_Difficulty.Reposition();
                m_cScrollView_Difficulty.ResetPosition();
            }
            else
            {
                m_DifficultyBtnSlotList[ii].gameObject.SetActive(true);
                p_cWeekRaidInfo = pInfos[m_nWeekRaidUID + (100 * ii)];
                m_DifficultyBtnSlotList[ii].SetBtnSlotInfo(p_cWeekRaidInfo);

                UIOneButtonInstance p_cOBI = m_DifficultyBtnSlotList[ii].GetComponent<UIOneButtonInstance>();
                if (p_cOBI != null)
                {
                    // -1 means no difficulty was saved, so the first button shown is selected.
                    if (GlobalVariables.RAID_LEVEL_IDX == -1)
                    {
                        //첫번째 난이도를 적용
                        if (p_bSetFirstBtn)
                        {
                            p_nTargetWeekRaidUID = p_cWeekRaidInfo.m_nUID;
                            // The join buttons show the enabled or the disabled state from the
                            // selected button's lock flag.
                            m_gObjBtnJoinEnable.SetActive(!m_DifficultyBtnSlotList[ii].m_bIsLockable);
                            m_gObjBtnJoinDisable.SetActive(m_DifficultyBtnSlotList[ii].m_bIsLockable);
                        }
                        // The selected button gets EventActive false and every other shown button
                        // gets true, the same rule OnSelectDifficulty uses.
                        p_cOBI.EventActive = !p_bSetFirstBtn;
                    }
                    else
                    {
                        // Matched by position: button ii counts as selected when the saved value
                        // equals ii + 1.
                        bool p_bIsSelectBtn = (ii + 1) == GlobalVariables.RAID_LEVEL_IDX;
                        p_cOBI.EventActive = !p_bIsSelectBtn;
                        if (p_bIsSelectBtn)
                        {
                            m_gObjBtnJoinEnable.SetActive(!m_DifficultyBtnSlotList[ii].m_bIsLockable);
                            m_gObjBtnJoinDisable.SetActive(m_DifficultyBtnSlotList[ii].m_bIsLockable);
                            p_nTargetWeekRaidUID = m_DifficultyBtnSlotList[ii].m_cWeekRaidInfo.m_nUID;

                            //최초로 로드시 첫 난이도를 선택하는게 아니라면
                            // 스크롤을 옴기고, 옴겨진 피봇에 따른 위치값을 구한다.
                            if (((int)m_DifficultyBtnSlotList[ii].m_eDifficulty - 3) > 0)
                            {
                                float p_fMoveY = (((int)m_DifficultyBtnSlotList[ii].m_eDifficulty - 3) * (m_cGrid_Difficulty.cellHeight * 2.4f));
                                m_cScrollView_Difficulty.MoveRelative(new Vector3(0.0f, p_fMoveY - 20.0f, 0.0f));
                            }
                        }
                    }
                }
                // Cleared after the first shown button, whether or not that button has a
                // UIOneButtonInstance.
                p_bSetFirstBtn = false;
            }
        }

        // Must stay after the loop, because the loop's lookups depend on the base UID. With no
        // saved choice, the first shown difficulty's UID is used.
        if (p_nTargetWeekRaidUID != -1)
        {
            // If no button was selected, for example because the saved difficulty has no record,
            // the UID stays at the base value 100 + weekday.
            m_nWeekRaidUID = p_nTargetWeekRaidUID;
        }
        pInfos = null;
    }

    private void Init_Detail_Info()
    {
        // Activates the default tab button to match the starting tab index 2.
        m_cDefaultTabBtn.Active = true;
        Refresh_Detail_Info(m_nCurrentTabIdx);
    }

    public void Refresh_Detail_Info(int _nTabIdx, bool _bInit = false)
    {
        // Tab 1 shows boss attribute and boss skill categories, and tab 2 shows default reward and
        // reward. Any other index leaves the category types as they were.
        switch (_nTabIdx)
        {
            case 1:
                {
                    m_cDetailCategorySlotList[0].m_eCategoryType = UIDetailCategorySlot.eDetailCategoryType.EDCT_BossAttribute;
                    m_cDetailCategorySlotList[1].m_eCategoryType = UIDetailCategorySlot.eDetailCategoryType.EDCT_BossSkill;
                }
                break;
            case 2:
                {
                    m_cDetailCategorySlotList[0].m_eCategoryType = UIDetailCategorySlot.eDetailCategoryType.EDCT_DefaultReward;
                    m_cDetailCategorySlotList[1].m_eCategoryType = UIDetailCategorySlot.eDetailCategoryType.EDCT_Reward;
                }
                break;
        }

        List<int> p_cStageUIDList = new List<int>();
        // Gathers the distinct week-raid UIDs read through each slot's own m_cDetailDayInfo.
        for (int ii = 0; ii < m_cDetailCategorySlotList.Length; ii++)
        {
            if (!p_cStageUIDList.Contains(m_cDetailCategorySlotList[ii].m_cDetailDayInfo.m_nWeekRaidUID))
            {
                p_cStageUIDList.Add(m_cDetailCategorySlotList[ii].m_cDetailDayInfo.m_nWeekRaidUID);
            }
        }

        Dictionary<int, WeekRaidInfo> pInfos = ManagerBase<WeekRaidManager>.getInstance().getItems<int, WeekRaidInfo>(p_cStageUIDList, 0);
        // The same list is emptied and reused for stage UIDs and then for boss UIDs.
        p_cStageUIDList.Clear();

        // A null result ends the refresh early. The table is not repositioned and the tab index is
        // not updated.
        if (pInfos == null)
        {
            return;
        }

        foreach (KeyValuePair<int, WeekRaidInfo> p_cElem in pInfos)
        {
            if (!p_cStageUIDList.Contains(p_cElem.Value.m_nStageUID))
            {
                p_cStageUIDList.Add(p_cElem.Value.m_nStageUID);
            }
        }

        Dictionary<int, StageInfo> pStageInfos = ManagerBase<StageManager>.getInstance().getItems<int, StageInfo>(p_cStageUIDList, 1);
        p_cStageUIDList.Clear();

        if (pStageInfos == null)
        {
            return;
        }

        foreach (KeyValuePair<int, StageInfo> p_cElem in pStageInfos)
        {
            if (!p_cStageUIDList.Contains(p_cElem.Value.m_nBossUID))
            {
                p_cStageUIDList.Add(p_cElem.Value.m_nBossUID);
            }
        }

        Dictionary<int, MonsterInfo> pMonsterInfo = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(p_cStageUIDList, 0);
        p_cStageUIDList = null;

        if (pMonsterInfo == null)
        {
            return;
        }

        WeekRaidInfo m_cTargetWeekRaidUID = null;
        for (int ii = 0; ii < m_cDetailCategorySlotList.Length; ii++)
        {
            // Each lookup indexes directly, so every UID gathered above must have a record. Only a
            // null dictionary is handled earlier.
            m_cTargetWeekRaidUID = pInfos[m_cDetailCategorySlotList[ii].m_cDetailDayInfo.m_nWeekRaidUID];
            m_cDetailCategorySlotList[ii].Refresh(m_cTargetWeekRaidUID, pStageInfos[m_cTargetWeekRaidUID.m_nStageUID], pMonsterInfo[pStageInfos[m_cTargetWeekRaidUID.m_nStageUID].m_nBossUID]);
        }

        m_cTargetWeekRaidUID = null;
        pInfos = null;
        pStageInfos = null;
        pMonsterInfo = null;

        m_cTable_Detail.Reposition();
        m_cScrollView_Detail.ResetPosition();
        // Stored last, so the tab index changes only after a full refresh.
        m_nCurrentTabIdx = _nTabIdx;
    }


    private void OnSelectDifficulty(GameObject _gObjsender)
    {
        UIDifficultyBtnSlot p_cSlot = _gObjsender.GetComponent<UIDifficultyBtnSlot>();
        if (p_cSlot == null)
        {
            Debug.LogError("UIDifficultyBtnSlot의 스크립트가 얻어지지 않았습니다.");
            return;
        }

        // The join buttons are switched before the checks below, so they match the lock state even
        // if a later check returns.
        m_gObjBtnJoinEnable.SetActive(!p_cSlot.m_bIsLockable);
        m_gObjBtnJoinDisable.SetActive(p_cSlot.m_bIsLockable);

        UIOneButtonInstance[] p_children = _gObjsender.transform.parent.GetComponentsInChildren<UIOneButtonInstance>();
        if(p_children == null)
        {
            return;
        }

        for(int ii = 0; ii < p_children.Length; ii++)
        {
            // The clicked button gets EventActive false and its siblings under the same parent get
            // true.
            p_children[ii].EventActive = p_children[ii].gameObject == _gObjsender ? false : true;
        }

        UIDifficultyBtnSlot p_cElem = _gObjsender.GetComponent<UIDifficultyBtnSlot>();
        if (p_cElem == null)
        {
            return;
        }

        if(p_cElem.m_cWeekRaidInfo == null)
        {
            return;
        }

        // Set before the refresh, so the detail table shows the newly chosen difficulty.
        m_nWeekRaidUID = p_cElem.m_cWeekRaidInfo.m_nUID;

        Refresh_Detail_Info(m_nCurrentTabIdx);

        if(UserInfo.getInstance() != null &&
            UserInfo.getInstance().m_cAccountInfo != null &&
            p_cElem.m_eDifficulty != COMMONTYPE.eDifficultyOfRaid.UNKNOWN)
        {
            // Saves the difficulty's int value under the key "<userSeq>_RaidLevelIdx".
            // Init_DifficultyBtns later matches this value against button position + 1.
            GlobalVariables.RAID_LEVEL_IDX = (int)p_cElem.m_eDifficulty;
            PlayerPrefs.SetInt(string.Format("{0}_RaidLevelIdx", UserInfo.getInstance().m_cAccountInfo.userSeq), GlobalVariables.RAID_LEVEL_IDX);
        }
    }

    private void OnTabEvent(GameObject _gObjsender)
    {
        UIImageTabButtonInstance cBtnInstance = _gObjsender.GetComponent<UIImageTabButtonInstance>();
        if (cBtnInstance == null)
        {
            return;
        }

        // The tab index comes from the clicked tab button's m_nBtnIdx.
        Refresh_Detail_Info(cBtnInstance.m_nBtnIdx);
    }

    private void OnJoin(GameObject _gObjsender)
    {
        Debug.Log("ENTER UID : " + m_nWeekRaidUID.ToString());

        if (m_cStageInfo == null)
        {
            return;
        }

        //입장 절차
        //리스트를 쌓고 있는 UI만을 모두 제거하고, 팀관리로 바로 연결한다.
        //팀관리는 전투 취소시 바로 심리스트를 뒤져야함
        eUI_InstanceType[] p_openedUIList = new eUI_InstanceType[GlobalVariables.g_FullUIOpenList.Count];
        // CopyTo on a stack lists the top first. Pushing back from the last element to the first
        // therefore keeps the original order, minus the entries that were removed.
        GlobalVariables.g_FullUIOpenList.CopyTo(p_openedUIList, 0);
        for (int ii = 0; ii < p_openedUIList.Length; ii++)
        {
            // Adventure stage, tutorial stage and arena screens are marked EUI_NONE so they are
            // not pushed back.
            if (p_openedUIList[ii] == eUI_InstanceType.EUI_ADVENTURE_STAGE ||
                p_openedUIList[ii] == eUI_InstanceType.EUI_TUTORIAL_STAGE ||
                p_openedUIList[ii] == eUI_InstanceType.EUI_ARENA)
            {
                p_openedUIList[ii] = eUI_InstanceType.EUI_NONE;
            }
        }

        GlobalVariables.g_FullUIOpenList.Clear();
        for (int ii = p_openedUIList.Length - 1; ii >= 0; ii--)
        {
            if (p_openedUIList[ii] != eUI_InstanceType.EUI_NONE)
            {
                GlobalVariables.g_FullUIOpenList.Push(p_openedUIList[ii]);
            }
        }

        //100 day 2000 hard.
        GlobalVariables.g_nWeekRaidTargetUID = m_nWeekRaidUID;
        GlobalVariables.g_nRaidDayOfWeek = m_nTargetWeekDay;
        // Integer division drops the weekday part. Example: UID 303 / 100 gives difficulty value
        // 3.
        GlobalVariables.g_eRaidStageLevel = (COMMONTYPE.eDifficultyOfRaid)(int)(m_nWeekRaidUID / 100);
        GlobalVariables.g_eArenaMode = UIArena.eMode.NONE;

        // Team management is opened first, so its script exists when the ticket cost is passed to
        // it.
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE, false);

        UITeamManage p_cUITeamManage = null;
        p_cUITeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
        if (p_cUITeamManage != null)
        {
            p_cUITeamManage.SetBattleCostEnv(m_cStageInfo.m_nTicketCount);
        }
    }

    /// <summary>
    /// Releases the held references. The difficulty scroll view and grid are not included.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del(ref m_DifficultyBtnSlotList);
        Common.Util.Del(ref m_cDefaultTabBtn);
        Common.Util.Del(ref m_cDetailCategorySlotList);
        Common.Util.Del(ref m_cScrollView_Detail);
        Common.Util.Del(ref m_cTable_Detail);
    }
}
