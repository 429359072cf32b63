using System.Collections.Generic;
using LitJson;

/// <summary>
/// 푸시 처리 클래스
/// </summary>
public class NMPush
{
    /// <summary>
    /// Callbacks of these types are stored in BribeZaController.sHandlerMap under a key from
    /// getHandlerNum. Only that int key is passed to the native call.
    /// </summary>
    public delegate void GetAllowPushNotificationDelegate(NMResult result, NMAllowPushNotification notice,
                                                          NMAllowPushNotification game,
                                                          NMAllowPushNotification nightNotice);

    public delegate void GetUsePushNotificationDelegate(NMResult result, bool use);

    public delegate void GetUsePushNotificationListDelegate(NMResult result, List<NMUsePush> usePushList);

    public delegate void GetWorldsAllowPushNotificationDelegate(NMResult result,
                                                                List<NMWorldAllowPushNotification>
                                                                    worldAllowPushNotificationList);

    public delegate void SendPushNotificationDelegate(NMResult result);

    public delegate void SetAllowPushNotificationDelegate(NMResult result);

    public delegate void SetUsePushNotificationDelegate(NMResult result);

    public delegate void SetWorldsAllowPushNotificationDelegate(NMResult result);

    /// <summary>
    /// 푸시 서버로 푸시 알림(Push Notification) 보내기
    /// </summary>
    /// <remarks>
    /// 푸시 서버로 푸시 알림(Push Notification)을 보낸다.
    /// </remarks>
    /// <param name="message">전송 메시지</param>
    /// <param name="playerIDList">수신자 플레이어 ID 리스트</param>
    /// <param name="callback">Callback 핸들러</param>
    public static void SendPushNotification(string message, List<string> playerIDList,
                                            SendPushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.SendPushNotification, message:" + message);

        // -1 means no callback: the native call still runs, but no handler is registered. The
        // handler is registered before the native call so it is already in the map when a reply
        // could arrive.
        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        // A null list is sent as an empty string, while an empty list is sent as "[]". The native
        // side therefore sees these two cases differently. For example, ["p1","p2"] is sent as the
        // JSON text ["p1","p2"].
        string playerIDs = "";
        if (playerIDList != null)
        {
            playerIDs = JsonMapper.ToJson(playerIDList);
        }

        BribeZaController.nm_push_sendPushNotification(message, playerIDs, callbackKey);
    }

    /// <summary>
    /// Same flow as the overload above, but notificationID is also passed to the native side.
    /// </summary>
    public static void SendPushNotification(string message, int notificationID, List<string> playerIDList,
                                            SendPushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.SendPushNotification, message:" + message + ", notificationID:" + notificationID);

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        string playerIDs = "";
        if (playerIDList != null)
        {
            playerIDs = JsonMapper.ToJson(playerIDList);
        }

        BribeZaController.nm_push_sendPushNotificationWithNotificationID(message, notificationID, playerIDs, callbackKey);
    }

