/*
 * Loads the Tutorial table, one row per TutorialInfo keyed by its Index column, and hands it out
 * grouped by index as TutorialInfoGroup objects. parsingDetailAndKey turns each DataRow into a
 * TutorialInfo and resolves its target text through the tutorial table of StringsManager, so those
 * strings must be loaded before parsing. getCachedItem and addCacheItem keep a dictionary of info
 * lists by entry point, though the constructor turns the cache flag off and clears both cache
 * delegates. GetDictionary regroups whatever getListItemsAll returns for table type 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System;

public class TutorialDataManager : ManagerBase<TutorialDataManager> {
	// csv 파일과 순서는 같다.
	private static int TYPE_TUTORIAL = 0;
	/// <summary>
	/// Bounds the valid table types, so the cache methods accept only type 0.
	/// </summary>
	private static int TYPE_MAX = 1;

	private Dictionary<int, List<TutorialInfo>> m_dicTutorialInfo = 
		new Dictionary<int, List<TutorialInfo>>();

	public TutorialDataManager()
		: base()
	{
		// Fills the table name and key only when the base left them null, giving one table
		// "Tutorial" keyed by "Index".
		if (m_arrTableName == null) m_arrTableName = new string[] { "Tutorial" };
		if (m_arrTableKey == null) m_arrTableKey = new string[] { "Index" };

		// With caching off the branch below never runs; the field initializer has already created
		// the dictionary.
		m_bUseCache = false;
		m_delGetCachedItem = null;
		m_delAddCacheItem = null;
		if (m_bUseCache && m_dicTutorialInfo == null)
		{
			m_dicTutorialInfo = new Dictionary<int, List<TutorialInfo>>();
		}
	}

	~TutorialDataManager()
	{
		clearValues();
		m_dicTutorialInfo = null;
	}

	public override void clearValues()
	{
		base.clearValues();
		if (m_dicTutorialInfo != null)
		{
			// Each list is emptied before the dictionary, so a list a caller still holds from
			// getCachedItem comes back empty as well.
			foreach (KeyValuePair<int, List<TutorialInfo>> _kv in m_dicTutorialInfo)
			{
				_kv.Value.Clear();
			}
			m_dicTutorialInfo.Clear();
		}
	}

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

		int nType = int.Parse(_arglist[0].ToString());
		if (nType < 0 || nType >= TYPE_MAX)
		{
			return null;
		}

		// Argument 0 is the type, argument 1 the entry point: a null entry point returns the whole
		// dictionary, an unknown one falls through to null. Example: (0, 3) returns the list
		// stored under 3.
		switch (nType)
		{
			case 0:
				{
					if (_arglist[1] == null)
					{
						return m_dicTutorialInfo;
					}

					int nEntryPoint = int.Parse(_arglist[1].ToString());
					if (m_dicTutorialInfo.ContainsKey(nEntryPoint))
					{
						return m_dicTutorialInfo[nEntryPoint];
					}
				}
				break;

		}
		return null;
	}

	public void addCacheItem(params object[] _arglist)
	{
		if (_arglist == null)
		{
			return;
		}

		if (_arglist[0] == null || _arglist[1] == null ||
			_arglist[2] == null)
		{
			return;
		}

		int nType = int.Parse(_arglist[0].ToString());
		int nEntryPoint = int.Parse(_arglist[1].ToString());

		if (nType < 0 || nType >= TYPE_MAX)
		{
			return;
		}

		// Expects type, entry point and a TutorialInfo; infos with the same entry point are
		// appended in call order, the first one creating the list. A third argument that is not a
		// TutorialInfo is ignored.
		switch (nType)
		{
			case 0:
				{
					TutorialInfo cInfo = (_arglist[2] as TutorialInfo);
					if (cInfo != null)
					{
						if (m_dicTutorialInfo.ContainsKey(nEntryPoint))
						{
							m_dicTutorialInfo[nEntryPoint].Add(cInfo);
						}
						else
						{
							List<TutorialInfo> lstInfo = new List<TutorialInfo>();
							lstInfo.Add(cInfo);
							m_dicTutorialInfo.Add(nEntryPoint, lstInfo);
						}
					}
				}
				break;
		}
	}


	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		// The key column for this type, "Index" for type 0, becomes both the returned key and
		// m_eIndex.
		int nTableIdx = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
		object result = nTableIdx;
		_out = new T(); ;
		TutorialInfo cInfo = _out as TutorialInfo;
		if (cInfo != null)
		{
			cInfo.m_eIndex = (TutorialInfo.eIndex)nTableIdx;

			cInfo.m_nOrder = getIntToString(_cDataRow["Order"].ToString());
			cInfo.m_nApplyType = getIntToString(_cDataRow["ApplyType"].ToString());

			cInfo.m_eKind = (TutorialInfo.eKind)getIntToString(_cDataRow["Kind"].ToString());
			cInfo.m_eType = (TutorialInfo.eType)getIntToString(_cDataRow["Type"].ToString());

			// Only 1 turns the skip button on; any other number leaves it off.
			cInfo.m_bNeedSkipButton = getIntToString(_cDataRow["SkipBtn"].ToString()) == 1 ? true : false;

			cInfo.m_sConditionA.m_eType = (TutorialInfo.eConditionType)getIntToString(_cDataRow["Type1"].ToString());
			// Value1 and Value2 fill the condition values here and fill the first two reward
			// values again below.
			cInfo.m_sConditionA.m_nValue = getIntToString(_cDataRow["Value1"].ToString());

			cInfo.m_sConditionB.m_eType = (TutorialInfo.eConditionType)getIntToString(_cDataRow["Type2"].ToString());
			cInfo.m_sConditionB.m_nValue = getIntToString(_cDataRow["Value2"].ToString());

			cInfo.m_eEmotionType = (eEmotionType)getIntToString(_cDataRow["AppCharEmotion"].ToString());
			cInfo.m_eTarget = (TutorialInfo.eTarget)getIntToString(_cDataRow["Target"].ToString());
			cInfo.m_eBuilding = (UIMainLobby.eLobbyMenuType)getIntToString(_cDataRow["BT_Fuc"].ToString());
			// For a key the tutorial table lacks, this stores the lookup's fallback text, such as
			// "data none :" plus the key, rather than an empty string.
			cInfo.m_strTargetValue = StringsManager.getInstance().getStrings(StringsManager.IDX_TUTORIAL, _cDataRow["PointValue"].ToString());

			cInfo.m_sRewardA.m_eType = (TutorialInfo.eRewardType)getIntToString(_cDataRow["ResultType1"].ToString());
			cInfo.m_sRewardA.m_nCode = getIntToString(_cDataRow["Index1"].ToString());
			cInfo.m_sRewardA.m_nValue = getIntToString(_cDataRow["Value1"].ToString());

			cInfo.m_sRewardB.m_eType = (TutorialInfo.eRewardType)getIntToString(_cDataRow["ResultType2"].ToString());
			cInfo.m_sRewardB.m_nCode = getIntToString(_cDataRow["Index2"].ToString());
			cInfo.m_sRewardB.m_nValue = getIntToString(_cDataRow["Value2"].ToString());

			cInfo.m_sRewardC.m_eType = (TutorialInfo.eRewardType)getIntToString(_cDataRow["ResultType3"].ToString());
			cInfo.m_sRewardC.m_nCode = getIntToString(_cDataRow["Index3"].ToString());
			cInfo.m_sRewardC.m_nValue = getIntToString(_cDataRow["Value3"].ToString());

			cInfo.m_sRewardD.m_eType = (TutorialInfo.eRewardType)getIntToString(_cDataRow["ResultType4"].ToString());
			cInfo.m_sRewardD.m_nCode = getIntToString(_cDataRow["Index4"].ToString());
			cInfo.m_sRewardD.m_nValue = getIntToString(_cDataRow["Value4"].ToString());

			cInfo.m_sRewardE.m_eType = (TutorialInfo.eRewardType)getIntToString(_cDataRow["ResultType5"].ToString());
			cInfo.m_sRewardE.m_nCode = getIntToString(_cDataRow["Index5"].ToString());
			cInfo.m_sRewardE.m_nValue = getIntToString(_cDataRow["Value5"].ToString());
		}

		return result;
	}

	public Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> GetDictionary()
	{
		// A new dictionary is built on each call; source entries whose list is null or empty are
		// left out, and each kept list is added item by item, in stored order, to its own
		// TutorialInfoGroup.
		Dictionary<TutorialInfo.eIndex, TutorialInfoGroup> dicGroup = new Dictionary<TutorialInfo.eIndex, TutorialInfoGroup>();
		TutorialInfoGroup lstTemp = null;

		Dictionary<int, List<TutorialInfo>> dicSource = this.getListItemsAll<int, TutorialInfo>(0);
		foreach(KeyValuePair<int, List<TutorialInfo>> kv in dicSource)
		{
			if (kv.Value == null || kv.Value.Count <= 0)
				continue;

			if (dicGroup.ContainsKey((TutorialInfo.eIndex)kv.Key))
			{
				for (int i = 0; i < kv.Value.Count; ++i)
				{
					dicGroup[(TutorialInfo.eIndex)kv.Key].AddItem(kv.Value[i]);
				}
			}
			else
			{
				lstTemp = new TutorialInfoGroup();
				for (int i = 0; i < kv.Value.Count; ++i)
				{
					lstTemp.AddItem(kv.Value[i]);
				}
				dicGroup.Add((TutorialInfo.eIndex)kv.Key, lstTemp);
			}
		}

		return dicGroup;
	}
}
