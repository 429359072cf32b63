/*
 * Loads the rows of the "Guide_Help" table into GuideInfo objects and groups them into lists by
 * the row's key column. Each list is kept in one dictionary, which is reached through the get/add
 * cache delegates that init registers. parsingDetailAndKey builds one GuideInfo per row and hands
 * it to addCacheItem with the row key. getCachedItem returns either the whole dictionary or one
 * key's list. getGuideInfoList and getPageNumByUID split a guide UID into that list key and a page
 * number. init must run before parsing, because it sets the table name, the key column, the
 * delegates and the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Data;

/// <summary>
/// 게임 도움말(UI 쪽)에서 쓰이는 데이터들을 관리하기 위한 매니저.
/// </summary>
public class GuideManager : ManagerBase< GuideManager >
{
    /// <summary>
    /// 가이드 정보 리스트 타입은 GuideInfo.
    /// </summary>
    public static int									TYPE_GUIDE										= 0;
    /// <summary>
    /// Upper bound for the type argument of the cache methods, so type 0 (TYPE_GUIDE) is the only
    /// type they accept.
    /// </summary>
    private static int                                  TYPE_MAX                                        = 1;

    /// <summary>
    /// 가이드 정보들.
    /// </summary>
    private Dictionary< int, List< GuideInfo > >		m_dicGuideInfoInfo;

    /// <summary>
    /// 생성자. 클래스 초기화에 필요한 변수들을 초기화한다.
    /// </summary>
    public GuideManager()
    {
        // init as shown always returns true, so this log is reached only if a subclass overrides
        // init and returns false.
        if( init() == false )
        {
            Debug.LogError( "GuideManager.init() -> init fail." );
        }
    }

    /// <summary>
    /// 소멸자. 클래스 해제에 필요한 변수들을 해제한다.
    /// </summary>
    ~GuideManager()
    {
        // The finalizer empties the lists and the dictionary first, and only then drops the
        // reference.
        clearValues();

        m_dicGuideInfoInfo                              = null;
    }

    /// <summary>
    /// 데이터 정리.
    /// 사용한 리소스에 대해 해제한다.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();

        if( m_dicGuideInfoInfo != null )
        {
            foreach( KeyValuePair< int, List< GuideInfo > > kvp in m_dicGuideInfoInfo )
            {
                // Each list is emptied before the dictionary is cleared, so a list handed out
                // earlier by getCachedItem or getGuideInfoList is empty afterwards too.
                kvp.Value.Clear();
            }
            m_dicGuideInfoInfo.Clear();
        }
    }

    /// <summary>
    /// 데이터를 초기화 하기 전에 준비.
    /// 테이블 이름을 정하고, 테이블 키를 정한다.
    /// </summary>
    /// <returns>준비 과정에 성공했으면 true, 실패했으면 false.</returns>
    public override bool init()
    {
        // The table name and the key column are both "Guide_Help", and parsingDetailAndKey picks
        // the key column by indexing this array with _nType.
        m_arrTableName = new string [] { "Guide_Help" };
        m_arrTableKey = new string[] { "Guide_Help" };

        // Caching is on, and these delegates route the parsed rows into m_dicGuideInfoInfo.
        m_bUseCache                                     = true;
        m_delGetCachedItem                              = new getCachedItem( getCachedItem );
        m_delAddCacheItem                               = new addCacheItem( addCacheItem );

        if( m_bUseCache == true )
        {
            // The null check keeps an existing dictionary and its contents if init is called
            // again.
            if( m_dicGuideInfoInfo == null )
            {
                m_dicGuideInfoInfo = new Dictionary< int, List< GuideInfo > >();
            }
        }

        return true;
    }

    /// <summary>
    /// 캐시용 함수.
    /// </summary>
    /// <param name="_arglist">[0] type(int), [1] value(int).</param>
    /// <returns>캐시된 데이터 오브젝트.</returns>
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
        
        // The type is parsed from its text, so both an int and a numeric string are accepted; any
        // other text makes int.Parse throw.
        int nType                                       = int.Parse( _arglist[0].ToString() );
        if( nType < 0 || nType >= TYPE_MAX )
        {
            return null;
        }

        // A null second argument returns the whole dictionary: (0, null) gives m_dicGuideInfoInfo,
        // while (0, 3) gives the list under key 3, or null when there is none.
        if( _arglist[1] == null )
        {
            // 가이드 관련.
            if( nType == 0 )
            {
                return m_dicGuideInfoInfo;
            }
        }
        else
        {
            int nValue                                  = int.Parse( _arglist[1].ToString() );

            switch( nType )
            {
                // 가이드 관련.
            case 0:
                {
                    if( m_dicGuideInfoInfo.ContainsKey( nValue ) == true )
                    {
                        return ( m_dicGuideInfoInfo[ nValue ] );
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
        
        int nType                                       = int.Parse( _arglist[0].ToString() );
        int nKey                                        = int.Parse( _arglist[1].ToString() );
        if( nType < 0 || nType >= TYPE_MAX )
        {
            return;
        }

        switch( nType )
        {
            // 가이드 관련.
            case 0:
            {
                // A value that is not a GuideInfo gives null here and is dropped without an error.
                GuideInfo cGuideInfo                                    = _arglist[ 2 ] as GuideInfo;
                
                if( cGuideInfo != null )
                {
                    // UI 종류별 가이드를 추가해주자.
                    if( m_dicGuideInfoInfo.ContainsKey( nKey ) == true )
                    {
                        m_dicGuideInfoInfo[ nKey ].Add( cGuideInfo );
                    }
                    else
                    {
                        List< GuideInfo > listGuideInfo = new List< GuideInfo >();
                        listGuideInfo.Add( cGuideInfo );
                        m_dicGuideInfoInfo.Add( nKey, listGuideInfo );
                    }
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
    public override object parsingDetailAndKey< T >( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        // The key comes from the column named m_arrTableKey[_nType] and is converted with
        // getIntToString. It is returned boxed and unboxed with (int) before it goes to the cache.
        object oKey                                     = getIntToString( _cDataRow[ m_arrTableKey[ _nType ] ].ToString() );

        // For any _nType other than 0, oOut stays default(T); when that is null, addCacheItem
        // discards it.
        _out                                            = default( T );
        object oOut                                     = default( T );

        switch( _nType )
        {
            case 0:
            {
                GuideInfo cInfo                                         = new GuideInfo();
                oOut                                                    = cInfo;               

                ( ( GuideInfo )oOut ).m_strGuideTitleKey                = _cDataRow[ "HELP_TITLE" ].ToString();
                ( ( GuideInfo )oOut ).m_nGuideUID = getIntToString( _cDataRow[ "GUIDE_ID" ].ToString() );
                ( ( GuideInfo )oOut ).m_nPageValue = getIntToString( _cDataRow[ "PAGE_NUM" ].ToString() );
                ( ( GuideInfo )oOut ).m_nActiveConditionType = getIntToString( _cDataRow[ "ACTIVE_CONDITION_TYPE" ].ToString() );
                ( ( GuideInfo )oOut ).m_strActiveConditionInfo = _cDataRow[ "ACTIVE_CONDITION_INFO" ].ToString();
                ( ( GuideInfo )oOut ).m_strResKey = _cDataRow[ "HELP_IMG" ].ToString();
            }

            break;
        }

        // The caller's T must be GuideInfo or a type GuideInfo converts to, or this cast throws.
        _out                                            = (T)oOut;

        if( m_delAddCacheItem != null && m_bUseCache == true )
        {
            m_delAddCacheItem( _nType, (int)oKey, _out );
        }

        return oKey;
    }

    /// <summary>
    /// UID를 통하여 Guide 정보를 가져옴
    /// </summary>
    /// <param name="_nGuideUID">Guide UID 정보</param>
    public List< GuideInfo > getGuideInfoList( int _nGuideUID )
    {
        // The key is the hundreds and thousands digits of the UID. Example: UID 10305 / 100 = 103,
        // and 103 % 100 = 3, so the list under key 3 is returned.
        int nKey                                        = _nGuideUID / 100 % 100;
        return getListItem< GuideInfo >( TYPE_GUIDE, nKey );
    }

    // UID값으로 PAGE 번호 얻기
    public int getPageNumByUID( int _nUID )
    {
        // The page is the last two digits: UID 10305 gives page 5.
        int nPageValue = ( _nUID % 100 );
        return nPageValue;        
    }

    /// <summary>
    /// Implicit numbering gives NONE = 0, ACCOUNT_LV = 1 and STAGE_CLEAR = 2.
    /// </summary>
    public enum eACTIVE_CONDITION_TYPE
    {
        NONE				=	0,
        ACCOUNT_LV,
        STAGE_CLEAR
    }
}
