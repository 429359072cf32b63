using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the shop's product tiles: SetData shows a product and says whether it is shown.
/// </summary>
public class UIProduct_SlotBase : MonoBehaviour
{
	public ShopDataBase m_cShopData;

	// The parts every product tile has: name, image, cost and the "locked until" text.
	public UILabel m_lblProductName;
	public UISprite m_sprProductImg;
	public UISprite m_sprCostType;
	public UILabel m_lblCostValue;
	public UILabel m_lblDisableInfo;

	public virtual void Init()
	{
		m_cShopData = null;
	}

	/// <summary>
	/// Keeps the product; false (not shown) without one.
	/// </summary>
	public virtual bool SetData(ShopDataBase _shopData, UIShop.eShopType _eShopType, UIShop.eShopCategoryType _eShopCategoryType)
	{
		m_cShopData = _shopData;
		return _shopData != null;
	}

	public virtual void OnDestroy()
	{
		m_cShopData = null;
		Common.Util.Del(ref m_lblProductName);
		Common.Util.Del(ref m_sprProductImg);
		Common.Util.Del(ref m_sprCostType);
		Common.Util.Del(ref m_lblCostValue);
		Common.Util.Del(ref m_lblDisableInfo);
	}
}
