/*
 * Fills the relic list of the hero screen for one class. SetEpicSwordList walks every chain in the
 * catalogue and skips steps whose item is missing or limited for the class. For each remaining
 * step it reads ownership and wearing from the inventory, gets the craft recipe, and fills one
 * pooled slot. GetSlot grows the pool by cloning the original slot under the grid, and slots left
 * over from a longer earlier list are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The epic sword (relic) list of the hero screen: for every relic chain, each step the given
/// class can wear, whether it is owned or worn, and its craft recipe.
/// </summary>
public class UIEpicSword_List : MonoBehaviour
{
	public UIScrollView m_cScrollView;
	public UIGrid m_cGrid;
	public UIEpicSword_SlotItem m_cOriSlotItem;

	[HideInInspector]
	public COMMONTYPE.eCLASS m_eLimitClass = COMMONTYPE.eCLASS.UNKNOWN;

	private List<UIEpicSword_SlotItem> m_listSlot = new List<UIEpicSword_SlotItem>();

	public void SetEpicSwordList(COMMONTYPE.eCLASS _eClass)
	{
		m_eLimitClass = _eClass;

		Dictionary<int, EpicSwordInfo> dicEpicSword = ManagerBase<CatalogueManager>.getInstance().getEpicSwordList();
		InvenItemManager cInvenItemMgr = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
		int nCount = 0;

		if (dicEpicSword != null)
		{
			foreach (KeyValuePair<int, EpicSwordInfo> pair in dicEpicSword)
			{
				if (pair.Value == null)
					continue;

				// A step not yet reachable makes the steps after it inactive too.
				bool bNeedInActivePre = false;
				for (int i = 0; i < pair.Value.getItemUIDListCount; ++i)
				{
					int nUID = pair.Value.getItemUID_by_Index(i);
					ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(nUID);
					if (cItemBase == null || cItemBase.isLimitClass(_eClass))
						continue;

					bool bIsEquip = false;
					int nPossessedUID = 0;
					List<long> listSeq = new List<long>();
					cInvenItemMgr.GetItemSequenceListWithUID(nUID, ref listSeq);
					// Only the first owned copy is looked at: the step counts as worn when that
					// copy's characterCode is above 0.
					if (listSeq.Count > 0)
					{
						nPossessedUID = nUID;
						InvenItemInfo cInvenItem = cInvenItemMgr.getValueWithKey(listSeq[0]);
						bIsEquip = (cInvenItem != null && cInvenItem.cItem.characterCode > 0);
					}

					CraftInfo cCraftInfo = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(nUID);
					UIEpicSword_SlotItem cSlot = GetSlot(nCount);
					// When SetInfo returns false, the slot is hidden and nCount stays the same, so
					// the next step takes that slot again.
					if (cSlot.SetInfo(cItemBase, nPossessedUID, bIsEquip, cCraftInfo, ref bNeedInActivePre))
					{
						// Shows the step in the chain, not the place in the list: the third item
						// of a chain shows 3 even when the class skipped the first two.
						cSlot.m_lblStepIdx.text = string.Format("{0}", i + 1);
						nCount++;
					}
					else
					{
						cSlot.gameObject.SetActive(false);
					}
				}
			}
		}

		// Hides slots left over from an earlier, longer list.
		for (int i = nCount; i < m_listSlot.Count; ++i)
			m_listSlot[i].gameObject.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// Null deselects every slot.
	/// </summary>
	public void SetSelectSlotItem(UIEpicSword_SlotItem _cSlotItem)
	{
		for (int i = 0; i < m_listSlot.Count; ++i)
			m_listSlot[i].SetSelected(_cSlotItem);
	}

	/// <summary>
	/// Returns null when no shown slot is selected.
	/// </summary>
	public UIEpicSword_SlotItem GetSelectedSlotItem()
	{
		for (int i = 0; i < m_listSlot.Count; ++i)
		{
			// Hidden slots may still carry an old selection, so only shown slots count.
			if (m_listSlot[i].gameObject.activeSelf && m_listSlot[i].Select)
				return m_listSlot[i];
		}
		return null;
	}

	private UIEpicSword_SlotItem GetSlot(int _nIdx)
	{
		while (m_listSlot.Count <= _nIdx)
		{
			GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_cOriSlotItem.gameObject);
			// Names count from zero with three digits: the eighth slot made is named EpicSword007.
			gObj.name = string.Format("EpicSword{0:D3}", m_listSlot.Count);
			m_listSlot.Add(gObj.GetComponent<UIEpicSword_SlotItem>());
		}

		UIEpicSword_SlotItem cSlot = m_listSlot[_nIdx];
		cSlot.gameObject.SetActive(true);
		return cSlot;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_cOriSlotItem);
		Common.Util.Del(ref m_listSlot);
	}
}
