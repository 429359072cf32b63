/*
 * Reads rows of the "table_unlock_info" table, keyed by its "index" column, into
 * MainRobbyUnlockInfo objects and keeps them in an in-memory dictionary. The constructor sets the
 * table name, the key column and the two cache delegates. parsingDetailAndKey builds each object
 * from a DataRow and stores it through the add delegate. getCachedItem reads entries back by type
 * and key. Type 0 is the only type; any other type is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class MainRobbyUnlockManager : ManagerBase<MainRobbyUnlockManager>
{
    public static int					TYPE_UNLOCK_INFO					= 0;

    /// <summary>
    /// One past the last valid type, so the range checks accept only type 0.
    /// </summary>
    static private int					TYPE_MAX							= TYPE_UNLOCK_INFO + 1;

    private Dictionary<int, MainRobbyUnlockInfo> m_dicMainRobbyUnlockInfo = null;

    public MainRobbyUnlockManager()
    {
        // The table name and key arrays are filled only when they are still null, so values
        // already set are kept.
        if (m_arrTableName == null)
        {
            m_arrTableName = new string[1] { "table_unlock_info"};
        }

        if (m_arrTableKey == null)
        {
            m_arrTableKey = new string[1] { "index" };
        }

        m_bUseCache = true;

        // parsingDetailAndKey caches rows only through m_delAddCacheItem, so without this
        // assignment parsed rows would never reach the dictionary.
        m_delGetCachedItem = new getCachedItem			(getCachedItem);
        m_delAddCacheItem = new addCacheItem			(addCacheItem);

        if (m_bUseCache)
        {
            if (m_dicMainRobbyUnlockInfo == null)
            {
                m_dicMainRobbyUnlockInfo = new Dictionary<int, MainRobbyUnlockInfo>();
            }
        }
    }

    ~MainRobbyUnlockManager()
    {
        clearValues();
        m_dicMainRobbyUnlockInfo = null;
    }

    public override void clearValues()
    {
        base.clearValues();

        if (m_dicMainRobbyUnlockInfo != null)
        {
            m_dicMainRobbyUnlockInfo.Clear();
        }
    }

    public object getCachedItem(params object[] _arglist)
    {
        if (_arglist == null)
            return null;

        if (_arglist[0] == null)
            return null;

        // Parsing the text of the argument accepts the string "0" as well as the integer 0.
        int nType = int.Parse(_arglist[0].ToString());
        if (nType < 0 || nType >= TYPE_MAX)
            return null;

        switch (nType)
        {
            case 0:
                {
                    if (_arglist[1] == null)
                    {
                        return m_dicMainRobbyUnlockInfo;
                    }
                    else
                    {
                        int nUID = int.Parse(_arglist[1].ToString());

                        if (m_dicMainRobbyUnlockInfo.ContainsKey(nUID))
                        {
                            return m_dicMainRobbyUnlockInfo[nUID];
                        }
                    }
                }
                break;
        }

        return null;
    }

    public void addCacheItem(params object[] _arglist)
    {
        if (_arglist == null)
            return;

        if (_arglist[0] == null ||
            _arglist[1] == null ||
            _arglist[2] == null)
            return;

        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());

        if (nType < 0 || nType >= TYPE_MAX)
            return;

        switch (nType)
        {
            case 0:
                {
                    MainRobbyUnlockInfo cItemBaseObject = _arglist[2] as MainRobbyUnlockInfo;

                    // An existing key is never overwritten, so the first entry added for a key
                    // stays. A third argument that is not a MainRobbyUnlockInfo is dropped.
                    if (!m_dicMainRobbyUnlockInfo.ContainsKey(nKey) && cItemBaseObject != null)
                    {
                        m_dicMainRobbyUnlockInfo.Add(nKey, cItemBaseObject);
                    }
                }
                break;
        }
    }

    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        if (_nType < 0 || _nType >= TYPE_MAX)
            return null;

        object oUID = _cDataRow[m_arrTableKey[_nType]];
        int nUID = getIntToString(oUID.ToString());

        // Fields are filled only when T is MainRobbyUnlockInfo. Any other T still goes to the
        // cache delegate, where addCacheItem drops it.
        _out = new T();

        // MainRobbyUnlockInfo.
        // ========================================================================================================================================
        MainRobbyUnlockInfo cKeyInfo = _out as MainRobbyUnlockInfo;
        if (cKeyInfo != null)
        {
            cKeyInfo.m_nUID = nUID;
            cKeyInfo.m_nNeedLevel = getIntToString(_cDataRow["need_level"].ToString());
            cKeyInfo.m_nNeedClearChapter = getIntToString(_cDataRow["need_clear_chapter"].ToString());
            cKeyInfo.m_nNeedClearStage = getIntToString(_cDataRow["need_clear_stage"].ToString());
        }

        if (m_delAddCacheItem != null && m_bUseCache)
        {
            m_delAddCacheItem(_nType, nUID, _out);
        }

        // Returns the parsed key as a boxed int. An out-of-range type returns null earlier and
        // leaves _out unchanged.
        return nUID;
    }
}
