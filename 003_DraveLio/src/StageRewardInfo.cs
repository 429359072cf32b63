/*
 * Holds a stage's reward preview: scenario title and key, recommended item score, boss UID, and
 * five monster and five item UID slots. The setters store a UID in a slot, and the getters resolve
 * that slot through MonsterManager or ItemManager. Indexes out of range are ignored by the setters
 * and make the getters return null.
 */
using UnityEngine;

public class StageRewardInfo
{

    public static int NUMBER_OF_INFO_MONSTER = 5;
    public static int NUMBER_OF_INFO_ITEM = 5;


    public int m_nUID;
    public string m_strScenarioTitle;
    public string m_strScenarioKey;
    public int m_nRecommandItemScore;
    public int m_nBossUID;
    /// <summary>
    /// Both arrays use a literal size of 5, so NUMBER_OF_INFO_MONSTER and NUMBER_OF_INFO_ITEM must
    /// stay at or below 5, or the constructor loops and index checks would run past the end.
    /// </summary>
    public int[] m_arrMonsterUID = new int[5];
    public int[] m_arrItemUID = new int[5];


    public StageRewardInfo()
    {
        m_nUID = 0;
        m_strScenarioTitle = string.Empty;
        m_strScenarioKey = string.Empty;
        m_nRecommandItemScore = 0;
        for( int i = 0; i < NUMBER_OF_INFO_MONSTER; ++i )
        {
            m_arrMonsterUID[i] = 0;
        }

        for( int i = 0; i < NUMBER_OF_INFO_ITEM; ++i )
        {
            m_arrItemUID[i] = 0;
        }
    }

    public void setStageRewardMonster( int _nIdx, int _nUID )
    {
        if( _nIdx < 0 || _nIdx >= NUMBER_OF_INFO_MONSTER )
        {
            return;
        }

        m_arrMonsterUID[_nIdx] = _nUID;
    }

    public void setStageRewardItem( int _nIdx, int _nUID )
    {
        if( _nIdx < 0 || _nIdx >= NUMBER_OF_INFO_ITEM )
        {
            return;
        }

        m_arrItemUID[_nIdx] = _nUID;
    }

    public MonsterInfo getStageMonsterInfo( int _nIdx )
    {
        if( _nIdx < 0 || _nIdx >= NUMBER_OF_INFO_MONSTER )
        {
            return null;
        }

        // A slot that was never set still holds 0, so UID 0 is what gets looked up.
        return MonsterManager.getInstance().getItem<MonsterInfo>( m_arrMonsterUID[_nIdx] );
    }

    public ItemBase getStageItemInfo( int _nIdx )
    {
        if( _nIdx < 0 || _nIdx >= NUMBER_OF_INFO_ITEM )
        {
            return null;
        }

        return ItemManager.getInstance().getItem<ItemBase>( m_arrItemUID[_nIdx] );
    }
}
