/*
 * Drives a collection screen with several sub-panels, picking one panel and filling it for the
 * catalogue category that is stored in CollectionBookManager.Type. GetCollectionItems stores the
 * category, sets the top-bar title and calls SetTitleType, which hides every panel and shows and
 * fills the matching one. Item popups come from ShowItemPopup, which records the shown item in
 * m_nItemUID. The store and craft handlers later read that UID, so the popup must be opened before
 * they run. Close and OnAdvice also branch on the shared category, and the soul armor and skill
 * info popups are loaded once under m_gObjPopupCommonRoot and reused.
 */
using UnityEngine;
using System.Collections.Generic;
public class UICollections : UIBaseInstance
{
    /// <summary>
    /// Each value is used as an index into m_cMenuType (eHEROES 0, eFORGOTTEN_RUINS 1,
    /// eAVATAR_COLLECTION 2, eITEM_COLLECTION 3), so the array's slots must follow this order.
    /// </summary>
    public enum eCOLLECTION_MENU_TYPE { eHEROES, eFORGOTTEN_RUINS, eAVATAR_COLLECTION, eITEM_COLLECTION }
    
    /// <summary>
    /// Panels indexed by eCOLLECTION_MENU_TYPE; SetTitleType casts each slot to a concrete panel
    /// class, so a slot holding the wrong component is skipped or logged as an error.
    /// </summary>
    public UICollectionBase[] m_cMenuType = null;
    /// <summary>
    /// Parent for popups loaded at runtime; the soul armor popup takes this object's layer, and the
    /// object is deactivated when ShowItemPopup cannot find an item.
    /// </summary>
    public GameObject m_gObjPopupCommonRoot = null;

    // Variables
    private eCOLLECTION_MENU_TYPE m_eMenuType;
    /// <summary>
    /// Loaded once in Awake and kept hidden until an avatar item is shown; it is closed again
    /// whenever an equipment or epic sword popup opens.
    /// </summary>
    private UISoulArmorPopup m_cSoulArmorPopup = null;
    /// <summary>
    /// Loaded on the first OnShowSkillInfoPopUp call and reused after that.
    /// </summary>
    private UIPopup_SkillInfo m_cSkillInfoPopup = null;

    /// <summary>
    /// Objects filled in by the forgotten ruins panel through a ref parameter; they are destroyed
    /// at the start of every SetTitleType so repeated opens do not stack duplicates.
    /// </summary>
    private List<GameObject> m_cChunkList = new List<GameObject>();

    /// <summary>
    /// UID of the last item shown by ShowItemPopup, set only when the lookup succeeds outside the
    /// basic hero range; OnMoveToStoreOrCraft and MoveToCraft depend on it.
    /// </summary>
    private int m_nItemUID = 0;
    /// <summary>
    /// Tab index from GetCollectionItems, handed to the item collection panel's InitTabMenu; it
    /// defaults to 0.
    /// </summary>
    private int m_nIdx = 0;

#region Override Method

    /// <summary>
    /// The instance type is assigned before base.Awake runs so it is already in place for the base
    /// setup, and then the soul armor popup is attached once.
    /// </summary>
    public override void Awake()
    {
        m_eUI_InstanceType = eUI_InstanceType.EUI_COLLECTIONS;
        base.Awake();
        
        AttachItemInfoDetailPopupCommon();
    }
    
