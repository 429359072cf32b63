using UnityEngine;
using System.Collections.Generic;

public class WorldBossInfo : MonsterInfo{

	public int					m_nIndex;					//일수
	public int 					m_nLevelOfDifficulty;
	public int					m_nLimitPlayTime;			//제한시간
	public int					m_nMaxPeople;				//입장 제한 인원

	private List<int> 			m_lRewardPatternGroupUIDs;	//보상그룹들의 UID
	public int					m_nLoadingImg;				//로딩 이미지 번호, 현재 미사용
	public string				m_strBG;					//세계수 배경 이미지 리소스키
	public string				m_strBGM;					//세계수 배경음 리소스키
	public int					m_nWorldIndex;				//일수 인덱스

	/// <summary>
	/// Slots of the boss's resource paths (setResPath/getResPath). FACE holds the monster model
	/// path, which is loaded from slot 0; slot 5 is the battle background and slot 8 the extra
	/// background; the icon atlas and sprite use the ObjectStats icon slots 9 and 10.
	/// </summary>
	public enum eTEXTUREPATH_TYPE
	{
		FACE = 0,
		MAIN_IMG = 1,
		BOSS_IMG = 2,
		BOSS_NAME_IMG = 3,
		ENCOUNT = 6,
		INFORMEL = 7,
		ICON_ATLAS = 9,
		ICON_SPRITE = 10,
		MONSTER_ATLAS = 11,
		MONSTER_SPRITE = 12,
	}

	/// <summary>
	/// Slots of the boss's sound paths (setSoundPath): the encounter sound and the pre-mission
	/// encounter sound.
	/// </summary>
	public enum eSOUNDPATH_TYPE
	{
		ENCOUNT = 0,
		INFORMEL = 1,
	}
	
	public WorldBossInfo(){
		m_lRewardPatternGroupUIDs = new List<int>();
	}

	/// <summary>
	/// Duplicates are logged and ignored, so each reward group UID appears once.
	/// </summary>
	public void AddRewardGroupUID(int _nUID){
		if( m_lRewardPatternGroupUIDs.Contains(_nUID) ){
			//이미 존재하는 그룹입니다.
			Debug.LogError("\tAddRewardGroupUID/ UID = " + _nUID.ToString() + " is already registered");
			return;
		}
		m_lRewardPatternGroupUIDs.Add(_nUID);
	}

	/// <summary>
	/// Returns the live list, so changes made by callers affect this boss.
	/// </summary>
	public List<int> GetRewardGroupUIDs(){
		return m_lRewardPatternGroupUIDs;
	}

	void OnDestroy(){
		m_lRewardPatternGroupUIDs = null;
	}
}
