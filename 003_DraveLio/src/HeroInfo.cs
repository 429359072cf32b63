/*
 * Hero data on top of CharacterBase that finds its inventory record and derives stats, battle
 * power and resource paths from it. getInvenHeroInfo finds the InvenHeroInfo by UID from in-game
 * actors, the other-hero table or the own inventory, depending on a global flag and
 * m_bIsAnotherHero. getBasicStat uses that record's level to scale the four main stats, and
 * getHeroBaseBattlePower sums the resulting stats. getResPath and setResPathFromItem walk
 * SEARCH_PRIORITY_LIST over the equipped slots, take paths from equipment that supplies them, and
 * fall back to the hero's own default lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using LitJson;

public class HeroInfo : CharacterBase
{
    public static string STR_DEFAULT_ATLAS_PATH;
    public static string STR_DEFAULT_SPRITE_NAME;
    /// <summary>
    /// Slot order for finding equipment that supplies art or sound: an equipped epic sword outranks
    /// an avatar, which outranks the hands, then armour, and finally the accessory.
    /// </summary>
    static EQUIPMENTTYPE.eEQUIP[] SEARCH_PRIORITY_LIST = new EQUIPMENTTYPE.eEQUIP[]{	EQUIPMENTTYPE.eEQUIP.EPIC_SWORD,	
        EQUIPMENTTYPE.eEQUIP.AVATAR,
        EQUIPMENTTYPE.eEQUIP.RIGHT_HAND,
        EQUIPMENTTYPE.eEQUIP.LEFT_HAND,
        EQUIPMENTTYPE.eEQUIP.CHEST,
        EQUIPMENTTYPE.eEQUIP.HEAD,
        EQUIPMENTTYPE.eEQUIP.FOOT,
        EQUIPMENTTYPE.eEQUIP.ACCESSORY};
    public int m_nMaxLevel;    // 영웅 최고 레벨
    public int m_nMasteriesPoint;
    public int m_nMasteriesUID;
    public int m_nGetStageUID;
    public int m_nFormationOrder;
    /// <summary>
    /// Chooses the lookup in getInvenHeroInfo: true sends it to the enemy actors and
    /// OtherHeroManager, false to the allies and InvenHeroManager.
    /// </summary>
    public bool m_bIsAnotherHero;

    public int m_nFormation;
    public HeroInfo()
    {
        m_nMaxLevel = 0;
        m_nMasteriesPoint = 0;
        m_nMasteriesUID = 0;
        m_nGetStageUID = 0;
        m_bIsAnotherHero = false;
        m_fLvDeviation = 0;
        m_fLerpLvDeviation = 0;
        m_bIsDodge = false;
        m_nFormation = -1;
    }
    /// <summary>
    /// Gets the class type image.
    /// </summary>
    /// <returns>The class type image.</returns>
    public string GetClassTypeImg()
    {
        return GetClassTypeImg(m_eClassType);
    }

    /// <summary>
    /// Several classes share an icon; for example, KNIGHT, HOLY_KNIGHT, DRUID and DEATH_KNIGHT all
    /// use the bird sprite. Classes not listed, such as ALL, return an empty string.
    /// </summary>
    static public string GetClassTypeImg(COMMONTYPE.eCLASS _eClass)
    {
        string sRet = string.Empty;

        switch (_eClass)
        {
            case COMMONTYPE.eCLASS.KNIGHT:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_bird";
                break;
            case COMMONTYPE.eCLASS.ROGUE:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_cat";
                break;
            case COMMONTYPE.eCLASS.ARCHER:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_fox";
                break;
            case COMMONTYPE.eCLASS.WIZARD:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_wolf";
                break;
            case COMMONTYPE.eCLASS.PRIEST:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_frog";
                break;
            case COMMONTYPE.eCLASS.HOLY_KNIGHT:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_bird";
                break;
            case COMMONTYPE.eCLASS.NECROMENCER:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_wolf";
                break;
            case COMMONTYPE.eCLASS.SHAMAN:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_wolf";
                break;
            case COMMONTYPE.eCLASS.DRUID:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_bird";
                break;
            case COMMONTYPE.eCLASS.DEATH_KNIGHT:
                sRet = "NewUI_Hero_TabCustomization_icon_SkillA_bird";
                break;
        }

        return sRet;
    }

    /// <summary>
    /// Gets the name of the class.
    /// </summary>
    /// <returns>The class name.</returns>
    public string getClassName()
    {
        return getClassName(m_eClassType);
    }

    /// <summary>
    /// Gets the name of the c class.
    /// </summary>
    /// <returns>The c class name.</returns>
    /// <param name="_eClass">E class.</param>
    static public string getClassName(COMMONTYPE.eCLASS _eClass)
    {
        string strRet = string.Empty;

        // Maps the class to a string key that StringsManager then resolves to display text; unlike
        // GetClassTypeImg, this also covers ALL.
        switch (_eClass)
        {
            case COMMONTYPE.eCLASS.KNIGHT:
                strRet = "DFH_KNIGHT";
                break;
            case COMMONTYPE.eCLASS.ROGUE:
                strRet = "DFH_ROGUE";
                break;
            case COMMONTYPE.eCLASS.ARCHER:
                strRet = "DFH_ARCHER";
                break;
            case COMMONTYPE.eCLASS.WIZARD:
                strRet = "DFH_WIZARD";
                break;
            case COMMONTYPE.eCLASS.PRIEST:
                strRet = "DFH_PRIEST";
                break;
            case COMMONTYPE.eCLASS.HOLY_KNIGHT:
                strRet = "DFH_HOLY_KNIGHT";
                break;
            case COMMONTYPE.eCLASS.NECROMENCER:
                strRet = "DFH_NECROMENCER";
                break;
			case COMMONTYPE.eCLASS.SHAMAN:
				strRet = "DFH_SHAMAN";
				break;
            case COMMONTYPE.eCLASS.DRUID:
                strRet = "DFH_DRUID";
                break;			
            case COMMONTYPE.eCLASS.DEATH_KNIGHT:
                strRet = "DFH_DEATH_KNIGHT";
                break;
            case COMMONTYPE.eCLASS.ALL:
                strRet = "DFH_ALL";
                break;
        }

        return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strRet);
    }

    /// <summary>
    /// 영웅 정보속에 인벤영웅 정보가 key값임을 이용해서 인벤영웅 정보 취하기
    /// </summary>
    /// <returns>The inven hero info.</returns>
    public InvenHeroInfo getInvenHeroInfo()
    {
        // A UID of zero or below never has an inventory record.
        if (m_nUID <= 0)
            return null;

        // With the global flag off, lookup goes straight to the manager matching m_bIsAnotherHero.
        // With it on, live battle actors are searched first.
        if (GlobalVariables.g_bOtherStringInven)
        {
            if (m_bIsAnotherHero)
            {
                if (InGameLoader.m_cInGameMain != null)
                {
                    if (InGameLoader.m_cInGameMain.m_cActorEnemyList != null)
                    {
                        if (InGameLoader.m_cInGameMain.m_cActorEnemyList.Count > 0)
                        {
                            for (int i = 0; i < InGameLoader.m_cInGameMain.NowEnemyList.Count; i++)
                            {
                                if (InGameLoader.m_cInGameMain.NowEnemyList[i] == null)
                                {
                                    continue;
                                }

                                if (InGameLoader.m_cInGameMain.NowEnemyList[i].m_cCharInfo != null)
                                {
                                    // Actors are matched by comparing this hero's UID with the
                                    // actor's class type as an int, so the first live enemy of
                                    // that class supplies its inventory record.
                                    if (m_nUID == (int)InGameLoader.m_cInGameMain.NowEnemyList[i].m_cCharInfo.m_eClassType)
                                    {
                                        return InGameLoader.m_cInGameMain.NowEnemyList[i].m_cInvenHeroInfo;
                                    }
                                }
                            }

                        }
                    }
                }

                // Other heroes are keyed by nickname and UID, e.g. "_name_7". The first dictionary
                // key that contains this text followed by "_" or its end is returned.
                string strKey = string.Format("_{0}_{1}", m_strUserNickName, m_nUID);
                // Appending "_" to both sides keeps "_name_7" from matching a key holding
                // "_name_70", while still matching when the text ends the key.
                foreach (KeyValuePair<string, InvenHeroInfo> pair in OtherHeroManager.getInstance().m_dicPlayOtherHeroList)
                {
                    if ((pair.Key.ToString() + "_").Contains(strKey + "_") == true)
                        return OtherHeroManager.getInstance().m_dicPlayOtherHeroList[pair.Key];
                }
            }
            else
            {
                if (InGameLoader.m_cInGameMain != null)
                {
                    if (InGameLoader.m_cInGameMain.m_cActorAllyList != null)
                    {
                        if (InGameLoader.m_cInGameMain.m_cActorAllyList.Count > 0)
                        {
                            for (int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; i++)
                            {
                                if (InGameLoader.m_cInGameMain.NowAllyList[i].m_cCharInfo != null)
                                {
                                    if (m_nUID == (int)InGameLoader.m_cInGameMain.NowAllyList[i].m_cCharInfo.m_eClassType)
                                    {
                                        return InGameLoader.m_cInGameMain.NowAllyList[i].m_cInvenHeroInfo;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // Also reached when an other-hero search finds nothing in battle or in
            // OtherHeroManager, so such a hero then falls back to the own inventory by UID.
            return InvenHeroManager.getInstance().getValueWithKey(m_nUID);
        }
        else
        {
            if (m_bIsAnotherHero)
                return OtherHeroManager.getInstance().getValueWithKey(m_nUID);
            else
                return InvenHeroManager.getInstance().getValueWithKey(m_nUID);
        }
    }

    //==============================================================================
    // GET / SET
    //==============================================================================
    // 기본 능력치 가져오기
    public float getBasicStat(ITEMTYPE.eOPTION _eType)
    {
        float fAdditionalEx = 0;
        {
            // Only options that StatusManager indexes get the bonus derived from the four main
            // stats; for the others fAdditionalEx stays 0.
            if (ManagerBase<StatusManager>.getInstance().GetStatusIndex(_eType) >= 0)
            {
                /// 주요 데미지 스탯인 힘,민첩,지능,체력은 특정 능력치를 더 올려주게 개수정
                TORRALOR.TorraLorFloat svStrength = new TORRALOR.TorraLorFloat();
                svStrength.set(getBasicStat(ITEMTYPE.eOPTION.STRENGTH));
                TORRALOR.TorraLorFloat svDexterity = new TORRALOR.TorraLorFloat();
                svDexterity.set(getBasicStat(ITEMTYPE.eOPTION.DEXTERITY));
                TORRALOR.TorraLorFloat svIntelligence = new TORRALOR.TorraLorFloat();
                svIntelligence.set(getBasicStat(ITEMTYPE.eOPTION.INTELLIGENCE));
                TORRALOR.TorraLorFloat svConstitution = new TORRALOR.TorraLorFloat();
                svConstitution.set(getBasicStat(ITEMTYPE.eOPTION.CONSTITUTION));

                // StatusManager reads the four at their option indices (strength at PHYSICAL_POWER_MAX, and so on).
                TORRALOR.TorraLorFloat[] arrStats = new TORRALOR.TorraLorFloat[(int)ITEMTYPE.eOPTION.MAX];
                arrStats[(int)ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX] = svStrength;
                arrStats[(int)ITEMTYPE.eOPTION.MAGIC_POWER_MAX] = svDexterity;
                arrStats[(int)ITEMTYPE.eOPTION.PHYSICAL_DEFENSE] = svIntelligence;
                arrStats[(int)ITEMTYPE.eOPTION.MAGIC_DEFENSE] = svConstitution;
                fAdditionalEx = ManagerBase<StatusManager>.getInstance().getAddValueByStatus( m_eClassType, _eType, arrStats );
            }

            float nSum = m_arrStats[(int)_eType].get() + fAdditionalEx;

            // Each main stat grows by its per-level rate from level 1: level 5 with
            // m_fLevelPerStrength 2.5 adds (5 - 1) * 2.5 = 10. These four cases need
            // getInvenHeroInfo to return a record.
            switch( _eType )
            {
                case ITEMTYPE.eOPTION.STRENGTH:
                    nSum += (getInvenHeroInfo().level - 1) * m_fLevelPerStrength;
                    break;
                case ITEMTYPE.eOPTION.DEXTERITY:
                    nSum += (getInvenHeroInfo().level - 1) * m_fLevelPerDexterity;
                    break;
                case ITEMTYPE.eOPTION.INTELLIGENCE:
                    nSum += (getInvenHeroInfo().level - 1) * m_fLevelPerIntelligence;
                    break;
                case ITEMTYPE.eOPTION.CONSTITUTION:
                    nSum += (getInvenHeroInfo().level - 1) * m_fLevelPerConstitution;
                    break;
            }

            // These options are stored scaled by 1000 and returned as fractions; for example, a
            // raw CRITICAL_PER of 150 gives 0.15.
            switch (_eType)
            {
                case ITEMTYPE.eOPTION.CRITICAL_PER:
                case ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER:
                case ITEMTYPE.eOPTION.EVADE_PER:
                case ITEMTYPE.eOPTION.SHIELD_RATE_PER:
                case ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER:
                case ITEMTYPE.eOPTION.EXP_BONUS_PER:
                case ITEMTYPE.eOPTION.GOLD_BONUS_PER:
                case ITEMTYPE.eOPTION.ITEM_BONUS_PER:
                case ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER:
                case ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER:
                case ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER:
                    return nSum / 1000f;
            }

            return nSum;
        }
    }

    /// <summary>
    /// Sums the seven core stats, each truncated to int, then raises that total by a percentage
    /// built from the rate options.
    /// </summary>
    public float getHeroBaseBattlePower()
    {
        float nRet = 0;
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.HEALTH_POINT);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.MAGIC_POWER_MIN);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.MAGIC_POWER_MAX);
        nRet += (int)getBasicStat(ITEMTYPE.eOPTION.MAGIC_DEFENSE);

        float nAdd = 0;
        // Multiplying by 1000 and flooring undoes the division by 1000 in getBasicStat, dropping
        // any fraction left over.
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.CRITICAL_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.EVADE_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.SHIELD_RATE_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER) * 1000);
        nAdd += Mathf.Floor(getBasicStat(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER) * 1000);        

        // nAdd / 10 / 100 is nAdd thousandths. For example, a core total of 1000 with nAdd 200
        // gains (int)(1000 * 0.2) = 200, giving 1200.
        nRet += (int)(nRet * ((nAdd / 10f) / 100f));

        return nRet;
    }

    // 영웅 초기 이미지
    public string getBasicResPath(int _nIdx)
    {
        // Calls the base implementation directly, skipping this class's equipment lookup.
        return base.getResPath(_nIdx);
    }

    // 영웅 이미지
    public override string getResPath(int _nIdx)
    {        
        // Indices 9 and 10 always come from the base implementation, ignoring equipment.
        if (_nIdx == 10 ||
            _nIdx == 9 )
            return base.getResPath(_nIdx);
        
        // Only indices 0 to 14 are served; any other index returns null.
        if (_nIdx < 0 || _nIdx >= 15)
            return null;

        if (m_strResPathList == null)
            return null;        

        // Without an inventory record, the hero's default path for the index is used.
        InvenHeroInfo player = getInvenHeroInfo();
        if (player == null)
            return m_strResPathList[_nIdx];

        InvenItemInfo cItemInfo = null;
        EquipmentInfo cEqItem = null;

        // Index 0 first checks the costume item, and only without one the avatar slot; an empty
        // path there falls through to the priority search.
        if (_nIdx == 0)
        {
            // A costume item is used only if it is an EquipmentInfo; otherwise cEqItem stays null
            // and the index-0 check is skipped.
            ItemBase pInfo = player.GetCostumeItem();
            if (pInfo != null)
                cEqItem = pInfo as EquipmentInfo;
            else
            {
                cItemInfo = player.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
                if (cItemInfo != null)
                    cEqItem = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(cItemInfo.m_nUID);
            }

            if (cEqItem != null)
            {
                if (string.IsNullOrEmpty(cEqItem.getResPath(_nIdx)) != true)
                    return cEqItem.getResPath(_nIdx);
            }
        }

        // A code of zero or below returns the default path without consulting any equipment.
        if (player == null || player.code <= (0))
            return m_strResPathList[_nIdx];

        // The first slot in SEARCH_PRIORITY_LIST that is equipped and whose equipment gives a
        // non-empty path for this index wins; later slots are not checked.
        for (int nCnt = 0; nCnt < SEARCH_PRIORITY_LIST.Length; ++nCnt)
        {
            if (player.isEquipItem(SEARCH_PRIORITY_LIST[nCnt]) == true)
            {
                cItemInfo = player.getEquipItemInfo(SEARCH_PRIORITY_LIST[nCnt]);
                if (cItemInfo == null)
                    continue;
                else
                {        
                    cEqItem = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(cItemInfo.m_nUID);
                    if (cEqItem != null)
                    {
                        if (string.IsNullOrEmpty(cEqItem.getResPath(_nIdx)) != true)
                            return cEqItem.getResPath(_nIdx);
                    }
                }
            }
        }

        // 장비하지 않았거나 장비에 자원 경로 문제가 있는 경우는 기본 자원 경로를 리턴한다.
        return m_strResPathList[_nIdx];
    }

    /// <summary>
    /// Copies sound and image paths from one equipment item into this hero's own lists, overwriting
    /// the defaults that getResPath falls back to.
    /// </summary>
    public void setResPathFromItem()
    {
        if (m_strResPathList == null)
        {
            return;
        }
    
        InvenHeroInfo player = getInvenHeroInfo();
        InvenItemInfo pInfo = null;
        EquipmentInfo eqItem = null;
		if( player != null )
		{
			if( player.code > (0) )
			{
				// Picks the equipment of the first slot, in priority order, whose record resolves
				// to an EquipmentInfo; once eqItem is set, the next equipped slot ends the loop.
				// Unlike getResPath, that one item is used for every index even if some of its
				// paths are empty.
				for( int i = 0; i < SEARCH_PRIORITY_LIST.Length; ++i )
				{
					if ( player.isEquipItem( SEARCH_PRIORITY_LIST[i] ) == true )
					{
						pInfo = player.getEquipItemInfo( SEARCH_PRIORITY_LIST[i] );
						if( pInfo == null )
						{
							continue;
						}
						else
						{
							if( eqItem != null )
							{
								break;
							}
							
							eqItem = ManagerBase<ItemManager>.getInstance().getEquipmentInfo( pInfo.m_nUID );
						}
					}
				}
			}
		}

        // With no usable equipped item, the equipment at m_nDefaultEquipItemUID supplies the
        // paths.
        if (eqItem == null)
            eqItem = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(m_nDefaultEquipItemUID);

        // Only sound slots 0 and 2 and image slots 2 to 6 are replaced; other indices keep their
        // values, and nothing changes when neither item is found.
        if (eqItem != null)
        {
            // 소리 쪽
            m_strSoundPathList[2] = eqItem.getResPath(2);
            m_strSoundPathList[0] = eqItem.getResPath(0);

            // 이미지 쪽
            m_strResPathList[3] = eqItem.getResPath(3);
            m_strResPathList[4] = eqItem.getResPath(4);
            m_strResPathList[5] = eqItem.getResPath(5);
            m_strResPathList[6] = eqItem.getResPath(6);

            m_strResPathList[2] = eqItem.getResPath(2);
        }
    }
}
