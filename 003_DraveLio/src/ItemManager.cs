/*
 * Loads item definitions from five data tables, turns each row into an EquipmentInfo,
 * StackableItemInfo or NormalItemInfo, and caches the results by UID in one dictionary per item
 * type. A UID's leading digit (UID / 100000000) gives its item type, and UIDs 1 to 5 are always
 * treated as equipment. That type picks both the source table, through getTableIdx, and the cache
 * dictionary, through getItemTypeByUID. Lookups go through getItem or getItems, which ask the
 * cache through m_delGetCachedItem, group the misses by table and pass them to the base class.
 * parsingDetailAndKey builds each object from its DataRow and stores it through m_delAddCacheItem.
 * init, which the constructor calls, sets up the table names, delegates and dictionaries these
 * methods rely on.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

public class ItemManager : ManagerBase<ItemManager> {
    private static short CHECK_ENABLE_INVEN_INDEX_NUMBER;

    public static int TYPE_EQUIPMENT_WAEPON;
    public static int TYPE_EQUIPMENT_ARMOR;
    public static int TYPE_SOUL_ARMOR;
    public static int TYPE_COSTUME;
    public static int TYPE_ETC;
    public static int TYPE_MAX;

    public static int IDX_ITEM_EQUIPMENT;
    public static int IDX_ITEM_AVATAR;
    public static int IDX_ITEM_MATERIAL;
    public static int IDX_ITEM_MEDAL;
    public static int IDX_ITEM_GOODS;
    public static int IDX_ITEM_JEWELRY;
    public static int IDX_ITEM_SOUL;
    public static int IDX_ITEM_EPIC_SWORD;
    public static int IDX_ITEM_PIECE;
    public static int IDX_ITEM_GEMSTONE;
    public static int IDX_ITEM_COSTOME;
    public static int IDX_TOTAL_COUNT;

    /// <summary>
    /// Per-type caches keyed by item UID. addCacheItem fills them and getCachedItem reads them,
    /// both routing by getItemTypeByUID, so an item lands in the dictionary named by its UID's
    /// leading digit. Equipment-like types hold EquipmentInfo and stackable types
    /// StackableItemInfo. init creates them, and clearValues only empties them and never
    /// reallocates them.
    /// </summary>
    private Dictionary<int, EquipmentInfo> m_dicEquipment;
    private Dictionary<int, EquipmentInfo> m_dicSoularmor;
    private Dictionary<int, StackableItemInfo> m_dicMaterial;
    private Dictionary<int, EquipmentInfo> m_dicMedal;
    private Dictionary<int, StackableItemInfo> m_dicGoods;
    private Dictionary<int, StackableItemInfo> m_dicJewely;
    private Dictionary<int, StackableItemInfo> m_dicSoul;
    private Dictionary<int, EquipmentInfo> m_dicEpicSword;    //에픽 장비 테이블
    private Dictionary<int, EquipmentInfo> m_dicSoulArmor_Tutorial;
    private Dictionary<int, StackableItemInfo> m_dicGemStone;
    private Dictionary<int, EquipmentInfo> m_dicCostume;

    /// <summary>
    /// Sprite per craft category for weapon, armor and epic-sword crafting, indexed by category
    /// minus one in GetCraftCategorySpriteName; some names repeat, so two categories can share an
    /// icon.
    /// </summary>
    private string[] m_strCategoryEquipmentSpriteName = new string[] {
        "icon_first_equip1", "icon_first_equip2", "icon_first_equip3", "icon_first_equip4", "icon_first_equip5", "icon_first_equip2", "icon_first_equip7", "icon_first_equip7", "icon_first_equip9", "icon_first_equip11", "icon_first_equip10", "icon_first_equip8"
    };

    /// <summary>
    /// Sprite per class for avatar crafting, also indexed by category minus one.
    /// </summary>
    private string[] m_strCategoryClassSpriteName = new string[] {
        "class_temp_12_1", "class_temp_12_12", "class_temp_12_2", "class_temp_12_13", "class_temp_12_11"
    };
    /// <summary>
    /// The one sprite returned for every jewel craft category.
    /// </summary>
    private string m_strCategoryJewelSpriteName = "icon_first_equip14";

    /// <summary>
    /// A failed init is only logged, so the object still exists with whatever state init reached
    /// before failing.
    /// </summary>
    public ItemManager() {
        if (!init()) {
            Debug.LogError("[ItemManager] Initialization Failed");
            return;
        }
    }

    /// <summary>
    /// Empties the caches through clearValues, then drops every dictionary reference.
    /// </summary>
    ~ItemManager() {
        clearValues();
        m_dicEquipment = null;
        m_dicSoularmor = null;
        m_dicMaterial = null;
        m_dicMedal = null;
        m_dicGoods = null;
        m_dicJewely = null;
        m_dicSoul = null;
        m_dicEpicSword = null;
        m_dicSoulArmor_Tutorial = null;
        m_dicGemStone = null;
        m_dicCostume = null;
    }

    /// <summary>
    /// Empties each cache that exists after the base class clears its own state; the dictionaries
    /// stay allocated, so addCacheItem can refill them without another init.
    /// </summary>
    public override void clearValues() {
        base.clearValues();

        if (m_dicEquipment != null) {
            m_dicEquipment.Clear();
        }

        if (m_dicSoularmor != null) {
            m_dicSoularmor.Clear();
        }

        if (m_dicMaterial != null) {
            m_dicMaterial.Clear();
        }

        if (m_dicMedal != null) {
            m_dicMedal.Clear();
        }

        if (m_dicGoods != null) {
            m_dicGoods.Clear();
        }

        if (m_dicJewely != null) {
            m_dicJewely.Clear();
        }

        if (m_dicSoul != null) {
            m_dicSoul.Clear();
        }

        if (m_dicEpicSword != null) {
            m_dicEpicSword.Clear();
        }

        if (m_dicSoulArmor_Tutorial != null) {
            m_dicSoulArmor_Tutorial.Clear();
        }

        if (m_dicGemStone != null) {
            m_dicGemStone.Clear();
        }

        if (m_dicCostume != null) {
            m_dicCostume.Clear();
        }
    }

    public override bool init() {
        // getTableIdx returns positions in this array and getItems passes m_arrTableName[index]
        // on, so reordering the names changes which table each UID type is read from; an
        // epic-sword UID, for example, gets index 0 and so reads item_equip.
        if (m_arrTableName == null) {
            m_arrTableName = new string[] {
                "item_equip",
                "item_costume",
                "item_material",
                "item_stone",
                "item_etc"
            };
        }

        //데이터 테이블의 컬럼명
        //현재 테이블에는 하나의 키 밖에 없지만 임시로 배열을 만들어 둠
        if (m_arrTableKey == null) {
            // One key column per table, in the same order as m_arrTableName; parsingDetailAndKey
            // reads the row's UID from m_arrTableKey[_nType].
            m_arrTableKey = new string[] {
                "UID", "UID", "UID", "UID", "UID"
            };
        }

        // 사용 여부
        m_bUseCache = true;

        // 캐싱 함수
        m_delGetCachedItem = new getCachedItem(getCachedItem);
        // getItems and parsingDetailAndKey call through these delegate fields, and both skip the
        // cache when the delegate is null or m_bUseCache is false.
        m_delAddCacheItem = new addCacheItem(addCacheItem);

        // Dictionaries are created only when caching is on and only if missing, so a repeated init
        // keeps existing entries.
        if (m_bUseCache) {
            // 장비
            if (m_dicEquipment == null) {
                m_dicEquipment = new Dictionary<int, EquipmentInfo>();
            }

            // 영웅 장비
            if (m_dicSoularmor == null) {
                m_dicSoularmor = new Dictionary<int, EquipmentInfo>();
            }

            // 재료
            if (m_dicMaterial == null) {
                m_dicMaterial = new Dictionary<int, StackableItemInfo>();
            }

            // 엠블럼
            if (m_dicMedal == null) {
                m_dicMedal = new Dictionary<int, EquipmentInfo>();
            }

            // 잡화
            if (m_dicGoods == null) {
                m_dicGoods = new Dictionary<int, StackableItemInfo>();
            }

            // 보석
            if (m_dicJewely == null) {
                m_dicJewely = new Dictionary<int, StackableItemInfo>();
            }

            // 영혼석
            if (m_dicSoul == null) {
                m_dicSoul = new Dictionary<int, StackableItemInfo>();
            }

            // 에픽장비
            if (m_dicEpicSword == null) {
                m_dicEpicSword = new Dictionary<int, EquipmentInfo>();
            }

            // 튜토리얼 영혼 갑옷
            if (m_dicSoulArmor_Tutorial == null) {
                m_dicSoulArmor_Tutorial = new Dictionary<int, EquipmentInfo>();
            }

            // 보석
            if (m_dicGemStone == null) {
                m_dicGemStone = new Dictionary<int, StackableItemInfo>();
            }

            // 코스튬
            if (m_dicCostume == null) {
                m_dicCostume = new Dictionary<int, EquipmentInfo>();
            }
        }

        // The base init result is what the constructor tests for failure.
        return (base.init());
    }

    /// <summary>
    /// Cache lookup in the argument layout getItems uses: element 0 is the data-type index and is
    /// only checked for null, element 1 is the UID, parsed from its string form. Returns the cached
    /// object, or null on a miss, on a null argument, or for a UID whose type has no cache.
    /// </summary>
    public object getCachedItem(params object[] _arglist) {
        if (_arglist == null
            || _arglist[0] == null) {
            return null;
        }

        if (_arglist[1] == null) {
            return null;
        }

        // The type slot is recomputed from the UID instead of taken from element 0. getDataTypeIdx
        // yields 0 to 10 for the eleven cached types and -1 for any other, so this check turns
        // away UIDs of unknown type, STUFF among them. For example, UIDs 1 to 5 map to EQUIPMENT
        // and slot 0.
        int nKey = int.Parse(_arglist[1].ToString());
        int nIdx = getDataTypeIdx(nKey);
        if (0 > nIdx || 11 <= nIdx) {
            return null;
        }

        // Routing uses the same UID digit as addCacheItem, so each type reads exactly the
        // dictionary that addCacheItem writes for it.
        switch (getItemTypeByUID(nKey)) {
        //장비
        case ITEMTYPE.eBASE.EQUIPMENT:
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicEquipment != null) {
                // ContainsKey before the indexer avoids the KeyNotFoundException the Dictionary
                // indexer throws on a missing key.
                if (m_dicEquipment.ContainsKey(nKey)) {
                    return m_dicEquipment[nKey];
                }
            }
            break;

        //영웅 장비
        case ITEMTYPE.eBASE.AVATAR:
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicSoularmor != null) {
                if (m_dicSoularmor.ContainsKey(nKey)) {
                    return m_dicSoularmor[nKey];
                }
            }
            break;

        //엠블렘
        case ITEMTYPE.eBASE.MEDAL:
            if (m_dicMedal != null) {
                if (m_dicMedal.ContainsKey(nKey)) {
                    return m_dicMedal[nKey];
                }
            }
            break;

        //에픽 장비
        case ITEMTYPE.eBASE.EPIC_SWORD:
            if (m_dicEpicSword != null) {
                if (m_dicEpicSword.ContainsKey(nKey)) {
                    return m_dicEpicSword[nKey];
                }
            }
            break;
        // 튜토리얼 갑옷
        case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
            if (m_dicSoulArmor_Tutorial != null) {
                if (m_dicSoulArmor_Tutorial.ContainsKey(nKey)) {
                    return m_dicSoulArmor_Tutorial[nKey];
                }
            }
            break;
        //재료
        case ITEMTYPE.eBASE.MATERIAL:
            if (m_dicMaterial != null) {
                if (m_dicMaterial.ContainsKey(nKey)) {
                    return m_dicMaterial[nKey];
                }
            }
            break;

        //잡화
        case ITEMTYPE.eBASE.GOODS:
            if (m_dicGoods != null) {
                if (m_dicGoods.ContainsKey(nKey)) {
                    return m_dicGoods[nKey];
                }
            }
            break;

        //보석
        case ITEMTYPE.eBASE.JEWELRY:
            if (m_dicJewely != null) {
                if (m_dicJewely.ContainsKey(nKey)) {
                    return m_dicJewely[nKey];
                }
            }
            break;

        //영혼석
        case ITEMTYPE.eBASE.SOUL:
            if (m_dicSoul != null) {
                if (m_dicSoul.ContainsKey(nKey)) {
                    return m_dicSoul[nKey];
                }
            }
            break;

        //보석
        case ITEMTYPE.eBASE.GEMSTONE:
            if (m_dicGemStone != null) {
                if (m_dicGemStone.ContainsKey(nKey)) {
                    return m_dicGemStone[nKey];
                }
            }
            break;

        //코스튬
        case ITEMTYPE.eBASE.COSTUME:
            if (m_dicCostume != null) {
                if (m_dicCostume.ContainsKey(nKey)) {
                    return m_dicCostume[nKey];
                }
            }
            break;
        }
        return null;
    }
    /// <summary>
    /// Stores a parsed item under its UID. Element 0 is the UID and element 1 the item, the order
    /// in which parsingDetailAndKey passes them. Null arguments and UIDs of an uncached type are
    /// ignored.
    /// </summary>
    public void addCacheItem(params object[] _arglist) {
        if (_arglist == null
            || _arglist[0] == null
            || _arglist[1] == null) {
            return;
        }

        // Same UID-to-type gate as getCachedItem, so only the eleven known types are stored.
        int nKey = int.Parse(_arglist[0].ToString());
        int nIdx = getDataTypeIdx(nKey);

        if (0 > nIdx || 11 <= nIdx) {
            return;
        }

        // Each case casts with as, so an object of another class becomes null and is not stored.
        // An existing key is kept, which avoids the exception Dictionary.Add throws on a duplicate
        // key. It also means the first object cached for a UID is the one later lookups return
        // until clearValues empties the cache.
        switch (getItemTypeByUID(nKey)) {
        //장비
        case ITEMTYPE.eBASE.EQUIPMENT:
            EquipmentInfo cEquipmentInfo = _arglist[1] as EquipmentInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicEquipment != null) {
                if (!m_dicEquipment.ContainsKey(nKey) && cEquipmentInfo != null) {
                    m_dicEquipment.Add(nKey, cEquipmentInfo);
                }
            }
            break;

        //의상(영웅장비)
        case ITEMTYPE.eBASE.AVATAR:
            EquipmentInfo cSoularmorInfo = _arglist[1] as EquipmentInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicSoularmor != null) {
                if (!m_dicSoularmor.ContainsKey(nKey) && cSoularmorInfo != null) {
                    m_dicSoularmor.Add(nKey, cSoularmorInfo);
                }
            }
            break;

        //엠블렘
        case ITEMTYPE.eBASE.MEDAL:
            EquipmentInfo cMedalInfo = _arglist[1] as EquipmentInfo;
            if (m_dicMedal != null) {
                if (!m_dicMedal.ContainsKey(nKey) && cMedalInfo != null) {
                    m_dicMedal.Add(nKey, cMedalInfo);
                }
            }
            break;

        //에픽 장비
        case ITEMTYPE.eBASE.EPIC_SWORD:
            EquipmentInfo cEpicSwordInfo = _arglist[1] as EquipmentInfo;
            if (m_dicEpicSword != null) {
                if (!m_dicEpicSword.ContainsKey(nKey) && cEpicSwordInfo != null) {
                    m_dicEpicSword.Add(nKey, cEpicSwordInfo);
                }
            }
            break;
        // 튜토리얼 갑옷
        case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
            EquipmentInfo cTutorialArmor = _arglist[1] as EquipmentInfo;
            if (m_dicSoulArmor_Tutorial != null) {
                if (!m_dicSoulArmor_Tutorial.ContainsKey(nKey) && cTutorialArmor != null) {
                    m_dicSoulArmor_Tutorial.Add(nKey, cTutorialArmor);
                }
            }
            break;
        //재료
        case ITEMTYPE.eBASE.MATERIAL:
            StackableItemInfo cMaterialInfo = _arglist[1] as StackableItemInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicMaterial != null) {
                if (!m_dicMaterial.ContainsKey(nKey) && cMaterialInfo != null) {
                    m_dicMaterial.Add(nKey, cMaterialInfo);
                }
            }
            break;

        //잡화
        case ITEMTYPE.eBASE.GOODS:
            StackableItemInfo cGoodsInfo = _arglist[1] as StackableItemInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicGoods != null) {
                if (!m_dicGoods.ContainsKey(nKey) && cGoodsInfo != null) {
                    m_dicGoods.Add(nKey, cGoodsInfo);
                }
            }
            break;

        //보석
        case ITEMTYPE.eBASE.JEWELRY:
            StackableItemInfo cJewelryInfo = _arglist[1] as StackableItemInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicJewely != null) {
                if (!m_dicJewely.ContainsKey(nKey) && cJewelryInfo != null) {
                    m_dicJewely.Add(nKey, cJewelryInfo);
                }
            }
            break;

        //영혼석
        case ITEMTYPE.eBASE.SOUL:
            StackableItemInfo cSoulInfo = _arglist[1] as StackableItemInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicSoul != null) {
                if (!m_dicSoul.ContainsKey(nKey) && cSoulInfo != null) {
                    m_dicSoul.Add(nKey, cSoulInfo);
                }
            }
            break;

        //보석
        case ITEMTYPE.eBASE.GEMSTONE:
            StackableItemInfo cGemStoneInfo = _arglist[1] as StackableItemInfo;
            //DICTIONARY OBJECT 가 NULL 인지 여부를 체크
            if (m_dicGemStone != null) {
                if (!m_dicGemStone.ContainsKey(nKey) && cGemStoneInfo != null) {
                    m_dicGemStone.Add(nKey, cGemStoneInfo);
                }
            }
            break;

        //코스튬
        case ITEMTYPE.eBASE.COSTUME:
            EquipmentInfo cCostumeInfo = _arglist[1] as EquipmentInfo;
            if (m_dicCostume != null) {
                if (!m_dicCostume.ContainsKey(nKey) && cCostumeInfo != null) {
                    m_dicCostume.Add(nKey, cCostumeInfo);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Fills the fields every item kind shares from one table row, with each helper turning the
    /// cell's string into a number, flag or float. item_type packs two values: the remainder mod
    /// 100 is the base type, and the hundreds give the inventory tab, counted from 1 in the table
    /// and from 0 here.
    /// </summary>
    private void SetBase(ItemBase cItemBase, DataRow _cItem) {
        short shItemTypeRawValueTemp = 0;

        cItemBase.m_nUID = getIntToString(_cItem["UID"].ToString());
        // The name is fetched from StringsManager by name_id, so the item holds the returned text
        // rather than the id.
        cItemBase.m_strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(11, _cItem["name_id"].ToString());
        cItemBase.m_nGainArea = getIntToString(_cItem["area_id"].ToString());
        cItemBase.m_eGrade = (COMMONTYPE.eGRADE)getShortToString(_cItem["rare"].ToString());
        cItemBase.m_nEnchantGrade = getShortToString(_cItem["enchant_grade"].ToString());
        // Example: item_type 203 gives base type 203 % 100 = 3 and tab index 203 / 100 - 1 = 1.
        shItemTypeRawValueTemp = getShortToString(_cItem["item_type"].ToString());
        cItemBase.m_eBaseType = (ITEMTYPE.eBASE)(shItemTypeRawValueTemp % 100);
        cItemBase.m_nInvenTabIdx = (shItemTypeRawValueTemp / 100 - 1);
        cItemBase.m_shCatalogueType = getShortToString(_cItem["catalogue_type"].ToString());
        cItemBase.setLimitClass(getShortToString(_cItem["limit_class"].ToString()));
        cItemBase.m_nLimitLevel = getShortToString(_cItem["limit_level"].ToString());
        cItemBase.m_bEnableEnchant = getBoolToString(_cItem["enable_enchant"].ToString());
        cItemBase.m_bEnableSell = getBoolToString(_cItem["enable_sell"].ToString());
        cItemBase.m_nSellPrice = getIntToString(_cItem["sell_price"].ToString());
        cItemBase.m_nItemScore = getIntToString(_cItem["item_power"].ToString());
        cItemBase.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE, getFloatToString(_cItem["defense_physical"].ToString()));
        cItemBase.setStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE, getFloatToString(_cItem["defense_magical"].ToString()));
        cItemBase.m_eAttr = (eELEMENTTYPE)getShortToString(_cItem["attr_type"].ToString());
        // Six fixed option slots, each pairing a type column and a value column with the same
        // suffix 0 to 5; every slot is passed on whatever it holds.
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_0"].ToString()), getFloatToString(_cItem["option_value_0"].ToString()));
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_1"].ToString()), getFloatToString(_cItem["option_value_1"].ToString()));
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_2"].ToString()), getFloatToString(_cItem["option_value_2"].ToString()));
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_3"].ToString()), getFloatToString(_cItem["option_value_3"].ToString()));
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_4"].ToString()), getFloatToString(_cItem["option_value_4"].ToString()));
        cItemBase.AddFixedOptionInfo((ITEMTYPE.eOPTION)getShortToString(_cItem["option_type_5"].ToString()), getFloatToString(_cItem["option_value_5"].ToString()));
        // Six skill group columns are added in column order, followed by the special buff skill.
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_0"].ToString()));
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_1"].ToString()));
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_2"].ToString()));
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_3"].ToString()));
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_4"].ToString()));
        cItemBase.AddSkillGroupUID(getIntToString(_cItem["skill_5"].ToString()));
        cItemBase.setSpecialBuffSkillUID(getIntToString(_cItem["skill_special"].ToString()));
        cItemBase.setDescription(getString(_cItem["description"].ToString(), false));
        cItemBase.m_nSkillMaxLevel = getIntToString(_cItem["skill_level_max"].ToString());
    }

    /// <summary>
    /// Turns one DataRow into the item object for its item_type and returns the row's UID, read
    /// from the key column of table _nType. The base type chooses the class: equipment-like types
    /// become EquipmentInfo, stackable types StackableItemInfo and gemstones NormalItemInfo. When
    /// caching is on, the object is then stored through m_delAddCacheItem under that UID.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0) {
        int nKey = getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

        // This fresh T is always replaced at the end by the object built below. A row whose base
        // type matches no case leaves cObject null, so _out ends as null cast to T.
        _out = System.Activator.CreateInstance<T>();
        object cObject = null;

        string strResourceKey = string.Empty;

        //공통 타입 저장 및 체크용
        short shItemTypeRawValueTemp = 0;
        EQUIPMENTTYPE.eEQUIP eEquipTypeTemp = EQUIPMENTTYPE.eEQUIP.UNKNOWN; ;

        // Uses the same mod-100 rule as SetBase, so the switch picks the base type that SetBase
        // stores in m_eBaseType.
        shItemTypeRawValueTemp = getShortToString(_cDataRow["item_type"].ToString());
        // equip_type is read before the switch so the resource branch can test it; it is read
        // again further down from the same column.
        eEquipTypeTemp = (EQUIPMENTTYPE.eEQUIP)getShortToString(_cDataRow["equip_type"].ToString());
        switch ((ITEMTYPE.eBASE)(shItemTypeRawValueTemp % 100)) {
        //장비
        case ITEMTYPE.eBASE.EQUIPMENT:
        //영웅장비
        case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
        //엠블럼
        case ITEMTYPE.eBASE.MEDAL:
        //에픽장비
        case ITEMTYPE.eBASE.EPIC_SWORD:
        //의상
        case ITEMTYPE.eBASE.AVATAR:
        //코스튜
        case ITEMTYPE.eBASE.COSTUME:
            EquipmentInfo cEquipmentInfo = new EquipmentInfo();
            SetBase(cEquipmentInfo, _cDataRow);
            cObject = cEquipmentInfo;
            ((EquipmentInfo)cObject).m_eEquipType = eEquipTypeTemp;

            // resource_index_custom supplies the model. Avatar and costume pieces get slot 0 from
            // resource group 0, and right-hand and epic weapons get slot 1 from group 6. Each path
            // is the looked-up value with .mesh appended, after STR_ROOT_PATH. Other equip types
            // get no mesh path from this column.
            strResourceKey = getString(_cDataRow["resource_index_custom"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                if (((EquipmentInfo)cObject).m_eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR
                    || ((EquipmentInfo)cObject).m_eEquipType == EQUIPMENTTYPE.eEQUIP.COSTUME) {
                    ((EquipmentInfo)cObject).setResPath(0, STR_ROOT_PATH + string.Format("{0}.mesh", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(0, strResourceKey)));
                } else if (((EquipmentInfo)cObject).m_eEquipType == EQUIPMENTTYPE.eEQUIP.RIGHT_HAND
                    || ((EquipmentInfo)cObject).m_eEquipType == EQUIPMENTTYPE.eEQUIP.EPIC_SWORD) {
                    ((EquipmentInfo)cObject).setResPath(1, STR_ROOT_PATH + string.Format("{0}.mesh", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, strResourceKey)));
                }

                // The same key, prefixed with atlasImage_, names an icon. Slots 9 and 10 receive
                // the atlas path and sprite name only when resource group 2 holds that key;
                // otherwise they are not written.
                strResourceKey = string.Format("atlasImage_{0}", strResourceKey);
                if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strResourceKey)) {
                    ((EquipmentInfo)cObject).setResPath(9, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strResourceKey));
                    ((EquipmentInfo)cObject).setResPath(10, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strResourceKey));
                }
            }

            // The main and four detail resources fill slots 2 to 6 in order, each only when its
            // column is non-empty, and all are looked up in resource group 1.
            strResourceKey = getString(_cDataRow["resource_index_main"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                ((EquipmentInfo)cObject).setResPath(2, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, strResourceKey));
            }

            strResourceKey = getString(_cDataRow["resource_index_detail_1"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                ((EquipmentInfo)cObject).setResPath(3, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, strResourceKey));
            }

            strResourceKey = getString(_cDataRow["resource_index_detail_2"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                ((EquipmentInfo)cObject).setResPath(4, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, strResourceKey));
            }

            strResourceKey = getString(_cDataRow["resource_index_detail_3"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                ((EquipmentInfo)cObject).setResPath(5, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, strResourceKey));
            }

            strResourceKey = getString(_cDataRow["resource_index_detail_4"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                ((EquipmentInfo)cObject).setResPath(6, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, strResourceKey));
            }

            ((EquipmentInfo)cObject).m_eDetail = (EQUIPMENTTYPE.eDETAIL)getShortToString(_cDataRow["equip_detail_type"].ToString());
            ((EquipmentInfo)cObject).m_eWeaponHand = (EQUIPMENTTYPE.eWEAPONHAND)getShortToString(_cDataRow["weapon_hand_type"].ToString());
            ((EquipmentInfo)cObject).m_eEquipType = (EQUIPMENTTYPE.eEQUIP)getShortToString(_cDataRow["equip_type"].ToString());

            ((EquipmentInfo)cObject).SetEquipmentBaseType();

            ((EquipmentInfo)cObject).setStatValue(ITEMTYPE.eOPTION.ATTACK_POWER, getFloatToString(_cDataRow["attack"].ToString()));
            ((EquipmentInfo)cObject).setStatValue(ITEMTYPE.eOPTION.HP, getFloatToString(_cDataRow["hp"].ToString()));
            ((EquipmentInfo)cObject).setStatValue(ITEMTYPE.eOPTION.CRITICAL, getFloatToString(_cDataRow["critical"].ToString()));
            ((EquipmentInfo)cObject).setStatValue(ITEMTYPE.eOPTION.INT, getFloatToString(_cDataRow["int"].ToString()));
            ((EquipmentInfo)cObject).m_nEnchantCost = getIntToString(_cDataRow["enchant_cost"].ToString());
            // Epic weapons take their upgrade cost from CostManager by base type and grade. Every
            // other equipment reuses m_nEnchantCost, which is assigned just above, so that
            // assignment must stay first.
            if (((EquipmentInfo)cObject).m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD) {
                ((EquipmentInfo)cObject).m_nUpgradeCost = CostManager.getInstance().getEpicItemUpgradeCost(((EquipmentInfo)cObject).m_eBaseType, ((EquipmentInfo)cObject).m_eGrade);
            } else {
                ((EquipmentInfo)cObject).m_nUpgradeCost = ((EquipmentInfo)cObject).m_nEnchantCost;
            }
            ((EquipmentInfo)cObject).m_nUpgradeProperty = getIntToString(_cDataRow["upgrade_property"].ToString());
            ((EquipmentInfo)cObject).m_bUpgradeCashEnable = getBoolToString(_cDataRow["upgrade_cash_enable"].ToString());
            ((EquipmentInfo)cObject).m_nUpgradeCashCost = getIntToString(_cDataRow["upgrade_cash_amount"].ToString());
            ((EquipmentInfo)cObject).m_nUpgradeMaterialUID = getIntToString(_cDataRow["upgrade_item_uid"].ToString());
            ((EquipmentInfo)cObject).m_nMaterialAmount = getShortToString(_cDataRow["upgrade_item_amount"].ToString());
            ((EquipmentInfo)cObject).m_nNeedExp = getIntToString(_cDataRow["need_exp"].ToString());
            ((EquipmentInfo)cObject).m_nGainExp = getIntToString(_cDataRow["gain_exp"].ToString());           
            ((EquipmentInfo)cObject).m_nGainInfoUID = getIntToString(_cDataRow["gain_info_uid"].ToString());
            ((EquipmentInfo)cObject).m_nGainItemUID = getIntToString(_cDataRow["gain_item_uid"].ToString());

            break;
        //에츄리얼 소울(영혼석)
        case ITEMTYPE.eBASE.MATERIAL:
        case ITEMTYPE.eBASE.GOODS:
        case ITEMTYPE.eBASE.JEWELRY:
        case ITEMTYPE.eBASE.SOUL:
        case ITEMTYPE.eBASE.STUFF:
            // Materials, goods, jewelry, soul stones and STUFF share StackableItemInfo. Only an
            // icon comes from the resource columns, through the same atlasImage_ prefix and group
            // 2 check as equipment.
            StackableItemInfo cStackableItemInfo = new StackableItemInfo();
            SetBase(cStackableItemInfo, _cDataRow);
            cObject = cStackableItemInfo;

            strResourceKey = getString(_cDataRow["resource_index_main"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                strResourceKey = string.Format("atlasImage_{0}", strResourceKey);

                if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strResourceKey)) {
                    ((StackableItemInfo)cObject).setResPath(9, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strResourceKey));
                    ((StackableItemInfo)cObject).setResPath(10, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strResourceKey));
                }
            }


            ((StackableItemInfo)cObject).m_eJewelType = (COMMONTYPE.eJEWELTYPE)getShortToString(_cDataRow["jewel_type"].ToString());
            ((StackableItemInfo)cObject).m_nMaxAmount = getIntToString(_cDataRow["max_share_amount"].ToString());

            ((StackableItemInfo)cObject).m_nGainInfoUID = getIntToString(_cDataRow["gain_info_uid"].ToString());

            break;
        //에츄리얼 스톤(보석)
        case ITEMTYPE.eBASE.GEMSTONE:
            // Gemstones get only an icon and gain info on top of the shared fields.
            NormalItemInfo cNormalItem = new NormalItemInfo();
            SetBase(cNormalItem, _cDataRow);
            cObject = cNormalItem;

            strResourceKey = getString(_cDataRow["resource_index_main"].ToString());
            if (!string.IsNullOrEmpty(strResourceKey)) {
                strResourceKey = string.Format("atlasImage_{0}", strResourceKey);

                if (MultiTypeBaseListManager<ResourceManager>.getInstance().ContainsKey(2, strResourceKey)) {
                    ((NormalItemInfo)cObject).setResPath(9, STR_ROOT_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(strResourceKey));
                    ((NormalItemInfo)cObject).setResPath(10, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(strResourceKey));
                }
            }

            ((NormalItemInfo)cObject).m_nGainInfoUID = getIntToString(_cDataRow["gain_info_uid"].ToString());
            break;
        }

        // This cast throws InvalidCastException when T cannot hold the object built for this row's
        // type.
        _out = (T)cObject;

        // Caching runs after _out is set, so the cached object and the returned one are the same
        // instance.
        if (m_delAddCacheItem != null && m_bUseCache) {
            m_delAddCacheItem(nKey, _out);
        }
        // The UID is returned boxed as object.
        return nKey;
    }

    // 데이터 세팅을 위한 쿼리 데이터 생성
    private bool getRequestQueryInfo<K>(ref Dictionary<int, List<K>> _dic, List<K> lTargets) {
        // Groups target UIDs by the table they live in, so one query is made per table. Each
        // element is read through its string form, so K must print as an integer. Non-positive
        // UIDs are skipped, and a repeat within a table is kept once. Returns false only for a
        // null or empty list, so true can still leave _dic empty when every UID was skipped.
        if (lTargets == null
            || lTargets.Count <= 0) {
            return false;
        }

        // A null dictionary is created here, which is why the parameter is passed by ref.
        if (_dic == null) {
            _dic = new Dictionary<int, List<K>>();
        }

        int nUID = -1;
        int nTableIdx = -1;
        for (int i = 0; i < lTargets.Count; i++) {
            nUID = int.Parse(lTargets[i].ToString());
            if (0 >= nUID) {
                continue;
            }

            nTableIdx = getTableIdx(nUID);

            if (_dic.ContainsKey(nTableIdx)) {
                if (!_dic[nTableIdx].Contains(lTargets[i])) {
                    _dic[nTableIdx].Add(lTargets[i]);
                }
            } else {
                List<K> lUIDs = new List<K>();
                lUIDs.Add(lTargets[i]);
                _dic.Add(nTableIdx, lUIDs);
            }
        }
        return true;
    }

    // UID로 m_arrTableKey(DataTable List) Index
    private int getTableIdx(int _nUID) {
        // Maps a UID to its position in m_arrTableName and m_arrTableKey. UIDs 1 to 5 always go to
        // table 0. Any other UID is classified by its leading digit, and equipment is further
        // split by the second digit. Non-positive UIDs and an UNKNOWN type give -1.
        if (_nUID <= 0) {
            return -1;
        }

        int nIdx = -1;
        ITEMTYPE.eBASE nItmType = ITEMTYPE.eBASE.UNKNOWN;

        switch (_nUID) {
        //무기
        case 1:
        //왼손
        case 2:
        //머리
        case 3:
        //옷
        case 4:
        //투구(사용 안함, 예비용)
        case 5:
            return 0;
        //위 테이블 외의 정보는 UID 첫번 째 자리가 item_type
        default:
            nItmType = (ITEMTYPE.eBASE)(_nUID / 100000000);   // UID를 통해 item_type을 가져옴
            switch (nItmType) {
            case ITEMTYPE.eBASE.UNKNOWN:
                    return -1;
            case ITEMTYPE.eBASE.EQUIPMENT:
                // Example: for UID 312345678, 312345678 / 10000000 = 31 and 31 % 10 = 1. So an
                // equipment UID whose second digit is 1 reads table 0, and any other second digit
                // reads table 1.
                nIdx = ((_nUID / 10000000) % 10 == 1) ? 0 : 1;
                break;
            case ITEMTYPE.eBASE.AVATAR:
            case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
                nIdx = 2;
                break;
            case ITEMTYPE.eBASE.EPIC_SWORD:
                nIdx = 0;
                break;
            case ITEMTYPE.eBASE.COSTUME:
                nIdx = 3;
                break;
            // Every type not named above goes to the last table, index 4.
            default:
                nIdx = 4;
                break;
            }
            return nIdx;
        }
    }

    /// <summary>
    /// Gives each cached type a slot from 0 to 10: the code passed to getItemTypeIndexFromIDX, mod
    /// 100, minus one. So 101 gives 0, 202 gives 1, 307 gives 6, 510 gives 9 and 11 gives 10. Only
    /// the last two digits of each code decide the slot. Types outside these eleven give -1, which
    /// getCachedItem and addCacheItem treat as uncached.
    /// </summary>
    private int getDataTypeIdx(int _nUID) {
        ITEMTYPE.eBASE eType = ITEMTYPE.eBASE.UNKNOWN;

        switch (_nUID) {
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
            eType = ITEMTYPE.eBASE.EQUIPMENT;
            break;
        default:
            eType = (ITEMTYPE.eBASE)(_nUID / 100000000);
            break;
        }

        switch (eType) {
        case ITEMTYPE.eBASE.EQUIPMENT:
            return getItemTypeIndexFromIDX(101);
        case ITEMTYPE.eBASE.AVATAR:
            return getItemTypeIndexFromIDX(202);
        case ITEMTYPE.eBASE.MATERIAL:
            return getItemTypeIndexFromIDX(3);
        case ITEMTYPE.eBASE.MEDAL:
            return getItemTypeIndexFromIDX(104);
        case ITEMTYPE.eBASE.GOODS:
            return getItemTypeIndexFromIDX(5);
        case ITEMTYPE.eBASE.JEWELRY:
            return getItemTypeIndexFromIDX(6);
        case ITEMTYPE.eBASE.SOUL:
            return getItemTypeIndexFromIDX(307);
        case ITEMTYPE.eBASE.EPIC_SWORD:
            return getItemTypeIndexFromIDX(8);
        case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
            return getItemTypeIndexFromIDX(409);
        case ITEMTYPE.eBASE.GEMSTONE:
            return getItemTypeIndexFromIDX(510);
        case ITEMTYPE.eBASE.COSTUME:
            return getItemTypeIndexFromIDX(11);
        default:
            return -1;
        }
    }

    /// <summary>
    /// The item type encoded in a UID: EQUIPMENT for UIDs 1 to 5, otherwise UID / 100000000 with
    /// integer division. Any other UID below 100000000 therefore yields the enum value 0.
    /// </summary>
    public ITEMTYPE.eBASE getItemTypeByUID(int _nUID) {
        switch (_nUID) {
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
            return ITEMTYPE.eBASE.EQUIPMENT;
        default:
            return (ITEMTYPE.eBASE)(_nUID / 100000000);
        }
    }

    /// <summary>
    /// The key is parsed from its string form and must be positive, otherwise default(T) is
    /// returned. getTableIdx supplies the table index, and the base class does the lookup.
    /// </summary>
    public override T getItem<T>(object _objArgKey, string _strQuery = null) {
        if (_objArgKey == null) {
            return default(T);
        }

        int nUID = int.Parse(_objArgKey.ToString());
        if (0 >= nUID) {
            return default(T);
        }

        return (base.getItem<T>(getTableIdx(nUID), nUID, _strQuery));
    }

    /// <summary>
    /// Fetches many items at once. Cached items are taken first, then the misses are grouped by
    /// table and each group is requested from the base class with that table's name. Returns null
    /// for a null or empty list. Otherwise returns a dictionary keyed by UID, which can hold fewer
    /// entries than were requested.
    /// </summary>
    public Dictionary<int, ItemBase> getItems(List<int> _nArgUIDList) {
        if (_nArgUIDList == null) {
            return null;
        }

        if (_nArgUIDList.Count <= 0) {
            return null;
        }

        Dictionary<int, ItemBase> dicItemInfos = new Dictionary<int, ItemBase>();
        List<int> lPreCachedKeys = new List<int>();

        // When caching is off or the delegate is null, nothing is added to lPreCachedKeys, so
        // getRequestQueryInfo returns false and the result stays empty.
        if (m_bUseCache && m_delGetCachedItem != null) {
            for (int i = 0; i < _nArgUIDList.Count; i++) {
                // The first argument is the data-type index, which getCachedItem only null-checks;
                // the UID in the second position decides the lookup.
                object cCacheItem = m_delGetCachedItem(getDataTypeIdx(_nArgUIDList[i]), _nArgUIDList[i]);

                if (cCacheItem != null) {
                    dicItemInfos[_nArgUIDList[i]] = (ItemBase)cCacheItem;
                } else {
                    lPreCachedKeys.Add(_nArgUIDList[i]);
                }
            }
        }


        Dictionary<int, List<int>> dicKeys = new Dictionary<int, List<int>>();
        // With caching on, false here means there were no misses left to fetch, so the cached
        // results are returned as they are.
        if (!getRequestQueryInfo<int>(ref dicKeys, lPreCachedKeys)) {
            return dicItemInfos;
        }

        Dictionary<int, object> dicItems = new Dictionary<int, object>();
        var itrInfos = dicItems.GetEnumerator();

        var itr = dicKeys.GetEnumerator();
        while (itr.MoveNext()) {
            // Each table group yields its own dictionary, and the enumerator is refreshed for it;
            // the empty dictionary created above only gives these variables their type.
            dicItems = getItems<int, object>(itr.Current.Value, itr.Current.Key, m_arrTableName[itr.Current.Key]);
            itrInfos = dicItems.GetEnumerator();
            while (itrInfos.MoveNext()) {
                // A UID already present, from the cache or from an earlier group, keeps its first
                // object; every fetched value is cast to ItemBase.
                if (dicItemInfos.ContainsKey(itrInfos.Current.Key)) {
                    continue;
                }
                dicItemInfos.Add(itrInfos.Current.Key, (ItemBase)itrInfos.Current.Value);
            }
        }
        return dicItemInfos;
    }

    /// <summary>
    /// Runs getItems and discards the result, so any effect is the caching done while those items
    /// are fetched.
    /// </summary>
    public void preCachingItems(List<int> _nUIDList) {
        Dictionary<int, ItemBase> dicInfos = getItems(_nUIDList);
    }

    //탭의 몇 번 째 칸으로 옮길 것인가 < UID >
    private int getItemTypeIndexFromIDX(int _nIDX) {
        // Keeps the last two digits and subtracts one: 101 gives 0, 11 gives 10, and a code ending
        // in 00 gives -1.
        return (_nIDX % 100) - 1;
    }

    /// <summary>
    /// Serves equipment-like UIDs only; for any other type it returns null without a lookup.
    /// </summary>
    public EquipmentInfo getEquipmentInfo(int _nUID) {
        switch (getItemTypeByUID(_nUID)) {
        case ITEMTYPE.eBASE.EQUIPMENT:
        case ITEMTYPE.eBASE.AVATAR:
        case ITEMTYPE.eBASE.MEDAL:
        case ITEMTYPE.eBASE.EPIC_SWORD:
        case ITEMTYPE.eBASE.TUTORIAL_SOUL_ARMOR:
        case ITEMTYPE.eBASE.COSTUME:
            return getItem<EquipmentInfo>(_nUID);
        }
        return null;
    }

    /// <summary>
    /// The item of any table by UID: the equipment, stackable or normal item that the UID's type
    /// digit names, or null.
    /// </summary>
    public ItemBase getItem(int _nUID) {
        // Tries the three typed getters in order, and each returns null without a lookup for types
        // it does not serve. Gemstones are accepted by both the stackable and the normal getter,
        // so the normal one is reached for them only when the stackable lookup returned null.
        ItemBase cItem = getEquipmentInfo(_nUID);
        if (cItem == null) {
            cItem = getStackableItemInfo(_nUID);
        }
        if (cItem == null) {
            cItem = getNormalItemInfo(_nUID);
        }
        return cItem;
    }

    /// <summary>
    /// Accepts material, goods, jewelry, soul and gemstone UIDs and returns null for the rest
    /// without a lookup.
    /// </summary>
    public StackableItemInfo getStackableItemInfo(int _nUID) {
        switch (getItemTypeByUID(_nUID)) {
        case ITEMTYPE.eBASE.MATERIAL:
        case ITEMTYPE.eBASE.GOODS:
        case ITEMTYPE.eBASE.JEWELRY:
        case ITEMTYPE.eBASE.SOUL:
        case ITEMTYPE.eBASE.GEMSTONE:
            return getItem<StackableItemInfo>(_nUID);
        }
        return null;
    }

    /// <summary>
    /// Only gemstone UIDs are looked up here; every other type returns null.
    /// </summary>
    public NormalItemInfo getNormalItemInfo(int _nUID) {
        switch (getItemTypeByUID(_nUID)) {
        case ITEMTYPE.eBASE.GEMSTONE:
            return getItem<NormalItemInfo>(_nUID);
        }
        return null;
    }

    /// <summary>
    /// Sprite for a craft category, where categories count from 1, so category 1 returns the
    /// array's first name. A category above the array length returns EMPTY, and jewel crafting
    /// always returns its one sprite. Any other craft type, ACCESSORY included, returns null.
    /// </summary>
    public string GetCraftCategorySpriteName(CRAFT.eCRAFTTYPE _eType, int _nCategory) {
        switch (_eType) {
        case CRAFT.eCRAFTTYPE.WEAPON:
        case CRAFT.eCRAFTTYPE.ARMOR:
        case CRAFT.eCRAFTTYPE.EPICSWORD:
        if(_nCategory > m_strCategoryEquipmentSpriteName.Length) {
                return "EMPTY";
        }
            return m_strCategoryEquipmentSpriteName[_nCategory - 1];
        case CRAFT.eCRAFTTYPE.AVATAR:
            if(_nCategory > m_strCategoryClassSpriteName.Length) {
                return "EMPTY";
            }
            return m_strCategoryClassSpriteName[_nCategory - 1];
        case CRAFT.eCRAFTTYPE.JEWEL:
            return m_strCategoryJewelSpriteName;
        }
        return null;
    }

    /// <summary>
    /// Equipment-type crafts and accessories look up the string named after the
    /// EQUIPMENTTYPE.eDETAIL member, avatar crafts use the class name, and jewel crafts the
    /// COMMONTYPE.eJEWELTYPE member name. Unlisted craft types give an empty string.
    /// </summary>
    public string GetCraftCategoryName(CRAFT.eCRAFTTYPE _eType, int _nCategory) {
        string strCategoryName = string.Empty;

        switch (_eType) {
        case CRAFT.eCRAFTTYPE.WEAPON:
        case CRAFT.eCRAFTTYPE.ARMOR:
        case CRAFT.eCRAFTTYPE.EPICSWORD:
        case CRAFT.eCRAFTTYPE.ACCESSORY:
            // The enum member's name is the string key, so renaming an eDETAIL member changes the
            // text looked up; a category with no matching member formats as its number.
            strCategoryName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(((EQUIPMENTTYPE.eDETAIL)_nCategory).ToString());
            break;
        case CRAFT.eCRAFTTYPE.AVATAR:
            strCategoryName = HeroInfo.getClassName((COMMONTYPE.eCLASS)_nCategory);
            break;
        case CRAFT.eCRAFTTYPE.JEWEL:
            strCategoryName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(((COMMONTYPE.eJEWELTYPE)_nCategory).ToString());
            break;
        }
        return strCategoryName;
    }
}
