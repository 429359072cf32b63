/*
 * Loads "Hero_Get" rows into HeroGetInfo objects keyed by their GET_HERO column. It keeps them in
 * a dictionary that is filled through the add-cache delegate during parsing and read through
 * getCachedItem. DoParseHeroGet does the per-row field mapping, with a default for each optional
 * column that is missing. The query methods walk every item returned by getItemsAll(0): they
 * filter by group, pick one entry per group, or find the hero for a chapter and stage.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Data;

public class HeroGetManager : ManagerBase< HeroGetManager > 
{
    public static int TYPE_HERO_GET = 0;    
    public static int TYPE_MAX = 1;

	/// <summary>
	/// Keyed by the GET_HERO value; when two rows share that value, only the first is kept.
	/// </summary>
	Dictionary< int, HeroGetInfo > m_dicHeroGet;

    public HeroGetManager()
    {
        if( m_arrTableName == null )
        {
            m_arrTableName = new string[] { "Hero_Get" };
        }

        if( m_arrTableKey == null )
        {
            m_arrTableKey = new string[] { "GET_HERO" };
        }

        // The dictionary is created here and nowhere else in this class.
        m_dicHeroGet = new Dictionary< int, HeroGetInfo >();
        m_bUseCache                 = true;
        m_delGetCachedItem          = new getCachedItem( getCachedItem );
        m_delAddCacheItem           = new addCacheItem( addCacheItem );
    }

    ~HeroGetManager()
    {
        clearValues();
    }

    public override void clearValues()
    {
        base.clearValues();

        if( m_dicHeroGet != null )
        {
            m_dicHeroGet.Clear();
            // clearValues also drops the dictionary itself; only the constructor creates a new
            // one.
            m_dicHeroGet            = null;
        }
    }

    public object getCachedItem( params object[] _arglist )
    {
        if( _arglist == null )
        {
            return null;
        }

        if( _arglist[0] == null )
        {
            return null;
        }
        
        int nType                                       = int.Parse( _arglist[0].ToString() );
        if( nType < 0 || nType >= TYPE_MAX )
        {
            return null;
        }

        // A null second argument returns the whole dictionary; a key returns one HeroGetInfo, or
        // null when it is missing.
        if( _arglist[1] == null )
        {
            if( nType == 0 )
            {
                return m_dicHeroGet;
            }
        }
        else
        {
            int nValue                                  = int.Parse( _arglist[1].ToString() );

            switch( nType )
            {
			    case 0:
			    {
                    if( m_dicHeroGet.ContainsKey( nValue ) == true )
                    {
                        return ( m_dicHeroGet[ nValue ] );
                    }
			    }
			    break;

			    default:
			    {
			    }
			    break;
            }
        }

        return null;
    }

	public void addCacheItem(params object[] _arglist )
    {
        if( _arglist == null )
        {
            return;
        }

        if( _arglist[0] == null || _arglist[1] == null || _arglist[2] == null )
        {
            return;
        }

        int nType                                       = int.Parse( _arglist[0].ToString() );
        int nKey                                        = int.Parse( _arglist[1].ToString() );
        if( nType < 0 || nType >= TYPE_MAX )
        {
            return;
        }

        switch( nType )
        {
		    case 0:
		    {
			    HeroGetInfo cInfo                       = _arglist[ 2 ] as HeroGetInfo;

			    // A duplicate key, or a value that is not a HeroGetInfo, leaves the dictionary
			    // unchanged.
			    if( m_dicHeroGet.ContainsKey( nKey ) == false && cInfo != null )
			    {
				    m_dicHeroGet.Add( nKey, cInfo );
			    }
		    }
		    break;

		    default:
		    {
		    }
		    break;
        }
    }

    public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        // An empty key array is logged and stops parsing with a null key.
        if( m_arrTableKey.Length == 0 )
        {
            string strMessage                           = "HeroGetManager.parsingDetailAndKey() -> m_arrTableKey NULL."; 
            Debug.LogError( strMessage );

            return null;
        }

        object oKey                                     = null;

        // The object is created before parsing so that DoParseHeroGet can fill it in place.
        _out                                            = new T();

        switch( _nType )
        {
        case 0:
		    {
                // When T is not HeroGetInfo, cInfo is null and DoParseHeroGet returns only the
                // key.
                HeroGetInfo cInfo                       = _out as HeroGetInfo;
                oKey                                    = DoParseHeroGet( ref cInfo, _cDataRow );
		    }
		    break;
        }

        if( m_delAddCacheItem != null && m_bUseCache == true )
        {
            m_delAddCacheItem( _nType, (int)oKey, _out );
        }

        return oKey;
    }

    private object DoParseHeroGet( ref HeroGetInfo _cInfo, DataRow _cDataRow )
    {
        // The key comes from the GET_HERO column, m_arrTableKey[0], and also becomes the object's
        // UID.
        object oKey = getIntToString( _cDataRow[ m_arrTableKey[ 0 ] ].ToString() );

        if( _cInfo == null )
        {
            return oKey;
        }

        _cInfo.UID                                      = (int)oKey;
        // Each optional column is read only when ExistData finds it; a missing column gives -1, or
        // eDialogType.NONE for DIALOG_TYPE.
        _cInfo.GROUP_ID                                 = ExistData( _cDataRow, "GROUP_ID" )                        ?   getIntToString( _cDataRow[ "GROUP_ID" ].ToString() )                                : -1;
        _cInfo.CHAPTER                                  = ExistData( _cDataRow, "CHAPTER" )                         ?   getIntToString( _cDataRow[ "CHAPTER" ].ToString() )                                 : -1;
        _cInfo.STAGE_COUNT                              = ExistData( _cDataRow, "STAGE_COUNT" )                     ?   getIntToString( _cDataRow[ "STAGE_COUNT" ].ToString() )                             : -1;
        _cInfo.WAVE                                     = ExistData( _cDataRow, "WAVE" )                            ?   getIntToString( _cDataRow[ "WAVE" ].ToString() )                                    : -1;
        _cInfo.DIALOG_TYPE                              = ExistData( _cDataRow, "DIALOG_TYPE" )                     ?   (HeroGetInfo.eDialogType)getIntToString( _cDataRow[ "DIALOG_TYPE" ].ToString() )   : HeroGetInfo.eDialogType.NONE;
        _cInfo.DIALOG_GROUP_ID                          = ExistData( _cDataRow, "DIALOG_GROUP_ID" )                 ?   getIntToString( _cDataRow[ "DIALOG_GROUP_ID" ].ToString() )                         : -1;
        _cInfo.GET_HERO                                 = ExistData( _cDataRow, "GET_HERO" )                        ?   getIntToString( _cDataRow[ "GET_HERO" ].ToString() )                                : -1;
        // AddMonster is called three times per row, with -1 for any missing MONSTER column.
        _cInfo.AddMonster(ExistData(_cDataRow, "MONSTER1") ? getIntToString(_cDataRow["MONSTER1"].ToString()) : -1);
        _cInfo.AddMonster(ExistData(_cDataRow, "MONSTER2") ? getIntToString(_cDataRow["MONSTER2"].ToString()) : -1);
        _cInfo.AddMonster(ExistData(_cDataRow, "MONSTER3") ? getIntToString(_cDataRow["MONSTER3"].ToString()) : -1);

        return oKey;
    }

    public List< HeroGetInfo > GetListWithGroupUID( int _nGroupUID )
    {
        List<HeroGetInfo> cList = new List< HeroGetInfo >();
        // This is a linear scan of all type-0 items, so the result follows the dictionary's
        // enumeration order.
        Dictionary< int, HeroGetInfo > dicInfo = getItemsAll<int, HeroGetInfo>( 0 );
        foreach( KeyValuePair< int, HeroGetInfo > cPair in dicInfo )
        {
            HeroGetInfo cInfo = cPair.Value;
            if( cInfo.GROUP_ID == _nGroupUID )
            {
                cList.Add( cInfo );
            }
        }

        return cList;
    }

    public List< HeroGetInfo > GetGroupList()
    {
        List<HeroGetInfo> cList = new List< HeroGetInfo >();
        Dictionary< int, HeroGetInfo > dicInfo = getItemsAll<int, HeroGetInfo>( 0 );
        foreach( KeyValuePair< int, HeroGetInfo > cPair in dicInfo )
        {
            HeroGetInfo cInfo = cPair.Value;
            // Only the first item seen for each GROUP_ID is kept. Example: items with groups 1, 1,
            // 2 give two entries, the first group-1 item and the group-2 item.
            bool bMerge = true;
            for( int i = 0; i < cList.Count; i++ )
            {
                if( cList[i].GROUP_ID == cInfo.GROUP_ID )
                {
                    bMerge = false;
                    break;
                }
            }

            if( bMerge == true )
                cList.Add( cInfo );
        }

        return cList;
    }

    /// <summary>
    /// Returns GET_HERO of the first item that matches both the chapter and the stage count, or 0
    /// when nothing matches.
    /// </summary>
    public int GetHeroUID( int _nChapter, int _nStageCount )
    {
        int nHeroUID = 0;
        Dictionary< int, HeroGetInfo > dicInfo = getItemsAll<int, HeroGetInfo>( 0 );
        foreach( KeyValuePair< int, HeroGetInfo > cPair in dicInfo )
        {
            HeroGetInfo cInfo = cPair.Value;
            if( cInfo.CHAPTER == _nChapter )
            {
                if( cInfo.STAGE_COUNT == _nStageCount )
                {
                    nHeroUID = cInfo.GET_HERO;
                    break;
                }
            }
        }

        return nHeroUID;
    }
}
