/*
 * Loads defence-mode stage and respawn rows from DataRow tables into DefenceStageInfo and
 * DefenceRespawnInfo objects, chosen by a type index of 0 or 1. parsingDetailAndKey reads the key
 * column named for that index, fills the matching object field by field, and returns the key boxed
 * as an int. It can also store each parsed object through the m_delAddCacheItem delegate, and
 * getCachedItem reads those two dictionaries back. Caching and both dictionaries depend on
 * m_bUseCache being true when the constructor runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Data;

public class DefenceModeManager : ManagerBase<DefenceModeManager> 
{
    /// <summary>
    /// Type indices select the entry in m_arrTableName and m_arrTableKey and the branch in every
    /// switch; TYPE_MAX is the exclusive upper bound that the range checks use.
    /// </summary>
    public const int TYPE_STAGE_INFO   = 0;
    public const int TYPE_RESPAWN_INFO = 1;
    public const int TYPE_MAX          = 2;

    /// <summary>
    /// Parsed stage rows keyed by their integer UID; this field is created only when caching is
    /// enabled.
    /// </summary>
    private Dictionary<int, DefenceStageInfo>   m_dicStageInfoList;
    private Dictionary<int, DefenceRespawnInfo> m_dicRespawnInfoList;

    public DefenceModeManager()
    {
        // The table name and key arrays are filled only if nothing has set them yet, so a value
        // set earlier is kept.
        if( null == m_arrTableName )
        {
            m_arrTableName = new string[] {
                "",
                ""
            };
        }

        if( null == m_arrTableKey )
        {
            m_arrTableKey = new string[] {
                "",
                ""
            };
        }

        m_bUseCache = false;
		// The cache delegates are bound even with caching off, so parsingDetailAndKey relies on
		// m_bUseCache rather than on a null delegate to skip caching.
		m_delGetCachedItem = new getCachedItem( getCachedItem );
		m_delAddCacheItem = new addCacheItem( addCacheItem );

		// The dictionaries are allocated only inside this branch, so with m_bUseCache false they
		// stay null.
		if( m_bUseCache )
		{
			if( null == m_dicStageInfoList )
            {
				m_dicStageInfoList = new Dictionary<int, DefenceStageInfo>();
			}

			if( null == m_dicRespawnInfoList )
            {
				m_dicRespawnInfoList = new Dictionary<int, DefenceRespawnInfo>();
			}
		}
    }

    /// <summary>
    /// The finalizer empties both dictionaries through clearValues, which also runs the base
    /// cleanup, and then drops the references.
    /// </summary>
    ~DefenceModeManager()
    {
        clearValues();

        m_dicStageInfoList = null;
        m_dicRespawnInfoList = null;
    }

    public override void clearValues()
    {
        if( null != m_dicStageInfoList )
        {
            m_dicStageInfoList.Clear();
        }

        if( null != m_dicRespawnInfoList )
        {
            m_dicRespawnInfoList.Clear();
        }

        base.clearValues();
    }

	/// <summary>
	/// Argument 0 is the type index and argument 1 is an optional UID; both are parsed from
	/// ToString. For example, (0, null) returns the whole stage dictionary, (1, 7) returns respawn
	/// entry 7, and an unknown UID or type returns null.
	/// </summary>
	public object getCachedItem( params object[] _arglist )
	{
		if( null == _arglist )
        {
			return null;
		}

		if( null == _arglist[0] )
        {
			return null;
		}

		int nType = int.Parse( _arglist[0].ToString() );
		if( nType < 0 || nType >= TYPE_MAX )
        {
			return null;
		}

		if( null == _arglist[1] )
        {
			switch( nType )
            {
				case TYPE_STAGE_INFO:
					return m_dicStageInfoList;
				case TYPE_RESPAWN_INFO:
					return m_dicRespawnInfoList;
				default:
					break;
			}
		}
        else
        {
			int nIndex = int.Parse( _arglist[1].ToString() );
			switch( nType )
            {
				case TYPE_STAGE_INFO:
					if( m_dicStageInfoList.ContainsKey( nIndex ) )
                    {
						return m_dicStageInfoList[nIndex];
					}
					break;
				case TYPE_RESPAWN_INFO:
					if( m_dicRespawnInfoList.ContainsKey( nIndex ) )
                    {
						return m_dicRespawnInfoList[nIndex];
					}
					break;
				default:
					break;
			}
		}

		return null;
	}

	public void addCacheItem( params object[] _arglist )
	{
		if( null == _arglist )
        {
			return;
		}

		// All three arguments (type, UID, object) must be non-null, or nothing is stored.
		if( null == _arglist[0] || null == _arglist[1] || null == _arglist[2] )
        {
			return;
		}

		int nType = int.Parse( _arglist[0].ToString() );
		int nIndex = int.Parse( _arglist[1].ToString() );
		if( nType < 0 || nType >= TYPE_MAX )
        {
			return;
		}

		switch( nType )
        {
			case TYPE_STAGE_INFO:
				{
					DefenceStageInfo cDefenceStageInfo = _arglist[2] as DefenceStageInfo;
					// The first object stored for a UID wins and later duplicates are ignored; an
					// object of the wrong class becomes null through the as cast and is skipped.
					if( false == m_dicStageInfoList.ContainsKey( nIndex ) && null != cDefenceStageInfo )
                    {
						m_dicStageInfoList.Add( nIndex, cDefenceStageInfo );
					}
				}
				break;
			case TYPE_RESPAWN_INFO:
				{
					DefenceRespawnInfo cDefenceRespawnInfo = _arglist[2] as DefenceRespawnInfo;
					if( false == m_dicRespawnInfoList.ContainsKey( nIndex ) && null != cDefenceRespawnInfo )
                    {
						m_dicRespawnInfoList.Add( nIndex, cDefenceRespawnInfo );
					}
				}
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// _nType selects both the key column and the class that T must be: DefenceStageInfo for 0 and
    /// DefenceRespawnInfo for 1. The key is converted with getIntToString, and the boxed int is
    /// returned.
    /// </summary>
    public override object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType = 0 )
    {
        object objKey = _cDataRow[m_arrTableKey[_nType]];
        int nKey      = getIntToString( objKey.ToString() );

        object key = nKey;

        // For a reference type default(T) is null, so a new instance is created; a value type
        // keeps its default.
        _out = (null != default(T)) ? default(T) : System.Activator.CreateInstance<T>();

        switch( _nType )
        {
            case TYPE_STAGE_INFO:
                {
                    DefenceStageInfo cInfo = _out as DefenceStageInfo;
                    cInfo.m_nUID                 = (int)key;
                    cInfo.m_shLimitTime          = getShortToString( _cDataRow["LimitTime"          ].ToString() );
                    cInfo.m_nObjectHP            = getIntToString  ( _cDataRow["ObjectHP"           ].ToString() );
                    cInfo.m_shLimitLevel         = getShortToString( _cDataRow["LimitLv"            ].ToString() );
                    cInfo.m_nBasicReward         = getIntToString  ( _cDataRow["BasicReward"        ].ToString() );
                    cInfo.m_nDamageValue         = getIntToString  ( _cDataRow["DamageValue"        ].ToString() );
                    cInfo.m_nDamageReward        = getIntToString  ( _cDataRow["DamageReward"       ].ToString() );
                    cInfo.m_nRespawnGroupUIDList = new List<int>();

			        // Each of the Group1 to Group3 columns is added only when it is positive, so
			        // zero marks an empty slot. For example, Group1=12, Group2=0 and Group3=7 give
			        // the list [12, 7].
			        int nTempRespawnGroupUID1 = getIntToString( _cDataRow["Group1"].ToString() );
                    if( 0 < nTempRespawnGroupUID1 )
                    {
				        cInfo.m_nRespawnGroupUIDList.Add( nTempRespawnGroupUID1 );
			        }
    			

			        int nTempRespawnGroupUID2 = getIntToString( _cDataRow["Group2"].ToString() );

                    if( 0 < nTempRespawnGroupUID2 )
                    {
				        cInfo.m_nRespawnGroupUIDList.Add( nTempRespawnGroupUID2 );
			        }


			        int nTempRespawnGroupUID3 = getIntToString( _cDataRow["Group3"].ToString() );

                    if( 0 < nTempRespawnGroupUID3 )
                    {
				        cInfo.m_nRespawnGroupUIDList.Add( nTempRespawnGroupUID3 );
			        }
    			
                    cInfo.m_nLimitRewardCount = getIntToString( _cDataRow["LimitReward"  ].ToString() );
			        cInfo.m_strResKeyBG       = _cDataRow["Background"   ].ToString();
			        cInfo.m_strResKeyBGM      = _cDataRow["BGM"          ].ToString();			
			        cInfo.m_fPhysicalDefence  = getFloatToString( _cDataRow["DefencePhysic"].ToString() );
			        cInfo.m_fMagicDefence     = getFloatToString( _cDataRow["DefenceMagic"].ToString() );
                }

		        break;
	        
            case TYPE_RESPAWN_INFO:
                {
                    DefenceRespawnInfo cInfo = _out as DefenceRespawnInfo;
                    cInfo.m_nUID        = (int)key;
                    cInfo.m_shStartTime = getShortToString( _cDataRow["StartSecond"].ToString() );
                    cInfo.m_shEndTime   = getShortToString( _cDataRow["EndSecond"  ].ToString() );
			        cInfo.m_shIntervalTime = getShortToString( _cDataRow["IntervalSecond"].ToString() );
			        cInfo.m_nMonsterUIDList = new List<int>();

			        int nTempMonsterUID = 0;

                    // nTempMonsterUID is reused for columns Monster1 to Monster5, and only
                    // positive UIDs are kept, in column order, so the list holds zero to five
                    // entries.
                    nTempMonsterUID = getIntToString( _cDataRow["Monster1"].ToString() );

                    if( 0 < nTempMonsterUID )
                    {
				        cInfo.m_nMonsterUIDList.Add( nTempMonsterUID );
			        }

                    nTempMonsterUID = getIntToString( _cDataRow["Monster2"].ToString() );

                    if( 0 < nTempMonsterUID )
                    {
				        cInfo.m_nMonsterUIDList.Add( nTempMonsterUID );
			        }

                    nTempMonsterUID = getIntToString( _cDataRow["Monster3"].ToString() );

                    if( 0 < nTempMonsterUID )
                    {
				        cInfo.m_nMonsterUIDList.Add( nTempMonsterUID );
			        }

                    nTempMonsterUID = getIntToString( _cDataRow["Monster4"].ToString() );

                    if( 0 < nTempMonsterUID )
                    {
				        cInfo.m_nMonsterUIDList.Add( nTempMonsterUID );
			        }

                    nTempMonsterUID = getIntToString( _cDataRow["Monster5"].ToString() );

                    if( 0 < nTempMonsterUID )
                    {
				        cInfo.m_nMonsterUIDList.Add( nTempMonsterUID );
			        }
                }

		        break;
            
            default:
                break;
        }

        // Caching happens only after the object is fully filled, and only when m_bUseCache is
        // true.
        if( null != m_delAddCacheItem && true == m_bUseCache )
        {
			m_delAddCacheItem( _nType, nKey, _out );
		}

		return key;
    }
}
