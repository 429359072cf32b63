/*
 * Fills an item popup from an item record, found by UID or passed in, and toggles which button
 * row, close button and skill area are visible. OpenPopup resets the popup to no buttons, a shown
 * close button and a hidden skill area, so callers set buttons and info after opening it.
 * SetAvatarInfoWithSkill uses SetInfo for the shared fields, then gathers skill UIDs from the
 * item's skill groups into the slot array. ClosePopup runs the close callback once and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Popup showing one item: icon, name, description and basic block. SetButtonType chooses the
/// button row and hands its buttons back so the caller can give them a title and a handler.
/// SetAvatarInfoWithSkill also fills the skill cells of an avatar.
/// </summary>
public class UIPopup_ItemInfo : UIPopupBase
{
	public enum ePopupItemInfoType
	{
		DEFAULT_TYPE,
		WITH_EPICSWORD_LEVEL,
	}

	public enum ePopupItemInfoButtonType
	{
		NONE,
		ONE_BUTTON,
		EPICSWORD_BUTTONS,
	}

	public UISprite					m_sprItemIcon			= null;
	public UILabel					m_lblItemName			= null;
	public UILabel					m_lblItemDesc			= null;
	public UILabel					m_lblLevel				= null;

	public PopupItemInfoBasic		m_cBasicInfo			= null;

	public GameObject				m_gObjSkillRoot			= null;
	public UICollection_SkillSlot[]	m_arrSkillSlot			= null;

	public GameObject				m_gObjCloseButton		= null;

	public GameObject				m_gObjOneButtonRoot		= null;
	public List<UIButtonModifier>	m_listOneButton			= new List<UIButtonModifier>();
	public GameObject				m_gObjEpicSwordRoot		= null;
	public List<UIButtonModifier>	m_listEpicSwordButton	= new List<UIButtonModifier>();

	public override void OpenPopup()
	{
		base.OpenPopup();

		// This reset hides any button row chosen before OpenPopup, so the row must be chosen
		// afterwards.
		SetButtonType(ePopupItemInfoButtonType.NONE);
		ShowCloseButton(true);

		if (m_gObjSkillRoot != null)
			m_gObjSkillRoot.SetActive(false);
	}

	/// <summary>
	/// NONE hides both roots, and each other type shows only its own root. For ONE_BUTTON and
	/// EPICSWORD_BUTTONS the field list itself is returned, so changes to its buttons act on the
	/// popup.
	/// </summary>
	public List<UIButtonModifier> SetButtonType(ePopupItemInfoButtonType _eType)
	{
		if (m_gObjOneButtonRoot != null)
			m_gObjOneButtonRoot.SetActive(_eType == ePopupItemInfoButtonType.ONE_BUTTON);
		if (m_gObjEpicSwordRoot != null)
			m_gObjEpicSwordRoot.SetActive(_eType == ePopupItemInfoButtonType.EPICSWORD_BUTTONS);

		switch (_eType)
		{
		case ePopupItemInfoButtonType.ONE_BUTTON:			return m_listOneButton;
		case ePopupItemInfoButtonType.EPICSWORD_BUTTONS:	return m_listEpicSwordButton;
		}

		// Any other type, NONE included, gets a new empty list, so callers can loop over the
		// result without a null check.
		return new List<UIButtonModifier>();
	}

	public void SetInfo(ePopupItemInfoType _eType, int _nItemUID)
	{
		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nItemUID);
		// An unknown UID returns before any label changes, so the popup keeps what it showed
		// before.
		if (cItemBase == null)
			return;

		SetInfo(_eType, cItemBase);
	}

	public void SetInfo(ePopupItemInfoType _eType, ItemBase _cItemBase)
	{
		Util.SetAtlasImg(ref m_sprItemIcon, _cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);

		m_lblItemName.text = _cItemBase.m_strName;
		m_lblItemDesc.text = _cItemBase.m_strDesc;

		// Only the epic sword view shows the item's level.
		if (m_lblLevel != null)
		{
			// The text is filled in either case; only its visibility depends on the type.
			m_lblLevel.gameObject.SetActive(_eType == ePopupItemInfoType.WITH_EPICSWORD_LEVEL);
			m_lblLevel.text = string.Format("Lv.{0}", _cItemBase.m_nLevel);
		}

		if (m_cBasicInfo != null)
			m_cBasicInfo.SetInfo(_cItemBase);
	}

	/// <summary>
	/// Shows the avatar of the inventory item and the skills of its skill groups, active skills
	/// first. Cells beyond the skills found are locked.
	/// </summary>
	public void SetAvatarInfoWithSkill(InvenItemInfo _cInvenItemInfo)
	{
		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cInvenItemInfo.cItem.code);
		if (cItemBase == null)
			return;

		SetInfo(ePopupItemInfoType.DEFAULT_TYPE, cItemBase);

		if (m_gObjSkillRoot != null)
			m_gObjSkillRoot.SetActive(true);

		if (m_arrSkillSlot == null)
			return;

		List<int> listGroupUIDs = null;
		cItemBase.getSkillGroupUIDs(out listGroupUIDs);

		List<int> listSkillUIDs = new List<int>();
		for (int i = 0; i < listGroupUIDs.Count; ++i)
		{
			SkillGroupInfo cGroupInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>(SkillManager.TYPE_SKILL_GROUP, listGroupUIDs[i]);
			if (cGroupInfo == null)
				continue;

			// Sub-groups 1 and 2 of each group are appended in that order, group after group, and
			// a null sub-group adds nothing.
			for (int nGroup = 1; nGroup <= 2; ++nGroup)
			{
				List<int> listIDs = cGroupInfo.getSkillGroup((byte)nGroup);
				if (listIDs != null)
					listSkillUIDs.AddRange(listIDs);
			}
		}

		List<SkillInfo> listSkills = new List<SkillInfo>(ManagerBase<SkillManager>.getInstance().getItems(listSkillUIDs).Values);

		// Each slot is either filled or locked. With 3 skills and 5 slots, slots 0 to 2 show
		// skills and slots 3 to 4 are locked; with 7 skills and 5 slots, the last two skills get
		// no slot.
		for (int i = 0; i < m_arrSkillSlot.Length; ++i)
		{
			if (i < listSkills.Count && listSkills[i] != null)
			{
				// The max level comes from the avatar item and is written onto each skill before
				// its slot reads it.
				listSkills[i].m_shMaxLevel = (short)cItemBase.m_nSkillMaxLevel;
				m_arrSkillSlot[i].SetSkillInfo(listSkills[i]);
			}
			else
			{
				m_arrSkillSlot[i].OnLock();
			}
		}
	}

	public void ShowCloseButton(bool _bShow)
	{
		if (m_gObjCloseButton != null)
			m_gObjCloseButton.SetActive(_bShow);
	}

	public override void ClosePopup()
	{
		base.ClosePopup();

		// The callback is cleared after it runs, so a second ClosePopup does not call it again.
		if (m_dgSetClose != null)
		{
			m_dgSetClose();
			m_dgSetClose = null;
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<UISprite>(ref m_sprItemIcon);
		Util.Del<UILabel>(ref m_lblItemName);
		Util.Del<UILabel>(ref m_lblItemDesc);
		Util.Del<UILabel>(ref m_lblLevel);
		Util.Del<PopupItemInfoBasic>(ref m_cBasicInfo);
		Util.Del<GameObject>(ref m_gObjSkillRoot);
		Util.Del<UICollection_SkillSlot>(ref m_arrSkillSlot);
		Util.Del<GameObject>(ref m_gObjCloseButton);
		Util.Del<GameObject>(ref m_gObjOneButtonRoot);
		Util.Del<UIButtonModifier>(ref m_listOneButton);
		Util.Del<GameObject>(ref m_gObjEpicSwordRoot);
		Util.Del<UIButtonModifier>(ref m_listEpicSwordButton);
	}
}
