/*
 * Loads crafting recipes from the CRAFT_INFO sheet into CraftInfo records cached by CRAFT_UID, and
 * answers queries over them. parsingDetailAndKey fills each record from a DataRow with fixed
 * columns, optional grade and class limits, per-slot material ids and amounts, and reward values.
 * It then hands type, key and record to addCacheItem through the delegate set in the constructor.
 * getCachedItem reads the cache back for the base manager. The query methods walk the full set
 * from getItemsAll to find a recipe by uid or max-grade item uid, or to filter by craft type and
 * category.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class CraftManager : ManagerBase<CraftManager> 
{
	/// <summary>
	/// The single type is 0; TYPE_MAX bounds the type checks in the cache delegates and in parsing.
	/// </summary>
	public static int TYPE_CRAFT				= 0;

	public static int TYPE_MAX					= 1; // 최대 값

	Dictionary<int, CraftInfo> m_dicCraftInfo;
	
	public CraftManager()
	{
		if( m_arrTableName == null )
			m_arrTableName = new string[]{ "CRAFT_INFO" }; // 엑셀 파일 시트 이름
		if( m_arrTableKey == null )
			m_arrTableKey = new string[]{ "CRAFT_UID" }; // table key 이름
		
		// 캐싱
		m_bUseCache = true;
		
		// 캐싱 관련 델리게이트 등록
		m_delGetCachedItem = new getCachedItem( getCachedItem );
		m_delAddCacheItem = new addCacheItem(addCacheItem);
		// m_bUseCache is set true just above, so the dictionary is always created here.
		if( m_bUseCache )
		{
			if( m_dicCraftInfo == null )
				m_dicCraftInfo = new Dictionary<int, CraftInfo>();
		}
	}
	/// <summary>
	/// clearValues only empties the dictionary, leaving it usable for a reload; the finalizer
	/// additionally drops the reference.
	/// </summary>
	~CraftManager()
	{
		clearValues();
		m_dicCraftInfo = null;
	}
	public override void clearValues()
	{
		base.clearValues();
		
		if( m_dicCraftInfo != null )
		{
			m_dicCraftInfo.Clear();
		}		
	}
	
	/// <summary>
	/// 캐싱된 거 가져오기
	/// </summary>
	/// <param name="_arglist"></param>
	/// <returns></returns>
	public object getCachedItem( params object[] _arglist )
	{
		// Arguments are [type, key]; a null key asks for the whole dictionary.
		if( _arglist == null )
			return null;
		
		if( _arglist[0] == null )
			return null;
		
		int nType = int.Parse(_arglist[0].ToString());
		
		// 타입 검사
		if( 0 > nType || TYPE_MAX <= nType )
		{
			return null;
		}		
		
		int nKey;
		
		switch( nType )
		{
		case 0:// _LIST
			if(_arglist[1] == null)
			{
				// This is the live dictionary, not a copy.
				return m_dicCraftInfo;
			}							
			else
			{
				nKey = int.Parse(_arglist[1].ToString());
				if( m_dicCraftInfo.ContainsKey( nKey ) )
					return m_dicCraftInfo[nKey];
			}
			break;
		default:
			break;			
		}
		
		return null;
	}
	
	/// <summary>
	/// 캐싱
	/// </summary>
	/// <param name="_arglist"></param>
	/// <returns></returns>
	public void addCacheItem( params object[] _arglist )
	{
		if( _arglist == null )
			return;
		
		// Arguments are [type, key, record], and all three must be non-null.
		if( _arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
			return;
		
		int nType = int.Parse(_arglist[0].ToString());
		int nKey = int.Parse(_arglist[1].ToString());
		
		// 타입 검사
		if( 0 > nType || TYPE_MAX <= nType )
		{
			return;
		}	
		
		switch( nType )
		{
		case 0:// _LIST
		{
			CraftInfo cInfo = _arglist[2] as CraftInfo;
			
			// The first record under a key wins; duplicates and values that are not CraftInfo are
			// ignored.
			if( !m_dicCraftInfo.ContainsKey( nKey ) && cInfo != null )
				m_dicCraftInfo.Add( nKey, cInfo );
		}
			break;
		default:
			break;			
		}
	}
	/// <summary>
	/// 데이타 파싱
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="_out"></param>
	/// <param name="_cDataRow"></param>
	/// <param name="_nType"></param>
	/// <returns></returns>
	public override System.Object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		// 타입 검사
		if( 0 > _nType || TYPE_MAX <= _nType )
		{
			// The type also indexes m_arrTableKey below, so it is checked first; with one key,
			// only 0 passes.
			return null;
		}
		
		// 읽어온 id
		System.Object objValue = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
		string key;
		string strKey = "";
		int i;
		
		// 메모리 할당
		_out = new T();
		
		switch( _nType )
		{
		case 0:// eINFO는 Excel의 시트명과 동일하다.
		{
			// 실제 데이타 넘겨주기
			CraftInfo _outInfo = _out as CraftInfo;
			if(_outInfo != null)
			{
				_outInfo.m_nUID				= (int)objValue;
				// These columns are read without a presence check, so the sheet must contain them.
				// MIN_GRADE and LIMIT_CLASS are optional and leave the record's own values when
				// absent.
				_outInfo.m_strName			= _cDataRow["NAME_ID"].ToString();
				_outInfo.m_eCraftType		= (CRAFT.eCRAFTTYPE)getIntToString(_cDataRow["CRAFT_TYPE"].ToString());
				_outInfo.m_nCateroryType	= getIntToString(_cDataRow["CATEGORY"].ToString());

		        if (_cDataRow.ContainsKey("MIN_GRADE"))
		            _outInfo.m_eGrade =
		                (COMMONTYPE.eGRADE) getIntToString(_cDataRow["MIN_GRADE"].ToString());

                if (_cDataRow.ContainsKey("LIMIT_CLASS"))				
                {
		            _outInfo.setLimitClass(getIntToString(_cDataRow["LIMIT_CLASS"].ToString()));
		        }

                _outInfo.m_nLimitChapter     = getIntToString(_cDataRow["CHAPTER"].ToString());
                _outInfo.m_nLimitStage       = getIntToString(_cDataRow["STAGE"].ToString());
                _outInfo.COST                = getIntToString(_cDataRow["COST"].ToString());
                // MAX_UID ties the recipe to its max-grade item; getCraftInfo_BasicItem matches on
                // it.
                _outInfo.m_nMaxGradeItemUID  = getIntToString(_cDataRow["MAX_UID"].ToString());

				// 재료
				for (i = 0; i < COMMONRULE.NUM_CRAFTMATERIAL; ++i)
				{
					// uid
					strKey = string.Format("MATERIAL{0}", i+1);
					
					// Slot i reads column MATERIAL(i+1); for example, i = 0 uses MATERIAL1 and
					// MATERIAL1_NUM. The uid column is optional, but the amount column is read
					// unconditionally.
					if(_cDataRow.ContainsKey(strKey))
						_outInfo.setCraftMaterialUID(i, _cDataRow[strKey].ToString(), true);
					
					// amount
					strKey = string.Format("MATERIAL{0}_NUM", i+1);
					
					_outInfo.setCraftMaterialAmount(i, getIntToString(_cDataRow[strKey].ToString()));
				}

				// 확률
				for (i = 0; i < CraftInfo.NUM_REWARDVALUE; i++)
				{
					// Each present VALUE_NUMn column is passed to AddReward in order n = 1, 2, …;
					// absent columns are skipped rather than filled.
					key = string.Format("VALUE_NUM{0}", i + 1);
					if (_cDataRow.ContainsKey(key))
						_outInfo.AddReward(getIntToString(_cDataRow[key].ToString()));
				}
			}
		}
			break;
		}
		
		// 캐슁
		if( m_delAddCacheItem != null && m_bUseCache )
		{
			// The key is unboxed with (int), so objValue must be the boxed int produced by
			// getIntToString.
			m_delAddCacheItem( _nType, (int)objValue, _out );
		}
		
		// 성공
		return objValue;
	}

	/// <summary>
	/// Returns the first recipe, in dictionary enumeration order, whose key or max-grade item uid
	/// equals _nUID. Returns null if none matches.
	/// </summary>
	public CraftInfo getCraftInfo_BasicItem(int _nUID)
	{
		Dictionary<int, CraftInfo> dic = getItemsAll<int, CraftInfo>();
		foreach (var item in dic)
		{
			if (item.Key == _nUID)
				return item.Value;

			if(item.Value.m_nMaxGradeItemUID == _nUID)
				return item.Value;
		}

		return null;
	}

	/// <summary>
	/// Builds a new list on each call by scanning every recipe. When nothing matches, the result is
	/// an empty list, not null.
	/// </summary>
	public List<CraftInfo> GetListWithType(CRAFT.eCRAFTTYPE _eCraftType)
	{
		Dictionary<int, CraftInfo> dicOrigin = getItemsAll<int, CraftInfo>();
		Dictionary<int, CraftInfo>.Enumerator it = dicOrigin.GetEnumerator();
		List<CraftInfo> listCraftInfo = new List<CraftInfo>();

		while (it.MoveNext())
		{
			var item = it.Current;
			if(item.Value.m_eCraftType != _eCraftType)
				continue;

			listCraftInfo.Add(item.Value);
		}
		return listCraftInfo;
	}
	/// <summary>
	/// The same scan, except the category must also match.
	/// </summary>
	public List<CraftInfo> GetListWithType(CRAFT.eCRAFTTYPE _eCraftType, int _nCategory)
	{
		Dictionary<int, CraftInfo> dicOrigin = getItemsAll<int, CraftInfo>();
		Dictionary<int, CraftInfo>.Enumerator it = dicOrigin.GetEnumerator();
		List<CraftInfo> listCraftInfo = new List<CraftInfo>();

		while (it.MoveNext())
		{
			var item = it.Current;
			if(item.Value.m_eCraftType != _eCraftType)
				continue;

			if (item.Value.m_nCateroryType != _nCategory)
				continue;

			listCraftInfo.Add(item.Value);
		}
		return listCraftInfo;
	}
}
