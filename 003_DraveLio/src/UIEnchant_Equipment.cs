/*
 * Drives an enchant screen where a target item is fed up to fifteen material items picked from the
 * inventory bag. AttachItemSlot builds the fifteen material cells once. Init clears them, and
 * SetTargetItem, which calls Init first, fills the before and after experience panels and the
 * per-material gold cost. ItemSlotEvent handles a clicked inventory item: it filters the item,
 * toggles it in or out of the materials, and recomputes the predicted result through SetMaterial
 * or the SetAfterExp and SetResult methods. SetTotalEnchantCost then prices the enchant and
 * enables the button, and the enchant itself runs through the shared manager's
 * EnchantProcess(true).
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEnchant_Equipment : UIEnchantBase
{
	public UILabel m_lblTargetBattlePoint;

	public UILabel m_lblMaterialItem;

	public UIScrollView m_cSC_MaterialList;

	public UIGrid m_cGrid_MaterialList;

	/// <summary>
	/// Gold charged per material, set in SetTargetItem; it is zero for an AVATAR target at grade 5
	/// or LEGEND.
	/// </summary>
	private int m_nOneCost = 0;

	public UIOneButtonInstance m_cOneBtnInstEnchant;

	[HideInInspector]
	public bool m_bEpicSuccess = false;

	public GameObject m_gObjResultInfo_Equipment;

	public GameObject m_gObjEnchantEquipment_ExpInfo;

	public UIEnchant_ExpInfo m_cEnchant_ExpInfo_Before;

	public UIEnchant_ExpInfo m_cEnchant_ExpInfo_After;

	/// <summary>
	/// Must hold one cell from the inspector at index 0, which AttachItemSlot uses as the template
	/// and grows to fifteen entries.
	/// </summary>
	public List<UIEnchant_Material> m_cMaterialList = new List<UIEnchant_Material>();

	[HideInInspector]
	public bool m_bAfterMax = false;

	public TweenScale m_cTweenScale_Equipment;

	public TweenScale m_cTweenScale_Epic;

	public GameObject m_gObjResultInfo_Epic;

	public UIEnchant_ExpInfo m_cEnchantEpic_ExpInfo;

	private void Awake()
	{
		// Slots are built once per instance; the tweens stay disabled until ItemSlotEvent resets
		// and plays one.
		AttachItemSlot();
		m_cTweenScale_Equipment.enabled = false;
		m_cTweenScale_Epic.enabled = false;
	}

	public override void AttachItemSlot()
	{
		base.AttachItemSlot();
		// The template cell stays as the first material cell; its label gets this text, while the
		// clones get the numbers 2 to 15.
		m_cMaterialList[0].m_lblMatNum.text = "ENCHANT_TARGET_MATERIAL";
		GameObject gameObject = null;
		UIEnchant_Material uIEnchant_Material = null;
		// Runs for i = 1 to 14, adding fourteen clones for fifteen cells in all, which matches the
		// "/15" shown in the count label. For example, i = 1 gives an object named "Material1"
		// labelled "2".
		for (int i = 1; i < 15; i++)
		{
			gameObject = Object.Instantiate(m_cMaterialList[0].gameObject) as GameObject;
			gameObject.name = string.Format("Material{0}", i);
			gameObject.transform.parent = m_cGrid_MaterialList.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			uIEnchant_Material = gameObject.GetComponent<UIEnchant_Material>();
			uIEnchant_Material.m_lblMatNum.text = (i + 1).ToString();
			m_cMaterialList.Add(uIEnchant_Material);
		}
		// Covers all fifteen cells, the template included, giving each one its own copy of the
		// target item slot at unit scale and the local origin.
		for (int j = 0; j < m_cMaterialList.Count; j++)
		{
			gameObject = Object.Instantiate(m_cTargetItemSlot.gameObject) as GameObject;
			// Unity appends "(Clone)" to instantiated names; it is stripped so each copy keeps the
			// source name.
			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
			gameObject.transform.parent = m_cMaterialList[j].transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			m_cMaterialList[j].m_cItemSlot = gameObject.GetComponent<UIItemSlot>();
		}
		// The grid is laid out only after every cell exists, and the scroll view is then reset to
		// its start.
		m_cGrid_MaterialList.Reposition();
		m_cSC_MaterialList.ResetPosition();
	}

	public override void Init()
	{
		base.Init();
		// Shows zero of fifteen until SetTotalEnchantCost rewrites the label with the real count.
		m_lblMaterialItem.text = string.Format("{0} 0/15", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ENCHANT_MATERIAL_COUNT"));
		for (int i = 0; i < m_cMaterialList.Count; i++)
		{
			m_cMaterialList[i].Init();
		}
		m_cSC_MaterialList.ResetPosition();
		m_cEnchant_ExpInfo_Before.Init();
		m_cEnchant_ExpInfo_After.Init();
		m_nOneCost = 0;
		m_lblEnchantCostValue.color = Color.white;
		m_lblEnchantCostValue.text = "0";
		m_bEpicSuccess = false;
		m_bAfterMax = false;
		m_cEnchant_ExpInfo_After.transform.localScale = Vector3.one;
		// The hero manage UI may not be open, so the bag's selection marks are reset only when it
		// is found.
		UIHeroManage uI_Script = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
		if (uI_Script != null)
		{
			uI_Script.m_cInventoryBag.m_cItemList.SetSelectMaterialStateInit();
		}
		// The enchant button stays disabled until SetTotalEnchantCost finds at least one material
		// and enough gold.
		m_cOneBtnInstEnchant.EventActive = false;
	}

	public override void SetTargetItem()
	{
		// Clears the previous materials and flags before the base class loads the new target.
		Init();
		base.SetTargetItem();
		// EQUIPMENT and AVATAR targets use the equipment panel and EPIC_SWORD uses the epic panel;
		// any other type shows neither.
		m_gObjResultInfo_Equipment.SetActive(m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT || m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR);
		m_gObjResultInfo_Epic.SetActive(m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD);
		m_lblTargetBattlePoint.text = string.Format("{0}", m_cEnchantMgr.m_cTargetItemBase.m_nItemScore);
		if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT || m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		{
			// At grade 5 or above, or LEGEND, both panels show a full 1/1 bar at grade 5;
			// otherwise they show stored exp against the need at the current grade.
			if (m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade >= 5 || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
			{
				m_cEnchant_ExpInfo_Before.SetExp("EnchantMax", 1, 1, 5);
				m_cEnchant_ExpInfo_After.SetExp("EnchantMax", 1, 1, 5);
			}
			else
			{
				m_cEnchant_ExpInfo_Before.SetExp("EnchantMax", m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp, m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade);
				m_cEnchant_ExpInfo_After.SetExp("EnchantMax", m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp, m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade);
			}
			// Only an AVATAR target sets the cap flag here; an EQUIPMENT target keeps the false
			// set by Init.
			if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
			{
				m_bAfterMax = ((m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade >= 5 || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND) ? true : false);
			}
		}
		else
		{
			// For every other type the cap is reached once stored exp meets the need or the grade
			// is LEGEND, and the epic panel then shows a full 1/1 with no delta.
			m_bAfterMax = ((m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp >= m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND) ? true : false);
			if (m_bAfterMax || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
			{
				m_cEnchantEpic_ExpInfo.SetExpDelta("EnchantMax", 1, 0, 1);
			}
			else
			{
				m_cEnchantEpic_ExpInfo.SetExpDelta("EnchantMax", m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, 0, m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp);
			}
		}
		if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		{
			// An AVATAR at exactly grade 5 or at LEGEND costs nothing per material; all other
			// targets use the table's m_nEnchantCost.
			if (m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade == 5 || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
			{
				m_nOneCost = 0;
			}
			else
			{
				m_nOneCost = m_cEnchantMgr.m_cTargetItemBase.m_nEnchantCost;
			}
		}
		else
		{
			m_nOneCost = m_cEnchantMgr.m_cTargetItemBase.m_nEnchantCost;
		}
		SetTotalEnchantCost();
	}

	public void SetMaterial(long _lMaterialSeq)
	{
		// Places the item in the first empty cell, where ItemSeq is 0, then scrolls so that cell
		// is visible; with no empty cell nothing is placed or scrolled.
		for (int i = 0; i < m_cMaterialList.Count; i++)
		{
			if (m_cMaterialList[i].m_cItemSlot.ItemSeq != 0L)
			{
				continue;
			}
			m_cMaterialList[i].SetMaterialSlot(_lMaterialSeq);
			// Cells 0 to 4 fit at the base offset of -563.
			if (i <= 4)
			{
				m_cSC_MaterialList.transform.localPosition = new Vector3(-563f, 0f, 0f);
				m_cSC_MaterialList.panel.clipOffset = new Vector2(563f, 0f);
				break;
			}
			// Each later cell shifts the view by 2.4 cell widths. With a cellWidth of 100 and i =
			// 6, the position is -563 - 100 * 2.4 * 2 = -1043 and the clip offset is +1043.
			float num = -563f - m_cGrid_MaterialList.cellWidth * 2.4f * (float)(i - 4);
			m_cSC_MaterialList.transform.localPosition = new Vector3(num, 0f, 0f);
			m_cSC_MaterialList.panel.clipOffset = new Vector2(0f - num, 0f);
			break;
		}
		if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		{
			SetAfterExp_Equipment();
			SetResult_SoulArmor();
		}
		else if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
		{
			SetResult_EpicSword();
		}
		else
		{
			SetAfterExp_Equipment();
		}
	}

	private void SetAfterExp_Equipment()
	{
		// Without a target there is nothing to predict. At LEGEND the after panel keeps what
		// SetTargetItem set, and at grade 5 or above it shows a full bar.
		if (m_cEnchantMgr.m_cTargetInvenItemInfo == null)
		{
			return;
		}
		if (m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
		{
			return;
		}
		if (m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade >= 5)
		{
			m_cEnchant_ExpInfo_After.SetExp("EnchantMax", 1, 1, m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade);
			return;
		}
		int num = 0;
		bool flag = false;
		// Totals the stored exp plus each filled material's gain. An AVATAR material whose class
		// is not limited against the target class counts 1.5 times, truncated, so a gain of 30
		// adds 45.
		int num2 = m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp;
		for (num = 0; num < m_cMaterialList.Count; num++)
		{
			if (m_cMaterialList[num].m_cItemSlot.ItemSeq == 0L)
			{
				continue;
			}
			flag = false;
			if (m_cMaterialList[num].m_cItemSlot.m_eItemType == ITEMTYPE.eBASE.AVATAR)
			{
				flag = !m_cMaterialList[num].m_cItemSlot.m_cItemBase.isLimitClass(m_cEnchantMgr.m_cTargetItemBase.m_eLimitClass);
			}
			if (flag)
			{
				num2 += (int)((float)m_cMaterialList[num].m_nEnchantGainExp * 1.5f);
			}
			else
			{
				num2 += m_cMaterialList[num].m_nEnchantGainExp;
			}
		}
		m_bAfterMax = false;
		// When the total reaches the need, the leftover carries along the m_nGainItemUID chain.
		// For example, with a need of 100, a total of 250 and a next item needing 120, the
		// leftover of 150 becomes 30 toward the item after that.
		if (m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp <= num2)
		{
			ItemBase itemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(m_cEnchantMgr.m_cTargetItemBase.m_nGainItemUID);
			if (itemBase == null)
			{
				// If the next item cannot be found, the after panel is left as it was and the cap
				// flag stays false.
				return;
			}
			int num3 = num2 - m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp;
			if (itemBase.m_nEnchantGrade >= 5 || itemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
			{
				m_bAfterMax = true;
			}
			else
			{
				// Stops when the leftover falls short of the next need, a lookup fails, or grade 5
				// is reached; a failed lookup leaves itemBase null, so the panel below is not
				// updated.
				while (num3 >= itemBase.m_nNeedExp)
				{
					num3 -= itemBase.m_nNeedExp;
					itemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(itemBase.m_nGainItemUID);
					if (itemBase == null)
					{
						break;
					}
					if (itemBase.m_nEnchantGrade >= 5)
					{
						m_bAfterMax = true;
						break;
					}
				}
			}
			if (itemBase != null)
			{
				if (m_bAfterMax)
				{
					m_cEnchant_ExpInfo_After.SetExp("EnchantMax", 1, 1, itemBase.m_nEnchantGrade);
				}
				else
				{
					m_cEnchant_ExpInfo_After.SetExp("EnchantMax", num3, itemBase.m_nNeedExp, itemBase.m_nEnchantGrade);
				}
			}
		}
		else
		{
			// Below the need, the panel shows the summed exp against the current grade's need.
			m_cEnchant_ExpInfo_After.SetExp("EnchantMax", num2, m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp, m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade);
		}
	}

	private void SetResult_SoulArmor()
	{
		int num = 0;
		InvenItemManager instance = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
		InvenItemInfo invenItemInfo = null;
		List<SkillInfo> list = null;
		num = 0;
		// Looks up each material with a positive sequence in the inventory and reads its soul
		// skill list when it carries attributes.
		while (num < m_cMaterialList.Count)
		{
			if (m_cMaterialList[num].m_cItemSlot.ItemSeq <= 0)
			{
				num++;
				continue;
			}
			invenItemInfo = instance.getValueWithKey(m_cMaterialList[num].m_cItemSlot.ItemSeq);
			if (invenItemInfo != null && invenItemInfo.cItem.attribute != null && invenItemInfo.cItem.attribute.Length > 0)
			{
				list = invenItemInfo.getSoulSkillList();
			}
			num++;
		}
	}

	private void SetResult_EpicSword()
	{
		if (m_cEnchantMgr.m_cTargetInvenItemInfo == null)
		{
			return;
		}
		// A LEGEND epic target always shows a full bar.
		if (m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
		{
			m_cEnchantEpic_ExpInfo.SetExpDelta("EnchantMax", 1, 0, 1);
			return;
		}
		int num = 0;
		// Epic materials add their raw gain with no class bonus. For example, stored 40 plus
		// materials of 30 and 50 against a need of 100 gives a delta of 80, and 120 >= 100 sets
		// the cap flag.
		foreach (UIEnchant_Material item in m_cMaterialList)
		{
			if (item.m_cItemSlot.ItemSeq != 0L)
			{
				num += item.m_nEnchantGainExp;
			}
		}
		m_bAfterMax = (m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp <= m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp + num);
		m_cEnchantEpic_ExpInfo.SetExpDelta("EnchantMax", m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, num, m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp);
	}

	private int GetSkillEnchantCost()
	{
		// Returns zero, so the AVATAR cost below is the per-material part alone.
		int result = 0;
		return result;
	}

	private int GetSkillGradeCost(int _nGradeIdx)
	{
		// Reads the cost entry at the CostManager index for that grade and gives 0 when the entry
		// is absent.
		CostInfo item = ManagerBase<CostManager>.getInstance().getItem<CostInfo>(0, CostManager.ARR_IDX_ETC_COST_SKILL_COMPOSE[_nGradeIdx]);
		if (item != null)
		{
			return item.m_nCost;
		}
		return 0;
	}

	public void ActiveSlotEffect(bool _bActive)
	{
		// Toggles the effect on the target slot and on all fifteen material slots.
		m_cTargetItemSlot.ShowSlotEffect(_bActive);
		foreach (UIEnchant_Material item in m_cMaterialList)
		{
			item.m_cItemSlot.ShowSlotEffect(_bActive);
		}
	}

	public void ItemSlotEvent(long _lSeqID)
	{
		// A non-AVATAR target at LEGEND or at exactly grade 5 cannot take materials, so an alert
		// pops up instead.
		if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType != ITEMTYPE.eBASE.AVATAR)
		{
			if (m_cTargetItemSlot.m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND || m_cTargetItemSlot.m_cItemBase.m_nEnchantGrade == 5)
			{
				UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "ALERT_ENCHANT_MAX", true);
				return;
			}
		}
		// The clicked item must exist, resolve to item info and be an equipment type; medals pair
		// only with a medal target, other items only with a non-medal target, and the target
		// itself is rejected.
		InvenItemInfo valueWithKey = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_lSeqID);
		if (valueWithKey == null)
		{
			return;
		}
		ItemBase itemInfo = valueWithKey.getItemInfo((ITEMTYPE.eBASE)valueWithKey.cItem.type);
		if (itemInfo == null)
		{
			return;
		}
		if (!itemInfo.IsEquipmentType())
		{
			return;
		}
		if (m_cTargetItemSlot.m_eItemType == ITEMTYPE.eBASE.MEDAL)
		{
			if (itemInfo.m_eBaseType != ITEMTYPE.eBASE.MEDAL)
			{
				return;
			}
		}
		else if (itemInfo.m_eBaseType == ITEMTYPE.eBASE.MEDAL)
		{
			return;
		}
		if (m_cTargetItemSlot.ItemSeq == _lSeqID)
		{
			return;
		}
		// Picking an item clears its new and identified markers even when it is rejected below.
		if (UserInfo.getInstance().m_Identified_Inven_List.Contains(_lSeqID))
		{
			UserInfo.getInstance().m_Identified_Inven_List.Remove(_lSeqID);
		}
		valueWithKey.m_bNew = false;
		bool flag2 = false;
		bool flag3 = true;
		// A click on an item already in a cell clears that cell and recomputes the prediction. The
		// clear happens before the empty check in the same pass, so removing from a full list
		// still counts as leaving a free cell.
		foreach (UIEnchant_Material item in m_cMaterialList)
		{
			if (item.m_cItemSlot.ItemSeq == _lSeqID)
			{
				item.Init();
				flag2 = true;
				if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
				{
					SetAfterExp_Equipment();
					SetResult_SoulArmor();
				}
				else if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
				{
					SetResult_EpicSword();
				}
				else
				{
					SetAfterExp_Equipment();
				}
			}
			if (item.m_cItemSlot.ItemSeq == 0L)
			{
				flag3 = false;
			}
		}
		// flag3 stays true only when all fifteen cells are filled, in which case only the cost is
		// refreshed.
		if (!flag3)
		{
			if (!flag2)
			{
				// When the prediction is already capped, a new material is refused and the
				// matching result panel pulses; the method returns before the cost refresh.
				if (m_bAfterMax)
				{
					if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
					{
						m_cTweenScale_Epic.ResetToBeginning();
						m_cTweenScale_Epic.Play(true);
					}
					else
					{
						m_cTweenScale_Equipment.ResetToBeginning();
						m_cTweenScale_Equipment.Play(true);
					}
					return;
				}
				SetMaterial(_lSeqID);
			}
			UIHeroManage uI_Script = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
			if (uI_Script == null)
			{
				return;
			}
			// Flips the bag slot's selection. For an AVATAR target, the class bonus icon shows
			// while the slot is selected and its class is not limited against the target.
			UIItemSlot itemSlot = uI_Script.m_cInventoryBag.m_cItemList.GetItemSlot(_lSeqID);
			if (itemSlot != null)
			{
				itemSlot.IsSelected = !itemSlot.IsSelected;
				if (m_cTargetItemSlot.m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
				{
					itemSlot.m_cEquipmentType.ShowClassBonusImg(itemSlot.IsSelected && !m_cTargetItemSlot.m_cItemBase.isLimitClass(itemSlot.m_cItemBase.m_eLimitClass));
				}
				else
				{
					itemSlot.m_cEquipmentType.ShowClassBonusImg(false);
				}
			}
			// Once capped, the bag list is refreshed through EquipmentMaterialList; otherwise its
			// selection state is reset.
			if (m_bAfterMax)
			{
				uI_Script.m_cInventoryBag.m_cItemList.EquipmentMaterialList();
			}
			else
			{
				uI_Script.m_cInventoryBag.m_cItemList.SetSelectMaterialStateInit();
			}
		}
		SetTotalEnchantCost();
	}

	private void SetTotalEnchantCost()
	{
		// Counts the filled cells, which both the label and the non-AVATAR cost use.
		int num = 0;
		using (List<UIEnchant_Material>.Enumerator enumerator = m_cMaterialList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.m_cItemSlot.ItemSeq == 0L)
				{
					continue;
				}
				num++;
			}
		}
		// Joins two string-table entries into one format, whose placeholders receive the count and
		// 15.
		string text = string.Format("{0} {1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ENCHANT_MATERIAL_COUNT"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ENCHANT_MATERIAL_RATIO"));
		m_lblMaterialItem.text = string.Format(text, num, 15);
		int num2 = 0;
		// Sums the m_nBuffCost of every DEC_COST enchant event buff into a percentage adjustment
		// applied further down.
		BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().RefreshBuffValues(eEVENT_PACKETTYPE.EVENT_GAME);
		List<BuffEffectValue> inGameBuffValue = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.ENCHANT);
		if (inGameBuffValue != null)
		{
			for (int num3 = 0; num3 < inGameBuffValue.Count; num3++)
			{
				if (inGameBuffValue[num3].m_eCategory != eEventBuffCategory.DEC_COST)
				{
					continue;
				}
				num2 += inGameBuffValue[num3].m_nBuffCost;
			}
		}
		// Reuses the buff marker on the cost label, adding one the first time.
		UIAddedBuff uIAddedBuff = m_lblEnchantCostValue.gameObject.GetComponent<UIAddedBuff>();
		if (uIAddedBuff == null)
		{
			uIAddedBuff = m_lblEnchantCostValue.gameObject.AddComponent<UIAddedBuff>();
		}
		if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		{
			if (m_nOneCost == 0)
			{
				m_nEnchantCostValue = GetSkillEnchantCost();
			}
			else
			{
				// AVATAR targets charge only for the materials needed to reach the cap. The
				// remaining exp starts at the next item's need minus stored exp and adds each
				// further non-LEGEND need along the chain until grade 5 or LEGEND.
				int num4 = 0;
				int num5 = 0;
				ItemBase itemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(m_cEnchantMgr.m_cTargetItemBase.m_nGainItemUID);
				if (itemBase != null)
				{
					int num6 = itemBase.m_nNeedExp - m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp;
					while (itemBase != null)
					{
						if (itemBase.m_nEnchantGrade == 5 || itemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
						{
							break;
						}
						itemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(itemBase.m_nGainItemUID);
						if (itemBase == null)
						{
							break;
						}
						if (itemBase.m_eGrade != COMMONTYPE.eGRADE.LEGEND)
						{
							num6 += itemBase.m_nNeedExp;
						}
					}
					if (num6 > 0)
					{
						bool flag = false;
						// Materials are consumed in cell order, with the 1.5 class bonus, until
						// nothing remains. For example, with 100 remaining and two materials of
						// 60, the second one brings it to -20, so only two are charged and any
						// third is free. If nothing remains or the next item is missing, none are
						// charged.
						for (int num7 = 0; num7 < m_cMaterialList.Count; num7++)
						{
							if (m_cMaterialList[num7].m_cItemSlot.ItemSeq != 0L)
							{
								flag = false;
								flag = !m_cMaterialList[num7].m_cItemSlot.m_cItemBase.isLimitClass(m_cEnchantMgr.m_cTargetItemBase.m_eLimitClass);
								if (flag)
								{
									num6 -= (int)((float)m_cMaterialList[num7].m_cItemSlot.m_cItemBase.m_nGainExp * 1.5f);
								}
								else
								{
									num6 -= m_cMaterialList[num7].m_cItemSlot.m_cItemBase.m_nGainExp;
								}
								num5++;
								if (flag)
								{
									num4 += (int)((float)m_cMaterialList[num7].m_cItemSlot.m_cItemBase.m_nGainExp * 1.5f);
								}
								else
								{
									num4 += m_cMaterialList[num7].m_cItemSlot.m_cItemBase.m_nGainExp;
								}
								if (num6 <= 0)
								{
									break;
								}
							}
						}
					}
				}
				m_nEnchantCostValue = m_nOneCost * num5 + GetSkillEnchantCost();
			}
		}
		else
		{
			m_nEnchantCostValue = m_nOneCost * num;
		}
		// Applies the buff percentage and truncates the result. A total of -20 turns 1000 into
		// 1000 * 0.80 = 800; a positive total raises the cost.
		float num8 = m_nEnchantCostValue * ((float)(100 + num2) * 0.01f);
		m_nEnchantCostValue = (int)num8;
		// The cost turns red when the player's gold cannot cover it.
		m_lblEnchantCostValue.color = ((!UserInfo.getInstance().IsEnoughCost(COMMONTYPE.eCOSTTYPE.GOLD, m_nEnchantCostValue)) ? Color.red : Color.white);
		m_lblEnchantCostValue.text = string.Format("{0}", m_nEnchantCostValue);
		GameObject gameObject = uIAddedBuff.Init(num2);
		if (gameObject != null)
		{
			// The buff marker is hidden at zero cost and otherwise placed at a fixed offset beside
			// the label.
			if (m_nEnchantCostValue <= 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.transform.localPosition = new Vector3(204f, 32f, gameObject.transform.localPosition.z);
			}
		}
		// Enabled only with at least one material and enough gold.
		m_cOneBtnInstEnchant.EventActive = (num > 0 && UserInfo.getInstance().IsEnoughCost(COMMONTYPE.eCOSTTYPE.GOLD, m_nEnchantCostValue)) ? true : false;
	}

	private bool IsCanEnchant()
	{
		bool flag = false;
		int num = 0;
		// Any cell with a positive sequence allows the enchant; otherwise a one-button popup shows
		// and false is returned.
		foreach (UIEnchant_Material item in m_cMaterialList)
		{
			if (item.m_cItemSlot.ItemSeq > 0L)
			{
				num++;
				flag = true;
			}
		}
		if (!flag)
		{
			UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "끝", true);
			return false;
		}
		return true;
	}

	private void OnEnchantEquipment(GameObject _gObjsender)
	{
		// Button handler: the enchant request goes to the manager only after the material check
		// passes.
		if (IsCanEnchant())
		{
			m_cEnchantMgr.EnchantProcess(true);
		}
	}

	private void EventEnchantEquipment(params object[] _arglist)
	{
		// Sends the same request as the button handler without the material check.
		m_cEnchantMgr.EnchantProcess(true);
	}

	public override void OnDestroy()
	{
		// Every inspector reference is handed to Common.Util.Del before the base class runs its
		// own teardown.
		Common.Util.Del(ref m_lblTargetBattlePoint);
		Common.Util.Del(ref m_lblMaterialItem);
		Common.Util.Del(ref m_cMaterialList);
		Common.Util.Del(ref m_cSC_MaterialList);
		Common.Util.Del(ref m_cGrid_MaterialList);
		Common.Util.Del(ref m_cOneBtnInstEnchant);
		Common.Util.Del(ref m_gObjResultInfo_Equipment);
		Common.Util.Del(ref m_cEnchant_ExpInfo_Before);
		Common.Util.Del(ref m_cEnchant_ExpInfo_After);
		Common.Util.Del(ref m_cTweenScale_Equipment);
		Common.Util.Del(ref m_cTweenScale_Epic);
		Common.Util.Del(ref m_gObjResultInfo_Epic);
		Common.Util.Del(ref m_cEnchantEpic_ExpInfo);
		base.OnDestroy();
	}
}
