/*
 * Loads rows of the RaidInfo table into WeekRaidInfo objects and picks the weekday sprite for
 * weekly raid screens. parsingDetailAndKey turns one DataRow into a WeekRaidInfo and returns its
 * key. getCachedItem and addCacheItem read and write a UID-keyed dictionary, and parsing feeds
 * addCacheItem through m_delAddCacheItem only when caching is on. As constructed here, m_bUseCache
 * is false, both delegates are null and the dictionary is not created, so no parsed row reaches
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;				// DataRow, DataTable, 엑셀 읽기용, Linux는 System.Data.dll추가해줘야함.

/// <summary>
/// 주차별 레이드 매니져
/// </summary>
public class WeekRaidManager : ManagerBase<WeekRaidManager>
{
    /// <summary>
    /// Read only by SetWeekRaidDfficultyImg; the suffix runs from Sunday at 0 to Saturday at 6.
    /// </summary>
    public static string WEEKRAID_MAIN_IMG_0 = "currency_small_10";  // 일요일
    public static string WEEKRAID_MAIN_IMG_1 = "currency_small_12";  // 월요일
    public static string WEEKRAID_MAIN_IMG_2 = "currency_small_14";  // 화요일
    public static string WEEKRAID_MAIN_IMG_3 = "currency_small_16";  // 수요일
    public static string WEEKRAID_MAIN_IMG_4 = "currency_small_18";  // 목요일
    public static string WEEKRAID_MAIN_IMG_5 = "currency_small_20";  // 금요일
    public static string WEEKRAID_MAIN_IMG_6 = "currency_small_22";  // 토요일

    public static int TYPE_WEEK_RAID;				// 주차별 레이드.
	public static int TYPE_MAX;

	/// <summary>
	/// UID-keyed store behind getCachedItem and addCacheItem; it stays null unless m_bUseCache is
	/// true when the constructor runs.
	/// </summary>
	private Dictionary< int, WeekRaidInfo >			m_dicWeekRaidInfo	= null;

	public static int m_nMaxChapter;

	public WeekRaidManager():base()
	{
		// Index 0 of both arrays is the one table type this manager parses, which is why every
		// type check below accepts only values below 1.
		if( null == m_arrTableName ) m_arrTableName = new string[ 1 ]{ "RaidInfo"	};		// 주차별 레이드 정보
		if( null == m_arrTableKey ) m_arrTableKey	= new string[ 1 ]{ "UID"		};		// 맵시트의 UID

		// With caching off and no delegates, parsed rows are never handed to addCacheItem and the
		// dictionary below is not created.
		m_bUseCache				= false;
		m_delGetCachedItem		= null;
		m_delAddCacheItem		= null;

		if( m_bUseCache && m_dicWeekRaidInfo == null )
		{
			m_dicWeekRaidInfo = new Dictionary< int, WeekRaidInfo >();
		}
	}
	/// <summary>
	/// 소멸자
	/// </summary>
	~WeekRaidManager()
	{
		// Runs when the garbage collector finalizes the object, so its timing is not
		// deterministic.
		clearValues();
		m_dicWeekRaidInfo = null;
	}
	/// <summary>
	/// 메모리 해제
	/// </summary>
	public override void clearValues()
	{
		// Base state is cleared first; the dictionary is emptied but kept, so a later addCacheItem
		// can reuse it.
		base.clearValues();

		if( m_dicWeekRaidInfo != null )
		{
			m_dicWeekRaidInfo.Clear();
		}
	}

	/// <summary>
	/// 리스트 안에 원하는 정보 가져온다.
	/// </summary>
	/// <returns>The cached item.</returns>
	/// <param name="_arglist">Arglist.</param>
	public object getCachedItem( params object[] _arglist )
	{
		// Argument 0 is the table type and argument 1 the raid UID; both go through ToString and
		// int.Parse, which throws on non-numeric text.
		if( _arglist == null ) return null;
		if( _arglist[ 0 ] == null ) return null;

		int nType = int.Parse( _arglist[ 0 ].ToString() );
		// Only type 0 passes this range check.
		if( nType < 0 || nType >= 1 )
			return null;

		switch( nType )
		{
		case 0:
			{
				// A null UID asks for the whole dictionary instead of one entry; an unknown UID
				// falls through to return null.
				if( _arglist[ 1 ] == null ) return m_dicWeekRaidInfo;
				int nUID = int.Parse( _arglist[ 1 ].ToString() );
				if( m_dicWeekRaidInfo.ContainsKey( nUID ) )
					return m_dicWeekRaidInfo[ nUID ];
			}
			break;
		}


		return null;
	}

	/// <summary>
	/// 캐쉬 리스트에 item 추가
	/// </summary>
	/// <param name="_arglist">Arglist.</param>
	public void addCacheItem( params object[] _arglist )
	{
		// Expects type, UID and the WeekRaidInfo, in the same order parsingDetailAndKey passes
		// them to m_delAddCacheItem.
		if( _arglist == null ) return;
		if( _arglist[ 0 ] == null || _arglist[ 1 ] == null || _arglist[ 2 ] == null ) return;

		int nType		= int.Parse( _arglist[ 0 ].ToString() );
		int nUID		= int.Parse( _arglist[ 1 ].ToString() );

		if( nType < 0 || nType >= 1 )
			return;

		switch( nType )
		{
		case 0:
			{
				WeekRaidInfo cWeekRaidInfo = _arglist[ 2 ] as WeekRaidInfo;
				// An existing UID keeps its first object, and a third argument that is not a
				// WeekRaidInfo is ignored.
				if( m_dicWeekRaidInfo.ContainsKey( nUID ) == false )
				{
					if( cWeekRaidInfo != null ) m_dicWeekRaidInfo.Add( nUID, cWeekRaidInfo );
				}
			}break;
		}
	}

	/// <summary>
	/// 상세 데이터 세팅
	/// </summary>
	/// <returns>The detail.</returns>
	/// <param name="_out">Out.</param>
	/// <param name="_cDataRow">C data row.</param>
	/// <param name="_nType">무조건 0이다.</param>
	public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		// Any type other than 0 returns null before the row is read.
		if( _nType < 0 || _nType >= 1 )
			return null;

		// 키 파싱(int형으로 변환)
		int nKey = getIntToString( _cDataRow[ m_arrTableKey[ _nType ] ].ToString() );

		// hashTable 사용
		object hashTable = (System.Object)nKey;

		// Atlas 경로값 받아오기위해 스프라이트 이름을 먼저 캐스팅 한다.
		string atlasSpriteName = string.Empty;    // Atlas Sprite Name Value

		// 세팅 시작.
		_out = new T();
		// _out is replaced by a new T, and the key parsed from the UID column, boxed in hashTable,
		// is what this method returns whatever T is.
		switch( _nType )
		{
		case 0:	// 주차별 레이드 정보.
			{
				// If T is not WeekRaidInfo the cast gives null and no column is read, yet the key
				// is still returned and passed on for caching.
				WeekRaidInfo _info	= _out as WeekRaidInfo;

				// Four fixed guide slots map to the column groups prefixed 0 to 3.
				sWeekRaidGuideInfo _raidInfo0 = new sWeekRaidGuideInfo();
				sWeekRaidGuideInfo _raidInfo1 = new sWeekRaidGuideInfo();
				sWeekRaidGuideInfo _raidInfo2 = new sWeekRaidGuideInfo();
				sWeekRaidGuideInfo _raidInfo3 = new sWeekRaidGuideInfo();

				if( _info != null )
				{
					_info.m_nUID			       = (int)hashTable;
					// The raid name column is localized through StringsManager, while Difficulty
					// and BossPatternDesc are stored as raw keys; the Difficulty column is
					// separate from GetDifficulty, which reads the UID.
					_info.m_strRaidName		       = MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( 13, _cDataRow[ "RaidName" ].ToString() );			// 이름
                    _info.m_strDifficultyDescKey   = _cDataRow[ "Difficulty" ].ToString();
                    atlasSpriteName = _cDataRow[ "Img" ].ToString();    
                    if (atlasSpriteName != null)
                    {
                        // The Img value is resolved through ResourceManager into an atlas path,
                        // prefixed with STR_ROOT_PATH, and into a sprite name.
                        _info.m_strAtlasPath       = STR_ROOT_PATH + MultiTypeBaseListManager< ResourceManager >.getInstance().getValueAtlasPath( atlasSpriteName );
                        _info.m_strSpriteName      = MultiTypeBaseListManager< ResourceManager >.getInstance().getValueSpriteName( atlasSpriteName );
                    }
					_info.m_strBossPatternDescKey  = _cDataRow[ "BossPatternDesc" ].ToString();
                    _info.m_nStageUID              = getIntToString( _cDataRow[ "StageUID" ].ToString() );
                    _info.m_nRecommendHeroLv       = getIntToString( _cDataRow[ "RecommendHeroLv" ].ToString() );

                    // Each numeric column goes through getIntToString; the SkillUpValue columns
                    // fill the skill level fields.
                    _raidInfo0.m_nHero_UID                      = getIntToString( _cDataRow[ "0Hero_UID" ].ToString() );
					_raidInfo0.m_nHero_SkillUID_1               = getIntToString( _cDataRow[ "0Hero_SkillUID1" ].ToString() );
					_raidInfo0.m_nHero_SkillLv_1                = getIntToString( _cDataRow[ "0Hero_SkillUpValue1" ].ToString() );
                    _raidInfo0.m_nHero_SkillUID_2               = getIntToString(_cDataRow["0Hero_SkillUID2"].ToString());
                    _raidInfo0.m_nHero_SkillLv_2                = getIntToString(_cDataRow["0Hero_SkillUpValue2"].ToString());
                    _raidInfo0.m_nHero_SkillUID_3               = getIntToString(_cDataRow["0Hero_SkillUID3"].ToString());
                    _raidInfo0.m_nHero_SkillLv_3                = getIntToString(_cDataRow["0Hero_SkillUpValue3"].ToString());
                    _raidInfo0.m_strHero_HeroDesc               = _cDataRow[ "0Hero_Desc" ].ToString();
					_raidInfo0.m_nHero_RecommendSetItemUID      = getIntToString( _cDataRow[ "0Hero_RecommendSetUID" ].ToString() );
					_raidInfo0.m_nHero_SetItemGrade             = getIntToString( _cDataRow[ "0Hero_RecommendSetItemGrade" ].ToString() );

					_raidInfo1.m_nHero_UID                      = getIntToString( _cDataRow[ "1Hero_UID" ].ToString() );
					_raidInfo1.m_nHero_SkillUID_1               = getIntToString( _cDataRow[ "1Hero_SkillUID1" ].ToString() );
					_raidInfo1.m_nHero_SkillLv_1                = getIntToString( _cDataRow[ "1Hero_SkillUpValue1" ].ToString() );
                    _raidInfo1.m_nHero_SkillUID_2               = getIntToString(_cDataRow["1Hero_SkillUID2"].ToString());
                    _raidInfo1.m_nHero_SkillLv_2                = getIntToString(_cDataRow["1Hero_SkillUpValue2"].ToString());
                    _raidInfo1.m_nHero_SkillUID_3               = getIntToString(_cDataRow["1Hero_SkillUID3"].ToString());
                    _raidInfo1.m_nHero_SkillLv_3                = getIntToString(_cDataRow["1Hero_SkillUpValue3"].ToString());
                    _raidInfo1.m_strHero_HeroDesc               = _cDataRow[ "1Hero_Desc" ].ToString();
					_raidInfo1.m_nHero_RecommendSetItemUID      = getIntToString( _cDataRow[ "1Hero_RecommendSetUID" ].ToString() );
					_raidInfo1.m_nHero_SetItemGrade             = getIntToString( _cDataRow[ "1Hero_RecommendSetItemGrade" ].ToString() );

					_raidInfo2.m_nHero_UID                      = getIntToString( _cDataRow[ "2Hero_UID" ].ToString() );
					_raidInfo2.m_nHero_SkillUID_1               = getIntToString( _cDataRow[ "2Hero_SkillUID1" ].ToString() );
					_raidInfo2.m_nHero_SkillLv_1                = getIntToString( _cDataRow[ "2Hero_SkillUpValue1" ].ToString() );
                    _raidInfo2.m_nHero_SkillUID_2               = getIntToString(_cDataRow["2Hero_SkillUID2"].ToString());
                    _raidInfo2.m_nHero_SkillLv_2                = getIntToString(_cDataRow["2Hero_SkillUpValue2"].ToString());
                    _raidInfo2.m_nHero_SkillUID_3               = getIntToString(_cDataRow["2Hero_SkillUID3"].ToString());
                    _raidInfo2.m_nHero_SkillLv_3                = getIntToString(_cDataRow["2Hero_SkillUpValue3"].ToString());
                    _raidInfo2.m_strHero_HeroDesc               = _cDataRow[ "2Hero_Desc" ].ToString();
					_raidInfo2.m_nHero_RecommendSetItemUID      = getIntToString( _cDataRow[ "2Hero_RecommendSetUID" ].ToString() );
					_raidInfo2.m_nHero_SetItemGrade             = getIntToString( _cDataRow[ "2Hero_RecommendSetItemGrade" ].ToString() );

					_raidInfo3.m_nHero_UID                      = getIntToString( _cDataRow[ "3Hero_UID" ].ToString() );
					_raidInfo3.m_nHero_SkillUID_1               = getIntToString( _cDataRow[ "3Hero_SkillUID1" ].ToString() );
					_raidInfo3.m_nHero_SkillLv_1                = getIntToString( _cDataRow[ "3Hero_SkillUpValue1" ].ToString() );
                    _raidInfo3.m_nHero_SkillUID_2               = getIntToString(_cDataRow["3Hero_SkillUID2"].ToString());
                    _raidInfo3.m_nHero_SkillLv_2                = getIntToString(_cDataRow["3Hero_SkillUpValue2"].ToString());
                    _raidInfo3.m_nHero_SkillUID_3               = getIntToString(_cDataRow["3Hero_SkillUID3"].ToString());
                    _raidInfo3.m_nHero_SkillLv_3                = getIntToString(_cDataRow["3Hero_SkillUpValue3"].ToString());
                    _raidInfo3.m_strHero_HeroDesc               = _cDataRow[ "3Hero_Desc" ].ToString();
					_raidInfo3.m_nHero_RecommendSetItemUID      = getIntToString( _cDataRow[ "3Hero_RecommendSetUID" ].ToString() );
					_raidInfo3.m_nHero_SetItemGrade             = getIntToString( _cDataRow[ "3Hero_RecommendSetItemGrade" ].ToString() );

					// Slots pass through AddGuideInfoList in order 0 to 3, so empty and repeated
					// heroes drop out: hero UIDs 1001, 0, 1001, 1005 leave only the entries from
					// slots 0 and 3.
					_info.AddGuideInfoList( _raidInfo0 );
					_info.AddGuideInfoList( _raidInfo1 );
					_info.AddGuideInfoList( _raidInfo2 );
					_info.AddGuideInfoList( _raidInfo3 );
				}
			}	break;
		}

		// 캐쉬에 등록
		if( m_delAddCacheItem != null && m_bUseCache == true )
		{
			// Arguments follow addCacheItem's order: type, UID, object.
			m_delAddCacheItem( _nType, (int)hashTable, _out );
		}

		return hashTable;
	}

    /// <summary>
    /// Sets the sprite name for the given weekday; a value outside Sunday to Saturday leaves the
    /// sprite as it was.
    /// </summary>
    public void SetWeekRaidDfficultyImg(ref UISprite _Sprite, COMMONTYPE.eDayOfWeek _eWeekDay)
    {
        switch (_eWeekDay)
        {
            case COMMONTYPE.eDayOfWeek.SUNDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_0;
                break;
            case COMMONTYPE.eDayOfWeek.MONDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_1;
                break;
            case COMMONTYPE.eDayOfWeek.TUESDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_2;
                break;
            case COMMONTYPE.eDayOfWeek.WEDNESDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_3;
                break;
            case COMMONTYPE.eDayOfWeek.THURSDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_4;
                break;
            case COMMONTYPE.eDayOfWeek.FRIDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_5;
                break;
            case COMMONTYPE.eDayOfWeek.SATURDAY:
                _Sprite.spriteName = WeekRaidManager.WEEKRAID_MAIN_IMG_6;
                break;
        }
    }

}
