/*
 * Shows the result of a gacha draw: a single item, a single currency reward, or a group of items
 * handed to GachaDirection_10. A caller picks one SetGachaResult overload, which first resets the
 * popup through Remove. For single results it then starts the BeforeDirectionOpen coroutine, which
 * plays box, mask and grade-mark effects on timed waits and ends by calling OnSkip; the skip
 * button can call OnSkip early. OnSkip stops the opening and starts AfterDirectionOpen, which
 * reveals the item panel, confetti and magic effects and clears the m_ButtonOnly flag that
 * OpenPopup set. ClosePopup stops sounds and resets all state through Remove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// The popup is reused: every SetGachaResult call and ClosePopup run Remove, so state from the last
/// draw never leaks into the next one.
/// </summary>
public class UIPopup_Gacha_Result : UIPopupBase {
    /// <summary>
    /// EGT_ONLY_ONE covers both single items and single currency rewards. EGT_GROUP hands the whole
    /// list to m_cGachaDirection10 and skips this class's own opening sequence.
    /// </summary>
    public enum eGachaType {
        EGT_ONLY_ONE = 0,
        EGT_GROUP,
    }

    /// <summary>
    /// Read by SetGachaDataInfo to decide whether to announce results at once, and by
    /// BeforeDirectionOpen to pick the grade mark. Remove resets it to EGT_ONLY_ONE.
    /// </summary>
    private eGachaType m_eGachaType = eGachaType.EGT_ONLY_ONE;

    /// <summary>
    /// Full effect path, built once in the constructor from the resource table lookup, and loaded
    /// under the effect root by AfterDirectionOpen.
    /// </summary>
    private string CONFETTI_EFFECT;

    public UISprite m_sprTitle;

    public GameObject m_gObjBeforeOpen;

    public GameObject m_gObjAfterOpen_OnlyOne;
    public GameObject m_gObjGradeMark;
    public UISprite m_sprItemIcon;
    public UISprite m_sprItemGrade;
    public UISprite m_sprItemClass;
    public UISprite m_sprItemAttr;
    public UILabel m_lbItemName;
    public UILabel m_lbItemScore;
    public UISprite m_sprMagicCircle;

    public UISprite m_sprCostType_OnlyOne;
    public UILabel m_lbCost_OnlyOne;

    /// <summary>
    /// UNKNOWN means the result is an item (m_cItemBase set). Any other value means a currency
    /// reward, and the box, mask, magic and button layout branches all switch on this.
    /// </summary>
    private COMMONTYPE.eCOSTTYPE m_eGainCostType = COMMONTYPE.eCOSTTYPE.UNKNOWN;

    /// <summary>
    /// Null for currency and group results. The item-only branches in AfterDirectionOpen and
    /// OnDetailInfo dereference it without a check and rely on it being set whenever
    /// m_eGainCostType is UNKNOWN.
    /// </summary>
    private ItemBase m_cItemBase;
    /// <summary>
    /// The 3D model built by SetCharacter or SetWeapon. It is named "Character", so Remove and the
    /// next build can find and destroy it under m_gObj3DRoot.
    /// </summary>
    private GameObject m_gObjNew3D;

    public GameObject m_gObj3DRoot;
    private bool m_bIsShowAvatarType = false;

    public GameObject m_gObjBtnAgain;
    public GameObject m_gObjBtnOK;
    public GameObject m_gObjBtnDetailInfo;
    public BaseDelegate.delegateFunc m_dgBtnAgain;

    /// <summary>
    /// Item ids to announce through ChatManager, together with m_strPlace. It is filled by
    /// SetGachaDataInfo and emptied by Remove.
    /// </summary>
    private List<int> m_lResultList = new List<int>();
    private string m_strPlace = string.Empty;

    public GameObject m_gObjSkipButton;

    // 이펙트 변수 추가.
    public Transform m_TransEffectRoot;
    public GameObject m_gObjTitleImage;
    public UISprite m_sprBox;
    private GameObject objEffectConfetti;
    /// <summary>
    /// m_goBack, m_goFront and m_goMagic are instances parented under m_TransEffectRoot, so
    /// clearing that root in Remove or OnSkip also destroys them.
    /// </summary>
    private GameObject m_goBack;
    private GameObject m_goFront;
    private GameObject m_goMagic;
    /// <summary>
    /// The detail popup opened by OnDetailInfo, kept so DetailPopupClosed can close it.
    /// </summary>
    private UIPopupBase m_cPopupBase;
    /// <summary>
    /// Box-open sound, replaced by the mark sound in AfterDirectionOpen. It is stopped by OnSkip
    /// and by ClosePopup.
    /// </summary>
    AudioSource m_cAudioSource;
    /// <summary>
    /// Set only by SoundPlayGradeMark and stopped in ClosePopup.
    /// </summary>
    AudioSource m_cAudioSourceMark;

    /// <summary>
    /// Parent shown for single-result openings and hidden by Remove.
    /// </summary>
    public GameObject m_gObjGacha;
    public TweenPosition m_cTweenPosition;
    public GameObject m_gObjAvatarEffectBg;

    /// <summary>
    /// Runs the multi-item presentation. While its GameObject is active, OnSkip returns without
    /// doing anything, so the single-item reveal cannot start over it.
    /// </summary>
    public GachaDirection_10 m_cGachaDirection10;

    /// <summary>
    /// The two 3D box backgrounds are built once in Awake and toggled on for avatar results in
    /// BeforeDirectionOpen.
    /// </summary>
    private GameObject m_gObjNormalItemBox;
    private GameObject m_gObjHighItemBox;
    
    /// <summary>
    /// Builds the confetti path by prefixing "Graphic_Object/Effect/" to the resource table value
    /// for "GachaConfetti".
    /// </summary>
    public UIPopup_Gacha_Result()
    {
        CONFETTI_EFFECT = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "GachaConfetti");
    }

    /// <summary>
    /// Builds the two 3D box models under m_gObjBeforeOpen. The null checks keep a repeated Awake
    /// from loading a second copy.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        if( m_gObjNormalItemBox == null ) {
            m_gObjNormalItemBox = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjBeforeOpen, "Gacha_Item_Box_background_01", "", true );
            // Scaled up 150 times and turned 180 degrees about Y, set slightly below and behind
            // the panel centre. The high-grade box below uses identical values, so the two swap in
            // place.
            m_gObjNormalItemBox.transform.localScale = new Vector3( 150,150,150 );
            m_gObjNormalItemBox.transform.localPosition = new Vector3( 0,-28,150 );
            m_gObjNormalItemBox.transform.rotation = Quaternion.Euler( new Vector3( 0, -180, 0 ) );
            Common.Util.setLayerRecursively( m_gObjNormalItemBox, LayerMask.NameToLayer( "UI_Popup" ) );
            // Sorting order 359 keeps the box behind every effect added later: back aura 360, 3D
            // model 361, front mask 362, grade mark 365, magic 367.
            Common.Util.setSortingOrder( m_gObjNormalItemBox, 359 );
            // Both boxes start hidden. BeforeDirectionOpen shows at most one of them, and only for
            // avatar items.
            m_gObjNormalItemBox.SetActive( false );
        }

        if( m_gObjHighItemBox == null ) {
            m_gObjHighItemBox = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjBeforeOpen, "Gacha_Item_Box_background_02", "", true );
            m_gObjHighItemBox.transform.localScale = new Vector3( 150,150,150 );
            m_gObjHighItemBox.transform.localPosition = new Vector3( 0,-28,150 );
            m_gObjHighItemBox.transform.rotation = Quaternion.Euler( new Vector3( 0, -180, 0 ) );
            Common.Util.setLayerRecursively( m_gObjHighItemBox, LayerMask.NameToLayer( "UI_Popup" ) );
            Common.Util.setSortingOrder( m_gObjHighItemBox, 359 );
            m_gObjHighItemBox.SetActive( false );
        }
    }

    /// <summary>
    /// m_ButtonOnly is raised before the base opens the popup and is lowered only at the end of
    /// AfterDirectionOpen, after the reveal has finished.
    /// </summary>
    public override void OpenPopup()
    {
        m_ButtonOnly = true;

        base.OpenPopup();
    }

    public override void ClosePopup()
    {
        // Drops the again callback, so each new opening needs the caller to assign m_dgBtnAgain
        // again.
        m_dgBtnAgain = null;

        if (m_cAudioSource != null)
        {
            m_cAudioSource.Stop();
            m_cAudioSource = null;
        }

        if (m_cAudioSourceMark != null)
        {
            m_cAudioSourceMark.Stop();
            m_cAudioSourceMark = null;
        }

        // Runs Remove before the base close so that effects, the 3D model and state are torn down
        // while the popup's objects are still reachable.
        Remove();

        base.ClosePopup();
    }

    /// <summary>
    /// Returns the popup to its idle state. Each SetGachaResult overload calls it before building a
    /// new result, and ClosePopup calls it on close.
    /// </summary>
    private void Remove()
    {
        m_lResultList.Clear();
        m_strPlace = string.Empty;
        m_eGainCostType = COMMONTYPE.eCOSTTYPE.UNKNOWN;
        m_eGachaType = eGachaType.EGT_ONLY_ONE;
        // Re-enables the back collider that OnDetailInfo turns off while a detail popup is open.
        m_colBack.enabled = true;

        // The loop count is fixed at the start, and each pass destroys whatever child is first.
        // With 3 children it runs 3 times, destroying index 0 each time until the root is empty.
        // DestroyImmediate is used so childCount shrinks right away.
        for ( int i = m_TransEffectRoot.childCount - 1; i >= 0; i-- )
        {
            DestroyImmediate( m_TransEffectRoot.GetChild( 0 ).gameObject );
        }

        m_gObjAvatarEffectBg.SetActive(false);

        m_gObjAfterOpen_OnlyOne.SetActive( false );
        m_gObjGradeMark.SetActive( false);

        m_gObjNormalItemBox.SetActive( false );
        m_gObjHighItemBox.SetActive( false );

        m_gObjGacha.SetActive(false);
        m_cGachaDirection10.Remove();

        // Removes the 3D model left by SetCharacter or SetWeapon, found by the name they give it.
        Transform _trThreeDCharacter = m_gObj3DRoot.transform.FindChild("Character");

        if (_trThreeDCharacter != null)
        {
            DestroyImmediate(_trThreeDCharacter.gameObject);
        }

        if (objEffectConfetti != null)
        {
            DestroyImmediate(objEffectConfetti);
        }

        m_gObjTitleImage.SetActive(false);
    }

    public void SetGachaDataInfo(List<int> _lResults, string _strPlace)
    {
        // The list is kept by reference, not copied. The Clear calls in the SetGachaResult
        // overloads and in Remove therefore empty the caller's list too, so call this after
        // SetGachaResult. Single results announce the list when AfterDirectionOpen runs; group
        // results announce it here.
        m_lResultList = _lResults;
        m_strPlace = _strPlace;

        if (m_eGachaType == eGachaType.EGT_GROUP && m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN && m_lResultList != null)
        {
            for ( int i = 0; i < m_lResultList.Count; i++ )
            {
                ChatManager.Instance.NotifyObtainItem(m_lResultList[i], m_strPlace);
            }
        }
    }

    /// <summary>
    /// Currency-reward result. It resets the popup, stores the cost type before SetAgainBtnEnv so
    /// the currency button layout is chosen, and then starts the single-result opening through
    /// SetGachaResultInfo_CostType.
    /// </summary>
    public void SetGachaResult(COMMONTYPE.eCOSTTYPE _eCostType, int _nGainValue, bool _bIsAgain = false, string _strSpriteName = "")
    {
        m_lResultList.Clear();
        m_strPlace = string.Empty;

        Remove();
        m_cItemBase = null;

        // Must be assigned after Remove, which resets the cost type to UNKNOWN.
        m_eGainCostType     = _eCostType;

        SetAgainBtnEnv(_bIsAgain);

        string _strGainValueInfo = string.Empty;

        // Only GOLD produces a real label. For example, 500 gold gives "500" followed by the
        // "Common_Gold" string. Any other cost type shows the text "error".
        switch (_eCostType)
        {
            case COMMONTYPE.eCOSTTYPE.GOLD:
            {
                _strGainValueInfo = string.Format("{0}{1}", _nGainValue, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Common_Gold"));
            }
            break;

            default:
            {
                _strGainValueInfo = "error";
            }
            break;
        }

        // Starts BeforeDirectionOpen with m_cItemBase null, so the currency branches of that
        // coroutine are taken.
        SetGachaResultInfo_CostType(_strGainValueInfo);

        // Currency rewards always use the high-grade box sprite name.
        m_sprBox.spriteName = "Gacha_Item_Box_background_02";

        // Hides the skip button during the tutorial.
        m_gObjSkipButton.SetActive(!TutorialManager.Instance.ON_TUTORIAL);
    }

    /// <summary>
    /// Single-item result. It looks up the item by UID, picks the box background, and then starts
    /// the opening through SetGachaResultInfo_OnlyOne.
    /// </summary>
    public void SetGachaResult(int _nItemUID, bool _bIsAgain = false, string _strSpriteName = "")
    {
        m_lResultList.Clear();
        m_strPlace = string.Empty;

        // Remove leaves m_eGainCostType at UNKNOWN, so SetAgainBtnEnv below lays out the item
        // buttons with the detail button shown.
        Remove();

        SetAgainBtnEnv(_bIsAgain);

        m_sprBox.enabled = true;

        m_cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nItemUID, null);

        // With no matching item the popup stays reset: no opening starts and the skip button is
        // left as it was.
        if (m_cItemBase == null)
        {
            return;
        }

        // With no sprite name given, the box follows the item grade. RARE, UNIQUE and LEGEND use
        // background_02, and every other grade uses background_01.
        if (_strSpriteName == string.Empty)
        {
            switch (m_cItemBase.m_eGrade)
            {
                default:
                {
                    m_sprBox.spriteName = "Gacha_Item_Box_background_01";
                }
                break;

                case COMMONTYPE.eGRADE.RARE:
                case COMMONTYPE.eGRADE.UNIQUE:
                case COMMONTYPE.eGRADE.LEGEND:
                {
                    m_sprBox.spriteName = "Gacha_Item_Box_background_02";
                }
                break;
            }
        }
        else
        {
            // A given sprite name is mapped to a box background. BeforeDirectionOpen later
            // compares m_sprBox.spriteName with "Gacha_Item_Box_background_02" to choose which 3D
            // box to show for avatars.
            switch (_strSpriteName)
            {
                case "Gacha_AvatarItem_Normal_01":
                case "Gacha_AvatarItem_Normal_02":
                case "Gacha_AvatarItem_Normal_03":
                case "Gacha_AvatarItem_Normal_04":
                case "Gacha_AvatarItem_Normal_05":
                case "Gacha_AvatarItem_Rare_01":
                {
                    m_sprBox.spriteName = "Gacha_Item_Box_background_02";
                }
                break;

                case "Gacha_AvatarItem_Unique_01":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Unique_01";
                }
                break;

                case "Gacha_AvatarItem_Unique_02":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Unique_02";
                }
                break;

                case "Gacha_AvatarItem_Unique_03":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Unique_03";
                }
                break;

                case "Gacha_AvatarItem_Unique_04":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Unique_04";
                }
                break;

                case "Gacha_AvatarItem_Unique_05":
                case "Gacha_AvatarItem_Unique_06":
                case "Gacha_AvatarItem_Unique_07":
                case "Gacha_AvatarItem_Unique_08":
                {
                    m_sprBox.spriteName = "Gacha_Item_Box_background_02";
                }
                break;

                case "Gacha_AvatarItem_Legend_01":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Legend_01";
                }
                break;

                case "Gacha_AvatarItem_Legend_02":
                {
                    m_sprBox.spriteName = "Gacha_Item_box_background_Legend_02";
                }
                break;

                // Names not listed are used directly as the box sprite.
                default:
                {
                    m_sprBox.spriteName = _strSpriteName;
                }
                break;
            }
        }

        // Runs only after the null check above, which is what lets the coroutine and the reveal
        // use m_cItemBase freely.
        SetGachaResultInfo_OnlyOne();

        m_gObjSkipButton.SetActive(!TutorialManager.Instance.ON_TUTORIAL);
    }

    /// <summary>
    /// Group result. After the reset it hands the item list to m_cGachaDirection10, and
    /// BeforeDirectionOpen is not used. The coroutine runs on this component.
    /// </summary>
    public void SetGachaResult(List<Item> _nItemList, string _strProductImgNmae, bool _bIsAgain = false)
    {
        Remove();
        m_eGachaType = eGachaType.EGT_GROUP;

        // Hides the popup backdrop, so only the group presentation is seen.
        m_texBack.alpha = 0.0f;

        m_gObjSkipButton.SetActive(false);

        // Starting the group presentation marks the result as EGT_GROUP first, so a later
        // SetGachaDataInfo call announces the results at once.
        Coroutine _GachaGroupCor = StartCoroutine(m_cGachaDirection10.StartGachaDirection(_nItemList));

        if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
        {
            if (m_lResultList.Count > 0)
            {
                for ( int i = 0; i < m_lResultList.Count; i++ )
                {
                    ChatManager.Instance.NotifyObtainItem(m_lResultList[i], m_strPlace);
                }
            }
        }

        // The final skip-button state depends only on the tutorial flag. While the group object is
        // active, OnSkip ignores the button anyway.
        m_gObjSkipButton.SetActive(!TutorialManager.Instance.ON_TUTORIAL);
    }

    /// <summary>
    /// Timed opening for single results. Waits of 0.2, 0.1, 0.9, 2 and 1 seconds add up to about
    /// 4.2 seconds before it calls OnSkip itself. It is started by name, so OnSkip can stop it with
    /// StopCoroutine("BeforeDirectionOpen").
    /// </summary>
    IEnumerator BeforeDirectionOpen()
    {
        string _strMaskAni = string.Empty;
        string _strBackEffect = string.Empty;

        // Up to the first yield this runs inside StartCoroutine, before the caller fills in the
        // labels.
        if (m_cItemBase != null)
        {
            m_gObjAvatarEffectBg.SetActive(m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR);
        }

        m_gObjGacha.SetActive(true);
        m_gObjBeforeOpen.SetActive(true);

        // 아이템 박스 애니메이션 대기
        yield return (new WaitForSeconds(0.2f));

        // Only avatar items get a 3D box. The choice depends on the box sprite name picked in
        // SetGachaResult, and any name other than background_02 falls back to the normal box.
        if (m_cItemBase != null && m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR) {
            if( m_sprBox.spriteName == "Gacha_Item_Box_background_02" ) {
                m_gObjHighItemBox.SetActive( true );
            } else {
                m_gObjNormalItemBox.SetActive( true );
            }
        }

        yield return (new WaitForSeconds(0.1f));

        if (m_cItemBase != null &&
            m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
        {   // 아바타는 소리가 다름.
            m_cAudioSource = sAudioManager.getInstance().EffectSoundPlay("Voice_ItemBoxOpen", true);
        }
        else
        {
            m_cAudioSource = sAudioManager.getInstance().EffectSoundPlay("Sound_open_box", true);
        }

        yield return (new WaitForSeconds(0.9f));

        // Items with cost type UNKNOWN get only a mask for avatars, or an aura and a mask
        // otherwise. Currency rewards always get the "Zem" aura and mask pair.
        if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
        {
            if (m_cItemBase != null &&
                m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
            {
                _strMaskAni = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_Avatar_BoxMask_HighGrade");
            }
            else
            {
                _strBackEffect = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_ItemBox_Gold_Aura_CostType");
                _strMaskAni = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_ItemBox_Gold_Mask_CostType");
            }
        }
        else
        {
            _strBackEffect = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_ItemBox_Gold_Aura_Zem");
            _strMaskAni = "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_ItemBox_Gold_Mask_Zem");
        }

        // For avatars _strBackEffect stays empty, so the length check skips the aura and only the
        // front mask is created.
        if (_strBackEffect != null)
        {
            if (_strBackEffect.Length > 0)
            {
                m_goBack = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strBackEffect);
                if (m_goBack) {
                    m_goBack = Instantiate(m_goBack) as GameObject;
                    AddChild( m_goBack, m_TransEffectRoot );
                    Common.Util.setLayerRecursively( m_goBack, LayerMask.NameToLayer("UI_Popup") );
                    Common.Util.setSortingOrder(m_goBack, 360);
                }
            }
        }
        
        // The front mask is always created. Its sorting order of 362 puts it above the 3D model
        // (361) and the back aura (360).
        m_goFront = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strMaskAni);
        m_goFront = Instantiate(m_goFront) as GameObject;
        AddChild( m_goFront, m_TransEffectRoot );
        Common.Util.setLayerRecursively( m_goFront, LayerMask.NameToLayer("UI_Popup") );
        Common.Util.setSortingOrder(m_goFront, 362);

        yield return (new WaitForSeconds(2f));

        // The resource value is appended to "Gacha_GradeMark" and the result is used as a format
        // pattern. Any {0} in it is filled below with the item grade text, or with "Common" for
        // currency rewards.
        string _strGradeMark = string.Format("Gacha_GradeMark{0}", 
                                             MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "_Common"));

        // Only single items with cost type UNKNOWN carry a grade. This is also the only place in
        // this coroutine that needs m_cItemBase to be non-null.
        if (m_eGachaType == eGachaType.EGT_ONLY_ONE &&
            m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
        {
            _strGradeMark = string.Format(_strGradeMark, UI_Manager.Instance.GetGradeText(m_cItemBase.m_eGrade));
        }
        else
        {
            _strGradeMark = string.Format(_strGradeMark, "Common");
        }

        // This audio source is not stored, so ClosePopup and OnSkip do not stop it.
        AudioSource _cAVFly = sAudioManager.getInstance().EffectSoundPlay("SOUND_AV_shotFly_Class_C", true);

        GameObject _goEffect = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strGradeMark);
        _goEffect = Instantiate(_goEffect) as GameObject;
        AddChild( _goEffect, m_TransEffectRoot );
        Common.Util.setLayerRecursively( _goEffect, LayerMask.NameToLayer("UI_Popup") );
        Common.Util.setSortingOrder(_goEffect, 365);

        yield return (new WaitForSeconds(1f));

        // Reaching the end of the timeline triggers the same reveal as pressing skip, so both
        // paths share one code path.
        OnSkip();
    }

    /// <summary>
    /// Reveal step, started only by OnSkip. It announces results, swaps the title and sound, shows
    /// the item panel and model, and then adds confetti, the magic effect and the grade-mark tweens
    /// before lowering m_ButtonOnly.
    /// </summary>
    IEnumerator AfterDirectionOpen()
    {
        // Single results announce their ids here rather than in SetGachaDataInfo. Nothing is sent
        // for currency rewards or an empty list.
        if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
        {
            if (m_lResultList.Count > 0)
            {
                for ( int i = 0; i < m_lResultList.Count; i++ )
                {
                    ChatManager.Instance.NotifyObtainItem(m_lResultList[i], m_strPlace);
                }
            }
        }

        m_sprTitle.spriteName = "info_mark";
        m_sprTitle.MakePixelPerfect();

        // Replaces the box-open sound with the mark sound. The stored source always refers to the
        // sound currently playing.
        if (m_cAudioSource != null)
        {
            m_cAudioSource.Stop();
            m_cAudioSource = null;
        }

        m_cAudioSource = sAudioManager.getInstance().EffectSoundPlay("Sound_open_box_mark", true);

        m_gObjBeforeOpen.SetActive(false);

        // The 3D model, built inactive by SetCharacter or SetWeapon, is shown only for items.
        // Armor, accessory and orb results have no model, so this check is skipped.
        if (m_gObjNew3D)
        {
            if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
            {
                m_gObjNew3D.SetActive(true);
            }
            else
            {
                m_gObjNew3D.SetActive(false);
            }
        }

        m_gObjAfterOpen_OnlyOne.SetActive(true);

        m_gObjTitleImage.SetActive(true);

        yield return (new WaitForSeconds(0.1f));
        
        // Confetti goes on the UI_Effect layer, while every other effect here uses UI_Popup. It is
        // parented to the effect root, so OnSkip and Remove clear it with the rest.
        objEffectConfetti = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_TransEffectRoot.gameObject, CONFETTI_EFFECT, "", true);
        Common.Util.setLayerRecursively( objEffectConfetti, LayerMask.NameToLayer( "UI_Effect" ) );

        yield return (new WaitForSeconds(0.2f));

        // Avatars, epic swords and every currency reward get the high-grade magic effect. Other
        // items get the normal one.
        if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN)
        {
            if (m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR ||
                m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
            {
                m_goMagic = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_Avatar_Magic_HighGrade"));
            }
            else
            {
                m_goMagic = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_Avatar_Magic_NormalGrade"));
            }
        }
        else
        {
            m_goMagic = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Graphic_Object/Effect/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(ResourceManager.IDX_EFFECT, "Gacha_Avatar_Magic_HighGrade"));
        }

        m_goMagic = Instantiate(m_goMagic) as GameObject;
        AddChild( m_goMagic, m_TransEffectRoot );
        Common.Util.setLayerRecursively( m_goMagic, LayerMask.NameToLayer( "UI_Popup" ) );
        Common.Util.setSortingOrder(m_goMagic, 367);

        yield return (new WaitForSeconds(1f));

        // The 2D grade mark is shown only for items, and not for jewelry or gemstones.
        if (m_eGainCostType == COMMONTYPE.eCOSTTYPE.UNKNOWN
            && m_cItemBase.m_eBaseType != ITEMTYPE.eBASE.JEWELRY
            && m_cItemBase.m_eBaseType != ITEMTYPE.eBASE.GEMSTONE)
        {
            m_gObjGradeMark.SetActive(true);

            // Each tweener is rewound to factor 0 and its current value taken as the start before
            // playing forward, so the mark animates from the beginning each time the popup is
            // reused.
            UITweener[] _uiTweener = m_gObjGradeMark.GetComponents<UITweener>();

            for (int i = 0; i < _uiTweener.Length; i++)
            {
                _uiTweener[i].tweenFactor = 0;
                _uiTweener[i].SetCurrentValueToStart();
                _uiTweener[i].PlayForward();
            }
        }

        // Lowers the flag OpenPopup raised, and only once the whole reveal has played.
        m_ButtonOnly = false;
    }

    /// <summary>
    /// Attaches a freshly instantiated effect under the effect root and resets its local transform.
    /// </summary>
    private void AddChild( GameObject go, Transform parent )
    {
        // 순서 중요하니 바꾸지 마세요.
        Transform t = go.transform;
        // The parent is set first. Assigning Transform.parent keeps the world pose, so the local
        // position, rotation and scale set afterwards are what place the object inside the new
        // parent.
        t.parent = parent;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// Writes the cost icon and amount either to this popup's single-result widgets or to the group
    /// presentation's widgets. An eType outside the two enum values changes nothing.
    /// </summary>
    public void SetCost(COMMONTYPE.eCOSTTYPE _eWantCostType, int _nCost, eGachaType eType) {

        switch( eType ) {
            case eGachaType.EGT_ONLY_ONE: {
                    Common.Util.SetCostTypeAtlasImg(ref m_sprCostType_OnlyOne, _eWantCostType );
                    m_lbCost_OnlyOne.text = string.Format( "{0}", _nCost );
                }
                break;
            case eGachaType.EGT_GROUP: {
                    Common.Util.SetCostTypeAtlasImg(ref m_cGachaDirection10.m_sprCostIcon, _eWantCostType );
                    m_cGachaDirection10.m_lblCost.text = string.Format( "{0}", _nCost );
                }
                break;
        }
    }

    /// <summary>
    /// Opens a detail popup for the current item over this result and hides the 3D model and magic
    /// effect while it is open. It needs m_cItemBase to be set; SetAgainBtnEnv hides the detail
    /// button for currency rewards.
    /// </summary>
    public void OnDetailInfo()
    {
        // True unless the UI manager's current instance is the shop. It decides whether the
        // jewelry slot popup shows a lock button.
        bool _isNotNguiPopup = !(UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_SHOP);
        // The back collider is turned off while the detail popup is open. Close and Remove turn it
        // back on.
        m_colBack.enabled = false;

        switch (m_cItemBase.m_eBaseType)
        {
            case ITEMTYPE.eBASE.AVATAR:
            {
                if (m_gObj3DRoot)
                {
                    m_gObj3DRoot.SetActive(false);
                }

                if (m_goMagic)
                {
                    m_goMagic.SetActive(false);
                }

                // Opens the shared common popup view and asks it for the item-info subtype.
                // m_bDoInit is set to false before ShowPopup.
                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
                UIPopup_Common _uiPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

                if (_uiPopupCommon != null)
                {
                    _uiPopupCommon.m_bDoInit = false;
                    UIPopup_ItemInfo _uiItemInfo = (UIPopup_ItemInfo)_uiPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);

                    if (_uiItemInfo != null)
                    {
                        m_cPopupBase = _uiItemInfo;

                        // A single Confirm button is wired by method name to ClosePopup on this
                        // GameObject, and the popup's own close button is hidden.
                        List<UIButtonModifier> _listButton = _uiItemInfo.SetButtonType(UIPopup_ItemInfo.ePopupItemInfoButtonType.ONE_BUTTON);
                        _listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Confirm"));
                        _listButton[0].SetEvent(this.gameObject, "ClosePopup", null);

                        _uiItemInfo.ShowCloseButton(false);

                        // Avatar details come from the inventory entry. The UID is mapped to
                        // sequence keys and only the first one is used. With no entries,
                        // SetAvatarInfoWithSkill is skipped.
                        InvenItemInfo _invenItemInfo = null;
                        List<long> _listSequence = new List<long>();
                        BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemSequenceListWithUID(m_cItemBase.m_nUID, ref _listSequence);

                        if (_listSequence.Count > 0)
                        {
                            _invenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_listSequence[0]);
                        }

                        if (_invenItemInfo != null)
                        {
                            _uiItemInfo.SetAvatarInfoWithSkill(_invenItemInfo);
                        }

                        // The params overload of Close is assigned here, so closing the detail
                        // popup restores the collider, the 3D root and the magic effect.
                        _uiItemInfo.m_dgSetClose = Close;
                    }
                }
            }
            break;

            // Jewelry and gemstones use the item-slot popup and keep the 3D root as it is, since
            // AfterDirectionOpen gives these items no 3D model.
            case ITEMTYPE.eBASE.JEWELRY:
            case ITEMTYPE.eBASE.GEMSTONE:
            {
                if (m_goMagic)
                {
                    m_goMagic.SetActive(false);
                }

                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
                UIPopup_Common _uiPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

                if (_uiPopupCommon != null)
                {
                    _uiPopupCommon.m_bDoInit = false;
                    UIPopup_ItemSlot_1 _uiItemSlot = (UIPopup_ItemSlot_1)_uiPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEMSLOT_1);

                    if (_uiItemSlot != null)
                    {
                        m_cPopupBase = _uiItemSlot;
                        _uiItemSlot.SetInfo(m_cItemBase.m_nUID);

                        if (_isNotNguiPopup)
                        {
                            _uiItemSlot.SetLockButton(m_cItemBase.m_nGainArea);
                        }

                        // Unlike the item-info popups, no close callback is assigned here.
                        // Restoring the hidden magic effect and the collider depends on ClosePopup
                        // or Remove.
                        _uiItemSlot.SetEvent(this.gameObject, "ClosePopup");
                    }
                }
            }
            break;

            // Any other item type gets the item-info popup filled by UID in DEFAULT_TYPE mode,
            // without the inventory lookup.
            default:
            {
                if (m_gObj3DRoot)
                {
                    m_gObj3DRoot.SetActive(false);
                }

                if (m_goMagic)
                {
                    m_goMagic.SetActive(false);
                }

                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
                UIPopup_Common _uiPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

                if (_uiPopupCommon != null)
                {
                    _uiPopupCommon.m_bDoInit = false;
                    UIPopup_ItemInfo _uiItemInfo = (UIPopup_ItemInfo)_uiPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);

                    if (_uiItemInfo != null)
                    {
                        m_cPopupBase = _uiItemInfo;

                        List<UIButtonModifier> _listButton = _uiItemInfo.SetButtonType(UIPopup_ItemInfo.ePopupItemInfoButtonType.ONE_BUTTON);
                        _listButton[0].SetTitle(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Confirm"));
                        _listButton[0].SetEvent(this.gameObject, "ClosePopup", null);

                        _uiItemInfo.ShowCloseButton(false);
                        _uiItemInfo.SetInfo(UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE, m_cItemBase.m_nUID);
                        _uiItemInfo.m_dgSetClose = Close;
                    }
                }
            }
            break;
        }
    }

    /// <summary>
    /// Undoes what OnDetailInfo hid: back collider, 3D root and magic effect.
    /// </summary>
    void Close()
    {
        m_colBack.enabled = true;

        if (m_gObj3DRoot)
        {
            m_gObj3DRoot.SetActive(true);
        }

        if (m_goMagic)
        {
            m_goMagic.SetActive(true);
        }
    }

    /// <summary>
    /// Matches the delegate signature used for m_dgSetClose on the detail popups, and ignores its
    /// arguments.
    /// </summary>
    void Close(params object[] args)
    {
        Close ();
    }

    /// <summary>
    /// Restores this popup and then closes the detail popup stored by OnDetailInfo.
    /// </summary>
    void DetailPopupClosed()
    {
        Close();
        m_cPopupBase.ClosePopup();
    }

    /// <summary>
    /// Passes every reference field through Common.Util.Del before the base teardown. This includes
    /// the inherited m_colBack and m_dgSetAfterOpen.
    /// </summary>
    public override void OnDestroy()
    {
        Common.Util.Del<UISprite>(ref m_sprTitle);

        Common.Util.Del<GameObject>(ref m_gObjBeforeOpen);

        Common.Util.Del<GameObject>(ref m_gObjAfterOpen_OnlyOne);
        Common.Util.Del<GameObject>(ref m_gObjGradeMark);
        Common.Util.Del<UISprite>(ref m_sprItemIcon);
        Common.Util.Del<UISprite>(ref m_sprItemGrade);
        Common.Util.Del<UISprite>(ref m_sprItemClass);
        Common.Util.Del<UISprite>(ref m_sprItemAttr);
        Common.Util.Del<UILabel>(ref m_lbItemName);
        Common.Util.Del<UILabel>(ref m_lbItemScore);
        Common.Util.Del<UISprite>(ref m_sprMagicCircle);

        Common.Util.Del<UISprite>(ref m_sprCostType_OnlyOne);
        Common.Util.Del<UILabel>(ref m_lbCost_OnlyOne);

        Common.Util.Del<ItemBase>(ref m_cItemBase);
        Common.Util.Del<GameObject>(ref m_gObjNew3D);

        Common.Util.Del<GameObject>(ref m_gObj3DRoot);

        Common.Util.Del<GameObject>(ref m_gObjBtnAgain);
        Common.Util.Del<GameObject>(ref m_gObjBtnOK);
        Common.Util.Del<GameObject>(ref m_gObjBtnDetailInfo);
        Common.Util.Del<BaseDelegate.delegateFunc>(ref m_dgBtnAgain);

        Common.Util.Del<GameObject>(ref m_gObjSkipButton);

        // 이펙트 변수 추가.
        Common.Util.Del<Transform>(ref m_TransEffectRoot);
        Common.Util.Del<GameObject>(ref m_goBack);
        Common.Util.Del<GameObject>(ref m_goFront);
        Common.Util.Del<GameObject>(ref m_goMagic);
        Common.Util.Del<UIPopupBase>(ref m_cPopupBase);
        Common.Util.Del<AudioSource>(ref m_cAudioSource);
        Common.Util.Del<BoxCollider>(ref m_colBack);
        Common.Util.Del<BaseDelegate.delegateFunc>(ref m_dgSetAfterOpen);
        Common.Util.Del<AudioSource>(ref m_cAudioSourceMark);

        base.OnDestroy();
    }

    /// <summary>
    /// Plays the grade-mark sound and keeps its source, so ClosePopup can stop it.
    /// </summary>
    public void SoundPlayGradeMark()
    {
        m_cAudioSourceMark = sAudioManager.getInstance().EffectSoundPlay("Sound_grade_mark", true);
    }

    /// <summary>
    /// Fills the single-item panel according to the item's base type and starts the timed opening.
    /// The title sprite and the labels are set in the same frame that StartCoroutine returns.
    /// </summary>
    void SetGachaResultInfo_OnlyOne()
    {
        m_eGachaType = eGachaType.EGT_ONLY_ONE;

        // Full backdrop for items. The avatar branch lowers it to 0.1, and the group overload sets
        // it to 0.
        m_texBack.alpha = 1.0f;

        // Started by name so that OnSkip can stop it by the same name.
        Coroutine _BeforeDirectionOpenCor = StartCoroutine("BeforeDirectionOpen");

        m_sprTitle.spriteName = "SFX_text_mark_03";
        m_sprTitle.MakePixelPerfect();

        switch (m_cItemBase.m_eBaseType)
        {
            case ITEMTYPE.eBASE.AVATAR:
            {
                // Avatars show a 3D character instead of the icon and box sprite, so both sprites
                // and the magic circle are turned off.
                m_texBack.alpha = 0.1f;

                m_sprBox.enabled = false;
                m_sprItemIcon.enabled = false;

                m_bIsShowAvatarType = true;

                // The cast assumes avatar items are EquipmentInfo instances; a different runtime
                // type would throw here.
                EquipmentInfo _equipmentInfo = (EquipmentInfo)m_cItemBase;
                Color _IconColor = UI_Manager.Instance.GetGradeColor(_equipmentInfo.m_eGrade);

                m_sprMagicCircle.enabled = false;

                // The character is built now but left inactive. AfterDirectionOpen turns it on
                // when the reveal starts.
                SetCharacter(m_cItemBase);

                // The grade string is lower-cased into the sprite name. If GetGradeString returned
                // "Rare", the sprite would be "UIrareity_rare_small".
                m_sprItemGrade.spriteName = string.Format("UIrareity_{0}_small", _equipmentInfo.GetGradeString().ToLower());
                m_sprItemGrade.MakePixelPerfect();

                m_lbItemScore.text = string.Format("{0} : {1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Common_Combat_Power") , m_cItemBase.m_nItemScore);
                m_lbItemName.text = _equipmentInfo.m_strName;
                m_lbItemName.color = _IconColor;

                m_sprItemClass.enabled = true;

                if (m_cItemBase.m_eLimitClass != COMMONTYPE.eCLASS.UNKNOWN)
                    m_sprItemClass.spriteName = HeroInfo.GetClassTypeImg(m_cItemBase.m_eLimitClass);
                else
                    m_sprItemClass.enabled = false;

                m_sprItemAttr.enabled = true;
                m_sprItemAttr.spriteName = UI_Manager.Instance.GetAttributeImageName(m_cItemBase.m_eAttr);
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Gacha_Result_View");
            }
            break;

            case ITEMTYPE.eBASE.EQUIPMENT:
            case ITEMTYPE.eBASE.EPIC_SWORD:
            {
                m_bIsShowAvatarType = false;

                EquipmentInfo _equipmentInfo = (EquipmentInfo)m_cItemBase;

                Color _IconColor = UI_Manager.Instance.GetGradeColor(_equipmentInfo.m_eGrade);

                // The magic circle's colour tween is tinted gold for epic swords and blue for
                // other equipment. For example, 220f/255f is about 0.86 in the gold target colour.
                m_sprMagicCircle.enabled = true;

                TweenColor _TweenColor = m_sprMagicCircle.GetComponent<TweenColor>();

                if (_TweenColor)
                {
                    if (m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
                    {
                        _TweenColor.to = new Color(1, 220f / 255f, 90f / 255f, 1);
                        _TweenColor.from = new Color(1, 240f / 255f, 160f / 255f, 1);
                    }
                    else
                    {
                        _TweenColor.to = new Color(70f / 255f, 190f / 255f, 1, 1);
                        _TweenColor.from = new Color(140f / 255f, 220f / 255f, 1, 1);
                    }
                }

                m_sprItemGrade.spriteName = string.Format("UIrareity_{0}_small", _equipmentInfo.GetGradeString().ToLower());
                m_sprItemGrade.MakePixelPerfect();

                m_lbItemScore.text = string.Format("{0} : {1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Common_Combat_Power") , m_cItemBase.m_nItemScore);
                m_lbItemName.text = _equipmentInfo.m_strName;
                m_lbItemName.color = _IconColor;

                m_sprItemAttr.enabled = false;

                // Orb weapons show a 220 by 220 icon. Other weapons show the class sprite and a
                // floating 3D weapon. Armor and accessories show only the icon.
                switch (_equipmentInfo.m_eEquipmentType)
                {
                    case EQUIPMENTTYPE.eBASE.WEAPON:
                    {
                        // The icon and the class sprite are mutually exclusive for weapons,
                        // decided by whether the detail type is ORB.
                        m_sprItemIcon.enabled = _equipmentInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.ORB;
                        m_sprItemClass.enabled = _equipmentInfo.m_eDetail != EQUIPMENTTYPE.eDETAIL.ORB;

                        if (_equipmentInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.ORB)
                        {
                            Common.Util.SetAtlasImg(ref m_sprItemIcon, m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON), true);
                            Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);
                        }
                        else
                        {
                            if (m_cItemBase.m_eLimitClass != COMMONTYPE.eCLASS.UNKNOWN)
                                m_sprItemClass.spriteName = HeroInfo.GetClassTypeImg(m_cItemBase.m_eLimitClass);
                            else
                                m_sprItemClass.enabled = false;

                            SetWeapon(m_cItemBase);
                        }
                    }
                    break;

                    case EQUIPMENTTYPE.eBASE.ARMOR:
                    {
                        m_sprItemIcon.enabled = true;
                        m_sprItemClass.enabled = false;
                        Common.Util.SetAtlasImg(ref m_sprItemIcon, m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON), true);
                        Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);
                    }
                    break;

                    case EQUIPMENTTYPE.eBASE.ACCESSORY:
                    {
                        m_sprItemIcon.enabled = true;
                        m_sprItemClass.enabled = false;
                        Common.Util.SetAtlasImg(ref m_sprItemIcon, m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), m_cItemBase.getResPath(ObjectStats.IDX_RES_ICON), true);
                        Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);
                    }
                    break;
                }
            }
            break;

            // Jewelry shows its first fixed option as the score line, so the item must have at
            // least one fixed option.
            case ITEMTYPE.eBASE.JEWELRY:
            {
                m_sprItemIcon.enabled = true;

                StackableItemInfo _stItemInfo = (StackableItemInfo)m_cItemBase;

                ItemOptionInfo _itemOption = _stItemInfo.getFixedOptionInfoList()[0];

                Common.Util.SetAtlasImg(ref m_sprItemIcon, _stItemInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _stItemInfo.getResPath(ObjectStats.IDX_RES_ICON), true);
                Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);

                Color _IconColor = UI_Manager.Instance.GetGradeColor(_stItemInfo.m_eGrade);

                m_sprMagicCircle.enabled = true;

                TweenColor _TweenColor = m_sprMagicCircle.GetComponent<TweenColor>();

                if (_TweenColor)
                {
                    _TweenColor.to   = new Color(70f / 255f,  190f / 255f, 1, 1);
                    _TweenColor.from = new Color(140f / 255f, 220f / 255f, 1, 1);
                }

                // The name colour comes from the jewel type instead of the grade. Jewel types not
                // listed keep the grade colour.
                switch (_stItemInfo.m_eJewelType)
                {
                    case COMMONTYPE.eJEWELTYPE.DIAMOND: _IconColor = Common.Util.GetColor(46, 140, 254, 255); break;
                    case COMMONTYPE.eJEWELTYPE.RUBY: _IconColor = Common.Util.GetColor(255, 36, 43, 255); break;
                    case COMMONTYPE.eJEWELTYPE.EMERALD: _IconColor = Common.Util.GetColor(255, 170, 28, 255); break;
                    case COMMONTYPE.eJEWELTYPE.TOPAZ: _IconColor = Common.Util.GetColor(135, 255, 0, 255); break;
                    case COMMONTYPE.eJEWELTYPE.SAPPHIRE: _IconColor = Common.Util.GetColor(183, 24, 255, 255); break;
                }

                m_lbItemName.text = _stItemInfo.m_strName;
                m_lbItemName.color = _IconColor;

                m_lbItemScore.text = string.Format(string.Format("{0} : {1}", _itemOption.getOptionName(), _itemOption.getOptionInfo(false, true)), new object[0]);

                m_sprItemAttr.enabled = false;
                m_sprItemClass.enabled = false;
            }
            break;

            // Gemstones set only the icon, name and tint, and assign no score text.
            case ITEMTYPE.eBASE.GEMSTONE:
            {
                m_sprItemIcon.enabled = true;

                StackableItemInfo _stItemInfo = (StackableItemInfo)m_cItemBase;

                Common.Util.SetAtlasImg(ref m_sprItemIcon, _stItemInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _stItemInfo.getResPath(ObjectStats.IDX_RES_ICON), true);
                Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);

                Color _IconColor = UI_Manager.Instance.GetGradeColor(_stItemInfo.m_eGrade);

                m_sprMagicCircle.enabled = true;

                TweenColor _TweenColor = m_sprMagicCircle.GetComponent<TweenColor>();

                if (_TweenColor)
                {
                    _TweenColor.to   = new Color(70f / 255f,  190f / 255f, 1, 1);
                    _TweenColor.from = new Color(140f / 255f, 220f / 255f, 1, 1);
                }

                m_lbItemName.text = _stItemInfo.m_strName;
                m_lbItemName.color = _IconColor;

                m_sprItemAttr.enabled = false;
                m_sprItemClass.enabled = false;
            }
            break;
        }
    }

    /// <summary>
    /// Fills the panel for a currency reward using the label built by the GOLD overload, and starts
    /// the same timed opening as items.
    /// </summary>
    void SetGachaResultInfo_CostType(string _strGainValueInfo)
    {
        m_eGachaType = eGachaType.EGT_ONLY_ONE;

        Coroutine _BeforeDirectionOpenCor = StartCoroutine("BeforeDirectionOpen");

        m_sprTitle.spriteName = "SFX_text_mark_03";
        m_sprTitle.MakePixelPerfect();

        m_sprItemIcon.enabled = false;
        m_bIsShowAvatarType = false;

        m_lbItemName.text = _strGainValueInfo;
        m_lbItemName.color = new Color(1.0f, 1.0f, 1.0f);

        m_sprItemIcon.enabled = true;
        m_sprItemClass.enabled = false;

        // Only GOLD has an icon. Any other cost type hides it.
        switch (m_eGainCostType)
        {
            case COMMONTYPE.eCOSTTYPE.GOLD:
            {
                Common.Util.SetAtlasImg(ref m_sprItemIcon, "Item_Icon_COST_Gold", "Obj_ItemCostTypeAtlas", true);
                Common.Util.SetAtlasRatio(ref m_sprItemIcon, 220, 220);
            }
            break;

            default:
            {
                m_sprItemIcon.enabled = false;
            }
            break;
        }

        // Currency rewards use the same gold magic-circle tint as epic swords.
        TweenColor _TweenColor = m_sprMagicCircle.GetComponent<TweenColor>();

        if (_TweenColor)
        {
            _TweenColor.to   = new Color(1, 220f / 255f, 90f / 255f, 1);
            _TweenColor.from = new Color(1, 240f / 255f, 160f / 255f, 1);
        }

        m_sprItemAttr.enabled = false;
        m_sprItemClass.enabled = false;
    }

    /// <summary>
    /// Replaces any existing model with the item's character model under m_gObj3DRoot and leaves it
    /// idling but inactive until the reveal.
    /// </summary>
    void SetCharacter(ItemBase _cItemBase)
    {
        Transform _trThreeDCharacter = m_gObj3DRoot.transform.FindChild("Character");

        if (_trThreeDCharacter != null)
        {
            DestroyImmediate(_trThreeDCharacter.gameObject);
        }
        
        // Loaded at 400 times scale, turned 180 degrees about Y and raised 63 units inside the 3D
        // root.
        m_gObjNew3D = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObj3DRoot, _cItemBase.getResPath(ObjectStats.IDX_RES_CHAR), "", true);
        m_gObjNew3D.transform.localScale = new Vector3(400f, 400f, 400f);
        m_gObjNew3D.transform.localRotation = Quaternion.Euler(0f, 180.0f, 0f);
        m_gObjNew3D.transform.localPosition = new Vector3(0f, 63f, 0f);
        // Named "Character" so Remove and the next SetCharacter or SetWeapon call can find it and
        // destroy it.
        m_gObjNew3D.name = "Character";

        Common.Util.setLayerRecursively(m_gObjNew3D, LayerMask.NameToLayer("UI_Popup"));
        Common.Util.setSortingOrder(m_gObjNew3D, 361);

        // Uses Idle_002 as the default clip when the model has it, otherwise Idle_001. The play
        // calls below fall back in the same order.
        string strAnimation = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_002);
        AnimationClip _animationClip = m_gObjNew3D.animation.GetClip(strAnimation);

        if (_animationClip == null)
        {
            strAnimation = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);
        }

        m_gObjNew3D.animation.clip = m_gObjNew3D.animation.GetClip(strAnimation);

        if (!Common.Util.playAnimation(m_gObjNew3D, eANIMATIONCLIP.Idle_002))
        {        
            Common.Util.playAnimation(m_gObjNew3D, eANIMATIONCLIP.Idle_001);
        }

        // Hidden until AfterDirectionOpen activates it for results with cost type UNKNOWN.
        m_gObjNew3D.SetActive(false);
    }

    /// <summary>
    /// Builds the floating 3D weapon for non-orb weapons. It shares the "Character" name and slot
    /// with SetCharacter, so only one model exists at a time.
    /// </summary>
    void SetWeapon(ItemBase _cItemBase)
    {
        Transform _trThreeDCharacter = m_gObj3DRoot.transform.FindChild("Character");

        if (_trThreeDCharacter != null)
        {
            DestroyImmediate(_trThreeDCharacter.gameObject);
        }

        m_gObjNew3D = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObj3DRoot, _cItemBase.getResPath(ObjectStats.IDX_WEAPON_RES), "", true);
        m_gObjNew3D.transform.localScale = new Vector3(450f, 450f, 450f);
        m_gObjNew3D.name = "Character";

        // Begin is given a placeholder end point. The pose branches below overwrite the tween's to
        // and from values, and PingPong makes the weapon bob up and down without end.
        TweenPosition _tweenWeapon = TweenPosition.Begin(m_gObjNew3D, 1f, new Vector3(-90f, 150f, 0f));
        _tweenWeapon.style = UITweener.Style.PingPong;

        Common.Util.setLayerRecursively(m_gObjNew3D, LayerMask.NameToLayer("UI_Popup"));
        Common.Util.setSortingOrder(m_gObjNew3D, 361);

        m_gObjNew3D.SetActive(false);

        EquipmentInfo _weaponInfo = _cItemBase as EquipmentInfo;

        // Bows are stood upright and bob from y 150 to 200, which is 50 units. Other weapons are
        // tilted and bob from y 95 to 150, which is 55 units.
        if (_weaponInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.BOW)
        {
            m_gObjNew3D.transform.localRotation = Quaternion.Euler(-90f, 180f, 0f);
            m_gObjNew3D.transform.localPosition = new Vector3(20f, 150f, 0f);
            _tweenWeapon.to                     = new Vector3( 20f, 200f, 0f);
        }
        else
        {
            m_gObjNew3D.transform.localRotation = Quaternion.Euler(-45f, 90f, 90f);
            m_gObjNew3D.transform.localPosition = new Vector3(-80f, 95f, 0f);
            _tweenWeapon.to                     = new Vector3(-80f, 150f, 0f);
        }

        // The start of the tween is read only after the pose branch has set the local position.
        _tweenWeapon.from                       = m_gObjNew3D.transform.localPosition;
    }

    /// <summary>
    /// Lays out the bottom buttons. Items show the detail button, and include the again button at x
    /// -239 when asked, with detail at 100 and OK at 340. Without again, detail sits at -122 and OK
    /// at 110.
    /// </summary>
    void SetAgainBtnEnv(bool _bIsAgain)
    {
        switch (m_eGainCostType)
        {
            case COMMONTYPE.eCOSTTYPE.UNKNOWN:
            {
                m_gObjBtnDetailInfo.SetActive(true);

                if (_bIsAgain == true)
                {
                    m_gObjBtnAgain.transform.localPosition = new Vector3(-239f, 45f, 0);
                    m_gObjBtnAgain.SetActive(true);
                    
                    m_gObjBtnOK.transform.localPosition = new Vector3(340f, 45f, 0f);
                    m_gObjBtnDetailInfo.transform.localPosition = new Vector3(100f, 45f, 0f);
                }
                else
                {
                    m_gObjBtnAgain.SetActive(false);
                    m_gObjBtnOK.transform.localPosition = new Vector3(110f, 45f, 0f);
                    m_gObjBtnDetailInfo.transform.localPosition = new Vector3(-122f, 45f, 0f);
                }
            }
            break;

            // Currency rewards hide the detail button and show again only on request, at x -124,
            // with OK at 208.
            case COMMONTYPE.eCOSTTYPE.ZEM:
            default:
            {
                m_gObjBtnDetailInfo.SetActive(false);
                m_gObjBtnAgain.SetActive(_bIsAgain);

                m_gObjBtnAgain.transform.localPosition = new Vector3(-124f, 45f, 0);
                m_gObjBtnOK.transform.localPosition = new Vector3(208f, 45f, 0f);
            }
            break;
        }
    }

    /// <summary>
    /// Button handler. It runs the inherited OnOK and then fires the inherited close callback once,
    /// clearing it so that a second click does not fire it again.
    /// </summary>
    void OnOK(GameObject _gObjsender)
    {
        OnOK();

        if (m_dgSetClose != null)
        {
            m_dgSetClose(new object[0]);

            m_dgSetClose = null;
        }
    }

    /// <summary>
    /// Nothing happens if the caller assigned no again callback. ClosePopup clears it on every
    /// close.
    /// </summary>
    void OnAgainGacha(GameObject _gObjsender)
    {
        if (m_dgBtnAgain != null)
        {
            m_dgBtnAgain(new object[0]);
        }
    }

    // 스킵버튼 클릭내 동작.
    public void OnSkip()
    {
        // Ignored while the group presentation is active.
        if (m_cGachaDirection10.gameObject.activeSelf == true)
            return;

        m_gObjSkipButton.SetActive(false);

        if (m_cAudioSource)
        {
            m_cAudioSource.Stop();
            m_cAudioSource = null;
        }

        // Clears every effect under the root, including the back aura, the front mask and the
        // grade mark, before the reveal adds its own effects.
        for ( int i = m_TransEffectRoot.childCount - 1; i >= 0; i-- )
        {
            DestroyImmediate( m_TransEffectRoot.GetChild( 0 ).gameObject );
        }

        if (m_goBack)
        {
            m_goBack.SetActive(false);
        }

        if (m_goFront)
        {
            m_goFront.SetActive(false);
        }

        // Stopping by name works because BeforeDirectionOpen was started by name. When
        // BeforeDirectionOpen itself calls OnSkip at its end, this stops the coroutine that is
        // making the call.
        StopCoroutine("BeforeDirectionOpen");
        Coroutine _AfterDirectionOpenCor = StartCoroutine("AfterDirectionOpen");
    }
}
