/*
 * Holds one stage's settings and picks a stage UID at random from up to NUMBER_OF_STAGE weighted
 * slots. setStageData, setStageUID and setStageProperty write slot i, creating the slot array on
 * first use and ignoring indexes outside 0 to NUMBER_OF_STAGE - 1. getStage draws a value up to
 * ADJUST_RANDOM_NUMBER and walks the slots, adding each weight times 1000, until the running total
 * reaches the draw. PREV_STAGE and NEXT_STAGE link stages into a chain, and CASH_JOIN_COST scales
 * a per-chapter price from Settings.
 */
using UnityEngine;

public class StageInfo
{
    /// <summary>
    /// Upper bound of the draw in getStage; with each weight multiplied by 1000, slot weights
    /// adding up to 1000 cover the whole range.
    /// </summary>
    static int ADJUST_RANDOM_NUMBER = 1000000;
    public static int MAX_CHAPTER_STAGE_COUNT;
    public static int NUMBER_OF_STAGE = 5;


    public int m_nUID;

    public bool m_bIsSoulBonusStage;

    public bool m_bLastStage;
    public COMMONTYPE.eDifficultyOfStage m_eLvOfDifficulty;

    public int m_nLimitStage;
    public COMMONTYPE.eTICKETTYPE m_eTicketType;
    public int m_nTicketCount;

    public int m_nAccExp;
    public int m_nCharExp;

    public int m_nChapter; //챕터
    public int m_nStageIdx; //챕터 내 스테이지 인덱스
    public int m_nStageCount; //챕터 내 스테이지 카운트
    PropertyInfo<int>[] m_sStageList; //몬스터 랜덤등장 필드

    public int m_nBossUID;
    public int m_nDailyJoinLimitCount;

    StageInfo m_cPrevStage;
    StageInfo m_cNextStage;

    public string m_strBossIcon;
    public int m_nSortUID;

    public int m_nLimitTimeRank1;
    public int m_nLimitTimeRank2;

    public COMMONTYPE.eREWARDTYPE m_eFirstRewardType;
    public int m_nFirstRewardValue;
    public int m_nFirstRewardCount;


    public StageInfo()
    {
        m_nUID = 0;
        m_eLvOfDifficulty = COMMONTYPE.eDifficultyOfStage.UNKNOWN;
        m_nLimitStage = 0;
        m_nTicketCount = 0;
        m_eTicketType = COMMONTYPE.eTICKETTYPE.UNKNOWN;
        m_sStageList = null;
        m_nBossUID = 0;
        m_nAccExp = 0;
        m_nCharExp = 0;
        m_nDailyJoinLimitCount = 0;
        m_cPrevStage = null;
        m_cNextStage = null;
        // Starts as true, so CASH_JOIN_COST uses the MADON rate until the stage is marked
        // otherwise.
        m_bLastStage = true;
    }

    public int CASH_JOIN_COST
    {
        get {
            if(m_bLastStage)
            {
                // The cost grows with the chapter: chapter 3 costs 3 times
                // Settings.MADON_CASH_JOIN_COST when m_bLastStage is set and 3 times
                // SOUL_CASH_JOIN_COST otherwise.
                return m_nChapter * Settings.MADON_CASH_JOIN_COST;
            }
            return m_nChapter * Settings.SOUL_CASH_JOIN_COST;
        }
    }

    public StageInfo PREV_STAGE
    {
        get
        {
            return m_cPrevStage;
        }
        set
        {
            // A stage in chapter 0 is stored as no previous stage, so PREV_STAGE then reads null.
            if(value.m_nChapter == 0 )
              m_cPrevStage = null;
            else
              m_cPrevStage = value;
        }
    }

    public StageInfo NEXT_STAGE
    { 
        
        get
        {
            return m_cNextStage;
        }
        set
        {
            m_cNextStage = value;
        }
    }

    public void setStageData( int _nIndex, int _nStageUID, int _nProperty )
    {
        if( ( _nIndex < 0 ) || ( _nIndex >= NUMBER_OF_STAGE ) )
        {
            return;
        }

        if( m_sStageList == null )
        {
            m_sStageList = new PropertyInfo<int>[NUMBER_OF_STAGE];
        }

        m_sStageList[_nIndex].m_Data = _nStageUID;
        m_sStageList[_nIndex].m_nProperty = _nProperty;
    }

    public void setStageUID( int _nIndex, int _nStageUID )
    {
        if( ( _nIndex < 0 ) || ( _nIndex >= NUMBER_OF_STAGE ) )
        {
            return;
        }

        if( m_sStageList == null )
        {
            m_sStageList = new PropertyInfo<int>[NUMBER_OF_STAGE];
        }

        m_sStageList[_nIndex].m_Data = _nStageUID;
    }

    public void setStageProperty( int _nIndex, int _nProperty )
    {
        if( ( _nIndex < 0 ) || ( _nIndex >= NUMBER_OF_STAGE ) )
        {
            return;
        }

        if( m_sStageList == null )
        {
            m_sStageList = new PropertyInfo<int>[NUMBER_OF_STAGE];
        }

        m_sStageList[_nIndex].m_nProperty = _nProperty;
    }

    public int getStage( System.Random _cRand )
    {
        if( m_sStageList == null )
        {
            return -1;
        }

        int nTotal = 0;
        int nRandomValue = RandomGenerator.GetIntValue( _cRand, 0, ADJUST_RANDOM_NUMBER );

        // With weights 300 and 700, the running totals are 300,000 and 1,000,000, so a draw of
        // 450,000 returns the second slot's UID. When the weights add up to less than the draw,
        // the loop ends and -1 is returned.
        foreach( var cStage in m_sStageList )
        {
            nTotal += ( cStage.m_nProperty * 1000 );
            if( nTotal >= nRandomValue )
            {
                return cStage.m_Data;
            }
        }

        return -1;
    }


    /// <summary>
    /// Only NORMAL and HARD have localized text; every other difficulty gives an empty string.
    /// </summary>
    public string getStageLvOfDifficultyText()
    {
        switch( m_eLvOfDifficulty )
        {
            case COMMONTYPE.eDifficultyOfStage.NORMAL: // 보통
                return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("str_ingame_diff_normal");
                

            case COMMONTYPE.eDifficultyOfStage.HARD: // 어려움
                return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("str_ingame_diff_hard");
           
        }

        return string.Empty;
    }

}
