/*
 * Wraps one inventory item from the server and derives its state from it. Setting cItem copies the
 * sequence and code into the base fields, parses weapon polishing options and loads the item's
 * table info. Avatar items carry skills in their attribute string as comma-separated entries. The
 * colon-separated fields of each entry are skill id, level and, for the equip check, an active
 * flag. getSoulSkillList and getEquipActiveSoulSkill turn these entries into cloned SkillInfo
 * objects and take cooldown from the hero wearing the item, found through InvenHeroManager.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using packet;
[System.Serializable]
public class InvenItemInfo : InvenItemBase
{
	public readonly int IDX_WEAPON_ENCAHNT_RATE = 0;
	public readonly int IDX_ARMOR_ENCHANT_RATE = 1;
	public readonly int NUM_OF_ENCHANT_RATE = 2;

	private Item m_cItem;
	/// <summary>
	/// True when the item sits on a hero; SetItemState sets it from characterCode.
	/// </summary>
	public bool m_bIsEquip;
	public bool m_bNew;
	public int m_nDeckIdx;

	[UnityEngine.HideInInspector]
	public EquipmentInfo _equipmentInfo;

	public InvenItemInfo()
	{
		m_bIsEquip = false;
		m_bNew = false;
		m_nDeckIdx = 0;
		m_cTotalOptionAbillity = new AbillityInfo();
	}

	public Item cItem
	{
		get { return m_cItem; }
		set
		{
			m_cItem = value;
			m_lSequence = m_cItem.sequence;
			m_nUID = m_cItem.code;
			// Only weapons reparse polishing options here. Every other type keeps whatever option
			// list it had.
			if ((int)ITEMTYPE.eBASE.WEAPON == m_cItem.type)
			{
				setPolishingOptionInfo(m_cItem.attribute);
			}
			getItemInfo((ITEMTYPE.eBASE)m_cItem.type, true);
		}
	}

	public void SetItemState()
	{
		// Any non-zero characterCode counts as equipped.
		m_bIsEquip = (m_cItem.characterCode != 0);
	}

	public void Copy(ref InvenItemInfo _info)
	{
		// Goes through the cItem setter, so the derived fields are rebuilt from the item rather
		// than copied. m_bNew and m_nDeckIdx are not carried over.
		cItem = _info.cItem;
		m_bIsEquip = _info.m_bIsEquip;
	}

	/// <summary>
	/// The setter runs on a blank Item, so it runs again once the fields are filled (UID, weapon
	/// polishing options, item info), and the sequence is set after it.
	/// </summary>
	public void SetTCP_Info(ref ack_item userItem)
	{
		cItem = new Item();
		// The attribute arrives as bytes and is read as ASCII text.
		cItem.attribute = Encoding.ASCII.GetString(userItem.attribute);
		cItem.characterCode = userItem.characterCode;
		cItem.code = userItem.code;
		m_nUID = cItem.code;
		cItem.count = userItem.count;
		cItem.enchantExp = userItem.enchantExp;
		// Only the last two digits of the incoming type are kept: 203 becomes 3.
		cItem.type = userItem.type % 100;
		cItem = m_cItem;
		m_lSequence = userItem.sequence;
		getItemInfo(cItem.type, true);
		// Equip state is set last, once characterCode has been filled.
		SetItemState();
	}

	public bool IsEquipment()
	{
		return (int)ITEMTYPE.eBASE.WEAPON == cItem.type ||
				(int)ITEMTYPE.eBASE.AVATAR == cItem.type ||
				(int)ITEMTYPE.eBASE.ARMOR == cItem.type ||
				(int)ITEMTYPE.eBASE.NKM == cItem.type ||
				(int)ITEMTYPE.eBASE.COSTUME == cItem.type;
	}

	// 연마 옵션
	private List< ItemOptionInfo >  m_cPolishingOptionList;

	/// <summary>
	/// Reads a weapon's polishing options from its attribute: comma-separated "option:value"
	/// entries, e.g. "12:35.5,3:10" gives option 12 with 35.5 and option 3 with 10. Entries
	/// without both parts are skipped. The weapon counts as polished while it has any option.
	/// </summary>
	public void setPolishingOptionInfo(string _strAttribute)
	{
		// Each call creates a new list, so options from an earlier attribute are replaced.
		m_cPolishingOptionList = new List<ItemOptionInfo>();

		if (!string.IsNullOrEmpty(_strAttribute))
		{
			string[] strListAttr = _strAttribute.Split(',');
			for (int i = 0; i < strListAttr.Length; ++i)
			{
				string[] strAttr = strListAttr[i].Split(':');
				if (strAttr.Length < 2)
					continue;

				ItemOptionInfo cOptionInfo = new ItemOptionInfo();
				cOptionInfo.m_eType = (ITEMTYPE.eOPTION)int.Parse(strAttr[0]);
				// Invariant culture keeps "." as the decimal mark whatever the device locale.
				cOptionInfo.m_fValue = float.Parse(strAttr[1], System.Globalization.CultureInfo.InvariantCulture);
				m_cPolishingOptionList.Add(cOptionInfo);
			}
		}

		m_bIsPolished = (m_cPolishingOptionList.Count > 0);
	}

	public List< ItemOptionInfo >   getPolishingOptionList()
	{
		return m_cPolishingOptionList;
	}

	public bool HavePolishingOption(ITEMTYPE.eOPTION _eOptionType)
	{
		// UNKNOWN never matches. An item whose options were never parsed has no list, so both
		// cases give false.
		if (ITEMTYPE.eOPTION.UNKNOWN == _eOptionType)
			return false;

		if (null == m_cPolishingOptionList || m_cPolishingOptionList.Count <= 0)
			return false;

		for (int i = 0; i < m_cPolishingOptionList.Count; ++i)
			if (m_cPolishingOptionList[i].m_eType == _eOptionType)
				return true;

		return false;
	}

	public List<SkillInfo> getSoulSkillList(bool _bIsInGameData = false)
	{
		// Only avatars have soul skills; other types return null.
		if (null != cItem && (int)ITEMTYPE.eBASE.AVATAR != cItem.type)
			return null;

		ItemBase cItemInfo = getItemInfo(ITEMTYPE.eBASE.AVATAR, false);
		if (null == cItemInfo)
			return null;

		SkillInfo cSoulInfo = null;
		SkillManager cSkillMng = SkillManager.getInstance();

		List<SkillInfo> cSkillList = new List<SkillInfo>();
		if (!string.IsNullOrEmpty(cItem.attribute))
		{
			string[] strListAttr = cItem.attribute.Split(',');
			string[] strAttr = new string[] {};

			List<int> nList = new List<int>();
			for (int i = 0; i < strListAttr.Length; ++i)
			{
				strAttr = strListAttr[i].Split(':');
				if (null == strAttr)
					continue;
				
				// Only the skill id (first field) is collected, for one batched lookup.
				nList.Add(int.Parse(strAttr[0]));
			}

			Dictionary<int, SkillInfo> cDicSkillInfo = cSkillMng.getItems(nList);
			nList = null;

			if( null != cDicSkillInfo )
			{
				// If the lookup returns a different number of skills than there are entries, the
				// whole result is null. When the lookup itself returns null, the loop below is
				// skipped and only the special buff skill can be added.
				if( cDicSkillInfo.Count != strListAttr.Length )//테이블에 스킬이 누락안됐는지 체크
				{
					return null;
				}
			}

			InvenHeroInfo cHero = InvenHeroManager.getInstance().getValueWithKey(m_cItem.characterCode);
			// Cooldown percent comes from the wearing hero's abilities. It is 0 for an unworn item
			// or a hero not in the roster.
			float fCoolPer = 0;
			if (cHero != null)
				fCoolPer = SkillInfo.GetSkillCoolPer(cHero.getAbillity());

			for (int j = 0; null != cDicSkillInfo && j < strListAttr.Length; ++j)
			{
				strAttr = strListAttr[j].Split(':');
				if (null == strAttr)
					continue;

				cSoulInfo = cDicSkillInfo[int.Parse(strAttr[0])];

				if (null == cSoulInfo)
				{
					continue;
				}

				// Level, cooldown and description are set on the object Clone returns, not on the
				// one held by the skill manager.
				cSoulInfo = cSoulInfo.Clone();

				if (null == cSoulInfo)
					continue;

				cSoulInfo.m_shLevel = short.Parse(strAttr[1]);
				if (cSoulInfo.isActiveSkill())
				{
					// Active skills take their level cap from the item table's m_nSkillMaxLevel.
					cSoulInfo.m_shMaxLevel = (short)cItemInfo.m_nSkillMaxLevel;
				}
				cSoulInfo.m_fSkillCoolDown_Per = fCoolPer;
				cSoulInfo.m_strInGameSkillDesc = cSoulInfo.GetSkillDescription(cSoulInfo.m_shLevel);
				cSoulInfo.SetSkillLevel(cSoulInfo.m_shLevel);
				cSkillList.Add(cSoulInfo);
			}

			cDicSkillInfo = null;
		}

		// A positive special buff UID appends one more skill at level 1.
		int nBuffSkillUID = cItemInfo.getSpecialBuffSkillUID();
		if (nBuffSkillUID > 0)
		{
			cSoulInfo = cSkillMng.getItem<SkillInfo>(0, nBuffSkillUID);
			if (null != cSoulInfo)
			{
				cSoulInfo = cSoulInfo.Clone() as SkillInfo;
				cSoulInfo.m_shLevel = 1;
				InvenHeroInfo cHero = InvenHeroManager.getInstance().getValueWithKey(m_cItem.characterCode);
				if (null != cHero)
				{
					cSoulInfo.m_fSkillCoolDown_Per = SkillInfo.GetSkillCoolPer(cHero.getAbillity());
				}
				cSoulInfo.SetSkillLevel(cSoulInfo.m_shLevel);
				cSkillList.Add(cSoulInfo);
			}
		}

		return cSkillList;
	}

	//장착중인 액티브
	public SkillInfo getEquipActiveSoulSkill( bool _bIsInGameData = false )
	{
		// Returns the first entry whose third field is non-zero, so every entry reached needs at
		// least three fields. The level is applied through SetSkillLevel only for in-game data.
		if ((int)ITEMTYPE.eBASE.AVATAR != cItem.type)
			return null;

		ItemBase cItemInfo = getItemInfo(ITEMTYPE.eBASE.AVATAR, false);
		if( null == cItemInfo)
			return null;

		SkillInfo cSoulInfo = null;
		SkillManager cSkillMng = SkillManager.getInstance();

		if( !string.IsNullOrEmpty(cItem.attribute))
		{
			string[] strListAttr = cItem.attribute.Split(',');
			string[] strAttr = new string[]{};

			int i,j;
			j = strListAttr.Length;
			for( i = 0; i < j; ++i )
			{
				strAttr = strListAttr[i].Split(':');

				if (null == strAttr)
					continue;
				// 장착: 액티브-1, 패시브-0
				if (int.Parse(strAttr[2]) == 0)
					continue;

				// 스킬매니저에서 캐쉬된 스킬 정보를 가져와서 처리.
				cSoulInfo = cSkillMng.getItem<SkillInfo>(0, int.Parse(strAttr[0]) );
				if( null != cSoulInfo )
				{
					cSoulInfo = cSoulInfo.Clone();
				}

				if( null == cSoulInfo )
					continue;

				cSoulInfo.m_shLevel = short.Parse(strAttr[1]);

				InvenHeroInfo cHero = InvenHeroManager.getInstance().getValueWithKey(m_cItem.characterCode);
				if (cHero != null)
					cSoulInfo.m_fSkillCoolDown_Per = SkillInfo.GetSkillCoolPer(cHero.getAbillity());

				if (_bIsInGameData)
				{
					cSoulInfo.SetSkillLevel(cSoulInfo.m_shLevel);
				}

				return cSoulInfo;
			}
		}

		return null;
	}

	/// <summary>
	/// Compares entries by position and is true at the first index where both skill ids match.
	/// "5:1,7:2" against "9:1,7:3" matches at index 1. Against "7:3" it gives false, because index
	/// 1 runs past the key's entries.
	/// </summary>
	public bool IsContainSkill(string _strAttribute)
	{
		if (!string.IsNullOrEmpty(cItem.attribute))
		{
			if (!string.IsNullOrEmpty(_strAttribute))
			{
				string[] strListAttr = cItem.attribute.Split(',');
				string[] strAttr = new string[] { };

				string[] strAttrKey = _strAttribute.Split(',');
				string[] strAttrKey_Sub = new string[] { };

				for (int i = 0; i < strListAttr.Length; ++i)
				{
					if (i >= strAttrKey.Length)
						return false;


					strAttr = strListAttr[i].Split(':');
					if (null == strAttr)
						continue;

					strAttrKey_Sub = strAttrKey[i].Split(':');
					if (null == strAttrKey_Sub)
						continue;


					if (int.Parse(strAttr[0]) == int.Parse(strAttrKey_Sub[0]))
						return true;
				}
			}
		}

		return false;
	}
}
