/*
 * Fills a result popup for a crafted item. SetResult takes craft info, an item table UID and an
 * optional inventory item, then looks up the item's base data. From that data it chooses the title
 * sprite, name text, info panel and buttons, and shows either a 3D weapon model or a 2D atlas
 * icon, followed by a glow effect, a magic-square colour tween and confetti. The spawned objects
 * are held in fields so the next SetResult call can destroy them before loading new ones. The
 * button handlers read the same stored UID and inventory item, so SetResult must run before them;
 * OnOkayTouched and OnAdditionalProduce pass control back to the produce root UI that UI_Manager
 * resolves from its current instance type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIProduceItemResult : UIPopupBase
{
    public UISprite m_sprItemIcon;   // 결과 아이템 아이콘
    /// <summary>
    /// Parent of the loaded 3D weapon; SetResult resets its rotation, position and active state on
    /// every call.
    /// </summary>
    public GameObject m_gObjTarget3DRoot;   
    /// <summary>
    /// Weapon model loaded under m_gObjTarget3DRoot; kept so a later SetResult can destroy it
    /// before loading a new one.
    /// </summary>
    private GameObject m_gObj3DWeapon;  // 결과물(무기)이 가질 모델링

    public UILabel m_lblName;        // 결과 아이템 이름
    public UISprite m_sprTitle;            // 결과 아이템 제목
    public UILabel m_cOkay;
    public UILabel m_cDetail;      // 버튼 라벨
    public UILabel m_cBottomText;   //하단라벨

    public UISprite m_sprMagicSquare;
    public GameObject m_gObjOkayBtn;
    public GameObject m_gObjDetailBtn;
    public TweenColor m_cMagicSquareColor;

    // 이펙트
    public GameObject m_gObjEffectRoot;
    /// <summary>
    /// Glow effect under m_gObjEffectRoot, blue or yellow depending on item type; replaced on each
    /// SetResult.
    /// </summary>
    private GameObject m_gObjEffect;
    /// <summary>
    /// Confetti effect loaded on every SetResult, whatever the item type, and destroyed at the
    /// start of the next call.
    /// </summary>
    private GameObject objEffectConfetti;
    
    /// <summary>
    /// Item table UID; SetResult and OnViewDetail both use it to look up the ItemBase.
    /// </summary>
    private int m_nResultUID;
    /// <summary>
    /// Inventory instance of the result; may be null because SetResult takes it as an optional
    /// argument. Its name is shown for equipment and epic swords, and OnAdditionalProduce reads its
    /// m_lSequence.
    /// </summary>
    private InvenItemInfo m_cResultItem;


    public GameObject m_gObjInfoGroup;      // 제작된 아이템 정보(특성)
    public UIProducePolishInfo m_cInfoPopup;     
    private CraftInfo m_cCraftInfo;          // 제작정보
    
    /// <summary>
    /// Local position given to m_gObjInfoGroup only for equipment and epic swords, which shifts the
    /// info panel aside to make room for the 3D model.
    /// </summary>
    private readonly Vector3 EQUIP_INFO_POS = new Vector3(-291.0f, -16.0f, 0.0f);
    /// <summary>
    /// Effect paths are built once, when the component is created: the bundle resources prefix plus
    /// the name that ResourceManager resolves under IDX_EFFECT.
    /// </summary>
    private string LIGHT_BLUE_EFFECT   = Common.SystemConst.DEF_BUNDLE_RESOURCES_PATH + ResourceManager.getInstance().getValue(ResourceManager.IDX_EFFECT, "libst_06_light_fx_01");
    private string LIGHT_YELLOW_EFFECT = Common.SystemConst.DEF_BUNDLE_RESOURCES_PATH + ResourceManager.getInstance().getValue(ResourceManager.IDX_EFFECT, "libst_06_light_fx_02");
    private string CONFETTI_EFFECT     = Common.SystemConst.DEF_BUNDLE_RESOURCES_PATH + ResourceManager.getInstance().getValue(ResourceManager.IDX_EFFECT, "libst_06_confetti_fx_01");

    public override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // Button labels come from the string table instead of from text set in the prefab.
        m_cOkay.text            = StringsManager.getInstance().getStrings(eSTR.STR_BTN_PRODUCE_OK);
        m_cDetail.text          = StringsManager.getInstance().getStrings(eSTR.STR_BTN_PRODUCE_DETAIL);
    }

    // 옵션선택창 표시. 호출부
    private void ShowOptionPopupList()
    {
        // 연금술로 제작했다면
        if (this.m_cCraftInfo != null)
        {
            UIProduceRoot uiProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
            if (uiProduceRoot != null)
            {
                uiProduceRoot.m_cProduce.m_cOptionList.Show();
                uiProduceRoot.m_cProduce.m_cOptionList.SetInfo(this.m_cCraftInfo.m_nMaxGradeItemUID, this.m_cCraftInfo.GetRewards());
            }
        }
    }

    // 전체 초기화
    private void ResetAll()
    {
        m_cCraftInfo = null;
    }

    /// <summary>
    /// Every visual choice below branches on cItemBase.m_eBaseType. Equipment and epic swords get
    /// the info popup and a 3D model, with the exception that orb-detail equipment falls back to
    /// the icon. Every other type gets an atlas icon and keeps its button state.
    /// </summary>
    public void SetResult(CraftInfo _cCraftInfo, int _nResultUID, InvenItemInfo _cResultItem = null)
    {
        ResetAll();

        this.m_cCraftInfo = _cCraftInfo;
        this.m_nResultUID = _nResultUID;
        this.m_cResultItem = _cResultItem;

        // If the UID has no table entry, the method stops here. The fields above are already
        // assigned, but none of the visuals are updated.
        ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>(this.m_nResultUID);
        if (cItemBase == null)
        {
            Debug.LogError("no item info. uid : " + _nResultUID + " is not frame info");
            return;
        }

        // 확정 타이틀 노출
        if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT )
        {
            // Only these three base types set a title sprite. Any other type keeps the sprite left
            // over from the previous result.
            m_sprTitle.spriteName = "Produce_label_bg_blue";
        }
        else if ( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
        {
            m_sprTitle.spriteName = "Produce_label_bg_yellow";
            // 획득 결과 시스템 메시지
            ChatManager.Instance.NotifyObtainItem(this.m_nResultUID, "22111311_ARA_CHAT_EVENT_PETGACHA");
        }
        else if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY )
        {
            m_sprTitle.spriteName = "Produce_label_bg_red";
            ChatManager.Instance.NotifyObtainItem(this.m_nResultUID, "215310_ARA_CHAT_ITEM_GACHA");
        }
        m_sprTitle.MakePixelPerfect();
        
        // The bottom text is hidden first and shown again below only for EQUIPMENT, so the label
        // cannot carry over from an earlier result.
        ActiveGameObject(this.m_cBottomText.gameObject, false);
        // 장비이면서 장신은 옵션이 달라서 상세보기 창으로
        if (cItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT || cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
        {
            // Both buttons are hidden for equipment and epic swords; the info popup takes over
            // that role.
            ActiveGameObject(this.m_cInfoPopup.gameObject, true);
            ActiveGameObject(this.m_gObjOkayBtn, false);
            ActiveGameObject(this.m_gObjDetailBtn, false);
            this.m_gObjInfoGroup.transform.localPosition = this.EQUIP_INFO_POS;
            
            if (cItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT)
            {
                ActiveGameObject(this.m_cBottomText.gameObject, true);
            }
            this.m_lblName.text = this.m_cResultItem.getItemName();
        }
        else
        {
            this.m_lblName.text = cItemBase.m_strName;
        }
        // The name colour follows the item grade in both branches, whichever source supplied the
        // text.
        this.m_lblName.color = UI_Manager.Instance.GetGradeColor(cItemBase.m_eGrade);
        if (this.m_cInfoPopup != null)
        {
            this.m_cInfoPopup.SetInfo(_cCraftInfo, _cResultItem);
        }
        
        // 출력 방식 설정
        // 3D 모델이 있는지 확인용.
        EquipmentInfo cEquipmentInfo = null;
        
        //b3DWeapon 3d 둘다 초기화
        bool b3DWeapon = false;         // 3D 모델에서 방식을 설정에서 무기로 설정
        bool bEpicSwordFx = false;      // 이펙트 방식. 장신 효과

        if (cItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT)
        {
            cEquipmentInfo = cItemBase as EquipmentInfo;
            if (cEquipmentInfo == null)
            {
                Debug.LogError("no equipment");
            }

            // 무기. 다만 장신구는 제외
            if (cEquipmentInfo.m_eEquipmentType == EQUIPMENTTYPE.eBASE.WEAPON && cEquipmentInfo.m_eDetail != EQUIPMENTTYPE.eDETAIL.ORB)
            {
                b3DWeapon = true;
            }
        }
        else if (cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
        {
            cEquipmentInfo = cItemBase as EquipmentInfo;
            if (cEquipmentInfo == null)
            {
                Debug.LogError("no equipment");
            }
            bEpicSwordFx = true;
            b3DWeapon = true;
        }

        // The popup object is reused, so models left over from the previous result are destroyed
        // immediately. Without this, each call would add another instance under the same roots.
        if (this.m_gObj3DWeapon != null)
        {
            UnityEngine.Object.DestroyImmediate(this.m_gObj3DWeapon);
        }
        if (this.objEffectConfetti != null)
        {
            UnityEngine.Object.DestroyImmediate(this.objEffectConfetti);
        }
        // The 3D root and the 2D icon are mutually exclusive. Exactly one of them is active after
        // this point.
        this.m_gObjTarget3DRoot.SetActive(b3DWeapon);
        this.m_sprItemIcon.gameObject.SetActive(!b3DWeapon);

        this.m_gObjTarget3DRoot.transform.position -= new Vector3(this.m_gObjTarget3DRoot.transform.position.x, 0f, 0f);

        // 3D 모델
        if (b3DWeapon == true)
        {
            string strPath = cItemBase.getResPath(ObjectStats.IDX_RES_CHAR) ;
            this.m_gObj3DWeapon = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.m_gObjTarget3DRoot, strPath, Common.SystemConst.DEF_RESOURCES_PATH);
            // The Item_Only layer is set on the whole hierarchy so that every child mesh of the
            // model shares the layer.
            Common.Util.setLayerRecursively(this.m_gObj3DWeapon, LayerMask.NameToLayer("Item_Only"));
            
            float fMove = 0f;

            // Bows are read from a MeshRenderer on the model's own root object. If that renderer
            // is missing, both the rotation and the offset stay unchanged and fMove stays 0.
            if (cEquipmentInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.BOW)
            {
                MeshRenderer cRenderer = m_gObj3DWeapon.GetComponent<MeshRenderer>();
                if (cRenderer != null)
                {
                    m_gObjTarget3DRoot.transform.localRotation = Quaternion.Euler(-90f, 180f, 0f);
                    m_gObjTarget3DRoot.transform.localPosition = new Vector3(0f, 100f, 0f);
                    // Bounds are in world space and are measured after the new rotation and
                    // position are applied, so fMove is the horizontal gap between the root and
                    // the bow's visual centre. That gap is then added to x.
                    fMove = Mathf.Abs(m_gObjTarget3DRoot.transform.position.x - cRenderer.bounds.center.x);
                }
            }
            else // 활 이외의 무기
            {
                // For other weapons only the first MeshRenderer found in the hierarchy is
                // measured.
                MeshRenderer[] aRenderer = m_gObj3DWeapon.GetComponentsInChildren<MeshRenderer>();
                if (aRenderer != null && aRenderer.Length > 0)
                {
                    if (aRenderer[0] != null)
                    {
                        m_gObjTarget3DRoot.transform.localRotation = Quaternion.Euler(-45f, 90f, 90f);
                        m_gObjTarget3DRoot.transform.localPosition = new Vector3(0f, 30f, 0f);
                        // The absolute term equals twice the vertical distance between the root
                        // and the centre of that renderer's bounds. For example, with root y 0 and
                        // bounds from -1 to 3, the sum is (0-3)+(0+1) = -2, whose absolute value
                        // is 2. That value is scaled by Mathf.Sin(45f) * 0.5 and negated, so the
                        // root moves toward negative x.
                        fMove = -Mathf.Abs(m_gObjTarget3DRoot.transform.position.y - aRenderer[0].bounds.max.y + (m_gObjTarget3DRoot.transform.position.y - aRenderer[0].bounds.min.y)) * Mathf.Sin(45f) * 0.5f;
                    }
                        
                }
                
            }
            m_gObjTarget3DRoot.transform.position = new Vector3(m_gObjTarget3DRoot.transform.position.x + fMove, m_gObjTarget3DRoot.transform.position.y, m_gObjTarget3DRoot.transform.position.z);
        }
        // 2D 아이콘
        else
        {
            // Non-model results show an atlas sprite whose atlas and sprite names both come from
            // the item's resource paths.
            Common.Util.SetAtlasImg(ref this.m_sprItemIcon,
                                            cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
                                            cItemBase.getResPath(ObjectStats.IDX_RES_ICON));
        }

        this.SetInfo(_cCraftInfo.COST);
        this.CheckProducePossibility();

        
        // 이펙트
        if (this.m_gObjEffect != null)
        {
            UnityEngine.Object.DestroyImmediate(this.m_gObjEffect);
        }
        if (bEpicSwordFx == true)
        {
            this.m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                    this.m_gObjEffectRoot,
                                                                    this.LIGHT_YELLOW_EFFECT,
                                                                    Common.SystemConst.DEF_RESOURCES_PATH);
            
            // Epic swords use the yellow glow and yellow magic-square tints. Every other type uses
            // the blue set. The tween's from and to colours are set before PlayForward, so the new
            // colours take effect on this play.
            this.m_sprMagicSquare.color = new Color(1.0f, 1.0f, 0.7294118f);
            this.m_cMagicSquareColor.from = new Color(1.0f, 0.9411765f, 0.627451f);
            this.m_cMagicSquareColor.to = new Color(1.0f, 0.8627451f, 0.3529412f);
        }
        else
        {
            this.m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                    this.m_gObjEffectRoot,
                                                                    this.LIGHT_BLUE_EFFECT,
                                                                    Common.SystemConst.DEF_RESOURCES_PATH);
            
            this.m_sprMagicSquare.color = new Color(0.5529412f, 0.8862745f, 1.0f);
            this.m_cMagicSquareColor.from = new Color(0.54901963f, 0.8627451f, 1.0f);
            this.m_cMagicSquareColor.to = new Color(0.27450982f, 0.74509805f, 1.0f);
        }
        this.m_cMagicSquareColor.PlayForward();
        // The glow inherits the layer of its root. The confetti, below, goes on Item_Only like the
        // 3D model.
        Common.Util.setLayerRecursively(this.m_gObjEffect, this.m_gObjEffectRoot.layer);
        

        this.objEffectConfetti = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                this.m_gObjEffectRoot,
                                                                this.CONFETTI_EFFECT,
                                                                Common.SystemConst.DEF_RESOURCES_PATH);
        Common.Util.setLayerRecursively(this.objEffectConfetti, LayerMask.NameToLayer("Item_Only"));

        Vector3 vPosition = this.objEffectConfetti.transform.position;
        vPosition.x = 0;
        this.objEffectConfetti.transform.position = vPosition;
    }

    /// <summary>
    /// SetActive wrapper that accepts null, so UI references left unassigned in the inspector are
    /// skipped without an exception.
    /// </summary>
    private void ActiveGameObject(GameObject _gObj, bool _bActive)
    {
        if (_gObj == null)
        {
            return;
        }
        
        _gObj.SetActive(_bActive);
    }

    /// <summary>
    /// Refreshes the event buffs for EVENT_GAME before reading them, so the values are current. It
    /// then sums m_nBuffCost over every UPGRADE buff in the DEC_COST category. For example,
    /// DEC_COST entries of 100 and 50 plus one other category give nBuffDecCost 150. A null list
    /// leaves the sum at 0.
    /// </summary>
    public void SetInfo(int _nCost)
    {
        // 이벤트 코스트 감소효과 적용
        int nBuffDecCost = 0;
        BaseListManager<global::EventBuffManager, global::EventBuffTableInfo, int>.getInstance().RefreshBuffValues(eEVENT_PACKETTYPE.EVENT_GAME);
        List<BuffEffectValue> cBuffEffect = BaseListManager<global::EventBuffManager, global::EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.UPGRADE);
        if (cBuffEffect != null)
        {
            for (int i = 0; i < cBuffEffect.Count; i++)
            {
                if (cBuffEffect[i].m_eCategory == eEventBuffCategory.DEC_COST)
                {
                    nBuffDecCost += cBuffEffect[i].m_nBuffCost;
                }
            }
        }
    }

    // 버튼 블록 체크
    public void CheckProducePossibility()
    {
        UIProduceRoot cUIProduce = null;

        // The produce root is taken from whichever produce screen, jewel or regular, is current.
        // Under any other screen cUIProduce stays null and nothing is checked.
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE_JEWEL)
        {
            cUIProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE_JEWEL);
        }
        else if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE)
        {
            cUIProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
        }
    
        if (cUIProduce != null)
        {
            var uiProduce = cUIProduce.m_cProduce;
            if (uiProduce.m_cCurrnetProduct == null)
            {
                // The method stops if the produce screen has no current product, since every check
                // below reads its fields.
                Debug.LogError("no product");

                return;
            }

            if (uiProduce.m_cCurrnetProduct.COST > UserInfo.getInstance().m_cAccountInfo.gold)
            {

            }

            if (uiProduce.CHECKER.IsPossibleToCraft(uiProduce.m_cCurrnetProduct.m_eCraftType,
                                                    uiProduce.m_cCurrnetProduct.m_nCateroryType,
                                                    uiProduce.m_cCurrnetProduct.m_nUID))
            {

            }
        }
    }
    //블루프린트 무기 제작 버튼
    public void OnOkayTouched()     //블루프린트 무기 제작 버튼
    {
        UIProduceRoot cUIProduce = null;

        // The jewel and regular produce screens share UIProduceRoot, but only the regular screen
        // clears the info popup's result option slots here.
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE_JEWEL)
        {
            cUIProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE_JEWEL);
        }
        else if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE)
        {
            cUIProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);

            // 폴리싱 팝업 초기화 : 이펙트 데이터 초기화
            if (m_cInfoPopup.m_cListChunk.m_cResultOptionSlotList.Count > 0)
            {
                m_cInfoPopup.m_cListChunk.m_cResultOptionSlotList.Clear();
            }
        }
        
        if (cUIProduce != null)
        {
            // The blueprint view is refreshed before the popup closes, so the screen underneath is
            // current when it is shown again.
            cUIProduce.m_cProduce.RefreshBluePrint();
        }

        // 열린 창 닫기
        this.ClosePopup();

    }

    public override void OpenPopup()
    {
        base.OpenPopup();
       // The grade sound effect starts every time the popup opens, in addition to the base open
       // behaviour.
       AudioSource audioSource = sAudioManager.getInstance().EffectSoundPlay(E_AROUSE_SFX.E_SFX_PRODUCT_ITEM_GRADE_01, true);
    }
    public override void ClosePopup()
    {
        // Craft info is dropped before the base close runs; a later SetResult supplies fresh craft
        // info.
        this.ResetAll();
        base.ClosePopup();
    }

    // 추가제작
    public void OnAdditionalProduce(GameObject _gObjSender)
    {
        // 넘어 오는 경우가 없으면 null
        if (this.m_cResultItem == null)
        {
            Debug.LogError("result item is null");
            return;
        }

        UIProduceRoot cUIProduce = null;
        // Extra crafts are routed only through the regular produce screen. On the jewel screen
        // cUIProduce stays null and the method logs an error and returns.
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE)
        {
            cUIProduce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
        }

        if (cUIProduce == null)
        {
            Debug.LogError("no instancetype.");
            return;
        }

        // The inventory sequence identifies the item; the produce UI receives only that sequence.
        cUIProduce.m_cProduce.OnAdditionalProduce(this.m_cResultItem.m_lSequence);
    }

    public void OnViewDetail()
    {
        // 보석은 ui_itemslot_1 팝업을 출력하여 아이템 조회
        ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>(this.m_nResultUID);
        if (cItemBase == null)
        {
            Debug.LogError("제작된 장비 정보가 없습니다. UID: " + this.m_nResultUID.ToString() + "장비 정보를 확인하세요.");
            return;
        }

        // The common popup view is opened first so that GetUI_Script can find its script on the
        // next line.
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
        UIPopup_Common cUIPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

        // Jewelry opens the item-slot popup; every other type opens the item info popup with
        // difference values and its close button hidden.
        if (cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
        {
            UIPopup_ItemSlot_1 ui_itemSlot1 = (UIPopup_ItemSlot_1)cUIPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEMSLOT_1);
            if (ui_itemSlot1 != null)
            {
                ui_itemSlot1.SetInfo(cItemBase);
            }
        }
        else
        {
            UIPopup_ItemInfo cUIPopupItemInfo = (UIPopup_ItemInfo)cUIPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);
            if (cUIPopupItemInfo != null)
            {
                cUIPopupItemInfo.SetInfo(UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE, cItemBase);
                cUIPopupItemInfo.m_cBasicInfo.ShowDifferValue(false);
                cUIPopupItemInfo.ShowCloseButton(false);
            }
        }        
    }

    // OnDestroy를 위한 인스턴스 처리
    public override void OnDestroy()
    {
        // Each reference the popup holds, including the runtime-spawned model and effects and the
        // craft info, is passed to Common.Util.Del before the base cleanup runs.
        Common.Util.Del(ref this.m_sprItemIcon);
        Common.Util.Del(ref this.m_gObjTarget3DRoot);
        Common.Util.Del(ref this.m_gObj3DWeapon);
        Common.Util.Del(ref this.m_lblName);
        Common.Util.Del(ref this.m_sprTitle);
        Common.Util.Del(ref this.m_cOkay);
        Common.Util.Del(ref this.m_cDetail);
        Common.Util.Del(ref this.m_cBottomText);
        Common.Util.Del(ref this.m_sprMagicSquare);
        Common.Util.Del(ref this.m_gObjOkayBtn);
        Common.Util.Del(ref this.m_gObjDetailBtn);
        Common.Util.Del(ref this.m_cMagicSquareColor);
        Common.Util.Del(ref this.m_gObjEffectRoot);
        Common.Util.Del(ref this.m_gObjEffect);
        Common.Util.Del(ref this.objEffectConfetti);
        Common.Util.Del(ref this.m_cCraftInfo);    // 제작 정보 인스턴스
        
        base.OnDestroy();
    }
}
