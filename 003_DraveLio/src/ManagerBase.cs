/*
 * Generic singleton base for managers that read game data tables from SQLite through SQLiteManager
 * and turn rows into typed objects. Subclasses fill the parallel m_arrTableName and m_arrTableKey
 * arrays, indexed by a data type number. They also override parsingDetailAndKey, which every row
 * read by getItem, getListItem and the parsingData overloads passes through to yield an item and
 * its key. When m_bUseCache is set and m_delGetCachedItem is assigned, each lookup first asks that
 * delegate and queries the database only for what it did not answer, while m_dicLoadedStateInfo
 * records which tables have been read whole. The protected get...ToString helpers and fillFromRow
 * turn column text into typed values for those overrides.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// C is the concrete manager type; the new() constraint lets getInstance build it, and each closed
/// generic type has its own static slot, so every C gets its own singleton.
/// </summary>
public class ManagerBase<C> where C : new()
{
    public delegate void addCacheItem( params object[] _arglist);
    /// <summary>
    /// Called as (data type index, key), or as (index, null) for a whole table; a null result
    /// counts as a miss and the database is queried.
    /// </summary>
    public delegate object getCachedItem( params object[] _arglist);

#region Variables
	protected static readonly string STR_ROOT_PATH       = "Global_data/";
	/// <summary>
	/// Index used by the overloads that take no type number, i.e. the first entry of the table
	/// arrays.
	/// </summary>
	protected readonly int          SINGLE_TABLEDATA    = 0;


#region Table
	/// <summary>
	/// Table names indexed by the data type number that every query method takes; a null or empty
	/// entry makes getItem and getListItem log an error and return nothing.
	/// </summary>
	protected string[]  m_arrTableName;
	/// <summary>
	/// Key column for the table at the same index, used in the generated WHERE and IN clauses.
	/// </summary>
	protected string[]  m_arrTableKey;
#endregion

#region Cache
	protected getCachedItem	m_delGetCachedItem;
	protected addCacheItem	m_delAddCacheItem;
	/// <summary>
	/// Gates every use of m_delGetCachedItem and m_dicLoadedStateInfo; false sends each call
	/// straight to the database.
	/// </summary>
	protected bool			m_bUseCache;

	/// <summary>
	/// Created lazily by getItemsAll and getListItemsAll and set to true for a data type index
	/// after its full-table read; only then is the whole-table cache entry consulted.
	/// </summary>
	protected Dictionary<int, bool> m_dicLoadedStateInfo;	// 테이블 전체 불러왔는지 체크.
#endregion

	private static C m_pInstance;
#endregion Variables

#region Instance Method
	public ManagerBase()
	{
		init();
	}

	private static readonly object INSTANCE_LOCK = new object();
	/// <summary>
	/// Double-checked locking: the outer test skips the lock once the instance exists, and the
	/// inner test stops two threads that both saw null from each building one. init runs after
	/// construction, and a false result empties the slot, so the caller gets default(C) and the
	/// next call tries again. The cast needs C to derive from ManagerBase&lt;C&gt;.
	/// </summary>
	public static C getInstance()
	{
		if( ManagerBase<C>.m_pInstance == null )
		{
			lock( INSTANCE_LOCK )
			{
				if( ManagerBase<C>.m_pInstance == null )
				{
					ManagerBase<C>.m_pInstance = new C();    
					bool bResult = ( ManagerBase<C>.m_pInstance as ManagerBase<C> ).init();
					if( !bResult )
						ManagerBase<C>.m_pInstance = default(C);
				}	
			}
		}

		return ManagerBase<C>.m_pInstance;
	}

	/// <summary>
	/// Subclass setup hook; returning false makes getInstance discard the new instance.
	/// </summary>
	public virtual bool init() { return true; }


	/// <summary>
	/// Drops the table name and key entries; the loop indexes m_arrTableKey with m_arrTableName's
	/// indices, so both arrays need the same length.
	/// </summary>
	~ManagerBase()
	{  
		if( m_arrTableName != null )
		{
			if( m_arrTableKey != null )
			{
				for( int idx = 0 ; idx < m_arrTableName.Length ; ++idx )
				{
					m_arrTableName[idx] = null;
					m_arrTableKey[idx] = null;
				}
				m_arrTableName = null;
				m_arrTableKey = null;
			}
		}

		// A finalizer only runs on a dropped instance: the live one is still held by the slot.
		if( object.ReferenceEquals( ManagerBase<C>.m_pInstance, this ) )
		{
			ManagerBase<C>.m_pInstance = default(C);
		}
	}

    public virtual void clearValues()
    {
        if (object.ReferenceEquals(ManagerBase<C>.m_pInstance, this))
        {
            // Only the static slot is cleared, and only while it holds this instance (the
            // finalizers call this on dropped ones). References already handed out keep the old
            // instance, and the next getInstance builds a new one.
            ManagerBase<C>.m_pInstance = default(C);
        }
    }
#endregion Instance Method

#region Item Method
	/// Data를 파싱하여, detail및 key를 업데이트 한다.
	public virtual object parsingDetailAndKey<T>( ref T _out, DataRow _cDataRow, int _nType=0 ) where T : new()
	{ return null; }

	/// <summary>
	/// Fills the object's public fields and settable properties from the row's columns of the same
	/// name (case and a leading "m_" plus type prefix ignored); other columns are skipped.
	/// </summary>
	protected static void fillFromRow( object _out, DataRow _cDataRow )
	{
		if( _out == null || _cDataRow == null ) return;

		// Only public instance members are written; private fields keep their values.
		System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public;
		foreach( DataColumn cColumn in _cDataRow.Table.Columns )
		{
			// A DBNull cell gives an empty string, which TryConvert accepts only for string
			// members, so those become empty and members of other types keep their values.
			string strValue = _cDataRow[cColumn].ToString();
			// Column names are normalized the same way MatchName normalizes members, e.g. ITEM_ID
			// becomes itemid.
			string strColumn = cColumn.ColumnName.Replace("_", string.Empty).ToLowerInvariant();

			// Every field and property is tested against each column, so one column can set
			// several members that normalize to the same name.
			foreach( System.Reflection.FieldInfo fi in _out.GetType().GetFields(flags) )
			{
				if( MatchName(fi.Name, strColumn) && TryConvert(strValue, fi.FieldType, out object value) )
					fi.SetValue(_out, value);
			}
			foreach( System.Reflection.PropertyInfo pi in _out.GetType().GetProperties(flags) )
			{
				if( pi.CanWrite && pi.GetIndexParameters().Length == 0 && MatchName(pi.Name, strColumn) && TryConvert(strValue, pi.PropertyType, out object value) )
					pi.SetValue(_out, value, null);
			}
		}
	}

	/// <summary>
	/// For m_nItemId the m_ is cut, and the lowercase run 'n' is skipped because an uppercase
	/// letter follows it. That leaves ItemId, then itemid, which matches column ITEM_ID. m_count
	/// keeps count, since nothing follows the lowercase run; a name without m_ is only lowercased
	/// and stripped of underscores.
	/// </summary>
	private static bool MatchName( string _strMember, string _strColumn )
	{
		string strName = _strMember;
		if( strName.StartsWith("m_") )
		{
			strName = strName.Substring(2);
			// Drop the type prefix: n, f, str, b, e, l, sh, sv.
			int i = 0;
			while( i < strName.Length && char.IsLower(strName[i]) ) i++;
			if( i > 0 && i < strName.Length ) strName = strName.Substring(i);
		}
		return strName.Replace("_", string.Empty).ToLowerInvariant() == _strColumn;
	}

	/// <summary>
	/// Strings always succeed, even when empty, and any other type fails on an empty value. Enums
	/// go through an Int32 parse, so a name like Fire fails. A bool is true only for '1' or 'true'
	/// in any case and false for anything else, including 'yes'. Primitives and decimal use
	/// invariant culture. Other types, such as DateTime or nullable types, return false.
	/// </summary>
	private static bool TryConvert( string _strValue, Type _type, out object _value )
	{
		_value = null;
		try
		{
			if( _type == typeof(string) ) { _value = _strValue; return true; }
			if( string.IsNullOrEmpty(_strValue) ) return false;
			if( _type.IsEnum ) { _value = Enum.ToObject(_type, Convert.ToInt32(_strValue, System.Globalization.CultureInfo.InvariantCulture)); return true; }
			if( _type == typeof(bool) ) { _value = _strValue == "1" || string.Equals(_strValue, "true", StringComparison.OrdinalIgnoreCase); return true; }
			if( _type.IsPrimitive || _type == typeof(decimal) ) { _value = Convert.ChangeType(_strValue, _type, System.Globalization.CultureInfo.InvariantCulture); return true; }
		}
		catch( FormatException ) {}
		catch( OverflowException ) {}
		return false;
	}

#region single item
	/// 테이블내의 결과를 _out에 담는다.
	/// _strQuery가 null이 아니면 _objArgKey는 사용하지 않는다. 
	public virtual T getItem<T>( object _objArgKey, string _strQuery=null ) where T : new()
	{
		return getItem<T>( SINGLE_TABLEDATA, _objArgKey, _strQuery);
	}

	/// 테이블내의 결과를 _out에 담는다.
	/// _strQuery가 null이 아니면 _objArgKey는 사용하지 않는다. 
	public virtual T getItem<T>( int _nType, object _objArgKey, string _strQuery=null  ) where T : new()
	{
		if( m_arrTableName[_nType] == null || m_arrTableName[_nType].Length<=0 ) 
		{
			Debug.LogError("Table name is null");
			return default(T);
		}

		//UID 값으로 검색
		if( m_bUseCache && m_delGetCachedItem != null )
		{
			object objItem = m_delGetCachedItem( _nType, _objArgKey );
			if( objItem != null ) return (T)objItem;
		}


		//쿼리 생성.
		if( _strQuery == null || _strQuery.Length <= 0 )
		{
			StringBuilder strbQuery = new StringBuilder();
			strbQuery.AppendFormat("SELECT * FROM {0} ", m_arrTableName[_nType] );
			strbQuery.AppendFormat("WHERE {0}={1}", m_arrTableKey[_nType], _objArgKey.ToString() ); 
			_strQuery = strbQuery.ToString();
		}

		Debug.Log("getItem:" + _strQuery);

		DataTable dtResult = null;
		T _out = default(T);
		// A failed read and an empty result both return default(T).
		if( SQLiteManager.getInstance.getData( ref dtResult, _strQuery) == true )
		{
			if( dtResult == null || dtResult.Rows.Count == 0 )
			{ return default(T); }

			// Every row is parsed into the same _out by ref, so the result is whatever
			// parsingDetailAndKey left after the last row; with the base implementation _out stays
			// default.
			for(int nRowsIdx=0; nRowsIdx < dtResult.Rows.Count; nRowsIdx++ )
			{
				// Data Row 확인.
				if( dtResult.Rows[nRowsIdx] == null ) continue; //컬럼이 비였으면 다음컬럼

				// Data parsing
				object objKey = parsingDetailAndKey( ref _out, dtResult.Rows[nRowsIdx], _nType);
				if( _out == null ) continue;
			}

			return _out;
		}
		else
		{ return default(T);}
	}	// end of T getItem
#endregion single item
#region List item

	
#region Any

	/// 테이블내의 결과를 _out에 담는다.
	/// _strQuery가 null이 아니면 _objArgKey는 사용하지 않는다. 
	public virtual List<T> getListItem<T>( object _objArgKey, string _strQuery=null ) where T : new()
	{
		return getListItem<T>( SINGLE_TABLEDATA, _objArgKey, _strQuery);
	}

	/// 테이블내의 결과를 _out에 담는다.
	/// _strQuery가 null이 아니면 _objArgKey는 사용하지 않는다.
	public virtual List<T> getListItem<T>( int _nType, object _objArgKey, string _strQuery=null ) where T : new()
	{
		if( m_arrTableName[_nType] == null || m_arrTableName[_nType].Length<=0 ) 
		{
			Debug.LogError("Table name is null");
			return null;
		}

		//UID 값으로 검색
		if( m_bUseCache && m_delGetCachedItem != null )
		{
			object objItem = m_delGetCachedItem( _nType, _objArgKey );
			// A cached list counts as a hit only if it has items; an empty one falls through to
			// the database. The cast needs the cache to hold List<T> for this index.
			if( objItem != null )
			{
				if( ( (List<T>)objItem ).Count > 0 )
					return (List<T>)objItem;
			}
		}


		//쿼리 생성.
		if( _strQuery == null || _strQuery.Length <= 0 )
		{
			StringBuilder strbQuery = new StringBuilder();
			strbQuery.AppendFormat("SELECT * FROM {0} ", m_arrTableName[_nType] );
			strbQuery.AppendFormat("WHERE {0}={1}", m_arrTableKey[_nType], _objArgKey.ToString() ); 

			_strQuery = strbQuery.ToString();
		}

		Debug.Log("getItem:" + _strQuery);

		DataTable dtResult = null;
		List<T> _out = null;
		if( SQLiteManager.getInstance.getData( ref dtResult, _strQuery) == true )
		{
			// Zero rows return null rather than an empty list, the same as a failed read.
			if( dtResult.Rows.Count == 0 ) return null;

			// pItem is carried across rows by ref; Contains compares with Equals, so an item equal
			// to one already listed is not added again.
			T pItem = default(T);
			if( _out == null )
				_out = new List<T>();

			for(int nRowsIdx=0; nRowsIdx < dtResult.Rows.Count; nRowsIdx++ )
			{
				// Data Row 확인.
				if( dtResult.Rows[nRowsIdx] == null ) continue; //컬럼이 비였으면 다음컬럼

				// Data parsing
				object objKey = parsingDetailAndKey( ref pItem, dtResult.Rows[nRowsIdx], _nType);
				if( pItem == null ) continue;
				if( _out.Contains( pItem ) == false )
					_out.Add(pItem);
			}

			return _out;
		}
		else
		{ return null;}
	}	// end of List<T> getListItem
#endregion Any
#endregion List item

#region multiple item
#region Any
	//Table에 모든 정보를 담는다.
	public virtual Dictionary<K,T> getItemsAll<K, T>( int _nDataTypeIdx=0 ) where T : new()
	{
		//UID 값으로 검색
		if( m_bUseCache )
		{
			// The dictionary is created here because the flag is written below under the same
			// m_bUseCache test, and the whole table comes from cache only once that flag is set
			// for this index.
			if( m_dicLoadedStateInfo == null ) m_dicLoadedStateInfo = new Dictionary<int, bool>();
			if( m_delGetCachedItem != null )
			{
				if( m_dicLoadedStateInfo.ContainsKey(_nDataTypeIdx) )
				{
					if( m_dicLoadedStateInfo[_nDataTypeIdx] == true )
					{
						// The whole-table cache entry is looked up with a null key, which the
						// managers' getCachedItem answer with the whole dictionary.
						object objItem =  m_delGetCachedItem( _nDataTypeIdx, null);
						if( objItem != null ) return (Dictionary<K,T>)objItem;
					}
				}
			}
		}

		Debug.Log("parsingData" + m_arrTableName[_nDataTypeIdx]);

		Dictionary<K,T> _out = new Dictionary<K,T>();


		DataTable dtResult = null;
		// No WHERE clause, so every row is parsed; rows sharing a key leave the last one in the
		// result.
		if( SQLiteManager.getInstance.getData(ref dtResult, string.Format("SELECT * FROM {0}", m_arrTableName[_nDataTypeIdx])) == true )
		{
			bool bResult = parsingData( ref _out, dtResult, _nDataTypeIdx );
		}

		if( m_bUseCache )
		{
			// The flag is set after the read whether rows came back or not, and this class never
			// clears it.
			if( m_dicLoadedStateInfo.ContainsKey(_nDataTypeIdx) == false )
			{
				m_dicLoadedStateInfo.Add(_nDataTypeIdx, true);
			}
		}

		return _out;
	}

	//Table에 모든 정보를 담는다.
	public virtual Dictionary<K,List<T>> getListItemsAll<K, T>( int _nDataTypeIdx=0 ) where T : new()
	{
		//UID 값으로 검색
		if( m_bUseCache )
		{
			if( m_dicLoadedStateInfo == null ) m_dicLoadedStateInfo = new Dictionary<int, bool>();

			if( m_delGetCachedItem != null )
			{
				if( m_dicLoadedStateInfo.ContainsKey(_nDataTypeIdx) )
				{
					if( m_dicLoadedStateInfo[_nDataTypeIdx] == true )
					{
						object objItem =  m_delGetCachedItem( _nDataTypeIdx, null);
						if( objItem != null )
						{
							// Unlike getItemsAll, an empty cached dictionary is not accepted and
							// the table is read again.
							if( ( (Dictionary<K,List<T>>)objItem ).Count > 0 ) 
								return (Dictionary<K,List<T>>)objItem;
						}
					}
				}
			}
		}

		Debug.Log("parsingData" + m_arrTableName[_nDataTypeIdx]);

		Dictionary<K,List<T>> _out = new Dictionary<K,List<T>>();


		DataTable dtResult = null;
		// Rows sharing a key are collected into one list, in row order.
		if( SQLiteManager.getInstance.getData(ref dtResult, string.Format("SELECT * FROM {0}", m_arrTableName[_nDataTypeIdx])) == true )
		{
			bool bResult = parsingData( ref _out, dtResult, _nDataTypeIdx );
		}

		if( m_bUseCache )
		{
			if( m_dicLoadedStateInfo.ContainsKey(_nDataTypeIdx) == false )
			{
				m_dicLoadedStateInfo.Add(_nDataTypeIdx, true);
			}
		}

		return _out;

	}
#endregion Any

#region Single item
	public virtual Dictionary<K,T> getItems<K, T>( List<K> _nArgUIDList, int _nDataTypeIdx=0 ) where T : new()
	{
		// Null or empty key lists return null, not an empty dictionary.
		if( _nArgUIDList == null ) return null;
		if( _nArgUIDList.Count <= 0 ) return null;

		return getItems<K, T>( _nArgUIDList, _nDataTypeIdx, m_arrTableName[_nDataTypeIdx] );
	}

	/// Table에 해당 KEY값으로 찾은 정보를 반환한다.
	protected Dictionary<K,T> getItems<K, T>( List<K> _nArgUIDList, int _nDataTypeIdx, string _strTableName ) where T : new()
	{
		if( _nArgUIDList == null ) return null;
		if( _nArgUIDList.Count <= 0 ) return null;
		// A null SQLiteManager instance returns null before anything is built.
		if( SQLiteManager.getInstance == null ) return null;

		Dictionary<K,T> _out   = new Dictionary<K,T>();	//찾은 결과를 모아두는 dic

		List<K> lstRequestKeyList = new List<K>(); //캐싱 정보에 없는 Key들

		if( m_bUseCache && m_delGetCachedItem != null )
		{
			// Each key is asked of the cache separately; misses collect in lstRequestKeyList so
			// one query covers them all.
			for(int nArgIdx=0; nArgIdx < _nArgUIDList.Count; nArgIdx++ )
			{
				object objItem = m_delGetCachedItem(_nDataTypeIdx, _nArgUIDList[nArgIdx]);
				if( objItem != null )
				{ _out[_nArgUIDList[nArgIdx]] = (T)objItem; }	// a key asked twice is answered once, as the query does
				else
				{ lstRequestKeyList.Add(_nArgUIDList[nArgIdx]); }
			}

		}
		else
		{
			// Without a cache the caller's list is used as it is; it is only read here.
			lstRequestKeyList = _nArgUIDList;
		}

		DataTable dtResult = null;
		if( lstRequestKeyList != null )
		{
			if( lstRequestKeyList.Count > 0 )
			{
				// Keys [3, 5, 7] with 5 cached and key column uid give uid IN (3,7); keys are
				// written as their ToString text, unquoted.
				StringBuilder strbWhere = new StringBuilder();
				strbWhere.AppendFormat("{0} IN (",  m_arrTableKey[_nDataTypeIdx]);
				for(int nListIdx=0; nListIdx < lstRequestKeyList.Count; nListIdx++ )
				{
					if( nListIdx==0 )
						strbWhere.Append( lstRequestKeyList[nListIdx].ToString() );
					else
						strbWhere.AppendFormat(",{0}", lstRequestKeyList[nListIdx].ToString() );
				}
				strbWhere.Append(")");

				Debug.Log("" + strbWhere.ToString());
				if( SQLiteManager.getInstance.getData(ref dtResult, string.Format("SELECT * FROM {0} WHERE {1}", _strTableName, strbWhere.ToString())) == true )
				{
					// Queried rows go into the same dictionary as the cache hits, so the result
					// mixes both; keys missing from the table are simply absent.
					bool bResult = parsingData( ref _out, dtResult, _nDataTypeIdx );
				}
			}
		}

		return _out;
	}
#endregion Single item

#region List item

	/// Table에 해당 KEY값으로 찾은 정보를 반환한다.
	protected virtual Dictionary<K,List<T>> getListItems<K, T>( List<K> _nArgUIDList, int _nDataTypeIdx, string _strTableName ) where T : new()
	{
		if( _nArgUIDList == null ) return null;
		if( _nArgUIDList.Count <= 0 ) return null;
		if( SQLiteManager.getInstance == null ) return null;

		Dictionary<K, List<T>>  _out   = new Dictionary<K, List<T>>();    //찾은 결과를 모아두는 dic

		List<K> lstRequestKeyList = new List<K>(); //캐싱 정보에 없는 Key들
		if( m_bUseCache && m_delGetCachedItem != null )
		{
			for(int nArgIdx=0; nArgIdx < _nArgUIDList.Count; nArgIdx++ )
			{
				object objItem = m_delGetCachedItem(_nDataTypeIdx, _nArgUIDList[nArgIdx]);
				if( objItem != null )
				{
					// Only non-empty cached lists are used; a key with an empty list is queried
					// again.
					if( ((List<T>)objItem).Count > 0 )
					{
						_out[_nArgUIDList[nArgIdx]] = (List<T>)objItem;
						continue;
					}
				}
				lstRequestKeyList.Add(_nArgUIDList[nArgIdx]);
			}

		}
		else
		{
			lstRequestKeyList = _nArgUIDList;
		}

		DataTable dtResult = null;
		if( lstRequestKeyList != null )
		{
			if( lstRequestKeyList.Count > 0 )
			{
				StringBuilder strbWhere = new StringBuilder();
				strbWhere.AppendFormat("{0} IN (",  m_arrTableKey[_nDataTypeIdx]);
				for(int nListIdx=0; nListIdx < lstRequestKeyList.Count; nListIdx++ )
				{
					if( nListIdx==0 )
						strbWhere.Append( lstRequestKeyList[nListIdx].ToString() );
					else
						strbWhere.AppendFormat(",{0}", lstRequestKeyList[nListIdx].ToString() );
				}
				strbWhere.Append(")");

				Debug.Log("" + strbWhere.ToString());
				if( SQLiteManager.getInstance.getData(ref dtResult, string.Format("SELECT * FROM {0} WHERE {1}", _strTableName, strbWhere.ToString())) == true )
				{
					// Rows are grouped per key by the list overload of parsingData.
					bool bResult = parsingData( ref _out, dtResult, _nDataTypeIdx );
				}
			}
		}

		return _out;
	}
#endregion List item


#region parsing
	//Table에 해당 KEY값으로 찾은 정보를 _out에 담아준다.
	protected virtual bool parsingData<K,T>( ref Dictionary<K,T> _out, DataTable _cItems, int _nType=0 ) where T : new()
	{
		// Returns false only for a null or empty table; true does not mean any row produced a key.
		if( _cItems == null || _cItems.Rows.Count == 0 ) return false;

		if( _out == null ) _out   = new Dictionary<K,T>();

		K pKey = default(K);
		T pItem = default(T);

		for( int nRowsIdx=0; nRowsIdx < _cItems.Rows.Count; nRowsIdx++ )
		{
			// Data Row 확인.
			if( _cItems.Rows[nRowsIdx] == null ) continue; //컬럼이 비였으면 다음컬럼

			// Data parsing
			pKey = (K)parsingDetailAndKey<T>( ref pItem,  _cItems.Rows[nRowsIdx] , _nType );
			if( pKey == null ) continue;

			// A later row with an existing key replaces the earlier item.
			if( _out.ContainsKey(pKey) )
			{ _out[pKey] = pItem; }
			else
			{ _out.Add(pKey, pItem); }
		}// end of for each

		return true;
	}	// end of parsingData

	//Table에 해당 KEY값으로 찾은 정보를 _out에 담아준다.
	protected virtual bool parsingData<K,T>( ref Dictionary<K, List<T>> _out, DataTable _cItems, int _nType=0 ) where T : new()
	{
		if( _cItems == null || _cItems.Rows.Count == 0 ) return false;

		if( _out == null ) _out   = new Dictionary<K, List<T>>();

		K pKey = default(K);
		T pItem = default(T);

		for( int nRowsIdx=0; nRowsIdx < _cItems.Rows.Count; nRowsIdx++ )
		{
			// Data Row 확인.
			if( _cItems.Rows[nRowsIdx] == null ) continue; //컬럼이 비였으면 다음컬럼

			// Data parsing
			pKey = (K)parsingDetailAndKey<T>( ref pItem,  _cItems.Rows[nRowsIdx] , _nType );
			if( pKey == null ) continue;

			// Rows with keys 4, 4 and 9 and items a, b and c give {4: [a, b], 9: [c]}.
			if( _out.ContainsKey(pKey) )
			{ 
				_out[pKey].Add(pItem);
			}
			else
			{ 
				List<T> lstValues = new List<T>();
				lstValues.Add( pItem );
				_out.Add(pKey, lstValues); 
			}
		}// end of for each

		return true;
	}	// end of parsingData
#endregion parsing

#endregion multiple item
#endregion Item Method

#region Common function parsing
	// 캐스팅 테스트 용도.
	protected T getTemplateToString<T>( string _strStr )
	{
		// Empty input gives default(T) silently, and a failed conversion logs and also gives
		// default(T). Convert.ChangeType here uses the current culture.
		if( _strStr==null || _strStr.Length <= 0 ) return default(T);

		try
		{ return (T)System.Convert.ChangeType( _strStr, typeof(T)); }
		catch
		{
			Debug.LogError("getTemplateToString: Error" + _strStr);
		}

		return default(T);
	}

	//string
	protected string getString( string _strStr, bool _bIsPassNONE=false  )
	{
		if( _strStr==null || _strStr.Length <= 0 ) return null;
		if( _bIsPassNONE==false )
		{
			// Matches any case, so NONE and none also become null; passing _bIsPassNONE as true
			// keeps the text.
			if( _strStr.ToLower().Equals("none") ) return null; //클라이언트는 None으로 들어온다.
		}
		return _strStr;
	}

	//byte
	protected byte getByteToString( string _strStr)
	{
		// The byte helper falls back to 0, while the short, int, long, float and double helpers
		// fall back to -1 for empty or unparsable text.
		byte nCalc = 0;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = byte.Parse(_strStr); }
		catch
		{
			Debug.LogError("getByteToString: Error - casting " + _strStr);
		}

		return nCalc;
	}

	//short
	protected short getShortToString( string _strStr)
	{
		short nCalc = -1;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = short.Parse(_strStr); }
		catch
		{
			Debug.LogError("getShortToString: Error - casting " + _strStr);
		}

		return nCalc;
	}

	//int
	protected int getIntToString( string _strStr)
	{
		// '42' gives 42, '' gives -1 without a log, and 'abc' gives -1 with an error log; a stored
		// -1 reads the same as a failure.
		int nCalc = -1;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = int.Parse(_strStr); }
		catch
		{
			Debug.LogError("getIntToString: Error - casting " + _strStr);
		}

		return nCalc;
	}

	//long
	protected long getLongToString( string _strStr)
	{
		long nCalc = -1;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = long.Parse(_strStr); }
		catch
		{
			Debug.LogError("getLongToString: Error - casting");
		}

		return nCalc;
	}
	//float
	protected float getFloatToString( string _strStr)
	{
		// The stored data writes a dot as its decimal separator, whatever the device's settings.
		float nCalc = -1;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = float.Parse(_strStr, System.Globalization.CultureInfo.InvariantCulture); }
		catch
		{
			Debug.LogError("getFloatToString: Error - casting " + _strStr);
		}

		return nCalc;
	}
	//double
	protected double getDoubleToString( string _strStr)
	{
		double nCalc = -1;

		if( _strStr==null || _strStr.Length <= 0 ) return nCalc;

		try
		{ nCalc = double.Parse(_strStr, System.Globalization.CultureInfo.InvariantCulture); }
		catch
		{
			Debug.LogError("getDoubleToString: Error - casting");
		}

		return nCalc;
	}
	
	//bool
	protected bool getBoolToString( string _strStr)
	{
		bool bReturn = false;

		if( _strStr==null || _strStr.Length <= 0 ) return bReturn;

		// Parses as a short, so '1' and '-3' are true and '0' is false; text such as 'true' fails,
		// logs and returns false.
		try
		{ bReturn = (short.Parse( _strStr ) != 0); }
		catch
		{
			Debug.LogError("getBoolToString: Error - casting");
		}

		return bReturn;
	}

    //일반  DataRow 에 해당 key가 있는지 확인
    protected bool ExistData(DataRow _cTarget, string _strKey)
    {
        // A missing key logs an error naming it and returns false.
        bool isExistData = _cTarget.ContainsKey(_strKey);
        if ( ! isExistData )
        {
            Debug.LogError("ExistData() Fail Can't Find DataKey : " + _strKey + " please check among DataRow or QueryFormat");
        }
        return isExistData;
    }

#endregion
}
