using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Popup that shows one equipment item's slot, summary, option list and enchant or upgrade state.
/// Its buttons pass the item's inventory sequence to the hero management screen or to popups for
/// equip, unequip, enchant, sell and polishing.
/// </summary>
public class UIEquipmentInfoPop : MonoBehaviour
{
	/// <summary>
	/// The pop type picks the equip mark and background in the ePopType setter, and decides whether
	/// SetItemInfo touches the sell button.
	/// </summary>
	public enum eItemInfoPopType
	{
		IIPT_NONE = -1,
		IIPT_EQUIP_ITEM = 0,		// 장착 아이템 아이콘
		IIPT_INVEN_ITEM,			// 인벤 아이템 아이콘
	}

	public UISprite m_sprDefaultBG;
	public UIEquipmentSmall_Info m_cEquipmentSmall_Info;
	public PopupOptionListChunk m_cPopupOptionListChunk;
	public BoxCollider m_colDragOptionList;
	public UIEnchant_ExpInfo m_cEnchantExp_Info;
	public GameObject m_gObjMaxGradeDesc;
	public UIAvatarSkill_Info m_cAvatarSkill_Info;
	[HideInInspector]
	public UIItemSlot m_cItemSlot;

	public GameObject m_gObjBottomBtns;
	public UIOneButtonInstance m_cBtnSell;
	public UIOneButtonInstance m_cBtnEnchant;
	public UIOneButtonInstance m_cBtnItemUpgrade;
	public GameObject m_gObjBtnEquip;
	public GameObject m_gObjBtnUnEquip;

	public GameObject m_gObjBtnPolising;
	public GameObject m_gObjBtnPolisingRestore;

	/// <summary>
	/// Inventory sequence of the shown item, and zero after Init. Every button handler looks the
	/// item up again by this key, so SetItemInfo must run before any button is clicked.
	/// </summary>
	long m_lSeqID = 0;
	[HideInInspector]
	eItemInfoPopType m_ePopType = eItemInfoPopType.IIPT_NONE;

	public GameObject m_gObjItemSlotDM;

	public GameObject m_gObjEnableEquipButton;	// 장착 활성 모습
	public GameObject m_gObjDiableEquipButton;	// 장착 비활성 모습

	/// <summary>
	/// Set in OnPolisingRestore and read later by OnCheckUserCash and SuccessPolishingRestore, so
	/// those calls depend on this order.
	/// </summary>
	int m_nPolishingRestoreCost = 0;

	/// <summary>
	/// Soul armor items use the shorter option list height and every other type uses the default;
	/// SetOptionListScrollView applies the chosen height to both the drag collider and the clip
	/// region.
	/// </summary>
	float m_fOptionListHeight_SoulArmor = 146f;
	float m_fOptionListHeight_Default = 246f;

	/// <summary>
	/// OnCheckUserCash appends one text line per polishing option, and SuccessPolishingRestore
	/// sends the collected text as the previous-state part of the polishing log.
	/// </summary>
	StringBuilder log_sb = new StringBuilder();

	#region PROPERTY
	/// <summary>
	/// Write-only. Besides storing the type, it shows the equip mark and the first background only
	/// for equipped items; inventory items get the second background.
	/// </summary>
	public eItemInfoPopType ePopType
	{
		set
		{
			m_ePopType = value;

			m_cEquipmentSmall_Info.m_sprEquipMark.enabled = (m_ePopType == eItemInfoPopType.IIPT_EQUIP_ITEM) ? true : false;
			m_sprDefaultBG.spriteName = (m_ePopType == eItemInfoPopType.IIPT_EQUIP_ITEM) ? "new_popup_bg" : "new_popup_bg_2";
		}
	}

	public long SeqID
	{
		get { return m_lSeqID; }
	}
	#endregion PROPERTY

	/// <summary>
	/// Prepares the slot dummy and caches the item slot beneath it, then hides the popup so it
	/// starts inactive until a caller shows it.
	/// </summary>
	void Awake()
	{
		if (m_gObjItemSlotDM != null)
		{
			UIItemSlotAttachDummy script = m_gObjItemSlotDM.GetComponent<UIItemSlotAttachDummy>();
			if (script != null)
			{
				script.Init();
			}

			m_cItemSlot = m_gObjItemSlotDM.GetComponentInChildren<UIItemSlot>();
			if (m_cItemSlot != null)
			{
				m_cItemSlot.Init();
				m_cItemSlot.IsDefaultEventSlot = false;
				m_cItemSlot.gameObject.SetActive(true);

				// Puts the slot and its children on this popup's layer, since children on another
				// layer would be culled by cameras differently from the popup.
				Common.Util.setLayerRecursively(m_cItemSlot.gameObject, this.gameObject.layer);
			}
		}

		this.gameObject.SetActive(false);
	}

