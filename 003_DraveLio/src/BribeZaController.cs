using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;

#if UNITY_ANDROID
///////////////////////////////////////////////////////////////////////////////////////////
// BribeZaController

public class BribeZaController : MonoBehaviour
{
    private static AndroidJavaClass _activityClass = null;
    public static ScreenOrientation currentOrientation;

    public static Dictionary<int, object> sHandlerMap = new Dictionary<int, object>();
    public static int sHandlerNum = 0;
    public static int getHandlerNum()
    {
        return sHandlerNum++;
    }
    public static object getHandler(int handlerNum)
    {
        if (handlerNum < 0)
        {
            return null;
        }
        return sHandlerMap[handlerNum];
    }

    public static bool showedUiview = false;
    public static bool autorotateToLandscapeLeft = Screen.autorotateToLandscapeLeft;
    public static bool autorotateToLandscapeRight = Screen.autorotateToLandscapeRight;
    public static bool autorotateToPortrait = Screen.autorotateToPortrait;
    public static bool autorotateToPortraitUpsideDown = Screen.autorotateToPortraitUpsideDown;

    public void setCurrentOrientation()
    {
        if (NMUiView.useRotateUiView)
        {
            currentOrientation = Screen.orientation;
            autorotateToLandscapeLeft = Screen.autorotateToLandscapeLeft;
            autorotateToLandscapeRight = Screen.autorotateToLandscapeRight;
            autorotateToPortrait = Screen.autorotateToPortrait;
            autorotateToPortraitUpsideDown = Screen.autorotateToPortraitUpsideDown;
        }
    }

