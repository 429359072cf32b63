using UnityEngine;
using Common;

/// <summary>
/// The jewel slots of the selected hero on the jewel screen, with the info block of the jewel
/// chosen (from the inventory or from a slot). While a jewel from the inventory waits to be
/// equipped (EQUIP_READY), the open slots show their arrow; a tap on one equips it.
/// </summary>
public class UIEquippedJewels : MonoBehaviour
{
	public UIEquippedJewelSlot[]	m_arrSlots					= null;

	public GameObject				m_gObjBottomActive			= null;		// 선택된 주얼 정보.
	public GameObject				m_gObjBottomInactive		= null;		// 선택 안내.
	public UISprite					m_sprJewelIcon				= null;
	public UILabel					m_lblJewelName				= null;
	public UILabel					m_lblJewelDesc				= null;
	public UISprite					m_sprUpgrade				= null;
	public GameObject				m_gObjEquipButton			= null;

	[HideInInspector]
	public int						m_nCurrentSelectedJewelUID	= 0;
	[HideInInspector]
	public long						m_lSeqenceID				= 0;

	private InvenHeroInfo			m_cHeroInfo					= null;
	private bool					m_bEquipReady				= false;

	public bool EQUIP_READY
	{
		get { return m_bEquipReady; }
	}

	public void InitSlots()
	{
		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			m_arrSlots[i].ResetInfo();
		}

		FreeEquipProcess();
		ResetBottomInfo();
	}

	/// <summary>
	/// Fills the slots of the hero: a slot is open once the hero reaches the slot's level, and
	/// shows the jewel the hero keeps in it. Slots with no table row are disabled.
	/// </summary>
	public void RefreshInfo(int _nHeroUID)
	{
		m_cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nHeroUID);
		if (m_cHeroInfo == null)
			return;

		System.Collections.Generic.Dictionary<int, JewelInfo> dicJewel = m_cHeroInfo.GetJewelList();

		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			JewelSlotInfo cSlotInfo = ManagerBase<JewelSlotManager>.getInstance().getItem<JewelSlotInfo>(i + 1);
			if (cSlotInfo == null)
			{
				m_arrSlots[i].SetInfo(UIEquippedJewelSlot.eOpenType.DISABLE);
				continue;
			}

			int nJewelUID = 0;
			if (dicJewel != null && dicJewel.ContainsKey(cSlotInfo.m_nUID))
				nJewelUID = dicJewel[cSlotInfo.m_nUID].m_nUID;

			UIEquippedJewelSlot.eOpenType eOpenType = (m_cHeroInfo.level >= cSlotInfo.m_nNeedLevel) ? UIEquippedJewelSlot.eOpenType.OPEN : UIEquippedJewelSlot.eOpenType.CLOSE;
			m_arrSlots[i].SetInfo(eOpenType, m_cHeroInfo, cSlotInfo, nJewelUID);
		}
	}

	/// <summary>
	/// Selects the slot with the index; any other value (the screen passes -100) clears the
	/// selection.
	/// </summary>
	public void SetSelectionFrame(int _nIndex)
	{
		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			m_arrSlots[i].SELECT = (m_arrSlots[i].m_nIndex == _nIndex);
		}
	}

	/// <summary>
	/// A jewel chosen in the inventory: shows its info and puts the screen in equip-ready mode,
	/// with the arrow on every open slot.
	/// </summary>
	public void DisplayFromInventory(int _nJewelUID, long _lSequenceID)
	{
		if (!DisplayInfo(_nJewelUID, _lSequenceID))
			return;

		m_bEquipReady = true;
		ShowArrows(true);

		if (m_gObjEquipButton != null)
			m_gObjEquipButton.SetActive(true);
	}

	/// <summary>
	/// A jewel chosen in a slot: shows its info only.
	/// </summary>
	public void DisplayFromEquipped(int _nSlotIndex, int _nJewelUID)
	{
		FreeEquipProcess();

		DisplayInfo(_nJewelUID, 0);

		if (m_gObjEquipButton != null)
			m_gObjEquipButton.SetActive(false);
	}

	/// <summary>
	/// Leaves equip-ready mode and hides the arrows.
	/// </summary>
	public void FreeEquipProcess()
	{
		m_bEquipReady = false;
		ShowArrows(false);
	}

	public void ResetBottomInfo()
	{
		m_nCurrentSelectedJewelUID	= 0;
		m_lSeqenceID				= 0;

		m_gObjBottomActive.SetActive(false);
		m_gObjBottomInactive.SetActive(true);
	}

	/// <summary>
	/// The open slot of the index that equip-ready mode will fill, or null.
	/// </summary>
	public UIEquippedJewelSlot GetSlotTobeEquipped(int _nIndex)
	{
		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			if (m_arrSlots[i].m_nIndex == _nIndex && m_arrSlots[i].OPEN_TYPE == UIEquippedJewelSlot.eOpenType.OPEN)
				return m_arrSlots[i];
		}
		return null;
	}

	/// <summary>
	/// Slots open in order: a closed slot can be opened only when every slot before it is open.
	/// </summary>
	public bool IsOpenByIndex(int _nIndex)
	{
		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			if (m_arrSlots[i].m_nIndex == _nIndex)
				return m_arrSlots[i].OPEN_TYPE == UIEquippedJewelSlot.eOpenType.CLOSE;

			if (m_arrSlots[i].OPEN_TYPE != UIEquippedJewelSlot.eOpenType.OPEN)
				return false;
		}
		return false;
	}

	private bool DisplayInfo(int _nJewelUID, long _lSequenceID)
	{
		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nJewelUID);
		if (cItemBase == null)
		{
			ResetBottomInfo();
			return false;
		}

		m_nCurrentSelectedJewelUID	= _nJewelUID;
		m_lSeqenceID				= _lSequenceID;

		m_gObjBottomActive.SetActive(true);
		m_gObjBottomInactive.SetActive(false);

		Util.SetAtlasImg(ref m_sprJewelIcon, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItemBase.getResPath(ObjectStats.IDX_RES_ICON));
		m_lblJewelName.text = cItemBase.m_strName;
		m_lblJewelDesc.text = cItemBase.m_strDesc;
		return true;
	}

	private void ShowArrows(bool _bShow)
	{
		if (m_arrSlots == null)
			return;

		for (int i = 0; i < m_arrSlots.Length; ++i)
		{
			if (m_arrSlots[i].m_gObjArrow == null)
				continue;

			bool bArrow = _bShow && m_arrSlots[i].OPEN_TYPE == UIEquippedJewelSlot.eOpenType.OPEN;
			m_arrSlots[i].m_gObjArrow.SetActive(bArrow);
			if (bArrow)
				m_arrSlots[i].ResetTween();
		}
	}

	public void OnDestroy()
	{
		Util.Del<UIEquippedJewelSlot>(ref m_arrSlots);
		Util.Del<GameObject>(ref m_gObjBottomActive);
		Util.Del<GameObject>(ref m_gObjBottomInactive);
		Util.Del<UISprite>(ref m_sprJewelIcon);
		Util.Del<UILabel>(ref m_lblJewelName);
		Util.Del<UILabel>(ref m_lblJewelDesc);
		Util.Del<UISprite>(ref m_sprUpgrade);
		Util.Del<GameObject>(ref m_gObjEquipButton);
		m_cHeroInfo = null;
	}
}
