using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 멤버 세션에 대한 메서드 모음으로서 세션 생성 이후 얻게 되는 통합 ID(playerID), 게임별 토큰(GameToken)에 대하여
/// 게임별로 통계 분석을 하거나 UI를 표현하는 등의 기능을 처리 합니다.
/// </summary>
public class NMSession
{
    /// <summary>
    /// NMSession에 대한 객체 정보를 담고 있으며 삭제 전까지 NMSession의 메모리를 Keep 해 주는 스태틱 변수 입니다.
    /// </summary>
    private static NMSession sInstance = null;

    public delegate void SignInDelegate(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList);

    public delegate void SetChannelSignInDelegate(NMResult result, NMChannel channel);

    public delegate void ConnectToChannelDelegate(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList);

    public delegate void SelectChannelConnectOptionDelegate(NMResult result);

    public delegate void DisconnectFromChannelDelegate(NMResult result);

    public delegate void IssueOTPDelegate(NMResult result, string OTP, List<NMOTPAuthenticationHistory> OTPAuthenticationHistoryList);

    public delegate void RequestOTPInfoDelegate(NMResult result, NMOTPInfo OTPInfo, NMRestrictOTPInput restrictOTPInput);

    public delegate void CopyPlayerIDWithOTPDelegate(NMResult result, NMRestrictOTPInput restrictOTPInput);

    /// <summary>
    /// NMSession 클래스를 초기화하며 세션 생성을 하기 위한 메서드입니다. 이 메서드를 시작으로 
    /// NMSession 클래스에서 세션 관리 및 로그인 기능을 위한 다른 메서드를 모두 사용할 수 있게 됩니다.<br/>
    /// This methon will initialize the NMSession class. And Using the this method it can use all of NMSession class's method about
    /// The administration of session and Sign On.
    /// </summary>
    public static bool CreateSession()
    {
        Debug.Log("CreateSession");
        // Only the first successful call creates the instance. Later calls return false even
        // though a session exists. A failed native call leaves sInstance null, so the next call
        // tries again. Reading Controller.name creates the controller object if none exists yet.
        if (sInstance == null)
            if (BribeZaController.nm_session_createSession(BribeZa.Instance.Controller.name))
            {
                sInstance = new NMSession();
                return true;
            }

        return false;
    }

    /// <summary>
    /// NMSession 클래스 객체를 반환 합니다.
    /// </summary>
    /// <returns>NMSession 객체</returns>
    public static NMSession GetInstance()
    {
        // Null until CreateSession has succeeded, so callers must create the session before using
        // any instance method.
        return sInstance;
    }

    /// <summary>
    /// 통합 토큰을 이용하여 채널 서버에 접속하기 위한 로그인 예비 요청 메소드입니다.<br/>
    /// 로그인 성공 이후, 채널별 로그인을 위해 SetChannelSignIn 메서드를 호출해야 합니다.<br/>
    /// This method is to request a sign in.<br/>
    /// After sign in, call SetChannelSignIn method to sign in a each channel.
    /// </summary>
    public void SignIn(SignInDelegate callback)
    {
        NMLog.Log("Signing in");
        // -1 tells the native side that no callback is registered. The handler is added to the map
        // before the native call so a result arriving for this number can find it. Every request
        // method below repeats this pattern.
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_session_signIn(handlerNum);
    }

    /// <summary>
    /// 각 채널별로 로그인 요청하는 메서드입니다.<br/>
    /// This method is for signing in for each channel.
    /// </summary>
    public void SetChannelSignIn(SetChannelSignInDelegate callback)
    {
        NMLog.Log("Setting channel sign in");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_session_setChannelSignIn(handlerNum);
    }

    /// <summary>
    /// 지정한 채널 서버에 접속을 요청합니다.
    /// </summary>
    public void ConnectToChannel(NMChannel channel, ConnectToChannelDelegate callback)
    {
        NMLog.Log("Connecting to channel");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        // The channel is sent as its enum's integer value, so the managed and native enum values
        // must stay in step.
        BribeZaController.nm_session_connectToChannel((int)channel, handlerNum);
    }

    /// <summary>
    /// 연결 옵션을 선택하는 메서드입니다.<br/>
    /// 게임에서 상황별로 나누어 구현해야 할 필요가 있다면, 조건문을 활용하여 구현합니다.
    /// </summary>
    public void SelectChannelConnectOption(NMChannelConnectOption option, SelectChannelConnectOptionDelegate callback)
    {
        NMLog.Log("Selecting channel connect option");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        // Arguments are positional. Their order and the enum-to-int casts must match the native
        // signature.
        BribeZaController.nm_session_selectChannelConnectOption((int)option.Type, (int)option.Channel,
                                                                option.PlayerID, option.ChannelID, option.Region, handlerNum);
    }

    /// <summary>
    /// 채널을 닫는 옵션 입니다.
    /// </summary>
    public void DisconnectFromChannel(NMChannel channel, DisconnectFromChannelDelegate callback)
    {
        NMLog.Log("Disconnecting from channel");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_session_disconnectFromChannel((int)channel, handlerNum);
    }

    /// <summary>
    /// OTP 요청, generate OTP and Save to history
    /// </summary>
    public void IssueOTP(IssueOTPDelegate callback)
    {
        NMLog.Log("Issuing OTP");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_session_issueOTP(handlerNum);
    }


	/// <summary>
	/// OTP 정보 요청, load restrict OTP information from otp server and save to local
	/// </summary>
	public void RequestOTPInfo(string OTP, RequestOTPInfoDelegate callback)
    {
        NMLog.Log("Requesting OTP info");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        // The OTP string is passed as given, with no check for null or empty here.
        BribeZaController.nm_session_requestOTPInfo(OTP, handlerNum);
    }

