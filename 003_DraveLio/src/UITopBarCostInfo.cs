/*
 * Top-bar widget that shows one currency or entry count for the resource type given to SetInfo: an
 * icon, a value label, an optional shop button and, for action points only, a countdown label.
 * SetInfo first calls Init to blank every part, then fills in the icon, value and button for the
 * type. Update then keeps the AP timer in step with GlobalVariables.g_nActionPointSec, redrawing
 * only when that second count changes. Clicking the widget shows a help tooltip for the current
 * type, and the button, when shown, opens the matching store category.
 */
using UnityEngine;
using static BaseDelegate;

public class UITopBarCostInfo : MonoBehaviour
{
    /// <summary>
    /// Written by SetInfo and read by Update and OnClick; RT_NONE means nothing is shown and Update
    /// does no work.
    /// </summary>
    [HideInInspector]
    public UITopBar.eRefreshType    m_eRefreshType;

    public UISprite					m_sprCostTypeImg;
    public UILabel					m_lblCostValue;
    public UILabel					m_lblTimer;
    /// <summary>
    /// Last g_nActionPointSec value drawn, so Update redraws the timer only when that value
    /// changes.
    /// </summary>
    private int                     m_nTimerSec;

    public GameObject				m_gObjBtnEvent;
    /// <summary>
    /// Store handler picked by SetBtnEvent for cash, gold or AP; null for every other type.
    /// </summary>
    private delegateFunc			m_dgBtnEvent;

    /// <summary>
    /// Returns the widget to its blank state: no type, no icon, empty value, timer and button
    /// hidden, no handler.
    /// </summary>
    public void Init()
    {
        m_eRefreshType = UITopBar.eRefreshType.RT_NONE;
        m_sprCostTypeImg.spriteName = string.Empty;
        m_lblCostValue.text = string.Empty;
        m_lblTimer.gameObject.SetActive(false);
        m_gObjBtnEvent.SetActive(false);

        m_dgBtnEvent = null;
    }

    void Update()
    {
        // Only the AP type has a live timer, so every other type leaves Update at once, and the
        // switch below only ever sees RT_AP.
        if (UITopBar.eRefreshType.RT_AP != m_eRefreshType) return;
        if (UserInfo.getInstance() == null) return;

        switch (m_eRefreshType)
        {
            case UITopBar.eRefreshType.RT_AP:
                {
                    // Example: if g_nActionPointSec moves from 125 to 124, the label is rebuilt
                    // once and the following frames skip this block until the count changes again.
                    if (m_nTimerSec != GlobalVariables.g_nActionPointSec)
                    {
                        // Returning here leaves m_nTimerSec unchanged, so the refresh is tried
                        // again next frame.
                        if (UserInfo.getInstance().m_cAccountInfo == null) return;

                        // Below the cap the timer is shown with the time left; at or above it the
                        // label is hidden and cleared.
                        if (UserInfo.getInstance().m_cAccountInfo.action < UserInfo.getInstance().m_cAccountInfo.actionMax)
                        {
                            if (m_lblTimer.gameObject.activeSelf == false)
                                m_lblTimer.gameObject.SetActive(true);

                            SetAP_Timer(UI_Manager.Instance.GetLeftTime(UI_Manager.eTimerFmtType.TFT_MINUTE_SECOND, 
                                GlobalVariables.g_nActionPointSec));
                        }
                        else
                        {
                            if (m_lblTimer.gameObject.activeSelf == true)
                                m_lblTimer.gameObject.SetActive(false);

                            SetAP_Timer(string.Empty);
                        }
                        m_nTimerSec = GlobalVariables.g_nActionPointSec;
                    }
                    
                } break;
        }
    }

    /// <summary>
    /// Init runs first, so a change of type leaves no icon, value, timer or handler from the
    /// previous type; RT_NONE stops right after, leaving the widget blank.
    /// </summary>
    public void SetInfo(UITopBar.eRefreshType _eType)
    {
        Init();
        if (UITopBar.eRefreshType.RT_NONE == _eType) return;

        m_eRefreshType = _eType;

        SetCostTypeImg(_eType);
        SetCostValue(_eType);
        SetBtnEvent(_eType);
    }

    private void SetCostTypeImg(UITopBar.eRefreshType _eType)
    {
        switch (_eType)
        {
            case UITopBar.eRefreshType.RT_CASH:
                m_sprCostTypeImg.spriteName = "cash icon";
                break;
            case UITopBar.eRefreshType.RT_GOLD:
                m_sprCostTypeImg.spriteName = "Gold icon";
                break;
            case UITopBar.eRefreshType.RT_AP:
                m_sprCostTypeImg.spriteName = "Key icon";
                break;
            case UITopBar.eRefreshType.RT_RAID_P:
                m_sprCostTypeImg.spriteName = "enter icon_03";
                break;
            case UITopBar.eRefreshType.RT_ARENA_P:
                m_sprCostTypeImg.spriteName = "enter icon_02";
                break;
            case UITopBar.eRefreshType.RT_GUILD_P:
                m_sprCostTypeImg.spriteName = "enter icon_20";
                break;
            case UITopBar.eRefreshType.RT_DEFENCE_MODE_JOIN_COUNT:
                m_sprCostTypeImg.spriteName = "enter icon_17";
                break;
        }
    }   
    
