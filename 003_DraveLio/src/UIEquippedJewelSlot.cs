/*
 * Drives one jewel slot in a hero's equipped-jewel UI. SetInfo clears the previous state and
 * applies the open type, which toggles the active and inactive child objects. It then fills in the
 * jewel icon for an open slot, or the unlock level and cash cost for a closed one. A click goes to
 * the jewel-management UI: open slots go to jewel selection and closed slots go to slot unlocking.
 * SetBattlePower separately animates a combat-power change label and StopTween hides it; both rely
 * on the tweens that Awake caches.
 */
using UnityEngine;

/// <summary>
/// 주얼 슬롯 UI
/// </summary>
public class UIEquippedJewelSlot : MonoBehaviour
{
    /// <summary>
    /// NONE is the value before any SetInfo call; any state other than OPEN or CLOSE hides both
    /// child objects.
    /// </summary>
    public enum eOpenType
    {
        NONE = -1,
        OPEN,
        CLOSE,
        DISABLE,
    }

    [HideInInspector]
    public int              m_nUID;
    [HideInInspector]
    public JewelSlotInfo    m_cSlotInfo;
    [HideInInspector]
    public ItemBase         m_cItemBase;
    /// <summary>
    /// SetInfo overwrites this with the slot info's m_nUID, kept apart from m_nUID, which holds the
    /// equipped item's UID.
    /// </summary>
    public int              m_nIndex;
    [HideInInspector]
    public eOpenType        m_eOpenType = eOpenType.NONE;

    public GameObject       m_gObjActive;
    public GameObject       m_gObjInactive;
    public UISprite         m_sprJewelIcon;             //! 주얼 아이콘 
    public UISprite         m_sprSelectionFrame;        //! 슬롯 테두리 
    public UILabel          m_lblCashAmount;            //! 소비 캐시량 
    public UILabel          m_lblOpenLevel;             //! 슬롯 해금 레벨

    //! 화살표
    public GameObject       m_gObjArrow;

    private TweenPosition   m_twArrow;
    private bool            m_bOccuppied    = false;
    private bool            m_bSelected     = false;

    //! 선택여부
    public bool SELECT
    {
        get { return m_bSelected; }
        set
        {
            // Setting the flag also shows or hides the frame, when one is assigned, so the frame
            // always mirrors the selection.
            m_bSelected = value;
            if(  m_sprSelectionFrame != null )
            {
                m_sprSelectionFrame.gameObject.SetActive(m_bSelected);
            }
        }
    }

    public UILabel      m_lblDeltaValue;            //! Summary컴포만에 찍힌 가상전투력 변화량
    public UISprite     m_sprCompareArrow;          //! 상승/하락 여부 화살표
    private TweenAlpha  m_twCompareAlpha;
    private TweenPosition m_twComparePos;

    /// <summary>
    /// True only when the item for the slot's UID is a StackableItemInfo whose jewel type is
    /// EPIC_JEWEL; ResetInfo clears it.
    /// </summary>
    private bool m_bEpicJewel;
    public bool IsEpicJewel()
    {
        return m_bEpicJewel;
    }

    void Awake()
    {
        // The delta label's tweens are cached and disabled so they stay idle until SetBattlePower
        // restarts them.
        if (m_twCompareAlpha == null)
        {
            m_twCompareAlpha = m_lblDeltaValue.GetComponent<TweenAlpha>();
            m_twCompareAlpha.enabled = false;
        }
        if (m_twComparePos == null)
        {
            m_twComparePos = m_lblDeltaValue.GetComponent<TweenPosition>();
            m_twComparePos.enabled = false;
        }
        if (m_gObjArrow != null)
        {
            // This stays null when no arrow object is assigned, and ResetTween rewinds it, so
            // ResetTween needs m_gObjArrow set.
            m_twArrow = m_gObjArrow.GetComponent<TweenPosition>();
        }
    }

    public void ResetTween()
    {
        m_twArrow.tweenFactor = 0.0f;
    }

    public eOpenType OPEN_TYPE
    {
        get { return m_eOpenType; }
        set
        {
            m_eOpenType = value;

            // OPEN shows the active object, CLOSE shows the inactive one, and NONE or DISABLE hide
            // both.
            if (m_eOpenType == eOpenType.OPEN)
            {
                m_gObjActive.SetActive(true);
                m_gObjInactive.SetActive(false);
            }
            else if (m_eOpenType == eOpenType.CLOSE)
            {
                m_gObjActive.SetActive(false);
                m_gObjInactive.SetActive(true);
            }
            else
            {
                m_gObjActive.SetActive(false);
                m_gObjInactive.SetActive(false);
            }
        }
    }

    public void ResetInfo()
    {
        m_bEpicJewel = false;
        m_cItemBase = null;
        m_cSlotInfo = null;
        m_nUID = 0;
        SELECT = false;

        if( m_sprSelectionFrame != null )
        {
            m_sprSelectionFrame.gameObject.SetActive(false);
        }
    }