    /// <summary>
    /// OTP를 이용하여 PlayerID 복사, request restrict OTP information with otp and copy player ID
    /// </summary>
    public void CopyPlayerIDWithOTP(string OTP, CopyPlayerIDWithOTPDelegate callback)
    {
        NMLog.Log("Copying Player ID with OTP");
        int handlerNum = -1;
        if (callback != null)
        {
            handlerNum = BribeZaController.getHandlerNum();
            BribeZaController.sHandlerMap.Add(handlerNum, callback);
        }
        BribeZaController.nm_session_copyPlayerIDWithOTP(OTP, handlerNum);
    }

    /// <summary>
    /// 현재 상태의 세션 캐시정보를 모두 초기화 하는 메서드<br/>
    /// 통합 토큰 및 타 채널 토큰 모두 초기화 이며 새롭게 로그인을 요청해야 합니다.
    /// </summary>
    public void ResetSession()
    {
        NMLog.Log("Resetting session");
        // Clears the player ID and the tokens, so SignIn must be run again before session data is
        // usable.
        BribeZaController.nm_session_resetSession();
    }

    /// <summary>
    /// 리전 값을 설정<br/>
    /// DEPRECATED!
    /// </summary>
    [System.ObsoleteAttribute]
    public void SetRegion(string region)
    {
        // Only logs; the region is not sent to the native side.
        NMLog.Log("Setting region");
    }

    /// <summary>
    /// 연결 정보 중에 리전 값을 반환합니다.
    /// </summary>
    /// <returns>리전 값</returns>
    public string GetRegion()
    {
        NMLog.Log("Getting region");
        return BribeZaController.nm_session_getRegion();
    }

    /// <summary>
    /// 연결 정보 중에 통합 ID를 반환합니다.
    /// </summary>
    /// <returns>통합 ID</returns>
    public string GetPlayerID()
    {
        NMLog.Log("Getting player ID");
        return BribeZaController.nm_session_getPlayerID();
    }

    /// <summary>
    /// 연결 정보 중에 게임 토큰 값을 반환합니다.
    /// </summary>
    /// <returns>게임 토큰 값</returns>
    public string GetGameToken()
    {
        NMLog.Log("Getting game token");
        return BribeZaController.nm_session_getGameToken();
    }

    /// <summary>
    /// 인증어 유형(APIKey, PublicKey, MKey)에 따라 관련 Cipher 데이터를 반환합니다.
    /// </summary>
    /// <param name="cipherType">인증어 유형</param>
    /// <returns>관련 Cipher 객체</returns>
    public NMCipher GetCipherData(NMCipherType cipherType)
    {
        NMLog.Log("Getting cipher data by cipher type: " + cipherType);

        string source = null;
        // The native side returns a ';'-delimited record (type, then two length-prefixed strings),
        // or null when there is no data.
        source = BribeZaController.nm_session_getCipherData((int)cipherType);
        if (source == null)
            return null;

        int resInt = 0;
        string resString1 = null;
        string resString2 = null;

        // Each call consumes its field from the front of source, so the order int, string, string
        // must match the record. Results are not checked, so a missing field stays 0 or null.
        // Example: "2;3;abc;0;;" yields type 2, "abc" and null, because empty strings become null.
        bool getIntReult = BribeZa.GetIntValue(ref source, ref resInt);
        bool getString1Result = BribeZa.GetStringValue(ref source, ref resString1);
        bool getString2Result = BribeZa.GetStringValue(ref source, ref resString2);

        NMCipher cipher = new NMCipher((NMCipherType)resInt, resString1, resString2);
        return cipher;
    }

    /// <summary>
    /// 채널 ID 값을 반환합니다.
    /// </summary>
    /// <param name="channel">연결하고 있는 채널</param>
    /// <returns>채널 ID 값</returns>
    public string GetChannelID(NMChannel channel)
    {
        NMLog.Log("Getting channel ID with channel: " + channel);
        return BribeZaController.nm_session_getChannelID((int)channel);
    }

    /// <summary>
    /// 국가 코드 값을 반환합니다.
    /// </summary>
    /// <returns>국가 코드</returns>
    public string GetCountryCode()
    {
        NMLog.Log("Getting country code");
        return BribeZaController.nm_session_getCountryCode();
    }

    /// <summary>
    /// 가입시 지정한 국가코드 값을 반환합니다.
    /// </summary>
    /// <returns>가입시 지정한 국가코드</returns>
    public string GetJoinedCountryCode()
    {
        NMLog.Log("Getting joined country code");
        return BribeZaController.nm_session_getJoinedCountryCode();
    }

    /// <summary>
    /// Public IP 값을 반환합니다.
    /// </summary>
    /// <returns>Public IP</returns>
    public string GetIPAddress()
    {
        NMLog.Log("Getting IP address");
        return BribeZaController.nm_session_getIPAddress();
    }

    /// <summary>
    /// 인게임 World를 설정합니다.
    /// </summary>
    /// <param name="worldID">인게임에서 사용될 World ID</param>
    public void SetWorld(string worldID)
    {
        NMLog.Log("Setting World with world ID: " + worldID);
        // worldID is passed unchanged; RemoveWorld clears the stored value.
        BribeZaController.nm_session_setWorld(worldID);
    }

    /// <summary>
    /// 인게임 World를 반환합니다.
    /// </summary>
    /// <returns>인게임 World</returns>
    public string GetWorld()
    {
        NMLog.Log("Getting world");
        return BribeZaController.nm_session_getWorld();
    }

    /// <summary>
    /// 인게임 World 정보를 삭제합니다.
    /// </summary>
    public void RemoveWorld()
    {
        NMLog.Log("Removing world");
        BribeZaController.nm_session_removeWorld();
    }
}
