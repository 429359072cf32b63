/*
 * GuildMarkInfo holds a guild mark's UID and the atlas path and sprite name resolved for it.
 * GuildManager reads "Guild_Mark" rows keyed by the UID column and fills one GuildMarkInfo per
 * row. It resolves the row's CHAR_MARK value through category 2 of ResourceManager. The
 * constructor turns caching off and leaves the delegates null. As a result, parsingDetailAndKey
 * only returns its result, and m_dicGuildMarkInfo is never created in the shown code.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;

public class GuildMarkInfo
{
    public int m_nUID;
    public string m_strAtlasPath                        = string.Empty;
    public string m_strSpriteName                       = string.Empty;

    public static int IDX_RES_ATLAS_PATH                = 0;
    public static int IDX_RES_SPRITE_NAME               = 1;
    public static string STR_DEFAULT_ATLAS_PATH         = "";
    public static string STR_DEFAULT_SPRITE_NAME        = "";

    public GuildMarkInfo()
    {
        // A UID of -1 marks an object that no row has filled yet.
        m_nUID                                          = -1;
        m_strAtlasPath                                  = string.Empty;
        m_strSpriteName                                 = string.Empty;
    }
}

public class GuildManager : ManagerBase<GuildManager> {    
    public static int                                   TYPE_MARK_INFO                  = 0;    
    public static int                                   TYPE_MAX                        = 1;
    Dictionary<int, GuildMarkInfo>                      m_dicGuildMarkInfo;


    public GuildManager()
    {
        // The table name and key column are set only when they are still null, so values set
        // earlier are kept.
        if (m_arrTableName == null)
        {
            m_arrTableName                              = new string[] { "Guild_Mark" };
        }

        if (m_arrTableKey == null)
        {
            m_arrTableKey                               = new string[] { "UID" };
        }

        // With caching off and both delegates null, parsed marks are not stored by this class.
        m_bUseCache                                     = false;
        m_delGetCachedItem                              = null;
        m_delAddCacheItem                               = null;

        // This condition is false as the fields are set just above, so the dictionary stays null.
        if ( m_bUseCache == true && m_dicGuildMarkInfo == null)
        {
            m_dicGuildMarkInfo                          = new Dictionary<int, GuildMarkInfo>();
        }
    }
    ~GuildManager()
    {
        clearValues();
        m_dicGuildMarkInfo                              = null;
    }
    public override void clearValues()
    {
        base.clearValues();

        // The null check matters here because the dictionary is normally never created.
        if (m_dicGuildMarkInfo != null)
        {
            m_dicGuildMarkInfo.Clear();
        }
    }

    public object getCachedItem(params object[] _arglist)
    {
        if( _arglist == null )
        {
            return null;
        }

        if( _arglist[0] == null )
        {
            return null;
        }
        
        // The type is parsed from its text, as in the other managers, and must fall below
        // TYPE_MAX, which leaves only type 0.
        int nType                                       = int.Parse( _arglist[0].ToString() );
        if( nType < 0 || nType >= TYPE_MAX )
        {
            return null;
        }

        // A null second argument asks for the whole dictionary; a key asks for one GuildMarkInfo,
        // and a missing key gives null.
        if( _arglist[1] == null )
        {
            // 길드 마크 관련.
            if( nType == 0 )
            {
                return m_dicGuildMarkInfo;
            }
        }
        else
        {
            int nValue                                  = int.Parse( _arglist[1].ToString() );

            switch( nType )
            {
                // 길드 마크 관련.
            case 0:
                {
                    if( m_dicGuildMarkInfo.ContainsKey( nValue ) == true )
                    {
                        return ( m_dicGuildMarkInfo[ nValue ] );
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

    /// <summary>
    /// 캐시용 함수.
    /// </summary>
    /// <param name="_arglist">[0] type(int), [1] key(int), [2] value(object).</param>
    public void addCacheItem( params object[] _arglist )
    {
        if( _arglist == null )
        {
            return;
        }

        if( _arglist[0] == null || _arglist[1] == null || _arglist[2] == null )
        {
            return;
        }


        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());
        if (nType < 0 || nType >= TYPE_MAX)
        {
            return;
        }

        switch (nType)
        {
            // 길드 마크 관련.
            case 0:
                {                    
                    GuildMarkInfo cData = _arglist[2] as GuildMarkInfo;

                    // The first mark stored under a key wins, and later ones with the same key are
                    // ignored.
                    if (m_dicGuildMarkInfo.ContainsKey(nKey) == false && cData != null)
                    {
                        m_dicGuildMarkInfo.Add(nKey, cData);
                    }
                }
                break;

            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// 데이터 파싱.
    /// 한 테이블의 한 행에 있는 모든 셀을 읽어들여 저장한다.
    /// </summary>
    /// <param name="_cDataRow">한 행에 있는 모든 셀.</param>
    /// <returns>파싱된 전체 셀들의 값.</returns>
    public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        string strCacheKind                             = string.Empty;
        // The key is read from the "UID" column, the same column that fills m_nUID below.
        object oKey                                     = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        // A fresh T is created for each row. Fields are filled only when T is GuildMarkInfo; any
        // other T comes back unfilled.
        _out                                            = new T();

        switch ( _nType )
        {
            case 0:
                {
                    GuildMarkInfo cGuildMarkInfo        = _out as GuildMarkInfo;
                    if ( cGuildMarkInfo != null )
                    {
                        cGuildMarkInfo.m_nUID           = getIntToString( _cDataRow[ "UID" ].ToString() );
                        strCacheKind                    = _cDataRow[ "CHAR_MARK" ].ToString();
                        if (strCacheKind != null)
                        {
                            // The atlas path and sprite name are filled only when category 2 of
                            // the resource manager knows the CHAR_MARK value; otherwise they stay
                            // empty. The atlas path is prefixed with STR_ROOT_PATH.
                            if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strCacheKind) == true)
                            {
                                cGuildMarkInfo.m_strAtlasPath = STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strCacheKind);
                                cGuildMarkInfo.m_strSpriteName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strCacheKind);
                            }
                        }
                    }
                    
                }
                break;
            default:
                break;
        }

        // Since the constructor leaves m_delAddCacheItem null, this block is skipped.
        if (m_delAddCacheItem != null && m_bUseCache == true)
        {
            m_delAddCacheItem(_nType, (int)oKey, _out);
        }

        return oKey;
    }
}