    public void setAutoRotation()
    {
        if (NMUiView.useRotateUiView)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.orientation = ScreenOrientation.AutoRotation;
        }
    }

    public void setGameRotation()
    {
        if (NMUiView.useRotateUiView)
        {
            Coroutine c = this.StartCoroutine(waitAndSetGameRotation());
        }
    }
    IEnumerator waitAndSetGameRotation()
    {
        Screen.orientation = currentOrientation;

        yield return new WaitForSeconds(1);

        Screen.autorotateToLandscapeLeft = autorotateToLandscapeLeft;
        Screen.autorotateToLandscapeRight = autorotateToLandscapeRight;
        Screen.autorotateToPortrait = autorotateToPortrait;
        Screen.autorotateToPortraitUpsideDown = autorotateToPortraitUpsideDown;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    private void removeHandler(int handlerNum)
    {
        if (handlerNum < 0)
        {
            return;
        }
        bool ret = sHandlerMap.Remove(handlerNum);
    }

    public void Awake()
    {
        if (BribeZa.Instance.Controller != this)
        {
            BribeZa.Instance.Controller = this;
        }
        DontDestroyOnLoad(gameObject);

        _activityClass = new AndroidJavaClass("com.fenreto.nmsdk.unity.BribeZaController");
    }

    private void OnDestroy()
    {
        if (BribeZa.Instance.Controller == this)
        {
            BribeZa.Instance.Controller = null;
        }
    }

    #region 게임서비스 - session 인터페이스
    public static bool nm_session_createSession(string cbGameObject)
    {
        return _activityClass.CallStatic<bool>("nm_session_createSession", cbGameObject);
    }
    public static void nm_session_signIn(int handlerNum)
    {
        _activityClass.CallStatic("nm_session_signIn", handlerNum);
    }
    public static void nm_session_setChannelSignIn(int handlerNum)
    {
        _activityClass.CallStatic("nm_session_setChannelSignIn", handlerNum);
    }
    public static void nm_session_connectToChannel(int channel,int handlerNum)
    {
        _activityClass.CallStatic("nm_session_connectToChannel", channel, handlerNum);
    }
    public static void nm_session_selectChannelConnectOption(int type, int channel, string playerID, string channelID, string region, int handlerNum)
    {
        _activityClass.CallStatic("nm_session_selectChannelConnectOption", type, channel, playerID, channelID, region, handlerNum);
    }
    public static void nm_session_disconnectFromChannel(int channel, int handlerNum)
    {
        _activityClass.CallStatic("nm_session_disconnectFromChannel", channel, handlerNum);
    }

    public static void nm_session_issueOTP(int handlerNum)
    {
        _activityClass.CallStatic("nm_session_issueOTP", handlerNum);
    }
    public static void nm_session_requestOTPInfo(string OTP, int handlerNum)
    {
        _activityClass.CallStatic("nm_session_requestOTPInfo", OTP, handlerNum);
    }
    public static void nm_session_copyPlayerIDWithOTP(string OTP, int handlerNum)
    {
        _activityClass.CallStatic("nm_session_copyPlayerIDWithOTP", OTP, handlerNum);
    }
    public static void nm_session_resetSession()
    {
        _activityClass.CallStatic("nm_session_resetSession");
    }

    public static string nm_session_getRegion()
    {
        return _activityClass.CallStatic<string>("nm_session_getRegion");
    }
    public static string nm_session_getPlayerID()
    {
        return _activityClass.CallStatic<string>("nm_session_getPlayerID");
    }
    public static string nm_session_getGameToken()
    {
        return _activityClass.CallStatic<string>("nm_session_getGameToken");
    }
    public static string nm_session_getCipherData(int cipherType)
    {
        return _activityClass.CallStatic<string>("nm_session_getCipherData", cipherType);
    }
    public static string nm_session_getChannelID(int channel)
    {
        return _activityClass.CallStatic<string>("nm_session_getChannelID", channel);
    }
    public static string nm_session_getCountryCode()
    {
        return _activityClass.CallStatic<string>("nm_session_getCountryCode");
    }
    public static string nm_session_getJoinedCountryCode()
    {
        return _activityClass.CallStatic<string>("nm_session_getJoinedCountryCode");
    }
    public static string nm_session_getIPAddress()
    {
        return _activityClass.CallStatic<string>("nm_session_getIPAddress");
    }

    public static void nm_session_setWorld(string worldID)
    {
        _activityClass.CallStatic("nm_session_setWorld", worldID);
    }
    public static string nm_session_getWorld()
    {
        return _activityClass.CallStatic<string>("nm_session_getWorld");
    }
    public static void nm_session_removeWorld()
    {
        _activityClass.CallStatic("nm_session_removeWorld");
    }

    public void nm_session_signIn_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_signIn_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if(handler != null)
        {
            // NMSession.SignInDelegate
            if (handler is NMSession.SignInDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMChannelConnectOption> cList = null;
                if (count > 0)
                {
                    cList = new List<NMChannelConnectOption>();
                    for (int i = 0; i < count; i++)
                    {
                        int nmChannelConnectOptionTypeValue = 0;
                        string typeInfo = null;
                        int nmChannelValue = 0;
                        string channelID = null;
                        string region = null;

                        ret = BribeZa.GetIntValue(ref res, ref nmChannelConnectOptionTypeValue);
                        ret = BribeZa.GetStringValue(ref res, ref typeInfo);
                        ret = BribeZa.GetIntValue(ref res, ref nmChannelValue);
                        ret = BribeZa.GetStringValue(ref res, ref channelID);
                        ret = BribeZa.GetStringValue(ref res, ref region);

                        NMChannel nmChannel = (NMChannel)nmChannelValue;
                        NMChannelConnectOptionType type = (NMChannelConnectOptionType)(nmChannelConnectOptionTypeValue);
                        NMChannelConnectOption channelConnectOption = new NMChannelConnectOption(type, typeInfo, nmChannel, channelID, region);
                        cList.Add(channelConnectOption);
                    }
                }
                ((NMSession.SignInDelegate)handler).Invoke(result,cList);
            }
        }
    }
    public void nm_session_setChannelSignIn_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_setChannelSignIn_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.SetChannelSignInDelegate
            if (handler is NMSession.SetChannelSignInDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int nmChannelValue = 0;
                ret = BribeZa.GetIntValue(ref res, ref nmChannelValue);
                NMChannel nmChannel = (NMChannel)nmChannelValue;

                ((NMSession.SetChannelSignInDelegate)handler).Invoke(result,nmChannel);
            }
        }
    }
    public void nm_session_connectToChannel_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_connectToChannel_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.ConnectToChannelDelegate
            if (handler is NMSession.ConnectToChannelDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMChannelConnectOption> cList = null;
                if (count > 0)
                {
                    cList = new List<NMChannelConnectOption>();
                    for (int i = 0; i < count; i++)
                    {
                        int nmChannelConnectOptionTypeValue = 0;
                        string typeInfo = null;
                        int nmChannelValue = 0;
                        string channelID = null;
                        string region = null;

                        ret = BribeZa.GetIntValue(ref res, ref nmChannelConnectOptionTypeValue);
                        ret = BribeZa.GetStringValue(ref res, ref typeInfo);
                        ret = BribeZa.GetIntValue(ref res, ref nmChannelValue);
                        ret = BribeZa.GetStringValue(ref res, ref channelID);
                        ret = BribeZa.GetStringValue(ref res, ref region);

                        NMChannel nmChannel = (NMChannel)nmChannelValue;
                        NMChannelConnectOptionType type = (NMChannelConnectOptionType)(nmChannelConnectOptionTypeValue);
                        NMChannelConnectOption channelConnectOption = new NMChannelConnectOption(type, typeInfo, nmChannel, channelID, region);
                        cList.Add(channelConnectOption);
                    }
                }
                ((NMSession.ConnectToChannelDelegate)handler).Invoke(result,cList);
            }
        }
    }
   public void nm_session_selectChannelConnectOption_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_selectChannelConnectOption_callback:" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        
        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.SelectChannelConnectOptionDelegate
            if (handler is NMSession.SelectChannelConnectOptionDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMSession.SelectChannelConnectOptionDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_session_disconnectFromChannel_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_disconnectFromChannel_callback:" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.DisconnectFromChannelDelegate
            if (handler is NMSession.DisconnectFromChannelDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMSession.DisconnectFromChannelDelegate)handler).Invoke(result);
            }
        }
    }

    public void nm_session_issueOTP_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_issueOTP_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.IssueOTPDelegate
            if (handler is NMSession.IssueOTPDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                string OTP = null;
                ret = BribeZa.GetStringValue(ref res, ref OTP);

                //OTP history
                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);

                List<NMOTPAuthenticationHistory> OTPHistory = new List<NMOTPAuthenticationHistory>();
                if (count > 0)
                {
                    //make JsonData.
                    string resCipherTypeList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resCipherTypeList);
                    JsonData jsonDatas = JsonMapper.ToObject(resCipherTypeList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string OTPHistoryAuthenticationTimestamp = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationTimestamp"))
                        {
                            OTPHistoryAuthenticationTimestamp = ((IDictionary)data)["OTPHistoryAuthenticationTimestamp"].ToString();
                        }
                        string OTPHistoryAuthenticationType = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationType"))
                        {
                            OTPHistoryAuthenticationType = ((IDictionary)data)["OTPHistoryAuthenticationType"].ToString();
                        }
                        string OTPHistoryAuthenticationResult = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationResult"))
                        {
                            OTPHistoryAuthenticationResult = ((IDictionary)data)["OTPHistoryAuthenticationResult"].ToString();
                        }
                        OTPHistory.Add(new NMOTPAuthenticationHistory(OTPHistoryAuthenticationTimestamp, OTPHistoryAuthenticationType, OTPHistoryAuthenticationResult));
                    }
                }
                ((NMSession.IssueOTPDelegate)handler).Invoke(result, OTP, OTPHistory);
            }
        }
    }
    public void nm_session_requestOTPInfo_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_requestOTPInfo_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.RequestOTPInfoDelegate
            if (handler is NMSession.RequestOTPInfoDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                string OTPTimestampCreationOTP = null;
                string OTPOwnerServiceRegion = null;
                string OTPOwnerServicePlayerID = null;
                ret = BribeZa.GetStringValue(ref res, ref OTPTimestampCreationOTP);
                ret = BribeZa.GetStringValue(ref res, ref OTPOwnerServiceRegion);
                ret = BribeZa.GetStringValue(ref res, ref OTPOwnerServicePlayerID);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);

                List<NMOTPAuthenticationHistory> OTPHistory = new List<NMOTPAuthenticationHistory>();
                if (count > 0)
                {
                    string resCipherTypeList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resCipherTypeList);
                    JsonData jsonDatas = JsonMapper.ToObject(resCipherTypeList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string OTPHistoryAuthenticationTimestamp = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationTimestamp"))
                        {
                            OTPHistoryAuthenticationTimestamp = ((IDictionary)data)["OTPHistoryAuthenticationTimestamp"].ToString();
                        }
                        string OTPHistoryAuthenticationType = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationType"))
                        {
                            OTPHistoryAuthenticationType = ((IDictionary)data)["OTPHistoryAuthenticationType"].ToString();
                        }
                        string OTPHistoryAuthenticationResult = "";
                        if (((IDictionary)data).Contains("OTPHistoryAuthenticationResult"))
                        {
                            OTPHistoryAuthenticationResult = ((IDictionary)data)["OTPHistoryAuthenticationResult"].ToString();
                        }
                        OTPHistory.Add(new NMOTPAuthenticationHistory(OTPHistoryAuthenticationTimestamp, OTPHistoryAuthenticationType, OTPHistoryAuthenticationResult));
                    }
                }

                int restrictOTPInputType = 0;
                string restrictOTPInputReason = null;
                ret = BribeZa.GetIntValue(ref res, ref restrictOTPInputType);
                ret = BribeZa.GetStringValue(ref res, ref restrictOTPInputReason);
                ((NMSession.RequestOTPInfoDelegate)handler).Invoke(result, new NMOTPInfo(OTPTimestampCreationOTP, OTPOwnerServiceRegion, OTPOwnerServicePlayerID, OTPHistory), new NMRestrictOTPInput(restrictOTPInputType, restrictOTPInputReason));
            }
        }
    }
    public void nm_session_copyPlayerIDWithOTP_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_session_copyPlayerIDWithOTP_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMSession.CopyPlayerIDWithOTPDelegate
            if (handler is NMSession.CopyPlayerIDWithOTPDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                int restrictOTPInputType = 0;
                string restrictOTPInputReason = null;
                ret = BribeZa.GetIntValue(ref res, ref restrictOTPInputType);
                ret = BribeZa.GetStringValue(ref res, ref restrictOTPInputReason);
                ((NMSession.CopyPlayerIDWithOTPDelegate)handler).Invoke(result, new NMRestrictOTPInput(restrictOTPInputType, restrictOTPInputReason));
            }
        }
    }
    #endregion

    #region 게임서비스 - configuration 인터페이스
    public static string nm_configuration_getSDKVersion()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getSDKVersion");
    }
    public static int nm_configuration_getLanguage()
    {
        return _activityClass.CallStatic<int>("nm_configuration_getLanguage");
    }
    public static void nm_configuration_setLanguage(int language)
    {
        _activityClass.CallStatic("nm_configuration_setLanguage", language);
    }
    public static string nm_configuration_getCustomLanguage()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getCustomLanguage");
    }
    public static void nm_configuration_setCustomLanguage(string customLanguage)
    {
        _activityClass.CallStatic("nm_configuration_setCustomLanguage", customLanguage);
    }
    public static string nm_configuration_getGameCode()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getGameCode");
    }
    public static void nm_configuration_setGameCode(string gameCode)
    {
        _activityClass.CallStatic("nm_configuration_setGameCode", gameCode);
    }
    public static string nm_configuration_getZone()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getZone");
    }
    public static void nm_configuration_setZone(string zone)
    {
        _activityClass.CallStatic("nm_configuration_setZone", zone);
    }
    public static string nm_configuration_getMarket()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getMarket");
    }
    public static void nm_configuration_setMarket(string market)
    {
        _activityClass.CallStatic("nm_configuration_setMarket", market);
    }
    public static bool nm_configuration_getUseLog()
    {
        return _activityClass.CallStatic<bool>("nm_configuration_getUseLog");
    }
    public static void nm_configuration_setUseLog(bool use)
    {
        _activityClass.CallStatic("nm_configuration_setUseLog", use);
    }
    public static int nm_configuration_getHttpTimeOutSec()
    {
        return _activityClass.CallStatic<int>("nm_configuration_getHttpTimeOutSec");
    }
    public static void nm_configuration_setHttpTimeOutSec(int sec)
    {
        _activityClass.CallStatic("nm_configuration_setHttpTimeOutSec", sec);
    }
    public static bool nm_configuration_getUseFacebookLoginViewInApp()
    {
        return true;
    }
    public static void nm_configuration_setUseFacebookLoginViewInApp(bool use)
    {
    }
    public static bool nm_configuration_getUsePush()
    {
        return _activityClass.CallStatic<bool>("nm_configuration_getUsePush");
    }
    public static void nm_configuration_setUsePush(bool use)
    {
        _activityClass.CallStatic("nm_configuration_setUsePush", use);
    }
    public static bool nm_configuration_getUseFixedPlayerID()
    {
        return _activityClass.CallStatic<bool>("nm_configuration_getUseFixedPlayerID");
    }
    public static void nm_configuration_setUseFixedPlayerID(bool use)
    {
        _activityClass.CallStatic("nm_configuration_setUseFixedPlayerID", use);
    }
    public static int nm_configuration_getOTPLength()
    {
        return _activityClass.CallStatic<int>("nm_configuration_getOTPLength");
    }
    public static void nm_configuration_setOTPLength(int OTPLength)
    {
        _activityClass.CallStatic("nm_configuration_setOTPLength", OTPLength);
    }
    public static int nm_configuration_getOTPLifeCycle()
    {
        return _activityClass.CallStatic<int>("nm_configuration_getOTPLifeCycle");
    }
    public static void nm_configuration_setOTPLifeCycle(int OTPLifeCycle)
    {
        _activityClass.CallStatic("nm_configuration_setOTPLifeCycle", OTPLifeCycle);
    }
    public static int nm_configuration_getOTPHistoryPeriod()
    {
        return _activityClass.CallStatic<int>("nm_configuration_getOTPHistoryPeriod");
    }
    public static void nm_configuration_setOTPHistoryPeriod(int OTPHistoryPeriod)
    {
        _activityClass.CallStatic("nm_configuration_setOTPHistoryPeriod", OTPHistoryPeriod);
    }
    public static void nm_configuration_setUseChannelConnectionModified(bool use)
    {
        _activityClass.CallStatic("nm_configuration_setUseChannelConnectionModified", use);
    }
    public static bool nm_configuration_getIsHiddenNoticeTitleBar()
    {
        return _activityClass.CallStatic<bool>("nm_configuration_getIsHiddenNoticeTitleBar");
    }
    public static void nm_configuration_setIsHiddenNoticeTitleBar(bool isHidden)
    {
        _activityClass.CallStatic("nm_configuration_setIsHiddenNoticeTitleBar", isHidden);
    }
    public static string nm_configuration_getLocalizedLevel()
    {
        return _activityClass.CallStatic<string>("nm_configuration_getLocalizedLevel");
    }
    public static void nm_configuration_setLocalizedLevel(string localizedLevel)
    {
        _activityClass.CallStatic("nm_configuration_setLocalizedLevel", localizedLevel);
    }
    #endregion

    #region 게임서비스 - uiview 인터페이스
    public static void nm_uiview_showNoticeView(int location, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showNoticeView", location, handlerNum);
    }
    public static void nm_uiview_showPromotionView(int location, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showPromotionView", location, handlerNum);
    }
    public static void nm_uiview_showCouponView(int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showCouponView", handlerNum);
    }
    public static void nm_uiview_showCustomerSupportView(int page, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showCustomerSupportView", page, handlerNum);
    }
    public static void nm_uiview_showGameReviewView(int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showGameReviewView", handlerNum);
    }
    public static void nm_uiview_showExitView(string gameLinkUrl)
    {
        _activityClass.CallStatic("nm_uiview_showExitView", gameLinkUrl);
    }
    public static void nm_uiview_showExitViewWithCloseGameListener(string gameLinkUrl, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showExitViewWithCloseGameListener", gameLinkUrl, handlerNum);
    }
    public static void nm_uiview_requestRewardViewData(string jsonRewardCodeArray, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_requestRewardViewData", jsonRewardCodeArray, handlerNum);
    }
    public static void nm_uiview_showRewardView(string jsonRewardCodeArray, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showRewardView", jsonRewardCodeArray, handlerNum);
    }
    public static void nm_uiview_showFreeChargeView(int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showFreeChargeView", handlerNum);
    }
    public static void nm_uiview_showCafeView(string cafeID, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showCafeView", cafeID, handlerNum);
    }
    public static void nm_uiview_showQuickMenuView(int viewType, int width, int height, int positionXPercent, int positionYPercent, string cafeID, string fanPageURL, string fanPageID, bool enabledNoticeView, bool enabledCafeView, bool enabledMoreGamesView, bool enabledFanPageView, bool enabledCustomerSupportView, int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showQuickMenuView", viewType, width, height, positionXPercent, positionYPercent, cafeID, fanPageURL, fanPageID,
            enabledNoticeView, enabledCafeView, enabledMoreGamesView, enabledFanPageView, enabledCustomerSupportView, handlerNum);
    }
    public static void nm_uiview_hideQuickMenuView()
    {
        _activityClass.CallStatic("nm_uiview_hideQuickMenuView");
    }
    public static void nm_uiview_showFanPageView(string facebookFanPageID, string facebookFanPageUrl)
    {
        _activityClass.CallStatic("nm_uiview_showFanPageView", facebookFanPageID, facebookFanPageUrl);
    }
    public static void nm_uiview_showTermsOfServiceView(int handlerNum)
    {
        _activityClass.CallStatic("nm_uiview_showTermsOfServiceView", handlerNum);
    }

    public void nm_uiview_showNoticeView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showNoticeView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        object handler = getHandler(handlerNum);

        int viewState = 0;
        ret = BribeZa.GetIntValue(ref res, ref viewState);
        if (viewState == 0)
        {
            //window 없는 universal build에서 window orientation 강제 셋팅
            setCurrentOrientation();
            setAutoRotation();
        }
        else if (viewState == 1)
        {
            setGameRotation();
        }

        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showPromotionView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showPromotionView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                int viewState = 0;
                ret = BribeZa.GetIntValue(ref res, ref viewState);
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showCouponView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showCouponView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        object handler = getHandler(handlerNum);

        int viewState = 0;
        ret = BribeZa.GetIntValue(ref res, ref viewState);
        if (viewState == 0)
        {
            //window 없는 universal build에서 window orientation 강제 셋팅
            setCurrentOrientation();
            setAutoRotation();
        }
        else if (viewState == 1)
        {
            setGameRotation();
        }

        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showCustomerSupportView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showCustomerSupportView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        object handler = getHandler(handlerNum);

        int viewState = 0;
        ret = BribeZa.GetIntValue(ref res, ref viewState);
        if (viewState == 0)
        {
            //window 없는 universal build에서 window orientation 강제 셋팅
            setCurrentOrientation();
            setAutoRotation();
        }
        else if (viewState == 1)
        {
            setGameRotation();
        }

        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showGameReviewView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showGameReviewView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                int viewState = 0;
                ret = BribeZa.GetIntValue(ref res, ref viewState);
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_requestRewardViewData_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_requestRewardViewData_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (null != handler && handler is NMUiView.RequestRewardViewDataDelegate)
        {
            NMResult result = BribeZa.GetResultValue(ref res);
            int count = 0;
            ret = BribeZa.GetIntValue(ref res, ref count);

            List<NMRewardViewData> rewardViewDataList = new List<NMRewardViewData>();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string rewardLogID = null;
                    string rewardTransactionID = null;
                    string rewardCode = null;
                    string playerID = null;

                    ret = BribeZa.GetStringValue(ref res, ref rewardLogID);
                    ret = BribeZa.GetStringValue(ref res, ref rewardTransactionID);
                    ret = BribeZa.GetStringValue(ref res, ref rewardCode);
                    ret = BribeZa.GetStringValue(ref res, ref playerID);
                    rewardViewDataList.Add(new NMRewardViewData(rewardLogID, rewardTransactionID, rewardCode, playerID));
                }
            }
            ((NMUiView.RequestRewardViewDataDelegate)handler).Invoke(result,rewardViewDataList);
        }
    }
    public void nm_uiview_showRewardView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showRewardView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                int viewState = 0;
                ret = BribeZa.GetIntValue(ref res, ref viewState);
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showFreeChargeView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showFreeChargeView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        object handler = getHandler(handlerNum);

        int viewState = 0;
        ret = BribeZa.GetIntValue(ref res, ref viewState);
        if (viewState == 0)
        {
            //window 없는 universal build에서 window orientation 강제 셋팅
            setCurrentOrientation();
            setAutoRotation();
        }
        else if (viewState == 1)
        {
            setGameRotation();
        }

        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }

    public void nm_uiview_showCafeView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showCafeView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);
        object handler = getHandler(handlerNum);

        int viewState = 0;
        ret = BribeZa.GetIntValue(ref res, ref viewState);
        if (viewState == 0)
        {
            //window 없는 universal build에서 window orientation 강제 셋팅
            setCurrentOrientation();
            setAutoRotation();
        }
        else if (viewState == 1)
        {
            setGameRotation();
        }

        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }

    public void nm_uiview_showQuickMenuView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showQuickMenuView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                int viewState = 0;
                ret = BribeZa.GetIntValue(ref res, ref viewState);
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    public void nm_uiview_showExitView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showExitView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowExitViewDelegate
            if (handler is NMUiView.ShowExitViewDelegate)
            {
                ((NMUiView.ShowExitViewDelegate)handler).Invoke();
            }
        }
    }
    public void nm_uiview_showTermsOfServiceView_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_uiview_showTermsOfServiceView_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMUiView.ShowViewDelegate
            if (handler is NMUiView.ShowViewDelegate)
            {
                int viewState = 0;
                ret = BribeZa.GetIntValue(ref res, ref viewState);
                ((NMUiView.ShowViewDelegate)handler).Invoke((NMUiViewState)viewState);
            }
        }
    }
    #endregion

    #region 게임서비스 - push 인터페이스
    public static void nm_push_sendPushNotification(string message, string jsonPlayerIDArray, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_sendPushNotification", message, jsonPlayerIDArray, handlerNum);
    }
    public static void nm_push_sendPushNotificationWithNotificationID(string message, int notificationID, string jsonPlayerIDArray, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_sendPushNotificationWithNotificationID", message, notificationID, jsonPlayerIDArray, handlerNum);
    }
    public static void nm_push_setUsePushNotification(bool use, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_setUsePushNotification", use, handlerNum);
    }
    public static void nm_push_setUsePushNotificationWithNotificationID(bool use, int notificationID, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_setUsePushNotificationWithNotificationID", use, notificationID, handlerNum);
    }
    public static void nm_push_getUsePushNotification(int handlerNum)
    {
        _activityClass.CallStatic("nm_push_getUsePushNotification", handlerNum);
    }
    public static void nm_push_getUsePushNotificationList(int handlerNum)
    {
        _activityClass.CallStatic("nm_push_getUsePushNotificationList", handlerNum);
    }
    public static int nm_push_setLocalNotification(int sec, string message, int notificationID, string soundFileName, string jsonExtras)
    {
        return _activityClass.CallStatic<int>("nm_push_setLocalNotification", sec, message, notificationID, soundFileName, jsonExtras);
    }
    public static bool nm_push_cancelLocalNotification(int localPushID)
    {
        return _activityClass.CallStatic<bool>("nm_push_cancelLocalNotification", localPushID);
    }
    public static void nm_push_setAllowPushNotification(int notice, int game, int nightNotice, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_setAllowPushNotification", notice, game, nightNotice, handlerNum);
    }
    public static void nm_push_getAllowPushNotification(int handlerNum)
    {
        _activityClass.CallStatic("nm_push_getAllowPushNotification", handlerNum);
    }
    public static void nm_push_setWorldsAllowPushNotification(string jsonWorldAllows, int handlerNum)
    {
        _activityClass.CallStatic("nm_push_setWorldsAllowPushNotification", jsonWorldAllows, handlerNum);
    }
    public static void nm_push_getWorldsAllowPushNotification(int handlerNum)
    {
        _activityClass.CallStatic("nm_push_getWorldsAllowPushNotification", handlerNum);
    }

    public void nm_push_sendPushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_sendPushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.SendPushNotificationDelegate
            if (handler is NMPush.SendPushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMPush.SendPushNotificationDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_push_setUsePushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_setUsePushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.SetUsePushNotificationDelegate
            if (handler is NMPush.SetUsePushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMPush.SetUsePushNotificationDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_push_getUsePushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_getUsePushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.GetUsePushNotificationDelegate
            if (handler is NMPush.GetUsePushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                bool usePush = true;
                ret = BribeZa.GetBoolValue(ref res, ref usePush);
                ((NMPush.GetUsePushNotificationDelegate)handler).Invoke(result, usePush);
            }
        }
    }
    public void nm_push_getUsePushNotificationList_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_getUsePushNotificationList_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.GetUsePushNotificationListDelegate
            if (handler is NMPush.GetUsePushNotificationListDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMUsePush> usePushList = new List<NMUsePush>();
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int extras = 0;
                        bool usePush = true;

                        ret = BribeZa.GetIntValue(ref res, ref extras);
                        ret = BribeZa.GetBoolValue(ref res, ref usePush);

                        usePushList.Add(new NMUsePush(extras, usePush));
                    }
                }
                ((NMPush.GetUsePushNotificationListDelegate)handler).Invoke(result, usePushList);
            }
        }
    }
    public void nm_push_setAllowPushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_setAllowPushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.SetAllowPushNotificationDelegate
            if (handler is NMPush.SetAllowPushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMPush.SetAllowPushNotificationDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_push_getAllowPushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_getAllowPushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.GetAllowPushNotificationDelegate
            if (handler is NMPush.GetAllowPushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int notice = 0;
                ret = BribeZa.GetIntValue(ref res, ref notice);
                int game = 0;
                ret = BribeZa.GetIntValue(ref res, ref game);
                int nightNotice = 0;
                ret = BribeZa.GetIntValue(ref res, ref nightNotice);
                ((NMPush.GetAllowPushNotificationDelegate)handler).Invoke(result, (NMAllowPushNotification)notice, (NMAllowPushNotification)game, (NMAllowPushNotification)nightNotice);
            }
        }
    }
    public void nm_push_setWorldsAllowPushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_setWorldsAllowPushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.SetWorldsAllowPushNotificationDelegate
            if (handler is NMPush.SetWorldsAllowPushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMPush.SetWorldsAllowPushNotificationDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_push_getWorldsAllowPushNotification_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_push_getWorldAllowPushNotification_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMPush.GetWorldsAllowPushNotificationDelegate
            if (handler is NMPush.GetWorldsAllowPushNotificationDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMWorldAllowPushNotification> worldAllowPushNotificationList = new List<NMWorldAllowPushNotification>();
                if (count > 0)
                {
                    //make JsonData.
                    string resWorldAllowPushList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resWorldAllowPushList);

                    JsonData jsonDatas = JsonMapper.ToObject(resWorldAllowPushList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string worldID = "";
                        if (((IDictionary)data).Contains("worldID"))
                        {
                            worldID = ((IDictionary)data)["worldID"].ToString();
                        }
                        NMAllowPushNotification notice = NMAllowPushNotification.None;
                        if (((IDictionary)data).Contains("notice"))
                        {
                            notice = (NMAllowPushNotification)System.Convert.ToInt32(((IDictionary)data)["notice"].ToString());
                        }
                        NMAllowPushNotification game = NMAllowPushNotification.None;
                        if (((IDictionary)data).Contains("game"))
                        {
                            game = (NMAllowPushNotification)System.Convert.ToInt32(((IDictionary)data)["game"].ToString());
                        }
                        NMAllowPushNotification nightNotice = NMAllowPushNotification.None;
                        if (((IDictionary)data).Contains("nightNotice"))
                        {
                            nightNotice = (NMAllowPushNotification)System.Convert.ToInt32(((IDictionary)data)["nightNotice"].ToString());
                        }
                        worldAllowPushNotificationList.Add(new NMWorldAllowPushNotification(worldID, notice, game, nightNotice));
                    }
                }
                ((NMPush.GetWorldsAllowPushNotificationDelegate)handler).Invoke(result, worldAllowPushNotificationList);
            }
        }
    }
    #endregion

    #region 게임서비스 - facebook 인터페이스
    public static void nm_facebook_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_requestMyProfile", handlerNum);
    }
    public static void nm_facebook_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_requestFriends", handlerNum);
    }
    public static void nm_facebook_inviteFriends(string message, string title, int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_inviteFriends", message, title, handlerNum);
    }
    public static void nm_facebook_requestInviters(int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_requestInviters", handlerNum);
    }
    public static void nm_facebook_deleteInviters(string jsonplayerIDArray, int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_deleteInviters", jsonplayerIDArray, handlerNum);
    }
    public static void nm_facebook_postPhoto(string message, string imagePath, int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_postPhoto", message, imagePath, handlerNum);
    }
    public static void nm_facebook_postStatusUpdate(string message, string name, string picture, string link, string caption, string description, int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_postStatusUpdate", message, name, picture, link, caption, description, handlerNum);
    }
    public static void nm_facebook_postStatusUpdateWithName(string name, string picture, string link, string caption, string description, string jsonExtras, int handlerNum)
    {
        _activityClass.CallStatic("nm_facebook_postStatusUpdateWithName", name, picture, link, caption, description, jsonExtras, handlerNum);
    }
    public static void nm_facebook_addPermissions(string jsonPermissions)
    {
        _activityClass.CallStatic("nm_facebook_addPermissions", jsonPermissions);
    }

    public void nm_facebook_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.RequestMyProfileDelegate
            if (handler is NMFacebook.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";
                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);

                NMFacebookProfile profile = null;
                if (userID != null)
                {
                    if (userID.Length > 0)
                    {
                        profile = new NMFacebookProfile(userID, nickName, profileImageURLString);
                    }
                }
                ((NMFacebook.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }
    public void nm_facebook_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.RequestFriendsDelegate
            if (handler is NMFacebook.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMFacebookProfile> profileList = new List<NMFacebookProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        profileList.Add(new NMFacebookProfile(userID, nickName, profileImageURLString));
                    }
                }
                ((NMFacebook.RequestFriendsDelegate)handler).Invoke(result, profileList);
            }
        }
    }

    public void nm_facebook_inviteFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_inviteFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.InviteFriendsDelegate
            if (handler is NMFacebook.InviteFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);

                //List로 userID 전달
                List<string> invitedUserIdList = new List<string>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        invitedUserIdList.Add(userID);
                    }
                }
                ((NMFacebook.InviteFriendsDelegate)handler).Invoke(result, invitedUserIdList);
            }
        }
    }
    public void nm_facebook_requestInviters_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_requestInviters_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.RequestInvitersDelegate
            if (handler is NMFacebook.RequestInvitersDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMFacebookProfile> profileList = new List<NMFacebookProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resInviterList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resInviterList);

                    JsonData jsonDatas = JsonMapper.ToObject(resInviterList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        profileList.Add(new NMFacebookProfile(userID, nickName, profileImageURLString));
                    }
                }

                ((NMFacebook.RequestInvitersDelegate)handler).Invoke(result, profileList);
            }
        }
    }
    public void nm_facebook_deleteInviters_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_deleteInviters_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.DeleteInvitersDelegate
            if (handler is NMFacebook.DeleteInvitersDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMFacebook.DeleteInvitersDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_facebook_postPhoto_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_postPhoto_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.PostPhotoDelegate
            if (handler is NMFacebook.PostPhotoDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMFacebook.PostPhotoDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_facebook_postStatusUpdate_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_facebook_postStatusUpdate_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMFacebook.PostStatusUpdateDelegate
            if (handler is NMFacebook.PostStatusUpdateDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMFacebook.PostStatusUpdateDelegate)handler).Invoke(result);
            }
        }
    }
    #endregion

    #region 게임서비스 - obnenix 인터페이스
    public static void nm_obnenix_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_requestMyProfile", handlerNum);
    }
    public static void nm_obnenix_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_requestFriends", handlerNum);
    }
    public static void nm_obnenix_sendMessage(string obnenixID, string templateID, string executeURL, string jsonTagDic, int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_sendMessage", obnenixID, templateID, executeURL, jsonTagDic, handlerNum);
    }
    public static void nm_obnenix_sendMessageWithBitmap(string obnenixID, string templateID, string imagePath, string executeURL, string jsonTagDic, int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_sendMessageWithBitmap", obnenixID, templateID, imagePath, executeURL, jsonTagDic, handlerNum);
    }
    public static void nm_obnenix_postStory(string imagePath, string message, string executeURL, int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_postStory", imagePath, message, executeURL, handlerNum);
    }
    public static void nm_obnenix_unregister(int handlerNum)
    {
        _activityClass.CallStatic("nm_obnenix_unregister", handlerNum);
    }
    public static string nm_obnenix_getExecuteURL()
    {
        return _activityClass.CallStatic<string>("nm_obnenix_getExecuteURL");
    }

    public void nm_obnenix_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_obnenix_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMObnenix.RequestMyProfileDelegate
            if (handler is NMObnenix.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";
                string firstProfileImageURLString = "";
                string thumbnailProfileImageURLString = "";

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref firstProfileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref thumbnailProfileImageURLString);

                bool hasSignedUp = false;
                bool hasSameAppUser = false;
                ret = BribeZa.GetBoolValue(ref res, ref hasSignedUp);
                ret = BribeZa.GetBoolValue(ref res, ref hasSameAppUser);

                NMObnenixProfile profile = null;
                if (nickName != null)
                {
                    if (nickName.Length > 0)
                    {
                        profile = new NMObnenixProfile(userID, nickName, profileImageURLString, firstProfileImageURLString, thumbnailProfileImageURLString, hasSignedUp, hasSameAppUser);
                    }
                }
                ((NMObnenix.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }
    public void nm_obnenix_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_obnenix_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMObnenix.RequestFriendsDelegate
            if (handler is NMObnenix.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMObnenixProfile> profileList = new List<NMObnenixProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);
                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string firstProfileImageURLString = "";
                        if (((IDictionary)data).Contains("firstProfileImageURLString"))
                        {
                            firstProfileImageURLString = ((IDictionary)data)["firstProfileImageURLString"].ToString();
                        }
                        string thumbnailProfileImageURLString = "";
                        if (((IDictionary)data).Contains("thumbnailProfileImageURLString"))
                        {
                            thumbnailProfileImageURLString = ((IDictionary)data)["thumbnailProfileImageURLString"].ToString();
                        }
                     
                        bool hasSignedUp = false;
                        if (((IDictionary)data).Contains("hasSignedUp"))
                        {
                            hasSignedUp = System.Boolean.TrueString == ((IDictionary)data)["hasSignedUp"].ToString() ? true : false;
                        }
                        bool hasSameAppUser = false;
                        if (((IDictionary)data).Contains("hasSameAppUser"))
                        {
                            hasSameAppUser = System.Boolean.TrueString == ((IDictionary)data)["hasSameAppUser"].ToString() ? true : false;
                        }
                        profileList.Add(new NMObnenixProfile(userID, nickName, profileImageURLString, firstProfileImageURLString,
                            thumbnailProfileImageURLString, hasSignedUp, hasSameAppUser));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMObnenixProfile> oKPprofileList = new List<NMObnenixProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string firstProfileImageURLString = "";
                        if (((IDictionary)data).Contains("firstProfileImageURLString"))
                        {
                            firstProfileImageURLString = ((IDictionary)data)["firstProfileImageURLString"].ToString();
                        }
                        string thumbnailProfileImageURLString = "";
                        if (((IDictionary)data).Contains("thumbnailProfileImageURLString"))
                        {
                            thumbnailProfileImageURLString = ((IDictionary)data)["thumbnailProfileImageURLString"].ToString();
                        }

                        bool hasSignedUp = false;
                        if (((IDictionary)data).Contains("hasSignedUp"))
                        {
                            hasSignedUp = System.Boolean.TrueString == ((IDictionary)data)["hasSignedUp"].ToString() ? true : false;
                        }
                        bool hasSameAppUser = false;
                        if (((IDictionary)data).Contains("hasSameAppUser"))
                        {
                            hasSameAppUser = System.Boolean.TrueString == ((IDictionary)data)["hasSameAppUser"].ToString() ? true : false;
                        }
                        oKPprofileList.Add(new NMObnenixProfile(userID, nickName, profileImageURLString, firstProfileImageURLString,
                            thumbnailProfileImageURLString, hasSignedUp, hasSameAppUser));
                    }
                }

                ((NMObnenix.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }
    public void nm_obnenix_sendMessage_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_obnenix_sendMessage_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMObnenix.SendMessageDelegate
            if (handler is NMObnenix.SendMessageDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMObnenix.SendMessageDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_obnenix_postStory_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_obnenix_postStory_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMObnenix.PostStoryDelegate
            if (handler is NMObnenix.PostStoryDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMObnenix.PostStoryDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_obnenix_unregister_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_obnenix_unregister_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMObnenix.UnregisterDelegate
            if (handler is NMObnenix.UnregisterDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMObnenix.UnregisterDelegate)handler).Invoke(result);
            }
        }
    }    
    #endregion

    #region 게임서비스 - naver 인터페이스
    public static void nm_naver_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_naver_requestMyProfile", handlerNum);
    }

    public void nm_naver_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_naver_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMNaver.RequestMyProfileDelegate
            if (handler is NMNaver.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";
                string greenHumanURLString = "";
                string thumbnailProfileImageURLString = "";
                string thumbnailGreenHumanURLString = "";
                int gender = 2;

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref greenHumanURLString);
                ret = BribeZa.GetStringValue(ref res, ref thumbnailProfileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref thumbnailGreenHumanURLString);
                ret = BribeZa.GetIntValue(ref res, ref gender);

                NMNaverProfile profile = null;
                if (nickName != null)
                {
                    if (nickName.Length > 0)
                    {
                        profile = new NMNaverProfile(userID, nickName, profileImageURLString, greenHumanURLString,
                            thumbnailProfileImageURLString, thumbnailGreenHumanURLString, gender);
                    }
                }
                ((NMNaver.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }

    #endregion

    #region 게임서비스 - googlePlus 인터페이스
    public static void nm_googlePlus_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_googlePlus_requestMyProfile", handlerNum);
    }
    public static void nm_googlePlus_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_googlePlus_requestFriends", handlerNum);
    }

    public void nm_googlePlus_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_googlePlus_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMGooglePlus.RequestMyProfileDelegate
            if (handler is NMGooglePlus.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";
                string profileMessage = "";
                int gender = 2;

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref profileMessage);
                ret = BribeZa.GetIntValue(ref res, ref gender);

                NMGooglePlusProfile profile = null;
                if (nickName != null)
                {
                    if (nickName.Length > 0)
                    {
                        profile = new NMGooglePlusProfile(userID, nickName, profileImageURLString, profileMessage, gender);
                    }
                }
                ((NMGooglePlus.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }
    public void nm_googlePlus_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_googlePlus_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMGooglePlus.RequestFriendsDelegate
            if (handler is NMGooglePlus.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMGooglePlusProfile> profileList = new List<NMGooglePlusProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string profileMessage = "";
                        if (((IDictionary)data).Contains("profileMessage"))
                        {
                            profileMessage = ((IDictionary)data)["profileMessage"].ToString();
                        }
                        int gender = 2;
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = System.Convert.ToInt32(((IDictionary)data)["gender"].ToString());
                        }
                        profileList.Add(new NMGooglePlusProfile(userID, nickName, profileImageURLString, profileMessage, gender));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMGooglePlusProfile> oKPprofileList = new List<NMGooglePlusProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string profileMessage = "";
                        if (((IDictionary)data).Contains("profileMessage"))
                        {
                            profileMessage = ((IDictionary)data)["profileMessage"].ToString();
                        }
                        int gender = 2;
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = System.Convert.ToInt32(((IDictionary)data)["gender"].ToString());
                        }
                        oKPprofileList.Add(new NMGooglePlusProfile(userID, nickName, profileImageURLString, profileMessage, gender));
                    }
                }
                ((NMGooglePlus.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }

    #endregion

    #region 게임서비스 - everyFenreto 인터페이스
    public static void nm_everyFenreto_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_everyFenreto_requestMyProfile", handlerNum);
    }
    public static void nm_everyFenreto_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_everyFenreto_requestFriends", handlerNum);
    }

    public void nm_everyFenreto_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_everyFenreto_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMEveryFenreto.RequestMyProfileDelegate
            if (handler is NMEveryFenreto.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";
                string greenHumanURLString = "";
                string profileHiddenType = "";
                string profilePrivacyScope = "";

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetStringValue(ref res, ref greenHumanURLString);
                ret = BribeZa.GetStringValue(ref res, ref profileHiddenType);
                ret = BribeZa.GetStringValue(ref res, ref profilePrivacyScope);

                NMEveryFenretoProfile profile = null;
                if (nickName != null)
                {
                    if (nickName.Length > 0)
                    {
                        profile = new NMEveryFenretoProfile(userID, nickName, profileImageURLString, greenHumanURLString,
                            profileHiddenType, profilePrivacyScope);
                    }
                }
                ((NMEveryFenreto.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }

    public void nm_everyFenreto_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_everyFenreto_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMEveryFenreto.RequestFriendsDelegate
            if (handler is NMEveryFenreto.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMEveryFenretoProfile> profileList = new List<NMEveryFenretoProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string greenHumanURLString = "";
                        if (((IDictionary)data).Contains("greenHumanURLString"))
                        {
                            greenHumanURLString = ((IDictionary)data)["greenHumanURLString"].ToString();
                        }
                        string profileHiddenType = "";
                        if (((IDictionary)data).Contains("profileHiddenType"))
                        {
                            profileHiddenType = ((IDictionary)data)["profileHiddenType"].ToString();
                        }
                        string profilePrivacyScope = "";
                        if (((IDictionary)data).Contains("profilePrivacyScope"))
                        {
                            profilePrivacyScope = ((IDictionary)data)["profilePrivacyScope"].ToString();
                        }
                        profileList.Add(new NMEveryFenretoProfile(userID, nickName, profileImageURLString, greenHumanURLString,
                            profileHiddenType, profilePrivacyScope));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMEveryFenretoProfile> oKPprofileList = new List<NMEveryFenretoProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        string greenHumanURLString = "";
                        if (((IDictionary)data).Contains("greenHumanURLString"))
                        {
                            greenHumanURLString = ((IDictionary)data)["greenHumanURLString"].ToString();
                        }
                        string profileHiddenType = "";
                        if (((IDictionary)data).Contains("profileHiddenType"))
                        {
                            profileHiddenType = ((IDictionary)data)["profileHiddenType"].ToString();
                        }
                        string profilePrivacyScope = "";
                        if (((IDictionary)data).Contains("profilePrivacyScope"))
                        {
                            profilePrivacyScope = ((IDictionary)data)["profilePrivacyScope"].ToString();
                        }
                        oKPprofileList.Add(new NMEveryFenretoProfile(userID, nickName, profileImageURLString, greenHumanURLString,
                            profileHiddenType, profilePrivacyScope));
                    }
                }
                ((NMEveryFenreto.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }
    #endregion

    #region 게임서비스 - appleGameCenter 인터페이스
    public void nm_appleGameCenter_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenter_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenter.RequestMyProfileDelegate
            if (handler is NMAppleGameCenter.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string userID = "";
                string nickName = "";
                string profileImageURLString = "";

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickName);
                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);

                NMAppleGameCenterProfile profile = null;
                if (nickName != null)
                {
                    if (nickName.Length > 0)
                    {
                        profile = new NMAppleGameCenterProfile(userID, nickName, profileImageURLString);
                    }
                }
                ((NMAppleGameCenter.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }

    public void nm_appleGameCenter_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenter_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenter.RequestFriendsDelegate
            if (handler is NMAppleGameCenter.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMAppleGameCenterProfile> profileList = new List<NMAppleGameCenterProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);
                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        profileList.Add(new NMAppleGameCenterProfile(userID, nickName, profileImageURLString));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMAppleGameCenterProfile> oKPprofileList = new List<NMAppleGameCenterProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickName = "";
                        if (((IDictionary)data).Contains("nickName"))
                        {
                            nickName = ((IDictionary)data)["nickName"].ToString();
                        }
                        string profileImageURLString = "";
                        if (((IDictionary)data).Contains("profileImageURLString"))
                        {
                            profileImageURLString = ((IDictionary)data)["profileImageURLString"].ToString();
                        }
                        oKPprofileList.Add(new NMAppleGameCenterProfile(userID, nickName, profileImageURLString));
                    }
                }

                ((NMAppleGameCenter.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }

    public void nm_appleGameCenterProfile_loadProfileImage_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenterProfile_loadProfileImage_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenterProfile.LoadProfileImageDelegate
            if (handler is NMAppleGameCenterProfile.LoadProfileImageDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string profileImageURLString = "";
                int width = 0;
                int height = 0;
                Texture2D texture = null;

                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetIntValue(ref res, ref width);
                ret = BribeZa.GetIntValue(ref res, ref height);

                ((NMAppleGameCenterProfile.LoadProfileImageDelegate)handler).Invoke(result, texture);
            }
        }
    }
    public void nm_appleGameCenterProfile_loadProfileThumbnailImage_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenterProfile_loadProfileThumbnailImage_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenterProfile.LoadProfileThumbnailImageDelegate
            if (handler is NMAppleGameCenterProfile.LoadProfileThumbnailImageDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                string profileImageURLString = "";
                int width = 0;
                int height = 0;
                Texture2D texture = null;

                ret = BribeZa.GetStringValue(ref res, ref profileImageURLString);
                ret = BribeZa.GetIntValue(ref res, ref width);
                ret = BribeZa.GetIntValue(ref res, ref height);

                ((NMAppleGameCenterProfile.LoadProfileThumbnailImageDelegate)handler).Invoke(result, texture);
            }
        }
    }
    public void nm_appleGameCenter_authenticate_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenter_authenticate_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenter.AuthenticateDelegate
            if (handler is NMAppleGameCenter.AuthenticateDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);
                ((NMAppleGameCenter.AuthenticateDelegate)handler).Invoke(result);
            }
        }
    }
    public void nm_appleGameCenter_observeAuthStatus_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_appleGameCenter_observeAuthStatus_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMAppleGameCenter.ObserveAuthStatusDelegate
            if (handler is NMAppleGameCenter.ObserveAuthStatusDelegate)
            {
                int authStatus = 0;
                ret = BribeZa.GetIntValue(ref res, ref authStatus);
                ((NMAppleGameCenter.ObserveAuthStatusDelegate)handler).Invoke((NMAppleGameCenterAuthStatus)authStatus);
            }
        }
    }
    #endregion

    #region 게임서비스 - qq 인터페이스
    public static void nm_qq_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_qq_requestMyProfile", handlerNum);
    }
    public static void nm_qq_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_qq_requestFriends", handlerNum);
    }

    public void nm_qq_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_qq_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMQQ.RequestMyProfileDelegate
            if (handler is NMQQ.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                NMQQProfile profile = null;

                string userID = "";
                string nickname = "";
                string gender = "";
                string figureurl = "";
                string figureurl1 = "";
                string figureurl2 = "";
                string figureurlQQ1 = "";
                string figureurlQQ2 = "";
                string vip = "";
                float level = -1;
                bool isVip = false;
                long monthsOfVip = -1;
                string createTime = "";
                string nameplateLevel = "";

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickname);
                ret = BribeZa.GetStringValue(ref res, ref gender);
                ret = BribeZa.GetStringValue(ref res, ref figureurl);
                ret = BribeZa.GetStringValue(ref res, ref figureurl1);
                ret = BribeZa.GetStringValue(ref res, ref figureurl2);
                ret = BribeZa.GetStringValue(ref res, ref figureurlQQ1);
                ret = BribeZa.GetStringValue(ref res, ref figureurlQQ2);
                ret = BribeZa.GetStringValue(ref res, ref vip);
                ret = BribeZa.GetFloatValue(ref res, ref level);
                ret = BribeZa.GetBoolValue(ref res, ref isVip);
                ret = BribeZa.GetLongValue(ref res, ref monthsOfVip);
                ret = BribeZa.GetStringValue(ref res, ref createTime);
                ret = BribeZa.GetStringValue(ref res, ref nameplateLevel);

                if (nickname != null)
                {
                    if (nickname.Length > 0)
                    {
                        profile = new NMQQProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel);
                    }
                }
                ((NMQQ.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }

    public void nm_qq_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_qq_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMQQ.RequestFriendsDelegate
            if (handler is NMQQ.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMQQProfile> profileList = new List<NMQQProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickname = "";
                        if (((IDictionary)data).Contains("nickname"))
                        {
                            nickname = ((IDictionary)data)["nickname"].ToString();
                        }
                        string gender = "";
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = ((IDictionary)data)["gender"].ToString();
                        }
                        string figureurl = "";
                        if (((IDictionary)data).Contains("figureurl"))
                        {
                            figureurl = ((IDictionary)data)["figureurl"].ToString();
                        }
                        string figureurl1 = "";
                        if (((IDictionary)data).Contains("figureurl1"))
                        {
                            figureurl1 = ((IDictionary)data)["figureurl1"].ToString();
                        }
                        string figureurl2 = "";
                        if (((IDictionary)data).Contains("figureurl2"))
                        {
                            figureurl2 = ((IDictionary)data)["figureurl2"].ToString();
                        }
                        string figureurlQQ1 = "";
                        if (((IDictionary)data).Contains("figureurlQQ1"))
                        {
                            figureurlQQ1 = ((IDictionary)data)["figureurlQQ1"].ToString();
                        }
                        string figureurlQQ2 = "";
                        if (((IDictionary)data).Contains("figureurlQQ2"))
                        {
                            figureurlQQ2 = ((IDictionary)data)["figureurlQQ2"].ToString();
                        }
                        string vip = "";
                        if (((IDictionary)data).Contains("vip"))
                        {
                            vip = ((IDictionary)data)["vip"].ToString();
                        }
                        float level = -1;
                        if (((IDictionary)data).Contains("level"))
                        {
                            level = float.Parse(((IDictionary)data)["level"].ToString());
                        }
                        bool isVip = false;
                        if (((IDictionary)data).Contains("isVip"))
                        {
                            isVip = System.Boolean.TrueString.Equals(((IDictionary)data)["isVip"].ToString(), StringComparison.InvariantCultureIgnoreCase) ? true : false;
                        }
                        long monthsOfVip = -1;
                        if (((IDictionary)data).Contains("monthsOfVip"))
                        {
                            monthsOfVip = long.Parse(((IDictionary)data)["monthsOfVip"].ToString());
                        }
                        string createTime = "";
                        if (((IDictionary)data).Contains("createTime"))
                        {
                            createTime = ((IDictionary)data)["createTime"].ToString();
                        }
                        string nameplateLevel = "";
                        if (((IDictionary)data).Contains("nameplateLevel"))
                        {
                            nameplateLevel = ((IDictionary)data)["nameplateLevel"].ToString();
                        }
                        profileList.Add(new NMQQProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMQQProfile> oKPprofileList = new List<NMQQProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickname = "";
                        if (((IDictionary)data).Contains("nickname"))
                        {
                            nickname = ((IDictionary)data)["nickname"].ToString();
                        }
                        string gender = "";
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = ((IDictionary)data)["gender"].ToString();
                        }
                        string figureurl = "";
                        if (((IDictionary)data).Contains("figureurl"))
                        {
                            figureurl = ((IDictionary)data)["figureurl"].ToString();
                        }
                        string figureurl1 = "";
                        if (((IDictionary)data).Contains("figureurl1"))
                        {
                            figureurl1 = ((IDictionary)data)["figureurl1"].ToString();
                        }
                        string figureurl2 = "";
                        if (((IDictionary)data).Contains("figureurl2"))
                        {
                            figureurl2 = ((IDictionary)data)["figureurl2"].ToString();
                        }
                        string figureurlQQ1 = "";
                        if (((IDictionary)data).Contains("figureurlQQ1"))
                        {
                            figureurlQQ1 = ((IDictionary)data)["figureurlQQ1"].ToString();
                        }
                        string figureurlQQ2 = "";
                        if (((IDictionary)data).Contains("figureurlQQ2"))
                        {
                            figureurlQQ2 = ((IDictionary)data)["figureurlQQ2"].ToString();
                        }
                        string vip = "";
                        if (((IDictionary)data).Contains("vip"))
                        {
                            vip = ((IDictionary)data)["vip"].ToString();
                        }
                        float level = -1;
                        if (((IDictionary)data).Contains("level"))
                        {
                            level = float.Parse(((IDictionary)data)["level"].ToString());
                        }
                        bool isVip = true;
                        if (((IDictionary)data).Contains("isVip"))
                        {
                            isVip = System.Boolean.TrueString.Equals(((IDictionary)data)["isVip"].ToString(), StringComparison.InvariantCultureIgnoreCase) ? true : false;
                        }
                        long monthsOfVip = -1;
                        if (((IDictionary)data).Contains("monthsOfVip"))
                        {
                            monthsOfVip = long.Parse(((IDictionary)data)["monthsOfVip"].ToString());
                        }
                        string createTime = "";
                        if (((IDictionary)data).Contains("createTime"))
                        {
                            createTime = ((IDictionary)data)["createTime"].ToString();
                        }
                        string nameplateLevel = "";
                        if (((IDictionary)data).Contains("nameplateLevel"))
                        {
                            nameplateLevel = ((IDictionary)data)["nameplateLevel"].ToString();
                        }
                        oKPprofileList.Add(new NMQQProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel));
                    }
                }
                ((NMQQ.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }
    #endregion

    #region 게임서비스 - weChat 인터페이스
    public static void nm_weChat_requestMyProfile(int handlerNum)
    {
        _activityClass.CallStatic("nm_weChat_requestMyProfile", handlerNum);
    }
    public static void nm_weChat_requestFriends(int handlerNum)
    {
        _activityClass.CallStatic("nm_weChat_requestFriends", handlerNum);
    }

    public void nm_weChat_requestMyProfile_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_weChat_requestMyProfile_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMWeChat.RequestMyProfileDelegate
            if (handler is NMWeChat.RequestMyProfileDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                NMWeChatProfile profile = null;

                string userID = "";
                string nickname = "";
                string gender = "";
                string figureurl = "";
                string figureurl1 = "";
                string figureurl2 = "";
                string figureurlQQ1 = "";
                string figureurlQQ2 = "";
                string vip = "";
                float level = -1;
                bool isVip = false;
                long monthsOfVip = -1;
                string createTime = "";
                string nameplateLevel = "";

                ret = BribeZa.GetStringValue(ref res, ref userID);
                ret = BribeZa.GetStringValue(ref res, ref nickname);
                ret = BribeZa.GetStringValue(ref res, ref gender);
                ret = BribeZa.GetStringValue(ref res, ref figureurl);
                ret = BribeZa.GetStringValue(ref res, ref figureurl1);
                ret = BribeZa.GetStringValue(ref res, ref figureurl2);
                ret = BribeZa.GetStringValue(ref res, ref figureurlQQ1);
                ret = BribeZa.GetStringValue(ref res, ref figureurlQQ2);
                ret = BribeZa.GetStringValue(ref res, ref vip);
                ret = BribeZa.GetFloatValue(ref res, ref level);
                ret = BribeZa.GetBoolValue(ref res, ref isVip);
                ret = BribeZa.GetLongValue(ref res, ref monthsOfVip);
                ret = BribeZa.GetStringValue(ref res, ref createTime);
                ret = BribeZa.GetStringValue(ref res, ref nameplateLevel);

                if (nickname != null)
                {
                    if (nickname.Length > 0)
                    {
                        profile = new NMWeChatProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel);
                    }
                }
                ((NMWeChat.RequestMyProfileDelegate)handler).Invoke(result, profile);
            }
        }
    }

    public void nm_weChat_requestFriends_callback(string res)
    {
        NMLog.Log("[Unity -> C#] nm_weChat_requestFriends_callback()::" + res);

        int handlerNum = -1;
        bool ret = BribeZa.GetIntValue(ref res, ref handlerNum);

        object handler = getHandler(handlerNum);
        if (handler != null)
        {
            // NMWeChat.RequestFriendsDelegate
            if (handler is NMWeChat.RequestFriendsDelegate)
            {
                NMResult result = BribeZa.GetResultValue(ref res);

                int count = 0;
                ret = BribeZa.GetIntValue(ref res, ref count);
                List<NMWeChatProfile> profileList = new List<NMWeChatProfile>();
                if (count > 0)
                {
                    //make JsonData.
                    string resFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref resFriendInfoList);

                    JsonData jsonDatas = JsonMapper.ToObject(resFriendInfoList);
                    for (int i = 0; i < jsonDatas.Count; i++)
                    {
                        IDictionary data = jsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickname = "";
                        if (((IDictionary)data).Contains("nickname"))
                        {
                            nickname = ((IDictionary)data)["nickname"].ToString();
                        }
                        string gender = "";
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = ((IDictionary)data)["gender"].ToString();
                        }
                        string figureurl = "";
                        if (((IDictionary)data).Contains("figureurl"))
                        {
                            figureurl = ((IDictionary)data)["figureurl"].ToString();
                        }
                        string figureurl1 = "";
                        if (((IDictionary)data).Contains("figureurl1"))
                        {
                            figureurl1 = ((IDictionary)data)["figureurl1"].ToString();
                        }
                        string figureurl2 = "";
                        if (((IDictionary)data).Contains("figureurl2"))
                        {
                            figureurl2 = ((IDictionary)data)["figureurl2"].ToString();
                        }
                        string figureurlQQ1 = "";
                        if (((IDictionary)data).Contains("figureurlQQ1"))
                        {
                            figureurlQQ1 = ((IDictionary)data)["figureurlQQ1"].ToString();
                        }
                        string figureurlQQ2 = "";
                        if (((IDictionary)data).Contains("figureurlQQ2"))
                        {
                            figureurlQQ2 = ((IDictionary)data)["figureurlQQ2"].ToString();
                        }
                        string vip = "";
                        if (((IDictionary)data).Contains("vip"))
                        {
                            vip = ((IDictionary)data)["vip"].ToString();
                        }
                        float level = -1;
                        if (((IDictionary)data).Contains("level"))
                        {
                            level = float.Parse(((IDictionary)data)["level"].ToString());
                        }
                        bool isVip = false;
                        if (((IDictionary)data).Contains("isVip"))
                        {
                            isVip = System.Boolean.TrueString.Equals(((IDictionary)data)["isVip"].ToString(), StringComparison.InvariantCultureIgnoreCase) ? true : false;
                        }
                        long monthsOfVip = -1;
                        if (((IDictionary)data).Contains("monthsOfVip"))
                        {
                            monthsOfVip = long.Parse(((IDictionary)data)["monthsOfVip"].ToString());
                        }
                        string createTime = "";
                        if (((IDictionary)data).Contains("createTime"))
                        {
                            createTime = ((IDictionary)data)["createTime"].ToString();
                        }
                        string nameplateLevel = "";
                        if (((IDictionary)data).Contains("nameplateLevel"))
                        {
                            nameplateLevel = ((IDictionary)data)["nameplateLevel"].ToString();
                        }
                        profileList.Add(new NMWeChatProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel));
                    }
                }

                int oKcount = 0;
                ret = BribeZa.GetIntValue(ref res, ref oKcount);
                List<NMWeChatProfile> oKPprofileList = new List<NMWeChatProfile>();
                if (oKcount > 0)
                {
                    //make JsonData.
                    string oKListresFriendInfoList = null;
                    ret = BribeZa.GetStringValue(ref res, ref oKListresFriendInfoList);
                    JsonData oKnJsonDatas = JsonMapper.ToObject(oKListresFriendInfoList);
                    for (int i = 0; i < oKnJsonDatas.Count; i++)
                    {
                        IDictionary data = oKnJsonDatas[i] as IDictionary;
                        string userID = "";
                        if (((IDictionary)data).Contains("userID"))
                        {
                            userID = ((IDictionary)data)["userID"].ToString();
                        }
                        string nickname = "";
                        if (((IDictionary)data).Contains("nickname"))
                        {
                            nickname = ((IDictionary)data)["nickname"].ToString();
                        }
                        string gender = "";
                        if (((IDictionary)data).Contains("gender"))
                        {
                            gender = ((IDictionary)data)["gender"].ToString();
                        }
                        string figureurl = "";
                        if (((IDictionary)data).Contains("figureurl"))
                        {
                            figureurl = ((IDictionary)data)["figureurl"].ToString();
                        }
                        string figureurl1 = "";
                        if (((IDictionary)data).Contains("figureurl1"))
                        {
                            figureurl1 = ((IDictionary)data)["figureurl1"].ToString();
                        }
                        string figureurl2 = "";
                        if (((IDictionary)data).Contains("figureurl2"))
                        {
                            figureurl2 = ((IDictionary)data)["figureurl2"].ToString();
                        }
                        string figureurlQQ1 = "";
                        if (((IDictionary)data).Contains("figureurlQQ1"))
                        {
                            figureurlQQ1 = ((IDictionary)data)["figureurlQQ1"].ToString();
                        }
                        string figureurlQQ2 = "";
                        if (((IDictionary)data).Contains("figureurlQQ2"))
                        {
                            figureurlQQ2 = ((IDictionary)data)["figureurlQQ2"].ToString();
                        }
                        string vip = "";
                        if (((IDictionary)data).Contains("vip"))
                        {
                            vip = ((IDictionary)data)["vip"].ToString();
                        }
                        float level = -1;
                        if (((IDictionary)data).Contains("level"))
                        {
                            level = float.Parse(((IDictionary)data)["level"].ToString());
                        }
                        bool isVip = true;
                        if (((IDictionary)data).Contains("isVip"))
                        {
                            isVip = System.Boolean.TrueString.Equals(((IDictionary)data)["isVip"].ToString(), StringComparison.InvariantCultureIgnoreCase) ? true : false;
                        }
                        long monthsOfVip = -1;
                        if (((IDictionary)data).Contains("monthsOfVip"))
                        {
                            monthsOfVip = long.Parse(((IDictionary)data)["monthsOfVip"].ToString());
                        }
                        string createTime = "";
                        if (((IDictionary)data).Contains("createTime"))
                        {
                            createTime = ((IDictionary)data)["createTime"].ToString();
                        }
                        string nameplateLevel = "";
                        if (((IDictionary)data).Contains("nameplateLevel"))
                        {
                            nameplateLevel = ((IDictionary)data)["nameplateLevel"].ToString();
                        }
                        oKPprofileList.Add(new NMWeChatProfile(userID, nickname, gender, figureurl, figureurl1, figureurl2, figureurlQQ1,
                            figureurlQQ2, vip, level, isVip, monthsOfVip, createTime, nameplateLevel));
                    }
                }
                ((NMWeChat.RequestFriendsDelegate)handler).Invoke(result, profileList, oKPprofileList);
            }
        }
    }
    #endregion

    #region msdk 인터페이스
    public static string nm_msdk_getPayToken()
    {
        return _activityClass.CallStatic<string>("nm_msdk_getPayToken");
    }
    public static string nm_msdk_getPfKey()
    {
        return _activityClass.CallStatic<string>("nm_msdk_getPfKey");
    }
    public static string nm_msdk_getPf(string gameCustomInfo)
    {
        return _activityClass.CallStatic<string>("nm_msdk_getPf", gameCustomInfo);
    }
    #endregion

    #region game log 인터페이스
    public static void nm_log_sendGameLog(int logID, int detailID, string pcSeq, string jsonLogDataDic)
    {
        _activityClass.CallStatic("nm_log_sendGameLog", logID, detailID, pcSeq, jsonLogDataDic);
    }
    #endregion

    #region cipher 인터페이스
    public static string nm_cipher_encrypt(string cleartext, int cipherTypeNum)
    {
        return _activityClass.CallStatic<string>("nm_cipher_encrypt", cleartext, cipherTypeNum);
    }
    public static string nm_cipher_decrypt(string encrypted, int cipherTypeNum)
    {
        return _activityClass.CallStatic<string>("nm_cipher_decrypt", encrypted, cipherTypeNum);
    }
    #endregion
    #region util 인터페이스
    //TimeZone 얻기
    public static string nm_util_getTimeZone()
    {
        return _activityClass.CallStatic<string>("nm_util_getTimeZone");
    }
    //NMDeviceKey 얻기
    public static string nm_util_getNMDeviceKey()
    {
        return _activityClass.CallStatic<string>("nm_util_getNMDeviceKey");
    }
    #endregion
}
#endif //UNITY_ANDROID
