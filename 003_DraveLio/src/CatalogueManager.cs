/*
 * Loads four catalogue tables (epic swords, soul armor lists, soul armor skills and the
 * achievement catalogue) and keeps each parsed row in a dictionary cache for its type. init sets
 * two arrays indexed by type: the table names and the key column of each table. The
 * parsingDetailAndKey override builds the info object for one DataRow and hands it to addCacheItem
 * through m_delAddCacheItem. Lookups use the same integer type index, 0 to 3, through
 * getCachedItem or the inherited getItem, getItemsAll and getListItemsAll, so the enum, the table
 * arrays and the switch cases must stay in the same order. The category and mode queries then
 * filter these caches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Data;

public class CatalogueManager : ManagerBase< CatalogueManager > {

	
	/// <summary>
	/// Each value is also an index into m_arrTableName and m_arrTableKey and the type argument of
	/// the cache methods; UNKNOWN (-1) fails their range check.
	/// </summary>
	public enum eCATALOGUETYPE
	{
		UNKNOWN = -1,
		EPIC_SWORD = 0,
		EPIC_AVATAR,
		EPIC_AVATAR_SKILL,
		ACHIVEMENT	
	}

	/// <summary>
	/// Integer copies of the enum values, passed as the type index to the inherited lookup helpers;
	/// TYPE_MAX (4) is the exclusive upper bound in the range checks.
	/// </summary>
	static private int TYPE_EPICSOWRD = (int)eCATALOGUETYPE.EPIC_SWORD;
	static private int TYPE_SOULARMOR = (int)eCATALOGUETYPE.EPIC_AVATAR;
	static private int TYPE_SOULARMOR_SKILLS = (int)eCATALOGUETYPE.EPIC_AVATAR_SKILL;
	static private int TYPE_ACHIEVEMENT = (int)eCATALOGUETYPE.ACHIVEMENT;
	static private int TYPE_MAX = (int)eCATALOGUETYPE.ACHIVEMENT + 1;


	/// <summary>
	/// One cache per type. Avatar entries are keyed by the Type column and hold a list, since many
	/// rows share a key; the other caches map one key to one entry.
	/// </summary>
	Dictionary< int, EpicSwordInfo > m_dicEpicSwordInfo;
	Dictionary< int, List< EpicAvatarInfo > > m_dicEpicAvatarInfo;
	Dictionary< int, EpicAvatarSkillInfo > m_dicEpicAvatarSkillInfo;
	Dictionary< int, CatalogueInfo > m_dicCatalogueInfo;



	public CatalogueManager( ) : base( )
	{
		if( false == init( ) )
		{
			Debug.LogError( "CatalogueManager::CatalogueManager( ) - ignore" );
		}
	}



	/// <summary>
	/// Empties the caches, then drops the references so the null checks in clearValues skip them
	/// afterwards.
	/// </summary>
	~CatalogueManager( )
	{
		clearValues( );

		m_dicEpicSwordInfo      = null;
		m_dicEpicAvatarInfo     = null;
		m_dicEpicAvatarSkillInfo = null;
		m_dicCatalogueInfo      = null;
	}



	/// <summary>
	/// Each avatar list is emptied before the outer dictionary is cleared, so a list a caller still
	/// holds also ends up empty. The null checks let this run before init or after the finalizer.
	/// </summary>
	public override void clearValues( )
	{
		base.clearValues( );

		if( null != m_dicEpicSwordInfo )
		{
			m_dicEpicSwordInfo.Clear( );
		}

		if( null != m_dicEpicAvatarInfo )
		{
			foreach( KeyValuePair< int, List< EpicAvatarInfo > > pairs in m_dicEpicAvatarInfo )
			{
				pairs.Value.Clear( );
			}
			m_dicEpicAvatarInfo.Clear( );
		}

		if( null != m_dicEpicAvatarSkillInfo )
		{
			m_dicEpicAvatarSkillInfo.Clear( );
		}

		if( null != m_dicCatalogueInfo )
		{
			m_dicCatalogueInfo.Clear( );
		}
	}



	/// <summary>
	/// The avatar table is keyed by its Type column and the others by UID. Dictionaries are created
	/// only when missing, so calling init again keeps cached data.
	/// </summary>
	public override bool init( )
	{
		m_arrTableName = new String[] { "EpicSwordList", "SoularmorList", "SoularmorSkills", "CatalogList" };
		m_arrTableKey = new String[] { "UID", "Type", "UID", "UID" };
			
		m_bUseCache = true;
			
		m_delGetCachedItem = getCachedItem;
		m_delAddCacheItem = addCacheItem;
		
		if( true == m_bUseCache )
		{
			if( null == m_dicEpicSwordInfo )
			{
				m_dicEpicSwordInfo = new Dictionary< int, EpicSwordInfo >( );
			}
			
			if( null == m_dicEpicAvatarInfo )
			{
				m_dicEpicAvatarInfo = new Dictionary< int, List< EpicAvatarInfo > >( );
			}
			
			if( null == m_dicEpicAvatarSkillInfo )
			{
				m_dicEpicAvatarSkillInfo = new Dictionary< int, EpicAvatarSkillInfo >( );
			}

			if( null == m_dicCatalogueInfo )
			{
				m_dicCatalogueInfo = new Dictionary< int, CatalogueInfo >( );
			}
		}

		return true;
	}



	/// <summary>
	/// Arguments are [type, key]. A null key returns the whole dictionary for that type. Otherwise
	/// the method returns the entry, or null when the type is outside 0..3 or the key is absent.
	/// Example: (1, 2) returns the list of avatars whose Type column was 2. Both values are parsed
	/// from their ToString text, so they must print as integers.
	/// </summary>
	public System.Object getCachedItem( params System.Object[] _arglist )
	{
		if( null == _arglist )
			return null;

		if( null == _arglist[0] )
			return null;


		int nType = int.Parse( _arglist[ 0 ].ToString( ) );
		if( TYPE_MAX <= nType || 0 > nType )
			return null;

		if( null == _arglist[1] )
		{
			switch( nType )
			{
			case 0: return m_dicEpicSwordInfo;
			case 1: return m_dicEpicAvatarInfo;
			case 2: return m_dicEpicAvatarSkillInfo;
			case 3: return m_dicCatalogueInfo;
			default: return null;
			}
		}

		int nUID = int.Parse( _arglist[ 1 ].ToString( ) );
		switch( nType )
		{
		case 0:
		{
			if( m_dicEpicSwordInfo.ContainsKey( nUID ) )
				return m_dicEpicSwordInfo[nUID];
		}
		break;
			
		case 1:
		{
			if( m_dicEpicAvatarInfo.ContainsKey( nUID ) )
				return m_dicEpicAvatarInfo[nUID];
		}
		break;
			
		case 2:
		{
			if( m_dicEpicAvatarSkillInfo.ContainsKey( nUID ) )
				return m_dicEpicAvatarSkillInfo[nUID];
		}
		break;
		
		case 3:
		{
			if( m_dicCatalogueInfo.ContainsKey( nUID ) )
				return m_dicCatalogueInfo[nUID];
		}
		break;
		
		}
		return null;
	}



	/// <summary>
	/// Arguments are [type, key, info]. For swords, skills and catalogue entries the first info for
	/// a key wins and later duplicates are dropped. Avatar infos are appended to the list for their
	/// key, and the list is created on first use. An info of the wrong class casts to null and is
	/// ignored.
	/// </summary>
	public new void addCacheItem( params System.Object[] _arglist )
	{
		if( null == _arglist )
			return;

		if( null == _arglist[0] || null == _arglist[1] || null == _arglist[2] )
			return;

		int nType = int.Parse( _arglist[ 0 ].ToString( ) );
		int nUID = int.Parse( _arglist[ 1 ].ToString( ) );

		if( TYPE_MAX <= nType || 0 > nType )
			return;

		switch( nType )
		{
		case 0:
		{
			EpicSwordInfo info = _arglist[2] as EpicSwordInfo;
			
			if( false == m_dicEpicSwordInfo.ContainsKey( nUID ) && null != info )
				m_dicEpicSwordInfo.Add( nUID, info );
		}
		break;
			
		case 1:
		{
			EpicAvatarInfo info = _arglist[2] as EpicAvatarInfo;
			
			if( null != info )
			{
				if( m_dicEpicAvatarInfo.ContainsKey( nUID ) )
				{
					m_dicEpicAvatarInfo[nUID].Add( info );
				}
				else
				{
					List< EpicAvatarInfo > listInfo = new List< EpicAvatarInfo >( );
					listInfo.Add( info );
					
					m_dicEpicAvatarInfo.Add( nUID, listInfo );
				}
			}
		}
		break;
			
		case 2:
		{
			EpicAvatarSkillInfo info = _arglist[2] as EpicAvatarSkillInfo;
			
			if( false == m_dicEpicAvatarSkillInfo.ContainsKey( nUID ) && null != info )
				m_dicEpicAvatarSkillInfo.Add( nUID, info );
		}
		break;
			
		case 3:
		{
			CatalogueInfo info = _arglist[2] as CatalogueInfo;
			
			if( false == m_dicCatalogueInfo.ContainsKey( nUID ) && null != info )
				m_dicCatalogueInfo.Add( nUID, info );
		}
		break;
		}

	}



	/// <summary>
	/// Reads the key from the column m_arrTableKey[_nType], fills a new info from named columns,
	/// caches it and returns the key boxed. For a type outside the switch obj stays null, so
	/// nothing is cached.
	/// </summary>
	public override System.Object parsingDetailAndKey< T >( ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		int nKeyValue = getIntToString( _cDataRow[ m_arrTableKey[ _nType ] ].ToString( ) );
		// This value is overwritten by the cast near the end of the method.
		_out = ( default( T ) != null ) ? default( T ) : System.Activator.CreateInstance< T >( );
		System.Object obj = null;
		String strKey = "";
		
		
		switch( (eCATALOGUETYPE)_nType )
		{
		case eCATALOGUETYPE.EPIC_SWORD:
		{
			obj = new EpicSwordInfo( );

			( ( EpicSwordInfo )obj ).m_nUID = getIntToString( _cDataRow[ "UID" ].ToString( ) );

			// Exactly three columns are read, ItemInfo1 to ItemInfo3; the slot index is 0-based
			// while the column suffix is 1-based.
			for( int cnt = 0; cnt < 3; ++cnt )
			{
				strKey = string.Format( "ItemInfo{0}", cnt + 1 );

				( (EpicSwordInfo) obj ).AddItemUID( cnt, getIntToString( _cDataRow[ strKey ].ToString( ) ) );
			}

			// Atlas path and sprite name are set only when Tex is non-empty and the resource
			// manager's atlas list contains it; otherwise they keep the class defaults.
			strKey = getString( _cDataRow[ "Tex" ].ToString( ), false );
			//texture 대체
			if( false == string.IsNullOrEmpty( strKey ) && 
				MultiTypeBaseListManager< ResourceManager >.getInstance( ).ContainsKey( ResourceManager.IDX_ATLAS, getString( strKey, false ) ) )
			{
				( (EpicSwordInfo) obj ).m_strAtlas = string.Format( @"{0}/{1}", STR_ROOT_PATH, MultiTypeBaseListManager< ResourceManager >.getInstance( ).getValueAtlasPath( getString( strKey, false ) ) );
				( (EpicSwordInfo) obj ).m_strTexName = MultiTypeBaseListManager< ResourceManager >.getInstance( ).getValueSpriteName( getString( strKey, false ) );
			}

			break;
		}

		case eCATALOGUETYPE.EPIC_AVATAR:
		{
			// The key for this row is the Type column, so avatars are grouped by element type, and
			// the same value is also stored as m_eType.
			obj = new EpicAvatarInfo( );

			( ( EpicAvatarInfo )obj ).m_eType = (eELEMENTTYPE)getShortToString( _cDataRow[ "Type" ].ToString( ) );
			( ( EpicAvatarInfo )obj ).m_eClass = (COMMONTYPE.eCLASS)getShortToString( _cDataRow[ "Class" ].ToString( ) );
			( ( EpicAvatarInfo )obj ).m_shOrders = getShortToString( _cDataRow[ "Order" ].ToString( ) );
			( ( EpicAvatarInfo )obj ).m_nAvatarUID = getIntToString( _cDataRow[ "SoularmorUID" ].ToString( ) );

		}
		break;
			
		case eCATALOGUETYPE.EPIC_AVATAR_SKILL:
		{
			obj = new EpicAvatarSkillInfo( );

			( ( EpicAvatarSkillInfo )obj ).m_nUID = getIntToString( _cDataRow[ "UID" ].ToString( ) );

			// Every column from ItemUID1 up to ItemUID plus NUM_MAX_SKILL must exist in the row.
			for( int cnt = 0; cnt < EpicAvatarSkillInfo.NUM_MAX_SKILL; ++cnt )
			{
				strKey = string.Format( "ItemUID{0}", cnt + 1 );
				
				( (EpicAvatarSkillInfo) obj ).setSkillUID( cnt, getIntToString( _cDataRow[ strKey ].ToString( ) ) );
			}
		}
		break;
			
		case eCATALOGUETYPE.ACHIVEMENT:
		{
			obj = new CatalogueInfo( );

			( ( CatalogueInfo )obj ).m_nUID = getIntToString( _cDataRow[ "UID" ].ToString( ) );
			( ( CatalogueInfo )obj ).m_eCategory = (CatalogueInfo.eACHIEVEMENTTYPE)getByteToString( _cDataRow[ "Category" ].ToString( ) );
			( ( CatalogueInfo )obj ).m_eSubCategory = (CatalogueInfo.eACHIEVEMENTSUBCATEGORY)getByteToString( _cDataRow[ "SubCategory" ].ToString( ) );

			// Columns are ItemInfo1 up to ItemInfo plus NUM_MAX_ITEM_UID, mapped to 0-based slots.
			for( int cnt = 0; cnt < CatalogueInfo.NUM_MAX_ITEM_UID; ++cnt )
			{
				strKey = string.Format( "ItemInfo{0}", cnt + 1 );
				
				( (CatalogueInfo) obj ).AddItemUID( cnt, getIntToString( _cDataRow[ strKey ].ToString( ) ) );
			}

			( (CatalogueInfo) obj ).m_shRewardCount = getShortToString( _cDataRow[ "RewardCount" ].ToString( ) );
		}
		break;
			
		default:
			break;
		}

		_out = (T)obj;
		// The cache key is the key column value, not always UID: for avatars it is the element
		// type, so rows with the same Type share one list.
		if( null != m_delAddCacheItem && true == m_bUseCache )
			m_delAddCacheItem( (int)_nType, (int)nKeyValue, _out );

		return nKeyValue;
	}



	/// <summary>
	/// Returns null when the achievement cache is unavailable, and an empty list when no entry
	/// matches; order follows dictionary enumeration.
	/// </summary>
	public List< CatalogueInfo > getCategoryList( CatalogueInfo.eACHIEVEMENTTYPE _eCategory )
	{
		List< CatalogueInfo > listCategory = new List< CatalogueInfo >( );
		Dictionary< int, CatalogueInfo > dicInfo = getItemsAll< int, CatalogueInfo >( TYPE_ACHIEVEMENT );

		if( null == dicInfo )
			return null;

		foreach( KeyValuePair< int, CatalogueInfo > pairs in dicInfo )
		{
			if( null == pairs.Value )
				continue;

			if( pairs.Value.m_eCategory == _eCategory )
				listCategory.Add( pairs.Value );
		}

		return listCategory;
	}

	/// <summary>
	/// An entry is kept only when both the category and the sub-category match; the null and empty
	/// results work as in getCategoryList.
	/// </summary>
	public List< CatalogueInfo > getSubCategoryList( CatalogueInfo.eACHIEVEMENTTYPE _eCategory, CatalogueInfo.eACHIEVEMENTSUBCATEGORY _eSubCategory )
	{
		List< CatalogueInfo > listCategory = new List< CatalogueInfo >( );
		Dictionary< int, CatalogueInfo > dicInfo = getItemsAll< int, CatalogueInfo >( TYPE_ACHIEVEMENT );
		
		if( null == dicInfo )
			return null;
		
		foreach( KeyValuePair< int, CatalogueInfo > pairs in dicInfo )
		{
			if( null == pairs.Value )
				continue;
			
			if( pairs.Value.m_eCategory == _eCategory )
				if( pairs.Value.m_eSubCategory == _eSubCategory )
					listCategory.Add( pairs.Value );
		}
		
		return listCategory;
	}


	/// <summary>
	/// Zero and negative UIDs are rejected without a lookup.
	/// </summary>
	public CatalogueInfo getCategoryInfo( int _nItemUID )
	{
		if( 0 >= _nItemUID )
			return null;

		return getItem< CatalogueInfo >( TYPE_ACHIEVEMENT, _nItemUID );
	}

	/// <summary>
	/// Returns null when the achievement cache is unavailable; otherwise keys are category values
	/// and each list keeps dictionary enumeration order.
	/// </summary>
	public Dictionary< CatalogueInfo.eACHIEVEMENTTYPE, List< CatalogueInfo > > getCatalogueCollectionList( )
	{
		Dictionary< CatalogueInfo.eACHIEVEMENTTYPE, List< CatalogueInfo > > dicAttribute = new Dictionary< CatalogueInfo.eACHIEVEMENTTYPE, List< CatalogueInfo > >( );
		Dictionary< int, CatalogueInfo > dicInfo = getItemsAll< int, CatalogueInfo >( TYPE_ACHIEVEMENT );
		if( null == dicInfo )
			return null;

		// Every category from ARENA up to MAX gets a key, even with an empty list,
		// and each pass scans all entries.
		for( int cnt = (int)CatalogueInfo.eACHIEVEMENTTYPE.ARENA; cnt < (int)CatalogueInfo.eACHIEVEMENTTYPE.MAX; ++cnt )
		{
			List< CatalogueInfo > listCategory = new List< CatalogueInfo >( );

			foreach( KeyValuePair< int, CatalogueInfo > pairs in dicInfo )
			{
				if( null == pairs.Value )
					continue;
				
				if( (int)pairs.Value.m_eCategory == cnt )
					listCategory.Add( pairs.Value );
			}

			dicAttribute.Add( (CatalogueInfo.eACHIEVEMENTTYPE)cnt, listCategory );
		}

		return dicAttribute;
	}




	/// <summary>
	/// Scans for the key equal to the element type's integer value, which gives the avatars whose
	/// Type column matched; returns null when there is none.
	/// </summary>
	public List< EpicAvatarInfo > getListWithMode( eELEMENTTYPE _eType )
	{
		Dictionary< int, List< EpicAvatarInfo > > dicInfo = getListItemsAll< int, EpicAvatarInfo >( TYPE_SOULARMOR );
		if( null == dicInfo )
			return null;

		foreach( KeyValuePair< int, List< EpicAvatarInfo > > pairs in dicInfo )
		{
			if( (int)_eType == pairs.Key )
				return pairs.Value;
		}

		return null;
	}

	/// <summary>
	/// Whole avatar cache, keyed by the element type value from the Type column.
	/// </summary>
	Dictionary< int, List< EpicAvatarInfo > > GetEpicAvatarAllList( )
	{
		return getListItemsAll< int, EpicAvatarInfo >( TYPE_SOULARMOR );
	}



	/// <summary>
	/// Sword cache keyed by UID.
	/// </summary>
	public Dictionary< int, EpicSwordInfo > getEpicSwordList( )
	{
		return getItemsAll< int, EpicSwordInfo >( TYPE_EPICSOWRD );
	}

}
