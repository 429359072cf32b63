/*
 * Drives a single item slot in the inventory and equipment screens. It fills the icon, grade box
 * and the equipment or stack sub-groups from either an ItemBase or an InvenItemInfo, and spawns
 * set, epic and legend effect objects under an effect parent. m_lItemSeq and m_nItemUID act as a
 * cache, so filling a slot with the same item again returns early. Touch callbacks share a small
 * press state: a 0.2 second hold in the hero-manage screen builds a drag item, drag events move
 * it, and releasing over a named collider equips or unequips. Clicks are routed by the active UI
 * to the fitting room, to sell-choice toggling or to item-info display, and Init returns the slot
 * to its empty look.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------
// 인벤토리, 장착 슬롯의 아이템 UI 정의 스크립트
//--------------------------------------------------------------

public class UIItemSlot : MonoBehaviour
{
    public UISprite         m_sprDisableSlotImg;                //! 비 활성화 된 장착 슬롯의 이미지
    public UIEquipmentType  m_cEquipmentType;                   //! 장비타입 UI 그룹
    public UIStackType      m_cStackType;                       //! 중첩타입 UI 그룹
    public UISprite         m_sprItemImg;                       //! 아이템 이미지
    public UISprite         m_sprGradeBack;                     //! 등급박스 이미지
    public UISprite         m_sprSelectedImg;                   //! 선택된 슬롯 이미지
    public UISprite         m_sprChoiceSellImg;                 //! 판매 아이템로 선택 되었을 때의 이미지
    public UISprite         m_sprNewImg;                        //! 새로운 아이템 표시(미확인 등...)
    public GameObject       m_gObjEffectParent;                 //! 아이템 장비 등급 표기를 위한 시각효과 Efffect
    /// <summary>
    /// Loaded lazily by InitSpecialBuffSkill as a child of this slot and hidden on every full Init;
    /// SetPassiveSkillInfo only shows it when that load succeeded.
    /// </summary>
    UISkillIconOnlyDesc     m_cPassiveSkill = null;

    /// <summary>
    /// Effect clones created by SetSlotEffect under m_gObjEffectParent; ClearEffectList destroys
    /// all of them before new ones are added, so effects from earlier items never pile up.
    /// </summary>
    List<GameObject>        m_gObjSlotEffectList = new List<GameObject>();

    /// <summary>
    /// Within this class it is only read by the debug log at the end of OnClick.
    /// </summary>
    private int             m_nSlotNum;

    public int SlotNum
    {
        get { return m_nSlotNum; }
        set { m_nSlotNum = value; }
    }

    private bool            m_bIsEquipParts = false;            //! 장착 시스템 체크 유무

    public bool IsEquipParts
    {
        get { return m_bIsEquipParts; }
        set { m_bIsEquipParts = value; }
    }

    [HideInInspector]
    public ITEMTYPE.eBASE   m_eItemType = ITEMTYPE.eBASE.UNKNOWN;
    /// <summary>
    /// Starts at -1 and Init sets it to 0; the long-press drag and sell-choice paths need a
    /// positive value, and the hero-manage click path rejects only negative values.
    /// </summary>
    private long            m_lItemSeq = -1;
    public long ItemSeq
    {
        get { return m_lItemSeq; }
        set { m_lItemSeq = value; }
    }

    /// <summary>
    /// Cache key for SetBaseInfo and SetItemSlot_byUID: the same UID set twice returns early. Init
    /// zeroes it, and Init itself returns immediately while it is already 0.
    /// </summary>
    private int             m_nItemUID = -1;
    public int ItemUID
    {
        get { return m_nItemUID; }
        set { m_nItemUID = value; }
    }

    private bool            m_bIsDefaultEventSlot = true;       //! 툴팁, 드래그 이벤트등을 가진 슬롯인지
    public bool IsDefaultEventSlot
    {
        get { return m_bIsDefaultEventSlot; }
        set 
        { 
            // Disabling the BoxCollider stops touch events from reaching this slot, and every
            // event handler also checks the flag; the setter expects a BoxCollider on the same
            // object.
            m_bIsDefaultEventSlot = value;

            if (m_coSlotEvent == null)
                m_coSlotEvent = GetComponent<BoxCollider>();

            m_coSlotEvent.enabled = value;
        }
    }

    BoxCollider             m_coSlotEvent = null;

    private bool            m_bIsPossibleEquip = true;          //! 장비 착용 가능 유무

    public bool IsPossibleEquip
    {
        get { return m_bIsPossibleEquip; }
        set 
        {
            m_bIsPossibleEquip = value;
            // Alpha 1 shows the impossible-equip overlay; Update also refuses to start a drag
            // while this is false.
            m_cEquipmentType.m_sprImpossibleEquip.alpha = m_bIsPossibleEquip == true ? 0.0f : 1.0f;
        }
    }

    private bool            m_bIsSelected = false;

    public bool IsSelected
    {
        get { return m_bIsSelected; }
        set 
        { 
            m_bIsSelected = value;
            // Selection only toggles the highlight sprite here; OnClick reads the old value to
            // pick the select or unselect sound.
            m_sprSelectedImg.alpha = m_bIsSelected == true ? 1.0f : 0.0f;
        }
    }

    private bool            m_bIsChoiceSell = false;

    public bool IsChoiceSell
    {
        get { return m_bIsChoiceSell; }
        set
        { 
            m_bIsChoiceSell = value;
            m_sprChoiceSellImg.alpha = m_bIsChoiceSell == true ? 1.0f : 0.0f;
        }
    }

    [HideInInspector]
    public ItemBase         m_cItemBase = null;                 //! 정보 전달을 위한 아이템 원본 정보

    /// <summary>
    /// Set on press down and cleared on release, on drag start or when the hold reaches 0.2
    /// seconds, so Update counts time only during a still press.
    /// </summary>
    bool                    bOnlyPress = false;                 //! 순수 Press 여부
    float                   fPressTime = 0.0f;                  //! Press 시간
    /// <summary>
    /// True once a long press has built the drag item; OnDragStart turns it into bIsOnDragFrag, and
    /// OnClick ignores clicks while either flag is set.
    /// </summary>
    bool                    bDragItemReady = false;             //! 잠시 끄집어 내기 전의 드래그 아이템 설정 완료 유무
    bool                    bIsOnDragFrag = false;              //! 드래그 시작
    /// <summary>
    /// Drag visual returned by UIHeroManage.MakeDragItem; SetDragItemPos moves it and OnDragEnd
    /// drops the reference.
    /// </summary>
    GameObject              _gObjDragTarget = null;

    //------------------------------------------------------------------

    void Awake()
    {
        // m_nItemUID is still -1 at this point, so the zero check in Init does not skip the first
        // reset.
        Init();

        //! 이미지 변경
        Common.Util.ConvertLocalImage(ref m_cEquipmentType.m_sprImpossibleEquip);
    }

    public void Init()
    {
        // A UID of 0 means the slot is already cleared, so a second Init right after the first
        // does no work until an item is set.
        if (m_nItemUID == 0)
            return;

        IsPossibleEquip = true;
        m_bIsEquipParts = false;
        m_cEquipmentType.SetActiveState(false);
        m_cStackType.SetActiveState(false);

        m_sprItemImg.alpha = 0.0f;
        m_sprSelectedImg.alpha = 0.0f;
        m_sprChoiceSellImg.alpha = 0.0f;
        m_sprNewImg.alpha = 0.0f;
        
        m_cEquipmentType.ShowClassBonusImg(false);
        // The IsPossibleEquip setter above has already hidden the overlay; this line keeps the
        // same value.
        m_bIsPossibleEquip = true;

        // The grade box falls back to the sprite for the UNKNOWN grade.
        m_sprGradeBack.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(COMMONTYPE.eGRADE.UNKNOWN);
        m_eItemType = ITEMTYPE.eBASE.UNKNOWN;

        ClearEffectList();
        // Re-enables the effect parent in case ShowSlotEffect(false) hid it, so the next item's
        // effects are visible.
        ShowSlotEffect(true);
        m_lItemSeq = 0;
        m_nItemUID = 0;
        m_cItemBase = null;

        IsSelected = false;
        IsChoiceSell = false;

        // The passive skill box is created on the first full Init; if that load fails,
        // m_cPassiveSkill stays null and the next full Init tries again.
        InitSpecialBuffSkill();
        if ( m_cPassiveSkill != null)
            m_cPassiveSkill.gameObject.SetActive(false);

        SetDisableSlotState(false);
    }

    //------------------------------------------------------------------

    public void ShowRegion(bool _bShow)
    {
        m_cEquipmentType.ShowRegionIcon(_bShow);
    }

    //------------------------------------------------------------------

    void InitSpecialBuffSkill()
    {
        if (m_cPassiveSkill == null)
        {
            // Clone is parented to this slot's object, so it follows the slot and goes away with
            // it.
            GameObject objCloned = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, "99.UI_Oper/InventoryItemList/PassiveSkillInfo", "SKill_Box_Shortcut", true);
            if (objCloned != null)
            {
                m_cPassiveSkill = objCloned.GetComponent<UISkillIconOnlyDesc>();
            }
        }
    }

    //------------------------------------------------------------------

    public void SetItemSlot(ref InvenItemInfo _cInvenItemInfo, bool _bOnlyBaseSet = false)
    {
        if (_cInvenItemInfo == null)
            return;

        // Returns only when both the sequence and the item code match the current slot. Example:
        // same sequence 5 but a new code refills the slot, because the code is compared with
        // m_nItemUID, which SetBaseInfo fills from m_nUID.
        if (m_lItemSeq == _cInvenItemInfo.m_lSequence)
        {
            if ( m_nItemUID == _cInvenItemInfo.cItem.code)
                return;
        }

        // The sequence is stored before the lookup in SetItemSlot_Base, so it is updated even when
        // that lookup finds no item.
        m_lItemSeq = _cInvenItemInfo.m_lSequence;

        //! 슬롯의 기본적인 이미지를 지정
        SetItemSlot_Base(ref _cInvenItemInfo, _bOnlyBaseSet);

        //! New 마크
        m_sprNewImg.alpha = _cInvenItemInfo.m_bNew == true ? 1.0f : 0.0f;

        // Base-only mode leaves just the icon, grade box and new mark; both sub-groups were hidden
        // by SetItemSlot_Base.
        if (_bOnlyBaseSet == true)
            return;

        //! 장비 타입인지, 중첩 타입인지 확인하여 재료 정보 또는 장비 정보 세팅
        if (_cInvenItemInfo.IsEquipment() == false)
        {
            // Replaces the count of 1 that SetItemSlot_Base wrote with the real stack count from
            // the inventory entry.
            SetItem_Stackable(_cInvenItemInfo.cItem.count);
        }
    }

    /// <summary>
    /// Fills the slot from the item table alone and leaves m_lItemSeq as it was, so sequence-based
    /// paths still see the previous value.
    /// </summary>
    public void SetItemSlot_byUID(int _nUID)
    {
        if (_nUID <= 0)
            return;

        if (m_nItemUID == _nUID)
        {
            return;
        }

        ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nUID);
        if (cItemBase == null)
            return;

        // No inventory data exists on this path, so stacks always show a count of 1.
        SetItemSlot_Base(ref cItemBase, false);
    }

    public void SetBaseInfo(ref ItemBase _cItemBase)
    {
        if (_cItemBase == null)
            return;

        // Only skips the base visuals; callers such as SetItemSlot_Base keep running and still
        // refresh the sub-groups and effects.
        if (m_nItemUID == _cItemBase.m_nUID)
            return;

        // Filling a hidden slot makes it visible.
        if(gameObject.activeSelf == false)
            gameObject.SetActive(true);

        m_cItemBase = _cItemBase;
        m_nItemUID = _cItemBase.m_nUID;
        m_eItemType = _cItemBase.m_eBaseType;

        SetItemImg(_cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _cItemBase.getResPath(ObjectStats.IDX_RES_ICON));

        //! 등급이 있으면 색상 지정
        if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.COSTUME)
        {
            // Costumes use a fixed background sprite instead of the grade lookup.
            m_sprGradeBack.spriteName = "Bg_Prophecy";
        }
        else
        {
            m_sprGradeBack.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(_cItemBase.m_eGrade);
        }
    }

    //! 슬롯의 기본적인 이미지를 지정
    public void SetItemSlot_Base(ref ItemBase _cItemBase, bool _bOnlyBaseSet = false)
    {
        SetBaseInfo(ref _cItemBase);

        if (_bOnlyBaseSet == true)
        {
            m_cEquipmentType.SetActiveState(false);
            m_cStackType.SetActiveState(false);
            return;
        }
        
        // The count is reset to 1 before choosing a group, so a previous item's stack count never
        // carries over.
        m_cStackType.SetCountNum(1);

        // Gemstones always use the stack group and get no equipment info or effects, whatever
        // IsEquipmentType reports for them.
        if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.GEMSTONE)
        {
            m_cEquipmentType.SetActiveState(false);
            m_cStackType.SetActiveState(true);
        }
        else
        {
            m_cEquipmentType.SetActiveState(_cItemBase.IsEquipmentType());
            m_cStackType.SetActiveState(!_cItemBase.IsEquipmentType());

            if (_cItemBase.IsEquipmentType() == true)
            {
                SetItem_Equipment(ref _cItemBase);
            }
        }
    }

    //! 슬롯의 기본적인 이미지를 지정
    public void SetItemSlot_Base(ref InvenItemInfo _cInvenItemInfo, bool _bOnlyBaseSet = false)
    {
        // The item is resolved from the entry's type field cast to ITEMTYPE.eBASE; when nothing is
        // found the visuals stay as they were, while SetItemSlot has already stored the sequence
        // and still sets the new mark.
        ItemBase cItemBase = _cInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type);
        if (cItemBase == null)
            return;

        SetBaseInfo(ref cItemBase);

        if (_bOnlyBaseSet == true)
        {
            m_cEquipmentType.SetActiveState(false);
            m_cStackType.SetActiveState(false);
            return;
        }

        // Unlike the ItemBase overload there is no gemstone case here; the group follows
        // IsEquipmentType only.
        m_cEquipmentType.SetActiveState(cItemBase.IsEquipmentType());
        m_cStackType.SetActiveState(!cItemBase.IsEquipmentType());
        m_cStackType.SetCountNum(1);

        if (cItemBase.IsEquipmentType() == true)
        {
            // The inventory overload is the path that carries the set option UID through to
            // SetSlotEffect.
            SetItem_Equipment(ref _cInvenItemInfo);
        }
    }

    //--------------------------------------------------------------

    public void SetPassiveSkillInfo( SkillInfo _cInfo )
    {
        if(m_cPassiveSkill != null)
        {
            // A null m_cPassiveSkill, from a failed load, silently ignores the call.
            m_cPassiveSkill.SetInfo(_cInfo);
            m_cPassiveSkill.gameObject.SetActive(true);
        }
    }

    //--------------------------------------------------------------

    //! 장비 아이템 정보를 기반으로 슬롯 UI 갱신
    public void SetItem_Equipment(ref ItemBase _cItemBase)
    {
        // Items that are not EquipmentInfo leave the group states unchanged and spawn no effects.
        EquipmentInfo cEquipmentInfo = _cItemBase as EquipmentInfo;
        if (cEquipmentInfo == null)
            return;

        m_cEquipmentType.SetActiveState(true);
        m_cEquipmentType.SetEquipmentInfo(ref cEquipmentInfo);

        //! 외형 색상 이미지 지정
        SetSlotEffect(_cItemBase.m_eGrade, _cItemBase.m_eBaseType);
    }

    public void SetItem_Equipment(ref InvenItemInfo _cInvenItemInfo)
    {
        // The same type cast as in SetItemSlot_Base; the inventory entry is also passed on so the
        // equipment group can show per-instance data.
        EquipmentInfo cEquipmentInfo = _cInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type) as EquipmentInfo;
        if (cEquipmentInfo == null)
            return;

        m_cEquipmentType.SetActiveState(true);
        m_cEquipmentType.SetEquipmentInfo(ref cEquipmentInfo, _cInvenItemInfo);

        //! 외형 색상 이미지 지정
        SetSlotEffect(cEquipmentInfo.m_eGrade, cEquipmentInfo.m_eBaseType, _cInvenItemInfo.m_nSetOptionUID);
    }

    //! 중첩 타입 아이템 정보를 기반으로 슬롯 UI 갱신
    public void SetItem_Stackable(int _nStackCount)
    {
        m_cStackType.SetActiveState(true);
        m_cStackType.SetCountNum(_nStackCount);
    }

    //--------------------------------------------------------------

    public void SetItemImg(string _strAtlasPath, string _strSpriteName)
    {
        // Init hides the icon with alpha 0, so it is made visible again before the sprite is
        // assigned.
        m_sprItemImg.alpha = 1.0f;
        Common.Util.SetAtlasImg(ref m_sprItemImg, _strAtlasPath, _strSpriteName);
    }

    //--------------------------------------------------------------

    public void SetSlotEffect(COMMONTYPE.eGRADE _eGrade, ITEMTYPE.eBASE _eType, int _SetOptionUID = 0 )
    {
        // Effects from the previous item are destroyed first, so calling this again replaces
        // effects instead of adding to them.
        ClearEffectList();

        string effectName = null;
        GameObject effectClone = null;

        //! 세트 아이템 전용 이펙트
        if (_SetOptionUID > 0)
        {
            effectName = "UI_Item/Itemslot_SetItem_Ef";
            effectClone = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjEffectParent.gameObject, effectName);
            if (effectClone != null)
            {
                m_gObjSlotEffectList.Add(effectClone);
            }
        }

        //! 에픽 아이템 전용 이펙트
        if (_eType == ITEMTYPE.eBASE.EPIC_SWORD)
        {
            effectName = "UI_Item/Itemslot_Epic_Ef";
            effectClone = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjEffectParent.gameObject, effectName);
            if (effectClone != null)
            {
                m_gObjSlotEffectList.Add(effectClone);
            }
        }

        effectName = null;
        // Only the LEGEND grade continues past this switch. Any other grade returns here, after
        // any set or epic clones were added, and skips the layer and animation step below.
        switch(_eGrade)
        {
            case COMMONTYPE.eGRADE.LEGEND:
                effectName = "UI_Item/Itemslot_Legend_Ef";
                break;

            default:
                return;
        }

        if (effectName != null)
        {
            if (effectName.Length > 0)
            {
                effectClone = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjEffectParent.gameObject, effectName);
                if (effectClone != null)
                {
                    m_gObjSlotEffectList.Add(effectClone);
                }
            }
        }

        // The effect parent and its children take the slot's layer, and every sprite animation
        // under the parent, inactive ones included, restarts from its first frame.
        if (m_gObjSlotEffectList != null || m_gObjSlotEffectList.Count > 0)
        {
            Common.Util.setLayerRecursively(m_gObjEffectParent.gameObject, gameObject.layer, true);

            UISpriteAnimation[] anims = m_gObjEffectParent.gameObject.GetComponentsInChildren<UISpriteAnimation>(true);
            if (anims != null)
            {
                for (int i = 0; i < anims.Length; i++)
                {
                    anims[i].ResetToBeginning();
                }
            }
        }
    }

    //--------------------------------------------------------------

    public void SetDisableSlotState(bool _bDisableSlot)
    {
        m_sprDisableSlotImg.alpha = _bDisableSlot == true ? 1.0f : 0.0f;
    }

    public void ShowSlotEffect(bool _bShow)
    {
        // SetActive is called only when the state actually changes.
        if (m_gObjEffectParent.gameObject.activeSelf != _bShow)
            m_gObjEffectParent.gameObject.SetActive(_bShow);
    }


    //------------------------------------------------------------------
    void OnPress(bool isPressed)
    {
        if (m_bIsDefaultEventSlot == false)
            return;

        // While the force-touch target is enabled, presses are ignored, so no long-press timer
        // starts.
        if (GlobalGameObject.Instance.TouchController.m_bEnableForceTouchTarget == true)
        {
            // 포스 터치 UI가 켜진 상태에는 꾹누름 체크는 끈다.
            return;
        }

        bOnlyPress = isPressed;
        if (isPressed == true)
        {
            // Each press down clears any drag state left from the previous gesture and restarts
            // the hold timer.
            bDragItemReady = false;
            bIsOnDragFrag = false;
            fPressTime = 0.0f;
        }
        else
        {
            // A release after a drag item was built lets UIHeroManage remove the drag visuals,
            // including a hold that never turned into a drag.
            if (bDragItemReady == true || bIsOnDragFrag == true)
            {
                UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cUIHeroManage != null)
                {
                    cUIHeroManage.EndDragItem();
                }
            }
        }
    }

    void Update()
    {
        if (bOnlyPress == false)
            return;

        // A force-touch press cancels the long press for the rest of this gesture.
        if(GlobalGameObject.Instance.TouchController.IsForceTouchPress == true)
        {
            bOnlyPress = false;
            return;
        }

        fPressTime += RealTime.deltaTime;

        // The threshold is 0.2 seconds of RealTime.deltaTime; at 60 frames per second that is
        // about 12 frames. bOnlyPress is cleared first, so the checks below run once per press.
        if (fPressTime >= 0.2f)
        {
            bOnlyPress = false;

            // A drag is built only in the hero-manage screen, for an equippable item with a
            // positive sequence, while that screen shows no contents mode and no hero or item info
            // panel.
            if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_HERO_MANAGE)
                return;

            if (m_bIsPossibleEquip == false)
                return;

            if (m_lItemSeq <= 0)
                return;

            UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
            if (cUIHeroManage == null || cUIHeroManage.m_eHeroMangeContentsType != UIHeroManage.eHeroMangeContentsType.EHMTS_NONE ||
                cUIHeroManage.m_bShowHeroInfo == true || cUIHeroManage.m_bShowItemInfo_L == true || cUIHeroManage.m_bShowItemInfo_R == true)
                return;

            UIAtlas uiAtlas = m_sprItemImg.atlas as UIAtlas;
            // The drag visual copies this slot's current icon atlas, icon sprite and grade box
            // sprite.
            _gObjDragTarget = cUIHeroManage.MakeDragItem(ref uiAtlas, m_sprItemImg.spriteName, m_sprGradeBack.spriteName);
            if (_gObjDragTarget == null)
                return;

            //! 왼쪽인지 오른쪽인지에 따라서 이동위치 세팅
            SetDragItemPos();

            // From here OnClick ignores the click that ends this press, and OnDragStart may take
            // over the drag.
            bDragItemReady = true;
        }
    }

    void OnDragStart()
    {
        if(m_bIsDefaultEventSlot == false)
            return;

        if (GlobalGameObject.Instance.TouchController.m_bEnableForceTouchTarget == true)
        {
            // 포스 터치 UI가 켜진 상태에는 드래그 처리를 하지 않도록 한다.
            return;
        }

        // Any drag cancels the hold timer; without a prepared drag item this gesture is not
        // handled here.
        bOnlyPress = false;
        bIsOnDragFrag = bDragItemReady;
        if (bDragItemReady == false)
            return;

        //! 드래그로 전환되면 초기 Press 체크로 만들어진 준비 상태를 끊어준다.
        bDragItemReady = false;
    }

    void OnDrag()
    {
        if (bIsOnDragFrag == false)
            return;

        // The drag visual follows the first touch on every drag event.
        SetDragItemPos();
    }

    void OnDragEnd()
    {
        if (bIsOnDragFrag == false)
            return;

        // Equipment slots look for a hit on a collider named "LeftEquipSlot" and unequip;
        // inventory slots look for one named "InvenSlot" and equip.
        string strOnEventEQName = m_bIsEquipParts == true ? "LeftEquipSlot" : "InvenSlot";

        UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cUIHeroManage == null)
            return;

        //! 캐릭터 장비 영역으로 드래그 되지 않은 경우는 처리 불가능
        if (cUIHeroManage.m_sprDragItemImg.alpha <= 0.0f)
            return;

        if (IsOnEvent(strOnEventEQName) == true)
        {
            if (m_bIsEquipParts == true)
            {
                // Unequipping passes the item's inventory tab index cast to the list type, telling
                // the equipment manager which list gets the item.
                cUIHeroManage.m_cEquipMgr.UnEquipEquipment(m_lItemSeq, (UIInventoryItemList.eItemListType)m_cItemBase.m_nInvenTabIdx);
            }
            else
            {
                cUIHeroManage.m_cEquipMgr.EquipEquipment(m_lItemSeq);
            }
        }



        //! 양쪽 다 처리 했으니까, 잡고 댕기는 모든 정보를 Off 시켜준다.
        cUIHeroManage.EndDragItem();
        _gObjDragTarget = null;
    }

    bool IsOnEvent(string _strTargetObjName)
    {
        if (UnityEngine.Camera.main != null)
        {
            //! 바닥을 누른 상황(벽 오브젝트)
            Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit[] hits = Physics.RaycastAll(ray);
            if (hits != null && 0 < hits.Length)
            {
                for (int i = 0; i < hits.Length; i++)
                {
                    if (hits[i].collider.name == _strTargetObjName)
                        return true;
                }
            }
        }

        return false;
    }

    void SetDragItemPos()
    {
        if (_gObjDragTarget == null)
            return;

        Vector3 vecRealPos = Vector3.zero;
        // Without an active touch the drag visual keeps its position.
        if (Input.touchCount > 0)
        {
            vecRealPos = Input.GetTouch(0).position;
            vecRealPos = UnityEngine.Camera.main.ScreenToWorldPoint(vecRealPos);

            //! Ortho에서의 World 좌표계를 가져와서 바로 적용
            _gObjDragTarget.transform.position = new Vector3(vecRealPos.x, vecRealPos.y, _gObjDragTarget.transform.position.z);
        }
    }

    void RefreshNewMark()
    {
        UIHeroManage cUIHeroManage = null;
        // Runs only while the new mark is visible: it hides the mark and removes the first
        // matching sequence from the user's identified list.
        if (m_sprNewImg.alpha > 0.0f)
        {
            m_sprNewImg.alpha = 0.0f;

            List<long> lst_Identified_Inven = UserInfo.getInstance().m_Identified_Inven_List;

            for (int i = 0; i < lst_Identified_Inven.Count; i++)
            {
                if (m_lItemSeq == lst_Identified_Inven[i])
                {
                    lst_Identified_Inven.RemoveAt(i);
                    break;
                }
            }

            if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
            {
                cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cUIHeroManage != null && m_cItemBase != null)
                {
                    // EQUIPMENT or MEDAL refreshes the bag tab mark, AVATAR refreshes the soul
                    // armor tab, and other types refresh no tab.
                    switch (m_cItemBase.m_eBaseType)
                    {
                        case ITEMTYPE.eBASE.EQUIPMENT:
                        case ITEMTYPE.eBASE.MEDAL:
                            {
                                cUIHeroManage.RefreshNewMarkForTabs(UIHeroManage.eHeroManageTabState.EHMTS_BAG);
                            }
                            break;

                        case ITEMTYPE.eBASE.AVATAR:
                            {
                                cUIHeroManage.RefreshNewMarkForTabs(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR);
                            }
                            break;
                    }
                }
            }
        }
    }

    //! 장비 슬롯 체크
    void OnClick()
    {
        if (m_bIsDefaultEventSlot == false)
            return;

        // Ignores the click that ends a long press or drag, so it cannot also select or
        // sell-choose the item.
        if (bDragItemReady == true || bIsOnDragFrag == true)
            return;

        if (m_cItemBase == null)
            return;

        UIHeroManage cUIHeroManage = null;

        //! 새로운 아이템 마크 숨겨주기(갱신)
        RefreshNewMark();

        // The sound is chosen from the selection state before this click changes anything.
        if (m_bIsSelected == true)
            sAudioManager.getInstance().EffectSoundPlay("Item_UnSelect", true);
        else
            sAudioManager.getInstance().EffectSoundPlay("Popup_Button");

        // Costumes open the fitting room on the selected character; the handler returns only when
        // both UI scripts are found, otherwise it falls through to the checks below.
        if (m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.COSTUME)
        {
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_FITTING_ROOM);
            UIFitting cFitting = UI_Manager.Instance.GetUI_Script<UIFitting>(eUI_InstanceType.EUI_FITTING_ROOM);
            if (cFitting != null)
            {
                cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
                if (cUIHeroManage != null)
                {
                    cFitting.OnMoveDirectly(cUIHeroManage.m_cCharTabList.GetSelectCharUID());
                    return;
                }
            }
        }


        //! 판매 팝업에서는 장비를 눌러도 처리하지 않도록 한다.
        if(IsEquipParts == false && m_lItemSeq > 0 )
        {
            //! 판매 팝업일 때만 처리하도록 변경
            if(cUIHeroManage == null)
                cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

            if (cUIHeroManage != null && cUIHeroManage.m_cInventoryBag.m_bIsChoiceSell == true)
            {
                //! 만약 판매가 불가능한 아이템이면, 이벤트 처리를 중지
                if(m_cItemBase.m_bEnableSell == false)
                {
                    //! 왜 팔지 못하는지 표시
                    UIPopup_Default pUIPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "SYScheckSaleImpossible", true, string.Empty, true, true, false, "SYSget_it");
                    return;
                }

                //! 선택 체크 Flag
                IsChoiceSell = !IsChoiceSell;

                int nSellGoldPrice = 0;
                int nCount = 0;

                if (IsChoiceSell == true)
                {
                    // Single items add their sell price once. Stackable types multiply by the
                    // stack count, for example price 30 with count 4 adds 120 gold and count 4;
                    // any other type is added with 0 and 0.
                    switch (m_cItemBase.m_eBaseType)
                    {
                        case ITEMTYPE.eBASE.EQUIPMENT:
                        case ITEMTYPE.eBASE.AVATAR:
                        case ITEMTYPE.eBASE.MEDAL:
                        case ITEMTYPE.eBASE.EPIC_SWORD:
                        case ITEMTYPE.eBASE.GEMSTONE:
                            {
                                nSellGoldPrice = m_cItemBase.m_nSellPrice;
                                nCount = 1;
                            }
                            break;

                        case ITEMTYPE.eBASE.MATERIAL:
                        case ITEMTYPE.eBASE.GOODS:
                        case ITEMTYPE.eBASE.JEWELRY:
                        case ITEMTYPE.eBASE.SOUL:
                            {
                                nSellGoldPrice = m_cItemBase.m_nSellPrice * m_cStackType.m_nCount;
                                nCount = m_cStackType.m_nCount;
                            }
                            break;
                    }

                    sChoiceSell_Info sInfo = new sChoiceSell_Info(m_cItemBase.m_nUID, m_lItemSeq, m_cItemBase.m_eBaseType, nCount, nSellGoldPrice);
                    cUIHeroManage.m_cInventoryBag.m_cChoiceSellList.Add(sInfo);
                }
                else
                {
                    //! 선택 체크 리스트에서 제거
                    foreach(sChoiceSell_Info listData in cUIHeroManage.m_cInventoryBag.m_cChoiceSellList)
                    {
                        if(listData.m_lSeqID == m_lItemSeq && listData.m_eItemType == m_cItemBase.m_eBaseType)
                        {
                            bool bRemove = cUIHeroManage.m_cInventoryBag.m_cChoiceSellList.Remove(listData);
                            break;
                        }
                    }
                }

                return;
            }
        }


        //! 현재 활성화 된 UI에 따라서 분기 처리합니다.
        switch (UI_Manager.Instance.UI_CurInstanceType)
        {
            case eUI_InstanceType.EUI_ANOTHER_HEROINFO:
                {
                    // In another hero's info view, only equipment-like types open the item info;
                    // other types do nothing.
                    switch ( m_eItemType )
                    {
                        case ITEMTYPE.eBASE.EQUIPMENT:
                        case ITEMTYPE.eBASE.AVATAR:
                        case ITEMTYPE.eBASE.MEDAL:
                        case ITEMTYPE.eBASE.EPIC_SWORD:
                            {
                                UIAnotherHeroInfo cUIAnotherHeroInfo = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
                                if ( cUIAnotherHeroInfo )
                                {
                                    cUIAnotherHeroInfo.ShowItemInfo(m_lItemSeq, true);
                                }
                            }
                            break;
                    }
                }
                break;

            //------------------------------------------------------------

            case eUI_InstanceType.EUI_HERO_MANAGE:
                {
                    // Rejects only negative sequences, so a slot left at 0 by Init still forwards
                    // its click.
                    if (m_cItemBase == null || m_lItemSeq < 0)
                        return;

                    if(cUIHeroManage == null)
                        cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

                    if (cUIHeroManage != null)
                    {
                        cUIHeroManage.ClickItemSlotEvent(m_lItemSeq, m_bIsEquipParts);
                    }
                }
                break;
        }

        Debug.Log("Slot Num : " + m_nSlotNum.ToString());
    }

    //! 꾹 눌러서 강화 확인하는 기능
    void OnClick_Press()
    {
        // Long-press click handler: when a drag was prepared or started, it only resets the press
        // state through OnPress(false), which also ends the drag item.
        if (m_bIsDefaultEventSlot == false)
            return;

        if (bDragItemReady == true || bIsOnDragFrag == true)
        {
            //! 꾹 눌러서 끄집어 내기에서 드래그나 Press down 시퀀스로 Drop되었으니까 초기화
            OnPress(false);
            return;
        }

        UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
        if (cUIHeroManage != null)
        {
            // In a contents mode the slot sends the force event with vibration and the slot
            // object; otherwise it sends the normal click event.
            if (cUIHeroManage.m_eHeroMangeContentsType != UIHeroManage.eHeroMangeContentsType.EHMTS_NONE)
            {
                RefreshNewMark();
                NativeUtils.vibrate();
                cUIHeroManage.ClickForceItemSlotEvent(m_lItemSeq, m_bIsEquipParts, gameObject);
                return;
            }
            else
            {
                cUIHeroManage.ClickItemSlotEvent(m_lItemSeq, m_bIsEquipParts);
            }
        }
    }

    //! 모든 필요한 EffectObject 삭제
    public void ClearEffectList()
    {
        foreach(GameObject Object in m_gObjSlotEffectList)
        {
            // DestroyImmediate removes the clones at once, so the GetComponentsInChildren call in
            // SetSlotEffect does not find animations from earlier effects.
            DestroyImmediate(Object);
        }
        m_gObjSlotEffectList.Clear();
    }

    //! 아이템 타입 체크
    public bool IsStackableItem()
    {
        // These four types match the price-times-count branch in OnClick; GEMSTONE shows the stack
        // group but is not counted as stackable here.
        switch (m_eItemType)
        {
            case ITEMTYPE.eBASE.MATERIAL:
            case ITEMTYPE.eBASE.GOODS:
            case ITEMTYPE.eBASE.JEWELRY:
            case ITEMTYPE.eBASE.SOUL:
                return true;
        }

        return false;
    }

    //------------------------------------------------------------------
    public void OnClose(params object[] _arglist)
    {
        // The argument list is not used; the common popup view is closed.
        UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_COMMON );
    }
    public void OnSell(params object[] _arglist)
    {
        // The item-slot popup is first obtained through ShowPopup and closed, then the sell popup
        // is shown for this slot's sequence and type.
        UIPopup_Common cUIPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
        if (cUIPopup_Common != null)
        {
            // 기존 팝업 닫기
            UIPopup_ItemSlot_2 cUIPopup_ItemSlot_2 = (UIPopup_ItemSlot_2)cUIPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_ITEMSLOT_2);
            if (cUIPopup_ItemSlot_2 != null)
            {
                cUIPopup_ItemSlot_2.ClosePopup();
            }

            // 팝업 띄우기
            UIPopup_ItemSell cUIPopup_ItemSell = (UIPopup_ItemSell)cUIPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_SELL);
            if ( cUIPopup_ItemSell != null )
            {
                cUIPopup_ItemSell.SetSellEnv(m_lItemSeq, m_eItemType);
            }
        }
    }


    //------------------------------------------------------------------
    public void OnDestroy()
    {
        // Every serialized reference and cached component, including the effect list and item
        // data, is handed by ref to Common.Util.Del.
        Common.Util.Del<UISprite>(ref m_sprDisableSlotImg);
        Common.Util.Del<UIEquipmentType>(ref m_cEquipmentType);
        Common.Util.Del<UIStackType>(ref m_cStackType);
        Common.Util.Del<UISprite>(ref m_sprItemImg);
        Common.Util.Del<UISprite>(ref m_sprGradeBack);
        Common.Util.Del<UISprite>(ref m_sprSelectedImg);
        Common.Util.Del<UISprite>(ref m_sprChoiceSellImg);
        Common.Util.Del<UISprite>(ref m_sprNewImg);
        Common.Util.Del<GameObject>(ref m_gObjEffectParent);
        Common.Util.Del<GameObject>(ref m_gObjSlotEffectList);        

        Common.Util.Del<BoxCollider>(ref m_coSlotEvent);
        Common.Util.Del<ItemBase>(ref m_cItemBase);
    }
}
