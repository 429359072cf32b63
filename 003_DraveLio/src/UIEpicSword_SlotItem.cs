/*
 * Drives one slot in the epic sword list of the hero management screen. The slot shows either an
 * owned sword, with an equip marker and a white arrow, or a craft target, with a grey arrow and an
 * active or inactive state panel. SetInfo clears the slot through Init, fills the sprites, loads
 * effect objects under the grade sprite and picks the state. For an owned, equipped sword, holding
 * a touch for 0.2 s makes a drag copy through UIHeroManage, and dropping it on a collider named
 * "Card" equips the sword. A tap either opens item info, opens production or opens epic details,
 * while OnClick_Press opens a set of context buttons instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UIEpicSword_SlotItem : MonoBehaviour
{
    // The name given to the grade effect objects loaded under the slot.
    static readonly string s_EffectRootName = "EffectRoot";

    /// <summary>
    /// Its text is copied into the epic detail popup when a craft slot is opened.
    /// </summary>
    public UILabel m_lblStepIdx;

    public UISprite m_sprItemImg;
    /// <summary>
    /// Besides the grade box, this sprite's GameObject is the parent for the loaded effect objects.
    /// </summary>
    public UISprite m_sprItemGrade;

    public UILabel m_lblPossessedState;
    /// <summary>
    /// The enabled flag of this sprite is the only record that the sword is equipped, and press and
    /// drag handling checks it before starting a drag.
    /// </summary>
    public UISprite m_sprEquipState;

    public GameObject m_gObjStateActive;
    public UILabel m_lblStateActive;

    /// <summary>
    /// Group shown for craft slots that can't be crafted yet, and for completed slots; the two
    /// labels under it tell which reason applies.
    /// </summary>
    public GameObject m_gObjStateInActive;
    public UILabel m_lblStateInActive_Material;
    public UILabel m_lblStateInActive_Chapter;
    public UISprite m_sprStateInActiveMask;

    public UISprite m_sprNewMark;

    /// <summary>
    /// Item table UID of the shown entry; stays 0 when SetInfo returns false.
    /// </summary>
    int m_nUID = 0;



    /// <summary>
    /// Only stored here; SetSelected decides its value.
    /// </summary>
    bool m_bIsSelected = false;
    public int UID
    {
        get
        {
            return m_nUID;
        }
    }
    public bool Select
    {
        get
        {
            return m_bIsSelected;
        }
        set
        {
            m_bIsSelected = value;
        }
    }

    /// <summary>
    /// Reads and writes the sprite's enabled flag directly, so the mark has no separate state and
    /// m_sprNewMark must be assigned.
    /// </summary>
    public bool NEW_MARK
    {
        get
        {
            return m_sprNewMark.enabled;
        }
        set
        {
            m_sprNewMark.enabled = value;
        }
    }

    #region Possessed
    /// <summary>
    /// Tinted white for owned swords and grey for craft slots.
    /// </summary>
    public UISprite m_sprArrow;

    /// <summary>
    /// Inventory sequence of the owned sword; -1 after Init, and every guard treats values of 0 or
    /// below as no owned item.
    /// </summary>
    [HideInInspector]
    public long m_lPossessedItemSeq;
    #endregion Possessed

    #region CraftInfo
    /// <summary>
    /// Non-null only for slots that are not owned and were given craft info.
    /// </summary>
    CraftInfo m_CraftInfo = null;
    /// <summary>
    /// True only when the area check and the material check both passed; it keeps the new mark on
    /// and sends a tap to production.
    /// </summary>
    bool m_bIsPossibleCraft = false;
    /// <summary>
    /// Set by SetCompleteSlot and cleared by Init; it stops click handling once selection and
    /// new-mark handling are done.
    /// </summary>
    bool m_bIsCompleteSlot = false;
    #endregion CraftInfo



    /// <summary>
    /// Cached so that repeated SetInfo calls on an owned slot don't load the effects again.
    /// </summary>
    GameObject m_gObjDefaultEffect = null;
    GameObject m_gObjGradeEffect = null;

    #region DragItem
    /// <summary>
    /// True from touch-down until the 0.2 s hold ends, a drag starts or a force touch cancels it;
    /// Update only runs its timer while this is true.
    /// </summary>
    bool bOnlyPress = false;
    float fPressTime = 0.0f;

    /// <summary>
    /// Set when the hold made a drag copy; OnDragStart turns it into bIsOnDragFrag.
    /// </summary>
    bool bDragItemReady = false;
    /// <summary>
    /// Marks an active item drag; OnDrag and OnDragEnd do nothing without it, and taps are ignored
    /// while it is set.
    /// </summary>
    bool bIsOnDragFrag = false;
    GameObject _gObjDragTarget = null;
    #endregion

    /// <summary>
    /// Resets the slot to an empty, unowned, unselected state; SetInfo calls it first, so fields
    /// from the previous item don't carry over.
    /// </summary>
    public void Init()
    {
        m_sprItemImg.spriteName = string.Empty;
        m_sprItemGrade.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(COMMONTYPE.eGRADE.UNKNOWN);

        m_lblPossessedState.gameObject.SetActive(false);

        m_gObjStateActive.SetActive(false);
        m_gObjStateInActive.SetActive(false);
        m_sprStateInActiveMask.enabled = false;

        Select = false;

        m_lPossessedItemSeq = -1;
        m_CraftInfo = null;
        m_bIsPossibleCraft = false;
        m_bIsCompleteSlot = false;
        m_sprArrow.color = Color.white;

        m_nUID = 0;
        NEW_MARK = false;
    }

    /// <summary>
    /// Returns false only when the sword is not owned (UID of 0 or below) and _CraftInfo is null;
    /// the slot then stays in its Init state. _bNeedInActivePre is only ever set to true, for owned
    /// swords, and is left as the caller passed it otherwise.
    /// </summary>
    public bool SetInfo(ItemBase _cItemBase, int _nPossessedItemUID, bool _bIsEquip, CraftInfo _CraftInfo, ref bool _bNeedInActivePre)
    {
        Init();
        Util.SetAtlasImg(ref m_sprItemImg, _cItemBase.getResPath(9), _cItemBase.getResPath(10));
        m_sprItemGrade.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(_cItemBase.m_eGrade);
        // Effects exist only for owned swords; an unowned call destroys any that were loaded.
        SetItemEffect(_nPossessedItemUID > 0, _cItemBase.m_eGrade);
        if (_nPossessedItemUID > 0)
        {
            List<long> WeaponSeqList = new List<long>();
            // If the inventory has no sequence for this UID, m_lPossessedItemSeq stays -1, so the
            // slot looks owned but drag, info and context actions stay off.
            BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemSequenceListWithUID(_nPossessedItemUID, ref WeaponSeqList);
            if (WeaponSeqList.Count > 0)
                m_lPossessedItemSeq = WeaponSeqList[0];

            m_lblPossessedState.gameObject.SetActive(true);
            m_gObjStateActive.SetActive(false);
            m_gObjStateInActive.SetActive(false);
            m_sprEquipState.enabled = _bIsEquip;

            m_sprArrow.color = Color.white;

            _bNeedInActivePre = true;
        }
        else
        {
            if(_CraftInfo == null)
                return false;

            m_CraftInfo = _CraftInfo;
            m_lblPossessedState.gameObject.SetActive(false);
            m_gObjStateActive.SetActive(false);
            m_gObjStateInActive.SetActive(false);
            m_sprArrow.color = new Color(0.470588f, 0.470588f, 0.470588f);

            // The area check comes first. For example, a slot whose area is open but lacks
            // materials shows the inactive group with the material label, and a slot whose area is
            // closed shows the chapter label whatever its materials.
            if (m_CraftInfo.IsPossibleCraft_Area())
            {
                if (m_CraftInfo.IsEnoughMaterial())
                {
                    m_gObjStateActive.SetActive(true);
                    m_bIsPossibleCraft = true;
                    // Only a fully craftable slot gets the new mark here.
                    NEW_MARK = true;
                }
                else
                {
                    m_gObjStateInActive.SetActive(true);
                    m_sprStateInActiveMask.enabled = true;
                    m_lblStateInActive_Material.enabled = true;
                    m_lblStateInActive_Chapter.enabled = false;
                }
            }
            else
            {
                m_gObjStateInActive.SetActive(true);
                m_sprStateInActiveMask.enabled = true;
                m_lblStateInActive_Material.enabled = false;
                m_lblStateInActive_Chapter.enabled = true;
            }
        }

        // Assigned last, so the early false return leaves the UID at 0.
        m_nUID = _cItemBase.m_nUID;

        return true;
    }

    /// <summary>
    /// Loads the default mask once and, for LEGEND grade only, a grade effect once, both as
    /// children of the grade sprite under s_EffectRootName; other grades return before loading a
    /// grade effect.
    /// </summary>
    void SetItemEffect(bool _bPossessed, COMMONTYPE.eGRADE _eGrade)
    {
        if (!_bPossessed)
        {
            if (m_gObjDefaultEffect != null)
            {
                Destroy(m_gObjDefaultEffect);
            }
            if(m_gObjGradeEffect != null)
            {
                Destroy(m_gObjGradeEffect);
            }

            return;
        }

        string strEffect = string.Empty;

        // Default Fixed Mask
        if (m_gObjDefaultEffect == null)
        {
            strEffect = DATATABLE_IDX.S_IMAGE.getData(225426);
            m_gObjDefaultEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                m_sprItemGrade.gameObject, strEffect, s_EffectRootName, true);

            UISprite curDefaultEffect = m_gObjDefaultEffect.GetComponent<UISprite>();
            // The depth is set only when the loaded root carries a UISprite.
            if (curDefaultEffect != null)
                curDefaultEffect.depth = 8;
        }

        // Grade Effect (Legend)
        if (m_gObjGradeEffect == null)
        {
            switch (_eGrade)
            {
                case COMMONTYPE.eGRADE.LEGEND:
                    strEffect = DATATABLE_IDX.S_IMAGE.getData(225584);
                    break;
                default:
                    return;
            }
            m_gObjGradeEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                m_sprItemGrade.gameObject, strEffect, s_EffectRootName, true);
        }

        return;
    }

    /// <summary>
    /// Turns the slot into a finished entry: the inactive group with the chapter label, no craft
    /// option and no new mark. SetInfo's Init clears m_bIsCompleteSlot, so this must be called
    /// after SetInfo.
    /// </summary>
    public void SetCompleteSlot()
    {
        m_bIsCompleteSlot = true;

        m_lblPossessedState.gameObject.SetActive(false);

        m_gObjStateActive.SetActive(false);
        m_bIsPossibleCraft = false;

        m_gObjStateInActive.SetActive(true);
        m_sprStateInActiveMask.enabled = true;
        m_lblStateInActive_Material.enabled = false;
        m_lblStateInActive_Chapter.enabled = true;

        NEW_MARK = false;
    }

    /// <summary>
    /// Sets Select to true only when the given slot is this instance; null or any other slot clears
    /// it.
    /// </summary>
    public void SetSelected(UIEpicSword_SlotItem _cEpicSword_SlotItem = null)
    {
        if(_cEpicSword_SlotItem == null)
        {
            Select = false;
            return;
        }

        Select = _cEpicSword_SlotItem == this ? true : false;
    }

    #region DragItem Event
    /// <summary>
    /// Touch press and release for the hold-to-drag gesture, active only for an owned, equipped
    /// sword while no force-touch target is enabled. Press restarts the hold timer and drag flags;
    /// release turns scrolling back on and ends any drag copy that the hold created.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (m_lPossessedItemSeq <= 0)
            return;
        if (!m_sprEquipState.enabled)
            return;

        if (SingletonTemplate<GlobalGameObject>.Instance.TouchController.m_bEnableForceTouchTarget)
            return;

        bOnlyPress = isPressed;
        if (isPressed)
        {
            // Press
            bDragItemReady = false;
            bIsOnDragFrag = false;
            fPressTime = 0f;
        }
        else
        {
            // Release
            UIDragScrollView cDragScrollView = GetComponent<UIDragScrollView>();
            if (cDragScrollView != null)
                cDragScrollView.enabled = true;

            if (bDragItemReady || bIsOnDragFrag)
            {
                UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cHeroManage != null)
                    cHeroManage.EndDragItem();
            }
        }
    }

    /// <summary>
    /// Hold timer, counted with RealTime.deltaTime. At 60 frames per second the 0.2 s limit is
    /// reached after about 12 frames. The drag copy is made only while the hero management view is
    /// current and none of its content modes or info popups is open.
    /// </summary>
    void Update()
    {
        if (!bOnlyPress)
            return;
        // A force press cancels the hold, so no drag copy is made.
        if (SingletonTemplate<GlobalGameObject>.Instance.TouchController.IsForceTouchPress)
        {
            bOnlyPress = false;
            return;
        }

        fPressTime += RealTime.deltaTime;
        if (fPressTime >= 0.2f)
        {
            bOnlyPress = false;

            if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_HERO_MANAGE)
                return;
            UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
            if (cHeroManage == null || cHeroManage.m_eHeroMangeContentsType != UIHeroManage.eHeroMangeContentsType.EHMTS_NONE
                || cHeroManage.m_bShowHeroInfo || cHeroManage.m_bShowItemInfo_L || cHeroManage.m_bShowItemInfo_R)
                return;

            UIAtlas itemAtlas = m_sprItemImg.atlas;
            _gObjDragTarget = cHeroManage.MakeDragItem(ref itemAtlas, m_sprItemImg.spriteName,
                m_sprItemGrade.spriteName);
            if (_gObjDragTarget == null)
                return;
            SetDragItemPos();

            bDragItemReady = true;

            // Scrolling is turned off so that moving the finger drags the copy instead of
            // scrolling the list.
            UIDragScrollView cDragScrollView = GetComponent<UIDragScrollView>();
            if (cDragScrollView != null)
                cDragScrollView.enabled = false;
        }
    }

    /// <summary>
    /// If the hold had already made a drag copy, the drag becomes an item drag. If not, clearing
    /// bOnlyPress stops the timer, so an ordinary scroll never turns into an item drag.
    /// </summary>
    void OnDragStart()
    {
        if (m_lPossessedItemSeq <= 0)
            return;
        if (!m_sprEquipState.enabled)
            return;

        if (SingletonTemplate<GlobalGameObject>.Instance.TouchController.m_bEnableForceTouchTarget)
            return;

        bOnlyPress = false;

        bIsOnDragFrag = bDragItemReady;

        if (!bDragItemReady)
            return;

        bDragItemReady = false;
    }

    void OnDrag()
    {
        if (!bIsOnDragFrag)
            return;

        SetDragItemPos();
    }

    /// <summary>
    /// Equips the sword only when the drag image is still visible (alpha above 0) and the release
    /// point is over a collider named "Card"; in both of those cases the drag copy is then ended.
    /// </summary>
    void OnDragEnd()
    {
        if (!bIsOnDragFrag)
            return;

        string strTargetObjName = "Card";
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        if(cHeroManage.m_sprDragItemImg.alpha <= 0)
            return;

        if (IsOnEvent(strTargetObjName))
        {
            cHeroManage.m_cEquipMgr.EquipEquipment(m_lPossessedItemSeq);
        }

        cHeroManage.EndDragItem();
        _gObjDragTarget = null;
    }

    /// <summary>
    /// Casts a ray from the main camera through the first touch and returns true if any hit
    /// collider has the given name; it needs an active touch, and it returns false when there is no
    /// main camera.
    /// </summary>
    bool IsOnEvent(string _strTargetObjName)
    {
        if (Camera.main != null)
        {
            Ray _ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit[] hits = Physics.RaycastAll(_ray);
            if (hits != null && hits.Length > 0)
            {
                for (int i = 0; i < hits.Length; ++i)
                {
                    if (hits[i].collider.name == _strTargetObjName)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Moves the drag copy to the first touch's world position in x and y and keeps its own z.
    /// </summary>
    void SetDragItemPos()
    {
        if (_gObjDragTarget == null)
            return;

        Vector3 pos = Vector3.zero;

        pos = (Vector3)Input.GetTouch(0).position;
        pos = Camera.main.ScreenToWorldPoint(pos);

        _gObjDragTarget.transform.position = new Vector3(pos.x, pos.y, _gObjDragTarget.transform.position.z);
    }
    #endregion DragItem Event

    /// <summary>
    /// Clears the new mark unless the slot is craftable, whose mark stays. For an owned sword it
    /// also removes the first matching sequence from the identified inventory list and refreshes
    /// the tab marks.
    /// </summary>
    void RefreshNewMark()
    {
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        if (m_sprNewMark.enabled && !m_bIsPossibleCraft)
        {
            m_sprNewMark.enabled = false;

            if (m_lPossessedItemSeq > 0)
            {
                List<long> iip = UserInfo.getInstance().m_Identified_Inven_List;
                for (int i = 0; i < iip.Count; ++i)
                {
                    if (m_lPossessedItemSeq == iip[i])
                    {
                        iip.RemoveAt(i);
                        break;
                    }
                }

                cHeroManage.RefreshNewMarkForTabs(UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD);
            }
        }
    }

    /// <summary>
    /// Ignored during an item drag and while the list's SpringPanel is still moving. The slot is
    /// selected before the complete check, so completed slots can still be selected.
    /// </summary>
    void OnClick()
    {
        if (bDragItemReady || bIsOnDragFrag)
            return;

        UIDragScrollView cDragScrollView = GetComponent<UIDragScrollView>();
        if (cDragScrollView != null)
        {
            SpringPanel cSpringPanel = cDragScrollView.scrollView.GetComponent<SpringPanel>();
            if (cSpringPanel != null)
            {
                if (cSpringPanel.enabled)
                    return;
            }
        }

        AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay(DATATABLE_IDX.S_SOUND.getData(14048), true);

        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        RefreshNewMark();

        // Select Target Slot
        cHeroManage.m_cEpicSword_List.SetSelectSlotItem(this);

        if (m_bIsCompleteSlot)
            return;

        // Three outcomes: an owned sword opens its item info, a craftable slot opens production
        // aimed at its craft UID, and any other craft slot opens the epic detail popup with a
        // character preview.
        if (m_CraftInfo == null)
        {
            if (m_lPossessedItemSeq <= 0)
                return;

            cHeroManage.ShowItemInfo(m_lPossessedItemSeq, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, true);
            cHeroManage.m_cPartsView.ResetCharacter();
        }
        else if (m_bIsPossibleCraft)
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE);

            UIProduceRoot cProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
            if (cProduceRoot != null)
                cProduceRoot.SetTargetCraftInfo(m_CraftInfo.m_nUID);

            cHeroManage.m_cPartsView.ResetCharacter();
        }
        else
        {
            cHeroManage.ShowEpicDetailInfo(true, m_CraftInfo);
            cHeroManage.m_cEpicItemDetailInfoPop.m_lblStepIdx.text = m_lblStepIdx.text;
            cHeroManage.m_cPartsView.SetPreEpicChar(m_CraftInfo.m_nUID, EQUIPMENTTYPE.eEQUIP.EPIC_SWORD);
        }
    }

    /// <summary>
    /// Another tap handler that offers context buttons instead of opening views directly. During an
    /// item drag it acts as a touch release; otherwise it keeps the same SpringPanel guard as
    /// OnClick and clears the new mark before the complete check.
    /// </summary>
    void OnClick_Press()
    {
        if (bDragItemReady || bIsOnDragFrag)
        {
            OnPress(false);
            return;
        }

        UIDragScrollView cDragScrollView = GetComponent<UIDragScrollView>();
        if (cDragScrollView != null)
        {
            SpringPanel cSpringPanel = cDragScrollView.scrollView.GetComponent<SpringPanel>();
            if (cSpringPanel != null)
            {
                if (cSpringPanel.enabled)
                    return;
            }
        }

        RefreshNewMark();

        if (m_bIsCompleteSlot)
            return;

        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage != null)
        {
            cHeroManage.m_cEpicSword_List.SetSelectSlotItem(this);

            // Buttons are shown only if attaching them gave a button object; the vibration comes
            // after that check.
            cHeroManage.AttachEliteBtns();
            if (cHeroManage.m_cEliteBtns == null)
                return;

            NativeUtils.vibrate();

            if (m_CraftInfo == null)
            {
                if (m_lPossessedItemSeq <= 0)
                    return;

                InvenItemInfo Sword_Info = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lPossessedItemSeq);
                if (Sword_Info == null)
                    return;

                EliteBtnInfo cEliteBtnInfo = null;
                List<EliteBtnInfo> lstBtnInfo = new List<EliteBtnInfo>();

                // The first button equips the sword when its characterCode is 0 or below, and
                // unequips it otherwise.
                if (Sword_Info.cItem.characterCode <= 0)
                    cEliteBtnInfo = new EliteBtnInfo(DATATABLE_IDX.S_STRING.getData(76744), true, ForceEquipItem);
                else
                    cEliteBtnInfo = new EliteBtnInfo(DATATABLE_IDX.S_STRING.getData(76554), true, ForceUnEquipItem);
                lstBtnInfo.Add(cEliteBtnInfo);

                ItemBase cInvenItemInfo_Base = Sword_Info.getItemInfo((ITEMTYPE.eBASE)Sword_Info.cItem.type);
                if (cInvenItemInfo_Base == null)
                    return;

                // Non-LEGEND swords get a second button. For example, with m_nNeedExp 100 and
                // enchantExp 40 it offers enchanting, and with enchantExp 100 it offers upgrading.
                // LEGEND swords get only the equip or unequip button.
                if (cInvenItemInfo_Base.m_eGrade != COMMONTYPE.eGRADE.LEGEND)
                {
                    if (cInvenItemInfo_Base.m_nNeedExp > Sword_Info.cItem.enchantExp)
                        cEliteBtnInfo = new EliteBtnInfo(DATATABLE_IDX.S_STRING.getData(76649), true, ForceEnchantItem);
                    else
                        cEliteBtnInfo = new EliteBtnInfo(DATATABLE_IDX.S_STRING.getData(76618), true, ForceUpgradeItem);
                    lstBtnInfo.Add(cEliteBtnInfo);
                }

                cHeroManage.m_cEliteBtns.Show(true, this.gameObject, lstBtnInfo);
            }
            else
            {
                // A craft slot follows the same two branches as in OnClick.
                if (m_bIsPossibleCraft)
                {
                    UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE);

                    UIProduceRoot cProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
                    if (cProduceRoot != null)
                        cProduceRoot.SetTargetCraftInfo(m_CraftInfo.m_nUID);

                    cHeroManage.m_cPartsView.ResetCharacter();
                }
                else
                {
                    cHeroManage.ShowEpicDetailInfo(true, m_CraftInfo);
                    cHeroManage.m_cEpicItemDetailInfoPop.m_lblStepIdx.text = m_lblStepIdx.text;
                    cHeroManage.m_cPartsView.SetPreEpicChar(m_CraftInfo.m_nUID, EQUIPMENTTYPE.eEQUIP.EPIC_SWORD);
                }
            }
        }
    }


    /// <summary>
    /// Button callbacks ignore their argument list and act on m_lPossessedItemSeq.
    /// </summary>
    void ForceEquipItem(params object[] _arglist)
    {
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage != null)
        {
            cHeroManage.m_cEquipMgr.EquipEquipment(m_lPossessedItemSeq);
        }
    }

    /// <summary>
    /// Unequips only when both the inventory record and its item base are found, since the base
    /// supplies the inventory tab index.
    /// </summary>
    void ForceUnEquipItem(params object[] _arglist)
    {
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        InvenItemInfo Sword_Info = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lPossessedItemSeq);
        if (Sword_Info != null)
        {
            ItemBase cInvenItemInfo_Base = Sword_Info.getItemInfo((ITEMTYPE.eBASE)Sword_Info.cItem.type);
            if (cInvenItemInfo_Base != null)
            {
                cHeroManage.m_cEquipMgr.UnEquipEquipment(m_lPossessedItemSeq, (UIInventoryItemList.eItemListType)cInvenItemInfo_Base.m_nInvenTabIdx);
            }
        }
    }

    /// <summary>
    /// When the item's type is 2 and the view is not already on the soul armor tab, the tab is
    /// changed before the enchant view opens. The enchant view opens even when no inventory record
    /// is found, and the inventory list for the item's tab is sorted again afterwards.
    /// </summary>
    void ForceEnchantItem(params object[] _arglist)
    {
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        InvenItemInfo Sword_Info = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lPossessedItemSeq);
        if (Sword_Info != null)
        {
            if (cHeroManage.m_eHeroManageTabState != UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR)
            {
                if (Sword_Info.cItem.type == 2)
                    cHeroManage.ChangeTab(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR, false);
            }
        }

        cHeroManage.ShowEnchant(true, m_lPossessedItemSeq, UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT);

        ItemBase cInvenItemInfo_Base = Sword_Info != null ? Sword_Info.getItemInfo((ITEMTYPE.eBASE)Sword_Info.cItem.type) : null;
        if (cInvenItemInfo_Base != null)
        {
            cHeroManage.m_cInventoryBag.m_cItemList.TabSortRefresh((UIInventoryItemList.eItemListType)cInvenItemInfo_Base.m_nInvenTabIdx);
        }
    }

    /// <summary>
    /// Unlike ForceEnchantItem, this opens the upgrade process first and then applies the same
    /// possible change to the soul armor tab.
    /// </summary>
    void ForceUpgradeItem(params object[] _arglist)
    {
        UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cHeroManage == null)
            return;

        cHeroManage.ShowEnchant(true, m_lPossessedItemSeq, UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE);

        InvenItemInfo Sword_Info = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_lPossessedItemSeq);
        if (Sword_Info != null)
        {
            if (cHeroManage.m_eHeroManageTabState != UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR)
            {
                if (Sword_Info.cItem.type == 2)
                    cHeroManage.ChangeTab(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR, false);
            }
        }
    }
}
