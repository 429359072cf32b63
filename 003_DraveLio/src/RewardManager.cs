/*
 * Loads rows of two reward tables, plain rewards and reward patterns, into RewardInfo objects, and
 * can keep them in per-table dictionaries keyed by uid. A table type index, 0 or 1, picks the
 * table name and key column set in the constructor. The same index picks the parsing branch in
 * parsingDetailAndKey and the dictionary that getCachedItem and addCacheItem use.
 * parsingDetailAndKey turns one DataRow into ten Reward slots and hands those with a positive uid
 * to setReward. It passes the result to the add-cache delegate only when caching is on and that
 * delegate is set. The constructor turns caching off and clears both delegates, so the
 * dictionaries are not created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System;

public class RewardManager : ManagerBase<RewardManager>
{
    /// <summary>
    /// Each type value is an index into m_arrTableName and m_arrTableKey and is also the case label
    /// in the switches below, so reordering those arrays changes which table each index parses.
    /// </summary>
    public static int TYPE_REWARD          = 0;
    public static int TYPE_REWARD_PATTERN  = 1;
    /// <summary>
    /// Exclusive upper bound: every method here rejects a type below 0 or at or above this value.
    /// </summary>
    public static int TYPE_MAX             = 2;

    /// <summary>Table types to search by UID (the first getItem argument).</summary>
    public static class eSEARCH_TYPE
    {
        public const int SEARCH_UID = 0;    // TYPE_REWARD
    }

    //캐시로 사용할 보상정보
    Dictionary<int, RewardInfo> m_dicRewardInfo;
    /// <summary>
    /// Both dictionaries map a row's uid to its parsed RewardInfo; type 0 uses m_dicRewardInfo and
    /// type 1 uses this one.
    /// </summary>
    Dictionary<int, RewardInfo> m_dicRewardPatternInfo;

    /// <summary>
    /// Number of Reward slots built for each row; the column groups read are numbered 1 through 10.
    /// </summary>
    readonly int MAX_REWARD = 10;

    public RewardManager()
    {
        // Names and key columns are only filled when not already set, so values assigned earlier
        // are kept.
        if (null == m_arrTableName)
        {
            m_arrTableName = new string[]{ "table_reward", "table_reward_pattern" };
        }
        if (null == m_arrTableKey)
        {
            m_arrTableKey = new string[] { "uid", "uid" };
        }

        // With caching off, the dictionaries below stay null and parsingDetailAndKey skips its
        // add-cache call.
        this.m_bUseCache = false;
        m_delGetCachedItem = null;
        m_delAddCacheItem = null;

        if(m_bUseCache)
        {
            if(null == m_dicRewardInfo)
            {
                m_dicRewardInfo = new Dictionary<int, RewardInfo>();
            }
            if(null == m_dicRewardPatternInfo)
            {
                m_dicRewardPatternInfo = new Dictionary<int, RewardInfo>();
            }
        }
    }

    /// <summary>
    /// Runs on garbage collection: empties the caches through clearValues, which also runs the base
    /// cleanup, then drops both dictionary references.
    /// </summary>
    ~RewardManager()
    {
        clearValues();

        m_dicRewardInfo = null;
        m_dicRewardPatternInfo = null;
    }

    public override void clearValues()
    {
        base.clearValues();

        // The null checks cover the case where caching was off at construction and the
        // dictionaries were never made.
        if(null != m_dicRewardInfo)
        {
            m_dicRewardInfo.Clear();
        }
        if(null != m_dicRewardPatternInfo)
        {
            m_dicRewardPatternInfo.Clear();
        }
    }

    #region 캐싱 사용시 필요한 ManagerBase<>상속받은 클래스는 모두 필요한 함수
    /// <summary>
    /// The first argument is the table type and the second is a uid or null. A null uid returns
    /// that type's whole dictionary, while a uid returns its RewardInfo. A null list, null type or
    /// out-of-range type returns null. Example: (1, null) returns m_dicRewardPatternInfo, and (0,
    /// 42) returns the entry for uid 42.
    /// </summary>
    public object getCachedItem(params object[] _arglist)
    {
        if (null == _arglist)
        {
            return null;
        }
        if (null == _arglist[0])
        {
            return null;
        }

        // int.Parse reads the argument's text, so a non-numeric type throws FormatException
        // instead of returning null.
        int nType = int.Parse(_arglist[0].ToString());
        if (0 > nType || TYPE_MAX <= nType)
        {
            return null;
        }

        if (null == _arglist[1])
        {
            switch (nType)
            {
                //모든 캐시정보를 반환한다.
                case 0: return m_dicRewardInfo;
                case 1: return m_dicRewardPatternInfo;
            }
        }
        else
        {
            int nKey = int.Parse(_arglist[1].ToString());
            switch (nType)
            {
                case 0:
                    {
                        // A uid not in the dictionary falls through to the final return null.
                        if (m_dicRewardInfo.ContainsKey(nKey))
                        {
                            return m_dicRewardInfo[nKey];
                        }
                    }
                    break;

                case 1:
                    {
                        if (m_dicRewardPatternInfo.ContainsKey(nKey))
                        {
                            return m_dicRewardPatternInfo[nKey];
                        }
                    }
                    break;
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the arguments type, uid, value and stores value under uid in that type's dictionary.
    /// Nothing is stored for a null list or element, an out-of-range type, a value that is not a
    /// RewardInfo, or a uid already present, so the first entry stored for a uid wins.
    /// </summary>
    public void addCacheItem(params object[] _arglist)
    {
        if (null == _arglist)
        {
            return;
        }
        if (null == _arglist[0] || null == _arglist[1] || null == _arglist[2])
        {
            return;
        }

        int nType = int.Parse(_arglist[0].ToString());
        int nKey = int.Parse(_arglist[1].ToString());
        if (0 > nType || TYPE_MAX <= nType)
        {
            return;
        }

        switch (nType)
        {
            case 0:
                {
                    RewardInfo value = _arglist[2] as RewardInfo;
                    if (false == m_dicRewardInfo.ContainsKey(nKey) && null != value)
                    {
                        m_dicRewardInfo.Add(nKey, value);
                    }
                }
                break;

            case 1:
                {
                    RewardInfo value = _arglist[2] as RewardInfo;
                    if (false == m_dicRewardPatternInfo.ContainsKey(nKey) && null != value)
                    {
                        m_dicRewardPatternInfo.Add(nKey, value);
                    }
                }
                break;
        }
    }
    #endregion

    #region parsingDetailAndKef<T>()
    /// <summary>
    /// Builds one T from _cDataRow and returns its uid boxed as object. An out-of-range type
    /// returns null and leaves _out untouched. When T is not a RewardInfo, _out is still a new T
    /// and the uid is still returned, but no reward fields are filled.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        if (0 > _nType || TYPE_MAX <= _nType)
        {
            return null;
        }

        // The key column name comes from m_arrTableKey for this type, so both tables read their
        // uid from the "uid" column.
        int nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
        object key = nKey;
        int nIndex = 0;
        _out = new T();
        RewardInfo cRewardInfo = _out as RewardInfo;

        // Ten new Reward objects make every slot non-null; values a branch does not set stay at
        // their defaults, and slots without a positive uid are filtered out below.
        Reward[] cReward = new Reward[MAX_REWARD];
        for(int i=0; i<MAX_REWARD; ++i)
        {
            cReward[i] = new Reward();
        }

        //파싱의 종류는 코드상에서 파싱항목을 변경하기위해 있다.
        switch (_nType)
        {       
            // Reward table: 0-based slot n takes itemTypeUID, itemTypeCount and itemProbability
            // with suffix n+1, so each of the ten slots carries a uid, a count and a probability.
            case 0:
                if (null != cRewardInfo)
                {
                    cRewardInfo.m_nUID = (int)key;

                    nIndex = 0;
                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID1"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount1"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability1"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID2"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount2"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability2"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID3"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount3"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability3"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID4"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount4"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability4"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID5"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount5"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability5"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID6"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount6"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability6"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID7"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount7"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability7"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID8"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount8"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability8"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID9"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount9"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability9"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID10"].ToString());
                    cReward[nIndex].m_nCount = getIntToString(_cDataRow["itemTypeCount10"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability10"].ToString());
                }
                break;

            // Pattern table: slot 0 takes the "pattern" column with itemProbability1, and slot n
            // for n from 1 to 9 takes itemTypeUIDn with itemProbability n+1, so each probability
            // column is one ahead of its uid column and no count is read. Example: slot 3 reads
            // itemTypeUID3 and itemProbability4.
            case 1:
                if (null != cRewardInfo)
                {
                    cRewardInfo.m_nUID = (int)key;

                    nIndex = 0;
                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["pattern"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability1"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID1"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability2"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID2"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability3"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID3"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability4"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID4"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability5"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID5"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability6"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID6"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability7"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID7"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability8"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID8"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability9"].ToString());

                    cReward[nIndex].m_nUID = getIntToString(_cDataRow["itemTypeUID9"].ToString());
                    cReward[nIndex++].m_fProperty = getFloatToString(_cDataRow["itemProbability10"].ToString());
                }
                break;
        }

        // Slots go to setReward in slot order, and a slot whose uid is zero or negative is
        // skipped. Example: a reward row with itemTypeUID3 = 0 adds every slot except slot 2.
        if(null != cRewardInfo)
        {
            foreach(Reward cCell in cReward)
            {
                if(cCell.Equals(null) || cCell.m_nUID <= 0)
                {
                    continue;
                }

                cRewardInfo.setReward(cCell);
            }   // foreach(Reward cCell in cReward)
        }

        /* 공통적으로 AddCache()함수를 호출한다. 
         * AddCache()는 Type과 uid를 Key값으로 해서, 
         * 캐시를 이용할수 있는 화경이면 캐시로 데이터를 추가한다.
         */
        if(null != m_delAddCacheItem && true == m_bUseCache)
        {
            // Passes type, uid and the new object, the same order in which addCacheItem reads its
            // arguments.
            m_delAddCacheItem(_nType, nKey, _out);
        }

        // A boxed int, returned whether or not the cache call ran.
        return key;
    }
    #endregion
}
