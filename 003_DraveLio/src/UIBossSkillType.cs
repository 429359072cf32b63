/*
 * Shows a boss's skills as a grid of slots, built from the boss's AI pattern data. SetSlot goes
 * from the boss's pattern info to its pattern data records and reads up to ten conditions from
 * each. It keeps one level per skill UID, loads the matching skill records, and fills slots cloned
 * from a template. Slot objects are pooled in a list and reused on later calls, and slots that are
 * not needed stay hidden. The info area height is then set from the number of slots that accepted
 * data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBossSkillType : UIDetailCategoryBase
{
    public UIBossSkillSlot m_cOriBossSkillSlot = null;
    public UIGrid m_cGrid_BossSkill = null;

    /// <summary>
    /// Pool of slot instances cloned from m_cOriBossSkillSlot. It only grows, so the slot at index
    /// N is reused by every later call.
    /// </summary>
    private List<UIBossSkillSlot> m_cBossSkillSlotList = new List<UIBossSkillSlot>();
    /// <summary>
    /// sTageinfo > monstergroup > bossinfo > aipattern > 최종 스킬정보(1에서29), 스킬레벨로
    /// 취합해 표시한다.
    /// </summary>
    /// <param name="_cBossInfo"></param>
    public void SetSlot(MonsterInfo _cBossInfo)
    {
        // The parameterless SetSlot runs first, so it still runs when one of the lookups below
        // returns early.
        SetSlot();

        AIPatternDataInfo cElem = new AIPatternDataInfo();

        // Every pooled slot is hidden up front, so an early return below leaves an empty grid
        // instead of the previous boss's skills.
        for (int ii= 0; ii < m_cBossSkillSlotList.Count; ii++)
        {
            m_cBossSkillSlotList[ii].gameObject.SetActive(false);
        }

        AIPatternInfo p_cAIPatternInfo = ManagerBase<AIPatternManager>.getInstance().getItem<AIPatternInfo>(0, _cBossInfo.m_nAIPatternInfoUID);

        if (p_cAIPatternInfo == null)
        {
            return;
        }

        List<int> p_cAIPatternIntArrList = new List<int>();

        // Fills the list with the pattern UIDs through the ref parameter.
        p_cAIPatternInfo.getPatternUID_List(ref p_cAIPatternIntArrList);

        if (p_cAIPatternIntArrList == null || p_cAIPatternIntArrList.Count <= 0)
        {
            return;
        }

        Dictionary<int, AIPatternData> p_cAIPatternDic = ManagerBase<AIPatternManager>.getInstance().getItems<int, AIPatternData>(p_cAIPatternIntArrList, 1);

        // The list is emptied here and used again later to hold skill UIDs.
        p_cAIPatternIntArrList.Clear();

        if (p_cAIPatternDic == null || p_cAIPatternDic.Count <= 0)
        {
            return;
        }

        // Maps skill UID to skill level. When the same UID appears more than once, the first level
        // seen is kept.
        Dictionary<int, int> p_cTmpDic = new Dictionary<int, int>();
        //첫 스킬 UID - 스킬 레벨을 얻는다.
        foreach (KeyValuePair<int, AIPatternData> p_cElem in p_cAIPatternDic)
        {
            if(p_cElem.Value == null)
            {
                continue;
            }

            // Each pattern record is probed at condition indices 0 to 9. A fresh AIPatternDataInfo
            // is made for every probe, so fields from an earlier condition cannot carry over.
            for(int ii = 0; ii < 10; ii++)
            {
                cElem = new AIPatternDataInfo();

                p_cElem.Value.getPatternCondition(ii, ref cElem);

                // Conditions whose type is UNKNOWN or at or past MAX are skipped, as are
                // conditions with no positive skill UID.
                if (cElem.m_eType == AIPatternDataInfo.eTYPE.UNKNOWN ||
                    cElem.m_eType >= AIPatternDataInfo.eTYPE.MAX)
                {
                    continue;
                }

                if (cElem.m_nSkillUID <= 0)
                {
                    continue;
                }

                // Example: if one pattern lists skill 501 at level 3 and a later one lists 501 at
                // level 5, whichever is enumerated first wins, so 3 stays.
                if (!p_cTmpDic.ContainsKey(cElem.m_nSkillUID))
                {
                    p_cTmpDic.Add(cElem.m_nSkillUID, cElem.m_nSKillLv);
                }
            }
        }

        p_cAIPatternDic = null;

        // Collects the distinct skill UIDs so that all skill records can be fetched in one batch
        // lookup.
        foreach (KeyValuePair<int, int> p_cElem in p_cTmpDic)
        {
            if (!p_cAIPatternIntArrList.Contains(p_cElem.Key))
            {
                p_cAIPatternIntArrList.Add(p_cElem.Key);
            }
        }

        Dictionary<int, SkillInfo> p_cSkillInfoInfoDic = ManagerBase<SkillManager>.getInstance().getItems(p_cAIPatternIntArrList);
        p_cAIPatternIntArrList = null;

        if (p_cSkillInfoInfoDic == null || p_cSkillInfoInfoDic.Count <= 0)
        {
            return;
        }

        // p_nListingCount counts the slots that accepted data, and it is also the index of the
        // next pool slot to fill.
        int p_nListingCount = 0;
        UIBossSkillSlot p_cElement = null;
        foreach (KeyValuePair<int, int> p_cElem in p_cTmpDic)
        {
            // A skill with no record is skipped without using up a slot.
            if (!p_cSkillInfoInfoDic.ContainsKey(p_cElem.Key))
            {
                continue;
            }

            // When the pool is used up, a new slot is cloned from the template under the grid and
            // named by its index, for example BossSkillSlot#3.
            if (m_cBossSkillSlotList.Count <= p_nListingCount)
            {
                GameObject p_cGameObject = NGUITools.AddChild(m_cGrid_BossSkill.gameObject, m_cOriBossSkillSlot.gameObject);
                p_cGameObject.SetActive(true);
                p_cGameObject.name = string.Format("BossSkillSlot#{0}", p_nListingCount);
                p_cElement = p_cGameObject.GetComponent<UIBossSkillSlot>();
                m_cBossSkillSlotList.Add(p_cElement);
            }
            else
            {
                p_cElement = m_cBossSkillSlotList[p_nListingCount];
                p_cElement.gameObject.SetActive(true);
            }

            // The level is narrowed to short for the slot. On success the index moves on to the
            // next pool slot.
            if (p_cElement.SetSlot(p_cSkillInfoInfoDic[p_cElem.Key], (short)p_cElem.Value))
            {
                p_nListingCount++;
            }
            else
            {
                // On failure the slot is hidden and the index stays the same, so the next skill
                // overwrites this slot.
                p_cElement.gameObject.SetActive(false);
            }
        }

        p_cSkillInfoInfoDic.Clear();
        p_cTmpDic.Clear();

        p_cSkillInfoInfoDic = null;
        p_cTmpDic = null;
        p_cElement = null;
        // Repositioned after all slots are set, so the grid lays out the final set of slots.
        m_cGrid_BossSkill.Reposition();
        // The int cast truncates cellHeight before the multiply. For example, a cellHeight of 60.7
        // with 3 skills gives 60 * 3 + 40 = 220.
        SetInfoArea((int)m_cGrid_BossSkill.cellHeight * p_nListingCount + 40);//40은 상하 sprite 배경이 미세하게 검은색 투명이있음. 간격보정이다.
    }

    /// <summary>
    /// Releases the held references, including the base's info area and drag collider, before the
    /// base teardown.
    /// </summary>
    public override void OnDestroy()
    {
        Common.Util.Del(ref m_cOriBossSkillSlot);
        Common.Util.Del(ref m_cGrid_BossSkill);
        Common.Util.Del(ref m_cBossSkillSlotList);
        Common.Util.Del(ref m_sprInfoArea);
        Common.Util.Del(ref m_colDragArea);

        base.OnDestroy();
    }
}
