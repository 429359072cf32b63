/*
 * Plain data holders for hero house objects and timed hero house entries. HeroHouseData also works
 * out how many seconds remain until an entry finishes. It does this from its start timestamp, its
 * duration in minutes and the server time.
 */
using UnityEngine;
using System;

public class HeroHouseObjectData
{
	public int m_nUID;
	public int m_nOpenLv;
    public string m_strResKey;
    public string m_strObjectName;
    public string m_strObjectDesc;
    public string m_strObjectUsing;
    public string m_strTrainingResult;

    public HeroHouseObjectData()
    {
        m_nUID                  = 0;
        m_nOpenLv               = 0;
        m_strResKey             = string.Empty;
        m_strObjectName         = string.Empty;
        m_strObjectDesc         = string.Empty;
        m_strObjectUsing        = string.Empty;
        m_strTrainingResult     = string.Empty;
    }
}
public class HeroHouseData
{
    public int                  m_nUID;
    public int                  m_nOpenLv;
    /// <summary>
    /// Duration in minutes, since GetRemainsTime multiplies it by 60.
    /// </summary>
    public int                  m_nTime;
    public int                  m_nHeroMaxLv;
    public int                  m_nHeroMinLv;
    public int                  m_nCost;
    public int                  m_nCostCash;
    public int                  m_nRewardIndex;
    public int                  m_nRewardMax;
    public int                  m_nRewardMin;

    /// <summary>
    /// Not set in the constructor, so it stays 0; bIsComplete treats 0 or less as not started.
    /// </summary>
    public long                 m_lStartData;

    public int                  m_nUseCharCode;
    public COMMONTYPE.eREWARDTYPE m_eRewardType;
    public COMMONTYPE.eCOSTTYPE m_eCostType;

    public eHeroHouseObjectType m_eObjectType;
    public eHeroHouseTimeType    m_eTimeType;
    
    public HeroHouseData() 
    {
        m_nUID                  = 0;
        m_nOpenLv               = 0;
        m_nTime                 = 0;
        m_nHeroMaxLv            = 0;
        m_nHeroMinLv            = 0;
        m_nCost                 = 0;
        m_nCostCash             = 0;
        m_nRewardIndex          = 0;
        m_nRewardMax            = 0;
        m_nRewardMin            = 0;

        m_eRewardType           = COMMONTYPE.eREWARDTYPE.UNKNOWN;
        m_eCostType             = COMMONTYPE.eCOSTTYPE.UNKNOWN;

        m_eObjectType           = eHeroHouseObjectType.NONE;
        m_eTimeType             = eHeroHouseTimeType.NONE;
    }

    public bool bIsComplete()
    {
        // An entry that was never started never counts as complete, even with m_nTime at 0.
        if( m_lStartData <= 0 )
        {
            return false;
        }

        float fRemainsSecTime   = GetRemainsTime();
        return fRemainsSecTime <= 0;
    }

    public float GetRemainsTime()
    {
        TimeSpan                cDiff               = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime - Common.Util.GetDateTime( m_lStartData );
        // Elapsed time below zero, as when the server time is before the start, is raised to 0,
        // and the result is never negative. Example: m_nTime 30 with 600 s elapsed gives 1800 -
        // 600 = 1200 s.
        float                   fRemainsSecTime     = m_nTime * 60 - Mathf.Max( 0, (float)cDiff.TotalSeconds );
        return  Mathf.Max( 0, fRemainsSecTime );
    }

    /// <summary>
    /// Implicit numbering gives SHORT = 1, MIDDLE = 2 and LONG = 3, with NONE as 0.
    /// </summary>
    public enum eHeroHouseTimeType
    {
        NONE                = 0,

        SHORT,
        MIDDLE,
        LONG
    }
}