    /// <summary>
    /// 푸시 서버로 푸시 알림 수신 설정 보기
    /// 
    /// @deprecated This method has been deprecated, Use Push.GetUsePushNotificationList instead.
    /// </summary>
    /// <remarks>
    /// 푸시 서버로 푸시 알림(Push Notification) 수신 설정을 보기한다.
    /// </remarks>
    /// <param name="callback">Callback 핸들러</param>
    [System.Obsolete]
    public static void GetUsePushNotification(GetUsePushNotificationDelegate callback)
    {
        // Follows the same register-then-call pattern. With no callback the request is still made,
        // but nothing receives its result.
        NMLog.Log("NMPush.GetUsePushNotification");

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }
        BribeZaController.nm_push_getUsePushNotification(callbackKey);
    }

    [System.Obsolete]
    public static void GetUsePushNotificationList(GetUsePushNotificationListDelegate callback)
    {
        NMLog.Log("NMPush.GetUsePushNotificationList");

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }
        BribeZaController.nm_push_getUsePushNotificationList(callbackKey);
    }

    /// <summary>
    /// 푸시 서버로 푸시 알림 수신 설정 하기
    /// 
    /// @deprecated This method has been deprecated, Use SetWorldsAllowPushNotification instead.
    /// </summary>
    /// <remarks>
    /// 푸시 서버로 푸시 알림(Push Notification) 수신 설정을 한다.
    /// </remarks>
    /// <param name="use">푸시 알림(Push Notification) 수신 설정 여부</param>
    /// <param name="callback">Callback 핸들러</param>
    [System.Obsolete]
    public static void SetUsePushNotification(bool use, SetUsePushNotificationDelegate callback)
    {
        // The log shows ON or OFF in place of the bool.
        NMLog.Log("NMPush.SetUsePushNotification, " + (use == true ? "ON" : "OFF"));

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        BribeZaController.nm_push_setUsePushNotification(use, callbackKey);
    }

    /// <summary>
    /// Same as the overload above, with notificationID also passed to the native side.
    /// </summary>
    [System.Obsolete]
    public static void SetUsePushNotification(bool use, int notificationID, SetUsePushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.SetUsePushNotification, " + (use == true ? "ON" : "OFF") + ", notificationID:" +
                  notificationID);

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        BribeZaController.nm_push_setUsePushNotificationWithNotificationID(use, notificationID, callbackKey);
    }

    /// <summary>
    /// 단말 푸시 알림(LocalPush Notification) 예약하기
    /// </summary>
    /// <remarks>
    /// 단말 푸시 알림(LocalPush Notification)을 예약한다.<br/>
    /// sec은 단말 푸시 알림이 동작하기까지의 시간(초)이며, message는 단말 푸시로 전달되는 메시지
    /// </remarks>
    /// <param name="sec">단말 푸시 알림 동작 시간(초)</param>
    /// <param name="message">단말로 전달되는 메시지</param>
    /// <param name="notificationID">푸시 ID</param>
    /// <param name="soundFileName">LocalPush Notification에 표시할 사운드 파일명</param>
    /// <param name="extras">단말 푸시 알림에 포함할 추가 데이터</param>
    /// <returns>예약된 단말 푸시 ID</returns>
    public static int SetLocalNotification(int sec, string message, int notificationID, string soundFileName,
                                           Dictionary<string, object> extras)
    {
        // Null extras are sent as an empty string, not "{}". Keys and values must be serialisable
        // by LitJson's JsonMapper.
        NMLog.Log("NMPush.SetLocalNotification");

        string extraJSON = "";
        if (extras != null)
        {
            extraJSON = JsonMapper.ToJson(extras);
        }

        // The value returned is the native ID for this scheduled notification. Pass it to
        // CancelLocalNotification to cancel.
        return BribeZaController.nm_push_setLocalNotification(sec, message, notificationID, soundFileName, extraJSON);
    }

    /// <summary>
    /// 단말 푸시 알림(LocalPush Notification) 예약 취소
    /// 
    /// @deprecated This method has been deprecated, Use Push.CancelLocalNotification instead.
    /// </summary>
    /// <remarks>
    /// 예약된 단말 푸시 알림(LocalPush Notification)을 취소한다.<br/>
    /// 이미 푸시가 발생한 경우는 수행되지 않는다.
    /// </remarks>
    /// <param name="localPushID">예약한 푸시의 ID를 입력</param>
    /// <returns>true/false 성공여부</returns>
    [System.Obsolete]
    public static bool CancleLocalNotification(int localPushID)
    {
        // Makes the same native call as CancelLocalNotification. The two differ only in the logged
        // text.
        NMLog.Log("NMPush.CancleLocalNotification");

        return BribeZaController.nm_push_cancelLocalNotification(localPushID);
    }

    /// <summary>
    /// 단말 푸시 알림(LocalPush Notification) 예약 취소
    /// 
    /// 예약된 단말 푸시 알림(LocalPush Notification)을 취소한다.<br />
    /// 이미 푸시가 발생한 경우는 수행되지 않는다.
    /// </summary>
    /// <param name="localPushID">예약한 푸시의 ID를 입력</param>
    /// <returns>true/false 성공여부</returns>
    public static bool CancelLocalNotification(int localPushID)
    {
        NMLog.Log("NMPush.CancelLocalNotification");

        return BribeZaController.nm_push_cancelLocalNotification(localPushID);
    }

    /// <summary>
    /// Action Push 수신 설정 하기
    /// </summary>
    /// <remarks>
    /// 액션(Action) Push 수신 설정을 한다.
    /// </remarks>
    /// <param name="notice">공지 수신 설정 여부</param>
    /// <param name="game">게임 이벤트 수신 설정 여부</param>
    /// <param name="nightNotice">야간 수신 동의</param>
    /// <param name="callback">Callback 핸들러</param>
    public static void SetAllowPushNotification(NMAllowPushNotification notice, NMAllowPushNotification game, NMAllowPushNotification nightNotice, SetAllowPushNotificationDelegate callback)
    {
        // The enum values are logged by name but sent as numbers.
        NMLog.Log("NMPush.SetAllowPushNotification, notice:" + notice + ", game:" + game + ", nightNotice:" + nightNotice);

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        // The enums are sent as ints, so the native side depends on the numeric values of
        // NMAllowPushNotification. Reordering or renumbering its members changes what is sent.
        BribeZaController.nm_push_setAllowPushNotification((int)notice, (int)game, (int)nightNotice, callbackKey);
    }

    /// <summary>
    /// Action Push 수신 설정 보기
    /// </summary>
    /// <remarks>
    /// 액션(Action) Push 수신 설정을 보기한다.
    /// </remarks>
    /// <param name="callback">Callback 핸들러</param>
    public static void GetAllowPushNotification(GetAllowPushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.GetAllowPushNotification");

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        BribeZaController.nm_push_getAllowPushNotification(callbackKey);
    }

    /// <summary>
    /// 월드/서버별 푸시 서버로 푸시 알림 수신 설정 하기
    /// </summary>
    /// <remarks>
    /// 월드/서버별로 푸시 서버로 푸시 알림(Push Notification) 수신 설정을 한다.
    /// </remarks>
    /// <param name="worldAllowPushNotificationList">월드/서버별 푸시 알림(Push Notification) 수신 설정 리스트</param>
    /// <param name="callback">Callback 핸들러</param>
    public static void SetWorldsAllowPushNotification(List<NMWorldAllowPushNotification> worldAllowPushNotificationList,
                                                      SetWorldsAllowPushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.SetWorldsAllowPushNotification");

        // The callback is registered even when the list is empty, so its key stays in the map.
        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        // Null and empty lists are both sent as an empty string. This differs from
        // SendPushNotification, where an empty list becomes "[]".
        string worldsJson = "";
        if (worldAllowPushNotificationList != null)
        {
            if (worldAllowPushNotificationList.Count > 0)
            {
                worldsJson = JsonMapper.ToJson(worldAllowPushNotificationList);
            }
        }

        BribeZaController.nm_push_setWorldsAllowPushNotification(worldsJson, callbackKey);
    }

    /// <summary>
    /// 월드/서버별 푸시 서버로 푸시 알림 수신 설정 보기
    /// </summary>
    /// <remarks>
    /// 월드/서버별로 푸시 서버로 푸시 알림(Push Notification) 수신 설정을 보기한다.
    /// </remarks>
    /// <param name="callback">Callback 핸들러</param>
    public static void GetWorldsAllowPushNotification(GetWorldsAllowPushNotificationDelegate callback)
    {
        NMLog.Log("NMPush.GetWorldsAllowPushNotification");

        int callbackKey = -1;
        if (callback != null)
        {
            callbackKey = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(callbackKey, callback);
        }

        BribeZaController.nm_push_getWorldsAllowPushNotification(callbackKey);
    }
}
