/*
 * Loads gacha entries from one table keyed by UID and turns each row into a GachaInfo. Each entry
 * gets a localized name, an inventory list type and an icon atlas path and sprite name.
 * parsingDetailAndKey builds each entry, asking StringsManager and ResourceManager for the text
 * and resource values, and then passes it to addCacheItem. addCacheItem stores the entry in a
 * dictionary keyed by UID. getCachedItem and GetGachaInfo_byUID read entries back with type index
 * 0.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Data;

/// <summary>
/// Display data for one gacha entry. Fields hold 0, empty strings or ILT_NONE until
/// parsingDetailAndKey fills them.
/// </summary>
public class GachaInfo 
{
    public int m_nUID;
    public string m_strName;
    public UIInventoryItemList.eItemListType m_eInvenType;

    public string m_strAtlasPath;
    public string m_strIconName;

    public GachaInfo()
    {
        m_nUID = 0;
        m_strName = string.Empty;
        m_eInvenType = UIInventoryItemList.eItemListType.ILT_NONE;

        m_strAtlasPath = string.Empty;
        m_strIconName = string.Empty;
    }
}

// Gacha 관련 매니져 Class
public class GachaInfoManager : ManagerBase<GachaInfoManager> 
{ 
    // 가챠 정보
    public static int TYPE_GACHA_INFO = 0;
    /// <summary>
    /// Only one table is loaded, so 0 is the only valid type.
    /// </summary>
    public static int TYPE_MAX = 1;

    /// <summary>
    /// Gacha entries keyed by the UID column value; the first entry stored for a UID is kept.
    /// </summary>
    private Dictionary<int, GachaInfo> m_dicGachaInfo;

    public GachaInfoManager()
	{
		if( m_arrTableName == null ) { m_arrTableName = new string[] { "TB_", }; }
		if( m_arrTableKey  == null ) { m_arrTableKey  = new string[] { "UID" }; }

        m_bUseCache             = true;
        m_delGetCachedItem		= getCachedItem;
		m_delAddCacheItem		= addCacheItem;

        if (m_bUseCache == true)
        {
            if (m_dicGachaInfo == null) { m_dicGachaInfo = new Dictionary<int, GachaInfo>(); }
        }
	}
    ~GachaInfoManager()
    {
        clearValues();
        m_dicGachaInfo = null;
    }

    public override void clearValues()
    {
        base.clearValues();

        if (m_dicGachaInfo != null) { m_dicGachaInfo.Clear(); }
    }

	#region 멀티맵 캐싱 관리
    /// <summary>
    /// Same contract as the other managers: _arglist[0] is the type and _arglist[1] is a UID or
    /// null. A null UID returns the whole dictionary; an unknown UID returns null.
    /// </summary>
    public object getCachedItem( params object[] _arglist )
	{
		if( _arglist == null ) { return null; }
		if( _arglist[0]		 == null ) { return null; }

		int nType 			= int.Parse( _arglist[0].ToString() );
		if( nType < 0 || nType >= (int)TYPE_MAX ) { return null; }

        if (_arglist[1] == null) {
            
            switch (nType) {
                case 0:
                    return m_dicGachaInfo;
            }
        }
        else {

            int nUID = int.Parse( _arglist[1].ToString() );
            switch (nType) {
                case 0:
                    if (m_dicGachaInfo.ContainsKey(nUID)) { return m_dicGachaInfo[nUID]; }
                    break;
            }
        }

		return null;
	}

	public void addCacheItem( params object[] _arglist )
	{
		if( _arglist == null ) { return; }
		if( _arglist[0]  == null ) { return; }
		if( _arglist[1]  == null ) { return; }
		if( _arglist[2]  == null ) { return; }

		int nType			= int.Parse( _arglist[0].ToString() );
		if( nType < 0 || nType >= (int)TYPE_MAX ) { return; }
		// The key is converted with getIntToString instead of int.Parse, unlike the type argument
		// above.
		int nKey			= getIntToString(_arglist[1].ToString() );
		switch( nType )
		{
			case 0:
                {
                    GachaInfo cGachaInfo = _arglist[2] as GachaInfo;
                    if (m_dicGachaInfo.ContainsKey(nKey) == false && cGachaInfo != null)
                    {
                        m_dicGachaInfo.Add(nKey, cGachaInfo);
                    }
                }
                break;
            default:
                break;
        }
	}
	#endregion

    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        // _nType must be 0, because it indexes the one-element key array before any type check.
        object oKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
        string strAtlasPath = string.Empty;

        _out = new T();
        switch (_nType)
        {
        case 0:
            {
                GachaInfo cGachaInfo = _out as GachaInfo;
                if (cGachaInfo != null)
                {
                    cGachaInfo.m_nUID           = (int)oKey;

                    // The Name column holds a key that is looked up in StringsManager's gacha
                    // string set.
                    cGachaInfo.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().
                                                    getStrings(StringsManager.IDX_GACHA, _cDataRow["Name"].ToString());

                    // RewardType is stored one higher than the enum's underlying value, so a
                    // column value of 1 maps to the enum member with value 0.
                    cGachaInfo.m_eInvenType     = (UIInventoryItemList.eItemListType
                        )(getIntToString(_cDataRow["RewardType"].ToString()) - 1);

                    strAtlasPath = _cDataRow["Icon"].ToString();
                    if(strAtlasPath != null)
                    {
                        // The Icon column holds a resource key. STR_ROOT_PATH is put before the
                        // atlas path from ResourceManager, and the sprite name comes from the same
                        // key.
                        cGachaInfo.m_strAtlasPath = STR_ROOT_PATH +
                                MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strAtlasPath);
                        cGachaInfo.m_strIconName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strAtlasPath);
                    }                   
                }
            }
            break;
        default:
            break;
        }

        if (m_delAddCacheItem != null && m_bUseCache == true)
        {
            m_delAddCacheItem(_nType, (int)oKey, _out);
        }

        return oKey;
    }

    /// <summary>
    /// Looks up type 0 by UID through getItem.
    /// </summary>
    public GachaInfo GetGachaInfo_byUID(int _nUID)
    {
        return getItem<GachaInfo>(0, _nUID);
    }
}
