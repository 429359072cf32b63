using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One craft recipe: what it makes (type, category, grade, class), where it unlocks (chapter and
/// stage), its cost, its materials and the reward values of its results.
/// </summary>
public class CraftInfo
{
	/// <summary>
	/// Upper bound of the reward columns (VALUE_NUM1 ...); absent columns are skipped.
	/// </summary>
	public const int NUM_REWARDVALUE = 10;

	public int m_nUID;
	public string m_strName = string.Empty;
	public CRAFT.eCRAFTTYPE m_eCraftType;
	public int m_nCateroryType;
	public COMMONTYPE.eGRADE m_eGrade = COMMONTYPE.eGRADE.UNKNOWN;
	public COMMONTYPE.eCLASS m_eLimitClass = COMMONTYPE.eCLASS.UNKNOWN;
	public int m_nLimitChapter;
	public int m_nLimitStage;
	public int COST;
	public int m_nMaxGradeItemUID;

	private readonly List<CraftMaterial> m_listMaterial = new List<CraftMaterial>();
	private readonly List<int> m_listReward = new List<int>();

	public void setLimitClass(int _nClass)
	{
		m_eLimitClass = (COMMONTYPE.eCLASS)_nClass;
	}

	private CraftMaterial GetMaterial(int _nIdx)
	{
		while (m_listMaterial.Count <= _nIdx)
		{
			CraftMaterial cMaterial = new CraftMaterial();
			cMaterial.m_nMaterialIdx = m_listMaterial.Count;
			m_listMaterial.Add(cMaterial);
		}
		return m_listMaterial[_nIdx];
	}

	/// <summary>
	/// The material's item UIDs (comma-separated; any of them counts). _bFirstIsDefault makes the
	/// first the one shown.
	/// </summary>
	public void setCraftMaterialUID(int _nIdx, string _strUIDs, bool _bFirstIsDefault)
	{
		if (string.IsNullOrEmpty(_strUIDs))
			return;

		CraftMaterial cMaterial = GetMaterial(_nIdx);
		foreach (string strUID in _strUIDs.Split(','))
		{
			int nUID;
			if (int.TryParse(strUID.Trim(), out nUID) && nUID > 0)
			{
				cMaterial.m_MaterialUidList.Add(nUID);
				if (_bFirstIsDefault && cMaterial.m_nDefaultMaterialUID < 0)
					cMaterial.m_nDefaultMaterialUID = nUID;
			}
		}
	}

	public void setCraftMaterialAmount(int _nIdx, int _nAmount)
	{
		if (_nIdx < m_listMaterial.Count)
			m_listMaterial[_nIdx].m_nMaterialAmount = _nAmount;
	}

	/// <summary>
	/// The materials that have items.
	/// </summary>
	public List<CraftMaterial> getCraftMaterialList()
	{
		return m_listMaterial.FindAll(x => x.m_MaterialUidList.Count > 0);
	}

	public void AddReward(int _nValue)
	{
		m_listReward.Add(_nValue);
	}

	public List<int> GetRewards()
	{
		return m_listReward;
	}

	/// <summary>
	/// Whether the player holds enough of every material.
	/// </summary>
	public bool IsEnoughMaterial()
	{
		foreach (CraftMaterial cMaterial in getCraftMaterialList())
		{
			if (cMaterial.getPossessedMaterialCount() < cMaterial.m_nMaterialAmount)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Whether the recipe's stage is cleared (no limit without a chapter).
	/// </summary>
	public bool IsPossibleCraft_Area()
	{
		if (m_nLimitChapter <= 0)
			return true;
		return UserInfo.getInstance().IsClearStage(m_nLimitChapter, m_nLimitStage);
	}
}