	#region SET_FUNC
	/// <summary>
	/// Clears the sequence so later lookups by m_lSeqID miss, shows the bottom buttons and hides
	/// both polishing buttons. Each setter then turns on only what applies to its item.
	/// </summary>
	public void Init()
	{
		m_lSeqID = 0;

		m_cItemSlot.Init();
		m_cPopupOptionListChunk.ResetInfo();

		m_gObjBottomBtns.SetActive(true);
		m_gObjBtnPolising.SetActive(false);
		m_gObjBtnPolisingRestore.SetActive(false);
	}

	/// <summary>
	/// Fills the popup from the static item table by UID rather than from the inventory. m_lSeqID
	/// therefore stays zero, and avatar items get no option list.
	/// </summary>
	public void SetItemInfoWithUID(int _nItemUID)
	{
		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nItemUID);

		if (cItemBase == null)
		{
			Debug.LogError("[No ItemBase] UID:" + _nItemUID + " is no exist item info");
			return;
		}

		// Init runs only after the null check, so an unknown UID leaves whatever the popup showed
		// before.
		Init();
		m_cItemSlot.SetItemSlot_byUID(cItemBase.m_nUID);
		m_cEquipmentSmall_Info.SetSmall_BasicInfo(cItemBase);

		if (cItemBase.m_eBaseType != ITEMTYPE.eBASE.AVATAR)
		{
			SetOptionListScrollView(cItemBase.m_eBaseType);
			m_cPopupOptionListChunk.SetFixedOptionInfo(cItemBase);
		}
	}

	public void SetItemInfo(long _lItemSeq, ITEMTYPE.eBASE _eItemType = ITEMTYPE.eBASE.UNKNOWN)
	{
		// Init runs before the lookup, so an unknown sequence leaves a cleared popup with m_lSeqID
		// at zero.
		Init();

		InvenItemInfo cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_lItemSeq);

		if (cInvenItem != null)
		{
			m_lSeqID = _lItemSeq;
			// The as-cast returns null for non-equipment info, and then nothing beyond the
			// sequence is filled.
			EquipmentInfo cInfo = cInvenItem.getItemInfo(_eItemType) as EquipmentInfo;

			if (cInfo != null)
			{
				m_cItemSlot.SetItemSlot(ref cInvenItem);
				Debug.Log("INVEN_SEQ  : " + _lItemSeq);

				m_cEquipmentSmall_Info.SetSmall_Info(cInvenItem);

				m_gObjBtnEquip.SetActive(!cInvenItem.m_bIsEquip);
				m_gObjBtnUnEquip.SetActive(cInvenItem.m_bIsEquip);

				bool bIsSoulArmor = (cInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR);
				bool bIsEpicSword = (cInfo.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD);

				if (!bIsSoulArmor)
				{
					// Legend items show the max grade description in place of the enchant exp bar.
					m_cEnchantExp_Info.gameObject.SetActive(cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND);
					m_gObjMaxGradeDesc.gameObject.SetActive(cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND);

					if (!bIsEpicSword)
					{
						// Polishing buttons only appear while the soul craft building is open, and
						// only for legend items. An unpolished legend item shows polish, a
						// polished one shows restore, and non-legend items keep both hidden from
						// Init.
						if (Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.SOUL_CRAFT) == COMMONTYPE.eBuildingState.OPEN)
						{
							m_gObjBtnPolising.SetActive(cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND && !cInvenItem.m_bIsPolished);
							m_gObjBtnPolisingRestore.SetActive(cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND && cInvenItem.m_bIsPolished);
						}
					}

					// The scroll view is sized from the inventory record's raw type, while the
					// soul armor check above uses the item info's base type.
					SetOptionListScrollView((ITEMTYPE.eBASE)cInvenItem.cItem.type);
					m_cPopupOptionListChunk.SetTotalOptionInfo(cInvenItem);
				}
				else
				{
					m_cEnchantExp_Info.gameObject.SetActive(false);
					m_gObjMaxGradeDesc.gameObject.SetActive(false);
				}

				m_cAvatarSkill_Info.gameObject.SetActive(bIsSoulArmor);

				// For equipped-item popups the sell button is left in whatever state it already
				// had.
				if (m_ePopType == eItemInfoPopType.IIPT_INVEN_ITEM)
				{
					m_cBtnSell.gameObject.SetActive(!bIsEpicSword);
				}

				bool isActivateBtn = false;

				if (cInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
				{
					bool bIsAllSkillOpen = true;

					List<SkillInfo> SkillList = cInvenItem.getSoulSkillList();

					for (int i = 0; i < SkillList.Count; ++i)
					{
						if (SkillList[i].m_shMaxLevel > SkillList[i].m_shLevel)
						{
							bIsAllSkillOpen = false;
							break;
						}
					}

					// Soul armor: the enchant button shows for non-legend grades and is clickable
					// only below enchant grade 5. For example, grade 4 is clickable, while grade 5
					// is shown but inert.
					isActivateBtn = cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND;

					if (isActivateBtn)
						m_cBtnEnchant.EventActive = cInfo.m_nEnchantGrade < 5;

					m_cBtnEnchant.gameObject.SetActive(isActivateBtn);
				}
				else if (cInfo.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
				{
					// Epic sword: the enchant button shows and works only while the stored
					// enchantExp is below m_nNeedExp and the grade is not legend.
					isActivateBtn = ((cInfo.m_nNeedExp > cInvenItem.cItem.enchantExp) && cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND);
					m_cBtnEnchant.gameObject.SetActive(isActivateBtn);
					m_cBtnEnchant.EventActive = isActivateBtn;
				}
				else
				{
					// Other types: shown for non-legend grades and clickable below enchant grade
					// 5.
					isActivateBtn = cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND;

					if (isActivateBtn)
						m_cBtnEnchant.EventActive = cInfo.m_nEnchantGrade < 5 && cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND;
				}
				// Final visibility for every branch comes from the isActivateBtn value computed
				// above.
				m_cBtnEnchant.gameObject.SetActive(isActivateBtn);

				// The upgrade button shows for every non-legend item. Its clickable state is the
				// opposite of the enchant rule: for epic swords it works once exp reaches the
				// need, and for others at enchant grade 5 or more. At grade 5, enchant is inert
				// and upgrade is active.
				isActivateBtn = cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND;
				m_cBtnItemUpgrade.gameObject.SetActive(isActivateBtn);

				if (isActivateBtn)
				{
					if (bIsEpicSword)
					{
						m_cBtnItemUpgrade.EventActive = !((cInfo.m_nNeedExp > cInvenItem.cItem.enchantExp) && cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND);
					}
					else
					{
						m_cBtnItemUpgrade.EventActive = cInfo.m_nEnchantGrade >= 5 && cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND;
					}
				}

				// Fills the exp bar or skill panel by base type. Equipment at grade 5 or more, or
				// at legend, shows a full bar by passing m_nNeedExp as both current and needed
				// values.
				switch (cInfo.m_eBaseType)
				{
					case ITEMTYPE.eBASE.EQUIPMENT:
						if (cInfo.m_nEnchantGrade >= 5 || cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
							m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202524), cInfo.m_nNeedExp, cInfo.m_nNeedExp, cInfo.m_nEnchantGrade);
						else
							m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202524) /* 강화 경험치 */, cInvenItem.cItem.enchantExp, cInfo.m_nNeedExp, cInfo.m_nEnchantGrade);
						break;
					case ITEMTYPE.eBASE.AVATAR:
						// Soul armor shows its skills for the character code stored on the
						// inventory record.
						m_cAvatarSkill_Info.SetSkill_Info(cInvenItem, cInvenItem.cItem.characterCode);
						break;
					case ITEMTYPE.eBASE.EPIC_SWORD:
						// Epic swords use the awakening string with their stored exp, and pass 0
						// as the grade.
						m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202600) /* 각성 경험치 */, cInvenItem.cItem.enchantExp, cInfo.m_nNeedExp, 0);
						break;
					default:
						break;
				}
			}
		}
	}

	// 타 유저 캐릭터 장비 정보 셋팅
	public void SetAnotherHeroItemInfo(long _lItemSeq)
	{
		// Shows another user's item read-only: the bottom buttons are hidden, so no action handler
		// can act on this sequence. The record comes from OtherHeroItemManager, and the item data
		// comes from its UID.
		Init();

		m_gObjBottomBtns.SetActive(false);

		InvenItemInfo cInvenItem = BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_lItemSeq);

		if (cInvenItem != null)
		{
			m_lSeqID = _lItemSeq;
			ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(cInvenItem.m_nUID);

			// The IsEquipmentType check guards the later cast to EquipmentInfo, whose fields are
			// read without a null check.
			if (cItemBase != null && cItemBase.IsEquipmentType())
			{
				EquipmentInfo cInfo = cItemBase as EquipmentInfo;

				m_cItemSlot.SetItemSlot(ref cInvenItem);
				Debug.Log("INVEN_SEQ  : " + _lItemSeq);

				m_cEquipmentSmall_Info.SetSmall_Info(cInvenItem);

				bool bIsSoulArmor = (cInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR);
				bool bIsEpicSword = (cInfo.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD);

				if (!bIsSoulArmor)
				{
					SetOptionListScrollView((ITEMTYPE.eBASE)cInvenItem.cItem.type);
					m_cPopupOptionListChunk.SetTotalOptionInfo(cInvenItem);

					if (bIsEpicSword)
					{
						m_cEnchantExp_Info.gameObject.SetActive(true);
						m_gObjMaxGradeDesc.gameObject.SetActive(false);

						// Epic swords here always show the exp bar with the enchant string, their
						// stored exp and their enchant grade.
						m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202524) /* 강화 경험치 */, cInvenItem.cItem.enchantExp, cInfo.m_nNeedExp, cInfo.m_nEnchantGrade);
					}
					else
					{
						m_cEnchantExp_Info.gameObject.SetActive(cInfo.m_eGrade != COMMONTYPE.eGRADE.LEGEND);
						m_gObjMaxGradeDesc.gameObject.SetActive(cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND);

						// Same full-bar rule as the own-item view: grade 5 or more, or legend,
						// shows m_nNeedExp over m_nNeedExp.
						if (cInfo.m_nEnchantGrade >= 5 || cInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
							m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202524)/* 강화 경험치 */, cInfo.m_nNeedExp, cInfo.m_nNeedExp, cInfo.m_nEnchantGrade);
						else
							m_cEnchantExp_Info.SetExp(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(202524) /* 강화 경험치 */, cInvenItem.cItem.enchantExp, cInfo.m_nNeedExp, cInfo.m_nEnchantGrade);
					}
				}
				else
				{
					m_cEnchantExp_Info.gameObject.SetActive(false);
					m_gObjMaxGradeDesc.gameObject.SetActive(false);
				}

				m_cAvatarSkill_Info.gameObject.SetActive(bIsSoulArmor);

				if (bIsSoulArmor)
				{
					// Soul armor skills are resolved against the character currently selected in
					// the other-hero screen's tab list.
					UIAnotherHeroInfo uiAnotherHeroInfo = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);

					if (uiAnotherHeroInfo != null)
					{
						m_cAvatarSkill_Info.SetSkill_Info(cInvenItem, uiAnotherHeroInfo.m_cCharTabList.GetSelectCharUID(), false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Re-reads the current sequence and redraws only the slot and the summary. The option list,
	/// exp bar and buttons keep their earlier state.
	/// </summary>
	public void Refresh()
	{
		InvenItemInfo cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);

		if (cInvenItem != null)
		{
			EquipmentInfo cInfo = cInvenItem.getItemInfo((ITEMTYPE.eBASE)cInvenItem.cItem.type) as EquipmentInfo;

			if (cInfo != null)
			{
				m_cItemSlot.SetItemSlot(ref cInvenItem);

				m_cEquipmentSmall_Info.SetSmall_Info(cInvenItem);
			}
		}
	}

	/// <summary>
	/// Blocks clicks by disabling the button script, when the enabled visual is assigned, and the
	/// box collider. It swaps the enabled and disabled visuals only when both are assigned.
	/// </summary>
	public void SetEquipBtn(bool _bIsPossibleEquip)
	{
		UIOneButtonInstance _cBtnInstance = m_gObjBtnEquip.GetComponent<UIOneButtonInstance>();

		if (_cBtnInstance != null)
		{
			if (m_gObjEnableEquipButton != null)
			{
				_cBtnInstance.enabled = _bIsPossibleEquip;
			}

			BoxCollider _cBtnCollider = m_gObjBtnEquip.collider as BoxCollider;
			if (_cBtnCollider != null)
			{
				_cBtnCollider.enabled = _bIsPossibleEquip;
			}
		}

		if (m_gObjEnableEquipButton != null && m_gObjDiableEquipButton != null)
		{
			m_gObjEnableEquipButton.SetActive(_bIsPossibleEquip);
			m_gObjDiableEquipButton.SetActive(!_bIsPossibleEquip);
		}
	}

	/// <summary>
	/// Sizes a top-anchored option list. The collider center and clip offset go to minus half the
	/// height, so the area spans from the origin down by the full height. For the default 246,
	/// center y is -123, size is 246 and clip height is 246.
	/// </summary>
	void SetOptionListScrollView(ITEMTYPE.eBASE _eType)
	{
		// 스크롤뷰 위치 초기화
		UIScrollView _cScrollView = m_cPopupOptionListChunk.m_ScrollView;
		_cScrollView.transform.localPosition = Vector3.zero;

		float _fOptionListHeight = (_eType == ITEMTYPE.eBASE.AVATAR) ? m_fOptionListHeight_SoulArmor : m_fOptionListHeight_Default;

		// 드래그 영역 영역 조정
		if (m_colDragOptionList != null)
		{
			m_colDragOptionList.center = new Vector3(
			m_colDragOptionList.center.x,
			-_fOptionListHeight * 0.5f,
			m_colDragOptionList.center.z);

			m_colDragOptionList.size = new Vector3(
				m_colDragOptionList.size.x,
				_fOptionListHeight,
				m_colDragOptionList.size.z);
		}

		// 스크롤 패널 영역 조정

		if (_cScrollView != null)
		{
			_cScrollView.panel.clipOffset = new Vector2(
				_cScrollView.panel.clipOffset.x,
				-_fOptionListHeight * 0.5f);

			_cScrollView.panel.baseClipRegion = new Vector4(
				_cScrollView.panel.baseClipRegion.x,
				_cScrollView.panel.baseClipRegion.y,
				_cScrollView.panel.baseClipRegion.z,
				_fOptionListHeight);
		}
	}
	#endregion SET_FUNC

	/// <summary>
	/// Clears this popup, then tells whichever screen is current to hide its item info with a zero
	/// sequence. Other screens get no call.
	/// </summary>
	void OnClose(GameObject _gObjsender)
	{
		Init();
		GameTooltip.Hide();

		switch (UI_Manager.Instance.UI_CurInstanceType)
		{
			case eUI_InstanceType.EUI_ANOTHER_HEROINFO:
				UIAnotherHeroInfo cUIAnotherHeroInfo = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);

				if (cUIAnotherHeroInfo != null)
				{
					cUIAnotherHeroInfo.ShowItemInfo(0, false);
				}
				break;
			case eUI_InstanceType.EUI_HERO_MANAGE:
				UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

				if (cUIHeroManage != null)
				{
					// The pop type is passed back so the hero screen knows which kind of popup
					// closed.
					cUIHeroManage.ShowItemInfo(0, m_ePopType);
				}
				break;
		}
	}

	void OnOpControl(GameObject _gObjsender)
	{
	}

	/// <summary>
	/// The process type comes from the sender button's m_nBtnIndex. Enchant opens for this sequence
	/// before the tab refresh.
	/// </summary>
	void OnEnchant(GameObject _gObjsender)
	{
		UIOneButtonInstance script = _gObjsender.GetComponent<UIOneButtonInstance>();

		if (script == null)
		{
			return;
		}

		UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

		if (cUIHeroManage == null)
		{
			return;
		}

		UIEnchantMgr.eEnchantProcessType eType = (UIEnchantMgr.eEnchantProcessType)script.m_nBtnIndex;

		cUIHeroManage.ShowEnchant(true, m_lSeqID, eType);

		switch (eType)
		{
			case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
				// Equipment enchanting refreshes the soul armor tab for avatar items and the
				// equipment tab otherwise; upgrades refresh nothing here.
				if (m_cItemSlot.m_eItemType == ITEMTYPE.eBASE.AVATAR)
				{
					cUIHeroManage.m_cInventoryBag.m_cItemList.TabSortRefresh(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR);
				}
				else
				{
					cUIHeroManage.m_cInventoryBag.m_cItemList.TabSortRefresh(UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
				}
				break;
			case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Equips the current sequence through the hero screen's equip manager; it does nothing if that
	/// screen is not found.
	/// </summary>
	void OnEquip(GameObject _gObjsender)
	{
		UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

		if (cUIHeroManage != null)
		{
			cUIHeroManage.m_cEquipMgr.EquipEquipment(m_lSeqID);
		}
	}

	void OnUnEquip(GameObject _gObjsender)
	{
		UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

		if (cUIHeroManage != null)
		{
			// The slot's item inventory tab index is cast to the list type that unequip should
			// return to.
			cUIHeroManage.m_cEquipMgr.UnEquipEquipment(m_lSeqID, (UIInventoryItemList.eItemListType)m_cItemSlot.m_cItemBase.m_nInvenTabIdx);
		}
	}

	/// <summary>
	/// Items flagged as not sellable get a one-button notice and stop. Otherwise, including when
	/// the lookup fails, the common popup opens with the sell popup for this sequence.
	/// </summary>
	void OnSell(GameObject _gObjsender)
	{
		InvenItemInfo cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);

		if (cInvenItem != null)
		{
			ItemBase _cItemBase = cInvenItem.getItemInfo((ITEMTYPE.eBASE)cInvenItem.cItem.type);

			if (_cItemBase.m_bEnableSell == false)
			{
				UIPopup_Default cUIPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Popup_Sales_Impossible_Item", true, string.Empty, true, true, false, string.Empty, true);			// 판매 불가능한 아이템입니다.
				return;
			}
		}

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);

		UIPopup_Common cUIPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if (cUIPopup_Common != null)
		{
			UIPopup_ItemSell cUIPopup_ItemSell = (UIPopup_ItemSell)cUIPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_SELL);
			if (cUIPopup_ItemSell != null)
			{
				cUIPopup_ItemSell.SetSellEnv(m_lSeqID, m_cItemSlot.m_eItemType);
			}
		}
	}

	/// <summary>
	/// Opens the produce view targeted at the craft recipe found by the item's code; it does
	/// nothing if no recipe matches.
	/// </summary>
	void OnPolising(GameObject _gObjSender)
	{
		InvenItemInfo _cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);

		if (_cInvenItem != null)
		{
			UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE);

			UIProduceRoot cUIProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);

			if (cUIProduceRoot != null)
			{
				CraftInfo cCraftInfo = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(_cInvenItem.cItem.code);

				if (cCraftInfo != null)
				{
					cUIProduceRoot.SetTargetCraftInfo(cCraftInfo.m_nUID);
				}
			}
		}
	}

	/// <summary>
	/// Asks for confirmation before resetting the polishing state, and stores the cash cost for the
	/// later steps.
	/// </summary>
	void OnPolisingRestore(GameObject _gObjSender)
	{
		InvenItemInfo _cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);

		if (_cInvenItem != null)
		{
			CraftInfo _cCraftInfo = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(_cInvenItem.m_nUID);

			if (_cCraftInfo != null)
			{
				// Integer math, since the result is stored in an int. COST 1700 gives (1 + 2) * 2
				// = 6, and COST 849 gives (1 + 0) * 2 = 2.
				m_nPolishingRestoreCost = (1 + _cCraftInfo.COST / 850) * 2;

				UIPopup_Searching cUIPopup_Searching = UI_Manager.Instance.OpenGoodsIconPopup(
					MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(61808) /* 알림 */,
					MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(205404) /* 연마 성향을 재설정하시겠습니까? */,
					MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(205473) /* 재설정된 성향은 원래 상태로 되돌릴 수 없습니다. */,
					m_nPolishingRestoreCost, COMMONTYPE.eCOSTTYPE.CASH, false, true);

				// Confirm routes to OnCheckUserCash; cancel has no handler.
				cUIPopup_Searching.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(61809) /* 확인 */, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(61810) /* 취소 */, null, OnCheckUserCash);
			}
		}
	}

	/// <summary>
	/// Compares account cash with the cost stored earlier. A shortfall opens a two-button popup
	/// that can move to the cash store; otherwise the restore request is sent.
	/// </summary>
	void OnCheckUserCash(params object[] _argList)
	{
		if (UserInfo.getInstance().m_cAccountInfo.cash < m_nPolishingRestoreCost)
		{
			UIPopup_Default cUIPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, string.Empty, true, string.Empty, false, false, false, string.Empty, true);

			if (cUIPopup_Default != null)
			{
				cUIPopup_Default.SetPopupInfos<IAskGoShop>(COMMONTYPE.eCOSTTYPE.CASH, 0, null);

				cUIPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, null, OnMoveToStore, null, null);
			}
		}
		else
		{
			// Records each current polishing option's category, type, set option UID and value as
			// one line before the request, so the log keeps the state from before the restore.
			InvenItemInfo _cInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lSeqID);
			List<ItemOptionInfo> _cOptionInfo = _cInvenItem.getPolishingOptionList();

			if (_cOptionInfo != null)
			{
				for (int i = 0; i < _cOptionInfo.Count; ++i)
				{
					log_sb.Append((int)_cOptionInfo[i].m_eOptionCategoryType).Append(" ");
					log_sb.Append((int)_cOptionInfo[i].m_eType).Append(" ");
					log_sb.Append(_cOptionInfo[i].m_nSetOptionUID).Append(" ");
					log_sb.Append(_cOptionInfo[i].m_fValue).Append("\n");
				}
			}

			if (_cInvenItem != null)
			{
				CraftInfo _cCraftInfo = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(_cInvenItem.cItem.code);

				if (_cCraftInfo != null)
				{
					// Both response handlers are registered before the packet is sent, so the
					// reply for this protocol finds them.
					SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(HTTP.ePROTOCOL.REQ_INVEN_ITEM_POLISHING, FailPolishingRestore);
					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(HTTP.ePROTOCOL.REQ_INVEN_ITEM_POLISHING, SuccessPolishingRestore);
					SingletonTemplate<NetworkInstance>.Instance.sendPacket(HTTP.ePROTOCOL.REQ_INVEN_ITEM_POLISHING, m_lSeqID, _cCraftInfo.m_nUID);
				}
			}
		}
	}

	/// <summary>
	/// Moves to the cash tab of the normal store and closes the common popup.
	/// </summary>
	void OnMoveToStore(params object[] _arglist)
	{
		UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_CASH);
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}

	/// <summary>
	/// Expects the updated inventory record as the first argument and returns early if it is null.
	/// It redraws this popup through SetItemInfo, then refreshes the parts view if the item is
	/// equipped or the equipment tab if not.
	/// </summary>
	void SuccessPolishingRestore(params object[] _arglist)
	{
		if (_arglist[0] == null)
			return;

		InvenItemInfo _cInvenItem = _arglist[0] as InvenItemInfo;

		if (_cInvenItem != null)
		{
			SetItemInfo(m_lSeqID, (ITEMTYPE.eBASE)_cInvenItem.cItem.type);
		}

		UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
		if (cUIHeroManage != null)
		{
			if (_cInvenItem.m_bIsEquip)
			{
				cUIHeroManage.m_cPartsView.SetInfo(cUIHeroManage.m_cCharTabList.GetSelectCharUID(), true, true);
			}
			else
			{
				cUIHeroManage.m_cInventoryBag.m_cItemList.TabSortRefresh(UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
			}
		}

		ItemBase _cItemBase = _cInvenItem.getItemInfo((ITEMTYPE.eBASE)_cInvenItem.cItem.type);

		if (_cItemBase != null)
		{
			EquipmentInfo _cEquipInfo = _cItemBase as EquipmentInfo;

			if (_cEquipInfo != null)
			{
				//로그: 연마 성향 샛팅 (타입(1:일반, 2:골드, 3:캐쉬,4: 초기화), 인벤 시퀀스, 무기, 방어구, 무기타입, 비용, 이전 변경 내용, 현재 변경 내용)
				SendLog.SL_ItemPolishing((int)STAT.eITEM_POLISHING_OP_TYPE.RESTORE, _cInvenItem.m_nUID, _cEquipInfo.m_eBaseType, _cEquipInfo.m_eEquipmentType, _cEquipInfo.m_eEquipType, COMMONTYPE.eCOSTTYPE.CASH, m_nPolishingRestoreCost, log_sb.ToString(), string.Empty);
				// Also reports an analytics event with the equipment type and the item's gain
				// area.
				SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent(205466/* 아이템 */, _cEquipInfo.m_eEquipmentType.ToString(), _cItemBase.m_nGainArea.ToString(), 1);
			}
		}
	}

	void FailPolishingRestore(params object[] _arglist)
	{

	}
}
