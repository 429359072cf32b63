/*
 * Equipment data built on ItemBase: slot, detail and hand types, option info, socket count, and a
 * skill UID and level kept in TorraLorInt wrappers. The wrappers are reached only through the
 * m_nEquipSkill properties, which create a wrapper on first write and read 0 while it is absent.
 * Items are built empty or copied from an ItemBase by reflection. SetEquipmentBaseType must then
 * run once m_eEquipType and m_eDetail are set, to derive m_eEquipmentType. The skill pair feeds
 * getSkillInfo, which looks the skill up in SkillManager; the other methods turn grade, detail and
 * gain area into UI text and sprite names.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

using System;

/// <summary>
/// Equipment item on top of ItemBase. The skill UID and level live in TorraLorInt wrappers and are
/// read through the m_nEquipSkill properties.
/// </summary>
[System.Serializable]
public class EquipmentInfo : ItemBase
{
    /// <summary>
    /// Derived broad category; only SetEquipmentBaseType writes it, so it is stale until that runs
    /// after the slot and detail are set.
    /// </summary>
    public EQUIPMENTTYPE.eBASE m_eEquipmentType;
    public EQUIPMENTTYPE.eEQUIP m_eEquipType;
    public EQUIPMENTTYPE.eDETAIL m_eDetail;
    public EQUIPMENTTYPE.eWEAPONHAND m_eWeaponHand;

    public ItemOptionInfo m_cOptionInfo;
    public int m_nJewelrySocCnt;

    /// <summary>
    /// Read and written only through m_nEquipSkillUID; it may stay null, which the getter reports
    /// as 0.
    /// </summary>
    private TORRALOR.TorraLorInt m_svEquipSkillUID;
    public TORRALOR.TorraLorInt m_svEquipSkillLevel;

    #region CONSTRUCTOR
    /// <summary>
    /// constructor
    /// </summary>
    public EquipmentInfo() : base()
    {
        m_eEquipType = EQUIPMENTTYPE.eEQUIP.UNKNOWN;
        m_cOptionInfo = null;
        m_nJewelrySocCnt = 0;// 0으로 세팅 되어 있으면, 원석 없는 장비 입니다.

        m_nEquipSkillUID = 0;
        m_nEquipSkillLevel = 1;
    }

    // parent의 모든 변수를 복사한다.
    public EquipmentInfo(ItemBase _parent)
    {
        // Copies every public field and property of _parent's runtime type, by name, onto this
        // object. Each name must also exist on EquipmentInfo and each property must be writable,
        // because the lookup result is used without a null check. When _parent is a plain
        // ItemBase, the equipment-only fields keep their type defaults; for example
        // m_nEquipSkillUID reads 0 because its wrapper was never made.
        foreach (FieldInfo field in _parent.GetType().GetFields())
        {
            base.GetType().GetField(field.Name).SetValue(this, field.GetValue(_parent));
        }
        foreach (PropertyInfo property in _parent.GetType().GetProperties())
        {
            base.GetType().GetProperty(property.Name).SetValue(this, property.GetValue(_parent, null), null);
        }

        // 다 복사했지만 그 중 스트링키는 캐치된 게 아니기 때문에 여기서 강제로 넣어준다.
        setDescription(_parent.getDescriptKey());
        // These setters run after the reflection pass, so their values replace whatever it copied
        // for the same data.
        setResPath(_parent.getResPathClone());
        setFixedOptionInfoList(_parent.getFixedOptionInfoList());
    }

    /// <summary>
    /// destructor(.NET에서는 Finalizer 코드)
    /// </summary>
    ~EquipmentInfo()
    {
        m_svEquipSkillUID = null;
        m_svEquipSkillLevel = null;
        m_cOptionInfo = null;
    }
    #endregion

    // 스킬 정보 세팅
    public void setSkillInfo(int _nUID, int _nLv)
    {
        m_nEquipSkillUID = _nUID;
        m_nEquipSkillLevel = _nLv;
    }

    // 스킬 정보만 얻어옴.
    public SkillInfo getSkillInfo()
    {
        // A UID of zero or below means the item carries no skill.
        if (m_nEquipSkillUID <= 0)
            return null;

        // Returns the Clone() result rather than the instance SkillManager holds; the result is
        // null when the UID is unknown there.
        SkillInfo pInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, m_nEquipSkillUID);
        if (pInfo != null)
            pInfo = pInfo.Clone();

        return pInfo;
    }
    
	// 장비 등급
	public string GetGradeString()
	{
		return UI_Manager.Instance.GetGradeText( m_eGrade );
	}
	
	// 장비 등급 이미지
	public void SetGradeImg( ref UISprite _sprGrade )
	{
		// Five grades map to sprites; any other grade clears the sprite name.
		switch( m_eGrade )
		{
		case COMMONTYPE.eGRADE.NORMAL:
			_sprGrade.spriteName = "GetEquipment_Quality_GuideA_Normal";
			break;
		case COMMONTYPE.eGRADE.MAGIC:
			_sprGrade.spriteName = "GetEquipment_Quality_GuideA_Magic";
			break;
		case COMMONTYPE.eGRADE.RARE:
			_sprGrade.spriteName = "GetEquipment_Quality_GuideA_Rare";
			break;
		case COMMONTYPE.eGRADE.UNIQUE:
			_sprGrade.spriteName = "GetEquipment_Quality_GuideA_Unique";
			break;
		case COMMONTYPE.eGRADE.LEGEND:
			_sprGrade.spriteName = "GetEquipment_Quality_GuideA_Legend";
			break;
		default:
			_sprGrade.spriteName = string.Empty;
			break;
		}
	}

	// 장비 이름
	public string GetDetailName()
	{
		string strName = string.Empty;
		
		strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( m_eDetail.ToString() );
		
		return strName;
	}

	// 장비 UID순으로 정렬 ASD
	public static void DetailSortEquipmentList( ref List<EquipmentInfo> _list )
	{
		// Sorts ascending by m_nUID; List.Sort is not stable, so items sharing a UID may swap
		// order.
		_list.Sort( delegate (EquipmentInfo f, EquipmentInfo s)
		           {
			return f.m_nUID.CompareTo(s.m_nUID);
		});
	}
	
	// 출토 지역 스프라이트
	public string GetGainAreaSpriteName()
	{
		// For example, m_nGainArea 3 gives "SortStageNormal3".
		return string.Format( "SortStageNormal{0}" ,  m_nGainArea );
	}

    public void SetEquipmentBaseType()
    {
        // Special slots win over the detail: an AVATAR slot item becomes AVATAR whatever its
        // m_eDetail holds.
        if (m_eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR)
        {
            m_eEquipmentType = EQUIPMENTTYPE.eBASE.AVATAR;
            return;
        }
        else if (m_eEquipType == EQUIPMENTTYPE.eEQUIP.EPIC_SWORD)
        {
            m_eEquipmentType = EQUIPMENTTYPE.eBASE.EPIC_SWORD;
            return;
        }
        else if (m_eEquipType == EQUIPMENTTYPE.eEQUIP.ACCESSORY)
        {
            m_eEquipmentType = EQUIPMENTTYPE.eBASE.ACCESSORY;
            return;
        }
        else if (m_eEquipType == EQUIPMENTTYPE.eEQUIP.COSTUME)
        {
            m_eEquipmentType = EQUIPMENTTYPE.eBASE.COSTUME;
            return;
        }

        // Remaining slots are classed by detail. SHIELD counts as armour, and any detail not
        // listed gives UNKNOWN.
        switch (m_eDetail)
        {
            case EQUIPMENTTYPE.eDETAIL.SWORD:
            case EQUIPMENTTYPE.eDETAIL.AXE:
            case EQUIPMENTTYPE.eDETAIL.MACE:
            case EQUIPMENTTYPE.eDETAIL.DAGGER:
            case EQUIPMENTTYPE.eDETAIL.LANCE:
            case EQUIPMENTTYPE.eDETAIL.STAFF:
            case EQUIPMENTTYPE.eDETAIL.CROSSBOW:
            case EQUIPMENTTYPE.eDETAIL.BOW:
            case EQUIPMENTTYPE.eDETAIL.ORB:
                m_eEquipmentType = EQUIPMENTTYPE.eBASE.WEAPON;
                break;
            case EQUIPMENTTYPE.eDETAIL.HEAD:
            case EQUIPMENTTYPE.eDETAIL.CHEST:
            case EQUIPMENTTYPE.eDETAIL.FOOT:
            case EQUIPMENTTYPE.eDETAIL.SHIELD:
                m_eEquipmentType = EQUIPMENTTYPE.eBASE.ARMOR;
                break;
            default:
                m_eEquipmentType = EQUIPMENTTYPE.eBASE.UNKNOWN;
                break;
        }
    }

    #region getter /setter
    public int m_nEquipSkillUID
    {
        get
        {
            if (m_svEquipSkillUID == null)
                return 0;
            return m_svEquipSkillUID.get();
        }
        set
        {
            if (m_svEquipSkillUID == null)
                m_svEquipSkillUID = new TORRALOR.TorraLorInt();
            bool bRet = m_svEquipSkillUID.set(value);
        }
    }
    public int m_nEquipSkillLevel
    {
        get
        {
            // A missing wrapper reads 0 here, while the default constructor stores 1, so items
            // copied without the wrapper report level 0.
            if (m_svEquipSkillLevel == null)
                return 0;
            return m_svEquipSkillLevel.get();
        }
        set
        {
            if (m_svEquipSkillLevel == null)
                m_svEquipSkillLevel = new TORRALOR.TorraLorInt();
            bool bRet = m_svEquipSkillLevel.set(value);
        }
    }
    #endregion
}
