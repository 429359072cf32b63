/*
 * Holds one chapter's settings (world map, difficulty, level range, element, background sound) and
 * an ordered list of stage UIDs, each wrapped in a TorraLorInt and read back through get(). The
 * list stays null until setStageUID accepts its first entry, so every reader treats a null list as
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using TORRALOR;


public class ChapterInfo
{
    public enum eWorldMapType
    {
		RAGNAHEIM			= 1, //기본 지도	
		ETERNUM				= 2, //영계 지도		
	}
	
	public int m_nUID;
    public eWorldMapType m_eWorldMapType;
    public COMMONTYPE.eDifficultyOfStage m_eLevelOfDifficulty;

	public int m_nLimitAccountLevel;


    public string m_strName;
    public eELEMENTTYPE m_eELEMENTTYPE;
    public int m_nLevelMin;
    public int m_nLevelMax;
    public string m_strBGSoundPath;
    List<TorraLorInt> m_nStageList;

    public ChapterInfo()
    {
        m_nUID = -1;
        m_strName = "";
        m_eELEMENTTYPE = eELEMENTTYPE.UNKNOWN;
        m_nLevelMin = 0;
        m_nLevelMax = 0;

        m_nStageList = null;
        m_strBGSoundPath = "";
        m_eWorldMapType = eWorldMapType.RAGNAHEIM;
        m_eLevelOfDifficulty = COMMONTYPE.eDifficultyOfStage.NORMAL;
    }

    /// <summary>
    /// Does no bounds check, so an out-of-range index throws; getStageUIDFromArray checks the range
    /// first and returns -1 instead.
    /// </summary>
    public int GetStageListUID(int nIndex){
		
		int result = 0;
		
		if( m_nStageList != null )
		{
			if( m_nStageList[nIndex] != null )
			{
				result = m_nStageList[nIndex].get();
				
			}
		}
		
		return result;
		
	}

	public int GetStageListCount(){
		
		if( m_nStageList == null )
		{
			return 0;
		}
		
		return m_nStageList.Count;
		
	}
    
    //!< Stage uid를 추가
    public void setStageUID(int _nUID)
    {
        // A chapter still at its constructor UID of -1 ignores adds, as do stage UIDs of zero or
        // less.
        if (m_nUID < 0 || _nUID <= 0)
        {
            return;
        }
		
		if( m_nStageList == null )
		{
			m_nStageList = new List<TorraLorInt>();
		}


        TorraLorInt stageUID = new TorraLorInt();
        stageUID.set(_nUID);

        m_nStageList.Add(stageUID);
    }

    //!< stage uid를 Get
    public int getStageUIDFromArray(int _nIdx)
    {
        if (m_nStageList == null)
        {
            return -1;
        }

        if (_nIdx < 0 || _nIdx >= m_nStageList.Count)
        {
            return -1;
        }

		return GetStageListUID( _nIdx );
    }
    
    //!< stage uid를 Get
    public int getStageUIDfromStageUID( int _nStageUID )
    {
        if (m_nStageList == null)
        {
            return -1;
        }
        
        // Returns the matching UID itself, or 0 when absent, so the result only shows membership:
        // looking up 7 gives 7 if listed, else 0.
        TorraLorInt nmSvStageUID = m_nStageList.Find(_nIdx => _nIdx.get() == _nStageUID );
		
		int nResultStageUID = 0;
		
		if( nmSvStageUID != null )
		{
			nResultStageUID = nmSvStageUID.get();
		}
		
		return nResultStageUID;
    }
}
