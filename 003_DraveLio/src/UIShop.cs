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

	/// <summary>The tab whose products are shown (set by Refresh).</summary>
	[HideInInspector]
	public eShopCategoryType m_eShopCategoryType = eShopCategoryType.ESCT_NONE;

	public UIScrollView m_cScrollView_ProdectList;
	public UIGrid m_cGrid_ProductList;
	public GameObject m_gObjBgLayer;

	/// <summary>The product tile cloned for each product.</summary>
	public UIProductSlot_Large m_cOriProductSlot_Large;

	/// <summary>Blocks touches while a purchase is in progress.</summary>
	public GameObject m_gObjEventBlock;

	[HideInInspector]
	public List<UIProduct_SlotBase> m_cProductSlot_List = new List<UIProduct_SlotBase>();

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_SHOP;
		base.Awake();
	}

	public override void Open()
	{
		base.Open();
		InitShopEnv();
		SetCategory(m_eInitCategoryType);
	}

	/// <summary>Shows the panels of the shop type. The normal shop has the product list only.</summary>
	public virtual void InitShopEnv()
	{
		if (m_cScrollView_ProdectList != null)
			m_cScrollView_ProdectList.gameObject.SetActive(true);
		if (m_gObjBgLayer != null)
			m_gObjBgLayer.SetActive(true);
		SetEventBlock(false);
	}

	/// <summary>
	/// Shows the category's tab.
	/// </summary>
	public void SetCategory(eShopCategoryType _eCategory)
	{
		m_eInitCategoryType = _eCategory;
		Refresh(_eCategory);
	}

	/// <summary>Rebuilds the product tiles of a tab.</summary>
	public virtual void Refresh(eShopCategoryType _eTabBtnType)
	{
		m_eShopCategoryType = _eTabBtnType;
		SetTopBarInfo();
		ClearList();

		List<ShopDataBase> productList = GetProductList();
		if (productList == null || m_cGrid_ProductList == null || m_cOriProductSlot_Large == null)
			return;

		for (int i = 0; i < productList.Count; i++)
		{
			GameObject gObj = NGUITools.AddChild(m_cGrid_ProductList.gameObject, m_cOriProductSlot_Large.gameObject);
			gObj.name = string.Format("Slot_{0}", i);
			UIProduct_SlotBase cSlot = gObj.GetComponent<UIProduct_SlotBase>();
			if (cSlot == null)
				continue;
			cSlot.gameObject.SetActive(true);
			cSlot.SetData(productList[i], m_eShopType, _eTabBtnType);
			m_cProductSlot_List.Add(cSlot);
		}
		m_cGrid_ProductList.Reposition();
		if (m_cScrollView_ProdectList != null)
			m_cScrollView_ProdectList.ResetPosition();
	}

	/// <summary>
	/// The products of the current tab, from the shop tables (ShopDataManager.getList index:
	/// 0 cash, 1 gold, 2 key, 3 soul, 5 raid, 6 arena, 7 summon, 8 limited event).
	/// </summary>
	protected virtual List<ShopDataBase> GetProductList()
	{
		ShopDataManager cManager = ManagerBase<ShopDataManager>.getInstance();
		switch (m_eShopCategoryType)
		{
			case eShopCategoryType.ESCT_CASH:			return cManager.getList(0, m_eShopCategoryType);
			case eShopCategoryType.ESCT_GOLD:			return cManager.getList(1, m_eShopCategoryType);
			case eShopCategoryType.ESCT_AP:				return cManager.getList(2, m_eShopCategoryType);
			case eShopCategoryType.ESCT_SOUL:			return cManager.getList(3, m_eShopCategoryType);
			case eShopCategoryType.ESCT_RAID:			return cManager.getList(5, m_eShopCategoryType);
			case eShopCategoryType.ESCT_ARENA:			return cManager.getList(6, m_eShopCategoryType);
			case eShopCategoryType.ESCT_SUMMON:
			case eShopCategoryType.ESCT_SUMMON_SPECIAL:	return cManager.getList(7, m_eShopCategoryType);
			case eShopCategoryType.ESCT_EVENT:			return cManager.getList(8, m_eShopCategoryType);
		}
		return null;
	}

	/// <summary>Removes the product tiles.</summary>
	protected void ClearList()
	{
		for (int i = 0; i < m_cProductSlot_List.Count; i++)
		{
			if (m_cProductSlot_List[i] != null)
				Destroy(m_cProductSlot_List[i].gameObject);
		}
		m_cProductSlot_List.Clear();
	}

	/// <summary>Shows the shop's title on the top bar.</summary>
	protected void SetTopBarInfo()
	{
		if (UI_Manager.Instance.cTopBar != null)
			UI_Manager.Instance.cTopBar.SetUI_TitleName(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TITLE_OF_SHOP"));
	}

	/// <summary>Blocks (true) or frees the touches on the shop.</summary>
	public void SetEventBlock(bool bActive)
	{
		if (m_gObjEventBlock != null)
			m_gObjEventBlock.SetActive(bActive);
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
		Common.Util.Del(ref m_cProductSlot_List);
		Common.Util.Del(ref m_cScrollView_ProdectList);
		Common.Util.Del(ref m_cGrid_ProductList);
		Common.Util.Del(ref m_gObjBgLayer);
		Common.Util.Del(ref m_cOriProductSlot_Large);
		Common.Util.Del(ref m_gObjEventBlock);
	}
}
