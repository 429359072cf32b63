using UnityEngine;

/// <summary>
/// The item upgrade panel: the target slot plus the gold and cash upgrade costs. m_eCostType is
/// the currency chosen for the running upgrade; m_bIsSuccessUpgrade is set by the result.
/// </summary>
public class UIEnchant_ItemUpGrade : UIEnchantBase
{
	public UILabel m_lblUpGradeCostValue_Cash;

	[HideInInspector]
	public COMMONTYPE.eCOSTTYPE m_eCostType = COMMONTYPE.eCOSTTYPE.GOLD;

	[HideInInspector]
	public bool m_bIsSuccessUpgrade;

	public override void Init()
	{
		base.Init();
		m_eCostType = COMMONTYPE.eCOSTTYPE.GOLD;
		m_bIsSuccessUpgrade = false;
	}

	public override void SetTargetItem()
	{
		base.SetTargetItem();

		ItemBase cItemBase = m_cEnchantMgr != null ? m_cEnchantMgr.m_cTargetItemBase : null;
		if (cItemBase == null)
			return;

		m_nEnchantCostValue = cItemBase.m_nUpgradeCost;
		if (m_lblEnchantCostValue != null)
			m_lblEnchantCostValue.text = cItemBase.m_nUpgradeCost.ToString();
		if (m_lblUpGradeCostValue_Cash != null)
			m_lblUpGradeCostValue_Cash.text = cItemBase.m_nUpgradeCashCost.ToString();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		Common.Util.Del(ref m_lblUpGradeCostValue_Cash);
	}
}
