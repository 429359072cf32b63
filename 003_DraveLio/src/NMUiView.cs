using System.Collections.Generic;
using LitJson;
/// <summary>
/// Login API와 연동한 프로모션, 공지사항, 쿠폰, 로그인 선택 UI를 공통적으로 이용하고 설정 할 수 있는 메서드 모음 클래스입니다.
/// </summary>
public class NMUiView
{
    public static bool useRotateUiView;

    /// <summary>
    /// Handlers for the view methods receive the view state reported by the native side.
    /// </summary>
    public delegate void ShowViewDelegate(NMUiViewState uiViewState);

    /// <summary>
    /// Shows the notice view.
    /// 인게임 공지사항 뷰를 표현합니다.
    /// </summary>
    /// <param name="location">공지사항 UI의 위치 정보 값</param>
    /// <param name="handler">핸들러</param>
    public static void ShowNoticeView(int location, ShowViewDelegate handler)
    {
        NMLog.Log("Showing notice view with location: " + location);
        // As in NMSession, -1 means no handler. The handler is stored before the native call so
        // the result can be routed back by its number.
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showNoticeView(location, handlerNum);
    }

	/// <summary>
	/// The location fields are mutable statics. LOC_NOTICE_INGAME and the promotion fields have no
	/// initializer and read 0 until something assigns them.
	/// </summary>
	public static int LOC_NOTICE_INTRO = 0;

	public static int LOC_NOTICE_INGAME;

    /// <summary>
    /// Shows the promotion view.
    /// 인게임 인트로 프로모션 뷰를 표현합니다.
    /// </summary>
    /// <param name="location">프로모션 UI의 위치 정보 값</param>
    /// <param name="isFullScreen">전체화면으로 출력 여부</param>
    /// <param name="handler">핸들러</param>
    [System.ObsoleteAttribute]
    public static void ShowPromotionView(int location, bool isFullScreen, ShowViewDelegate handler)
    {
        // isFullScreen is dropped, and the call goes to the two-argument overload.
        ShowPromotionView(location, handler);
    }

    /// <summary>
    /// 인게임 인트로 프로모션 뷰를 표현합니다.
    /// </summary>
    /// <param name="location">프로모션 UI의 위치 정보 값</param>
    /// <param name="handler">핸들러</param>
    public static void ShowPromotionView(int location, ShowViewDelegate handler)
    {
        NMLog.Log("Showing promotion view with location: " + location);
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showPromotionView(location, handlerNum);
    }

	public static int LOC_PROMOTION_MAIN;

	public static int LOC_PROMOTION_EVENT;

	public static int LOC_PROMOTION_ETC;

