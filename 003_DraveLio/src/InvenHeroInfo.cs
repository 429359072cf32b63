using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero the player owns (or another player's hero): its code, level and experience from the
/// server, the items it wears by slot, its jewels, and the ability computed from the hero's base
/// stats and the worn items' options.
/// </summary>
public class InvenHeroInfo
{
	public long userSeq = 0;
	public int code = 0;
	public int level = 1;
	public int exp = 0;
	public string cn = string.Empty;
	public int costumeCode = 0;
	public string attribute = string.Empty;

	public bool m_bIsEmployed = false;
	public int m_nFormation = 0;
	public string m_strUserNickName = string.Empty;

	/// <summary>
	/// The hero table row of this hero (a clone, so per-hero changes stay here).
	/// </summary>
	public HeroInfo m_cHeroInfo = null;

	/// <summary>
	/// The items worn, in slot order (empty slots are left out).
	/// </summary>
	public List<InvenItemInfo> m_cEquipItem = new List<InvenItemInfo>();

	private InvenItemInfo[] m_arrEquipSlot = new InvenItemInfo[(int)EQUIPMENTTYPE.eEQUIP.MAX];
	private readonly Dictionary<int, JewelInfo> m_dicJewel = new Dictionary<int, JewelInfo>();
	private AbillityInfo m_cAbillity = null;

	/// <summary>
	/// Takes the server's values for the hero and its table row.
	/// </summary>
	public void SetCharacter(Character _cCharacter)
	{
		if (_cCharacter == null)
			return;

		userSeq = _cCharacter.userSeq;
		code = _cCharacter.code;
		level = _cCharacter.level;
		exp = _cCharacter.exp;
		cn = _cCharacter.cn ?? string.Empty;
		costumeCode = _cCharacter.costumeCode;
		attribute = _cCharacter.attribute ?? string.Empty;

		HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(code);
		m_cHeroInfo = (cHeroInfo != null) ? cHeroInfo.Clone() as HeroInfo : null;
	}

	/// <summary>
	/// The hero table row for the code (a copy kept on this hero). _bOther marks a hero of another
	/// account; both read the same table.
	/// </summary>
	public HeroInfo getHeroInfo(int _nCode, bool _bOther)
	{
		if (_nCode > 0 && _nCode != code)
			code = _nCode;
		if (m_cHeroInfo == null || m_cHeroInfo.m_nUID != _nCode)
			m_cHeroInfo = null;
		return getHeroInfo();
	}

	public HeroInfo getHeroInfo()
	{
		if (m_cHeroInfo == null && code > 0)
		{
			HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(code);
			m_cHeroInfo = (cHeroInfo != null) ? cHeroInfo.Clone() as HeroInfo : null;
		}
		return m_cHeroInfo;
	}

	/// <summary>
	/// Jewels as "slot:uid" pairs separated by commas.
	/// </summary>
	public void SetJewelInfo(string _strJewel)
	{
		m_dicJewel.Clear();
		if (string.IsNullOrEmpty(_strJewel))
			return;

		foreach (string strPair in _strJewel.Split(','))
		{
			string[] arrValue = strPair.Split(':');
			int nIndex, nUID;
			if (arrValue.Length == 2 && int.TryParse(arrValue[0].Trim(), out nIndex) && int.TryParse(arrValue[1].Trim(), out nUID))
				m_dicJewel[nIndex] = new JewelInfo(nIndex, nUID);
		}
	}

	public Dictionary<int, JewelInfo> GetJewelList()
	{
		return m_dicJewel;
	}

	// Equipment --------------------------------------------------------------------------

	public void clearEquipItemSequence()
	{
		for (int i = 0; i < m_arrEquipSlot.Length; ++i)
		{
			if (m_arrEquipSlot[i] != null)
				m_arrEquipSlot[i].m_bIsEquip = false;
			m_arrEquipSlot[i] = null;
		}
		m_cEquipItem.Clear();
	}

	private void SetSlot(EQUIPMENTTYPE.eEQUIP _eSlot, InvenItemInfo _cItem, bool _bApplyAbillity)
	{
		int nSlot = (int)_eSlot;
		if (nSlot < 0 || nSlot >= m_arrEquipSlot.Length)
			return;

		if (m_arrEquipSlot[nSlot] != null)
			m_arrEquipSlot[nSlot].m_bIsEquip = false;

		m_arrEquipSlot[nSlot] = _cItem;
		if (_cItem != null)
			_cItem.m_bIsEquip = true;

		m_cEquipItem.Clear();
		for (int i = 0; i < m_arrEquipSlot.Length; ++i)
		{
			if (m_arrEquipSlot[i] != null)
				m_cEquipItem.Add(m_arrEquipSlot[i]);
		}

		if (_bApplyAbillity)
			calcEquipItemAbillity();
	}

	/// <summary>
	/// Wears the inventory item with the sequence in the slot (0 takes the slot's item off).
	/// </summary>
	public void setEquipItem(EQUIPMENTTYPE.eEQUIP _eSlot, long _lSequence, bool _bApplyAbillity = true)
	{
		InvenItemInfo cItem = (_lSequence != 0) ? InvenItemManager.getInstance().getValueWithKey(_lSequence) : null;
		SetSlot(_eSlot, cItem, _bApplyAbillity);
	}

	/// <summary>
	/// Wears another player's item (not in the player's inventory).
	/// </summary>
	public void setAnotherHeroEquipItem(EQUIPMENTTYPE.eEQUIP _eSlot, ref InvenItemInfo _cItem, bool _bApplyAbillity)
	{
		SetSlot(_eSlot, _cItem, _bApplyAbillity);
	}

	/// <summary>
	/// Wears an item made from its table row alone (a preview or a helper's avatar).
	/// </summary>
	public void setEquipDummyItem(EQUIPMENTTYPE.eEQUIP _eSlot, int _nItemUID, bool _bApplyAbillity)
	{
		if (_nItemUID <= 0)
		{
			SetSlot(_eSlot, null, _bApplyAbillity);
			return;
		}

		Item cItem = new Item();
		cItem.code = _nItemUID;
		InvenItemInfo cInvenItem = new InvenItemInfo();
		cInvenItem.cItem = cItem;
		SetSlot(_eSlot, cInvenItem, _bApplyAbillity);
	}

	public InvenItemInfo getEquipItemInfo(EQUIPMENTTYPE.eEQUIP _eSlot)
	{
		int nSlot = (int)_eSlot;
		if (nSlot < 0 || nSlot >= m_arrEquipSlot.Length)
			return null;
		return m_arrEquipSlot[nSlot];
	}

	public bool isEquipItem(EQUIPMENTTYPE.eEQUIP _eSlot)
	{
		return getEquipItemInfo(_eSlot) != null;
	}

	/// <summary>
	/// The costume item (by its code), or null without one.
	/// </summary>
	public ItemBase GetCostumeItem()
	{
		if (costumeCode <= 0)
			return null;
		return ManagerBase<ItemManager>.getInstance().getEquipmentInfo(costumeCode);
	}

	public eELEMENTTYPE getEquipAvatarAttr()
	{
		InvenItemInfo cAvatar = getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		ItemBase cInfo = (cAvatar != null) ? cAvatar.m_cItemInfo : null;
		return (cInfo != null) ? cInfo.m_eAttr : eELEMENTTYPE.UNKNOWN;
	}

	public void getEquipAvatarGrade(out COMMONTYPE.eGRADE _eGrade, out int _nLevel)
	{
		_eGrade = COMMONTYPE.eGRADE.UNKNOWN;
		_nLevel = 0;
		InvenItemInfo cAvatar = getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		ItemBase cInfo = (cAvatar != null) ? cAvatar.m_cItemInfo : null;
		if (cInfo == null)
			return;
		_eGrade = cInfo.m_eGrade;
		_nLevel = cInfo.m_nEnchantGrade;
	}

	/// <summary>
	/// The active skill of the worn soul armor (avatar).
	/// </summary>
	public SkillInfo getEquipActiveSkill(bool _bIsInGameData)
	{
		InvenItemInfo cAvatar = getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		return (cAvatar != null) ? cAvatar.getEquipActiveSoulSkill(_bIsInGameData) : null;
	}

	/// <summary>
	/// The skills of every worn item.
	/// </summary>
	public List<SkillInfo> GetEquipSkillInfos()
	{
		List<SkillInfo> listSkill = new List<SkillInfo>();
		foreach (InvenItemInfo cItem in m_cEquipItem)
		{
			List<SkillInfo> listItemSkill = cItem.getSoulSkillList();
			if (listItemSkill != null)
				listSkill.AddRange(listItemSkill);
		}
		return listSkill;
	}

	// Ability and power ------------------------------------------------------------------

	/// <summary>
	/// Rebuilds the ability: the hero's base stats plus every worn item's options. False without
	/// the hero's table row.
	/// </summary>
	public bool calcEquipItemAbillity()
	{
		HeroInfo cHeroInfo = getHeroInfo();
		if (cHeroInfo == null)
			return false;

		if (m_cAbillity == null)
			m_cAbillity = new AbillityInfo();
		m_cAbillity.init();
		m_cAbillity.setBasicAbillity(cHeroInfo);
		foreach (InvenItemInfo cItem in m_cEquipItem)
		{
			if (cItem != null && cItem.m_cTotalOptionAbillity != null)
				m_cAbillity.addItemOptionAbillity(cItem);
		}
		return true;
	}

	public AbillityInfo getAbillity()
	{
		if (m_cAbillity == null)
			calcEquipItemAbillity();
		return m_cAbillity;
	}

	public float getFinalStat(ITEMTYPE.eOPTION _eOption)
	{
		AbillityInfo cAbillity = getAbillity();
		return (cAbillity != null) ? cAbillity.getStatValue(_eOption) : 0f;
	}

	/// <summary>
	/// The attack power: the middle of the higher of the physical and magic power ranges.
	/// </summary>
	public float getFinalPower()
	{
		float fPhysical = (getFinalStat(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN) + getFinalStat(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX)) * 0.5f;
		float fMagic = (getFinalStat(ITEMTYPE.eOPTION.MAGIC_POWER_MIN) + getFinalStat(ITEMTYPE.eOPTION.MAGIC_POWER_MAX)) * 0.5f;
		return Mathf.Max(fPhysical, fMagic);
	}

	/// <summary>
	/// The worn items' resistance to the attacker's element.
	/// </summary>
	public float getTotalEquipItemResistPower(eELEMENTTYPE _eAtkElementType)
	{
		ITEMTYPE.eOPTION eResist;
		switch (_eAtkElementType)
		{
			case eELEMENTTYPE.Wind:		eResist = ITEMTYPE.eOPTION.WIND_RESIST;		break;
			case eELEMENTTYPE.Water:	eResist = ITEMTYPE.eOPTION.WATER_RESIST;	break;
			case eELEMENTTYPE.Tree:		eResist = ITEMTYPE.eOPTION.EARTH_RESIST;	break;
			case eELEMENTTYPE.Fire:		eResist = ITEMTYPE.eOPTION.FIRE_RESIST;		break;
			case eELEMENTTYPE.Light:	eResist = ITEMTYPE.eOPTION.LIGHT_RESIST;	break;
			default:					return 0f;
		}

		float fSum = 0f;
		foreach (InvenItemInfo cItem in m_cEquipItem)
		{
			if (cItem != null && cItem.m_cTotalOptionAbillity != null)
				fSum += cItem.m_cTotalOptionAbillity.getStatValue(eResist);
		}
		return fSum;
	}

	/// <summary>
	/// Battle power: the hero's base power plus the worn items' scores (only the worn items when
	/// _bOnlyItem is set).
	/// </summary>
	public int GetBattlePower(bool _bOnlyItem)
	{
		int nPower = 0;
		HeroInfo cHeroInfo = getHeroInfo();
		if (_bOnlyItem == false && cHeroInfo != null)
			nPower += (int)cHeroInfo.getHeroBaseBattlePower();
		foreach (InvenItemInfo cItem in m_cEquipItem)
		{
			if (cItem != null)
				nPower += cItem.getTotalItemScore();
		}
		return nPower;
	}

	/// <summary>
	/// Battle power counting the worn items by their table rows alone.
	/// </summary>
	public int GetBattlePowerDummyItem()
	{
		int nPower = 0;
		HeroInfo cHeroInfo = getHeroInfo();
		if (cHeroInfo != null)
			nPower += (int)cHeroInfo.getHeroBaseBattlePower();
		foreach (InvenItemInfo cItem in m_cEquipItem)
		{
			ItemBase cInfo = (cItem != null) ? cItem.m_cItemInfo : null;
			if (cInfo != null)
				nPower += cInfo.m_nItemScore;
		}
		return nPower;
	}

	public InvenHeroInfo Clone()
	{
		InvenHeroInfo cClone = (InvenHeroInfo)MemberwiseClone();
		cClone.m_cEquipItem = new List<InvenItemInfo>(m_cEquipItem);
		cClone.m_arrEquipSlot = (InvenItemInfo[])m_arrEquipSlot.Clone();
		return cClone;
	}

	public void Clear()
	{
		clearEquipItemSequence();
		m_dicJewel.Clear();
		m_cAbillity = null;
		m_cHeroInfo = null;
	}
}
