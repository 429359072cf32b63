/*
 * Loads infinity tower stage rows from a data table into InfinityTowerStageInfo objects and tracks
 * tower progress for the local user and for guild members. The base manager calls
 * parsingDetailAndKey once per row. Each call builds a stage object keyed by its UID column and
 * passes it to addCacheItem only when m_bUseCache is set. getCachedItem and addCacheItem reach the
 * base through delegates and share m_dicStageInfoList. SetInfinityTowerInfo has to run before
 * getCurrentStageInfo can return a stage, because the lookup uses m_cInfinityData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System.Text;

using App.StaticHolders;
/// <summary>
/// One tower stage as read from a table row; m_nMonsterUIDList holds only the positive monster UIDs
/// from the five monster columns, in column order.
/// </summary>
public class InfinityTowerStageInfo
{
	public int m_nUID;
	public int m_nLimitStageUID;
	public int m_nTicketCount;
	public float m_fLimitTime;

	public COMMONTYPE.eREWARDTYPE m_eRewardType;
	public int m_nRewardValue;
	public int m_nRewardCount;

	public string m_strBGResKey;
	public string m_strBGMResKey;

	public List<int> m_nMonsterUIDList;
}
public class InfinityTowerManager : ManagerBase<InfinityTowerManager>
{
	public static int TYPE_STAGE = 0;
	public static int TYPE_MAX = 1;

	/// <summary>
	/// Stage cache keyed by stage UID; the constructor creates it only when m_bUseCache is true,
	/// and otherwise leaves it null.
	/// </summary>
	private Dictionary<int, InfinityTowerStageInfo> m_dicStageInfoList;

	/// <summary>
	/// Entry for the local user, taken from the last SetInfinityTowerInfo call that contained one.
	/// </summary>
	public InfinityData m_cInfinityData;
	/// <summary>
	/// Other players' entries, grouped by the stage each player is on.
	/// </summary>
	public Dictionary<int, List<InfinityData>> m_dicGuildMemberInfoList;

	public InfinityTowerManager() : base()
	{
		// Table name and key column are set only when still unset, so values already in these
		// arrays are kept; TYPE_STAGE (0) is the only slot.
		if (m_arrTableName == null) {
			m_arrTableName = new string[1];
			m_arrTableName[TYPE_STAGE] = StringTable.GetString(78019);
		}
		if (m_arrTableKey == null) {
			m_arrTableKey = new string[1];
			m_arrTableKey[TYPE_STAGE] = StringTable.GetString(49654);
		}
		m_bUseCache = false;
		// The base class reaches the cache through these delegates instead of calling the methods
		// directly.
		m_delGetCachedItem = getCachedItem;
		m_delAddCacheItem = addCacheItem;

		if (m_bUseCache && m_dicStageInfoList == null) {
			m_dicStageInfoList = new Dictionary<int, InfinityTowerStageInfo> ();
		}
	}
	~InfinityTowerManager()
	{
		clearValues ();
		m_dicStageInfoList = null;
	}
	public override void clearValues()
	{
		if (m_dicStageInfoList != null) {
			m_dicStageInfoList.Clear ();
		}
		base.clearValues ();
	}

	public object getCachedItem(params object[] _arglist)
	{
		if (_arglist == null) {
			return null;
		}
		if (_arglist [0] == null) {
			return null;
		}
		// Argument 0 picks the table type and must parse as an integer; only 0 passes the range
		// check, because TYPE_MAX is 1.
		int nType = int.Parse (_arglist [0].ToString ());
		if (nType < 0 || nType >= TYPE_MAX) {
			return null;
		}
		

		switch (nType) {
		case 0:
			// A null second argument returns the whole stage dictionary; otherwise it is parsed as
			// a stage UID, and an unknown UID falls through to null.
			if (_arglist [1] == null) {
				return m_dicStageInfoList;	
			} else {

				int nUID = int.Parse (_arglist [1].ToString ());
				if (m_dicStageInfoList.ContainsKey (nUID)) {
					return m_dicStageInfoList [nUID];
				}
			}
			break;
		default:
			break;
		}
		return null;
	}

	public void addCacheItem(params object[] _arglist)
	{
		if (_arglist == null) {
			return;
		}
		if (_arglist [0] == null || _arglist [1] == null || _arglist [2] == null) {
			return;
		}
		int nType	= int.Parse (_arglist [0].ToString ());
		int nUID = int.Parse (_arglist [1].ToString ());

		if (nType < 0 || nType >= TYPE_MAX) {
			return;
		}
		switch (nType) {
		case 0:
			InfinityTowerStageInfo _stageInfo = _arglist [2] as InfinityTowerStageInfo;
			// The first entry for a UID wins; a repeated UID, or an argument that is not a stage
			// object, is ignored without error.
			if (!m_dicStageInfoList.ContainsKey (nUID) && _stageInfo != null) {
				m_dicStageInfoList.Add (nUID, _stageInfo);
			}
			break;
		}
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		object nKey = default(int);
		// The key column value becomes both the stage UID and the returned key, boxed as int.
		string strKey = _cDataRow [m_arrTableKey [_nType]].ToString ();
		nKey = this.getIntToString (strKey);


		StringBuilder builder = new StringBuilder ();
		string strColumn = StringStore.Value;

		// Each row gets a fresh object, so the monster list check below finds the list null and
		// starts it empty.
		_out = new T ();

		switch (_nType) {
		case 0:			
			InfinityTowerStageInfo _cInfinityTowerStageInfo = _out as InfinityTowerStageInfo;

			_cInfinityTowerStageInfo.m_nUID = (int)nKey;
			_cInfinityTowerStageInfo.m_nLimitStageUID = this.getIntToString (_cDataRow [StringTable.GetString(72793)].ToString ());
			_cInfinityTowerStageInfo.m_nTicketCount = this.getIntToString (_cDataRow [StringTable.GetString(77868)].ToString ());
			_cInfinityTowerStageInfo.m_fLimitTime = this.getFloatToString (_cDataRow [StringTable.GetString(74948)].ToString ());
			_cInfinityTowerStageInfo.m_eRewardType = (COMMONTYPE.eREWARDTYPE)this.getIntToString (_cDataRow [StringTable.GetString(68430)].ToString ());
			_cInfinityTowerStageInfo.m_nRewardValue = this.getIntToString (_cDataRow [StringTable.GetString(77891)].ToString ());
			_cInfinityTowerStageInfo.m_nRewardCount = this.getIntToString (_cDataRow [StringTable.GetString(68472)].ToString ());
			_cInfinityTowerStageInfo.m_strBGResKey = _cDataRow [StringTable.GetString(75192)].ToString ();
			_cInfinityTowerStageInfo.m_strBGMResKey = _cDataRow [StringTable.GetString(75203)].ToString ();

			if (_cInfinityTowerStageInfo.m_nMonsterUIDList == null) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList = new List<int> ();
			}
			// The five monster slot columns are read in order and values of zero or less are
			// skipped, e.g. slots 101, 0, 103, 0, 0 give the list [101, 103].
			int nCheckMonsterUID = this.getIntToString (_cDataRow [StringTable.GetString(77914)].ToString ());
			if (nCheckMonsterUID > 0) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList.Add (nCheckMonsterUID);
			}
			nCheckMonsterUID = this.getIntToString (_cDataRow [StringTable.GetString(77935)].ToString ());
			if (nCheckMonsterUID > 0) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList.Add (nCheckMonsterUID);
			}
			nCheckMonsterUID = this.getIntToString (_cDataRow [StringTable.GetString(77956)].ToString ());
			if (nCheckMonsterUID > 0) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList.Add (nCheckMonsterUID);
			}
			nCheckMonsterUID = this.getIntToString (_cDataRow [StringTable.GetString(77977)].ToString ());
			if (nCheckMonsterUID > 0) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList.Add (nCheckMonsterUID);
			}
			nCheckMonsterUID = this.getIntToString (_cDataRow [StringTable.GetString(77998)].ToString ());
			if (nCheckMonsterUID > 0) {
				_cInfinityTowerStageInfo.m_nMonsterUIDList.Add (nCheckMonsterUID);
			}
			break;
		}

		// Caching needs both the delegate and m_bUseCache; with the constructor setting it to
		// false, parsed stages are not stored here.
		if (m_delAddCacheItem != null && m_bUseCache) {
			m_delAddCacheItem (_nType, (int)nKey, _out);
		}		

		return nKey;
	}
				
	
	public void SetInfinityTowerInfo(List<InfinityData> _cInfinityDataList)
	{
		if (_cInfinityDataList == null) {
			return;
		} 

		// Guild member groups are rebuilt from scratch, but m_cInfinityData keeps its old value if
		// the new list has no entry for the local user.
		if (m_dicGuildMemberInfoList != null) {
			m_dicGuildMemberInfoList.Clear ();
		}

		List<InfinityData> addUserListByKey = new List<InfinityData> ();
		for (int i = 0; i < _cInfinityDataList.Count; i++) {
			// An entry that matches the local user's sequence goes to m_cInfinityData, and the
			// last match wins; every other entry is bucketed by stage, with a new list made the
			// first time a stage appears.
			if (_cInfinityDataList [i].userSeq == UserInfo.getInstance ().userSequnce ()) {
				m_cInfinityData = _cInfinityDataList [i];
			} else {
				if (m_dicGuildMemberInfoList == null) {
					m_dicGuildMemberInfoList = new Dictionary<int, List<InfinityData>> ();
				}

				if (m_dicGuildMemberInfoList.ContainsKey (_cInfinityDataList [i].stage)) {
					m_dicGuildMemberInfoList [_cInfinityDataList [i].stage].Add (_cInfinityDataList [i]);
				} else {
					addUserListByKey = new List<InfinityData> ();
					addUserListByKey.Add (_cInfinityDataList [i]);
					m_dicGuildMemberInfoList.Add (_cInfinityDataList [i].stage, addUserListByKey);
				}
			}
		}
	}

	public InfinityTowerStageInfo getCurrentStageInfo()
	{
		if (m_cInfinityData == null) {
			return null;
		}

		// Looks up type 0 through the base getItem, using the local user's current stage as the
		// UID; returns null until a local entry has been set.
		return getItem<InfinityTowerStageInfo> (0, m_cInfinityData.stage, StringStore.Value);
	}
}
