using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The normal shop screen: one tab per shop category and a grid of large product tiles for the
/// chosen category. The summon tab carries a new mark while a free summon is ready.
/// </summary>
public class UINormalShop : UIShop
{
	public UIImageTabButtonInstance[]	m_arrTab				= null;		// eShopCategoryType 순서.
	public UIGrid						m_cGrid					= null;
	public UIScrollView					m_cScrollView			= null;
	public GameObject					m_gObjOriSlot			= null;
	public GameObject					m_gObjSummonNewMark		= null;

	private List<UIProductSlot_Large>	m_listSlot				= new List<UIProductSlot_Large>();
	private eShopCategoryType			m_eCategoryType			= eShopCategoryType.ESCT_SUMMON;

	public override void Open()
	{
		base.Open();

		RefreshList();
		SummonTabNewMarkRefresh();
	}

	/// <summary>
	/// Reloads the tiles after a purchase made by the tutorial, which bypasses the tiles' own
	/// purchase flow.
	/// </summary>
	public void ResetDataFromTutorial()
	{
		RefreshList();
		SummonTabNewMarkRefresh();
	}

	/// <summary>
	/// Shows the summon tab's new mark while any summon product with a free cooldown has no time
	/// left.
	/// </summary>
	public void SummonTabNewMarkRefresh()
	{
		bool bFree = false;

		List<ShopDataBase> listShop = ManagerBase<ShopDataManager>.getInstance().getList(ShopDataManager.TYPE_SUMMON, eShopCategoryType.ESCT_SUMMON, 0);
		if (listShop != null)
		{
			for (int i = 0; i < listShop.Count; ++i)
			{
				ShopSummonData cSummon = listShop[i] as ShopSummonData;
				if (cSummon != null && cSummon.m_lMaxFreeCoolTime > 0 && cSummon.m_fLeftCoolTime <= 0f)
				{
					bFree = true;
					break;
				}
			}
		}

		if (m_gObjSummonNewMark != null)
			m_gObjSummonNewMark.SetActive(bFree);
	}

	void OnTabEvent(GameObject _gObjsender)
	{
		UIImageTabButtonInstance cTab = _gObjsender.GetComponent<UIImageTabButtonInstance>();
		if (cTab == null || m_eCategoryType == (eShopCategoryType)cTab.m_nBtnIdx)
			return;

		m_eCategoryType = (eShopCategoryType)cTab.m_nBtnIdx;
		RefreshList();
	}

	private void RefreshList()
	{
		if (m_arrTab != null)
		{
			for (int i = 0; i < m_arrTab.Length; ++i)
				m_arrTab[i].Active = (i == (int)m_eCategoryType);
		}

		List<ShopDataBase> listShop = ManagerBase<ShopDataManager>.getInstance().getList(GetShopDataIndex(m_eCategoryType), m_eCategoryType, 0);
		int nCount = (listShop != null) ? listShop.Count : 0;

		// Tiles are reused; extra tiles are hidden.
		for (int i = 0; i < nCount; ++i)
		{
			if (i >= m_listSlot.Count)
			{
				GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriSlot);
				UIProductSlot_Large cNewSlot = gObj.GetComponent<UIProductSlot_Large>();
				cNewSlot.Init();
				m_listSlot.Add(cNewSlot);
			}

			m_listSlot[i].gameObject.SetActive(true);
			m_listSlot[i].SetData(listShop[i], eShopType.EST_NORMAL, m_eCategoryType);
		}

		for (int i = nCount; i < m_listSlot.Count; ++i)
			m_listSlot[i].gameObject.SetActive(false);

		if (m_gObjOriSlot != null)
			m_gObjOriSlot.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	private static int GetShopDataIndex(eShopCategoryType _eType)
	{
		switch (_eType)
		{
		case eShopCategoryType.ESCT_CASH:			return ShopDataManager.TYPE_IAP;
		case eShopCategoryType.ESCT_GOLD:			return ShopDataManager.TYPE_GOLD;
		case eShopCategoryType.ESCT_AP:				return ShopDataManager.TYPE_KEY;
		case eShopCategoryType.ESCT_SOUL:			return ShopDataManager.TYPE_SOUL;
		case eShopCategoryType.ESCT_RAID:			return ShopDataManager.TYPE_RAID;
		case eShopCategoryType.ESCT_ARENA:			return ShopDataManager.TYPE_ARENA;
		case eShopCategoryType.ESCT_EVENT:			return ShopDataManager.TYPE_EVENT_LIMIT;
		}

		return ShopDataManager.TYPE_SUMMON;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<UIImageTabButtonInstance>(ref m_arrTab);
		Util.Del<UIGrid>(ref m_cGrid);
		Util.Del<UIScrollView>(ref m_cScrollView);
		Util.Del<GameObject>(ref m_gObjOriSlot);
		Util.Del<GameObject>(ref m_gObjSummonNewMark);
		Util.Del<UIProductSlot_Large>(ref m_listSlot);
	}
}