    /// <summary>
    /// 인게임 쿠폰 뷰를 표현합니다.<br/>
    /// 게임별 쿠폰이나, 통합 충전 쿠폰을 한번에 출력합니다.
    /// </summary>
    /// <param name="handler">핸들러</param>
    public static void ShowCouponView(ShowViewDelegate handler)
    {
        NMLog.Log("Showing coupon view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showCouponView(handlerNum);
    }

    /// <summary>
    /// 인게임 고객 센터 내부 페이지를 표현합니다.
    /// </summary>
    /// <param name="page">고객센터 페이지</param>
    /// <param name="handler">핸들러</param>
    public static void ShowCustomerSupportView(NMCustomerSupportPage page, ShowViewDelegate handler)
    {
        NMLog.Log("Showing customer support with the type of page view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        // The page is sent as its enum's integer value.
        BribeZaController.nm_uiview_showCustomerSupportView((int)page, handlerNum);
    }

    /// <summary>
    /// 게임 평가 UI(앱스토어)를 표현합니다.
    /// <br />
    /// <br />
    /// iOS의 게임 평가 화면은 iOS 6.0 이상부터 지원합니다.<br/>
    /// 최근 6개월 동안 다섯 번째 회수까지만은 구매자들에게 게임의 레이팅을 합니다. [iOS 문서 참조]<br/>
    /// 출시 일정이 되면 리뷰 화면을 표현할 수 있으며 회수에 따라 Dialogue 표현 여부는 애플에 달린 것으로 보시면 됩니다.
    /// </summary>
    /// <param name="handler">핸들러</param>
    public static void ShowGameReviewView(ShowViewDelegate handler)
    {
        NMLog.Log("Showing game review view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showGameReviewView(handlerNum);
    }

    /// <summary>
    /// 게임 나가기 UI를 표현합니다.
    /// 게임 링크 URL을 추가 시 Web View 또는 Native 앱 Intent 를 사용하여 최종 확인을 할 수 있게 지원합니다.
    /// </summary>
    /// <param name="gameLinkUrl">게임 Linker 기능을 지원하는 URL</param>
    public static void ShowExitView(string gameLinkUrl)
    {
        NMLog.Log("Showing exit view with game link url: " + gameLinkUrl);
        // Without a callback this uses a separate native entry that registers no close listener.
        BribeZaController.nm_uiview_showExitView(gameLinkUrl);
    }

    /// <summary>
    /// Invoked with no arguments when the exit view closes the game.
    /// </summary>
    public delegate void ShowExitViewDelegate();

    /// <summary>
    /// show exit view (close game listener)
    /// </summary>
    /// <param name="gameLinkUrl"></param>
    /// <param name="callback">delegate to call when close</param>
    public static void ShowExitView(string gameLinkUrl, ShowExitViewDelegate callback)
    {
        NMLog.Log("Showing exit view with game link url: " + gameLinkUrl);
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_uiview_showExitViewWithCloseGameListener(gameLinkUrl, handlerNum);
    }

    public delegate void RequestRewardViewDataDelegate(NMResult result, List<NMRewardViewData> rewardViewDataList);

    /// <summary>
    /// 리워드 UI 표시를 위한 데이터를 요청합니다.
    /// </summary>
    /// <param name="rewardCodeList">rewardCodeList</param>
    /// <param name="callback">프로미스</param>
    public static void ReqeustRewardViewData(List<string> rewardCodeList, RequestRewardViewDataDelegate callback)
    {
        NMLog.Log("Requesting reward view data");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }

        // A null list is sent as an empty string, while an empty list becomes "[]". A list holding
        // "a" and "b" is sent as ["a","b"].
        string rewardCodeListString = string.Empty;
        if (rewardCodeList != null)
        {
            rewardCodeListString = JsonMapper.ToJson(rewardCodeList);
        }
        BribeZaController.nm_uiview_requestRewardViewData(rewardCodeListString, handlerNum);
    }

    /// <summary>
    /// 리워드를 수령할 수 있는 리워드 UI를 표시합니다.
    /// </summary>
    /// <param name="rewardCodeList">rewardCodeList</param>
    /// <param name="handler">핸들러</param>
    public static void ShowRewardView(List<string> rewardCodeList, ShowViewDelegate handler)
    {
        NMLog.Log("Showing reward view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }

        // Same encoding as in ReqeustRewardViewData.
        string rewardCodeListString = string.Empty;
        if (rewardCodeList != null)
        {
            rewardCodeListString = JsonMapper.ToJson(rewardCodeList);
        }
        BribeZaController.nm_uiview_showRewardView(rewardCodeListString, handlerNum);
    }

    /// <summary>
    /// 무료 충전 UI를 표시합니다.
    /// </summary>
    /// <param name="handler">핸들러</param>
    public static void ShowFreeChargeView(ShowViewDelegate handler)
    {
        NMLog.Log("Showing free charging view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showFreeChargeView(handlerNum);
    }

    /// <summary>
    /// 게임 카페 Landing 페이지를 표현합니다.
    /// </summary>
    /// <param name="cafeID">게임 카페 ID</param>
    /// <param name="handler">핸들러</param>
    public static void ShowCafeView(string cafeID, ShowViewDelegate handler)
    {
        NMLog.Log("Showing cafe view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showCafeView(cafeID, handlerNum);
    }

    /// <summary>
    /// 게임 내부에서 퀵 메뉴 UI를 표시합니다.
    /// </summary>
    /// <param name="quickMenuOptions">quickMenuOptions</param>
    /// <param name="handler">핸들러</param>
    public static void ShowQuickMenuView(NMQuickMenuOptions quickMenuOptions, ShowViewDelegate handler)
    {
        NMLog.Log("Showing quick menu view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        // All quick-menu options are flattened into positional arguments, so their order must
        // match the native signature. quickMenuOptions must not be null because its members are
        // read here.
        BribeZaController.nm_uiview_showQuickMenuView((int)quickMenuOptions.QuickMenuType, quickMenuOptions.Width, quickMenuOptions.Height,
                                                      quickMenuOptions.PositionXPercent, quickMenuOptions.PositionYPercent,
                                                      quickMenuOptions.CafeID, quickMenuOptions.FacebookFanPageURL, quickMenuOptions.FacebookFanPageID,
                                                      quickMenuOptions.EnabledNoticeView, quickMenuOptions.EnabledCafeView, quickMenuOptions.EnabledMoreGamesView,
                                                      quickMenuOptions.EnabledFanPageView, quickMenuOptions.EnabledCustomerSupportView,
                                                      handlerNum);
    }

    /// <summary>
    /// Takes no handler and returns no result; it hides whatever quick menu the native side is
    /// showing.
    /// </summary>
    public static void HideQuickMenuView()
    {
        NMLog.Log("Hiding quick menu view");
        BribeZaController.nm_uiview_hideQuickMenuView();
    }

    /// <summary>
    /// 약관 뷰를 표현합니다.
    /// </summary>
    /// <param name="handler">핸들러</param>
    public static void ShowTermsOfServiceView(ShowViewDelegate handler)
    {
        NMLog.Log("Showing terms of service view");
        int handlerNum = -1;
        if (handler != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, handler);
        }
        BribeZaController.nm_uiview_showTermsOfServiceView(handlerNum);
    }
}
