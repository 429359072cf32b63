using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero panel of the hero screen: the hero's model, one item slot for each equipment part,
/// the battle power, and the active skill of the worn soul armor. A part may be previewed with
/// an item the hero does not wear; ResetCharacter shows the hero as it is again.
/// </summary>
public class UIPartsView : MonoBehaviour
{
	/// <summary>
	/// Indexed by equipment part minus one: RIGHT_HAND, LEFT_HAND, HEAD, CHEST, FOOT, ACCESSORY,
	/// AVATAR, EPIC_SWORD.
	/// </summary>
	public UIItemSlot[] m_cPartsSlot;

	public GameObject m_gObjCharRoot;
	public UILabel m_lblBattlePower;
	public GameObject m_gObjSoulArmorChangeEffect;

	public GameObject m_gObjActiveSkillInfo;
	public UISprite m_sprActiveSkillIcon;
	public UILabel m_lblActiveSkillName;

	[HideInInspector]
	public GameObject m_gObjCharacter = null;

	private int m_nCharUID = 0;
	private int m_nBattlePower = 0;

	private UIItemSlot GetPartsSlot(EQUIPMENTTYPE.eEQUIP _eEquipType)
	{
		int nIdx = (int)_eEquipType - 1;
		if (m_cPartsSlot == null || nIdx < 0 || nIdx >= m_cPartsSlot.Length)
			return null;
		return m_cPartsSlot[nIdx];
	}

