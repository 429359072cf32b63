using UnityEngine;
using System;

/// <summary>
/// Serializable so that Unity stores these public fields.
/// </summary>
[System.Serializable]
public class CharacterSkillInfo
{
    /// <summary>
    /// 캐릭터의 스킬 고유번호
    /// </summary>
	public int m_nSkillUID;

    /// <summary>
    /// 캐릭터의 스킬 레벨
    /// </summary>
	public int m_nLevel;

    /// <summary>
    /// 캐릭터의 스킬 포인트
    /// </summary>
	public int m_nPoint;

    /// <summary>
    /// 캐릭터가 장착했는지
    /// </summary>
	public int m_nEquip;

    /// <summary>
    /// 캐릭터의 스킬의 울티밋 레벨
    /// </summary>
    public int m_nUltimate;
}

[System.Serializable]
public class JewelInfo
{
    /// <summary>
    /// 장비의 슬롯 번호
    /// </summary>
    public int m_nIndex;

    /// <summary>
    /// 젬의 고유번호
    /// </summary>
    public int m_nUID;

    /// <summary>
    /// Both fields default to -1 rather than 0, so an unfilled record can be told apart from slot 0
    /// or UID 0.
    /// </summary>
    public JewelInfo()
    {
        m_nIndex = m_nUID = -1;
    }

    public JewelInfo(int _nIndex, int _nUID)
    {
        m_nIndex = _nIndex;
        m_nUID = _nUID;
    }
}
