/*
 * Fills the hero collection grid with one slot per non-null hero from the hero manager, showing
 * the hero's icon and naming the slot after its key, then passes the number of filled slots to
 * EndSlots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero collection: every hero of the hero table, by its face.
/// </summary>
public class UICollection_Heroes : UICollectionBase
{
	public void RefreshInfo()
	{
		Dictionary<int, HeroInfo> dicHero = ManagerBase<HeroManager>.getInstance().getItemsAll<int, HeroInfo>();
		int nCount = 0;
		if (dicHero != null)
		{
			foreach (KeyValuePair<int, HeroInfo> pair in dicHero)
			{
				// Skipped entries use no slot, so nCount stays the index of the next free slot.
				if (pair.Value == null)
					continue;

				UIItemSlot cSlot = GetSlot(nCount);
				cSlot.SetItemImg(pair.Value.getBasicResPath(ObjectStats.IDX_RES_ICON_ATLAS), pair.Value.getBasicResPath(ObjectStats.IDX_RES_ICON));
				cSlot.gameObject.name = string.Format("Hero({0})", pair.Key);
				nCount++;
			}
		}
		// Also runs when dicHero is null, with a count of 0.
		EndSlots(nCount);
	}
}
