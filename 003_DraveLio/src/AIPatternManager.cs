/*
 * Loads and serves two AI pattern tables, both keyed by their UID column: weighted pattern sets
 * (AIPatternInfo) and per-pattern skill conditions (AIPatternData). The constructor registers the
 * table file names and key columns for the base manager. parsingDetailAndKey, an override of the
 * base, turns one table row of a given type into its object and returns the UID as the key.
 * getCachedItem and addCacheItem implement a per-type dictionary cache. As constructed, caching is
 * off and the cache delegates are null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class AIPatternManager : ManagerBase<AIPatternManager>
{
	// ================================================================
	// Static
	// ================================================================

	//! type
	public static	int	TYPE_AIPATTERN_INFO					= 0;
	/// <summary>
	/// These values also index m_arrTableName and m_arrTableKey and match the literal case labels 0
	/// and 1 in the switches below, so all of them must stay in step.
	/// </summary>
	public static	int	TYPE_AIPATTERN_DATA					= 1;
	public static	int TYPE_MAX							= 2;

	/// <summary>Table types to search by UID (the first getItem argument).</summary>
	public static class eSEARCH_TYPE
	{
		public const int SEARCH_UID = 0;	// TYPE_AIPATTERN_INFO
	}

	// ================================================================
	// Fields
	// ================================================================

	//! 캐쉬 리스트
	Dictionary<int, AIPatternInfo>		m_dicAIPatternInfo;
	Dictionary<int, AIPatternData>		m_dicAIPatternData;
	public	static		int	m_nMaxChapter;
	// ================================================================
	// public
	// ================================================================

	//! 생성자
	public AIPatternManager()
	{
		//! m_arrTableName 초기화
		if( m_arrTableName == null )
		{
			// Each array is filled only while it is still null, so existing entries are kept;
			// entries are placed at the TYPE_ indices.
			m_arrTableName					= new string[ TYPE_MAX ];
			m_arrTableName[ TYPE_AIPATTERN_INFO ]				= "AIPatternInfo.txt";
			m_arrTableName[ TYPE_AIPATTERN_DATA ]				= "AIPatternData.txt";
		}

		//! m_arrTableKey 초기화
		if( m_arrTableKey == null )
		{
			m_arrTableKey					= new string[ TYPE_MAX ];
			m_arrTableKey[ TYPE_AIPATTERN_INFO ]				= "UID";
			m_arrTableKey[ TYPE_AIPATTERN_DATA ]				= "UID";
		}

		//! 캐쉬데이터 사용여부
		m_bUseCache					= false;
		m_delGetCachedItem			= null;
		m_delAddCacheItem			= null;
		// m_bUseCache was set to false just above, so this block does not run and both
		// dictionaries stay null.
		if( m_bUseCache )
		{
			if( m_dicAIPatternInfo == null )
				m_dicAIPatternInfo = new Dictionary<int, AIPatternInfo>();

			if( m_dicAIPatternData == null )
				m_dicAIPatternData = new Dictionary<int, AIPatternData>();
		}
	}

	//! 소멸자
	~AIPatternManager()
	{
		clearValues();
		m_dicAIPatternInfo			= null;
		m_dicAIPatternData			= null;
	}

	//! 값 초기화
	public override void clearValues()
	{
		// Base state is reset first. The dictionaries are cleared rather than released, and the
		// null checks cover the case where they were never allocated.
		base.clearValues();

		if( m_dicAIPatternInfo != null )
			m_dicAIPatternInfo.Clear();

		if( m_dicAIPatternData != null )
			m_dicAIPatternData.Clear();
	}

	//! 캐쉬데이터 읽기
	public object getCachedItem( params object[] _arglist )
	{
		if(	_arglist == null )
			return null;

		if( _arglist[0] == null )
			return null;

		// Arguments go through ToString and int.Parse, so either a boxed int or a numeric string
		// works; non-numeric text throws FormatException.
		int	nType			= int.Parse( _arglist[0].ToString() );
		if( nType < 0 || nType >= TYPE_MAX )
			return null;

		// A null UID returns the whole dictionary for the type; a UID that is not cached falls out
		// of the switch and returns null.
		if( _arglist[1] == null )
		{
			switch(nType)
			{
			case 0:				return m_dicAIPatternInfo;
			case 1:				return m_dicAIPatternData;
			}
		}
		else
		{
			int	nUID		= int.Parse( _arglist[1].ToString() );
			switch(nType)
			{
			case 0:				if(m_dicAIPatternInfo.ContainsKey(nUID))return m_dicAIPatternInfo[nUID];
			break;
			case 1:				if(m_dicAIPatternData.ContainsKey(nUID))return m_dicAIPatternData[nUID];
			break;
			}
		}

		return null;
	}

	//! 캐쉬데이터 쓰기
	public void addCacheItem( params object[] _arglist )
	{
		if(	_arglist == null )
			return;

		if( _arglist[0] == null || _arglist[1] == null || _arglist[2] == null )
			return;

		int	nType			= int.Parse( _arglist[0].ToString() );
		int	nUID			= int.Parse( _arglist[1].ToString() );
		if( nType < 0 || nType >= TYPE_MAX )
			return;

		switch(nType)
		{
		// The first entry wins: a UID already present is left unchanged, and an object of the
		// wrong class fails the as cast and is ignored.
		case 0:				{ AIPatternInfo info = _arglist[2] as AIPatternInfo; if( !m_dicAIPatternInfo.ContainsKey(nUID) && info != null ) m_dicAIPatternInfo.Add(nUID,info); }
		break;
		case 1:				{ AIPatternData info = _arglist[2] as AIPatternData; if( !m_dicAIPatternData.ContainsKey(nUID) && info != null ) m_dicAIPatternData.Add(nUID,info); }
		break;
		}
	}

	//! 세부 키 데이터 파싱
	public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		if( 0 > _nType || TYPE_MAX <= _nType )
			return null;

		// Unique Key 확인
		object		key		= _cDataRow[ m_arrTableKey[ _nType ] ];
		// The key column named for this type is converted to the integer UID; that UID is stored
		// in the object and returned boxed.
		int			nUID	= getIntToString( key.ToString() );
		object		Objkey	= nUID;
		int			i		= 0;

		// 관련 타입별로 파싱 시작
		_out				= new T();
		switch( _nType )
		{
			case 0:
			// If T does not match the table type, the as cast fails and _out stays a fresh T with
			// no fields set; the UID is still returned.
			if( (_out as AIPatternInfo) != null )
			{
				AIPatternInfo				info			= _out as AIPatternInfo;
				info.m_nUID														= (int)Objkey;
				// Each call pair writes PATTERN_UIDn and then PATTERN_RATIOn into slot i. i
				// advances only on the ratio call, so both values of a pair land in the same slot,
				// and columns 1..10 fill slots 0..9.
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID1" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO1" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID2" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO2" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID3" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO3" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID4" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO4" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID5" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO5" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID6" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO6" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID7" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO7" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID8" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO8" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID9" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO9" ].ToString() ) );
				info.setPatternInfoUID			( i, getIntToString( _cDataRow[ "PATTERN_UID10" ].ToString() ) );
				info.setPatternInfoProperty		( i++, getIntToString( _cDataRow[ "PATTERN_RATIO10" ].ToString() ) );
			}
			break;

		case 1:
			if( (_out as AIPatternData) != null )
			{
				AIPatternData				info			= _out as AIPatternData;
				info.m_nUID							= (int)Objkey;

				string						strTemp			= "";
				for( int i2 = 0; i2 < AIPatternData.NUM_OF_PATTERN_DATA /*10*/; ++ i2 )
				{
					// D2 pads the column suffix to two digits: i2 = 0 reads CONDITION_TYPE01, and
					// i2 = 9 reads CONDITION_TYPE10.
					strTemp			= string.Format( "CONDITION_TYPE{0:D2}", i2 + 1 );
					// The integer is cast straight to eTYPE, so a value outside the named members
					// is stored unchanged.
					info.setPatternConditionType		( i2, (AIPatternDataInfo.eTYPE)getIntToString( _cDataRow[ strTemp ].ToString() ) );
					strTemp			= string.Format( "CONDITION_VALUE{0:D2}", i2 + 1 );
					info.setPatternConditionValue		( i2, getIntToString( _cDataRow[ strTemp ].ToString() ) );
					strTemp			= string.Format( "CONDITION_COUNT{0:D2}", i2 + 1 );
					info.setPatternConditionCount		( i2, getIntToString( _cDataRow[ strTemp ].ToString() ) );
					strTemp			= string.Format( "CONDITION_SKILLID{0:D2}", i2 + 1 );
					info.setPatternConditionSkillUID	( i2, getIntToString( _cDataRow[ strTemp ].ToString() ) );
					strTemp			= string.Format( "CONDITION_SKILL_LV{0:D2}", i2 + 1 );
					info.setPatternConditionSkillLv		( i2, getIntToString( _cDataRow[ strTemp ].ToString() ) );
					strTemp			= string.Format( "CONDITION_PRIORITY{0:D2}", i2 + 1 );
					info.setPatternConditionPriority	( i2, getIntToString( _cDataRow[ strTemp ].ToString() ) );
				}
			}
			break;
		}

		// 캐쉬데이터 쓰기
		if( m_delAddCacheItem != null && m_bUseCache )
			m_delAddCacheItem( _nType, nUID, _out );

		// The cache write above runs only when the delegate is set and m_bUseCache is true, and
		// the constructor leaves both off; the boxed UID is returned as the key either way.
		return Objkey;
	}

}