    private void SetCostValue(UITopBar.eRefreshType _eType)
    {
        switch (_eType)
        {
            case UITopBar.eRefreshType.RT_CASH:
                // The "#,0" format adds group separators per the current culture, e.g. 1234567
                // becomes 1,234,567 under en-US.
                m_lblCostValue.text = UserInfo.getInstance().m_cAccountInfo.cash.ToString("#,0");
                break;
            case UITopBar.eRefreshType.RT_GOLD:
                m_lblCostValue.text = UserInfo.getInstance().m_cAccountInfo.gold.ToString("#,0");
                break;
            case UITopBar.eRefreshType.RT_AP:
                // Shown as current/max; the timer label is shown only while current is below max,
                // matching what Update does.
                m_lblCostValue.text = string.Format("{0}/{1}", UserInfo.getInstance().m_cAccountInfo.action, UserInfo.getInstance().m_cAccountInfo.actionMax);
                if (UserInfo.getInstance().m_cAccountInfo.action < UserInfo.getInstance().m_cAccountInfo.actionMax)
                {
                        m_lblTimer.gameObject.SetActive(true);
                }
                else
                    m_lblTimer.gameObject.SetActive(false);
                break;
            case UITopBar.eRefreshType.RT_RAID_P:
                m_lblCostValue.text = UserInfo.getInstance().m_cAccountInfo.dungeon.ToString("#,0");
                break;
            case UITopBar.eRefreshType.RT_ARENA_P:
                m_lblCostValue.text = UserInfo.getInstance().m_cAccountInfo.battle.ToString("#,0");
                break;
            case UITopBar.eRefreshType.RT_GUILD_P:
                // With no guild info loaded, the value falls back to "0".
                if (CommunityInstance.m_cMyGuild_Info_All != null)
                    m_lblCostValue.text = string.Format("{0}", CommunityInstance.m_cMyGuild_Info_All.contribution);
                else
                    m_lblCostValue.text = "0";
                break;
            case UITopBar.eRefreshType.RT_DEFENCE_MODE_JOIN_COUNT:
                // Shows the remaining joins over the default total, e.g. a default of 5 with 2
                // joins made gives "3/5".
                m_lblCostValue.text = string.Format("{0}/{1}", Settings.DEFAULT_DEFENCE_MODE_JOIN_COUNT - 
                    UserInfo.getInstance().DefenceModeJoinCount, Settings.DEFAULT_DEFENCE_MODE_JOIN_COUNT);                
                break;
        }
    }   
    
    private void SetBtnEvent(UITopBar.eRefreshType _eType)
    {
        // The button is visible only for the three types that get a store handler below.
        m_gObjBtnEvent.SetActive((UITopBar.eRefreshType.RT_CASH == _eType)
                               || (UITopBar.eRefreshType.RT_GOLD == _eType)
                               || (UITopBar.eRefreshType.RT_AP == _eType));

        switch (_eType)
        {
            case UITopBar.eRefreshType.RT_CASH:
                m_dgBtnEvent = OnAddCash;
                break;
            case UITopBar.eRefreshType.RT_GOLD:
                m_dgBtnEvent = OnAddGold;
                break;
            case UITopBar.eRefreshType.RT_AP:
                m_dgBtnEvent = OnAddKey;
                break;
            default:
                m_dgBtnEvent = null;
                break;
        }
    }
    private void OnBtnEvent(GameObject _gObjsender)
    {
        // Does nothing for types without a handler; otherwise calls it with an empty argument
        // array.
        if (m_dgBtnEvent != null)
            m_dgBtnEvent(new object[0]);
    }

    public void SetAP_Timer(string _strTime)
    {
        m_lblTimer.text = _strTime;        
    }

    private void OnAddCash(params object[] _arglist)
    {
        UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_CASH);
    }

    private void OnAddGold(params object[] _arglist)
    {
        UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_GOLD);
    }

    private void OnAddKey(params object[] _arglist)
    {
        UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_AP);
    }

    /// <summary>
    /// Picks the help text for the current type from StringsManager and shows it as a tooltip at
    /// this object's position; for RT_GUILD_P, RT_NONE and any other unlisted type, strHelp stays
    /// null and is passed on as is.
    /// </summary>
    private void OnClick()
    {
        Debug.Log("테스트 CostInfo 인포창");
        string strHelp = null;
        switch (m_eRefreshType)
        {
            case UITopBar.eRefreshType.RT_AP:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0652");
                break;
            case UITopBar.eRefreshType.RT_GOLD:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0095");
                break;
            case UITopBar.eRefreshType.RT_CASH:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0581");
                break;
            case UITopBar.eRefreshType.RT_RAID_P:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0746");
                break;
            case UITopBar.eRefreshType.RT_ARENA_P:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0787");
                break;
            case UITopBar.eRefreshType.RT_DEFENCE_MODE_JOIN_COUNT:
                strHelp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_8_0859");
                break;
        }
        GameTooltip.Show(eTooltipType.ET_HELP_MSG,
                                            strHelp,
                                            string.Empty, transform.position);
    }

    /// <summary>
    /// Hands each serialized reference and the handler to Common.Util.Del by reference.
    /// </summary>
    public virtual void OnDestroy()
    {
        Common.Util.Del(ref m_sprCostTypeImg);
        Common.Util.Del(ref m_lblCostValue);
        Common.Util.Del(ref m_lblTimer);
        Common.Util.Del(ref m_gObjBtnEvent);
        Common.Util.Del(ref m_dgBtnEvent);
    }
}
