/*
 * Shows the hero-management inventory as pages of 15 slots laid out 5 across and 3 down, and
 * handles buying extra inventory pages. Slot 0 is a template that is cloned once into the grid.
 * TabSortRefresh drives every redraw: it sets the page and tab, runs Init to lock or number the
 * slots, loads all items from InvenItemManager into m_dicItemList, reorders them with SetSortList,
 * then fills the visible slots with the items that pass the tab or enchant filter and fall on the
 * current page. m_eCurListItemType, m_nPageNum and m_eSortType are shared by paging, sorting,
 * locking and the page-expansion cost lookup, so the tab must be set before Init runs. Buying a
 * page runs OnExInvenPage, then OnExSlot, then the network reply EndExSlot, which redraws through
 * Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIInventoryItemList : MonoBehaviour 
{
    public enum eItemListType
    {
        ILT_NONE  = -1,
        ILT_EQUIPMENT,
        /// <summary>
        /// ILT_ITEM has the same value, 0, as ILT_EQUIPMENT, so a tab index of 0 matches both
        /// names.
        /// </summary>
        ILT_ITEM = ILT_EQUIPMENT,
        ILT_SOUL_ARMOR,
        ILT_HERO_MANAGE_MAX,
        ILT_JEWEL = 100,
    }

    /// <summary>
    /// Index 0 must already be set, because MakeItemListSlot clones it. After that, the list holds
    /// the template plus one entry for each clone that carries a UIItemSlot.
    /// </summary>
    public List<UIItemSlot> m_cItemSlotList = new List<UIItemSlot>();
    /// <summary>
    /// Keeps MakeItemListSlot from cloning the grid a second time on later Init calls.
    /// </summary>
    bool            m_bIsMakeSlots;

    public UILabel m_lblSelectMaterial; // 재료창 선택시 나오는 재료 문구

    public UILabel m_lblItemCount; // 3/30 같은 갯수
    public GameObject m_gObjItemListRoot; // 여기에 아이템 슬롯을 넣어야 한다.
    public UIInventorySort m_cSort_Equipment;
    public UIInventorySort m_cSort_Soul;
    /// <summary>
    /// Shows the one-based page number over the page count, for example "2/10".
    /// </summary>
    public UILabel m_lblPageNum;
    [HideInInspector]
    public int m_nPageNum;
    /// <summary>
    /// Init resets this to 0. It is the page count used for tabs other than equipment and soul
    /// armor, both in the page label and in OnPage's upper bound.
    /// </summary>
    int m_nMaxPageNum;
    /// <summary>
    /// Shown instead of the slots when IsLockPage reports that the current page lies past the
    /// account's unlocked capacity.
    /// </summary>
    public GameObject m_gObjInvenLock;
    public UILabel m_lblInvenOpenCostValue;

    /// <summary>
    /// Keyed by item sequence. TabSortRefresh and ShowItemPage refill it from InvenItemManager, and
    /// SetSortList then rebuilds it in sorted order.
    /// </summary>
    private Dictionary<long, InvenItemInfo>      m_dicItemList       = new Dictionary<long, InvenItemInfo>();
    /// <summary>
    /// Holds the last value passed to ActiveSlotEffect, so repeated calls with the same value skip
    /// touching every slot.
    /// </summary>
    private bool                                 m_bActiveSlotEffect = true;

    [HideInInspector]
    public eItemListType   m_eCurListItemType  = eItemListType.ILT_NONE;
    [HideInInspector]
    public UIInventorySort.eSortType  m_eSortType         = UIInventorySort.eSortType.SORT_BATTLE_POWER;
    [HideInInspector]
    public int   m_nForcePageNum      = -1;
    [HideInInspector]
    public long  m_lSelectedItemSeq   = -1;

    /// <summary>
    /// Set by SetItemSlot to the slot index last filled. SetItemSlotDelay counts it down by one
    /// each frame.
    /// </summary>
    private int m_nSlotShowDelay;

    public UIOneButtonInstance m_BtnPageL;
    public UIOneButtonInstance m_BtnPageR;

    /// <summary>
    /// Activates the template slot and clones it 14 times under m_gObjItemListRoot, which gives a
    /// 15-slot grid matching the 15-per-page arithmetic used everywhere else.
    /// </summary>
    private void MakeItemListSlot()
    {
        m_cItemSlotList[0].gameObject.SetActive(true);

        GameObject gObjCreatedObject = null;
        UIItemSlot cItemSlot         = null;
        
        // Starts at 1 because index 0 is the template that is already in the list and already in
        // place.
        for (int i = 1; i < 15; ++i)
        {
            gObjCreatedObject = Instantiate(m_cItemSlotList[0].gameObject) as GameObject;
            gObjCreatedObject.name = string.Format("ItemSlot{0}_", i);
            // Assigning transform.parent keeps the world transform, so the local scale is reset to
            // one right after reparenting.
            gObjCreatedObject.transform.parent = m_gObjItemListRoot.transform;
            gObjCreatedObject.transform.localScale = Vector3.one;
            SetItemSlotPos(ref gObjCreatedObject, i);

            // A clone without a UIItemSlot stays in the scene but is not added to the list.
            cItemSlot = gObjCreatedObject.GetComponent<UIItemSlot>();
            if (cItemSlot != null)
                m_cItemSlotList.Add(cItemSlot);
        }
    }

    /// <summary>
    /// Columns are 116 units apart starting at x = -232, and rows go down 116 units from y = 56.
    /// For index 7: column 7 % 5 = 2 gives x = 0, and row 7 / 5 = 1 gives y = -60. Index 14 lands
    /// at (232, -176).
    /// </summary>
    void SetItemSlotPos(ref GameObject _gObjTarget, int _nIdx)
    {
        _gObjTarget.transform.localPosition = new Vector3(-232f + (116f * (_nIdx % 5)), 56f + (-116 * (_nIdx / 5)), 0f);
    }

    /// <summary>
    /// Builds the grid on the first call, then resets the selection and page count for the current
    /// tab and page. It reads m_eCurListItemType through IsLockPage and GetExInvenCostInfo, so
    /// callers set the tab first.
    /// </summary>
    public void Init()
    {
        if (m_bIsMakeSlots == false)
        {
            MakeItemListSlot();
            m_bIsMakeSlots = true;
        }
        m_bActiveSlotEffect = true;

        m_lSelectedItemSeq = -1;
        m_nMaxPageNum  = 0;

        // Only the equipment and soul armor tabs can be locked, and those are also the only tabs
        // GetExInvenCostInfo has an index for.
        bool bIsLockPage = IsLockPage(m_nPageNum);

        m_gObjInvenLock.SetActive(bIsLockPage);

        if (bIsLockPage)
        {
            m_lblInvenOpenCostValue.text = string.Format("{0}",GetExInvenCostInfo(m_eCurListItemType).m_nCost);
        }
        for (int i=0;i<m_cItemSlotList.Count;i++)
        {
            // On a locked page every slot is hidden and not re-initialised, so only the lock
            // overlay and cost label show.
            m_cItemSlotList[i].gameObject.SetActive(!bIsLockPage);
            if (bIsLockPage == false)
            {
                m_cItemSlotList[i].Init();
                // For example, on page 2 slot 3 gets SlotNum 33.
                m_cItemSlotList[i].SlotNum = (15 * m_nPageNum) + i;
            }
        }
        // The material prompt uses one string for the soul armor tab and another for every other
        // tab.
        m_lblSelectMaterial.text = (m_eCurListItemType == eItemListType.ILT_SOUL_ARMOR)? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UIheromanage_TEXT_48"): MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UIheromanage_TEXT_49");
    }

    /// <summary> 갱신 </summary>
    public void Refresh()
    {
        // Redraws the current tab and page, going through the same path as a tab or page change.
        TabSortRefresh(m_eCurListItemType, m_nPageNum);
    }

    /// <summary>
    /// _nPageNum defaults to 0, so a tab switch without a page opens the first page unless
    /// m_nForcePageNum is set.
    /// </summary>
    public void TabSortRefresh(eItemListType _eListType, int _nPageNum=0)
    {
        // 인벤토리 페이지 변경시 설정
        m_nPageNum = (m_nForcePageNum >= 0) ? m_nForcePageNum : _nPageNum;
        // Page 0 disables the left button and the last page (MAX_INVEN_PAGE_COUNT - 1) disables
        // the right one. If the maximum were 1, the page-0 branch would win and the right button
        // would stay enabled.
        if (m_nPageNum == (int)0)
        {
            m_BtnPageL.EventActive = false;
            m_BtnPageR.EventActive = true;
        }
        else if (m_nPageNum == Settings.MAX_INVEN_PAGE_COUNT - 1)
        {
            m_BtnPageL.EventActive = true;
            m_BtnPageR.EventActive = false;            
        }
        else
        {
            m_BtnPageL.EventActive = true;
            m_BtnPageR.EventActive = true;            
        }       

        m_nForcePageNum = -1; // 당분간은 장착창 떠있으면 무조건 0페이지로 초기화되는걸로...

        // The page number and buttons are already updated, but without the hero management UI
        // nothing else, including the tab, changes.
        UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
        if( cUI_HeroManage == null ) return;
        cUI_HeroManage.EndDragItem(); // 드래그 중 탭 이동시 에러 방지, g일단은 이상한 곳에 열리는(좌표 0,0) 현상 초기화

        // 변경되는게 여러개일 것 같아서 일일이 쓰지 않고;
        if (m_eCurListItemType != _eListType)
        {
            // A new tab always starts in battle-power order.
            m_eSortType = UIInventorySort.eSortType.SORT_BATTLE_POWER;
            
            // 받아온 _eType이 (장비탭 || 장비탭) '그리고' 현재 _eType과 다른 _eType이면
            bool bBoolForSortButton = ((_eListType == eItemListType.ILT_EQUIPMENT || _eListType == eItemListType.ILT_SOUL_ARMOR) && true); // 장비, 소울아머
            cUI_HeroManage.m_cInventoryBag.m_gObjBtnSort_N_Cancel.SetActive(bBoolForSortButton);
            cUI_HeroManage.m_cInventoryBag.m_cOneBtnInstChoiceSell_N_Sell.EventActive = bBoolForSortButton;
        }

        // 다른 함수에서도 쓰여서 설정 부분을 몇줄 올렸다. 
        m_eCurListItemType = _eListType;

        // Runs after m_eCurListItemType is assigned, so the lock check and the cost label use the
        // new tab.
        Init();

        if (_eListType == eItemListType.ILT_EQUIPMENT || _eListType == eItemListType.ILT_SOUL_ARMOR)
        {
            // Equipment and soul armor always show the fixed page count, not m_nMaxPageNum.
            m_lblPageNum.text = string.Format("{0}/{1}", m_nPageNum + 1, Settings.MAX_INVEN_PAGE_COUNT);
        }
        else
        {
            m_lblPageNum.text = string.Format("{0}/{1}", m_nPageNum + 1, m_nMaxPageNum);
        }

        // A locked page stops here. Its slots were hidden by Init and are not filled.
        if (IsLockPage(m_nPageNum))
            return;

        // Every item is fetched here. Tab filtering happens in the loops below, not in this
        // request.
        m_dicItemList = InvenItemManager.getInstance().GetItemList(ITEMTYPE.eBASE.UNKNOWN);

        #region 아이템 테이블 캐싱

        // 아이템 테이블을 캐싱하기 위한 아이템 코드 리스트
        List<int> cListItemCode = new List<int>();

        // Contains keeps each item code in the list only once, so getItems receives distinct
        // codes.
        foreach (KeyValuePair<long, InvenItemInfo> kv in m_dicItemList)
        {
            if (!cListItemCode.Contains(kv.Value.cItem.code))
                cListItemCode.Add(kv.Value.cItem.code);
        }

        if (cListItemCode != null && cListItemCode.Count > 0)
        {
            Dictionary<int, ItemBase> _dic = ItemManager.getInstance().getItems(cListItemCode);
        }
        cListItemCode = null;

        #endregion

        // Sorting comes before counting and slot filling. SetSortList keeps only items whose info
        // is an EquipmentInfo, so the count and the slots cover just those.
        SetSortList();

        SetItemCount(_eListType);

        UserInfo cUserInfo = UserInfo.getInstance();
        InvenItemInfo cInvenItemInfo = null; // 아이템 테이블 정보
        ItemBase cItemBase = null; // 아이템 우측에 text데이터 정보
        int nTmpCount = 0;
        int nSlotCount = 0;
        int nSlotNum = 0; // 아이템 슬롯에 


        #region 슬롯 갱신
        // Matching items are counted from 1, and the first m_nPageNum*15 of them are skipped. On
        // page 2, the first 30 matches raise nTmpCount to 31 and are passed over; the 31st match
        // sees 31 > 30 and goes into slot 0. On page 0 nothing is skipped.
        nTmpCount = 1;
        foreach (KeyValuePair<long, InvenItemInfo> kv in m_dicItemList)
        {
            cInvenItemInfo = kv.Value;
            cItemBase = cInvenItemInfo.getItemInfo(cInvenItemInfo.cItem.type);

            if (cItemBase == null)
                continue;

            // Equipped items never appear in the list or use up a page position.
            if (cInvenItemInfo.m_bIsEquip)
                continue;

            // In enchant mode the list is filtered by the enchant target instead of by tab. For
            // process types other than equipment enchant and item upgrade, only the target itself
            // is excluded.
            if (cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_ENCHANT)
            {
                if (kv.Key == cUI_HeroManage.m_cEnchantMgr.SeqID) // 마스터! 받은 인벤정보와 SeqID에 담긴 SeqID가 같을경우 재료아이템 표기 X
                    continue;

                switch (cUI_HeroManage.m_cEnchantMgr.m_eProcessType)
                {
                    case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
                    case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                        // The kind of material follows the target's kind: an AVATAR target lists
                        // only AVATAR items, and any other target lists only EQUIPMENT items.
                        if (cUI_HeroManage.m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
                        { // 소울아머는 소울아머만
                            if (cItemBase.m_eBaseType != ITEMTYPE.eBASE.AVATAR)
                                continue;
                        }
                        else
                        { // 장비는 장비만..
                            if (cItemBase.m_eBaseType != ITEMTYPE.eBASE.EQUIPMENT)
                                continue;
                        }
                        break;
                }
            }
            else
            {
                // Outside enchant mode, an item's m_nInvenTabIdx must equal the current tab's enum
                // value.
                if (cItemBase.m_nInvenTabIdx != (int)m_eCurListItemType)
                    continue;
            }

            if (nTmpCount <= m_nPageNum * 15) // 페이지에서 읽어들일 수 있는 시작 카운터보다 낮으면 무시한다.
            {
                ++nTmpCount;
                continue;
            }
            else
            {
                // m_bNew is set from whether the user's m_Identified_Inven_List contains this
                // sequence. The && true does not change the value.
                cInvenItemInfo.m_bNew = (cUserInfo.m_Identified_Inven_List.Contains(cInvenItemInfo.m_lSequence) && true);

                // 슬롯에 아이템 정보 세팅
                if (!SetItemSlot(nSlotCount, cInvenItemInfo))
                    continue;
                
                // Slots whose item is already in the enchant or upgrade material list are marked
                // selected. For an AVATAR target, the class bonus image shows when the target is
                // not limited for the material's class.
                if (cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_ENCHANT)
                { 
                    switch (cUI_HeroManage.m_cEnchantMgr.m_eProcessType)
                    {
                        case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
                        case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                            if (cUI_HeroManage.m_cEnchantMgr.m_cEnchant_Equipment != null)
                            {
                                for (int j = 0; j < cUI_HeroManage.m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList.Count; ++j)
                                {
                                    UIEnchant_Material cMaterial = cUI_HeroManage.m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[j];
                                    // ItemSeq was just assigned by SetItemSlot, so this compares
                                    // the item now in the slot.
                                    if (cMaterial.m_cItemSlot.ItemSeq == m_cItemSlotList[nSlotCount].ItemSeq)
                                    {
                                        // 강화/승급에서부터 받아온 리스트에 있으면 해당 슬롯은 사용중 플래그
                                        m_cItemSlotList[nSlotCount].IsSelected = true;

                                        if (cUI_HeroManage.m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
                                            m_cItemSlotList[nSlotCount].m_cEquipmentType.ShowClassBonusImg(!cUI_HeroManage.m_cEnchantMgr.m_cTargetItemBase.isLimitClass(m_cItemSlotList[nSlotCount].m_cItemBase.m_eLimitClass));
                                        else
                                            m_cItemSlotList[nSlotCount].m_cEquipmentType.ShowClassBonusImg(false);
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }

                // nSlotCount only advances when SetItemSlot succeeds, so an item with no ItemBase
                // does not leave a gap in the grid.
                ++nSlotNum;
                ++nSlotCount;

                // Stops after 15 filled slots. Any unfilled slots keep the empty state Init gave
                // them.
                if (nSlotCount >= 15)
                    break;

            }
        }

        if (cUI_HeroManage != null)
        {
            // Usability is marked against the selected hero's class. If that hero is not found,
            // IsPossibleEquip keeps its previous values.
            HeroInfo cHeroInfo = HeroManager.getInstance().getItem<HeroInfo>(UI_Manager.Instance.GetSelectCharUID(), null);
            if (cHeroInfo != null)
                CheckPossibleEquipState(cHeroInfo.m_eClassType);
        }

        // Once the equipment enchant reports m_bAfterMax, every unselected filled slot is disabled
        // through EquipmentMaterialList.
        if(cUI_HeroManage.m_cEnchantMgr != null)
            if (cUI_HeroManage.m_cEnchantMgr.m_eProcessType == UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT)
                if (cUI_HeroManage.m_cEnchantMgr.m_cEnchant_Equipment.m_bAfterMax)
                    EquipmentMaterialList();

        #endregion

        // Runs last so that choice-sell mode is re-applied to the freshly filled slots.
        InitChoiceSell();
    }

    /// <summary>
    /// Opens the page that holds the item with sequence _lSeq. If _eType is not equipment or soul
    /// armor, the tab is taken from the item's own m_nInvenTabIdx. A missing item or ItemBase
    /// returns without changing the view.
    /// </summary>
    public void ShowItemPage(int _lSeq, eItemListType _eType = eItemListType.ILT_NONE)
    {
        ItemBase cItemBase       = null; 
        InvenItemInfo cItemInfo  = null;        
        InvenItemManager cManager = InvenItemManager.getInstance();

        
        if (_eType != eItemListType.ILT_EQUIPMENT && _eType != eItemListType.ILT_SOUL_ARMOR)
        {
            cItemInfo = cManager.getValueWithKey(_lSeq);

            if (cItemInfo == null)
                return;

            cItemBase = cItemInfo.getItemInfo(cItemInfo.cItem.type);

            if (cItemBase == null)
                return;

            _eType = (eItemListType)cItemBase.m_nInvenTabIdx;
        }

        m_dicItemList = cManager.GetItemList(ITEMTYPE.eBASE.UNKNOWN);
        // Uses the same sort as the display, so the position counted below matches the slot order
        // TabSortRefresh builds for the current m_eSortType.
        SetSortList();

        int nTmpCount = 0;
        // Counts the non-equipped items of the tab that come before the target. If the target is
        // not found, the loop runs to the end and the count is the total.
        foreach (KeyValuePair<long, InvenItemInfo> kv in m_dicItemList)
        {
            if (kv.Value.m_bIsEquip)
                continue;

            cItemBase = kv.Value.getItemInfo(kv.Value.cItem.type);

            if (cItemBase == null)
                continue;

            if (cItemBase.m_nInvenTabIdx != (int)_eType)
                continue;

            if (_lSeq != kv.Key)
                ++nTmpCount;
            else
                break;
        }

        // With 36 items before the target, 36 / 15 = 2, so the third page (index 2) opens.
        int nPage = nTmpCount / 15;

        TabSortRefresh(_eType, nPage);
    }

    // 강화에서 받아온 리스트에 있으면 해당 슬롯은 사용중 플래그
    public void SoulArmorMaterialList()
    {
        int i = 0, j;
        bool bTmpUseForCheck = false;
        //입력받은 값
        InvenItemInfo cItemInfo = null;
        InvenItemManager _manager = InvenItemManager.getInstance();

        UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cUI_HeroManage == null)
            return;

        List<SkillInfo> cSkillList_Base = cUI_HeroManage.m_cEnchantMgr.m_cTargetInvenItemInfo.getSoulSkillList(false); 
        List<SkillInfo> cSkillList_Tmp = null; 

        // A slot stays enabled only if, at some index, its skill UID equals the target's and the
        // target's skill there is below m_shMaxLevel. Example: target [A lv3/5, B lv5/5] and
        // candidate [A, C] stays enabled at index 0, while candidate [C, B] is disabled because B
        // is at max.
        for (i = 0; i < m_cItemSlotList.Count; ++i)
        {
            if (m_cItemSlotList[i].ItemSeq <= 0)
                continue;

            if (m_cItemSlotList[i].IsSelected)
                continue;

            if (m_cItemSlotList[i].IsPossibleEquip)
            {
                cItemInfo = _manager.getValueWithKey(m_cItemSlotList[i].ItemSeq);
                if (cItemInfo == null)
                    continue;

                bTmpUseForCheck = false;

                cSkillList_Tmp = cItemInfo.getSoulSkillList(false);

                for (j = 0; j < cSkillList_Tmp.Count; ++j)
                {
                    // Comparison stops at the shorter of the two skill lists.
                    if (cSkillList_Base.Count <= j) // 아래 비교에서 Out of index오류 대문.
                        break;

                    if (cSkillList_Tmp[j].m_nUID != cSkillList_Base[j].m_nUID) // 1번 재료의 스킬UID와 비교대상의 스킨 UID가 일치하지 않을 경우
                        continue;

                    if (cSkillList_Base[j].m_shMaxLevel > cSkillList_Base[j].m_shLevel) // 최대레벨보다 남은 옵션일 경우
                        bTmpUseForCheck = true;

                    if (bTmpUseForCheck)
                        break;
                }
            }
            else
            {
                // A slot the hero cannot equip is always disabled.
                bTmpUseForCheck = false;
            }
            m_cItemSlotList[i].SetDisableSlotState(!bTmpUseForCheck);
        }
    }

    /// <summary>
    /// Disables every filled slot that is not already selected, so only chosen materials stay
    /// active.
    /// </summary>
    public void EquipmentMaterialList()
    {
        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            if (m_cItemSlotList[i].ItemSeq <= 0)
                continue;

            if (m_cItemSlotList[i].IsSelected)
                continue;

            m_cItemSlotList[i].SetDisableSlotState(true);
        }
    }

    // 재료창 모두 보기
    public void SetSelectMaterialStateInit()
    {
        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            m_cItemSlotList[i].SetDisableSlotState(false);
        }
    }

    /// <summary>
    /// Counts the non-equipped items in the already sorted m_dicItemList whose tab index equals
    /// m_eCurListItemType, ignoring the enchant filter.
    /// </summary>
    private void SetItemCount(eItemListType _eListType)
    {
        int nCount = 0;
        InvenItemInfo cItemInfo = null; // 아이템 테이블 정보
        ItemBase cItemBase = null; // 아이템 우측에 text데이터 정보

        foreach (KeyValuePair<long, InvenItemInfo> kv in m_dicItemList)
        {
            cItemInfo = kv.Value;
            if (cItemInfo == null)
                continue;

            if (cItemInfo.m_bIsEquip)
                continue;

            cItemBase = cItemInfo.getItemInfo(cItemInfo.cItem.type);

            if (cItemBase == null)
                continue;

            if (cItemBase.m_nInvenTabIdx != (int)m_eCurListItemType)
                continue;

            ++nCount;
        }

        // Only the equipment and soul armor tabs write the label, against invenSlot and soulSlot.
        // For other tabs the label keeps its previous text.
        switch (m_eCurListItemType)
        {
            case eItemListType.ILT_EQUIPMENT:
                m_lblItemCount.text = string.Format("{0}/{1}", nCount, UserInfo.getInstance().m_cAccountInfo.invenSlot);
                break;
            case eItemListType.ILT_SOUL_ARMOR:
                m_lblItemCount.text = string.Format("{0}/{1}", nCount, UserInfo.getInstance().m_cAccountInfo.soulSlot);
                break;
        }
    }

    /// <summary>
    /// Returns false without touching the slot when the item has no ItemBase. TabSortRefresh then
    /// reuses the same slot index for the next item.
    /// </summary>
    public bool SetItemSlot(int _nSlotNum, InvenItemInfo _cItemInfo)
    {
        ItemBase cItemBase = _cItemInfo.getItemInfo(_cItemInfo.cItem.type);
        if (cItemBase == null)
            return false;

        m_cItemSlotList[_nSlotNum].IsEquipParts = false;

        // Records the slot index for SetItemSlotDelay, so slot n would wait n frames.
        m_nSlotShowDelay = _nSlotNum;
        // The info is passed by ref, so SetEquipTeamInfo receives whatever SetItemSlot leaves in
        // _cItemInfo.
        m_cItemSlotList[_nSlotNum].SetItemSlot(ref _cItemInfo);

        m_cItemSlotList[_nSlotNum].m_cEquipmentType.SetEquipTeamInfo(_cItemInfo);

        return true;
    }

    /// <summary>
    /// Waits one frame for each step of the shared m_nSlotShowDelay counter before filling the
    /// slot. Overlapping runs all decrement the same field.
    /// </summary>
    IEnumerator SetItemSlotDelay(int _nSlotNum, InvenItemInfo _cItemInfo)
    {
        while (m_nSlotShowDelay > 0)
        {
            --m_nSlotShowDelay;
            
            yield return null;
        }

        m_cItemSlotList[_nSlotNum].SetItemSlot(ref _cItemInfo);
    }

    /// <summary>
    /// Applies the slot effect to all 15 slots only when the value actually changes.
    /// </summary>
    public void ActiveSlotEffect(bool _bActive)
    {
        if (m_bActiveSlotEffect == _bActive)
            return;

        m_bActiveSlotEffect = _bActive;

        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            m_cItemSlotList[i].ShowSlotEffect(_bActive);
        }
    }

    /// <summary>
    /// Page p is locked when 15*(p+1) exceeds the capacity. With invenSlot = 30, pages 0 and 1 are
    /// open and page 2 (45 &gt; 30) is locked. Other tabs are never locked.
    /// </summary>
    private bool IsLockPage(int _nPageNum)
    {
        bool bReturn = false;

        switch (m_eCurListItemType)
        {
           case eItemListType.ILT_EQUIPMENT:// 장비페이지
               bReturn = ((15 * (_nPageNum + 1)) > UserInfo.getInstance().m_cAccountInfo.invenSlot && true);
               break;
            case eItemListType.ILT_SOUL_ARMOR:// 소울아머페이지
               bReturn = ((15 * (_nPageNum + 1)) > UserInfo.getInstance().m_cAccountInfo.soulSlot && true);
               break;
            default:
               break;
        }

        return bReturn;
    }

    /// <summary>
    /// Opens the sort picker for the current tab. Other tabs have no picker.
    /// </summary>
    public void OnSort()
    {
        switch (m_eCurListItemType)
        {
            case eItemListType.ILT_EQUIPMENT:// 장비페이지
                m_cSort_Equipment.ShowSortList();
                break;
            case eItemListType.ILT_SOUL_ARMOR:// 소울아머페이지
                m_cSort_Soul.ShowSortList();
                break;
            default:
                break;
        }
    }

    #region Sort
    // 강화나 승급에서 받아온 경우 미리 위치 조절하기 위해 필요. 이런 경우가 없다면 SetSortList의 마지막 SortAsc 위치에서 바아로 사용해도 될듯
    private void SetSortList()
    {
        // 현재영웅의 클래스 타입.
        var eClassType = COMMONTYPE.eCLASS.ALL;

        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
        {
            // The selected character's class is used. Outside the hero
            // manage screen the class stays ALL.
            HeroInfo cHeroInfo = HeroManager.getInstance().getItem<HeroInfo>(UI_Manager.Instance.GetSelectCharUID(), null);
            if (cHeroInfo != null)
                eClassType = cHeroInfo.m_eClassType;
        }
        
        // In battle-power order, items the hero's class can use come first and class-limited ones
        // follow, each group sorted separately.
        var list_inUse =  new List<KeyValuePair<long, InvenItemInfo>>();
        var list_nonUse = new List<KeyValuePair<long, InvenItemInfo>>();

        foreach (KeyValuePair<long, InvenItemInfo> kv in m_dicItemList)
        {
            var _info = kv.Value;
            _info._equipmentInfo = _info.getItemInfo(_info.cItem.type) as EquipmentInfo;

            if (_info._equipmentInfo == null)
                continue;

            // 공격력 순 정렬일때만 목록 분리.
            if (m_eSortType == UIInventorySort.eSortType.SORT_BATTLE_POWER)
            {
                if (_info._equipmentInfo.isLimitClass(eClassType))
                {
                    list_nonUse.Add(kv);
                }
                else
                {
                    list_inUse.Add(kv);
                }
            }
            else // 그 외에는 리스트를 그대로 사용.
            {
                list_nonUse.Add(kv);
            }
        }

        // BattlePower로 SortAsc
        if (m_eSortType == UIInventorySort.eSortType.SORT_BATTLE_POWER)
        {
            // List.Sort is not stable, so items with equal scores have no fixed relative order.
            list_inUse.  Sort((first, second) => Sort_Compare_BattlePower(first.Value, second.Value, eClassType));
            list_nonUse. Sort((first, second) => Sort_Compare_BattlePower(first.Value, second.Value, eClassType));

            // The dictionary is cleared and refilled in sorted order. TabSortRefresh and
            // ShowItemPage then walk it with foreach to place and count items.
            m_dicItemList.Clear();

            for (int i = 0; i < list_inUse.Count; ++i)
                m_dicItemList.Add(list_inUse[i].Key, list_inUse[i].Value);

            for (int i = 0; i < list_nonUse.Count; ++i)
                m_dicItemList.Add(list_nonUse[i].Key, list_nonUse[i].Value);
        }
        else // 나머지는 셀렉트로 SortAsc
        {
            // Other sort types put every item in one list and sort it with Sort_Compare_Select.
            list_nonUse.Sort((first, second) => Sort_Compare_Select(first.Value, second.Value));

            m_dicItemList.Clear();

            for (int i = 0; i < list_nonUse.Count; ++i)
                m_dicItemList.Add(list_nonUse[i].Key, list_nonUse[i].Value);   
        }
    }

    /// <summary>
    /// Sorts by total item score, highest first. For scores 120 and 90 this returns -1, so 120
    /// comes first.
    /// </summary>
    private int Sort_Compare_BattlePower( InvenItemInfo _first, InvenItemInfo _second, COMMONTYPE.eCLASS _eClassType )
    {
        if (_first.getTotalItemScore() < _second.getTotalItemScore())
        {
             return 1;    
        }
        else if (_first.getTotalItemScore() > _second.getTotalItemScore())
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Gain area, grade, enchant grade and equip type sort in descending order, and attribute sorts
    /// in ascending order. Ties fall through to a descending UID comparison.
    /// </summary>
    private int Sort_Compare_Select(InvenItemInfo _first, InvenItemInfo _second)
    {
        var equeipInfo1 = _first.getItemInfo(_first.cItem.type) as EquipmentInfo;
        var equeipInfo2 = _second.getItemInfo(_second.cItem.type) as EquipmentInfo;

        // If either item is not an EquipmentInfo, the pair is treated as equal.
        if (equeipInfo1 == null || equeipInfo2 == null)
            return 0;

        switch (m_eSortType)
        {
            case UIInventorySort.eSortType.SORT_GAIN_AREA:
                if (equeipInfo1.m_nGainArea < equeipInfo2.m_nGainArea)
                {
                    return 1;
                }
                else if (equeipInfo1.m_nGainArea > equeipInfo2.m_nGainArea)
                {
                    return -1;
                }
                break;
            case UIInventorySort.eSortType.SORT_GRADE:
                if (equeipInfo1.m_eGrade < equeipInfo2.m_eGrade)
                {
                    return 1;
                }
                else if (equeipInfo1.m_eGrade > equeipInfo2.m_eGrade)
                {
                    return -1;
                }
                break;
            case UIInventorySort.eSortType.SORT_ENCHANT:
                if (equeipInfo1.m_nEnchantGrade < equeipInfo2.m_nEnchantGrade)
                {
                    return 1;
                }
                else if (equeipInfo1.m_nEnchantGrade > equeipInfo2.m_nEnchantGrade)
                {
                    return -1;
                }
                break;
            case UIInventorySort.eSortType.SORT_PARTS:
                if (equeipInfo1.m_eEquipType < equeipInfo2.m_eEquipType)
                {
                    return 1;
                }
                else if (equeipInfo1.m_eEquipType > equeipInfo2.m_eEquipType)
                {
                    return -1;
                }
                break;
            case UIInventorySort.eSortType.SORT_ATTRIBUTE:    

                // Attribute 0 is mapped to 99 so it sorts after every other attribute. Values 0, 2
                // and 1 become 99, 2 and 1, which orders them 1, 2, then 0.
                int nAttribute1 = (int)equeipInfo1.m_eAttr == 0 ? 99 : (int)equeipInfo1.m_eAttr;
                int nAttribute2 = (int)equeipInfo2.m_eAttr == 0 ? 99 : (int)equeipInfo2.m_eAttr;

                if (nAttribute1 < nAttribute2)
                    return -1;
                else if (nAttribute1 > nAttribute2)
                {
                    return 1;
                }
                break;
            default:
                // An unlisted sort type returns 0 directly, with no UID tiebreak.
                return 0;
        }

        return Sort_Compare_UID(equeipInfo1.m_nUID, equeipInfo2.m_nUID);
    }

    // UID타입
    private int Sort_Compare_UID(int _nFirstUID, int _nSecondUID)
    {
        if (_nFirstUID < _nSecondUID)
        {
             return 1;    
        }
        else if (_nFirstUID > _nSecondUID)
        {
            return -1;
        }

        return 0;
    }
    #endregion

    #region Event

    /// <summary>
    /// The tab button's m_nBtnIdx is cast straight to eItemListType, so button indices must match
    /// the enum values.
    /// </summary>
    private void OnChangeTab(GameObject _gObjsender)
    {
        UIImageTabButtonInstance cUIImageTabButtonInstance = _gObjsender.GetComponent<UIImageTabButtonInstance>();
        if (cUIImageTabButtonInstance != null)
        {
            TabSortRefresh((eItemListType)cUIImageTabButtonInstance.m_nBtnIdx);

        // 탭을 바꿀때마다 강화 및 전투력 비교 갱신
            if (cUIImageTabButtonInstance.m_nBtnIdx == (int)eItemListType.ILT_EQUIPMENT ||
                cUIImageTabButtonInstance.m_nBtnIdx == (int)eItemListType.ILT_SOUL_ARMOR)
            {
                UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cUI_HeroManage != null)
                {
                    // Comparison arrows are refreshed only when the hero screen has no sub-content
                    // open. The active skill info is updated in either case.
                    if (cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_NONE)
                    {
                        CompareBattlePow(cUI_HeroManage.m_cCharTabList.GetSelectCharUID());
                    }
                    cUI_HeroManage.m_cPartsView.ShowActiveSkillInfo(cUI_HeroManage.m_eHeroManageTabState);
                }
            }
        }
    }

    /// <summary>
    /// Button index 0 goes back a page and index 1 goes forward. At either end the method returns
    /// without a redraw.
    /// </summary>
    private void OnPage(GameObject _gObjsender)
    {
        UIOneButtonInstance cOneButtonInstance = _gObjsender.GetComponent<UIOneButtonInstance>();
        if (cOneButtonInstance != null)
        {   
            switch (cOneButtonInstance.m_nBtnIndex)
            {
                case 0:
                    if (m_nPageNum > 0)
                        --m_nPageNum;
                    else
                        return;
                    break;
                case 1:
                    int nTmpPageCount = 0;
                    switch (m_eCurListItemType)
                    {
                        case eItemListType.ILT_EQUIPMENT:
                        case eItemListType.ILT_SOUL_ARMOR:
                            // Equipment and soul armor page through the fixed maximum, including
                            // locked pages, which then show the lock overlay.
                            nTmpPageCount = Settings.MAX_INVEN_PAGE_COUNT;
                            break;
                        default:
                            nTmpPageCount = m_nMaxPageNum;
                            break;
                    }


                    if (m_nPageNum < nTmpPageCount - 1)
                        ++m_nPageNum;
                    else
                        return;
                    break;
            }

            // Any other button index leaves the page unchanged but still redraws.
            TabSortRefresh(m_eCurListItemType, m_nPageNum);

            // 페이지를 바꿀때마다 강화 및 전투력 비교 갱신
            if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
            {
                UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cUI_HeroManage != null && cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_NONE)
                {
                    CompareBattlePow(cUI_HeroManage.m_cCharTabList.GetSelectCharUID());
                }
            }
        }
    }
    #endregion

    // 아이템 슬롯의 선택 플래그 초기화
    public void InitSelectedItems()
    {
        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            if (m_cItemSlotList[i].ItemSeq <= 0)
                continue;

            m_cItemSlotList[i].IsSelected = false;
            m_cItemSlotList[i].m_cEquipmentType.ShowClassBonusImg(false);
        }
    }

    // 시퀀스 ID에 해당하는 아이템 슬롯 리턴
    public UIItemSlot GetItemSlot(long _lSeqID)
    {
        if (_lSeqID <= 0)
            return null;

        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            if (m_cItemSlotList[i].ItemSeq == _lSeqID)
                return m_cItemSlotList[i];
        }

        return null;
    }

    /// <summary>
    /// In enchant mode every filled equipment slot is marked usable. Otherwise a slot is usable
    /// when its item is not class-limited for _eClass.
    /// </summary>
    public void CheckPossibleEquipState(COMMONTYPE.eCLASS _eClass)
    {
        UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

        for (int i = 0; i < m_cItemSlotList.Count; ++i)
        {
            UIItemSlot cUIItemSlot = m_cItemSlotList[i];
            // Filled slots are recognised here by ItemUID, not ItemSeq.
            if (cUIItemSlot.ItemUID <= 0)
                continue;

            if (cUIItemSlot.m_cItemBase == null)
                continue;

            if (cUIItemSlot.m_cItemBase.IsEquipmentType() == false)
                continue;

            // 강화창에서 띄운 상태라면 할 필요 없음.
            if (cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_ENCHANT)
            {
                cUIItemSlot.IsPossibleEquip = true;
            }
            else
            {
                cUIItemSlot.IsPossibleEquip = (cUIItemSlot.m_cItemBase.isLimitClass(_eClass) == false);
            }
        }
    }

    // 초기화 진행
    private void InitChoiceSell()
    {
        UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

        if (cUI_HeroManage == null)
        {
            return;
        }

        if (!cUI_HeroManage.m_cInventoryBag.m_bIsChoiceSell)
            return;

        // 필터 초기화 진행
        cUI_HeroManage.m_cInventoryBag.SetChoiceSellEnv(true);
    }

	/// <summary>
	/// Sets each usable equipment slot's arrow by comparing its total score with the item the hero
	/// wears in the same equip type. With 200 equipped, a candidate scoring 250 gets true and one
	/// scoring 150 gets false.
	/// </summary>
	public void CompareBattlePow(int _nCharUID)
	{
		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);		
		// A character not found in InvenHeroManager leaves every arrow as it was.
		if (cInvenHeroInfo == null)
			return;

        HeroInfo cHeroInfo = cInvenHeroInfo.getHeroInfo();
		InvenItemManager cInvenItemManager = InvenItemManager.getInstance();
		InvenItemInfo cCurrntInfo          = null;
		EquipmentInfo cEquipmentInfo       = null;
		int nCurVal						   = 0;
		bool bTmpChange					   = false;


		// 강화 리스트에 표시된 아이템 상대 비교
		for (int i=0;i<m_cItemSlotList.Count;i++)
		{
			UIItemSlot cItemSlot  = m_cItemSlotList[i];
			if (cItemSlot.m_cItemBase == null)
				continue;

			// 장비류 이외 제외
			if (cItemSlot.m_cItemBase.IsEquipmentType() == false)
				continue;

            // 보유하지 않은 캐릭이면 패스
            if (cHeroInfo == null)
                continue;

            // 못 입는 조건이면 패스
            if (cItemSlot.m_cItemBase.isLimitClass(cHeroInfo.m_eClassType))
                continue;
			
			cEquipmentInfo = cItemSlot.m_cItemBase as EquipmentInfo;
			if (cEquipmentInfo == null)
				continue;

			cCurrntInfo = cInvenHeroInfo.getEquipItemInfo(cEquipmentInfo.m_eEquipType);
			// An empty equip slot always gets the arrow set to true.
			if (cCurrntInfo == null) // 장비가 비어있으면 화살표만 띄움
			{
				cItemSlot.m_cEquipmentType.SetCompareArrow(true);
                continue;
			}		

			nCurVal = cInvenItemManager.getValueWithKey(cItemSlot.ItemSeq).getTotalItemScore();

		    // An equal score returns before SetCompareArrow, so the arrow keeps its previous
		    // state.
		    if (cCurrntInfo.getTotalItemScore() == nCurVal)
		        continue;

		    bTmpChange = cCurrntInfo.getTotalItemScore() < nCurVal && true;
			cItemSlot.m_cEquipmentType.SetCompareArrow(bTmpChange);
		}
	}

    /// <summary>
    /// Builds an index into CostManager.ARR_IDX_ETC_COST_INCREASE_SLOT from the current capacity.
    /// Equipment uses (invenSlot - 30) / 15, so 45 gives 1. Soul armor uses ((soulSlot - 15) / 15)
    /// + 3, so 30 gives 4.
    /// </summary>
    private CostInfo GetExInvenCostInfo(eItemListType _eType, bool _bForLog = false)
    {
        int nIndex = 0;

        // The switch reads m_eCurListItemType, not _eType. Tabs other than equipment and soul
        // armor return null.
        switch (m_eCurListItemType)
        {
            case eItemListType.ILT_EQUIPMENT:
                nIndex = (UserInfo.getInstance().m_cAccountInfo.invenSlot - 30) / 15;
                break;
            case eItemListType.ILT_SOUL_ARMOR:
                nIndex = ((UserInfo.getInstance().m_cAccountInfo.soulSlot - 15) / 15) +  3;
                break;
            default:
                return null;
        }

        // EndExSlot passes true after a purchase, which steps the index back one to look up the
        // cost of the previous step.
        if (_bForLog)
            --nIndex;

        return CostManager.getInstance().getItem<CostInfo>(0, CostManager.ARR_IDX_ETC_COST_INCREASE_SLOT[nIndex]);
    }

    /// <summary>
    /// Shows the expansion cost popup. Its confirm button calls OnExSlot, and the cancel button has
    /// no handler.
    /// </summary>
    public void OnExInvenPage(GameObject _gObjsender)
    {
        CostInfo cExCostInfo = GetExInvenCostInfo(m_eCurListItemType);
        if (cExCostInfo == null)
            return;

        string tempStr = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_TEXT_174")
			,MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_TEXT_173"),MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_TEXT_175"));

        var popup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_TEXT_36"),
            MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UITutoriallevelup_TEXT_9"), tempStr,
            cExCostInfo.m_nCost, cExCostInfo.m_eCostType);

        popup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_CANCEL")
            ,MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_TEXT_174"),
            null, OnExSlot);
    }

    /// <summary>
    /// Closes the popup, then buys only if the user can pay; otherwise it opens the shop prompt for
    /// that currency.
    /// </summary>
    public void OnExSlot(params object[] _arglist)
    {
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
        CostInfo cExCostInfo = GetExInvenCostInfo(m_eCurListItemType);
        if (cExCostInfo == null)
            return;
        
        if (UserInfo.getInstance().IsEnoughCost(cExCostInfo.m_eCostType, cExCostInfo.m_nCost))
        {
            // The success handler is registered before the packet is sent. The packet argument is
            // the tab value plus one: 1 for equipment and 2 for soul armor.
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("exSlotBuy", EndExSlot);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("exSlotBuy", (int)m_eCurListItemType + 1);
        }
        else
        {
            UI_Manager.Instance.GetOpenAskGoShopPopup(cExCostInfo.m_eCostType);
        }
    }

    /// <summary>
    /// Handles a successful purchase: logs the spend, shows a confirmation popup, redraws the list,
    /// refreshes comparison arrows and refreshes the top bar.
    /// </summary>
    public void EndExSlot(params object[] _arglist)
    {
        AudioSource btnClickSfx = sAudioManager.getInstance().EffectSoundPlay("BuyCash", true);

        // 계정제화 사용 로그( 한군데로 다 모으고 싶지만 일단 여기에도 계정제화 사용 로그 추가함)
        var _exCostInfo = GetExInvenCostInfo(m_eCurListItemType, true);
        SendLog.SL_AccountBalance((int)m_eCurListItemType + 1, _exCostInfo.m_eCostType, _exCostInfo.m_nCost);

        int nCount = 0;

		#region 상점&계정제화 사용 로그
		// Any tab other than equipment is logged as an AVATAR expansion.
		if (m_eCurListItemType == eItemListType.ILT_EQUIPMENT)
		{
			nCount = (UserInfo.getInstance().m_cAccountInfo.invenSlot - 30) / 15;
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ExpandBag(ITEMTYPE.eBASE.EQUIPMENT, nCount, _exCostInfo.m_nCost);
		}
		else
		{
			nCount = (UserInfo.getInstance().m_cAccountInfo.soulSlot - 15) / 15;
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ExpandBag(ITEMTYPE.eBASE.AVATAR, nCount, _exCostInfo.m_nCost);
		}
		#endregion

		{
			var popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
				"COMMON_TEXT_184"
				,true,string.Empty,true,true,false,"COMMON_TEXT_183",true);

		}
        // 빈 슬롯 하나 보여주기
        Refresh();

        // 잘못된 슬롯 표시하기지(현재 재화로 업데이트) 때문에 Refresh(텝이나 슬롯목록이 초기화됨)되면 표시하던 슬롯 다시 표시 되도록 변경
        // 영웅의 강한 자들이 아니라 영웅 매니지 쪽을 위해서.
        // 사실은 현재 UIInventoryItemList 스크립트를 UI마다 만들어 줘서 그렇도록.... 
        // 여튼 강한 자들쪽으로 들어가면(UI_Manager.Instance.UI_CurInstanceType와 cUI_HeroManage없음) 비교 없음.
        #region 장비 능력치 비교

        UIHeroManage cUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        // Arrows are recomputed after Refresh because the redraw replaces the slot contents.
        if (cUI_HeroManage != null)
        {
            if (cUI_HeroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_NONE)
                CompareBattlePow(cUI_HeroManage.m_cCharTabList.GetSelectCharUID());
        }
        #endregion

        // 유저의 계정제화 소모를 고려해 상단바 정보도 새로고침
        UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
    }
   
	/// <summary>
	/// Closes the common popup and ignores its arguments.
	/// </summary>
	public void OnClose(params object[] _arglist)
    {
       UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }

    /// <summary>
    /// Passes the UI references to Common.Util.Del and empties the item dictionary before dropping
    /// it.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del(ref m_lblSelectMaterial);

        Common.Util.Del(ref m_lblItemCount);

        Common.Util.Del(ref m_cItemSlotList);
        Common.Util.Del(ref m_cSort_Equipment);
        Common.Util.Del(ref m_cSort_Soul);
        Common.Util.Del(ref m_lblPageNum);

        Common.Util.Del(ref m_gObjInvenLock);
        Common.Util.Del(ref m_lblInvenOpenCostValue);

        m_dicItemList.Clear();
        m_dicItemList = null;
    }
}