    public bool SetInfo( eOpenType _eOpenType, InvenHeroInfo _cHeroInfo = null, JewelSlotInfo _cSlotInfo = null, int _nUID = -1)
    {
        // Clearing first means stale item, slot info and epic flag never survive a call that
        // returns early.
        ResetInfo();

        // The open type is applied before validation, so visibility updates even when the call
        // then returns false.
        OPEN_TYPE = _eOpenType;
        

        if (OPEN_TYPE == eOpenType.DISABLE)
        {
            // 더이상 슬롯 진행이 불가능하다..
            return false;
        }

        if (_cSlotInfo == null)
        {
            Debug.LogError("슬롯 정보가 없다.");
            return false;
        }

        m_nIndex    = _cSlotInfo.m_nUID;
        m_nUID      = _nUID;
        m_cSlotInfo = _cSlotInfo;

        
        // The epic check runs for any UID, including the default -1; a null lookup leaves the flag
        // false.
        ItemBase itemBase = ItemManager.getInstance().getItem<ItemBase>(_nUID);
        // 에픽 주얼 여부
        if( itemBase != null )
        {
            StackableItemInfo stackactiveItemBase = itemBase as StackableItemInfo;
            if( stackactiveItemBase != null )
            {
                m_bEpicJewel = (stackactiveItemBase.m_eJewelType == COMMONTYPE.eJEWELTYPE.EPIC_JEWEL );
            }
        }

        // Only OPEN returns true; CLOSE fills its labels and returns false, and NONE falls through
        // to false.
        switch (_eOpenType)
        {
            case eOpenType.OPEN:
                bool bShowJewel = false;
                // For example, a UID of -1 or 0 skips the lookup, and a positive UID whose item is
                // not jewelry also ends with the icon hidden.
                if (m_nUID > 0)
                {
                    ItemBase cItem = ItemManager.getInstance().getItem<ItemBase>(m_nUID);
                    if (cItem != null)
                    {
                        if (cItem.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
                        {
                            m_cItemBase = cItem;
                            m_sprJewelIcon.gameObject.SetActive(true);
                            Common.Util.SetAtlasImg( ref m_sprJewelIcon, cItem.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItem.getResPath(ObjectStats.IDX_RES_ICON));
                            bShowJewel = true;
                        }
                    }
                }
                if (!bShowJewel)
                {
                    m_sprJewelIcon.gameObject.SetActive(false);
                }
                return true;
            case eOpenType.CLOSE:
                // For instance, a need level of 30 and a cost of 500 show "30Lv" and "500".
                m_lblOpenLevel.text = string.Format("{0}Lv", m_cSlotInfo.m_nNeedLevel);
                m_lblCashAmount.text = string.Format("{0}", m_cSlotInfo.m_nCost);
                return false;
        }

        return false;
    }

    void OnClick()
    {
        // Disabled slots ignore clicks; a NONE slot gets the manager but matches neither branch.
        if (OPEN_TYPE == eOpenType.DISABLE)
            return;

        // 슬롯 팝업열어서 주얼 장착해라 호출
        UIJewelManage cUIJewelManage = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);
        if (cUIJewelManage != null)
        {
            if (m_eOpenType == eOpenType.OPEN)
            {
                // The slot passes its own gameObject so the manager can tell which slot was
                // chosen.
                cUIJewelManage.OnSelectEquippedJewel(this.gameObject);
            }
            else if (m_eOpenType == eOpenType.CLOSE)
            {
                cUIJewelManage.OnSelectOpenSlot(this.gameObject);
            }
        }
    }

    public void SetBattlePower( int _nBattlePower, bool _bDeltaDirection = false )
    {
        // Both tweens are rewound first so an earlier animation never carries into the new value.
        m_twCompareAlpha.Reset_From();
        m_twComparePos.Reset_From();
        // A false direction flag stops after the rewind, with no sound and no label change.
        if (_bDeltaDirection == false)
        {
            m_twCompareAlpha.Reset_From();
            m_twComparePos.Reset_From();
            return;
        }

        // A positive change plays the up sound and a negative one the down sound; zero returns
        // after the rewind and leaves the label unchanged.
        if (_nBattlePower > 0)
        {
            AudioSource audioSource = sAudioManager.getInstance().EffectSoundPlay("DB_COM_CBattlePoint_Up", true);
        }
        else if( _nBattlePower < 0 )
        {
            AudioSource audioSource = sAudioManager.getInstance().EffectSoundPlay("DB_COM_CBattlePoint_Down", true);
        }
        else
        {
            return;
        }

        // The label shows only the magnitude, and the sign is carried by the arrow and colour:
        // -120 shows "120" in red with the down arrow and moves to y -53.
        m_lblDeltaValue.text = string.Format("{0}", Mathf.Abs(_nBattlePower));
        bool bPositive =_nBattlePower > 0 && true;
        m_sprCompareArrow.spriteName = (bPositive ? "ComparArrow_Up" : "ComparArrow_Down");
        m_lblDeltaValue.color = (bPositive ? Color.green : Color.red);

        // Each tween is rewound to its start and then played forward.
        m_twCompareAlpha.ResetToBeginning();
        m_twCompareAlpha.Play(true);
        m_twComparePos.ResetToBeginning();
        m_twComparePos.to = new Vector3(0.0f, bPositive ? -23.0f : -53.0f, 0.0f);         //! 상승이면 상단으로(-23) 하락이면 하단으로(-53)
        m_twComparePos.Play(true);
    }

    public void StopTween()
    {
        // Zero alpha hides the label, and disabling the tweens stops them where they are rather
        // than rewinding them.
        m_lblDeltaValue.alpha = 0.0f;
        m_twCompareAlpha.enabled = false;
        m_twComparePos.enabled = false;
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_cSlotInfo);
        Common.Util.Del(ref m_gObjActive);
        Common.Util.Del(ref m_gObjInactive);
        Common.Util.Del(ref m_sprJewelIcon);
        Common.Util.Del(ref m_sprSelectionFrame);
        Common.Util.Del(ref m_lblCashAmount);
        Common.Util.Del(ref m_lblOpenLevel);
    }
}
