using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The jewel screen's inventory grid: one UIJewelSlot per jewel (or gemstone) the player holds,
/// new ones marked. Slots are made from m_gObjOriSlot as needed and kept; unused ones are hidden.
/// </summary>
public class UIJewelInventory : MonoBehaviour
{
	public UIGrid				m_cGrid				= null;
	public UIScrollView			m_cScrollView		= null;
	public GameObject			m_gObjOriSlot		= null;

	public List<UIJewelSlot>	m_lSlots			= new List<UIJewelSlot>();
	[HideInInspector]
	public UIJewelSlot			m_cSelectedSlot		= null;

	public void InitSlots()
	{
		for (int i = 0; i < m_lSlots.Count; ++i)
		{
			m_lSlots[i].ResetInfo();
			m_lSlots[i].gameObject.SetActive(false);
		}

		m_cSelectedSlot = null;

		if (m_gObjOriSlot != null)
			m_gObjOriSlot.SetActive(false);
	}

	/// <summary>
	/// The jewels, with the ones that suit the hero's class recommended.
	/// </summary>
	public void RefreshInfoJewel(int _nHeroUID)
	{
		COMMONTYPE.eCLASS eClass = COMMONTYPE.eCLASS.UNKNOWN;

		InvenHeroInfo cHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nHeroUID);
		if (cHero != null && cHero.getHeroInfo() != null)
			eClass = cHero.getHeroInfo().m_eClassType;

		Refresh(ITEMTYPE.eBASE.JEWELRY, eClass);
	}

	public void RefreshInfoGemstone()
	{
		Refresh(ITEMTYPE.eBASE.GEMSTONE, COMMONTYPE.eCLASS.UNKNOWN);
	}

	/// <summary>
	/// Selects the slot of the index; any other value (the screen passes -100) clears the selection.
	/// </summary>
	public void SetSelectionFrame(int _nSlotIndex)
	{
		m_cSelectedSlot = null;

		for (int i = 0; i < m_lSlots.Count; ++i)
		{
			bool bSelect = (m_lSlots[i].m_nSlotIndex == _nSlotIndex);
			m_lSlots[i].SELECT = bSelect;
			if (bSelect)
				m_cSelectedSlot = m_lSlots[i];
		}
	}

	private void Refresh(ITEMTYPE.eBASE _eBase, COMMONTYPE.eCLASS _eClass)
	{
		Dictionary<long, InvenItemInfo> dicItems = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemList(_eBase);
		List<long> listNew = UserInfo.getInstance().m_Identified_Jewel_List;

		int nIdx = 0;
		foreach (KeyValuePair<long, InvenItemInfo> pair in dicItems)
		{
			if (nIdx >= m_lSlots.Count)
			{
				GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriSlot);
				m_lSlots.Add(gObj.GetComponent<UIJewelSlot>());
			}

			UIJewelSlot cSlot = m_lSlots[nIdx];
			cSlot.gameObject.SetActive(true);
			cSlot.SetInfo(nIdx, pair.Value, listNew != null && listNew.Contains(pair.Key), _eClass);
			++nIdx;
		}

		for (int i = nIdx; i < m_lSlots.Count; ++i)
		{
			m_lSlots[i].ResetInfo();
			m_lSlots[i].gameObject.SetActive(false);
		}

		m_cSelectedSlot = null;

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	public void OnDestroy()
	{
		Util.Del<UIGrid>(ref m_cGrid);
		Util.Del<UIScrollView>(ref m_cScrollView);
		Util.Del<GameObject>(ref m_gObjOriSlot);
		Util.Del<UIJewelSlot>(ref m_lSlots);
		m_cSelectedSlot = null;
	}
}
