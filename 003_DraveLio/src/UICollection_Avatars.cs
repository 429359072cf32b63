using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul armor (epic avatar) collection. Its tabs are the elements, and the grid shows the
/// soul armors of the selected element in their table order.
/// </summary>
public class UICollection_Avatars : UICollectionBase
{
	/// <summary>
	/// Opens on the first element tab.
	/// </summary>
	public void InitTabMenu()
	{
		SelectTab(0);
		RefreshInfo();
	}

	public void RefreshInfo()
	{
		List<EpicAvatarInfo> listAvatar = ManagerBase<CatalogueManager>.getInstance().getListWithMode((eELEMENTTYPE)m_nSelectTab);
		int nCount = 0;
		if (listAvatar != null)
		{
			listAvatar.Sort((a, b) => a.m_shOrders.CompareTo(b.m_shOrders));
			for (int i = 0; i < listAvatar.Count; ++i)
			{
				if (listAvatar[i] == null || listAvatar[i].m_nAvatarUID <= 0)
					continue;

				GetSlot(nCount).SetItemSlot_byUID(listAvatar[i].m_nAvatarUID);
				nCount++;
			}
		}
		EndSlots(nCount);
	}

	/// <summary>
	/// Tab buttons send their element number as the last character of their name.
	/// </summary>
	private void OnTab(GameObject _gObjSender)
	{
		int nTab = 0;
		if (!int.TryParse(_gObjSender.name.Substring(_gObjSender.name.Length - 1), out nTab))
			return;

		SelectTab(nTab);
		RefreshInfo();
	}
}
