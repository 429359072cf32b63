/*
 * Loads ranking reward rows from the "ranking_reward" table and keeps them in an in-memory cache
 * grouped by UID. parsingDetailAndKey turns each row into an ArenaRewardData with five
 * type/code/count slots and an icon resolved through ResourceManager. It then passes the object to
 * addCacheItem through the delegate set in the constructor. getCachedItem answers later lookups
 * from that dictionary, returning either one UID's list or the whole dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using LitJson;

/// <summary>
/// One reward row. The three arrays are parallel, so index i of m_nType, m_nCode and m_nCount all
/// come from the columns numbered i+1.
/// </summary>
public class ArenaRewardData
{
    public int m_nUID;                      //. 순위번호
    public int[] m_nType;                   //. 보상 타입
    public int[] m_nCode;                   //. 보상 코드
    public int[] m_nCount;                  //. 보상 포인트
    public string m_strIconAtlasPath;       //. Icon Atlas Image Path
    public string m_strIconName;            //. Icon Image Name
    public string m_strDesc;                //. 보상 설명
    public string m_strTooltip;             //. 보상 툴팁
}

public class ArenaRewardDataManager : ManagerBase<ArenaRewardDataManager>
{
    static int TYPE_ARENA_REWARD = 0;
    const int TYPE_MAX = 1;

    /// <summary>
    /// Maps a UID to every reward row parsed with that UID, in the order the rows were added.
    /// </summary>
    private Dictionary<int, List<ArenaRewardData>> m_dicArenaRewardData = null;

    //. 생성자
    public ArenaRewardDataManager()
    {
        if( m_arrTableName == null )
            m_arrTableName = new string[TYPE_MAX] { "ranking_reward" };
        if (m_arrTableKey == null)
            m_arrTableKey = new string[TYPE_MAX] { "UID" };
        // Caching is on: the base class gets this class's own lookup and add methods, and the
        // dictionary they use is created right here.
        m_bUseCache = true;
        m_delGetCachedItem = getCachedItem;
        m_delAddCacheItem = addCacheItem;

        if (m_bUseCache && null == m_dicArenaRewardData)
        {
            m_dicArenaRewardData = new Dictionary<int, List<ArenaRewardData>>();
        }
    }

    //. 소멸자
    ~ArenaRewardDataManager()
    {
        clearValues();
        m_dicArenaRewardData = null;
    }

    /// <summary>
    /// Clears the base state first, then the reward dictionary; the dictionary object itself stays,
    /// so later adds still work.
    /// </summary>
    public override void clearValues()
    {
        base.clearValues();

        if (null != m_dicArenaRewardData)
        {
            m_dicArenaRewardData.Clear();
        }
    }

    /// <summary>
    /// Arguments are (type, key). A null key returns the whole dictionary and a key returns that
    /// UID's list; a null type, a type outside 0..TYPE_MAX-1 or a UID with no entries returns null.
    /// </summary>
    public object getCachedItem(params object[] _arglist)
    {
        if (null == _arglist)
            return null;

        if (null == _arglist[0]) //. _nType
            return null;

        // Values go through ToString and int.Parse, so they may arrive boxed as any type whose
        // text is an integer; any other text throws FormatException.
        int nType = int.Parse(_arglist[0].ToString());
        if (nType < 0 || nType >= TYPE_MAX)
            return null;

        int nKey = -1; //. _lKey
        if (null != _arglist[1])
            nKey = int.Parse(_arglist[1].ToString());

        switch ((int)nType)
        {
            case 0:
                {
                    if (null == _arglist[1])
                    {
                        return m_dicArenaRewardData;
                    }
                    else if (m_dicArenaRewardData.ContainsKey(nKey))
                    {
                        return m_dicArenaRewardData[nKey];
                    }
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Arguments are (type, key, item). Nothing is added when any of them is null, when the type is
    /// out of range, or when the item is not an ArenaRewardData.
    /// </summary>
    public void addCacheItem(params object[] _arglist)
    {
        if (null == _arglist)
            return;

        if (null == _arglist[0] || null == _arglist[1] || null == _arglist[2])
            return;

        int nType   = int.Parse(_arglist[0].ToString());    //. _nType
        int nKey    = int.Parse(_arglist[1].ToString());    //. _lKey
        if (nType < 0 || nType >= TYPE_MAX)
            return;

        switch ((int)nType)
        {
            case 0:
                {
                    ArenaRewardData cInfo = _arglist[2] as ArenaRewardData;         //. _out
                    if (null != cInfo)
                    {
                        // A UID already present gets the new reward appended instead of replaced,
                        // so two rows with UID 3 leave a two-element list under key 3.
                        if (m_dicArenaRewardData.ContainsKey(nKey))
                        {
                            m_dicArenaRewardData[nKey].Add(cInfo);
                        }
                        else
                        {
                            List<ArenaRewardData> cNewList = new List<ArenaRewardData>();
                            cNewList.Add(cInfo);
                            m_dicArenaRewardData.Add(nKey, cNewList);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns the UID as the key; the key column name comes from m_arrTableKey, which here is
    /// "UID".
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        int nUID = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        object nRet = nUID;

        string nkeyValue = null;

        _out = new T();

        //. Get Info
        switch ((int)_nType)
        {
            case 0:
                {
                    ArenaRewardData cInfo = _out as ArenaRewardData;
                    if (null != cInfo)
                    {
                        cInfo.m_nUID = nUID;

                        cInfo.m_nType = new int[5];
                        cInfo.m_nCode = new int[5];
                        cInfo.m_nCount = new int[5];

                        // Fills five slots from numbered columns: i = 0 reads TYPE1, COUNT1 and
                        // CODE1, and i = 4 reads TYPE5, COUNT5 and CODE5.
                        for (int i = 0; i < 5; i++)
                        {
                            nkeyValue = string.Format("TYPE{0}", i + 1);
                            if (null != nkeyValue)
                                cInfo.m_nType[i] = getIntToString(_cDataRow[nkeyValue].ToString());

                            nkeyValue = null;
                            nkeyValue = string.Format("COUNT{0}", i + 1);
                            if (null != nkeyValue)
                                cInfo.m_nCount[i] = getIntToString(_cDataRow[nkeyValue].ToString());

                            nkeyValue = null;
                            nkeyValue = string.Format("CODE{0}", i + 1);
                            if (null != nkeyValue)
                                cInfo.m_nCode[i] = getIntToString(_cDataRow[nkeyValue].ToString());
                        }

                        nkeyValue = null;
                        nkeyValue = _cDataRow["ICON_NAME"].ToString();
                        if (null != nkeyValue)
                        {
                            // The icon fields stay null unless ResourceManager.ContainsKey(2,
                            // name) is true; when it is, the atlas path gets STR_ROOT_PATH in
                            // front.
                            if (ResourceManager.getInstance().ContainsKey(2, nkeyValue))
                            {
                                cInfo.m_strIconAtlasPath = STR_ROOT_PATH + ResourceManager.getInstance().getValueAtlasPath(nkeyValue);
                                cInfo.m_strIconName = ResourceManager.getInstance().getValueSpriteName(nkeyValue);
                            }
                        }
                    }
                }
                break;
        }

        // The object is added to the cache before the tooltip is set. Because ArenaRewardData is a
        // class and addCacheItem stores the reference, the cached entry still sees the tooltip
        // assigned next.
        if (null != m_delAddCacheItem && true == m_bUseCache)
            m_delAddCacheItem(_nType, nRet, _out);

        (_out as ArenaRewardData).m_strTooltip = _cDataRow["TOOLTIP_YO"].ToString();

        return nRet;
    }
}
