/*
 * Value record of one achievement update: an achievement type, key type, sub-type id and count; as
 * a struct, it is copied on assignment.
 */
using UnityEngine;

public struct AchieveUpdate
{
    public eACHIEVEMENT_TYPE m_eAchievementType;
    public eAchieveKeyType m_eAchieveKeyType;
    public int m_nSubTypeID;
    public int m_nCount;

    /// <summary>
    /// The count defaults to 1 when the caller omits it.
    /// </summary>
    public AchieveUpdate(eACHIEVEMENT_TYPE _eType, eAchieveKeyType _eKeyType, int _nSubTypeID, int _nCount = 1)
    {
        m_eAchievementType = _eType;
        m_eAchieveKeyType = _eKeyType;
        m_nSubTypeID = _nSubTypeID;
        m_nCount = _nCount;
    }
}
