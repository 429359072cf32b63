/*
 * Loads rows of the Table_Item_Obtain_Info table into ItemGainInfo objects and caches them in a
 * dictionary keyed by I_UID. The constructor assigns getCachedItem and addCacheItem to the
 * m_delGetCachedItem and m_delAddCacheItem delegate fields. parsingDetailAndKey turns one DataRow
 * into an ItemGainInfo with five gain entries and stores it through the add delegate. Later
 * lookups go through getCachedItem by type and key. Only type 0 is valid, and every entry point
 * rejects other types.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using UnityEngine;

//아이템 획득 정보 관리
public class ItemGainInfoManager : ManagerBase<ItemGainInfoManager>
{
	private const int TYPE_ITEM_GAIN_INFO = 0;				//아이템 획득 정보 타입
	/// <summary>
	/// TYPE_MAX is one past the last valid type, so the range checks accept only 0. The type also
	/// indexes m_arrTableName and m_arrTableKey.
	/// </summary>
	private const int TYPE_MAX = (TYPE_ITEM_GAIN_INFO + 1);	//최대 타입
														
    //캐쉬로 관리 되는 데이터
    Dictionary<int, ItemGainInfo> m_dicItemGainInfo;

	public ItemGainInfoManager()
	{
		// The arrays are filled only while still null, so values that are already set are kept.
		// Index 0 matches TYPE_ITEM_GAIN_INFO.
		if( m_arrTableName == null)
		{
			m_arrTableName = new string[1] { "Table_Item_Obtain_Info"};
		}
		if( m_arrTableKey == null)
		{
			m_arrTableKey = new string[1] { "I_UID"};
		}
            
        m_bUseCache = true;

        m_delGetCachedItem = getCachedItem;
        m_delAddCacheItem = addCacheItem;      
            
        //캐쉬사용이고 아이템 획득 정보 인스턴스가 NULL이면 생성
        if( m_bUseCache && m_dicItemGainInfo == null)
        {
            m_dicItemGainInfo = new Dictionary<int, ItemGainInfo>();
        }
            
	}
    
    ~ItemGainInfoManager()
    {
        clearValues();
        m_dicItemGainInfo = null;

    }

    //모든 데이터 지우기
    public override void clearValues()
    {
        base.clearValues();

        if (m_dicItemGainInfo != null)
        {
            m_dicItemGainInfo.Clear();
        }
    }

    //캐쉬된 아이템 얻기
    public object getCachedItem(params object[] _arglist)
    {
        if (_arglist == null)
        {
            return null;
        }

        if (_arglist[0] == null)
        {
            return null;
        }

        // Arguments are parsed from their string form, so a boxed int and a numeric string both
        // work.
        int nType = int.Parse(_arglist[0].ToString());

        //타입 검사 

        if (nType < 0 || nType >= TYPE_MAX)
        {
            return null;
        }

        int nKey = 0;

        //키 검사
        if (_arglist[1] == null)
        {

            // With a null key the whole dictionary is returned instead of one entry. For example,
            // (0, null) yields every cached ItemGainInfo.
            switch (nType)
            {
                //아이템 획득 정보이면
                case ItemGainInfoManager.TYPE_ITEM_GAIN_INFO:
                    {
                        //딕셔너리에서 가져옴
                        return m_dicItemGainInfo;

                    }
            }
        }

        else
        {
            // A key that is not cached falls through to the final null, the same result as an
            // invalid type.
            nKey = int.Parse(_arglist[1].ToString());

            switch (nType)
            {
                //아이템 획득 정보이면
                case ItemGainInfoManager.TYPE_ITEM_GAIN_INFO:
                    {
                        //검색된 키가 있다면
                        if (m_dicItemGainInfo.ContainsKey(nKey))
                        {
                            return m_dicItemGainInfo[nKey];
                        }
                        break;
                    }
            }
        }

        return null;
    }

    //캐쉬에 아이템 추가
    public void addCacheItem(params object[] _arglist)
    {
        if (_arglist == null)
        {
            return;
        }

        // Type, key and value must all be non-null, otherwise nothing is added.
        if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
        {
            return;
        }


        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());

        //타입 검사 
        if (nType < 0 || nType >= TYPE_MAX)
        {
            return;
        }


        switch (nType)
        {
            //아이템 획득 정보이면
            case ItemGainInfoManager.TYPE_ITEM_GAIN_INFO:
                {
                    // A value that is not an ItemGainInfo becomes null and is skipped. An existing
                    // key keeps its first entry, so adding the same UID again never overwrites it.
                    ItemGainInfo cItemGainInfo = _arglist[2] as ItemGainInfo;


                    //캐시에 추가
                    if (!m_dicItemGainInfo.ContainsKey(nKey) && cItemGainInfo != null)
                    {
                        //딕셔너리에 추가
                        m_dicItemGainInfo.Add(nKey, cItemGainInfo);
                    }
                    break;
                }
        }

    }

    //파싱하고 키까지 가져온다.
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        //타입 검사
        if (_nType < 0 || _nType >= TYPE_MAX)
        {
            return null;
        }

        //파싱 
        var nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        var strTemp = "";

        // A new T is always created, even when T is not ItemGainInfo, and in that case nothing
        // below fills it.
        _out = new T();

        switch (_nType)
        {
            case ItemGainInfoManager.TYPE_ITEM_GAIN_INFO:
                {
                    ItemGainInfo cItemGainInfo = _out as ItemGainInfo;

                    ItemGainInfo.sGainTypeInfo sGainTypeInfoInfo = new ItemGainInfo.sGainTypeInfo();
                    if (cItemGainInfo is ItemGainInfo)
                    {
                        cItemGainInfo.m_nUID = nKey;

                        // Each row holds five gain slots in numbered columns. For i = 0,
                        // ItemObtain1 gives the gain type, Value1 goes into m_nValue1 and Effect1
                        // into m_nValue2, up through column 5.
                        for (int i = 0; i < 5; i++)
                        {
                            strTemp = string.Format("ItemObtain{0}", i + 1);

                            sGainTypeInfoInfo.m_eGainType = (ItemGainInfo.eGainPlaceType)getIntToString(_cDataRow[strTemp].ToString());

                            strTemp = string.Format("Value{0}", i + 1);

                            sGainTypeInfoInfo.m_nValue1 = getIntToString(_cDataRow[strTemp].ToString());

                            strTemp = string.Format("Effect{0}", i + 1);

                            sGainTypeInfoInfo.m_nValue2 = getIntToString(_cDataRow[strTemp].ToString());

                            cItemGainInfo.AddGainTypeInfo(sGainTypeInfoInfo);
                        }
                    }


                    break;
                }
        }

        //캐싱
        if (m_delAddCacheItem != null && m_bUseCache == true)
        {
            // The delegate set in the constructor leads to addCacheItem, which ignores an _out
            // that is not an ItemGainInfo.
            m_delAddCacheItem(_nType, nKey, _out);
        }


        // The parsed key is returned boxed; null is returned only for an out-of-range type.
        return nKey;


    }


}