    /// <summary>
    /// The title is refreshed from whatever category CollectionBookManager currently holds, which
    /// may be left over from an earlier GetCollectionItems call.
    /// </summary>
    public override void Open()
    {
        base.Open();
        SetTopBarTitle();
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Clears the new-item marks only for weapon, armor and avatar categories, mapping each to its
    /// equipment base type; other categories close without touching the marks.
    /// </summary>
    public override void Close()
    {
        switch (CollectionBookManager.getInstance().Type)
        {
            case CatalogueInfo.eTYPE.WEAPON:
                CollectionBookManager.getInstance().DeleteNewItemWithEquipmentType(EQUIPMENTTYPE.eBASE.WEAPON); break;
            case CatalogueInfo.eTYPE.ARMOR:
                CollectionBookManager.getInstance().DeleteNewItemWithEquipmentType(EQUIPMENTTYPE.eBASE.ARMOR); break;
            case CatalogueInfo.eTYPE.EPIC_AVATAR:
                CollectionBookManager.getInstance().DeleteNewItemWithEquipmentType(EQUIPMENTTYPE.eBASE.AVATAR); break;
        }
        base.Close();
    }
    
    public override void OpenPreUI()
    {
        // When the full-UI history stack has entries, its top entry is discarded. The collection
        // titles view opens in every case, whatever the popped value was.
        if(GlobalVariables.g_FullUIOpenList.Count > 0) {
            eUI_InstanceType uiType = GlobalVariables.g_FullUIOpenList.Pop();
        }
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_COLLECTION_TITLES, false);
    }
    
#endregion
    
#region UI Init

    /// <summary>
    /// The null guard makes the load happen once. The popup is placed at the world origin, given
    /// the root's layer on all children, and hidden until ShowItemPopup needs it.
    /// </summary>
    private void AttachItemInfoDetailPopupCommon()
    {
        if(m_cSoulArmorPopup == null) {
            GameObject objPopupCommon = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjPopupCommonRoot, "Common_UI", "SoulArmor_Popup", true);
            objPopupCommon.transform.position = Vector3.zero;
            Common.Util.setLayerRecursively(objPopupCommon, m_gObjPopupCommonRoot.layer, true);

            m_cSoulArmorPopup = objPopupCommon.GetComponent<UISoulArmorPopup>();

            objPopupCommon.SetActive(false);
        }
    }

#endregion

