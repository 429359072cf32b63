/*
 * Computes elemental damage multipliers from DamageAttributeInfo rows keyed by the defending
 * element. Each row holds per-mille values per attacking element. GetAttDamage picks one and
 * divides it by 1000, and callers scale it up by the value from GetElementAddedDamage.
 * GetAttributeValue also subtracts an enchant difference looked up in ElementValueTableManager by
 * each actor's avatar grade. GetLastAttributeNormalDamage decides which element an actor counts
 * as. GetAttrDamagePer turns an avatar item's grade and enchant into a whole-number percentage.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One table row for a single defending element. Each field is a per-mille multiplier for one
/// attacking element, so 1000 means ×1.0.
/// </summary>
public class DamageAttributeInfo
{
    public DamageAttributeInfo(int _nBasic, int _nWind, int _nWater, int _nEarth, int _nFire, int _nLight, int _nDark)
    {
        basic = _nBasic;
        wind = _nWind;
        water = _nWater;
        earth = _nEarth;
        fire = _nFire;
        light = _nLight;
        dark = _nDark;
    }

    public int basic;
    public int wind;
    public int water;
    /// <summary>
    /// earth is the value used when the attacking element is Tree.
    /// </summary>
    public int earth;
    public int fire;
    public int light;
    public int dark;
}

public class DamageAttributeManager : BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>
{
    public DamageAttributeManager()
    {

    }

    // 공격 능력의 속성 값 구하기, 방어 쪽 적용
    public eELEMENTTYPE GetLastAttributeNormalDamage(ObjectActor _cActor)
    {
        // A ChangeAttr other than UNKNOWN takes priority. Otherwise the inventory hero's equipped
        // avatar element is used, then the character info's element; if neither info is set, the
        // actor counts as Normal.
        int nChangeAtt = _cActor.ChangeAttr;

        if (nChangeAtt != (int)eELEMENTTYPE.UNKNOWN)
            return (eELEMENTTYPE)nChangeAtt;

        if (_cActor.m_cInvenHeroInfo != null)
            return _cActor.m_cInvenHeroInfo.getEquipAvatarAttr();
        else
        {
            if(_cActor.m_cCharInfo == null)
                return eELEMENTTYPE.Normal;

            return _cActor.m_cCharInfo.m_eAttr;
        }        
    }

    // 공격시 노말타입에 해당하는 속성 참조값을 얻는다.
    private float GetAttDamage(eELEMENTTYPE _eAtkElementType, ref DamageAttributeInfo _dai)
    {
        float retResult = 1f;

        // For example, a row with fire = 1500 gives 1.5 for a Fire attacker. Elements outside
        // these seven cases give 1.
        switch (_eAtkElementType)
        {
            case eELEMENTTYPE.Normal:
                retResult = (float)_dai.basic / 1000;
                break;
            case eELEMENTTYPE.Wind:
                retResult = (float)_dai.wind / 1000;
                break;
            case eELEMENTTYPE.Water:
                retResult = (float)_dai.water / 1000;
                break;
            case eELEMENTTYPE.Tree:
                retResult = (float)_dai.earth / 1000;
                break;
            case eELEMENTTYPE.Fire:
                retResult = (float)_dai.fire / 1000;
                break;
            case eELEMENTTYPE.Light:
                retResult = (float)_dai.light / 1000;
                break;
            case eELEMENTTYPE.Dark:
                retResult = (float)_dai.dark / 1000;
                break;
            default:
                return 1f;
        }

        return retResult;
    }

    // 공격 능력의 속성치에 의해 노말타입에 해당하는 Damage값 계산
    public float GetAttributeValue(out eELEMENTTYPE _eAtkElementType, ObjectActor _cAtkActor, ObjectActor _cDmgActor)
    {
        // Set before any call so the out value is assigned on every return path.
        _eAtkElementType = eELEMENTTYPE.Normal;

        eELEMENTTYPE eDmgAtt = GetLastAttributeNormalDamage(_cDmgActor);
        _eAtkElementType = GetLastAttributeNormalDamage(_cAtkActor);

        // UNKNOWN is treated as Normal on both sides, so a table row can still be found.
        if (_eAtkElementType == eELEMENTTYPE.UNKNOWN)
            _eAtkElementType = eELEMENTTYPE.Normal;

        if (eDmgAtt == eELEMENTTYPE.UNKNOWN)
            eDmgAtt = eELEMENTTYPE.Normal;

        // The row comes from the defender's element; if that row is missing, the result is a
        // neutral 1.
        DamageAttributeInfo cInfo = getValueWithKey((int)eDmgAtt);

        if(cInfo == null)
            return 1f;

        float fDefaultDamage = GetAttDamage(_eAtkElementType, ref cInfo);
        // The bonus scales the base value: a base of 1.5 with a bonus of 0.2 gives 1.5 + 0.3 =
        // 1.8.
        float fAddedDamage = fDefaultDamage + (fDefaultDamage * GetElementAddedDamage(_eAtkElementType, _cAtkActor));

        //내성 강화단계 차이에 따른 보너스 적용 - 속성 공격 등급차이에 따른 피해 경감 
        _cDmgActor.m_eAvatarGrade = (COMMONTYPE.eGRADE)((int)_cDmgActor.m_eAvatarGrade <= 0 ? 1 : (int)_cDmgActor.m_eAvatarGrade);
        _cAtkActor.m_eAvatarGrade = (COMMONTYPE.eGRADE)((int)_cAtkActor.m_eAvatarGrade <= 0 ? 1 : (int)_cAtkActor.m_eAvatarGrade);

        ElementValueInfo attrInfo = ManagerBase<ElementValueTableManager>.getInstance().getItem<ElementValueInfo>(0, (int)_cDmgActor.m_eAvatarGrade);
        ElementValueInfo atkinfo = ManagerBase<ElementValueTableManager>.getInstance().getItem<ElementValueInfo>(0, (int)_cAtkActor.m_eAvatarGrade);

        if (attrInfo != null && atkinfo != null)
        {
            // Subtracts (defender enchant value − attacker enchant value) / 1000. For example, 300
            // − 100 turns 1.8 into 1.6. This is skipped if either grade has no table entry.
            fAddedDamage -= (attrInfo.GetEnchantGrade(_cDmgActor.m_nAvatarEnchant) - atkinfo.GetEnchantGrade(_cAtkActor.m_nAvatarEnchant)) / 1000f;
        }
        return fAddedDamage;
    }

    // 속성 테이블에 의한 Damage 증가치
    public float GetAttributeValueElement(eELEMENTTYPE _eAtkElementType, InvenHeroInfo _cInfo, eELEMENTTYPE _eElementType)
    {
        // The row comes from the element given, not from an actor. The bonus comes from the hero's
        // equipped items.
        eELEMENTTYPE eAttrType = _eElementType;

        DamageAttributeInfo cInfo = getValueWithKey((int)eAttrType);

        if (cInfo == null)
            return 1f;

        float fDefaultDamage    = GetAttDamage(_eAtkElementType, ref cInfo);
        float fAddedDamage      = fDefaultDamage + (fDefaultDamage * GetElementAddedDamage(_eAtkElementType, _cInfo));

        return fAddedDamage;
    }

    // 속성 테이블에 의한 Damage 증가치
    public float GetAttributeValueElement( eELEMENTTYPE _eAtkElementType, ObjectActor _cActor, eELEMENTTYPE _eElementType )
    {
        // Same calculation as the hero overload, but the bonus comes from the actor's
        // getAttResistPower.
        eELEMENTTYPE eAttrType = _eElementType;
        
        DamageAttributeInfo cInfo = getValueWithKey((int)eAttrType);
        
        if(cInfo == null)
            return 1f;
        
        float fDefaultDamage = GetAttDamage(_eAtkElementType, ref cInfo);
        float fAddedDamage = fDefaultDamage + (fDefaultDamage * GetElementAddedDamage(_eAtkElementType, _cActor));
        
        return fAddedDamage;
    }

    /// <summary>
    /// 영웅의 아이템에 의한 속성 공격 내성값 얻기
    /// </summary>
    /// <param name="_eAtkElementType">공격자의 속성</param>
    /// <param name="_cInfo">영웅의 정보</param>
    /// <returns></returns>
    private float GetElementAddedDamage(eELEMENTTYPE _eAtkElementType, InvenHeroInfo _cInfo)
    {
        // A missing hero or hero info adds no bonus.
        if (_cInfo == null)
            return 0.0f;

        if(_cInfo.getHeroInfo() == null)
			return 0.0f;

        return _cInfo.getTotalEquipItemResistPower( _eAtkElementType );
    }

    /// <summary>
    /// Actor 정보에 의한 속성 공격 내성값 얻기
    /// </summary>
    /// <param name="_eAtkElementType">공격자의 속성</param>
    /// <param name="_cActor">Actor 정보</param>
    /// <returns></returns>
    private float GetElementAddedDamage(eELEMENTTYPE _eAtkElementType, ObjectActor _cActor)
    {
        // _cActor must be non-null here; no check is made.
        return _cActor.getAttResistPower(_eAtkElementType);
    }

    /// <summary>
    /// Wind, Water, Tree and Fire map in a cycle, and Light and Dark map to each other. Normal and
    /// any other value give UNKNOWN.
    /// </summary>
    public eELEMENTTYPE GetSuperiorElement(eELEMENTTYPE _eDestElementType)
    {
        switch (_eDestElementType)
        {
            case eELEMENTTYPE.Wind:
                return eELEMENTTYPE.Tree;
            case eELEMENTTYPE.Water:
                return eELEMENTTYPE.Wind;
            case eELEMENTTYPE.Tree:
                return eELEMENTTYPE.Fire;
            case eELEMENTTYPE.Fire:
                return eELEMENTTYPE.Water;
            case eELEMENTTYPE.Light:
                return eELEMENTTYPE.Dark;
            case eELEMENTTYPE.Dark:
                return eELEMENTTYPE.Light;
            default: 
                return eELEMENTTYPE.UNKNOWN;
        }
    }

    /// <summary>
    /// Null items and non-avatar items give 0. The first table entry for the item's grade converts
    /// its enchant grade, and the result is multiplied by 0.1 and truncated, so 250 gives 25.
    /// </summary>
    public int GetAttrDamagePer(ItemBase _cItembase)
    {
        if (_cItembase == null)
            return 0;

        if(_cItembase.m_eBaseType != ITEMTYPE.eBASE.AVATAR)
            return 0;

        List<ElementValueInfo> listInfo = ManagerBase<ElementValueTableManager>.getInstance().getItem<List<ElementValueInfo>>(0, (int)_cItembase.m_eGrade);

        if (listInfo != null)
            return (int)(listInfo[0].GetEnchantGrade(_cItembase.m_nEnchantGrade) * 0.1f);

        return 0;
    }
}
