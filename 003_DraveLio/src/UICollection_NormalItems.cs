using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapon and armor collection. Its tabs are the places an item is got from (arena shop,
/// daily dungeon shop, adventure, craft), and the grid shows the items of the selected tab.
/// </summary>
public class UICollection_NormalItems : UICollectionBase
{
	private static readonly CatalogueInfo.eACHIEVEMENTSUBCATEGORY[] WEAPON_TABS = new CatalogueInfo.eACHIEVEMENTSUBCATEGORY[]
	{
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ARENA_STORE_WEAPON,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_WEAPON,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ADVENTURE_WEAPON,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.CRAFT_WEAPON,
	};

	private static readonly CatalogueInfo.eACHIEVEMENTSUBCATEGORY[] ARMOR_TABS = new CatalogueInfo.eACHIEVEMENTSUBCATEGORY[]
	{
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ARENA_STORE_ARMOR,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_ARMOR,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ADVENTURE_ARMOR,
		CatalogueInfo.eACHIEVEMENTSUBCATEGORY.CRAFT_ARMOR,
	};

	private bool m_bIsWeapon = true;

	/// <summary>
	/// An index outside the tabs selects the first tab.
	/// </summary>
	public void InitTabMenu(bool _bIsWeapon, int _nIdx)
	{
		m_bIsWeapon = _bIsWeapon;
		int nTabCount = (_bIsWeapon ? WEAPON_TABS.Length : ARMOR_TABS.Length);
		SelectTab((_nIdx < 0 || _nIdx >= nTabCount) ? 0 : _nIdx);
	}

	/// <summary>
	/// Fills the grid with every item of the selected tab, over all categories, each item once.
	/// </summary>
	public void RefreshInfo(bool _bIsWeapon)
	{
		if (m_bIsWeapon != _bIsWeapon)
			InitTabMenu(_bIsWeapon, 0);

		CatalogueInfo.eACHIEVEMENTSUBCATEGORY eSub = (_bIsWeapon ? WEAPON_TABS : ARMOR_TABS)[m_nSelectTab];
		List<int> listUID = new List<int>();
		foreach (CatalogueInfo.eACHIEVEMENTTYPE eCategory in Enum.GetValues(typeof(CatalogueInfo.eACHIEVEMENTTYPE)))
		{
			List<CatalogueInfo> listInfo = ManagerBase<CatalogueManager>.getInstance().getSubCategoryList(eCategory, eSub);
			if (listInfo == null)
				continue;

			for (int i = 0; i < listInfo.Count; ++i)
			{
				int[] arrUID = listInfo[i].getItemUIDList;
				if (arrUID == null)
					continue;

				for (int j = 0; j < arrUID.Length; ++j)
				{
					if (arrUID[j] > 0 && !listUID.Contains(arrUID[j]))
						listUID.Add(arrUID[j]);
				}
			}
		}

		for (int i = 0; i < listUID.Count; ++i)
			GetSlot(i).SetItemSlot_byUID(listUID[i]);
		EndSlots(listUID.Count);
	}

	/// <summary>
	/// Tab buttons send their index as the last character of their name (Tab0 to Tab3).
	/// </summary>
	private void OnTab(GameObject _gObjSender)
	{
		int nTab = 0;
		if (!int.TryParse(_gObjSender.name.Substring(_gObjSender.name.Length - 1), out nTab))
			return;

		InitTabMenu(m_bIsWeapon, nTab);
		RefreshInfo(m_bIsWeapon);
	}
}