	/// <summary>
	/// _bRefresh keeps the hero model and only redraws the parts; _bOnlyBattlePower redraws the
	/// battle power alone. An unknown hero leaves the panel unchanged.
	/// </summary>
	public void SetInfo(int _nCharUID, bool _bRefresh = false, bool _bOnlyBattlePower = false)
	{
		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)_nCharUID);
		if (cInvenHeroInfo == null)
			return;

		m_nCharUID = _nCharUID;
		if (_bOnlyBattlePower)
		{
			RefreshBattlePower();
			return;
		}

		for (int i = (int)EQUIPMENTTYPE.eEQUIP.RIGHT_HAND; i <= (int)EQUIPMENTTYPE.eEQUIP.EPIC_SWORD; ++i)
			InitPrevEquipItem(_nCharUID, (EQUIPMENTTYPE.eEQUIP)i);

		if (!_bRefresh || m_gObjCharacter == null)
			LoadCharacter(cInvenHeroInfo);

		RefreshBattlePower();
	}

	private void LoadCharacter(InvenHeroInfo _cInvenHeroInfo)
	{
		if (m_gObjCharacter != null)
			Object.Destroy(m_gObjCharacter);

		HeroInfo cHeroInfo = _cInvenHeroInfo.getHeroInfo();
		cHeroInfo.setResPathFromItem();
		m_gObjCharacter = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjCharRoot, cHeroInfo.getBasicResPath(0), "_BattleObject", true);
		if (m_gObjCharacter == null)
			return;

		ChangeItemLook.changeWeapon(ref m_gObjCharacter, cHeroInfo.m_eClassType, _cInvenHeroInfo);
		if (Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Idle_002) == false)
			Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Idle_001);
	}

	/// <summary>
	/// Puts the part's slot back to the item the hero wears there, or empties it.
	/// </summary>
	public void InitPrevEquipItem(int _nCharUID, EQUIPMENTTYPE.eEQUIP _eEquipType)
	{
		UIItemSlot cSlot = GetPartsSlot(_eEquipType);
		if (cSlot == null)
			return;

		cSlot.Init();
		cSlot.IsEquipParts = true;

		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)_nCharUID);
		if (cInvenHeroInfo == null)
			return;

		InvenItemInfo cInvenItemInfo = cInvenHeroInfo.getEquipItemInfo(_eEquipType);
		if (cInvenItemInfo != null)
			cSlot.SetItemSlot(ref cInvenItemInfo, false);
	}

	/// <summary>
	/// Previews an item the hero may get (an epic sword of the relic list) in its part.
	/// </summary>
	public void SetPreEpicChar(int _nItemUID, EQUIPMENTTYPE.eEQUIP _eEquipType)
	{
		UIItemSlot cSlot = GetPartsSlot(_eEquipType);
		if (cSlot == null)
			return;

		cSlot.Init();
		cSlot.SetItemSlot_byUID(_nItemUID);
	}

	/// <summary>
	/// Shows the hero as it is again: the model and every part.
	/// </summary>
	public void ResetCharacter()
	{
		if (m_nCharUID > 0)
			SetInfo(m_nCharUID);
	}

	/// <summary>
	/// Redraws one part after its item changed: a worn item is shown, an item taken off empties
	/// the part. A two-handed weapon's left hand follows its right hand.
	/// </summary>
	public void SetPartItemInfo(EQUIPMENTTYPE.eEQUIP _eEquipType, InvenItemInfo _cInvenItemInfo, bool _bTwoHand)
	{
		UIItemSlot cSlot = GetPartsSlot(_eEquipType);
		if (cSlot == null)
			return;

		cSlot.Init();
		cSlot.IsEquipParts = true;
		if (_cInvenItemInfo != null && _cInvenItemInfo.m_bIsEquip)
		{
			cSlot.SetItemSlot(ref _cInvenItemInfo, false);
			if (_bTwoHand && _eEquipType == EQUIPMENTTYPE.eEQUIP.LEFT_HAND)
				cSlot.SetDisableSlotState(true);
		}
	}

	/// <summary>
	/// Shows the power and returns how much it changed from the power shown before.
	/// </summary>
	public int SetBattlePower(int _nBattlePower, bool _bShowChange)
	{
		int nDelta = _nBattlePower - m_nBattlePower;
		m_nBattlePower = _nBattlePower;
		m_lblBattlePower.text = Common.Util.GetCommaString(_nBattlePower);

		if (_bShowChange && nDelta != 0)
		{
			UIAddedBuff cAdded = m_lblBattlePower.gameObject.GetComponent<UIAddedBuff>();
			if (cAdded == null)
				cAdded = m_lblBattlePower.gameObject.AddComponent<UIAddedBuff>();
			cAdded.Init(nDelta);
		}
		return nDelta;
	}

	public void RefreshBattlePower()
	{
		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)m_nCharUID);
		if (cInvenHeroInfo == null)
			return;

		SetBattlePower(cInvenHeroInfo.GetBattlePower(true), false);
	}

	/// <summary>
	/// Shows the first active (not passive) skill of a soul armor, or hides the skill panel when
	/// the item has none.
	/// </summary>
	public void SetActiveSkillInfo(InvenItemInfo _cInvenItemInfo)
	{
		SkillInfo cActive = null;
		if (_cInvenItemInfo != null)
		{
			List<SkillInfo> listSkill = _cInvenItemInfo.getSoulSkillList();
			if (listSkill != null)
			{
				for (int i = 0; i < listSkill.Count; ++i)
				{
					if (listSkill[i] != null && !listSkill[i].isPassiveSkill())
					{
						cActive = listSkill[i];
						break;
					}
				}
			}
		}

		m_gObjActiveSkillInfo.SetActive(cActive != null);
		if (cActive == null)
			return;

		Common.Util.SetAtlasImg(ref m_sprActiveSkillIcon, cActive.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), cActive.getResPath(SkillInfo.IDX_RES_ICON_NAME), false);
		m_lblActiveSkillName.text = cActive.m_strName;
	}

	/// <summary>
	/// The skill panel belongs to the soul armor tab: it shows the worn soul armor's active skill
	/// there, and is hidden on the other tabs or when _bShow is false.
	/// </summary>
	public void ShowActiveSkillInfo(UIHeroManage.eHeroManageTabState _eTabState, bool _bShow = true)
	{
		if (!_bShow || _eTabState != UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR)
		{
			m_gObjActiveSkillInfo.SetActive(false);
			return;
		}

		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)m_nCharUID);
		SetActiveSkillInfo(cInvenHeroInfo != null ? cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR) : null);
	}

	/// <summary>
	/// The sequence of the item shown in a part, 0 or less when empty.
	/// </summary>
	public long GetPartsSeqID(EQUIPMENTTYPE.eEQUIP _eEquipType)
	{
		UIItemSlot cSlot = GetPartsSlot(_eEquipType);
		return (cSlot == null) ? 0 : cSlot.ItemSeq;
	}

	public bool IsEmptyPartsSlot(EQUIPMENTTYPE.eEQUIP _eEquipType)
	{
		return GetPartsSeqID(_eEquipType) <= 0;
	}

	public void ActiveCharacter(bool _bActive)
	{
		m_gObjCharRoot.SetActive(_bActive);
	}

	public void ActivePartsSlotEffect(bool _bActive)
	{
		for (int i = 0; i < m_cPartsSlot.Length; ++i)
			m_cPartsSlot[i].ShowSlotEffect(_bActive);
	}

	/// <summary>
	/// Replays the soul armor change effect from its start.
	/// </summary>
	public void ShowSoulArmorChangeEffect()
	{
		m_gObjSoulArmorChangeEffect.SetActive(false);
		m_gObjSoulArmorChangeEffect.SetActive(true);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cPartsSlot);
		Common.Util.Del(ref m_gObjCharRoot);
		Common.Util.Del(ref m_lblBattlePower);
		Common.Util.Del(ref m_gObjSoulArmorChangeEffect);
		Common.Util.Del(ref m_gObjActiveSkillInfo);
		Common.Util.Del(ref m_sprActiveSkillIcon);
		Common.Util.Del(ref m_lblActiveSkillName);
		Common.Util.Del(ref m_gObjCharacter);
	}
}
