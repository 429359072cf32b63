using UnityEngine;
using System.Collections.Generic;

public class SkillGroupInfo 
{
	/// <summary>Skill groups (the GroupID column) a group row files its skills under.</summary>
	public enum eSKILLGROUP : byte
	{
		NORMAL_SKILL = 1,
		EPIC_SKILL = 2,
	}

	/// <summary>Number of SkillGroupN columns.</summary>
	public const int DEF_MAX_SKILLGROUP = 5;

	public int m_nID;
    private Dictionary<byte, List<int>> m_dicSkillList;

	public SkillGroupInfo ()
    {        
        m_nID = 0;	
        m_dicSkillList = null;
	}

    ~SkillGroupInfo()
    {
        m_nID = 0;

        if (m_dicSkillList != null)
        {
            foreach (KeyValuePair<byte, List<int>> pair in m_dicSkillList)
            {
                if (pair.Value == null)
                    continue;

                pair.Value.Clear();
            }

            m_dicSkillList = null;
        }
    }

    public void setSkillGroup(byte _byType, int _nSkillUID)
    {
        // Ids of zero or below are ignored. A repeated id is added again.
        if (_nSkillUID <= 0)
            return;

        if (m_dicSkillList == null)
            m_dicSkillList = new Dictionary<byte, List<int>>();

        if (m_dicSkillList.ContainsKey(_byType) == false)
            m_dicSkillList.Add(_byType, new List<int>());

        m_dicSkillList[_byType].Add(_nSkillUID);
    }

    /// <summary>
    /// Returns a copy of the stored list, so the finalizer's clearing of this group's lists never
    /// reaches a list a caller keeps. Returns null when the type has no entries.
    /// </summary>
    public List<int> getSkillGroup(byte _byType)
    {
        if (m_dicSkillList == null)
            return null;

        if (m_dicSkillList.ContainsKey(_byType) == false)
            return null;

        return new List<int>(m_dicSkillList[_byType]);
    }

    public void Copy(SkillGroupInfo _info)
    {
        m_nID = _info.m_nID;

        if (_info.m_dicSkillList == null)
            return;

        if (m_dicSkillList == null)
            m_dicSkillList = new Dictionary<byte, List<int>>();

        foreach (KeyValuePair<byte, List<int>> pair in _info.m_dicSkillList)
        {
            if (pair.Value == null)
                continue;

            // Dictionary.Add throws on a key this group already holds, so only copy into a group
            // that shares no skill type with the source.
            m_dicSkillList.Add(pair.Key, new List<int>());

            // Ids are copied one by one, so later edits to the source's lists don't reach this
            // group.
            for (int i = 0; i < pair.Value.Count; i++)
            {
                m_dicSkillList[pair.Key].Add(pair.Value[i]);
            }
        }
    }
}
