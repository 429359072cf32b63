/*
 * Drives the hero management screen: a tabbed view (bag, soul armor, epic sword) over the selected
 * character's worn parts and inventory, plus pop-ups for item info, hero info, enchanting, epic
 * sword lists, combo skills and skill level-up, most of them loaded on first use. Open runs three
 * load steps. On the first open they are chained through InOrderDelegateManager; later they are
 * called directly. Together they reset the pop-ups, attach the character tab list, pick the start
 * tab and recount the new-item marks. ChangeTab is the hub that stores m_eHeroManageTabState and
 * switches the inventory and soul armor panels, and slot and character clicks route through
 * ShowItemInfo, ShowEnchant and the elite-button callbacks. The flags m_bShowItemInfo_L/_R,
 * m_bShowHeroInfo and m_eHeroMangeContentsType are shared state that OpenPreUI reads to decide
 * what the back action closes first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each Attach method loads its prefab from the UI contents asset bundle under a root object at
/// most once, guarded by its field being non-null. The HideInInspector component fields therefore
/// start null and are filled on demand by whichever Show method first needs them.
/// </summary>
public class UIHeroManage : UIBaseInstance {
    //______ Hero Manage Tab!
    public UIImageTabButtonInstance[] m_cHeroManageTabList;
    /// <summary>
    /// Shown only while enchant content is open; Init hides it, and ShowEnchant sets its text for
    /// the enchant and upgrade process types.
    /// </summary>
    public UILabel m_lblSubTabUI;
    /// <summary>
    /// Indexed by tab state like the tab list; RefreshNewMarkForTabs toggles these and writes
    /// counts into m_arrTabNewCounts, showing "9+" for anything above 9.
    /// </summary>
    public GameObject[] m_arrTabNewMarks;
    public UILabel[] m_arrTabNewCounts;

    /// <summary>
    /// Holder whose UICharacterTabAttachDummy builds the character tab list; AttachCharTabList then
    /// looks the list up among the holder's children.
    /// </summary>
    public GameObject m_gObjCharTabListDM;
    [HideInInspector]
    public UICharacterTabList m_cCharTabList;

    public GameObject m_gObjHeroInfo_Root;
    [HideInInspector]
    public UIHeroInfoPop m_cHeroInfoPop;

    /// <summary>
    /// Assigned in the scene rather than loaded; ShowItemInfo, ChangeTab and ClickCharEvent use it
    /// and its m_cItemList directly, so it must be set before the view opens.
    /// </summary>
    public UIInventoryBag m_cInventoryBag;
    public GameObject m_gObjHeroEquipItem_Root;
    [HideInInspector]
    public UIEquipmentInfoPop m_cEquipmentInfoPop_Equip;

    public GameObject m_gObjPossessedItem_Root;
    [HideInInspector]
    public UIEquipmentInfoPop m_cEquipmentInfoPop_Possessed;

    /// <summary>
    /// Shows the selected character and its worn part slots; most view changes switch its character
    /// and slot effects off while a pop covers them and back on afterwards.
    /// </summary>
    public UIPartsView m_cPartsView;

    public GameObject m_gObjEpicSwordRoot;
    [HideInInspector]
    public UIEpicSword_List m_cEpicSword_List;
    [HideInInspector]
    public UIEpicItemDetailInfoPop m_cEpicItemDetailInfoPop;

    public GameObject m_gObjEnchantRoot;
    [HideInInspector]
    public UIEnchantMgr m_cEnchantMgr;

    [HideInInspector]
    public UIEquipMgr m_cEquipMgr;

    /// <summary>
    /// True while the left (worn item) pop is shown; OpenPreUI, ShowHeroInfo and ClickCharEvent
    /// check the two item flags to close the item pops.
    /// </summary>
    [HideInInspector]
    public bool m_bShowItemInfo_L = false;
    /// <summary>
    /// True while the right (inventory item) pop is shown; ShowSkillLevelUpPop reads it to close
    /// that pop first.
    /// </summary>
    [HideInInspector]
    public bool m_bShowItemInfo_R = false;
    /// <summary>
    /// Set by ShowHeroInfo; OpenPreUI closes the hero pop on back only after enchant and the item
    /// pops are already gone.
    /// </summary>
    [HideInInspector]
    public bool m_bShowHeroInfo = false;

    //TabState
    [HideInInspector]
    public eHeroManageTabState m_eHeroManageTabState = eHeroManageTabState.EHMTS_NONE;
    /// <summary>
    /// Tab for the next load when no auto-open flag is set. InitHeroManage consumes it by resetting
    /// it to NONE, and when the chosen tab ends up NONE it stores BAG here again.
    /// </summary>
    [HideInInspector]
    public eHeroManageTabState m_eInitHeroManageTabState = eHeroManageTabState.EHMTS_NONE;
    /// <summary>
    /// ENCHANT while enchant content replaces the tabs; in that state ClickItemSlotEvent forwards
    /// slot clicks to the enchant manager and OpenPreUI leaves enchant before anything else.
    /// </summary>
    [HideInInspector]
    public eHeroMangeContentsType m_eHeroMangeContentsType = eHeroMangeContentsType.EHMTS_NONE;

    /// <summary>
    /// Item from the last plain slot click; OnSell reads it after the sell popup is confirmed, and
    /// Init clears it on every load.
    /// </summary>
    InvenItemInfo m_cEventInvenItem = null;
    /// <summary>
    /// Close resets this to 0, and Load_1 hands it to the character tab list as the initial
    /// selection, so SetSelectedCharUID must be called after Close and before Open to preselect a
    /// hero.
    /// </summary>
    int m_nSelectedCharUID = 0;

    /// <summary>
    /// Stays true until the first Open has queued its load steps; until then Close skips clearing
    /// the identified list and setting the achievement guide flag.
    /// </summary>
    bool m_bIsFirstLoad = true;

    TutorialInfo m_cInfoForSlot = null;

    //Combo Skill!
    public GameObject m_gObjInventoryItem;
    /// <summary>
    /// Shown instead of the inventory panel on the SOUL_ARMOR tab; its parent is also the load root
    /// for the combo skill and skill level-up pops.
    /// </summary>
    public GameObject m_gObjSoulArmor;

    [HideInInspector]
    public UIComboSkillPopup m_cUIComboSkillPopup;

    /// <summary>
    /// Templates cloned by UseComboSkillRefresh: one filled slot for each combo skill, then empty
    /// slots up to five.
    /// </summary>
    public GameObject m_gObjContentDummy = null;
    public GameObject m_gObjContentEmptyDummy = null;
    public UIGrid m_cComboGrid = null;
    public UIScrollView m_cComboList = null;

    //Drag Image!
    public UISprite m_sprDragItemImg = null;
    /// <summary>
    /// MakeDragItem sets this grade sprite together with the item sprite; only the item sprite's
    /// alpha is changed in this class.
    /// </summary>
    public UISprite m_sprDragItemGradeImg = null;

    // Skill_Level_Up_Pop!
    [HideInInspector]
    public UISkillLevelUpPop m_cSkillLevelUpPop;

    /// <summary>
    /// Filled by CheckAutoEquipList in ClickForceCharEvent and read later by AutoEuipItem, which
    /// sends every key, and every value above 0, to the equip manager.
    /// </summary>
    Dictionary<long, long> dicAutoEquipList = null;

    /// <summary>
    /// Tab buttons hidden in Start because their lobby building isn't OPEN. ShowEnchant turns every
    /// tab button on or off, then hides these again so locked tabs stay hidden after enchant
    /// closes.
    /// </summary>
    List<GameObject> m_lLockObject = new List<GameObject>();

    /// <summary>
    /// The instance type is assigned before base.Awake runs, so it is already set for anything
    /// base.Awake does; BAG becomes the tab for the first load.
    /// </summary>
    public override void Awake() {
        m_eUI_InstanceType = eUI_InstanceType.EUI_HERO_MANAGE;

        base.Awake();

        m_eHeroManageTabState = eHeroManageTabState.EHMTS_NONE;
        m_eHeroMangeContentsType = eHeroMangeContentsType.EHMTS_NONE;

        //______ EquipManager!
        m_cEquipMgr = new UIEquipMgr();
        // Init must follow construction before any equip, unequip or auto-equip request goes
        // through m_cEquipMgr.
        m_cEquipMgr.Init();

        m_eInitHeroManageTabState = eHeroManageTabState.EHMTS_BAG;

        // The drag sprite starts transparent; MakeDragItem shows it with alpha 1 and EndDragItem
        // hides it again.
        m_sprDragItemImg.alpha = 0.0f;
    }

    /// <summary>
    /// Hides each tab button whose UnlockUID names a lobby menu whose building state isn't OPEN,
    /// and remembers it in m_lLockObject. Buttons without UnlockUID, or with menu type NONE, stay
    /// visible. Start runs once per component, so a building opened later is not picked up here.
    /// </summary>
    public override void Start() {
        m_lLockObject.Clear();
        for( int i = 0; i < m_cHeroManageTabList.Length; i++ ) {
            UnlockUID lock_uid = m_cHeroManageTabList[i].GetComponent<UnlockUID>();
            if( lock_uid != null ) {
                if( lock_uid.m_eMenuType != UIMainLobby.eLobbyMenuType.NONE ) {
                    if( Common.Util.LobbyBuildingState( lock_uid.m_eMenuType ) != COMMONTYPE.eBuildingState.OPEN ) {
                        GameObject obj = m_cHeroManageTabList[i].gameObject;
                        obj.SetActive( false );
                        m_lLockObject.Add( obj );
                    }
                }
            }
        }

        base.Start();
    }

    /// <summary>
    /// Reports the tab button's own active flag, which Start clears for locked tabs; a state at or
    /// past the array length gives false.
    /// </summary>
    public bool IsActiveTab( eHeroManageTabState _eType  ) {
        if(m_cHeroManageTabList != null ) {
            if( m_cHeroManageTabList.Length > (int)_eType ) {
                return m_cHeroManageTabList[(int)_eType].gameObject.activeSelf;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the attach dummy's Init so the tab list exists, then finds it among the holder's
    /// children. If the holder is missing, the field stays null and Load_1 skips the character
    /// setup.
    /// </summary>
    void AttachCharTabList() {
        if( m_cCharTabList != null ) {
            return;
        }
        if( m_gObjCharTabListDM != null ) {
            UICharacterTabAttachDummy dummy = m_gObjCharTabListDM.GetComponent<UICharacterTabAttachDummy>();
            if( dummy != null ) {
                dummy.Init();
            }
            m_cCharTabList = m_gObjCharTabListDM.GetComponentInChildren<UICharacterTabList>();
        }
    }

    /// <summary>
    /// Loads the parts view under the equip item root at (-317, -36) and names it so it can be
    /// found by name.
    /// </summary>
    void AttachPartsView() {
        if( m_cPartsView != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                                                        m_gObjHeroEquipItem_Root,
                                                        "Prefabs/UIPartsView",
                                                        "Scripts/UIPartsView" );
        obj.name = "UIPartsView";
        obj.transform.localPosition = new Vector3( -317.0f, -36.0f, 0.0f );
        m_cPartsView = obj.GetComponent<UIPartsView>();
    }

    /// <summary>
    /// Loads the worn-item pop at (-750, -16) under the equip root, types it as an equip-item pop
    /// and hides its sell button.
    /// </summary>
    void AttachEquipmentInfoPop_Equip() {
        if( m_cEquipmentInfoPop_Equip != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjHeroEquipItem_Root,
                                                    "Prefabs/UIEquipmentInfoPop",
                                                    "Scripts/UIEquipmentInfoPop" );
        obj.name = "UIEquipmentInfoPop";
        obj.transform.localPosition = new Vector3( -750.0f, -16.0f, 0.0f );
        m_cEquipmentInfoPop_Equip = obj.GetComponent<UIEquipmentInfoPop>();
        m_cEquipmentInfoPop_Equip.ePopType = UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM;
        m_cEquipmentInfoPop_Equip.m_cBtnSell.gameObject.SetActive( false );
    }

    /// <summary>
    /// Same prefab as the worn-item pop, loaded under the possessed root at (750, -16) and typed as
    /// an inventory-item pop; its sell button keeps the prefab's state.
    /// </summary>
    void AttachEquipmentInfoPop_Possessed() {
        if( m_cEquipmentInfoPop_Possessed != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjPossessedItem_Root,
                                                    "Prefabs/UIEquipmentInfoPop",
                                                    "Scripts/UIEquipmentInfoPop" );
        obj.name = "UIEquipmentInfoPop";
        obj.transform.localPosition = new Vector3( 750.0f, -16.0f, 0.0f );
        m_cEquipmentInfoPop_Possessed = obj.GetComponent<UIEquipmentInfoPop>();
        m_cEquipmentInfoPop_Possessed.ePopType = UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM;
    }

    /// <summary>
    /// Loads the enchant manager at (-750, -16) and deactivates it at once; only ShowEnchant turns
    /// it on.
    /// </summary>
    void AttachEnchantContents() {
        if( m_cEnchantMgr != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjEnchantRoot,
                                                    "Prefabs/UIEnchantMgr",
                                                    "Scripts/UIEnchantMgr" );
        obj.name = "UIEnchantMgr";
        obj.transform.localPosition = new Vector3( -750.0f, -16.0f, 0.0f );
        m_cEnchantMgr = obj.GetComponent<UIEnchantMgr>();
        m_cEnchantMgr.gameObject.SetActive( false );
    }

    /// <summary>
    /// Loads the hero info pop at (0, -15) under the hero info root; ShowHeroInfo and
    /// ClickCharEvent call this when the field is still null.
    /// </summary>
    void AttachHeroInfoPop() {
        if( m_cHeroInfoPop != null ) {
            return;
        }

        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjHeroInfo_Root,
                                                    "Prefabs/UIHeroInfoPop",
                                                    "Scripts/UIHeroInfoPop" );
        obj.transform.localPosition = new Vector3( 0.0f, -15.0f, 0.0f );
        m_cHeroInfoPop = obj.GetComponent<UIHeroInfoPop>();
    }

    /// <summary>
    /// Loads the epic sword list at (730, 0) under the epic sword root.
    /// </summary>
    public void AttachEpicSwordList() {
        if( m_cEpicSword_List != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjEpicSwordRoot,
                                                    "Prefabs/UIEpicSword_List",
                                                    "Scripts/UIEpicSword_List" );
        obj.transform.localPosition = new Vector3( 730.0f, 0.0f, 0.0f );
        m_cEpicSword_List = obj.GetComponent<UIEpicSword_List>();
    }

    /// <summary>
    /// Loads the epic detail pop at (0, 62) under the same epic sword root as the list.
    /// </summary>
    public void AttachEpicSwordDetailInfo() {
        if( m_cEpicItemDetailInfoPop != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjEpicSwordRoot,
                                                    "Prefabs/UIEpicItemDetailInfoPop",
                                                    "Scripts/UIEpicItemDetailInfoPop" );
        obj.transform.localPosition = new Vector3( 0.0f, 62.0f, 0.0f );
        m_cEpicItemDetailInfoPop = obj.GetComponent<UIEpicItemDetailInfoPop>();
    }

    /// <summary>
    /// This and AttachSkillLevelUpPopup both parent their pop to the soul armor panel's parent, so
    /// m_gObjSoulArmor must have a parent.
    /// </summary>
    public void AttachComboSkillPopup() {
        if( m_cUIComboSkillPopup != null ) {
            return;
        }

        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjSoulArmor.transform.parent.gameObject,
                                                    "Prefabs/UIComboSkillPopup",
                                                    "Scripts/UIComboSkillPopup" );
        obj.transform.localPosition = new Vector3( -735.0f, -70.0f, 0.0f );
        m_cUIComboSkillPopup = obj.GetComponent<UIComboSkillPopup>();
    }

    /// <summary>
    /// Keeps the prefab's own position; ShowSkillLevelUpPop moves the pop left or right each time
    /// it opens.
    /// </summary>
    public void AttachSkillLevelUpPopup() {
        if( m_cSkillLevelUpPop != null ) {
            return;
        }
        GameObject obj = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    m_gObjSoulArmor.transform.parent.gameObject,
                                                    "Prefabs/UISkillLevelUpPop",
                                                    "Scripts/UISkillLevelUpPop" );
        
        m_cSkillLevelUpPop = obj.GetComponent<UISkillLevelUpPop>();
    }

    /// <summary>
    /// Places the view at (0, -70), hides the drag sprite and shows the soul armor panel only when
    /// the start tab is SOUL_ARMOR. On the first open the three load steps are queued under
    /// INVENTORY_OPEN and started with one CallNext; each step then calls CallNext to start the
    /// next. Later opens call the steps directly, in the same order.
    /// </summary>
    public override void Open() {
        base.Open();

        transform.localPosition = new Vector3( 0f, -70f, 0.0f );

        m_sprDragItemImg.alpha = 0.0f;




        m_gObjInventoryItem.SetActive( m_eInitHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ? true : false );
        m_gObjSoulArmor.SetActive( m_eInitHeroManageTabState == eHeroManageTabState.EHMTS_SOUL_ARMOR ? true : false );

        if( m_bIsFirstLoad ) {
            SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList( eInOrderType.INVENTORY_OPEN, new InOrderDelegateBase.delegateFunc[]{
                this.Load_1,
                this.Load_2,
                this.Load_3
            } );
            SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.INVENTORY_OPEN );
            m_bIsFirstLoad = false;
        }
        else {
            Load_1();
            Load_2();
            Load_3();
        }
    }

    /// <summary>
    /// Resets the tab buttons and pop-ups, attaches the character tab list, then restores the saved
    /// character into it and points the parts view at the list's selection. With no tab list or no
    /// parts view, that character setup is skipped.
    /// </summary>
    void Load_1( params object[] _arglist ) {
        Init();

        AttachCharTabList();
        if( m_cCharTabList != null ) {
            if( m_cPartsView != null ) {
                m_cCharTabList.m_nSelectCharacter = m_nSelectedCharUID;
                m_cCharTabList.InitCharacterTab();
                m_cPartsView.SetInfo( m_cCharTabList.GetSelectCharUID(), true );
            }
        }

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.INVENTORY_OPEN );
    }

    /// <summary>
    /// Picks and applies the start tab; it reads the tab list's selection, so it must run after
    /// Load_1 has attached the list.
    /// </summary>
    void Load_2( params object[] _arglist ) {
        InitHeroManage();

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.INVENTORY_OPEN );
    }

    /// <summary>
    /// Recounts the new-item marks for all three tabs, then ends loading with EndLoading(1) after
    /// advancing the queue.
    /// </summary>
    void Load_3( params object[] _arglist ) {
        RefreshNewMarkForTabs();

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.INVENTORY_OPEN );

        SingletonTemplate<LoadingInstance>.Instance.EndLoading(1);
    }

    /// <summary>
    /// Resets the tab state to NONE and the selected UID to 0. After the first open it also empties
    /// the identified-item list, which clears every count in RefreshNewMarkForTabs, and turns on
    /// the achievement guide's auto popup.
    /// </summary>
    public override void Close() {
        base.Close();

        m_eHeroManageTabState = eHeroManageTabState.EHMTS_NONE;

        if( !m_bIsFirstLoad ) {
            UserInfo.getInstance().m_Identified_Inven_List.Clear();
        }

        m_nSelectedCharUID = 0;

        if( !m_bIsFirstLoad ) {
            ManagerBase<AchievementGuideManager>.getInstance().AUTO_SHOW_COMPLETE_POPUP = true;
        }
    }


    /// <summary>
    /// Back handling closes one layer per call, in this order: enchant content (ignored while the
    /// enchant manager reports m_bProgressing), then both item pops, then the hero pop. Only when
    /// none of these is open does it go back through UI_Manager.SerPrev.
    /// </summary>
    public override void OpenPreUI() {
        if( m_eHeroMangeContentsType == eHeroMangeContentsType.EHMTS_ENCHANT ) {
            if( m_cEnchantMgr.m_bProgressing ) {
                return;
            }

            ShowEnchant( false );

            m_cInventoryBag.SetSelectMaterialUI( false );
            // Leaving enchant restores material selection and the parts view before the tab switch
            // below.
            m_cPartsView.SetInfo( m_cCharTabList.GetSelectCharUID(), true );

            // 돌아가야할 위치에 따라서 분기가 달라짐.

            switch( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType ) {
            // Equipment returns to BAG, avatar to SOUL_ARMOR and epic sword to EPIC_SWORD, each
            // through ChangeTab with _bIsOpen false, which also closes the pops. Any other base
            // type leaves the tab unchanged.
            case ITEMTYPE.eBASE.EQUIPMENT:
                ChangeTab( eHeroManageTabState.EHMTS_BAG, false );
                break;
            case ITEMTYPE.eBASE.AVATAR:
                ChangeTab( eHeroManageTabState.EHMTS_SOUL_ARMOR, false );
                break;
            case ITEMTYPE.eBASE.EPIC_SWORD:
                ChangeTab( eHeroManageTabState.EHMTS_EPIC_SWORD, false );
                break;
            }


            // On the epic sword tab the list is shown again, and if a slot is selected its owned
            // item reopens in the right pop.
            switch( m_eHeroManageTabState ) {
            case eHeroManageTabState.EHMTS_EPIC_SWORD:
                ShowEpicSword_List( true );
                UIEpicSword_SlotItem cEpicSlot = m_cEpicSword_List.GetSelectedSlotItem();
                if( cEpicSlot != null ) {
                    ShowItemInfo( cEpicSlot.m_lPossessedItemSeq, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM );
                }
                break;
            }
            return;
        }

        // Hiding with IIPT_NONE closes both item pops in one call.
        if( m_bShowItemInfo_R || m_bShowItemInfo_L ) {
            ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false );
            return;
        }

        if( m_bShowHeroInfo ) {
            ShowHeroInfo(false);
            return;
        }

        UI_Manager.Instance.SerPrev();
    }

    /// <summary>
    /// Deactivates every tab button and hides each pop that has already been loaded; pops never
    /// loaded are left alone. It also clears the pending sell item and the sub tab label, and
    /// closes a visible skill level-up pop.
    /// </summary>
    void Init() {
        for( int i = 0; i < m_cHeroManageTabList.Length; ++i ) {
            m_cHeroManageTabList[i].Active = false;
        }

        if( m_cHeroInfoPop != null ) {
            m_cHeroInfoPop.Show( false );
        }

        if( m_cEquipmentInfoPop_Equip != null ) {
            m_cEquipmentInfoPop_Equip.gameObject.SetActive( false );
        }

        OpenLinkedView();

        m_cEventInvenItem = null;

        m_lblSubTabUI.gameObject.SetActive(false);

		if( m_cEpicSword_List != null ) {
			ShowEpicSword_List( false );
		}

		if( m_cEpicItemDetailInfoPop != null ) {
			ShowEpicDetailInfo( false );
		}

        // Enchant!
        if( m_cEnchantMgr != null ) {
            ShowEnchant( false );
        }

        // Skill Level Up Popup!
        if( IsShowSkillLevelUpPopup() ) {
			m_cSkillLevelUpPop.OnClose();
		}
    }

    /// <summary>
    /// Chooses the start tab. A set AUTO_OPEN_UI flag wins in the order INVENTORY, SOUL_MANAGE,
    /// HERO_MANAGE and is cleared once used; otherwise the stored start tab is taken and reset to
    /// NONE. Example: with INVENTORY clear and SOUL_MANAGE set, the tab becomes SOUL_ARMOR and the
    /// flag turns false. Without an inventory bag the choice stays NONE and falls back to BAG.
    /// </summary>
    void InitHeroManage() {
        // After Close the state is NONE, so this re-activation only happens when a tab was left
        // set from before.
        if( m_eHeroManageTabState != eHeroManageTabState.EHMTS_NONE ) {
            m_cHeroManageTabList[(int)m_eHeroManageTabState].Active = true;
        }

        // Needs the character tab list attached by Load_1.
        m_nSelectedCharUID = m_cCharTabList.GetSelectCharUID();

        eHeroManageTabState eState = eHeroManageTabState.EHMTS_NONE;

        if( m_cInventoryBag != null ) {
			m_cInventoryBag.SetSelectMaterialUI( false );
			m_cInventoryBag.SetActiveState( true );

			if( InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.INVENTORY] ) {
				eState = eHeroManageTabState.EHMTS_BAG;
				InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.INVENTORY] = false;
			}
			else if( InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.SOUL_MANAGE] ) {
				eState = eHeroManageTabState.EHMTS_SOUL_ARMOR;
				InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.SOUL_MANAGE] = false;
			}
			else if( InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.HERO_MANAGE] ) {
				eState = eHeroManageTabState.EHMTS_EPIC_SWORD;
				InGameLoader.AUTO_OPEN_UI[(int)InGameLoader.eAUTO_OPEN_UI.HERO_MANAGE] = false;
			}
			else {
				eState = m_eInitHeroManageTabState;
				m_eInitHeroManageTabState = eHeroManageTabState.EHMTS_NONE;
			}
        }

        if( eState == eHeroManageTabState.EHMTS_NONE ) {
            m_eInitHeroManageTabState = eHeroManageTabState.EHMTS_BAG;
            eState = m_eInitHeroManageTabState;
        }

        // _bIsOpen true tells ChangeTab this is the first entry, so it closes only pops that
        // already exist and skips the character reset.
        ChangeTab( eState, true );
    }

    /// <summary>
    /// Shows or hides the two item pops according to the pop type, loading them only when showing.
    /// IIPT_NONE switches both together; IIPT_EQUIP_ITEM drives the left pop alone; IIPT_INVEN_ITEM
    /// drives the right pop, and when the hero wears a part of the same equip type it also fills
    /// the left pop with that part and cross-sets compare values. While a pop shows, the parts view
    /// character and slot effects are off, and the _L/_R flags record which side is open.
    /// </summary>
    public void ShowItemInfo( long _lItemSeq, 
                              UIEquipmentInfoPop.eItemInfoPopType _PopType,
                              bool _bShow = true,
                              ITEMTYPE.eBASE _eItemType = ITEMTYPE.eBASE.UNKNOWN,
                              EQUIPMENTTYPE.eEQUIP _eEquipType = EQUIPMENTTYPE.eEQUIP.UNKNOWN,
                              bool _bIsPossibleEquip = true ) {
        switch( _PopType ) {
        case UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE:
            if( m_cEquipmentInfoPop_Equip == null ) {
                if( _bShow ) {
                    AttachEquipmentInfoPop_Equip();
                }
            }
            if( m_cEquipmentInfoPop_Possessed == null ) {
                if( _bShow ) {
                    AttachEquipmentInfoPop_Possessed();
                }
            }
            
            if( m_cEquipmentInfoPop_Equip != null ) {
                m_cEquipmentInfoPop_Equip.gameObject.SetActive( _bShow );
            }
            if( m_cEquipmentInfoPop_Possessed != null ) {
                m_cEquipmentInfoPop_Possessed.gameObject.SetActive( _bShow );
                m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.InitCompare();
            }
            
            // The inventory slot effects are switched here and in the IIPT_INVEN_ITEM case, but
            // not when only the left pop changes.
            m_cInventoryBag.m_cItemList.ActiveSlotEffect( !_bShow );
            m_cPartsView.ActiveCharacter( !_bShow );
            m_cPartsView.ActivePartsSlotEffect( !_bShow );

            m_bShowItemInfo_L = m_bShowItemInfo_R = _bShow;

            // Hiding both pops also closes the skill level-up pop, whichever side it was opened
            // for.
            if( _bShow == false ) {
                if( IsShowSkillLevelUpPopup() ) {
                    m_cSkillLevelUpPop.OnClose();
                }
            }

            break;
        case UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM:
            if( m_cEquipmentInfoPop_Equip == null ) {
                if( _bShow ) {
                    AttachEquipmentInfoPop_Equip();
                }
            }
            
            if( m_cEquipmentInfoPop_Equip != null ) {
                if( _bShow ) {
                    m_cEquipmentInfoPop_Equip.gameObject.SetActive( true );
                    m_cEquipmentInfoPop_Equip.SetItemInfo( _lItemSeq, _eItemType );
                    m_cEquipmentInfoPop_Equip.m_cEquipmentSmall_Info.InitCompare();
                }
                else {
                    m_cEquipmentInfoPop_Equip.gameObject.SetActive( false );
                }
            }

            m_cPartsView.ActiveCharacter( !_bShow );
            m_cPartsView.ActivePartsSlotEffect( !_bShow );
            m_bShowItemInfo_L = _bShow;

            // Hiding the left pop closes the skill pop only when it was opened for a worn item,
            // which ShowSkillLevelUpPop records in m_bOpenRight.
            if( _bShow == false ) {
                if( IsShowSkillLevelUpPopup() ) {
                    if( m_cSkillLevelUpPop.m_bOpenRight ) {
                        m_cSkillLevelUpPop.OnClose();
                    }
                }
            }

            break;
        case UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM:
            if( m_cEquipmentInfoPop_Possessed == null ) {
                if( _bShow ) {
                    AttachEquipmentInfoPop_Possessed();
                }
            }
            if( m_cEquipmentInfoPop_Equip == null ) {
                if( _bShow ) {
                    AttachEquipmentInfoPop_Equip();
                }
            }

            if( m_cEquipmentInfoPop_Possessed != null ) {
                m_cEquipmentInfoPop_Possessed.gameObject.SetActive( _bShow );
            }

            // The left pop is used below without a null check because it was attached above
            // whenever _bShow is true.
            if( _bShow ) {
                m_cEquipmentInfoPop_Possessed.SetItemInfo( _lItemSeq, _eItemType );
                m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.InitCompare();
                m_cEquipmentInfoPop_Possessed.SetEquipBtn( _bIsPossibleEquip );

                // With equip type UNKNOWN no comparison is made, and the left pop keeps whatever
                // state it had.
                if( _eEquipType != EQUIPMENTTYPE.eEQUIP.UNKNOWN ) {
                    // When a part of that type is worn, each pop's small info takes the other's
                    // item as its compare target, so the owned item and the worn item are compared
                    // in both directions.
                    if( m_cPartsView.IsEmptyPartsSlot( _eEquipType ) == false ) {
                        m_cEquipmentInfoPop_Equip.gameObject.SetActive( _bShow );
                        m_cEquipmentInfoPop_Equip.SetItemInfo( m_cPartsView.GetPartsSeqID( _eEquipType ), _eItemType );

                        m_cEquipmentInfoPop_Equip.m_cEquipmentSmall_Info.SetCompareValues(
                            m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.m_cInvenItemInfo,
                            m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.m_cItemInfo );

                        m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.SetCompareValues(
                            m_cEquipmentInfoPop_Equip.m_cEquipmentSmall_Info.m_cInvenItemInfo,
                            m_cEquipmentInfoPop_Equip.m_cEquipmentSmall_Info.m_cItemInfo );

                        m_cPartsView.ActiveCharacter( !_bShow );
                        m_cPartsView.ActivePartsSlotEffect( !_bShow );
                        m_bShowItemInfo_L = _bShow;
                    }
                    else {
                        // 장착 가능.
                        m_cEquipmentInfoPop_Possessed.m_cEquipmentSmall_Info.SetCompareValues( null, null );
                    }
                }
            }
            else {
                // Hiding the right pop also hides the left pop. It closes the skill pop only when
                // that pop was opened for an unequipped item.
                if( m_cEquipmentInfoPop_Equip != null ) {
                    m_cEquipmentInfoPop_Equip.gameObject.SetActive( _bShow );
                }

                m_cPartsView.ActiveCharacter( !_bShow );
                m_cPartsView.ActivePartsSlotEffect( !_bShow );
                m_bShowItemInfo_L = _bShow;

                if( _bShow == false ) {
                    if( IsShowSkillLevelUpPopup() ) {
                        if( m_cSkillLevelUpPop.m_bOpenRight == false ) {
                            m_cSkillLevelUpPop.OnClose();
                        }                    
                    }
                }
            }

            // Whether showing or hiding, the inventory slot effects follow the right pop, and its
            // flag is updated.
            m_cInventoryBag.m_cItemList.ActiveSlotEffect( !_bShow );
            m_bShowItemInfo_R = _bShow;
            break;
        }
    }

    /// <summary>
    /// Loads the hero pop only when showing. When showing, it re-initialises the pop and fills it
    /// for the selected character. In both cases any open item pop is closed through the
    /// IIPT_INVEN_ITEM hide path, which hides the left pop too.
    /// </summary>
    public void ShowHeroInfo( bool _bShow = true ) {
        if( m_cHeroInfoPop == null ) {
            if( _bShow ) {
                AttachHeroInfoPop();
            }
        }

        if( m_cHeroInfoPop != null ) {
            m_cHeroInfoPop.Show( _bShow );
        }
        m_bShowHeroInfo = _bShow;
        if( _bShow ) {
            m_cHeroInfoPop.Init();
            m_cHeroInfoPop.SetHeroInfo( m_cCharTabList.GetSelectCharUID() );
        }

        if( m_bShowItemInfo_L || m_bShowItemInfo_R ) {
            ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, false );
        }
    }

    /// <summary>
    /// Switches between the tab view and enchant content. Showing hides the tab buttons, both
    /// panels and the item pops, sets the sub tab label, logs a screen name and hands the target to
    /// the enchant manager. Hiding restores the panel that matches the current tab. In both
    /// directions the locked tab buttons are deactivated again at the end.
    /// </summary>
    public void ShowEnchant( bool _bIsShow, long _lTargetItemSeq = 0, UIEnchantMgr.eEnchantProcessType _eType = UIEnchantMgr.eEnchantProcessType.PT_NONE ) {
        if( m_cEnchantMgr == null ) {
            AttachEnchantContents();
        }

        m_eHeroMangeContentsType = _bIsShow ? eHeroMangeContentsType.EHMTS_ENCHANT : eHeroMangeContentsType.EHMTS_NONE;

        m_cPartsView.ActiveCharacter( !_bIsShow );
        m_cPartsView.ActivePartsSlotEffect( !_bIsShow );

        if( m_cInventoryBag != null ) {
            m_cInventoryBag.SetSelectMaterialUI( _bIsShow );
            m_cInventoryBag.SetActiveSellButton( !_bIsShow );
        }

        m_lblSubTabUI.gameObject.SetActive( _bIsShow );

        // Every tab button is switched here, locked ones included; the loop at the end hides the
        // locked ones again.
        for( int i = 0; i < m_cHeroManageTabList.Length; ++i ) {
            m_cHeroManageTabList[i].gameObject.SetActive( !_bIsShow );
        }

        if( _bIsShow == false ) {
            m_gObjInventoryItem.SetActive( m_eHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ? true : false );
            m_gObjSoulArmor.SetActive( m_eHeroManageTabState == eHeroManageTabState.EHMTS_SOUL_ARMOR ? true : false );
        }

        if( _bIsShow ) {
            m_gObjInventoryItem.SetActive( false );
            m_gObjSoulArmor.SetActive( false );

            // 인챈트 진입했을 때 아이템 창 제거.
            ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false );

            switch( _eType ) {
            case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
            case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                m_lblSubTabUI.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("LTHM_ENCHANT");
                break;
            }

            // The screen name joins the tab and the process: for example SOUL_ARMOR with
            // PT_ITEM_UPGRADE logs "SoulArmor Upgrade". Every type other than PT_ENCHANT_EQUIPMENT
            // logs "Upgrade", and with no tab set the name starts with an empty string.
            string strLogStr = string.Empty;
            switch( m_eHeroManageTabState ) {
            case eHeroManageTabState.EHMTS_BAG:
                strLogStr = "Inventory";
                break;
            case eHeroManageTabState.EHMTS_SOUL_ARMOR:
                strLogStr = "SoulArmor";
                break;
            case eHeroManageTabState.EHMTS_EPIC_SWORD:
                strLogStr = "EpicSword";
                break;
            }

            SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen( string.Format( "{0} {1}", strLogStr, _eType == UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT ? "Enchant" : "Upgrade" ) );
        }

        m_cEnchantMgr.gameObject.SetActive( _bIsShow );
        // A target sequence of 0 opens the enchant content without setting up a target item.
        if( _bIsShow && _lTargetItemSeq > 0 ) {
            m_cEnchantMgr.SetEnchantEnv( _lTargetItemSeq, _eType );
        }

        // On the epic sword tab the list is hidden while enchanting and shown again when leaving,
        // and the inventory bag state follows _bIsShow.
        switch( m_eHeroManageTabState ) {
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            ShowEpicSword_List( !_bIsShow );

            // 에픽 모드에서 인챈트 진입 시 인벤토리 제거.
            m_cInventoryBag.SetActiveState( _bIsShow );
            break;
        }

        // The process type is stored even when hiding, so closing with the default argument leaves
        // PT_NONE.
        m_cEnchantMgr.m_eProcessType = _eType;



        for( int i = 0; i < m_lLockObject.Count; ++i ) {
            m_lLockObject[i].SetActive( false );
        }
    }

	/// <summary>
	/// Loads the list on first use even when asked to hide. Showing also hides the inventory bag;
	/// hiding does not bring the bag back.
	/// </summary>
	public void ShowEpicSword_List( bool _bShow ) {
		if( m_cEpicSword_List == null ) {
			AttachEpicSwordList();
		}
		
		if( _bShow ) {
			if( m_cInventoryBag != null ) {
				m_cInventoryBag.SetActiveState( false );
			}
		}
		
		m_cEpicSword_List.gameObject.SetActive( _bShow );
	}
	
	/// <summary>
	/// Showing plays the "Title_Myth" effect sound and passes the craft info to the pop; hiding
	/// deactivates the pop's object.
	/// </summary>
	public void ShowEpicDetailInfo( bool _bIsShow, CraftInfo _cCraftInfo = null ) {
		if( m_cEpicItemDetailInfoPop == null ) {
			AttachEpicSwordDetailInfo();
		}

		if( _bIsShow ) {
            AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay( "Title_Myth", true );
            
			m_cEpicItemDetailInfoPop.SetEpicItemDetailInfo( _cCraftInfo );
		}
		else {
			m_cEpicItemDetailInfoPop.gameObject.SetActive( _bIsShow );
		}
	}
	
	/// <summary>
	/// Swaps the weapon on the parts view character for the selected hero. It then sets the default
	/// clip to Idle_002 when the model has it, otherwise Idle_001, and plays with the same
	/// preference.
	/// </summary>
	public void UpdateCharacterWeapon() {
        InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( m_cCharTabList.GetSelectCharUID() );
        if( cHeroInfo != null ) {
            ChangeItemLook.changeWeapon( ref m_cPartsView.m_gObjCharacter, cHeroInfo.getHeroInfo().m_eClassType, cHeroInfo );
		}

		string strAnimationName = StringsManager.GetAnimationString( eANIMATIONCLIP.Idle_002 );
		AnimationClip clip = m_cPartsView.m_gObjCharacter.animation.GetClip( strAnimationName );

		if( clip == null ) {
			strAnimationName = StringsManager.GetAnimationString( eANIMATIONCLIP.Idle_001 );
		}

		m_cPartsView.m_gObjCharacter.animation.clip = m_cPartsView.m_gObjCharacter.animation.GetClip( strAnimationName );
		if( Common.Util.playAnimation( m_cPartsView.m_gObjCharacter, eANIMATIONCLIP.Idle_002 ) == false ) {
			Common.Util.playAnimation( m_cPartsView.m_gObjCharacter, eANIMATIONCLIP.Idle_001 );            
        }
    }

    /// <summary>
    /// Stores the new tab, switches the inventory and soul armor panels and re-sorts the item list
    /// for that tab; SOUL_ARMOR rebuilds the combo skill grid, which also switches the panels.
    /// _bIsOpen marks the first entry from InitHeroManage. _bClosePopups false keeps open pops,
    /// which the avatar click paths use when they jump to SOUL_ARMOR.
    /// </summary>
    public void ChangeTab( eHeroManageTabState _eType, bool _bIsOpen = false, bool _bClosePopups = true ) {
        m_eHeroManageTabState = _eType;

        if( m_eHeroManageTabState == eHeroManageTabState.EHMTS_BAG ) {
            m_gObjInventoryItem.SetActive( true );
            m_gObjSoulArmor.SetActive( false );
            m_cInventoryBag.m_cItemList.TabSortRefresh( UIInventoryItemList.eItemListType.ILT_EQUIPMENT );
        }
        else if( m_eHeroManageTabState == eHeroManageTabState.EHMTS_SOUL_ARMOR ) {
            UseComboSkillRefresh();
            m_cInventoryBag.m_cItemList.TabSortRefresh( UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR );
        }
        else {
            m_gObjInventoryItem.SetActive( false );
            m_gObjSoulArmor.SetActive( false );
        }

        // Skill info display receives the inverse of _bIsOpen, so it differs between the first
        // entry and later tab changes.
        m_cPartsView.ShowActiveSkillInfo( m_eHeroManageTabState, !_bIsOpen );

        // 값이 true 일 경우는 가장 초기 화면 진입시에만.
        if( _bClosePopups ) {
            if( _bIsOpen ) {
                if( m_cHeroInfoPop != null ) {
                    ShowHeroInfo( false );
                }

                if( m_cEquipmentInfoPop_Equip != null ) {
                    if( m_cEquipmentInfoPop_Possessed != null ) {
                        ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false );
                    }
                }
            }
            else {
                ShowHeroInfo( false );
                ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false );
            }
        }

        // _eType is used as an index here, so it must be a real tab; NONE would index -1.
        m_cHeroManageTabList[(int)m_eHeroManageTabState].OnTabActive();
        
        switch( m_eHeroManageTabState ) {
        case eHeroManageTabState.EHMTS_BAG:
        case eHeroManageTabState.EHMTS_SOUL_ARMOR:
            // Bag and soul armor share the character view; only a later tab change resets effects
            // and the inventory bag.
            m_cCharTabList.ActiveSelected( true );

            if( _bIsOpen == false ) {
                m_cPartsView.ActiveCharacter( true );
                m_cPartsView.ActivePartsSlotEffect( true );

                m_cInventoryBag.m_cItemList.ActiveSlotEffect( true );
                // 전체 비활성화.
                m_cInventoryBag.SetActiveState( true );
            
                if( m_cEpicSword_List != null ) {
                    ShowEpicSword_List( false );
                }

                // Only refreshes when the tab list's selection differs from m_nSelectedCharUID,
                // because ClickCharEvent returns early for the same UID.
                ClickCharEvent( m_cCharTabList.GetSelectCharUID() );
            }
            
            m_cPartsView.gameObject.SetActive( true );
            // Battle power comparison and equip checks are redone for the selected hero on every
            // entry to these tabs, first entry included.
            m_cInventoryBag.m_cItemList.CompareBattlePow( m_cCharTabList.GetSelectCharUID() );

            InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( m_cCharTabList.GetSelectCharUID() );
            if( cHeroInfo != null ) {
                m_cInventoryBag.m_cItemList.CheckPossibleEquipState( cHeroInfo.getHeroInfo().m_eClassType );
            }

            SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen( m_eHeroManageTabState == eHeroManageTabState.EHMTS_BAG 
                                                                            ? "Inventory" : "SoulArmor" );
            break;
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            ShowEpicSword_List( true );

            InvenHeroInfo cHeroInfo2 = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( m_cCharTabList.GetSelectCharUID() );
            if( cHeroInfo2 != null ) {
                m_cEpicSword_List.SetEpicSwordList( cHeroInfo2.getHeroInfo().m_eClassType );
            }

            // The epic sword tab only sets the sort type to battle power; the item list is not
            // refreshed here.
            m_cInventoryBag.m_cItemList.m_eSortType = UIInventorySort.eSortType.SORT_BATTLE_POWER;

            SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen( "EpicSword" );
            break;
        }
    }

    /// <summary>
    /// Rebuilds the combo skill grid: destroys the old children, adds a filled slot for each
    /// possible combo skill and pads with empty slots up to five. Example: 2 skills give 2 filled
    /// and 3 empty slots; 7 skills give 7 filled and none empty. It also switches the inventory
    /// panel off and the soul armor panel on.
    /// </summary>
    public void UseComboSkillRefresh() {
        // 콤보 스킬 리스트 동기화.
        Transform trans = m_cComboGrid.transform;
        for( int i = 0; i < trans.childCount; ++i ) {
            GameObject.DestroyObject( trans.GetChild( i ).gameObject );
        }

        List<SkillInfo> lList = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetPossibleComboSkills();

        m_gObjInventoryItem.SetActive( false );
        m_gObjSoulArmor.SetActive( true );
        
        int nBaseCount = 0;
        for( int i = 0; i < lList.Count; ++i ) {
            GameObject obj = NGUITools.AddChild( m_cComboGrid.gameObject, m_gObjContentDummy );
            // The slot script is added when the template doesn't carry one, so every filled slot
            // can take SetSkillSlot.
            UIAvatarSkill_BaseSlot slot = obj.GetComponent<UIAvatarSkill_BaseSlot>();
            if( slot == null ) {
                slot = obj.AddComponent<UIAvatarSkill_BaseSlot>();
            }
            obj.SetActive( true );
            slot.SetSkillSlot( lList[i] );

            ++nBaseCount;
        }

        if( nBaseCount < 5 ) {
            for( int i = nBaseCount; i < 5; ++i ) {
                GameObject obj = NGUITools.AddChild( m_cComboGrid.gameObject, m_gObjContentEmptyDummy );
                obj.SetActive( true );
            }
        }

        // Reposition lays out the new children, and the scroll view is reset to its start.
        m_cComboGrid.Reposition();
        m_cComboList.ResetPosition();
    }

    /// <summary>
    /// Ignores a click on the current tab. Otherwise it plays the click sound, resets the parts
    /// view character and changes tab with pops closed; the button's m_nBtnIdx is cast directly to
    /// the tab state.
    /// </summary>
    void OnTabEvent( GameObject _gObjsender ) {
        UIImageTabButtonInstance cTab = _gObjsender.GetComponent<UIImageTabButtonInstance>();
        if( cTab != null ) {
            if( m_eHeroManageTabState == (eHeroManageTabState)cTab.m_nBtnIdx ) {
                return;
            }

            AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay( "Akitor_System", true );

            m_cPartsView.ResetCharacter();
            eHeroManageTabState eState = (eHeroManageTabState)cTab.m_nBtnIdx;
            ChangeTab( eState );
        }
    }

    /// <summary>
    /// Loads the combo skill pop if needed, then shows it with the user's combo skill list.
    /// </summary>
    public void ShowComboSkillList() {
        if( m_cUIComboSkillPopup == null ) {
            AttachComboSkillPopup();
        }

        if( m_cUIComboSkillPopup != null ) {
            m_cUIComboSkillPopup.ShowPopup( UserInfo.getInstance().m_ComboSkillList );
        }
    }

    /// <summary>
    /// Does nothing when the UID is already selected. Otherwise it updates the hero pop (loading it
    /// if needed) and the parts view. On bag and soul armor it then redoes the equip checks, sort
    /// and battle power comparison; on the epic tab it rebuilds the list by class and resets the
    /// character. A missing hero, or hero info, stops before those refreshes and before the item
    /// pops are closed.
    /// </summary>
    public void ClickCharEvent( int _nUID ) {
        if( m_nSelectedCharUID == _nUID ) {
            return;
        }

        m_nSelectedCharUID = _nUID;

        if( m_cHeroInfoPop == null ) {
            AttachHeroInfoPop();
        }

        m_cHeroInfoPop.SetHeroInfo( _nUID );
        m_cPartsView.SetInfo( _nUID );

        InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( (long)_nUID );
        if( cHeroInfo == null ) {
            return;
        }

        HeroInfo cInfo = cHeroInfo.getHeroInfo();
        if( cInfo == null ) {
            return;
        }

        switch( m_eHeroManageTabState ) {
        case eHeroManageTabState.EHMTS_BAG:
        case eHeroManageTabState.EHMTS_SOUL_ARMOR:
            m_cInventoryBag.m_cItemList.CheckPossibleEquipState( cInfo.m_eClassType );
            m_cInventoryBag.m_cItemList.TabSortRefresh( m_cInventoryBag.m_cItemList.m_eCurListItemType );
            m_cInventoryBag.m_cItemList.CompareBattlePow( _nUID );
            break;
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            m_cEpicSword_List.SetEpicSwordList( cInfo.m_eClassType );
            m_cPartsView.ResetCharacter();
            break;
        }

        if( m_bShowItemInfo_L || m_bShowItemInfo_R ) {
            ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, false );
        }
    }

    /// <summary>
    /// In enchant mode slot clicks go to the enchant manager. Otherwise it looks up the item,
    /// clears its identified and new state, and picks a pop by base type. A worn part opens the
    /// left pop (jumping to SOUL_ARMOR for an avatar); an owned wearable opens the right pop with
    /// class checks. Material, goods, jewelry and soul items open a sell popup wired to OnClose and
    /// OnSell.
    /// </summary>
    public void ClickItemSlotEvent( long _lSeqID, bool _bIsEquipParts ) {       
        if( m_eHeroMangeContentsType == eHeroMangeContentsType.EHMTS_ENCHANT ) {
            m_cEnchantMgr.ItemSlotEvent( _lSeqID );
            return;
        }

        m_cEventInvenItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( _lSeqID );
        if( m_cEventInvenItem == null ) {
            return;
        }

        ItemBase baseItem = m_cEventInvenItem.getItemInfo( (ITEMTYPE.eBASE)m_cEventInvenItem.cItem.type );
        if( baseItem == null ) {
            return;
        }

        // Removing the item from the identified list drops it from the RefreshNewMarkForTabs
        // counts; the marks are not recounted here.
        if( UserInfo.getInstance().m_Identified_Inven_List.Contains( _lSeqID ) ) {
            UserInfo.getInstance().m_Identified_Inven_List.Remove( _lSeqID );
        }

        m_cEventInvenItem.m_bNew = false;

        switch( m_eHeroManageTabState ) {
        case eHeroManageTabState.EHMTS_BAG:
        case eHeroManageTabState.EHMTS_SOUL_ARMOR:
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            switch( baseItem.m_eBaseType ) {
            case ITEMTYPE.eBASE.EQUIPMENT:
            case ITEMTYPE.eBASE.AVATAR:
            case ITEMTYPE.eBASE.MEDAL:
            case ITEMTYPE.eBASE.EPIC_SWORD:
                if( _bIsEquipParts ) {
                    if( m_eHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ) {
                        if( baseItem.m_eBaseType == ITEMTYPE.eBASE.AVATAR ) {
                            ChangeTab( eHeroManageTabState.EHMTS_SOUL_ARMOR, false, false );
                        }
                    }
                    
                    ShowItemInfo( _lSeqID, UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM );
                }
                else {
                    // Equip ability is the inverse of the class limit for the selected hero's
                    // class. Items that aren't EquipmentInfo, such as a medal, stop here without a
                    // pop.
                    HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(m_cCharTabList.GetSelectCharUID());
                    if( cHeroInfo != null ) {
                        EquipmentInfo cEquipInfo = baseItem as EquipmentInfo;
                        if( cEquipInfo == null ) {
                            return;
                        }

                        ShowItemInfo( _lSeqID, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, 
                                                true, baseItem.m_eBaseType, 
                                                cEquipInfo.m_eEquipType, 
                                                !baseItem.isLimitClass( cHeroInfo.m_eClassType ) );
                    }
                }
                break;
            case ITEMTYPE.eBASE.MATERIAL:
			case ITEMTYPE.eBASE.GOODS:
			case ITEMTYPE.eBASE.JEWELRY:
            case ITEMTYPE.eBASE.SOUL:
                // Opens the common popup view without closing this one, then shows the item slot
                // popup inside it.
                UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON, false );
                UIPopup_Common cItemPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );
                if( cItemPopup != null ) {
                    UIPopup_ItemSlot_2 cItemSlotPopup = (UIPopup_ItemSlot_2)cItemPopup.ShowPopup( UIPopup_Common.ePopupType.PT_ITEMSLOT_2 );
                    if( cItemSlotPopup != null ) {
                        cItemSlotPopup.SetPopTitle( "Sell Item" );
                        cItemSlotPopup.SetTargetItemInfo( m_cEventInvenItem );

                        cItemSlotPopup.SetBtn( MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_CANCEL"),
                                                MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SERVER_MESSAGE_108"),
                                                this.OnClose,
                                                this.OnSell );
                    }
                }
                break;
            }
            break;
        }
    }
    
    //For Elite Package!
    [HideInInspector]
    public UIEliteBtns m_cEliteBtns;
    
    /// <summary>
    /// Loads the elite buttons under this view, names them with DataTableManager.strUI_ELITE_BTNS
    /// and starts them hidden.
    /// </summary>
    public void AttachEliteBtns() {
        if( m_cEliteBtns != null ) {
            return;
        }
        GameObject cDummy = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
                                                    base.gameObject,
                                                    "Prefabs/UIEliteBtns",
                                                    "Scripts/UIEliteBtns" );
        cDummy.name = DataTableManager.strUI_ELITE_BTNS;
        m_cEliteBtns = cDummy.GetComponent<UIEliteBtns>();
        m_cEliteBtns.Show( false );
    }
    
    /// <summary>
    /// Selects the character; outside SOUL_ARMOR it then builds one auto-equip button that is
    /// enabled only when CheckAutoEquipList leaves dicAutoEquipList with at least one entry. The
    /// selected UID is cast to the class enum for that check. On SOUL_ARMOR the list stays empty
    /// and no buttons appear.
    /// </summary>
    public void ClickForceCharEvent( int _nUID, GameObject _gObjTarget ) {
        ClickCharEvent( _nUID );

        List<EliteBtnInfo> listBtnInfo = new List<EliteBtnInfo>();

        if( m_eHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ) {
            COMMONTYPE.eCLASS eClass = (COMMONTYPE.eCLASS)m_cCharTabList.GetSelectCharUID();
            bool bIsSucess = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().CheckAutoEquipList( eClass, ref dicAutoEquipList );
            bool bIsAbleAutoEquip = ( dicAutoEquipList != null && dicAutoEquipList.Count > 0 ? true : false );
            string strAutoEquipMsg = bIsAbleAutoEquip ? "Auto-equip is available to automatically\nequip items more specialized for the\ncharacter-selected item type\nand have high battle power\nthan equipped items."
                                                        : "You don't have equipment that can\nimprove your battle power."; 
            EliteBtnInfo stBtnInfo = new EliteBtnInfo( strAutoEquipMsg, bIsAbleAutoEquip, this.AutoEuipItem );
            
            listBtnInfo.Add( stBtnInfo );
        }
        
        if( listBtnInfo.Count > 0 ) {
            AttachEliteBtns();
            m_cEliteBtns.Show( true, _gObjTarget, listBtnInfo, true );
        }
    }
    
    /// <summary>
    /// Item sequence the elite buttons act on. ClickForceItemSlotEvent sets it before its lookup,
    /// and every Force callback and Sell_Item reads it back.
    /// </summary>
    [HideInInspector]
    public long m_lForceTargetSeq = 0;
    
    /// <summary>
    /// Builds the elite buttons for one item slot. A worn part gets unequip plus at most one
    /// improvement button; an inventory item gets equip, at most one improvement button and sell.
    /// The buttons are then shown next to the target, and the copied slot is scaled and filled with
    /// the item.
    /// </summary>
    public void ClickForceItemSlotEvent( long _lSeqID, bool _bIsEquipParts, GameObject _gObjTarget ) {
        AttachEliteBtns();
        
        m_lForceTargetSeq = _lSeqID;
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( _lSeqID );
        if( cInvenItemInfo == null ) {
            return;
        }

        ItemBase baseItem = cInvenItemInfo.getItemInfo( (ITEMTYPE.eBASE)cInvenItemInfo.cItem.type );
        if( baseItem == null ) {
            return;
        }

        if( UserInfo.getInstance().m_Identified_Inven_List.Contains( _lSeqID ) ) {
            UserInfo.getInstance().m_Identified_Inven_List.Remove( _lSeqID );
        }

        cInvenItemInfo.m_bNew = false;


        List<EliteBtnInfo> listBtnInfo = new List<EliteBtnInfo>();
        
        EliteBtnInfo stListBtnInfo = null;

        bool bEquipState = false;
        string strMessage = string.Empty;

        // 현재 슬롯 상태.
        if( _bIsEquipParts ) {
            // 언장착 가능한 상태.
            bEquipState = !BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory( (UIInventoryItemList.eItemListType)baseItem.m_nInvenTabIdx, 1 );
            // bEquipState is true when IsFull_Inventory reports the item's inventory tab, taken
            // from m_nInvenTabIdx, as not full.
            strMessage = bEquipState ? "Check if can be unequipped." : "Cannot unequip due to inventory space is insufficient.";
            stListBtnInfo = new EliteBtnInfo( strMessage, bEquipState, this.ForceUnEquipItem );
            listBtnInfo.Add( stListBtnInfo );


            // 강화 가능한 상태.
            stListBtnInfo = null;
            // && binds tighter than ||: upgrade when the enchant grade is 5, or for an epic sword
            // whose enchantExp has reached m_nNeedExp. Else any grade but LEGEND gets enchant, and
            // a LEGEND that isn't an avatar or epic sword gets polishing, enabled only while
            // unpolished. Example: an epic sword with enchantExp 120 and need 100 gets upgrade; a
            // LEGEND avatar gets no improvement button.
            if( baseItem.m_nEnchantGrade == 5 || baseItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD && baseItem.m_nNeedExp <= cInvenItemInfo.cItem.enchantExp ) {
                stListBtnInfo = new EliteBtnInfo( "Upgrade synthesis is available.", true, this.ForceUpgradeItem );
            }
            else if( baseItem.m_eGrade != COMMONTYPE.eGRADE.LEGEND ) {
                stListBtnInfo = new EliteBtnInfo( "Enchantment is available.", true, this.ForceEnchantItem );
            }
            else if( baseItem.m_eBaseType != ITEMTYPE.eBASE.AVATAR && baseItem.m_eBaseType != ITEMTYPE.eBASE.EPIC_SWORD ) {
                // 연마 가능한 상태.
                bEquipState = cInvenItemInfo.m_bIsPolished == false;
                strMessage = bEquipState ? "Polishing is available." : "Check for necessary resources for polishing.";
                stListBtnInfo = new EliteBtnInfo( strMessage, bEquipState, this.ForcePolishingItem );
            }

            if( stListBtnInfo != null ) {
                listBtnInfo.Add( stListBtnInfo );
            }
        }
        else {
            // 장착 가능한 상태.
            InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( (long)m_cCharTabList.GetSelectCharUID() );
            if( cHeroInfo != null ) {
                EquipmentInfo cEquipInfo = baseItem as EquipmentInfo;
                // Stays false when no hero is found or the item isn't EquipmentInfo.
                bEquipState = cEquipInfo != null && !cEquipInfo.isLimitClass( cHeroInfo.getHeroInfo().m_eClassType );
            }
            strMessage = bEquipState ? "This item can be equipped." : "Inappropriate item type.";
            stListBtnInfo = new EliteBtnInfo( strMessage, bEquipState, this.ForceEquipItem );
            listBtnInfo.Add( stListBtnInfo );

            // 강화 가능한 상태.
            stListBtnInfo = null;
            // Same choice between upgrade, enchant and polishing as for worn parts.
            if( baseItem.m_nEnchantGrade == 5 || baseItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD && baseItem.m_nNeedExp <= cInvenItemInfo.cItem.enchantExp ) {
                stListBtnInfo = new EliteBtnInfo( "Upgrade synthesis is available.", true, this.ForceUpgradeItem );
            }
            else if( baseItem.m_eGrade != COMMONTYPE.eGRADE.LEGEND) {
                stListBtnInfo = new EliteBtnInfo( "Enchantment is available.", true, this.ForceEnchantItem );
            }
            else if( baseItem.m_eBaseType != ITEMTYPE.eBASE.AVATAR && baseItem.m_eBaseType != ITEMTYPE.eBASE.EPIC_SWORD ) {
                // 연마 가능한 상태.
                bEquipState = cInvenItemInfo.m_bIsPolished == false;
                strMessage = bEquipState ? "Polishing is available." : "Check for necessary resources for polishing.";
                stListBtnInfo = new EliteBtnInfo( strMessage, bEquipState, this.ForcePolishingItem );
            }

            if( stListBtnInfo != null ) {
                listBtnInfo.Add( stListBtnInfo );
            }

            // Sell is always offered enabled for inventory items; Sell_Item checks m_bEnableSell
            // only when pressed.
            stListBtnInfo = new EliteBtnInfo( "This item can be sold.", true, this.Sell_Item );
            listBtnInfo.Add( stListBtnInfo );
        }


        m_cEliteBtns.Show( true, _gObjTarget, listBtnInfo, _bIsEquipParts );
        
        // The copied slot is scaled 0.72 for a worn avatar or epic sword and 0.54 for other worn
        // parts; inventory copies keep scale 1.
        if( m_cEliteBtns.m_gObjCopyTarget != null ) {
            if( _bIsEquipParts ) {
                Transform trans = m_cEliteBtns.m_gObjCopyTarget.transform;

                if( baseItem.m_eBaseType == ITEMTYPE.eBASE.AVATAR || baseItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD ) {
                    trans.localScale = new Vector3( 0.72f, 0.72f, 1.0f );
                }
                else {
                    trans.localScale = new Vector3( 0.54f, 0.54f, 1.0f );
                }
            }
            else {
                m_cEliteBtns.m_gObjCopyTarget.transform.localScale = Vector3.one;
            }

            UIItemSlot cSlot = m_cEliteBtns.m_gObjCopyTarget.GetComponent<UIItemSlot>();
            if( cSlot != null ) {
                // Whether the copied slot shows as equippable follows the same class limit check
                // as the equip button.
                cSlot.SetItemSlot( ref cInvenItemInfo, false );

                InvenHeroInfo cHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( (long)m_cCharTabList.GetSelectCharUID() );
                if( cHeroInfo != null ) {
                    cSlot.IsPossibleEquip = !baseItem.isLimitClass( cHeroInfo.getHeroInfo().m_eClassType );
                }
            }
        }
    }
    
    /// <summary>
    /// Like the other elite callbacks, it ignores its arguments and acts on m_lForceTargetSeq.
    /// </summary>
    void ForceEquipItem( params object[] _arglist ) {
        m_cEquipMgr.EquipEquipment( m_lForceTargetSeq );
    }
    
    /// <summary>
    /// Unequips into the inventory tab given by the item's m_nInvenTabIdx.
    /// </summary>
    void ForceUnEquipItem( params object[] _arglist ) {
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lForceTargetSeq );
        if( cInvenItemInfo != null ) {
            
            ItemBase baseItem = cInvenItemInfo.getItemInfo( (ITEMTYPE.eBASE)cInvenItemInfo.cItem.type );
            if( baseItem != null ) {
                m_cEquipMgr.UnEquipEquipment( m_lForceTargetSeq, (UIInventoryItemList.eItemListType)baseItem.m_nInvenTabIdx );
            }
        }
    }
    
    /// <summary>
    /// For an avatar outside SOUL_ARMOR it first switches tab without closing pops, then opens
    /// enchant on the target and re-sorts the item list to the item's inventory tab.
    /// </summary>
    void ForceEnchantItem( params object[] _arglist ) {
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lForceTargetSeq );
        if( cInvenItemInfo != null ) {
            if( m_eHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ) {
                if( cInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.AVATAR ) {
                    ChangeTab( eHeroManageTabState.EHMTS_SOUL_ARMOR, false, false );
                }
            }
        }
        
        ShowEnchant( true, m_lForceTargetSeq, UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT );
        
        
        
        ItemBase baseItem = cInvenItemInfo.getItemInfo( (ITEMTYPE.eBASE)cInvenItemInfo.cItem.type );
        if( baseItem != null ) {
            m_cInventoryBag.m_cItemList.TabSortRefresh( (UIInventoryItemList.eItemListType)baseItem.m_nInvenTabIdx );
        }
    }
    
    /// <summary>
    /// Same tab switch as ForceEnchantItem, then opens the enchant content in upgrade mode, which
    /// makes the sub tab label and screen log say upgrade.
    /// </summary>
    void ForceUpgradeItem( params object[] _arglist ) {
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lForceTargetSeq );
        if( cInvenItemInfo != null ) {
            if( m_eHeroManageTabState != eHeroManageTabState.EHMTS_SOUL_ARMOR ) {
                if( cInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.AVATAR ) {
                    ChangeTab( eHeroManageTabState.EHMTS_SOUL_ARMOR, false, false );
                }
            }
        }
        ShowEnchant( true, m_lForceTargetSeq, UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE );
    }
    
    /// <summary>
    /// Opens the produce view and targets the basic-item craft for the item's code when one exists;
    /// no craft info leaves the view open without a target.
    /// </summary>
    void ForcePolishingItem( params object[] _arglist ) {
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lForceTargetSeq );
        if( cInvenItemInfo != null ) {
            UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_PRODUCE, false );
            UIProduceRoot cProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>( eUI_InstanceType.EUI_PRODUCE );
            if( cProduceRoot != null ) {
                CraftInfo stCraftInfo = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem( cInvenItemInfo.cItem.code );
                if( stCraftInfo != null ) {
                    cProduceRoot.SetTargetCraftInfo( stCraftInfo.m_nUID );
                }
            }
        }
    }

    /// <summary>
    /// Items with m_bEnableSell false get a one-button message popup instead. Other items open the
    /// sell popup for the target sequence and base type.
    /// </summary>
    void Sell_Item( params object[] _arglist ) {
        InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lForceTargetSeq );
        if( cInvenItemInfo == null ) {
            return;
        }

        ItemBase baseItem = cInvenItemInfo.getItemInfo( (ITEMTYPE.eBASE)cInvenItemInfo.cItem.type );
        if( baseItem.m_bEnableSell == false ) {
            UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "아이템을 판매할 수 없습니다.", true, string.Empty, true, true, false, "Tutorial" );
            return;
        }

        UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON, false );
        UIPopup_Common cItemPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );
        if( cItemPopup != null ) {
            UIPopup_ItemSell cItemSellPopup = (UIPopup_ItemSell)cItemPopup.ShowPopup( UIPopup_Common.ePopupType.PT_ITEM_SELL );
            if( cItemSellPopup != null ) {
                cItemSellPopup.SetSellEnv( m_lForceTargetSeq, baseItem.m_eBaseType );
            }
        }
    }

    /// <summary>
    /// Splits dicAutoEquipList into all keys and the values above 0, then passes both lists to
    /// AutoEquip. Example: entries {10:0, 11:7} give keys [10, 11] and values [7]. An empty or null
    /// dictionary does nothing.
    /// </summary>
    void AutoEuipItem( params object[] _arglist ) {
        if( dicAutoEquipList == null || dicAutoEquipList.Count <= 0 ) {
            return;
        }

        List<long> lList = new List<long>();
        List<long> lEquipList = new List<long>();
        Dictionary<long, long>.Enumerator iter = dicAutoEquipList.GetEnumerator();
        while( iter.MoveNext() ) {
            lList.Add( iter.Current.Key );
            if( iter.Current.Value > 0 ) {
                lEquipList.Add( iter.Current.Value );
            }
        }
        m_cEquipMgr.AutoEquip( lList, lEquipList );
    }

    /// <summary>
    /// Points the drag sprite at the given atlas and sprite names, makes it visible and returns its
    /// object for the caller to move.
    /// </summary>
    public GameObject MakeDragItem( ref UIAtlas _cAtlas, string _strSprName_Item, string _strSprName_Grade  ) {
        m_sprDragItemImg.atlas = _cAtlas;
        m_sprDragItemImg.spriteName = _strSprName_Item;
        m_sprDragItemGradeImg.spriteName = _strSprName_Grade;
        m_sprDragItemImg.alpha = 1.0f;

        return m_sprDragItemImg.gameObject;
    }

    public void EndDragItem() {
        m_sprDragItemImg.alpha = 0.0f;
    }

    /// <summary>
    /// Cancel button of the item slot popup: closes the common popup and resets the equip manager's
    /// voice audio.
    /// </summary>
    void OnClose( params object[] _arglist ) {
        UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_COMMON );
        m_cEquipMgr.AudioVoiceInit();
    }

    /// <summary>
    /// Closes the item slot popup, then shows the sell popup for m_cEventInvenItem, the item from
    /// the last plain slot click.
    /// </summary>
    void OnSell( params object[] _arglist ) {
        UIPopup_Common cItemPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );
        if( cItemPopup != null ) {
            UIPopup_ItemSlot_2 cItemSlotPopup = (UIPopup_ItemSlot_2)cItemPopup.ShowPopup( UIPopup_Common.ePopupType.PT_ITEMSLOT_2 );
            if( cItemSlotPopup != null ) {
                cItemSlotPopup.ClosePopup();
            }

            UIPopup_ItemSell cItemSellPopup = (UIPopup_ItemSell)cItemPopup.ShowPopup( UIPopup_Common.ePopupType.PT_ITEM_SELL );
            if( cItemSellPopup == null ) {
                return;
            }

            ItemBase cBaseItemInfo = m_cEventInvenItem.getItemInfo( (ITEMTYPE.eBASE)m_cEventInvenItem.cItem.type );
            if( cBaseItemInfo == null ) {
                return;
            }
            cItemSellPopup.SetSellEnv( m_cEventInvenItem.m_lSequence, cBaseItemInfo.m_eBaseType );
        }
    }

    /// <summary>
    /// Counts identified items by base type and updates the tab marks, capped counts and top bar
    /// buttons. NONE counts all three types and updates every mark. BAG, SOUL_ARMOR or EPIC_SWORD
    /// updates only that tab, and the last two skip equipped items. Example: 12 new equipment items
    /// show "9+", 3 show "3".
    /// </summary>
    public void RefreshNewMarkForTabs( eHeroManageTabState _eType = eHeroManageTabState.EHMTS_NONE ) {
        int nNewItemCountOfEquipment = 0;
        int nNewItemCountOfAvatar = 0;
        int nNewItemCountOfEpicSword = 0;

        UserInfo cUserInfo = UserInfo.getInstance();
        Dictionary<long, InvenItemInfo> cList = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getList();

        Dictionary<long, InvenItemInfo>.Enumerator iter = cList.GetEnumerator();
        ItemBase cEquipmentInfo = null;
        InvenItemInfo cInvItemInfo = null;

        while( iter.MoveNext() ) {
            cInvItemInfo = iter.Current.Value;
            // Only items still in the identified list count as new; clicking an item removes it
            // from that list.
            if( cUserInfo.m_Identified_Inven_List.Contains( iter.Current.Key ) == false ) {
                continue;
            }

            cEquipmentInfo = cInvItemInfo.getItemInfo((ITEMTYPE.eBASE)cInvItemInfo.cItem.type);
            if( cEquipmentInfo == null ) {
                continue;
            }

            switch( _eType ) {
            case eHeroManageTabState.EHMTS_NONE:
                switch( cEquipmentInfo.m_eBaseType ) {
                case ITEMTYPE.eBASE.EQUIPMENT:
                    ++nNewItemCountOfEquipment;
                    break;
                case ITEMTYPE.eBASE.AVATAR:
                    ++nNewItemCountOfAvatar;
                    break;
                case ITEMTYPE.eBASE.EPIC_SWORD:
                    ++nNewItemCountOfEpicSword;
                    break;
                }
                break;
            case eHeroManageTabState.EHMTS_BAG:
                switch( cEquipmentInfo.m_eBaseType ) {
                case ITEMTYPE.eBASE.EQUIPMENT:
                    ++nNewItemCountOfEquipment;
                    break;
                }
                break;
            case eHeroManageTabState.EHMTS_SOUL_ARMOR:
                if( cInvItemInfo.m_bIsEquip ) {
                    continue;
                }

                switch( cEquipmentInfo.m_eBaseType ) {
                case ITEMTYPE.eBASE.AVATAR:
                    ++nNewItemCountOfAvatar;
                    break;
                }
                break;
            case eHeroManageTabState.EHMTS_EPIC_SWORD:
                if( cInvItemInfo.m_bIsEquip ) {
                    continue;
                }

                switch( cEquipmentInfo.m_eBaseType ) {
                case ITEMTYPE.eBASE.EPIC_SWORD:
                    ++nNewItemCountOfEpicSword;
                    break;
                }
                break;
            }
        }

        // For NONE or EPIC_SWORD with no new epic swords counted, the produce view's craft
        // validation count for epic swords is used instead.
        if( _eType != eHeroManageTabState.EHMTS_BAG && _eType != eHeroManageTabState.EHMTS_SOUL_ARMOR && nNewItemCountOfEpicSword == 0 ) {
            // 엣지가 있을경우 무조건 출력.
            UIProduceRoot cProdRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>( eUI_InstanceType.EUI_PRODUCE );
            if( cProdRoot != null ) {
                nNewItemCountOfEpicSword = cProdRoot.m_cProduce.CHECKER.GetValidationCount( CRAFT.eCRAFTTYPE.EPICSWORD );
            }
        }

        bool bDisplayNewMarkOfEquipment = nNewItemCountOfEquipment > 0;
        bool bDisplayNewMarkOfAvatar = nNewItemCountOfAvatar > 0;
        bool bDisplayNewMarkOfEpicSword = nNewItemCountOfEpicSword > 0;

        switch( _eType ) {
        case eHeroManageTabState.EHMTS_BAG:
            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, bDisplayNewMarkOfEquipment);
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_BAG].SetActive( bDisplayNewMarkOfEquipment );
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_BAG].text = nNewItemCountOfEquipment > 9 ? "9+" : nNewItemCountOfEquipment.ToString();
            break;
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, bDisplayNewMarkOfEpicSword);
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_EPIC_SWORD].SetActive( bDisplayNewMarkOfEpicSword );
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_EPIC_SWORD].text = nNewItemCountOfEpicSword > 9 ? "9+" : nNewItemCountOfEpicSword.ToString();
            break;
        case eHeroManageTabState.EHMTS_SOUL_ARMOR:
            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_SOUL_MANAGE, bDisplayNewMarkOfAvatar);
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_SOUL_ARMOR].SetActive( bDisplayNewMarkOfAvatar );
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_SOUL_ARMOR].text = nNewItemCountOfAvatar > 9 ? "9+" : nNewItemCountOfAvatar.ToString();
            break;
        default:
            // The hero manage top bar button covers both equipment and epic sword marks; the soul
            // manage button covers avatars.
            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, bDisplayNewMarkOfEpicSword || bDisplayNewMarkOfEquipment);
            UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_SOUL_MANAGE, bDisplayNewMarkOfAvatar);
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_BAG].SetActive( bDisplayNewMarkOfEquipment );
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_EPIC_SWORD].SetActive( bDisplayNewMarkOfEpicSword );
            m_arrTabNewMarks[(int)eHeroManageTabState.EHMTS_SOUL_ARMOR].SetActive( bDisplayNewMarkOfAvatar );
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_BAG].text = nNewItemCountOfEquipment > 9 ? "9+" : nNewItemCountOfEquipment.ToString();
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_EPIC_SWORD].text = nNewItemCountOfEpicSword > 9 ? "9+" : nNewItemCountOfEpicSword.ToString();
            m_arrTabNewCounts[(int)eHeroManageTabState.EHMTS_SOUL_ARMOR].text = nNewItemCountOfAvatar > 9 ? "9+" : nNewItemCountOfAvatar.ToString();
            break;
        }
    }

    /// <summary>
    /// Opens the advice popup for the current tab, with ENCHANT content while enchanting and
    /// INVENTORY otherwise; with no tab set nothing is shown.
    /// </summary>
    void OnAdvice() {
        bool bIsEnchant = m_eHeroMangeContentsType == eHeroMangeContentsType.EHMTS_ENCHANT;
        switch( m_eHeroManageTabState ) {
        case eHeroManageTabState.EHMTS_BAG:
            if( bIsEnchant ) {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.ENCHANT, AdviceManager.eAdviceSubType.EQUILMENT );
            }
            else {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.INVENTORY, AdviceManager.eAdviceSubType.EQUILMENT );
            }
            break;
        case eHeroManageTabState.EHMTS_EPIC_SWORD:
            if( bIsEnchant ) {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.ENCHANT, AdviceManager.eAdviceSubType.EPIC_SWORD );
            }
            else {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.INVENTORY, AdviceManager.eAdviceSubType.EPIC_SWORD );
            }
            break;
        case eHeroManageTabState.EHMTS_SOUL_ARMOR:
            if( bIsEnchant ) {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.ENCHANT, AdviceManager.eAdviceSubType.AVATAR );
            }
            else {
                ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.INVENTORY, AdviceManager.eAdviceSubType.AVATAR );
            }
            break;
        }
    }
	
	/// <summary>
	/// Stored value is used by the next Open's Load_1 as the tab list's initial character.
	/// </summary>
	public void SetSelectedCharUID( int _nUID ) {
		m_nSelectedCharUID = _nUID;
	}





    /// <summary>
    /// For a worn item it closes the right pop, makes sure the left pop shows that item and places
    /// the skill pop at (13, -87). For an inventory item it closes the left pop and places the
    /// skill pop at (-1482, -87). m_bOpenRight records the worn case, and the ShowItemInfo hide
    /// paths use it to decide when to close this pop.
    /// </summary>
    public void ShowSkillLevelUpPop( SkillInfo _cSkilInfo, InvenItemInfo _cItemInfo ) {
        AttachSkillLevelUpPopup();

        if( _cItemInfo.m_bIsEquip ) {
            if( m_bShowItemInfo_R ) {
                ShowItemInfo( _cItemInfo.m_lSequence, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, false );
            }

            if( m_bShowItemInfo_L == false ) {
                ShowItemInfo( _cItemInfo.m_lSequence, UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM );
            }

            m_cSkillLevelUpPop.transform.localPosition = new Vector3( 13f, -87f, 0.0f );
        }
        else {
            if( m_bShowItemInfo_L ) {
                ShowItemInfo( _cItemInfo.m_lSequence, UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM, false );
            }

            m_cSkillLevelUpPop.transform.localPosition = new Vector3( -1482f, -87f, 0.0f );
        }

        m_cSkillLevelUpPop.OnOpen();
		m_cSkillLevelUpPop.m_bOpenRight = _cItemInfo.m_bIsEquip;
		m_cSkillLevelUpPop.SetSkillInfo( _cSkilInfo, _cItemInfo );
	}

	/// <summary>
	/// False until the pop has been loaded; afterwards it follows the pop object's own active flag.
	/// </summary>
	public bool IsShowSkillLevelUpPopup() {
		if( m_cSkillLevelUpPop != null ) {
			if( m_cSkillLevelUpPop.gameObject.activeSelf ) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Releases each held reference through Common.Util.Del, then empties and drops the auto-equip
	/// dictionary and releases the elite buttons.
	/// </summary>
	public override void OnDestroy() {
		Common.Util.Del<UIImageTabButtonInstance>( ref m_cHeroManageTabList );
		Common.Util.Del<UILabel>( ref m_lblSubTabUI );
		Common.Util.Del<GameObject>( ref m_gObjCharTabListDM );
		Common.Util.Del<UICharacterTabList>( ref m_cCharTabList );
		Common.Util.Del<GameObject>( ref m_gObjHeroInfo_Root );
		Common.Util.Del<UIHeroInfoPop>( ref m_cHeroInfoPop );
		Common.Util.Del<UIInventoryBag>( ref m_cInventoryBag );
		Common.Util.Del<UIEquipmentInfoPop>( ref m_cEquipmentInfoPop_Equip );
		Common.Util.Del<GameObject>( ref m_gObjPossessedItem_Root );
		Common.Util.Del<UIEquipmentInfoPop>( ref m_cEquipmentInfoPop_Possessed );
        Common.Util.Del<UIPartsView>( ref m_cPartsView );
		Common.Util.Del<UIEpicSword_List>( ref m_cEpicSword_List );
		Common.Util.Del<UIEpicItemDetailInfoPop>( ref m_cEpicItemDetailInfoPop );
		Common.Util.Del<UIEnchantMgr>( ref m_cEnchantMgr );
		Common.Util.Del<UIEquipMgr>( ref m_cEquipMgr );
		Common.Util.Del<InvenItemInfo>( ref m_cEventInvenItem );
		Common.Util.Del<TutorialInfo>( ref m_cInfoForSlot );
		Common.Util.Del<UISkillLevelUpPop>( ref m_cSkillLevelUpPop );
		
		if( dicAutoEquipList != null ) {
			dicAutoEquipList.Clear();
		}
		dicAutoEquipList = null;
		
		Common.Util.Del<UIEliteBtns>( ref m_cEliteBtns );
	}


    // Enumerators!
	public enum eHeroManageTabState {
		/// <summary>
		/// Values double as indexes into the tab, mark and count arrays, with NONE at -1 outside
		/// those ranges.
		/// </summary>
		EHMTS_NONE = -1,
		EHMTS_BAG,
		EHMTS_SOUL_ARMOR,
		EHMTS_EPIC_SWORD,
	}
	public enum eHeroMangeContentsType {
		/// <summary>
		/// Only one content mode exists besides NONE; ShowEnchant switches between the two.
		/// </summary>
		EHMTS_NONE = -1,
		EHMTS_ENCHANT,
	}
}
