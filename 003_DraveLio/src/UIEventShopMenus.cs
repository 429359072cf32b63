/*
 * Builds the shop side menu and pages through it three buttons at a time. SetEventShopState hides
 * the menu and rebuilds its entry list. The monthly package is always added, the growth package is
 * added if available, and the limited-sale and cash-package entries are added when at least one of
 * their items is active now. Each entry carries a start tick, and the list is sorted ascending by
 * it. SetPage then maps the current page onto a fixed pool of buttons, storing each entry's shop
 * type in the button's m_nBtnIndex. OnEventMenuBtn and RefreshNewMark later read that type back to
 * route clicks and show the growth reward count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEventShopMenus : MonoBehaviour 
{
    /// <summary>
    /// One menu entry. m_lFromDate is its sort key: earlier values appear on earlier pages and
    /// higher up.
    /// </summary>
    public struct stEventShopMenuInfo
    {
        public long m_lFromDate;
        public UIShop.eShopType m_eEventShopType;
    }

    public UITable m_cTable;
    /// <summary>
    /// Reused button pool. SetPage indexes it from 0 to VIEW_COUNT-1, so it needs at least
    /// VIEW_COUNT buttons.
    /// </summary>
    public List<UIOneButtonInstance> m_cEventMenuBtnList = new List<UIOneButtonInstance>(); // 세로로 3개씩 넣으면 됌
    public GameObject m_gObjLeftBtn;
    public GameObject m_gObjRightBtn;
    public List<stEventShopMenuInfo> m_stEventShopMenuInfoList = new List<stEventShopMenuInfo>();
    private static int VIEW_COUNT = 3;

    /// <summary>
    /// Total pages as of the last rebuild. It is at least 1 whenever the list has an entry.
    /// </summary>
    int m_nTotalPage;
    /// <summary>
    /// One-based current page. PageInit sets it to 0, which SetPage clamps to 1.
    /// </summary>
    int m_nCrnPage;

    /// <summary>
    /// Filled by GetGrothPeriodPackage with the first PERIOD-type shop data, or null if there is
    /// none.
    /// </summary>
    [HideInInspector]
    public ShopDataBase m_cShopData;

    public void SetEventShopState(params object[] _arglist)
    {
        // The menu stays hidden while the list is rebuilt and is shown again only if the list ends
        // up non-empty.
        this.gameObject.SetActive(false);

        if (m_stEventShopMenuInfoList == null)
        {
            m_stEventShopMenuInfoList = new List<stEventShopMenuInfo>();
        }
        m_stEventShopMenuInfoList.Clear();

        // 정기 패키지 확인
        GetGrothPeriodPackage();

        // 기본 메뉴 하드 코딩 넣기
        stEventShopMenuInfo stInfo = new stEventShopMenuInfo();
        stInfo.m_eEventShopType = UIShop.eShopType.EST_NORMAL_MONTH;
        // The start of year 2100 serves as a far-future sort key for the fixed entries, so they
        // sort after any dated entry. Its tick value is also the "nothing found" mark for the two
        // scans below.
        System.DateTime targetTime = new System.DateTime(2100, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        long lDateTime = targetTime.Ticks;
        stInfo.m_lFromDate = lDateTime;
        m_stEventShopMenuInfoList.Add(stInfo);

        // 성장 패키지가 구매가능 상태라면
        if (UIGrowthPackage.IsAvailable())
        {
            stInfo = new stEventShopMenuInfo();
            targetTime = new System.DateTime(2100, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            lDateTime = targetTime.Ticks;       
            stInfo.m_eEventShopType = UIShop.eShopType.EST_NORMAL_GROTH;
            stInfo.m_lFromDate = lDateTime;
            m_stEventShopMenuInfoList.Add(stInfo);
        }


        System.DateTime startDate = new System.DateTime();
        Common.Util.GetCurrentTime(ref startDate);
        System.DateTime endDate = new System.DateTime();
        Common.Util.GetCurrentTime(ref endDate);

        // lDateTime still holds the 2100 tick value here. The loop keeps the smallest startDate
        // among limit entries whose start-to-end window includes now. For example, active entries
        // starting at 500 and 300 leave 300, which becomes this entry's sort key.
        if (ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit.Count > 0)
        {
            foreach (KeyValuePair<int, ShopLimitTable> cvp in ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit)
            {
                startDate = Common.Util.GetDateTime(cvp.Value.startDate);
                endDate = Common.Util.GetDateTime(cvp.Value.endDate);

                if (!Common.Util.IsBeetweenDateTime_Now(startDate, endDate))
                {
                    continue;
                }

                lDateTime = (lDateTime > cvp.Value.startDate ? cvp.Value.startDate : lDateTime);
            }

            // Still at the 2100 value means no limit item is active now, so no limited-sale entry
            // is added.
            if(lDateTime < targetTime.Ticks)
            {
                stInfo = new stEventShopMenuInfo();
                stInfo.m_eEventShopType = UIShop.eShopType.EST_EVENT_LIMIT;
                stInfo.m_lFromDate = lDateTime;
                m_stEventShopMenuInfoList.Add(stInfo);
            }
        }

        if (ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList.Count > 0)
        {
            // Reset so the smallest start found in the limit scan does not carry over into the
            // package scan.
            lDateTime = targetTime.Ticks;

            foreach (KeyValuePair<long, CashPackage> cvp in ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList)
            {
                startDate = Common.Util.GetDateTime(cvp.Value.startDate);
                endDate = Common.Util.GetDateTime(cvp.Value.endDate);

                if (!Common.Util.IsBeetweenDateTime_Now(startDate, endDate))
                {
                    continue;
                }

                lDateTime = (lDateTime > cvp.Value.startDate ? cvp.Value.startDate : lDateTime);
            }

            if (lDateTime < targetTime.Ticks)
            {
                stInfo = new stEventShopMenuInfo();
                stInfo.m_eEventShopType = UIShop.eShopType.EST_EVENT_PACKEGE;
                stInfo.m_lFromDate = lDateTime;
                m_stEventShopMenuInfoList.Add(stInfo);
            }
        }

        // This is a ceiling division: 3 entries give (2)/3+1 = 1 page, and 4 entries give (3)/3+1
        // = 2 pages.
        m_nTotalPage = (m_stEventShopMenuInfoList.Count - 1) / VIEW_COUNT + 1;

        if (m_stEventShopMenuInfoList.Count > 0)
        {
            // Ascending by start tick. List.Sort is not stable, so entries with equal keys, such
            // as the two fixed packages, have no guaranteed order.
            m_stEventShopMenuInfoList.Sort(
                delegate(stEventShopMenuInfo _first, stEventShopMenuInfo _second)
                {
                    if (_first.m_lFromDate < _second.m_lFromDate)
                    {
                        return -1;
                    }
                    else if (_first.m_lFromDate > _second.m_lFromDate)
                    {
                        return 1;
                    }
                    return 0;
                }
            );

            // Reopens the page held from before, so a refresh keeps the user's place. After
            // PageInit, this shows page 1.
            SetPage(m_nCrnPage);

            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only the growth package has a counter. The other types are listed so they deliberately do
    /// nothing.
    /// </summary>
    public void RefreshNewMark(UIShop.eShopType _eType)
    {
        switch(_eType)
        {
            case UIShop.eShopType.EST_NORMAL:
            case UIShop.eShopType.EST_EVENT_LIMIT:
            case UIShop.eShopType.EST_EVENT_PACKEGE:
            case UIShop.eShopType.EST_NORMAL_MONTH:
                break;
            case UIShop.eShopType.EST_NORMAL_GROTH:
                {
                    for (int i = 0; i < m_cEventMenuBtnList.Count; ++i)
                    {
                        if (m_cEventMenuBtnList[i].m_nBtnIndex != (int)_eType)
                        {
                            continue;
                        }

                        Transform cInst = m_cEventMenuBtnList[i].transform;

                        Transform newMarkRoot = cInst.FindChild("New_Mark");
                        if (newMarkRoot != null)
                        {
                            int nCount = UIGrowthPackage.GetCountOfReward();

                            if (nCount > 0)
                            {
                                newMarkRoot.gameObject.SetActive(true);
                                string strCount = nCount.ToString();
                                // The badge is capped at "9+", so a count of 12 shows as "9+" and
                                // a count of 3 shows as "3".
                                if (nCount > 9)
                                {
                                    strCount = "9+";
                                }
                                
                                newMarkRoot.GetComponent<UILabel>().text = strCount;
                            }
                            else
                            {
                                newMarkRoot.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
        }
    }

    void SetPage(int _nPage)
    {
        if (_nPage < 1)
        {
            _nPage = 1;
        }
        else if (_nPage > m_nTotalPage)
        {
            _nPage = m_nTotalPage;
        }

        // Every button is hidden first, so any pool slots past the last entry stay hidden.
        for (int i = 0; i < m_cEventMenuBtnList.Count; ++i)
        {
            m_cEventMenuBtnList[i].gameObject.SetActive(false);
        }

        m_nCrnPage = _nPage;

        // Page 2 starts at index 3 and shows entries 3 to 5, or fewer on a short last page.
        int nStartViewIndex = (_nPage - 1) * VIEW_COUNT;
        int nStartArrIndex = 0;
        Transform cInst = null;
        for (int i = nStartViewIndex; i < m_stEventShopMenuInfoList.Count; ++i)
        {
            if (nStartArrIndex == VIEW_COUNT)
            {
                break;
            }

            cInst = m_cEventMenuBtnList[nStartArrIndex].transform;
            m_cEventMenuBtnList[nStartArrIndex].gameObject.SetActive(true);
            // The shop type is stored as an int on the button. It is the link that OnEventMenuBtn
            // and RefreshNewMark use later.
            m_cEventMenuBtnList[nStartArrIndex].m_nBtnIndex = (int)m_stEventShopMenuInfoList[i].m_eEventShopType;

            UISprite spr = cInst.FindChild("Icon_Panel/Sp_Icon").GetComponent<UISprite>();
            UILabel lb = cInst.FindChild("Label_BG").GetComponent<UILabel>();

            Transform newMarkRoot = cInst.FindChild("New_Mark");
            if (newMarkRoot != null)
            {
                // Every page change hides the badge, so RefreshNewMark has to run again afterwards
                // to show the growth count.
                newMarkRoot.gameObject.SetActive(false);
            }

            SetEventButtonIcon(m_stEventShopMenuInfoList[i].m_eEventShopType, ref spr, ref lb);            
            
            ++nStartArrIndex;
        }

        // A single page hides both arrows. The first of several pages shows only the right arrow,
        // the last shows only the left, and any middle page shows both.
        if (_nPage == 1)
        {
            if (_nPage < m_nTotalPage)
            {
                m_gObjLeftBtn.SetActive(false);
                m_gObjRightBtn.SetActive(true);
            }
            else
            {
                // 페이지가 없는 경우.
                m_gObjLeftBtn.SetActive(false);
                m_gObjRightBtn.SetActive(false);
            }
        }
        else if (m_nTotalPage == _nPage)
        {
            m_gObjLeftBtn.SetActive(true);
            m_gObjRightBtn.SetActive(false);
        }
        else
        {
            m_gObjLeftBtn.SetActive(true);
            m_gObjRightBtn.SetActive(true);
        }

        // Called after the visibility changes so the table closes gaps left by hidden buttons.
        m_cTable.Reposition();
    }

    void OnLeft()
    {
        // No bounds check is needed here because SetPage clamps the value: page 1 minus 1 gives 0,
        // which is clamped back to 1.
        SetPage(m_nCrnPage - 1);
    }

    void OnRight()
    {
        SetPage(m_nCrnPage + 1);
    }

    void OnEventMenuBtn(GameObject _gObjsender)
    {
        UIOneButtonInstance uiOneBtnInst = _gObjsender.GetComponent<UIOneButtonInstance>();

        if (uiOneBtnInst == null)
        {
            return;
        }
        UIMainLobby uiMainLobby = null;

        // Reads back the type stored in the button by SetPage.
        UIShop.eShopType eShopType = (UIShop.eShopType)uiOneBtnInst.m_nBtnIndex;

        switch (eShopType)
        {
            case UIShop.eShopType.EST_NORMAL_GROTH:
                {
                    uiMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
                    if (uiMainLobby != null)
                    {
                        uiMainLobby.OpenGrowthPackage();
                    }
                }
                break;
            case UIShop.eShopType.EST_NORMAL_MONTH:
                {
                    uiMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
                    if (uiMainLobby != null)
                    {
                        uiMainLobby.OpenMonthPackageUI();
                    }
                }
                break;
            default:
                {
                    // The view is opened before its script is fetched. The shop type and category
                    // are set on it only after OpenView returns.
                    UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_EVENT_SHOP, false);

                    UIEventShop uiEventWindow = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);
                    if (uiEventWindow == null)
                    {
                        return;
                    }
                    uiEventWindow.m_eShopType = (UIShop.eShopType)uiOneBtnInst.m_nBtnIndex;
                    uiEventWindow.m_eInitCategoryType = UIShop.eShopCategoryType.ESCT_EVENT;                
                }
                break;
        }
    }

    /// <summary>
    /// Types not listed here leave the sprite and label as they were.
    /// </summary>
    void SetEventButtonIcon(UIShop.eShopType _eShopType, ref UISprite _spr, ref UILabel _lb)
    {
        switch (_eShopType)
        {
            case UIShop.eShopType.EST_EVENT_LIMIT:
                _lb.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_LIMIT_EVENT_SALE");
                _spr.spriteName = "Btn_Icon_Limit_Event_Shop";
                break;
            case UIShop.eShopType.EST_EVENT_PACKEGE:
                _lb.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_PACKEGE_NAME");
                _spr.spriteName = "Btn_Icon_Event_Shop";
                break;
            case UIShop.eShopType.EST_NORMAL_MONTH:
                _lb.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_WEEKLY_PACKEGE");
                _spr.spriteName = "Btn_Icon_Week_Package";
                break;
            case UIShop.eShopType.EST_NORMAL_GROTH:
                _lb.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_GROWTH_PACKAGE");
                _spr.spriteName = "Btn_Icon_Growth_Package";           
                break;          
        }
    }

    /// <summary>
    /// Resets to page 0 so the next SetEventShopState shows page 1.
    /// </summary>
    public void PageInit()
    {
        m_nCrnPage = 0;
    }



    private void GetGrothPeriodPackage()
    {
        m_cShopData = null;

        List<ShopDataBase> listShopData = null;

        ShopDataManager managerShopData = ManagerBase<ShopDataManager>.getInstance();

        // Only the first PERIOD-type item is kept; any others in the list are ignored.
        listShopData = managerShopData.GetShopDataByProvideType(ShopIAPData.eProvieType.PERIOD);

        if (listShopData != null)
        {
            if (listShopData.Count > 0)
            {
                if (listShopData[0] != null)
                {
                    m_cShopData = listShopData[0];
                }
            }
        }
    }

    public void OnDestroy()
    {
        Common.Util.Del( ref m_cTable );
        Common.Util.Del( ref m_cEventMenuBtnList);
        Common.Util.Del( ref m_gObjLeftBtn );
        Common.Util.Del( ref m_gObjRightBtn );
        // The entry list is cleared and set to null, so this component cannot rebuild after
        // OnDestroy.
        m_stEventShopMenuInfoList.Clear();
        m_stEventShopMenuInfoList = null;
    }
}
