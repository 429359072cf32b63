using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enchant screen inside hero manage. It holds the target item (by inventory sequence), the
/// process type, and the three panels: equipment enchant, item upgrade, and the shared process
/// view (3D target, progress bar, result).
/// </summary>
public class UIEnchantMgr : MonoBehaviour
{
	public enum eEnchantProcessType
	{
		PT_ENCHANT_EQUIPMENT,
		PT_ITEM_UPGRADE,
		PT_NONE,
	}

	public UIEnchant_Equipment m_cEnchant_Equipment;
	public UIEnchant_ItemUpGrade m_cEnchant_ItemUpGrade;
	public UIEnchant_Process m_cEnchant_Process;

	[HideInInspector]
	public eEnchantProcessType m_eProcessType = eEnchantProcessType.PT_NONE;

	[HideInInspector]
	public InvenItemInfo m_cTargetInvenItemInfo;

	[HideInInspector]
	public ItemBase m_cTargetItemBase;

	/// <summary>Item code of the target before the running enchant, for the log.</summary>
	[HideInInspector]
	public int m_cEnchantBeforeUID;

	/// <summary>Attribute string of the target before the running enchant, for the log.</summary>
	[HideInInspector]
	public string m_cEnchantBeforeAttribute = string.Empty;

	/// <summary>True from EnchantProcess until the process view shows the result.</summary>
	[HideInInspector]
	public bool m_bProgressing;

	private long m_lSeqID;

	/// <summary>Inventory sequence of the target item.</summary>
	public long SeqID
	{
		get { return m_lSeqID; }
		set { m_lSeqID = value; }
	}

	private void Awake()
	{
		if (m_cEnchant_Equipment != null) m_cEnchant_Equipment.m_cEnchantMgr = this;
		if (m_cEnchant_ItemUpGrade != null) m_cEnchant_ItemUpGrade.m_cEnchantMgr = this;
		if (m_cEnchant_Process != null) m_cEnchant_Process.m_cEnchantMgr = this;
	}

	/// <summary>
	/// Sets the target item and the process type, then shows the matching panel.
	/// </summary>
	public void SetEnchantEnv(long _lTargetItemSeq, eEnchantProcessType _eType)
	{
		m_lSeqID = _lTargetItemSeq;
		m_eProcessType = _eType;
		m_bProgressing = false;

		bool bEquipment = _eType == eEnchantProcessType.PT_ENCHANT_EQUIPMENT;
		bool bUpgrade = _eType == eEnchantProcessType.PT_ITEM_UPGRADE;

		if (m_cEnchant_Equipment != null)
		{
			m_cEnchant_Equipment.gameObject.SetActive(bEquipment);
			if (bEquipment)
			{
				m_cEnchant_Equipment.AttachItemSlot();
				m_cEnchant_Equipment.Init();
			}
		}

		if (m_cEnchant_ItemUpGrade != null)
		{
			m_cEnchant_ItemUpGrade.gameObject.SetActive(bUpgrade);
			if (bUpgrade)
			{
				m_cEnchant_ItemUpGrade.AttachItemSlot();
				m_cEnchant_ItemUpGrade.Init();
			}
		}

		if (m_cEnchant_Process != null)
			m_cEnchant_Process.Init();

		Update_Info();
	}

	/// <summary>
	/// Reads the target again from the inventory by SeqID and refreshes the panels.
	/// </summary>
	public void Update_Info()
	{
		InvenItemInfo cInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);
		m_cTargetInvenItemInfo = cInfo;
		m_cTargetItemBase = null;

		if (cInfo == null || cInfo.cItem == null)
			return;

		m_cTargetItemBase = cInfo.getItemInfo((ITEMTYPE.eBASE)cInfo.cItem.type);

		switch (m_eProcessType)
		{
			case eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
				if (m_cEnchant_Equipment != null)
					m_cEnchant_Equipment.SetTargetItem();
				break;
			case eEnchantProcessType.PT_ITEM_UPGRADE:
				if (m_cEnchant_ItemUpGrade != null)
					m_cEnchant_ItemUpGrade.SetTargetItem();
				break;
		}

		if (m_cEnchant_Process != null)
			m_cEnchant_Process.SetTargetItem(false);
	}

	/// <summary>
	/// Slot clicks while the enchant screen is open. Only the equipment enchant takes materials.
	/// </summary>
	public void ItemSlotEvent(long _lSeqID)
	{
		if (m_bProgressing)
			return;

		if (m_eProcessType == eEnchantProcessType.PT_ENCHANT_EQUIPMENT && m_cEnchant_Equipment != null)
			m_cEnchant_Equipment.ItemSlotEvent(_lSeqID);
	}

	/// <summary>
	/// Starts (true) or stops (false) the enchant. Starting records the target's code and
	/// attribute for the log and runs the progress view, which sends the request.
	/// </summary>
	public void EnchantProcess(bool _bStart)
	{
		if (!_bStart)
		{
			m_bProgressing = false;
			return;
		}

		if (m_bProgressing || m_cTargetInvenItemInfo == null || m_cTargetInvenItemInfo.cItem == null)
			return;

		m_bProgressing = true;
		m_cEnchantBeforeUID = m_cTargetInvenItemInfo.cItem.code;
		m_cEnchantBeforeAttribute = m_cTargetInvenItemInfo.cItem.attribute ?? string.Empty;

		if (m_cEnchant_Process != null)
			m_cEnchant_Process.StartProcess();
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cEnchant_Equipment);
		Common.Util.Del(ref m_cEnchant_ItemUpGrade);
		Common.Util.Del(ref m_cEnchant_Process);
		m_cTargetInvenItemInfo = null;
		m_cTargetItemBase = null;
	}
}
