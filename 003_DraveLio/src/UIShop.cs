using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop screen: the shop (normal or event), the category tab it opens at and its products.
/// </summary>
public class UIShop : UIBaseInstance
{
	/// <summary>
	/// The event shop's buttons give these by their index.
	/// </summary>
	public enum eShopType
	{
		EST_NORMAL,
		EST_NORMAL_GROTH,
		EST_NORMAL_MONTH,
		EST_EVENT_LIMIT,
		EST_EVENT_PACKEGE,
	}

	public enum eShopCategoryType
	{
		ESCT_NONE = -1,
		ESCT_CASH,
		ESCT_AP,
		ESCT_GOLD,
		ESCT_SUMMON,
		ESCT_SUMMON_SPECIAL,
		ESCT_ARENA,
		ESCT_RAID,
		ESCT_SOUL,
		ESCT_EVENT,
	}

	/// <summary>
	/// Goods of a product, as the shop tables number them.
	/// </summary>
	public enum eShopProductType
	{
		CASH,
		AP,
		GOLD,
		SUMMON,
		ITEM,
	}

	public eShopType m_eShopType = eShopType.EST_NORMAL;

	/// <summary>
	/// The tab the shop opens at.
	/// </summary>
	public eShopCategoryType m_eInitCategoryType = eShopCategoryType.ESCT_CASH;

	public eShopCategoryType m_eCurCategoryType = eShopCategoryType.ESCT_NONE;

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_SHOP;
		base.Awake();
	}

	public override void Open()
	{
		base.Open();
		SetCategory(m_eInitCategoryType);
	}

	/// <summary>
	/// Shows the category's tab.
	/// </summary>
	public void SetCategory(eShopCategoryType _eCategory)
	{
		m_eInitCategoryType = _eCategory;
		m_eCurCategoryType = _eCategory;
	}

	/// <summary>
	/// The tab that sells the goods.
	/// </summary>
	public static eShopCategoryType GetCategory(COMMONTYPE.eCOSTTYPE _eCostType)
	{
		switch (_eCostType)
		{
			case COMMONTYPE.eCOSTTYPE.CASH:		return eShopCategoryType.ESCT_CASH;
			case COMMONTYPE.eCOSTTYPE.GOLD:		return eShopCategoryType.ESCT_GOLD;
			case COMMONTYPE.eCOSTTYPE.ACTION:		return eShopCategoryType.ESCT_AP;
		}
		return eShopCategoryType.ESCT_CASH;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
