using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// The cost tables: the general costs (table 0, by row id) and those of the contents (by tag).
/// </summary>
public class CostManager : ManagerBase<CostManager>
{
	/// <summary>
	/// Cost tables: ETC is the general one.
	/// </summary>
	public enum eCOST_TAG
	{
		ETC = 0,
		ORDEAL_SEA = 1,
		MAX,
	}

	/// <summary>
	/// Rows of the ordeal sea's cost table.
	/// </summary>
	public enum eCOST_SUB
	{
		ORDEAL_SEA_SAIL = 1,
	}

	/// <summary>
	/// Rows of the general table: bag slot increases by page, skill compose costs by grade, and
	/// epic sword upgrades by grade.
	/// </summary>
	public static readonly int[] ARR_IDX_ETC_COST_INCREASE_SLOT = { 10, 11, 12, 13, 14 };
	public static readonly int[] ARR_IDX_ETC_COST_SKILL_COMPOSE = { 20, 21, 22, 23, 24 };
	public static readonly int[] ARR_IDX_ETC_COST_EPIC_UPGRADE = { 30, 31, 32, 33, 34, 35 };

	public CostManager()
	{
		if (m_arrTableName == null)
			m_arrTableName = new string[] { "cost_etc", "cost_ordeal_sea" };
		if (m_arrTableKey == null)
			m_arrTableKey = new string[] { "UID", "UID" };
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		int nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());
		_out = new T();
		CostInfo cInfo = _out as CostInfo;
		if (cInfo == null)
			return nKey;

		fillFromRow(cInfo, _cDataRow);
		cInfo.m_nUID = nKey;
		return nKey;
	}

	/// <summary>
	/// The upgrade cost of an epic sword of the grade (0 without a row).
	/// </summary>
	public int getEpicItemUpgradeCost(ITEMTYPE.eBASE _eBase, COMMONTYPE.eGRADE _eGrade)
	{
		int nGrade = (int)_eGrade;
		if (nGrade < 0 || nGrade >= ARR_IDX_ETC_COST_EPIC_UPGRADE.Length)
			return 0;
		CostInfo cInfo = getItem<CostInfo>((int)eCOST_TAG.ETC, ARR_IDX_ETC_COST_EPIC_UPGRADE[nGrade]);
		return (cInfo != null) ? cInfo.m_nCost : 0;
	}
}
