/*
 * Holds one weekly raid's table data: display strings and keys, stage and recommended hero level,
 * and a list of recommended hero guides. The UID packs its own meaning: GetWeekDay reads its ones
 * digit, GetDifficulty the hundreds and above, and GetDifficultyText turns that difficulty into a
 * localized string. Guide entries enter only through AddGuideInfoList, which keeps the list free
 * of empty slots and repeated heroes.
 */
using UnityEngine;
using System.Collections.Generic;

///-----------------------------------------------
///Name : WeekRaidInfo.cs
///Desc : 주차별 레이드 정보.
///-----------------------------------------------
public class WeekRaidInfo
{
	public int             m_nUID;
	public string          m_strRaidName;
    public string          m_strDifficultyDescKey;
    public string          m_strAtlasPath;
    public string          m_strSpriteName;
    public string          m_strBossPatternDescKey;
    public int             m_nStageUID;
    public int             m_nRecommendHeroLv;

	public List< sWeekRaidGuideInfo > m_nGuideInfoList	= new List< sWeekRaidGuideInfo >();

	public WeekRaidInfo()
	{
		// -1 marks an unset UID; with it GetWeekDay yields (eDayOfWeek)(-1), because the C#
		// remainder keeps the sign, and GetDifficulty yields 0.
		m_nUID                  = -1;
		m_strRaidName           = string.Empty;
        m_strDifficultyDescKey  = string.Empty;
        m_strAtlasPath          = string.Empty;
        m_strSpriteName         = string.Empty;
        m_strBossPatternDescKey = string.Empty;
        m_nStageUID             = -1;
        m_nRecommendHeroLv      = -1;

		if( m_nGuideInfoList == null )
			m_nGuideInfoList = new List< sWeekRaidGuideInfo >();
		m_nGuideInfoList.Clear();
	}

	/// <summary>
	/// 추천 영웅 리스트 정보 설정
	/// </summary>
	/// <param name="_sWeekRaidGuideInfo">_s week raid guide info.</param>
	public void AddGuideInfoList( sWeekRaidGuideInfo _sWeekRaidGuideInfo )
	{
		// A hero UID of zero or below marks an empty guide slot and is dropped; a hero already in
		// the list is dropped too, so the first entry for a hero wins.
		if( _sWeekRaidGuideInfo.m_nHero_UID <= 0 )
			return;

		if( m_nGuideInfoList == null ) 
		{
			m_nGuideInfoList = new List< sWeekRaidGuideInfo >( );
		}

		foreach( sWeekRaidGuideInfo sInfo in m_nGuideInfoList )
		{
			if( sInfo.m_nHero_UID == _sWeekRaidGuideInfo.m_nHero_UID )
				return;
		}

		m_nGuideInfoList.Add( _sWeekRaidGuideInfo );
	}

	/// <summary>
	/// 요일 정보 얻기
	/// </summary>
	/// <returns>The day of week.</returns>
	public COMMONTYPE.eDayOfWeek GetWeekDay()
	{
		// For UID 203 this casts 3 to eDayOfWeek; the tens digit is read by neither this method
		// nor GetDifficulty.
		return (COMMONTYPE.eDayOfWeek)( m_nUID % 10 );
	}

	/// <summary>
	/// 레이드 난이도 얻기
	/// </summary>
	/// <returns>The difficulty.</returns>
	public COMMONTYPE.eDifficultyOfRaid GetDifficulty()
	{
		// Integer division drops the lower two digits, so UID 203 gives difficulty 2.
		return (COMMONTYPE.eDifficultyOfRaid)( m_nUID / 100 );
	}

	public string GetDifficultyText()
	{
        COMMONTYPE.eDifficultyOfRaid eDifficulty = GetDifficulty();
		switch( eDifficulty )
		{
		case COMMONTYPE.eDifficultyOfRaid.EASY:		return MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( "WEEKRAID_DIFFICULTY_EASY" );
		case COMMONTYPE.eDifficultyOfRaid.NORMAL:	return MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( "WEEKRAID_DIFFICULTY_NORMAL" );
		case COMMONTYPE.eDifficultyOfRaid.HARD:		return MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( "WEEKRAID_DIFFICULTY_HARD" );
		case COMMONTYPE.eDifficultyOfRaid.VERY_HARD:return MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( "WEEKRAID_DIFFICULTY_VERY_HARD" );
		default:break;
		}

		// Reached for any difficulty outside the four handled cases.
		return string.Empty;
	}
}
