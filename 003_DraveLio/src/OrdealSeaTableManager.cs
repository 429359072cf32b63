/*
 * Loads the five ordeal sea data tables (event, map, ship, stage and reward) from DataRow records
 * and caches the info objects built from them, one dictionary per table. The constructor sets the
 * table names and key columns in a fixed order. That order matches the table index 0 to 4 that
 * every switch below uses, and the constructor then points the cache delegates at getCachedItem
 * and addCacheItem. parsingDetailAndKey builds one object per row for the table chosen by that
 * index and passes it to addCacheItem. getCachedItem later returns a single entry or a whole
 * table's dictionary. clearValues empties all five caches along with the base state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;


public class OrdealSeaTableManager : ManagerBase<OrdealSeaTableManager>
{
	public static int TYPE_ORDEAL_EVENT;
	public static int TYPE_ORDEAL_MAP;
	public static int TYPE_ORDEAL_SHIP;
	public static int TYPE_ORDEAL_STAGE;
	public static int TYPE_ORDEAL_REWARD;

	public static int TYPE_MAX;

	/// <summary>
	/// The table indexes by name, in the order of m_arrTableName.
	/// </summary>
	public enum eORDEAL_SEA_TABLE_GROUP
	{
		/// <summary>
		/// Each value equals the position in the name and key arrays and the case number in
		/// getCachedItem, addCacheItem and parsingDetailAndKey, so entries, names, keys and cases
		/// must be reordered together.
		/// </summary>
		OST_EVENT = 0,
		OST_MAP,
		OST_SHIP,
		OST_STAGE,
		OST_REWARD,
	}

	/// <summary>
	/// One cache per table, keyed by the row's key column (for rewards that is the minimum stage);
	/// created in the constructor and emptied by clearValues.
	/// </summary>
	private Dictionary<int, OrdealEventInfo> m_dicOrdealEventInfo;
	private Dictionary<int, OrdealMapInfo> m_dicOrdealMapInfo;
	private Dictionary<int, OrdealShipInfo> m_dicOrdealShipInfo;
	private Dictionary<int, OrdealStageInfo> m_dicOrdealStageInfo;
	private Dictionary<int, OrdealRewardInfo> m_dicOrdealRewardInfo;

	public int m_nSeasonRewardUID = -1;

	public OrdealSeaTableManager() : base()
	{
		// Names and key columns are filled only while still null, and position i in both arrays
		// refers to the same table.
		if (m_arrTableName == null)
		{
			m_arrTableName = new string[] {"ORDEALASEA_EVENT_ELEMENT", "ORDEALASEA_MAP_ELEMENT", "ORDEALASEA_SHIP_ELEMENT", "ORDEALASEA_STAGE_ELEMENT", "ORDEALASEA_REWARD_ELEMENT"};
		}

		if (m_arrTableKey == null)
		{
			m_arrTableKey = new string[] {"Ordealasea_Event_ID", "Ordealasea_Map_ID", "Ordealasea_Ship_ID", "Ordealasea_Stage_ID", "Ordealasea_Reward_ID"};
		}

		// Caching is switched on here, so the dictionaries below are created and
		// parsingDetailAndKey stores each object it builds.
		m_bUseCache = true;

		// Both hooks take the table index as their first argument, followed by the unique ID.
		m_delGetCachedItem = getCachedItem;
		m_delAddCacheItem = addCacheItem;

		if (m_bUseCache)
		{
			if (m_dicOrdealEventInfo == null)
				m_dicOrdealEventInfo = new Dictionary<int, OrdealEventInfo>();

			if (m_dicOrdealMapInfo == null)
				m_dicOrdealMapInfo = new Dictionary<int, OrdealMapInfo>();

			if (m_dicOrdealShipInfo == null)
				m_dicOrdealShipInfo = new Dictionary<int, OrdealShipInfo>();

			if (m_dicOrdealStageInfo == null)
				m_dicOrdealStageInfo = new Dictionary<int, OrdealStageInfo>();

			if (m_dicOrdealRewardInfo == null)
				m_dicOrdealRewardInfo = new Dictionary<int, OrdealRewardInfo>();
		}
	}

	/// <summary>
	/// On finalization the caches are emptied through clearValues, which also resets the base
	/// state, and are then released.
	/// </summary>
	~OrdealSeaTableManager()
	{
		clearValues();

		m_dicOrdealEventInfo = null;
		m_dicOrdealMapInfo = null;
		m_dicOrdealShipInfo = null;
		m_dicOrdealStageInfo = null;
		m_dicOrdealRewardInfo = null;
	}

	/// <summary>
	/// Each dictionary is checked for null, so this still runs after the finalizer has released
	/// them.
	/// </summary>
	public override void clearValues()
	{
		base.clearValues();

		if (m_dicOrdealEventInfo != null)
			m_dicOrdealEventInfo.Clear();

		if (m_dicOrdealMapInfo != null)
			m_dicOrdealMapInfo.Clear();

		if (m_dicOrdealShipInfo != null)
			m_dicOrdealShipInfo.Clear();

		if (m_dicOrdealStageInfo != null)
			m_dicOrdealStageInfo.Clear();

		if (m_dicOrdealRewardInfo != null)
			m_dicOrdealRewardInfo.Clear();
	}

	/// <summary>
	/// Arguments are (table index, unique ID), each given as any object whose text is an integer.
	/// An index outside 0 to 4 or an unknown ID returns null. Example: (3, 1205) returns the
	/// OrdealStageInfo cached under 1205, or null if there is none.
	/// </summary>
	public object getCachedItem(params object[] _arglist)
	{
		if (_arglist == null)
			return null;

		if (_arglist[0] == null)
			return null;

		// int.Parse throws FormatException when the text is not an integer, so a bad index raises
		// an exception instead of returning null.
		int nTableIndex = int.Parse(_arglist[0].ToString());

		if (nTableIndex < 0 || nTableIndex >= 5)
			return null;

		// A null second argument asks for the whole table's dictionary rather than one entry.
		if (_arglist[1] == null)
		{
			switch (nTableIndex)
			{
				case 0:		return m_dicOrdealEventInfo;
				case 1:		return m_dicOrdealMapInfo;
				case 2:		return m_dicOrdealShipInfo;
				case 3:		return m_dicOrdealStageInfo;
				case 4:		return m_dicOrdealRewardInfo;
			}

			return null;
		}

		int nUniqueID = int.Parse(_arglist[1].ToString());

		switch (nTableIndex)
		{
			case 0:
				{
					if (m_dicOrdealEventInfo.ContainsKey(nUniqueID))
						return m_dicOrdealEventInfo[nUniqueID];
				}
				break;

			case 1:
				{
					if (m_dicOrdealMapInfo.ContainsKey(nUniqueID))
						return m_dicOrdealMapInfo[nUniqueID];
				}
				break;

			case 2:
				{
					if (m_dicOrdealShipInfo.ContainsKey(nUniqueID))
						return m_dicOrdealShipInfo[nUniqueID];
				}
				break;

			case 3:
				{
					if (m_dicOrdealStageInfo.ContainsKey(nUniqueID))
						return m_dicOrdealStageInfo[nUniqueID];
				}
				break;

			case 4:
				{
					if(m_dicOrdealRewardInfo.ContainsKey(nUniqueID))
						return m_dicOrdealRewardInfo[nUniqueID];
				}
				break;
		}

		return null;
	}

	/// <summary>
	/// Arguments are (table index, unique ID, info). Any of these leaves the cache unchanged: a
	/// null argument, an index outside 0 to 4, an info of the wrong type for that table, or an ID
	/// already present. So the first object stored under an ID is kept.
	/// </summary>
	public void addCacheItem(params object[] _arglist)
	{
		if (_arglist == null)
			return;

		if (_arglist[0] == null || _arglist[1] == null || _arglist[2] == null)
			return;

		int nTableIndex = int.Parse(_arglist[0].ToString());
		int nUniqueID = int.Parse(_arglist[1].ToString());

		if (nTableIndex < 0 || nTableIndex >= 5)
			return;

		switch (nTableIndex)
		{
			case 0:
				{
					OrdealEventInfo info = _arglist[2] as OrdealEventInfo;

					if (!m_dicOrdealEventInfo.ContainsKey(nUniqueID) && info != null)
						m_dicOrdealEventInfo.Add(nUniqueID, info);
				}
				break;

			case 1:
				{
					OrdealMapInfo info = _arglist[2] as OrdealMapInfo;

					if (!m_dicOrdealMapInfo.ContainsKey(nUniqueID) && info != null)
						m_dicOrdealMapInfo.Add(nUniqueID, info);
				}
				break;

			case 2:
				{
					OrdealShipInfo info = _arglist[2] as OrdealShipInfo;

					if (!m_dicOrdealShipInfo.ContainsKey(nUniqueID) && info != null)
						m_dicOrdealShipInfo.Add(nUniqueID, info);
				}
				break;

			case 3:
				{
					OrdealStageInfo info = _arglist[2] as OrdealStageInfo;

					if (!m_dicOrdealStageInfo.ContainsKey(nUniqueID) && info != null)
						m_dicOrdealStageInfo.Add(nUniqueID, info);
				}
				break;

			case 4:
				{
					OrdealRewardInfo info = _arglist[2] as OrdealRewardInfo;

					if (!m_dicOrdealRewardInfo.ContainsKey(nUniqueID) && info != null)
						m_dicOrdealRewardInfo.Add(nUniqueID, info);
				}
				break;
		}
	}


    /// <summary>
    /// Builds one object of type T from a row of the table chosen by _nType and fills it from that
    /// table's named columns. It then caches the object under its key and returns the key boxed as
    /// an int. T must be the info class of that table, since the as-casts below yield null for any
    /// other type.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        // The key column is taken from m_arrTableKey at the same index; for example, _nType 2
        // reads Ordealasea_Ship_ID.
        int nUniqueID = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        object obj = nUniqueID;

        // A new object replaces whatever _out held, so nothing from the caller's object carries
        // over.
        _out = new T();

        switch (_nType)
        {
            case 0:
                {
                    OrdealEventInfo info = _out as OrdealEventInfo;

                    info.m_nUID = (int)obj;
                    info.m_eEventType = (OrdealEventType)getIntToString(_cDataRow["Event_Type"].ToString());
                    info.m_eRewardType = (OrdealEventRewardType)getIntToString(_cDataRow["Event_RewardType"].ToString());
                    info.m_eBuffOptionType = (ITEMTYPE.eOPTION)getIntToString(_cDataRow["Event_BuffOptionType"].ToString());
                    info.m_nRewardValue = getIntToString(_cDataRow["Event_RewardValue"].ToString());
                    info.m_strEventScene = _cDataRow["Ordealasea_Event_Scene"].ToString();
                    info.m_strEventTitleString = _cDataRow["Ordealasea_Event_Title"].ToString();
                    info.m_strEventDescString = _cDataRow["Ordealasea_Event_Desc"].ToString();
                }
                break;

            case 1:
                {
                    OrdealMapInfo info = _out as OrdealMapInfo;

                    info.m_nUID = (int)obj;
                    info.m_strMapResource = _cDataRow["Ordealasea_Map_Res"].ToString();
                    info.m_shStagePatternCount = getShortToString(_cDataRow["Ordealasea_Map_StagePattern"].ToString());
                }
                break;

            case 2:
                {
                    OrdealShipInfo info = _out as OrdealShipInfo;

                    info.m_nUID = (int)obj;
                    info.m_strName = _cDataRow["Ordealasea_Ship_Name"].ToString();
                    info.m_strDesc = _cDataRow["Ordealasea_Ship_Desc"].ToString();
                    info.m_eCostType = (COMMONTYPE.eCOSTTYPE)getIntToString(_cDataRow["Ordealasea_Ship_CostType"].ToString());
                    info.m_nPriceValue = getIntToString(_cDataRow["Ordealasea_Ship_CostValue"].ToString());
                    info.m_shMaxSailPoint = getShortToString(_cDataRow["Ordealasea_Ship_MaxPoint"].ToString());
                    info.m_nActionRecover = getIntToString(_cDataRow["Ordealasea_Ship_RecoverValue"].ToString());
                    info.m_strResource = _cDataRow["Ordealasea_Ship_Res"].ToString();
                    info.m_nNextShipUID = getIntToString(_cDataRow["Ordealasea_Ship_NextShipID"].ToString());
                }
                break;

            case 3:
                {
                    OrdealStageInfo info = _out as OrdealStageInfo;

                    info.m_nUID = (int)obj;
                    // The stored type is shifted down by one, so a table value of 1 becomes enum
                    // value 0.
                    info.m_eStageType = (eOrdealStageType)(getIntToString(_cDataRow["Ordealasea_Stage_Type"].ToString()) - 1); ;
                    info.m_nStagePoint = getIntToString(_cDataRow["Ordealasea_Stage_Point"].ToString());
                    info.m_eElement = (eELEMENTTYPE)getIntToString(_cDataRow["Ordealasea_Stage_Element"].ToString());

                    // Reads one column per monster slot, numbered from 1; with three slots, for
                    // example, the columns read are Ordealasea_Monster_ID1 to
                    // Ordealasea_Monster_ID3.
                    for (int i = 0;i < info.m_arrMonsterUID.Length;++i)
                    {
                        string szRead = string.Format("Ordealasea_Monster_ID{0}", (i + 1));
                        string _szRead = szRead;
                        info.m_arrMonsterUID[i] = getIntToString(_cDataRow[_szRead].ToString());
                    }

                    info.m_nMonsterLevel = getIntToString(_cDataRow["Ordealasea_Monster_Level"].ToString());

                    info.m_nNextStage1 = getIntToString(_cDataRow["Ordealasea_NextStageID1"].ToString());
                    info.m_nNextStage2 = getIntToString(_cDataRow["Ordealasea_NextStageID2"].ToString());

                    info.m_shRewardUID = getShortToString(_cDataRow["Ordealasea_Reward_ID"].ToString());

                    info.m_strStageBgImgResKey = _cDataRow["Ordealasea_BgImageRes"].ToString();
                    info.m_strStageBGMResKey = _cDataRow["Ordealasea_BGMRes"].ToString();

					info.m_nUserArenaRank = getIntToString(_cDataRow["Ordealasea_Monster_UserArenaRank"].ToString());
                }
                break;

            case 4:
                {
                    OrdealRewardInfo info = _out as OrdealRewardInfo;

                    // Reward rows are keyed by their minimum stage, so the key column's value
                    // lands in m_nMin_Stage instead of a UID field.
                    info.m_nMin_Stage = (int)obj;
                    info.m_nMax_Stage = getIntToString(_cDataRow["Max_Stage"].ToString());
                    // Reward types are read as a short and then cast to the enum.
                    info.m_eRewardType_1 = (COMMONTYPE.eREWARDTYPE)getShortToString(_cDataRow["Reward_Type_1"].ToString());
                    info.m_nRewardCode_1 = getIntToString(_cDataRow["Reward_Code_1"].ToString());
                    info.m_nRewardCount_1 = getIntToString(_cDataRow["Reward_Count_1"].ToString());
                    info.m_eRewardType_2 = (COMMONTYPE.eREWARDTYPE)getShortToString(_cDataRow["Reward_Type_2"].ToString());
                    info.m_nRewardCode_2 = getIntToString(_cDataRow["Reward_Code_2"].ToString());
                    info.m_nRewardCount_2 = getIntToString(_cDataRow["Reward_Count_2"].ToString());
                    info.m_str = _cDataRow["AAA"].ToString();
                }
                break;
        }

        // The cache receives the same key that is returned to the caller.
        if (m_delAddCacheItem != null && m_bUseCache)
            m_delAddCacheItem(_nType, (int)obj, _out);

        return obj;
    }
}