#region Event

    /// <summary>
    /// The category must be stored first, because OpenCategory and SetTitleType read it from
    /// CollectionBookManager; for example, GetCollectionItems(WEAPON, 2) opens the item panel on
    /// tab 2.
    /// </summary>
    public void GetCollectionItems(CatalogueInfo.eTYPE _eType, int nIdx = 0)
    {
        m_nIdx = nIdx;
        SetCollectionBackground(_eType);
        OpenCategory();
    }

    private void OpenCategory(params object[] _arglist)
    {
        SetTopBarTitle();
        SetTitleType(CollectionBookManager.getInstance().Type);
    }

    /// <summary>
    /// Maps the stored category to a string key: HEROES to "HERO", EPIC_SWORD to "EPIC_GRAVE",
    /// WEAPON, ARMOR and EPIC_AVATAR to their item type keys. Any other value falls back to
    /// "COLLECTION_TITLE".
    /// </summary>
    private void SetTopBarTitle()
    {
        string strTop = string.Empty;
        switch(CollectionBookManager.getInstance().Type) {
            case CatalogueInfo.eTYPE.HEROES: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("HERO"); break;
            case CatalogueInfo.eTYPE.EPIC_SWORD: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("EPIC_GRAVE"); break;
            case CatalogueInfo.eTYPE.WEAPON: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ITEM_TYPE_WEAPON"); break;
            case CatalogueInfo.eTYPE.ARMOR: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ITEM_TYPE_ARMOR"); break;
            case CatalogueInfo.eTYPE.EPIC_AVATAR: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ITEM_TYPE_AVATAR"); break;
            default: strTop = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COLLECTION_TITLE"); break;
        }

        UI_Manager.Instance.cTopBar.SetUI_TitleName(strTop);
        UI_Manager.Instance.cTopBar.SetTitleMark(UITopBar.eTopBarTitleType.TTT_COLLECTION);
    }
    
    /// <summary>
    /// Rebuilds the visible panel from scratch on each call. Old chunks are destroyed, every panel
    /// is hidden and this screen is activated. The switch then picks one panel; weapon and armor
    /// share the item collection panel through the flag handled after the switch.
    /// </summary>
    public void SetTitleType(CatalogueInfo.eTYPE _eType)
    {
        // 중복 생성 방지
        ClearForgottenRuinsList();
        ClearCollectionItemList();
        ClearAvatarList();
        
        // Hiding every panel first ensures only the chosen one shows; a category not handled below
        // leaves all of them hidden.
        foreach(UICollectionBase subTableType in m_cMenuType) {
            subTableType.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);

        // These flags carry weapon and armor to the shared item panel after the switch. The second
        // flag is true only for weapons.
        bool bIsItemCollection = false;
        bool bIsOpenedOnlyCurPage = false;

        switch (_eType) {
            // 영웅 컬렉션
            case CatalogueInfo.eTYPE.HEROES:
                m_eMenuType = eCOLLECTION_MENU_TYPE.eHEROES;
                // The panel is activated even if the cast below fails; RefreshInfo then simply
                // does not run.
                m_cMenuType[(int) m_eMenuType].gameObject.SetActive(true);
                UICollection_Heroes heroMenuType = m_cMenuType[(int) m_eMenuType] as UICollection_Heroes;
                
                if (heroMenuType != null) {
                    heroMenuType.RefreshInfo();
                }
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Coll_Hero");
                break;

            // 아머 컬렉션
            case CatalogueInfo.eTYPE.ARMOR:
                bIsItemCollection = true;
                // Armor passes false where weapons pass true, and this is the only difference
                // between the two item collection paths.
                bIsOpenedOnlyCurPage = false;
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Coll_Armor");
                break;

            // 무기 컬렉션
            case CatalogueInfo.eTYPE.WEAPON:
                bIsItemCollection = true;
                bIsOpenedOnlyCurPage = true;
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Coll_Weapon");
                break;

            // 코스튬 컬렉션
            case CatalogueInfo.eTYPE.EPIC_AVATAR:
                m_eMenuType =  eCOLLECTION_MENU_TYPE.eAVATAR_COLLECTION;
                m_cMenuType[(int) m_eMenuType].gameObject.SetActive(true);
                UICollection_Avatars avatarsMenuType = m_cMenuType[(int) m_eMenuType] as UICollection_Avatars;
                // If the slot is not an avatar panel, the method returns after activating it, so
                // InitTabMenu and the analytics screen log are skipped.
                if (avatarsMenuType == null) {
                    Debug.LogError("Not Implemented");
                    return;
                }

                avatarsMenuType.InitTabMenu();

                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Coll_Costume");
                break;

            // 결과물 컬렉션
            case CatalogueInfo.eTYPE.EPIC_SWORD:
                m_eMenuType = eCOLLECTION_MENU_TYPE.eFORGOTTEN_RUINS;
                m_cMenuType[(int) m_eMenuType].gameObject.SetActive(true);
                
                List<EquipmentInfo> cEpicSwordList = new List<EquipmentInfo>();
                
                // item uid
                Dictionary<int, EpicSwordInfo> cEpicSwordInfo = ManagerBase<CatalogueManager>.getInstance().getEpicSwordList();
                
                // Only the first item UID (index 0) of each non-null epic sword entry is
                // requested, so each sword contributes at most one item.
                List<int> cRequestUIDlist = new List<int>();
                foreach(KeyValuePair<int, EpicSwordInfo> item in cEpicSwordInfo) {
                    if(item.Value == null)
                        continue;
                    cRequestUIDlist.Add(item.Value.getItemUID_by_Index(0));
                }
                
                // item info
                Dictionary<int, ItemBase> cItemBaseDictionary = ManagerBase<ItemManager>.getInstance().getItems(cRequestUIDlist);
                cRequestUIDlist = null;
                // With no items returned, the panel stays active but empty, and no analytics
                // screen is logged.
                if(cItemBaseDictionary != null && cItemBaseDictionary.Count > 0) {
                    EquipmentInfo equipment = null;
                    foreach(KeyValuePair<int, ItemBase> item in cItemBaseDictionary) {
                        equipment = item.Value as EquipmentInfo;
                        // Items that are not EquipmentInfo are skipped, so the panel may receive
                        // fewer entries than there are swords.
                        if (equipment == null) continue;
                        cEpicSwordList.Add(equipment);
                    }
                    equipment = null;

                    cItemBaseDictionary.Clear();
                    cItemBaseDictionary = null;

                    UICollection_ForgottenRuinsList menuType = m_cMenuType[(int) m_eMenuType] as UICollection_ForgottenRuinsList;
                    if (menuType != null) {
                        // The chunk list is passed by ref so the panel can fill it;
                        // ClearForgottenRuinsList destroys whatever it holds on the next
                        // SetTitleType.
                        menuType.addChildChunk(ref cEpicSwordList, ref m_cChunkList);
                    }

                    cEpicSwordList.Clear();
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Coll_Relic");
                }
                break;
        }
        
        // Reached only for WEAPON or ARMOR. Both index slot 3, and the same not-implemented guard
        // as the avatar path applies.
        if (bIsItemCollection) {
            m_eMenuType = eCOLLECTION_MENU_TYPE.eITEM_COLLECTION;
            m_cMenuType[(int) m_eMenuType].gameObject.SetActive(true);
            
            UICollection_NormalItems cMenuType =  m_cMenuType[(int) m_eMenuType] as UICollection_NormalItems;
            if (cMenuType == null) {
                Debug.LogError("Not Implemented");
                return;
            }

            // Tabs are set up with the stored index before RefreshInfo fills them, both using the
            // same weapon/armor flag.
            cMenuType.InitTabMenu(bIsOpenedOnlyCurPage, m_nIdx);
            cMenuType.RefreshInfo(bIsOpenedOnlyCurPage);
        }
    }

    /// <summary>
    /// Only stores the category in the shared manager; the title, Close and OnAdvice read it back
    /// from there.
    /// </summary>
    private void SetCollectionBackground(CatalogueInfo.eTYPE _eType)
    {
        CollectionBookManager.getInstance().Type = _eType;
    }
    
    private void ClearForgottenRuinsList()
    {
        // DestroyImmediate removes each chunk at once rather than at frame end, so the new chunks
        // added in the same call do not coexist with the old ones.
        foreach(GameObject obj in m_cChunkList) {
            UnityEngine.Object.DestroyImmediate(obj);
        }
        m_cChunkList.Clear();        
    }

    private void ClearCollectionItemList()
    {
    }

    private void ClearAvatarList()
    {
    }
    
    /// <summary>
    /// Passing false returns at once without closing anything. With true, the UID decides between
    /// the basic hero popup and an item lookup.
    /// </summary>
    public void ShowItemPopup(bool _bShow, int _nUID = -1)
    {
        if (!_bShow) {
            return;
        }

        // 캐릭터 컬렉션일 때 == 기본 유닛일 때
        if (_nUID >= 0 && _nUID <= 14) {
            // UIDs 0 to 14 inclusive are treated as basic heroes and never reach the item lookup;
            // for example, UID 7 opens PT_BASIC_HERO with SetInfo(7), and m_nItemUID is left
            // unchanged.
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);
            UIPopup_Common defaultPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
            if (defaultPopup != null) {
                UIBasicHeroPopup heroPopup = (UIBasicHeroPopup)defaultPopup.ShowPopup(UIPopup_Common.ePopupType.PT_BASIC_HERO);
                if (heroPopup != null) {
                    heroPopup.SetInfo(_nUID);
                }
            }
            return;
        }

        ItemBase itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nUID);
        if (itemInfo == null) {
            // ShowPopup 실패
            m_gObjPopupCommonRoot.gameObject.SetActive(false);
            return;
        }

        // Stored before the switch so the store and craft handlers invoked from the popup buttons
        // act on this item.
        m_nItemUID = _nUID;

        // Equipment and epic swords use the common item info popup, and avatars use the soul armor
        // popup. Any other base type shows nothing beyond the recorded UID.
        switch (itemInfo.m_eBaseType) {
            case ITEMTYPE.eBASE.EQUIPMENT:
                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);
                UIPopup_Common popup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
                if (popup != null) {
                    UIPopup_ItemInfo itemInfoPopup = (UIPopup_ItemInfo)popup.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);
                    if (itemInfoPopup != null) {

                        UIMainLobby.eLobbyMenuType eType = UIMainLobby.eLobbyMenuType.NONE;

                        // Catalogue type picks the lobby building whose state gates the button: 1
                        // is the arena, 2 to 4 the daily dungeon, and 5 to 99 crafting. For
                        // example, type 3 checks DAILY_DUNGEON_EASY and wires "GET" to
                        // MoveToRaidStore. Any other value checks NONE.
                        if (itemInfo.m_shCatalogueType == 1) {
                            eType = UIMainLobby.eLobbyMenuType.ARENA_RANK;
                        }
                        else if (itemInfo.m_shCatalogueType >= 2 && itemInfo.m_shCatalogueType <= 4) {
                            eType = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY;
                        }
                        else if (itemInfo.m_shCatalogueType >= 5 && itemInfo.m_shCatalogueType < 100) {
                            eType = UIMainLobby.eLobbyMenuType.SOUL_CRAFT;
                        }
                        
                        COMMONTYPE.eBuildingState eBuildingState = Common.Util.LobbyBuildingState(eType, false);

                        // The button is offered unless the building is CLOSE; the same test is
                        // repeated in each branch below.
                        bool isButton  = (eBuildingState != COMMONTYPE.eBuildingState.CLOSE) ? true: false;

                        // A single-button layout is requested, so only listButton[0] is
                        // configured.
                        List<UIButtonModifier> listButton = itemInfoPopup.SetButtonType(UIPopup_ItemInfo.ePopupItemInfoButtonType.ONE_BUTTON);
                        
                        if (itemInfo.m_shCatalogueType == 1) {
                            if (isButton) {
                                listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GET"));
                                
                                // The handler is passed as a method name string on this object, so
                                // renaming MoveToAreanStore, MoveToRaidStore or MoveToCraft needs
                                // these strings changed too.
                                listButton[0].SetEvent(
                                    gameObject, "MoveToAreanStore",
                                    null);
                            }
                        }
                        else if (itemInfo.m_shCatalogueType >= 2 && itemInfo.m_shCatalogueType <= 4) {
                            if (isButton) {
                                listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GET"));
                                
                                listButton[0].SetEvent(
                                    gameObject, "MoveToRaidStore",
                                    null);
                            }
                        }
                        else if (itemInfo.m_shCatalogueType >= 5 && itemInfo.m_shCatalogueType < 100) {
                            if (isButton) {
                                if (itemInfo.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD) {
                                    listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GET_RELIC"));
                                }
                                else {
                                    listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Crafting_EquipmentInBtn"));
                                }
                                
                                listButton[0].SetEvent(
                                    gameObject, "MoveToCraft",
                                    null);
                            }
                        }

                        // When the building is closed, no action button is set and the close
                        // button is hidden as well.
                        if(isButton == false) {
                            itemInfoPopup.ShowCloseButton(false);
                        }
                        
                        itemInfoPopup.SetInfo(UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE, m_nItemUID);
                    }
                }
                // The soul armor popup is closed so it does not stay open alongside the item info
                // popup.
                m_cSoulArmorPopup.ClosePopup();
                break;

            case ITEMTYPE.eBASE.AVATAR:
                // Avatars bypass the common popup and show in the preloaded soul armor popup by
                // UID.
                m_cSoulArmorPopup.ShowPopup(_nUID);
                break;

            case ITEMTYPE.eBASE.EPIC_SWORD:
                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);
                UIPopup_Common cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
                if (cPopup != null) {
                    UIPopup_ItemInfo itemInfoPopup = (UIPopup_ItemInfo)cPopup.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);
                    if (itemInfoPopup != null) {
                        // Epic swords use the EPICSWORD_BUTTONS layout; only the first button is
                        // set here, labelled "GET_RELIC".
                        List<UIButtonModifier> listButton = itemInfoPopup.SetButtonType(UIPopup_ItemInfo.ePopupItemInfoButtonType.EPICSWORD_BUTTONS);

                        // Epic swords are always gated by the crafting building, whatever their
                        // catalogue type.
                        COMMONTYPE.eBuildingState eBuildingState = Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.SOUL_CRAFT, false);

                        bool isButton  = (eBuildingState != COMMONTYPE.eBuildingState.CLOSE) ? true: false;

                        if (isButton) {
                            listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GET_RELIC"));

                            listButton[0].SetEvent(
                                gameObject, "MoveToCraft",
                                null);
                        }
                        else {
                            itemInfoPopup.ShowCloseButton(false);
                        }
                        
                        // The item info popup is filled with the type that includes the epic sword
                        // level, for the item recorded in m_nItemUID.
                        itemInfoPopup.SetInfo(UIPopup_ItemInfo.ePopupItemInfoType.WITH_EPICSWORD_LEVEL, m_nItemUID);
                    }
                }
                m_cSoulArmorPopup.ClosePopup();
                break;

            default:
                break;

        }


    }

    /// <summary>
    /// Looks up the catalogue entry of the last shown item. Only the weapon and armor craft
    /// subcategories act, by calling MoveToCraft; the arena and daily dungeon store cases do
    /// nothing.
    /// </summary>
    public void OnMoveToStoreOrCraft(GameObject _gObjSender)
    {
        CatalogueInfo cInfo = ManagerBase<CatalogueManager>.getInstance().getCategoryInfo(m_nItemUID);
        if(cInfo == null) {
            Debug.LogError("No information of item.");
            return;
        }
         
        switch(cInfo.m_eSubCategory) {
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.CRAFT_WEAPON:
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.CRAFT_ARMOR:
                MoveToCraft();
                break;
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ARENA_STORE_WEAPON:
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.ARENA_STORE_ARMOR:
                break;
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_WEAPON:
            case CatalogueInfo.eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_ARMOR:
                break;
        }
    }

    /// <summary>
    /// Button target named by string in ShowItemPopup for catalogue type 1.
    /// </summary>
    public void MoveToAreanStore()
    {
        UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_ARENA);
    }

    /// <summary>
    /// Button target named by string in ShowItemPopup for catalogue types 2 to 4.
    /// </summary>
    public void MoveToRaidStore()
    {
        UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_RAID);
    }

    /// <summary>
    /// Closes the current popup, then checks the craft unlock level. Below it, the player sees a
    /// one-button notice and nothing else happens. Otherwise the craft view opens targeting
    /// m_nItemUID.
    /// </summary>
    public void MoveToCraft()
    {
        UI_Manager.Instance.ClosePopup();

        MainRobbyUnlockManager cManager = ManagerBase<MainRobbyUnlockManager>.getInstance();
        // Unlock entry 2 supplies the level needed for crafting; if it is missing, the method logs
        // an error and stops after the popup has already closed.
        MainRobbyUnlockInfo item = cManager.getItem<MainRobbyUnlockInfo>(2);
        if(item == null) {
            Debug.LogError("No information of craft contents.");
            return;
        }

        int _nPlayerLevel = UserInfo.getInstance().m_cAccountInfo.level;
        // For example, with m_nNeedLevel 10 a level 9 account gets the "Crafting_EquipmentPopup"
        // notice, and the local popup's sound key is set to "UnlockCraft" before it shows.
        if(_nPlayerLevel < item.m_nNeedLevel) {
            UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
            UIPopup_Local popupLocal = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
            if (popupLocal)
                popupLocal.m_strSoundKey = "UnlockCraft";

            UIPopup_Default cRet = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                                                               "Crafting_EquipmentPopup", true, string.Empty, true, true, false, "OK", true);
        }
        else {
            // The item info popup is deactivated before switching views so it is not left over the
            // craft screen.
            UIPopup_Common popup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
            if (popup != null) {
                if (popup.m_cUIPopup_ItemInfo != null) {
                    popup.m_cUIPopup_ItemInfo.Deactivate();
                }
            }

            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE);
            UIProduceRoot cProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
            if(cProduceRoot == null) {
                Debug.LogError("Not Implemented");
                return;
            }

            // The craft screen is told which item to target using the UID recorded when the popup
            // was shown.
            cProduceRoot.SetTargetCraftInfo(m_nItemUID);

            // When the collection screen is still the current view, its script receives
            // ShowItemPopup(false), which returns immediately. Otherwise this object is
            // deactivated.
            if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_COLLECTIONS) {
                UICollections cCollections = UI_Manager.Instance.GetUI_Script<UICollections>(eUI_InstanceType.EUI_COLLECTIONS);
                if (cCollections)
                    cCollections.ShowItemPopup(false);
            }
            else {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loads the skill popup on first use, then shows it for the given UID on every call.
    /// </summary>
    public void OnShowSkillInfoPopUp(int _nUID)
    {
        if (m_cSkillInfoPopup == null) {
            GameObject obj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjPopupCommonRoot, "Skill_Info_UI", "UI_Skill_Info_Popup", true);
            obj.transform.position = Vector3.zero;
            // Unlike the soul armor popup, this one is forced onto the "UI_Top" layer instead of
            // the root's layer.
            Common.Util.setLayerRecursively(obj, LayerMask.NameToLayer("UI_Top"), true);

            m_cSkillInfoPopup = obj.GetComponent<UIPopup_SkillInfo>();
        }

        if (m_cSkillInfoPopup != null) {
            m_cSkillInfoPopup.ShowUI(_nUID);
        }
    }

    /// <summary>
    /// Shows the collection advice matching the stored category; categories without a case show
    /// nothing.
    /// </summary>
    private void OnAdvice()
    {
        switch(CollectionBookManager.getInstance().Type) {
            case CatalogueInfo.eTYPE.HEROES:
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.COLLECTION, AdviceManager.eAdviceSubType.BASIC_HERO);
                break;

            case CatalogueInfo.eTYPE.EPIC_SWORD:
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.COLLECTION, AdviceManager.eAdviceSubType.EPIC_SWORD);
                break;

            case CatalogueInfo.eTYPE.EPIC_AVATAR:
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.COLLECTION, AdviceManager.eAdviceSubType.AVATAR);
                break;

            case CatalogueInfo.eTYPE.WEAPON:
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.COLLECTION, AdviceManager.eAdviceSubType.WEAPON);
                break;

            case CatalogueInfo.eTYPE.ARMOR:
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.COLLECTION, AdviceManager.eAdviceSubType.ARMOR);
                break;
        }
    }
#endregion

    /// <summary>
    /// Releases the serialized references, the chunk list and both popups through Common.Util.Del.
    /// </summary>
    public override void OnDestroy()
    {
        Common.Util.Del(ref m_cMenuType);
        Common.Util.Del(ref m_gObjPopupCommonRoot);

        Common.Util.Del(ref m_cChunkList);

        Common.Util.Del(ref m_cSoulArmorPopup);
        Common.Util.Del(ref m_cSkillInfoPopup);
    }
}
