/*
 * Keeps a list of elements per craft type, one element per craft recipe UID. The constructor
 * builds these lists once from CraftManager's full craft table, and the elements then report which
 * recipes can be made now. CheckAll walks the same table again, binds each CraftInfo to its
 * element through CheckElement, and rebuilds the craftable counters and the any-craftable flags.
 * The query methods (GetValidation, GetValidationCount, IsPossibleToCraft) read the flags left on
 * the elements by that pass or by a later RefreshCertainType call. Each element tests its
 * CraftInfo's materials and, for epic swords, checks whether that item or a higher one of its
 * group is already in the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIProduceChecker
{
    public enum eCheckerType { ALL, CRAFTTYPE, CATEGORY, }

    [HideInInspector]
    public int m_nPossibleToCraftCount;
    [HideInInspector]
    public int m_nPossibleToJewelCount;
    public bool m_bIsPossibleToCraftAnyone;
    public bool m_bIsPossibleToJewelAnyone;
    /// <summary>
    /// Set to true by CheckAll when a craftable recipe is neither a jewel nor an epic sword.
    /// </summary>
    public bool m_bIsPossibleToPolishingAnyone;
    [HideInInspector]
    public int m_nWeaponNewCraftCount;
    [HideInInspector]
    public int m_nArmorNewCraftCount;
    [HideInInspector]
    public int m_nAccesoryNewCraftCount;
    [HideInInspector]
    public int m_nEpicSwordNewCraftCount;
    /// <summary>
    /// Maps each craft type to its elements in table order. Only the constructor fills it, and
    /// DestroyClass sets it to null.
    /// </summary>
    private Dictionary<CRAFT.eCRAFTTYPE, List<UIProduceCheckerElement>> m_dicChecked = new Dictionary<CRAFT.eCRAFTTYPE, List<UIProduceCheckerElement>>();

    public UIProduceChecker()
    {
        m_bIsPossibleToCraftAnyone        = false;
        m_bIsPossibleToJewelAnyone        = false;
        m_bIsPossibleToPolishingAnyone    = false;

        // A new list is opened each time the craft type changes between consecutive entries, so
        // the table must keep each type's entries together. If a type shows up again after another
        // type, the ContainsKey check logs an error and construction stops, leaving the rest of
        // the table unregistered.
        Dictionary<int, CraftInfo> dicCraft = ManagerBase<CraftManager>.getInstance().getItemsAll<int, CraftInfo>();
        // UNKNOWN as the start value makes the first entry open a new list. If that entry is
        // itself UNKNOWN, no list is made, and the TryGetValue below fails and ends construction.
        CRAFT.eCRAFTTYPE eTypeChecker = CRAFT.eCRAFTTYPE.UNKNOWN;

        Dictionary<int, CraftInfo>.Enumerator itr = dicCraft.GetEnumerator();
        while (itr.MoveNext())
        {
            CraftInfo value = itr.Current.Value;
            if (eTypeChecker != value.m_eCraftType)
            {
                eTypeChecker = value.m_eCraftType;
                List<UIProduceCheckerElement> lElement = new List<UIProduceCheckerElement>();

                if (m_dicChecked.ContainsKey(eTypeChecker))
                {
                    Debug.LogError("It is already registered craft type : " + eTypeChecker);
                    return;
                }
                m_dicChecked.Add(eTypeChecker, lElement);
            }

            List<UIProduceCheckerElement> tempList;
            if (m_dicChecked.TryGetValue(eTypeChecker, out tempList))
            {
                // A UID repeated within one type is logged and skipped by AddElement, not added
                // twice.
                AddElement(tempList, value.m_nUID, value.m_nCateroryType);
            }
            else
            {
                Debug.LogError("Cannot get craft info : info.m_eCraftType : " + eTypeChecker );
                return;
            }
        }
    }

    /// <summary>
    /// Appends an element for the UID unless the list already holds one with that UID. In that case
    /// it logs and leaves the list unchanged.
    /// </summary>
    private void AddElement(List<UIProduceCheckerElement> _lElements, int _nUID, int _nCategoryType)
    {
        for (int i = 0; i < _lElements.Count; i++)
        {
            if (_lElements[i].m_nUID == _nUID)
            {
                Debug.LogError("Craft Element duplicate, m_nUID : " + _nUID);
                return;
            }
        }

        _lElements.Add(new UIProduceCheckerElement(_nUID, _nCategoryType));
    }

    public void CheckAll( )
    {
        // All counters and the jewel and craft flags are cleared first, so each call recounts from
        // scratch.
        m_nPossibleToCraftCount = m_nPossibleToJewelCount = 0;
        m_nEpicSwordNewCraftCount = 0;
        m_nWeaponNewCraftCount = 0;
        m_nArmorNewCraftCount = 0;
        m_nAccesoryNewCraftCount = 0;

        m_bIsPossibleToJewelAnyone = m_bIsPossibleToCraftAnyone = false;

        Dictionary<int, CraftInfo> dicCraft = ManagerBase<CraftManager>.getInstance().getItemsAll<int, CraftInfo>();

        Dictionary<int, CraftInfo>.Enumerator itr = dicCraft.GetEnumerator();
        CraftInfo craftInfo = null;
        while (itr.MoveNext()) {
            craftInfo = itr.Current.Value;
            CRAFT.eCRAFTTYPE eType = craftInfo.m_eCraftType;
            // A type that is missing from m_dicChecked logs and aborts the whole pass. Counters
            // already raised for earlier entries keep their values.
            List<UIProduceCheckerElement> lElements = GetElements(eType);
            if (lElements == null) {
                Debug.LogError("((( Can not find info ))) Type : eCRAFTTYPE.UNKNOWN");
                return;
            }

            bool hasFound = false;
            for (int i = 0; i < lElements.Count; i++) {
                // Matching on both category and UID binds the CraftInfo to its element.
                // CheckElement stores it and runs Refresh, so afterwards the element's flags
                // reflect this CraftInfo.
                if(craftInfo.m_nCateroryType == lElements[i].CATEGORY) {                        
                    if(craftInfo.m_nUID == lElements[i].m_nUID) {
                        hasFound = true;
                        if (lElements[i].CheckElement(craftInfo)) {
                            // Jewels count separately. Every other type adds to the total, and
                            // weapon, armor, accessory and epic sword also add to their own
                            // counter; any other type adds to the total only.
                            if (craftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.JEWEL) {
                                m_nPossibleToJewelCount++;
                                m_bIsPossibleToJewelAnyone = true;
                            }
                            else {
                                //제작 가능 갯수
                                m_nPossibleToCraftCount++;
                                //Cate별 제작가능 갯수
                                if (craftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.EPICSWORD)
                                {
                                   m_nEpicSwordNewCraftCount++;
                                }
                                else if (craftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.WEAPON)
                                {
                                    m_nWeaponNewCraftCount++;
                                }
                                else if (craftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.ARMOR)
                                {
                                    m_nArmorNewCraftCount++;
                                }
                                else if (craftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.ACCESSORY)
                                {
                                    m_nAccesoryNewCraftCount++;
                                }

                                // Every craftable non-jewel recipe except an epic sword marks
                                // polishing as possible.
                                if(craftInfo.m_eCraftType != CRAFT.eCRAFTTYPE.EPICSWORD)
                                {
                                    m_bIsPossibleToPolishingAnyone = true;
                                }
                                
                                m_bIsPossibleToCraftAnyone = true;
                            }
                        }
                    }
                }
            }
            // A table entry with no matching element logs and aborts the rest of the pass; entries
            // already visited keep their counts.
            if (hasFound == false)
            {
                Debug.LogError("((( Can not find info ))) UID : " + craftInfo.m_nUID);
                return;
            }
        }
    }

    /// <summary>
    /// Cate기준으로 갯수를 카운팅
    /// </summary>
    public bool RefreshCertainType(CRAFT.eCRAFTTYPE _eType, int _nCategoryType)
    {
        // Re-runs Refresh on each element of the type whose category matches. It returns true when
        // at least one of them is craftable now, not when a flag changed. An unknown type returns
        // false, and so does a known type with no element in that category.
        List<UIProduceCheckerElement> lElements = GetElementsWithCategory(_eType, _nCategoryType);
        if (lElements == null)
        {
            Debug.LogError("((( Can not find info ))) Type : eCRAFTTYPE.UNKNOWN");
            return false;
        }

        bool bHasChanged = false;
        // Every element is refreshed even after one returns true, so all their flags are brought
        // up to date.
        for(int i = 0; i < lElements.Count; i++)
        {
            if (lElements[i].Refresh())
            {
                bHasChanged = true;
            }
        }

        return bHasChanged;
    }

    /// <summary>
    /// Same as the overload above, but over every element of the type.
    /// </summary>
    public bool RefreshCertainType(CRAFT.eCRAFTTYPE _eType)
    {
        List<UIProduceCheckerElement> lElements = GetElements(_eType);
        if (lElements == null)
        {
            Debug.LogError("((( Can not find info ))) Type : eCRAFTTYPE.UNKNOWN");
            return false;
        }

        bool bHasChanged = false;
        for (int i = 0; i < lElements.Count; i++)
        {
            if (lElements[i].Refresh())
            {
                bHasChanged = true;
            }
        }

        return bHasChanged;
    }

    /// <summary>
    /// A negative category (the default) checks the whole type, while zero or more filters by that
    /// category. Returns true at the first element whose last Refresh found enough materials,
    /// skipping epic swords that are owned or have a higher one owned.
    /// </summary>
    public bool GetValidation(CRAFT.eCRAFTTYPE _eType, int _nCategory = -1)
    {
        List<UIProduceCheckerElement> lElements = null;
        if (_nCategory < 0)
        {
            lElements = GetElements(_eType);
        }
        else
        {
            lElements = GetElementsWithCategory(_eType, _nCategory);
        }

        if (lElements == null) { return false; }

        for (int i = 0; i < lElements.Count; i++)
        {
            if (lElements[i].m_bHasMaterial)
            {
                if(_eType == CRAFT.eCRAFTTYPE.EPICSWORD && (lElements[i].m_bHasUpperOwn || lElements[i].m_bHasAlreadyOwn))
                {
                    continue;
                }

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same selection and skip rules as GetValidation, but counts the qualifying elements.
    /// Example: with _eType EPICSWORD and three elements that have materials, one of them already
    /// owned, the result is 2.
    /// </summary>
    public int GetValidationCount(CRAFT.eCRAFTTYPE _eType, int _nCategory = -1)
    {
        List<UIProduceCheckerElement> lElements = null;
        if (_nCategory < 0)
        {
            lElements = GetElements(_eType);
        }
        else
        {
            lElements = GetElementsWithCategory(_eType, _nCategory);
        }

        if (lElements == null) { return 0; }

        int nCount = 0;


        for (int i = 0; i < lElements.Count; i++)
        {
            if (lElements[i].m_bHasMaterial)
            {
                if (_eType == CRAFT.eCRAFTTYPE.EPICSWORD && (lElements[i].m_bHasUpperOwn || lElements[i].m_bHasAlreadyOwn))
                {
                    continue;
                }

                nCount++;
            }
        }
        return nCount;
    }

    /// <summary>
    /// Returns null for a type with no list. Callers then return false or 0, or abort their pass.
    /// </summary>
    private List<UIProduceCheckerElement> GetElements(CRAFT.eCRAFTTYPE _eType)
    {
        List<UIProduceCheckerElement> lElements = null;
        if (m_dicChecked.TryGetValue(_eType, out lElements))
        {
            return lElements;
        }
        Debug.Log("Can not find element : Type : ");
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so changing the result leaves m_dicChecked as it is; the
    /// elements themselves are shared.
    /// </summary>
    private List<UIProduceCheckerElement> GetElementsWithCategory(CRAFT.eCRAFTTYPE _eType, int _nCategoryType)
    {
        List<UIProduceCheckerElement> lElements = GetElements(_eType);
        if (lElements == null)
        {
            Debug.LogError("GetElementsWithCategory is null : Category Type : ");
            return null;
        }

        List<UIProduceCheckerElement> lResult = new List<UIProduceCheckerElement>();

        for(int i = 0 ; i < lElements.Count; i++)
        {
            if(lElements[i].CATEGORY == _nCategoryType)
            {
                lResult.Add(lElements[i]);
            }
        }

        return lResult;
    }

    /// <summary>
    /// With a category above zero, only the element with that category and UID decides. With zero
    /// or below, any element of the type with its materials gives true, and _nUID is ignored. An
    /// epic sword that is owned, or has a higher one owned, never counts, as in GetValidation.
    /// </summary>
    public bool IsPossibleToCraft(CRAFT.eCRAFTTYPE _eCraftType, int _nCategoryType = -1, int _nUID = -1)
    {
        List<UIProduceCheckerElement> lElements = GetElements(_eCraftType);
        if (lElements == null)
        {
            return false;
        }

        for (int i = 0; i < lElements.Count; i++)
        {
            if(_nCategoryType > 0)
            {
                if (lElements[i].CATEGORY == _nCategoryType)
                {
                    if(lElements[i].m_nUID == _nUID)
                    {
                        if (_eCraftType == CRAFT.eCRAFTTYPE.EPICSWORD && (lElements[i].m_bHasUpperOwn || lElements[i].m_bHasAlreadyOwn))
                        {
                            return false;
                        }
                        // The first element matching both category and UID decides, even when it
                        // has no materials; later elements are not checked.
                        return lElements[i].m_bHasMaterial;
                    }
                }
            }
            else
            {
                if(lElements[i].m_bHasMaterial)
                {
                    if (_eCraftType == CRAFT.eCRAFTTYPE.EPICSWORD && (lElements[i].m_bHasUpperOwn || lElements[i].m_bHasAlreadyOwn))
                    {
                        continue;
                    }
                    return true;
                }
            }
        }

        // Reached when no element matched, or when every element with materials was a skipped epic
        // sword.
        return false;
    }


    /// <summary>
    /// Searches only the given type's list and returns the first element with that UID, or null. A
    /// type missing from the map logs an error and also returns null.
    /// </summary>
    public UIProduceCheckerElement GetElement(CRAFT.eCRAFTTYPE _eCraftType, int _nUID)
    {
        if (!m_dicChecked.ContainsKey(_eCraftType))
        {
            Debug.LogError("There is no key in m_dicChecked. _eCraftType : " + _nUID.ToString() + ", _nUID : " + _nUID.ToString());
            return null;
        }

        List<UIProduceCheckerElement> lElements = m_dicChecked[_eCraftType];
        for(int i = 0; i < lElements.Count; i++)
        {
            if (lElements[i].m_nUID == _nUID)
            {
                return lElements[i];   
            }
        }

        return null;
    }


    /// <summary>
    /// After this, any method that looks up the map would throw a NullReferenceException.
    /// </summary>
    public void DestroyClass()
    {
        m_dicChecked = null;
    }
}

/// <summary>
/// Holds the craftable state of one recipe. It is created with only its UID and category, gets its
/// CraftInfo from CheckElement, and recomputes its flags on each Refresh.
/// </summary>
public class UIProduceCheckerElement
{
    public int m_nUID = 0;
    private int m_nCategoryType;
    /// <summary>
    /// Result of the material test in the last Refresh that reached that step. An owned epic sword
    /// skips the step, which leaves this at its previous value.
    /// </summary>
    public bool m_bHasMaterial;
    public bool m_bHasAlreadyOwn;
    /// <summary>
    /// True when a recipe of the same epic-sword group with a higher UID is in the inventory.
    /// </summary>
    public bool m_bHasUpperOwn;
    private CraftInfo m_cCraftInfo;
    /// <summary>
    /// Same-type, same-category recipes, fetched on the first epic-sword Refresh and reused after
    /// that.
    /// </summary>
    private List<CraftInfo> m_lSameGroup = null;

    public UIProduceCheckerElement()
    {
        // Category -1 makes CATEGORY log an error when it is read.
        m_nCategoryType = -1;
        m_bHasMaterial = false;
        m_bHasAlreadyOwn = false;
        m_bHasUpperOwn = false;
    }

    public UIProduceCheckerElement(int _nID, int _nCategoryType)
    {
        m_nUID = _nID;
        m_nCategoryType = _nCategoryType;
        m_bHasMaterial = false;
        m_bHasAlreadyOwn = false;
        m_bHasUpperOwn = false;
    }

    public int CATEGORY
    {
        get
        {
            // The negative value is still returned after logging, and callers compare it as it is.
            if (m_nCategoryType < 0)
            {
                Debug.LogError("Category Type is invalid : ");
            }
            return m_nCategoryType;
        }
    }

    /// <summary>
    /// Must run before Refresh can work; without a bound CraftInfo, Refresh logs and returns false.
    /// </summary>
    public bool CheckElement(CraftInfo _cCraftInfo)
    {
        m_cCraftInfo = _cCraftInfo;
        return Refresh();
    }

    public bool Refresh()
    {
        if (m_cCraftInfo == null)
        {
            Debug.LogError("m_cCraftInfo is null");
            return false;
        }

        bool bFoundAlready = false;
        // Only epic swords check ownership; other types go straight to the material test.
        if (m_cCraftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.EPICSWORD)
        {
            if(m_lSameGroup == null)
            {
                m_lSameGroup = ManagerBase<CraftManager>.getInstance().GetListWithType(m_cCraftInfo.m_eCraftType, m_cCraftInfo.m_nCateroryType);
            }

            // Scans group members with a higher UID in list order and stops at the first one that
            // is owned. Example: recipe 100 in a group of 100, 101 and 102 with 102 owned checks
            // 101, then 102, and sets m_bHasUpperOwn.
            for (int i = 0; i < m_lSameGroup.Count; i++)
            {
                if (m_cCraftInfo.m_nUID < m_lSameGroup[i].m_nUID)
                {
                    if (ExistingItem(m_lSameGroup[i]))
                    {
                        m_bHasUpperOwn = true;
                        bFoundAlready = true;
                        break;
                    }
                    else
                    {
                        m_bHasUpperOwn = false;
                    }
                }
            }

            if (ExistingItem(m_cCraftInfo))
            {
                m_bHasAlreadyOwn = true;
                bFoundAlready = true;
            }
            else
            {
                m_bHasAlreadyOwn = false;
            }
        }

        // An owned item returns false without testing materials, so the return value means
        // craftable now, which CheckAll and RefreshCertainType rely on.
        if (bFoundAlready)
        {
            return false;
        }
        else
        {
            m_bHasMaterial = m_cCraftInfo.IsEnoughMaterial();
            return m_bHasMaterial;
        }
    }

    /// <summary>
    /// Checks inventory counts for every UID from the recipe's UID up to m_nMaxGradeItemUID
    /// inclusive. Example: UID 100 with a max of 103 checks 100, 101, 102 and 103, while a max
    /// below the UID checks nothing and returns false.
    /// </summary>
    private bool ExistingItem(CraftInfo _cInfo)
    {
        bool isExisting = false;
        for (int j = _cInfo.m_nUID; j <= _cInfo.m_nMaxGradeItemUID; j++)
        {
            int count = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(j);
            if (count > 0)
            {
                isExisting = true;
                break;
            }
        }

        return isExisting;
    }
}
