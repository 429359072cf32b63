/*
 * Keeps one chat-server session for the game client: it connects through a ChatWrapper, signs in,
 * joins a public channel tied to the player's language and, when the account has a guild, the
 * guild room. Each server response is deserialized by its handler and passed to HandleError, which
 * branches on the message id to pick the next step. Sign-in leads to a channel join, a channel
 * join leads to a guild join, and a channel leave leads to a rejoin. Incoming lines are queued by
 * the handlers and handed to ChatManager from Update one per frame, and outgoing lines queued by
 * OnSendMessage are sent from Update one per frame per queue while connected. Init must run before
 * ConnectServer so the handlers are registered; ForRestart closes the connection and resets the
 * session but keeps the registered handlers.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using Common;

using marble.gsf.chatting;

using UnityEngine;
using marble.gsf.error;
using marble.crypto;
using marble.gsf.protocol;

using marble.gsf.chatting.protocol;
using marble.gsf.chatting.error;

using App.StaticHolders;

/// <summary>
/// All session state is kept in instance fields, except m_eCurrentLangCode, which is static and is
/// read by every channel-number conversion.
/// </summary>
public class ChatNetworkInstance : SingletonTemplate<ChatNetworkInstance>
{
    // 라이브러리 사용전 한번 초기화 Flag
    private bool m_bInitializeLibrary = false;

    // 웹 서버 접속 IP 및 PORT 정보 구하기 관련
    private string m_strPlayerId = string.Empty;
    /// <summary>
    /// Chooses which of two StringTable values is sent as the sign-in api_key: the editor value
    /// when Settings.USE_CHATTING_DEV is on, otherwise the build value.
    /// </summary>
    private string API_KEY
    {
        get
        {
            if (Settings.USE_CHATTING_DEV)
            {
                return GAME_CODE_EDITOR;
            }

            return GAME_CODE_BUILD;
        }
    }
    /// <summary>
    /// The chat server's address as a setting: when set (the environment's CHAT_SERVER_HOST, or a run setting this
    /// field, e.g. 127.0.0.1) it replaces the address from StringTable; PORT likewise from CHAT_SERVER_PORT.
    /// </summary>
    public static string CHAT_SERVER_ADDRESS = Environment.GetEnvironmentVariable("CHAT_SERVER_HOST");
    /// <summary>
    /// Resolves the host handed to Connect. A non-empty CHAT_SERVER_ADDRESS wins outright;
    /// otherwise the StringTable host is used, with a second StringTable entry put in front of it
    /// only in dev mode.
    /// </summary>
    private string ADDRESS
    {
        get
        {
            if (!string.IsNullOrEmpty(CHAT_SERVER_ADDRESS))
                return CHAT_SERVER_ADDRESS;
            string chatSvr = (Settings.USE_CHATTING_DEV) ? StringTable.Get(50420) : string.Empty;
            return chatSvr + StringTable.Get(114365);
        }
    }
    private static string GAME_CODE_EDITOR = StringTable.Get(114105);
    private static string GAME_CODE_BUILD = StringTable.Get(114235);
    /// <summary>
    /// Parsed once, when the static fields are first set up; a missing or non-numeric
    /// CHAT_SERVER_PORT falls back to 65051.
    /// </summary>
    public static int PORT = int.TryParse(Environment.GetEnvironmentVariable("CHAT_SERVER_PORT"), out int nChatPort) ? nChatPort : 65051;
    /// <summary>
    /// Passed to Connect as the idle time; when nothing has been sent for that long, the wrapper
    /// calls OnIdleRes, which sends a ping.
    /// </summary>
    private static int IDLE_TIME_SEC = 30;

    /// <summary>
    /// Rebuilt around ADDRESS on each read, so it follows any later change to CHAT_SERVER_ADDRESS.
    /// </summary>
    public string NOTIFY_ADDRESS { get { return StringTable.Get(11148) + ADDRESS + StringTable.Get(114410); } }

    /// <summary>
    /// GetRealChannel clamps to the same 1..500 range using literal values, so these bounds and
    /// that check have to be changed together.
    /// </summary>
    public static int MIN_CHANNEL_NO = 1;
    public static int MAX_CHANNEL_NO = 500;
    public static int MIN_REGION_CHANNEL_NO = 2001;
    public static int MAX_REGION_CHANNEL_NO = 3000;
    private static string GAME_TOKEN = StringTable.Get(22321);
    /**************************************************/
    //Chat Library
    private ChatWrapper m_cWrapper = new ChatWrapper();
    private System.Random m_cRandom = new System.Random();
    private bool m_bConnected = false;
    public bool IS_CONNECTED {  get { return m_bConnected; } }

    private bool m_bSignIn = false;
    public bool IS_SIGNIN_SERVER { get { return m_bSignIn; } }

    /// <summary>
    /// Raised when the server rejects sign-in and cleared when sign-in succeeds; this class only
    /// reports it through NEED_RETRY_SIGNIN and does not retry on its own.
    /// </summary>
    private bool m_bRetrySignIn = false;
    public bool NEED_RETRY_SIGNIN { get { return m_bRetrySignIn; } }

    /// <summary>
    /// Set when a channel join succeeds; Update clears it and tells ChatManager about the new
    /// channel once.
    /// </summary>
    private bool m_bChannelChanged = false;
    /// <summary>
    /// Holds the server-side channel number (language code × 500 + local number), not the number
    /// the user picked; -1 means nothing has been joined yet.
    /// </summary>
    private int m_nCurrentChannel = -1;
    /// <summary>
    /// After a successful leave, a stored value at or below this one skips the automatic rejoin of
    /// channel 1; the starting value of -1 is above it, so it leads to channel 1.
    /// </summary>
    private readonly int RESET_CHANNEL = -10000;

    private bool m_bGuildChannelIn = false;
    public bool IS_GUILD_CHANNEL_IN { get { return m_bGuildChannelIn; } }

    /// <summary>
    /// Filled by the response handlers and drained by Update into ChatManager, one message per
    /// frame.
    /// </summary>
    private Queue<sChatDelegateInfo> m_lTransferMsg = new Queue<sChatDelegateInfo>();
    /// <summary>
    /// Outgoing lines wait here until Update sends them; both outgoing queues are cleared on
    /// disconnect, so lines not yet sent are dropped.
    /// </summary>
    private Queue<string> m_lNormalChat = new Queue<string>();
    private Queue<string> m_lGuildChat = new Queue<string>();


    /// <summary>
    /// Format strings loaded in InitializeVars; the channel one takes the language name and the
    /// local channel number.
    /// </summary>
    string m_strChannelIn;
    string m_strGuildChannelIn;

    /// <summary>
    /// True between a channel switch requested by the user and the result of that join, so only
    /// that join posts a channel-in line to the chat.
    /// </summary>
    bool m_bUserChannelChange = false;

    /// <summary>
    /// Set in Start; every real-channel calculation multiplies its integer value by 500, so it must
    /// match the language used when the current channel was joined.
    /// </summary>
    public static COMMONTYPE.eLangCode m_eCurrentLangCode;

    /**************************************************/
    // =========================================================
	// Unity Methods
    // =========================================================
    void Start()
	{
        m_eCurrentLangCode = Common.Util.GetCurrenLangagueCode();
    }

    public void Init(params object[] _arglist)
    {
        Debug.Log(StringTable.Get(114477));

        // Session state is reset before the one-time library setup, and only after both does the
        // in-order sequence move on to its LOGIN step.
        InitializeVars();
        Initialize();


        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN);
    }

    /// <summary>
    /// Resets the session to not connected, not signed in, no channel and no player id, and reloads
    /// the two format strings; the queues, the retry flag and the registered handlers are left as
    /// they are.
    /// </summary>
    private void InitializeVars()
    {
        m_strChannelIn = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(114661));
        m_strGuildChannelIn = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(114714));

        m_strPlayerId = string.Empty;
        // With -1 here, the next successful sign-in joins channel 1 instead of rejoining a stored
        // one.
        m_nCurrentChannel = -1;

        m_bConnected = false;
        m_bSignIn = false;
        m_bChannelChanged = false;
        m_bGuildChannelIn = false;

        m_bUserChannelChange = false;
    }

    // =========================================================
	// Custom Methods
    // =========================================================
    void Initialize()
    {
        // 1. 라이브러리 초기화
        if(m_bInitializeLibrary)
        {
            // Handlers are registered once per wrapper; without this check, a second Init would
            // add every dispatch delegate again.
            return;
        }

        Debug.Log(StringTable.Get(114767));
        // Connection life-cycle callbacks: the connect result, a disconnect, the idle timeout and
        // the library's log output.
        m_cWrapper.SetConnectedDelegate(OnConnectedRes);
        m_cWrapper.SetDisconnectedDelegate(OnDisconnectedRes);
        m_cWrapper.SetIdleDelegate(OnIdleRes);
        m_cWrapper.SetLogDelegate(OnLog);

        // 2. 통신을 목적으로 하는 Delegate 설정 및 프로토콜 등록
        m_cWrapper.AddDispatchDelegate(OnPingRes, CipherType.NONE, HMACType.HMAC_NONE, new marble.gsf.chatting.protocol.ping_res());
        m_cWrapper.AddDispatchDelegate(OnSignInRes, CipherType.NONE, HMACType.HMAC_NONE, new signin_res());
        m_cWrapper.AddDispatchDelegate(OnChannelChattingJoinRes, CipherType.NONE, HMACType.HMAC_NONE, new channel_chatting_room_join_res());
        m_cWrapper.AddDispatchDelegate(OnChannelChattingChatRes, CipherType.NONE, HMACType.HMAC_NONE, new channel_chatting_room_chatting_res());
        m_cWrapper.AddDispatchDelegate(OnChannelChattingChatNotify, CipherType.NONE, HMACType.HMAC_NONE, new channel_chatting_room_chatting_ntf());
        m_cWrapper.AddDispatchDelegate(OnChannelChattingLeaveRes, CipherType.NONE, HMACType.HMAC_NONE, new channel_chatting_room_leave_res());

        m_cWrapper.AddDispatchDelegate(OnGuildChattingJoinRes, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_join_res());
        m_cWrapper.AddDispatchDelegate(OnGuildChattingJoinNotify, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_join_ntf());
        m_cWrapper.AddDispatchDelegate(OnGuildChattingChatRes, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_chatting_res());
        m_cWrapper.AddDispatchDelegate(OnGuildChattingChatNotify, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_chatting_ntf());
        m_cWrapper.AddDispatchDelegate(OnGuildChattingLeaveRes, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_leave_res());
        m_cWrapper.AddDispatchDelegate(OnGuildChattingLeaveNotify, CipherType.NONE, HMACType.HMAC_NONE, new guild_chatting_room_leave_ntf());

        m_cWrapper.AddDispatchDelegate(OnZoneChattingJoin, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_join_res());
        m_cWrapper.AddDispatchDelegate(OnZoneChattingJoinNtf, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_join_ntf());
        m_cWrapper.AddDispatchDelegate(OnZoneChattingChat, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_chatting_res());
        m_cWrapper.AddDispatchDelegate(OnZoneChattingChatNtf, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_chatting_ntf());
        m_cWrapper.AddDispatchDelegate(OnZoneChattingLeave, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_leave_res());
        m_cWrapper.AddDispatchDelegate(OnZoneChattingLeaveNtf, CipherType.NONE, HMACType.HMAC_NONE, new zone_chatting_room_leave_ntf());


        m_cWrapper.AddDispatchDelegate(OnMultiChattingInvite, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_invite_res());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingInviteNtf, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_invite_ntf());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingAccept, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_accept_res());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingAcceptNtf, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_accept_ntf());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingChat, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_chatting_res());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingChatNtf, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_chatting_ntf());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingLeave, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_leave_res());
        m_cWrapper.AddDispatchDelegate(OnMultiChattingLeaveNtf, CipherType.NONE, HMACType.HMAC_NONE, new multi_chatting_room_leave_ntf());

        m_cWrapper.AddDispatchDelegate(OnWhisper, CipherType.NONE, HMACType.HMAC_NONE, new whisper_res());
        m_cWrapper.AddDispatchDelegate(OnWhisperNtf, CipherType.NONE, HMACType.HMAC_NONE, new whisper_ntf());

        m_cWrapper.AddDispatchDelegate(OnNotificationNotify, CipherType.NONE, HMACType.HMAC_NONE, new notification_ntf());
                
        // Set only after all registrations are done; ForRestart does not clear it, so a restart
        // reuses these handlers.
        m_bInitializeLibrary = true;
    }

    public void OnZoneChattingJoin(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnZoneChattingJoinNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnZoneChattingChat(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnZoneChattingChatNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnZoneChattingLeave(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnZoneChattingLeaveNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        
    }


    public void OnMultiChattingInvite(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingInviteNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingAccept(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingAcceptNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingChat(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingChatNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingLeave(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnMultiChattingLeaveNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }


    public void OnWhisper(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    public void OnWhisperNtf(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {

    }

    /// <summary>
    /// Runs each frame. It passes at most one received line to ChatManager even while disconnected;
    /// then, only while connected, it reports a pending channel change and sends at most one queued
    /// normal line and one queued guild line.
    /// </summary>
    void Update()
    {
        
        if (m_lTransferMsg != null)
        {
            if (m_lTransferMsg.Count > 0)
            {
                sChatDelegateInfo sInfo = m_lTransferMsg.Dequeue();

                SingletonTemplate<ChatManager>.Instance.NewAddContent(sInfo.m_strMsg);
            }
        }
        
        if(IS_CONNECTED == false)
        {
            return;
        }

        if(m_bChannelChanged == true)
        {
            m_bChannelChanged = false;

            // m_nCurrentChannel is the server-side number here, e.g. 1007 rather than 7.
            SingletonTemplate<ChatManager>.Instance.ChannelChanged(m_nCurrentChannel);
        }

        if(m_lNormalChat.Count > 0)
        {
            string strChat = m_lNormalChat.Dequeue();
            // Normal lines go to whichever public channel the server has this user in; a
            // not-joined error comes back through HandleError, which rejoins.
            bool bResult = ChannelChattingChat(strChat);
        }

        if (m_lGuildChat.Count > 0)
        {
            string strChat = m_lGuildChat.Dequeue();
            bool bResult = GuildChattingChat(strChat);
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // Connection LifeCycle
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    public void ConnectServer()
    {
        // Only starts the connection; the result arrives later in OnConnectedRes, which sets
        // IS_CONNECTED and signs in if a player id is already stored.
        bool bRet = m_cWrapper.Connect(ADDRESS, PORT, IDLE_TIME_SEC);
    }

    // Delegate
    private void OnConnectedRes(GSFErrorCode _errorCode)
    {
        // Zero means success; for any other code nothing changes and IS_CONNECTED stays false.
        if (_errorCode == 0)
        {
            /* 서버와 연결 성공, 로그인 시도 등을 할 수 있다. */
            Debug.Log(StringTable.Get(114907) + ADDRESS + StringTable.Get(115002) + PORT + StringTable.Get(115021) + _errorCode.ToString());

            m_bConnected = true;            
            // A stored id means SignIn has run before, so after a reconnect the session signs in
            // again with the same id without the caller asking.
            if(m_strPlayerId.Length > 0)
            {
                SignIn(m_strPlayerId);
            }
        }
    }

    /// <summary>
    /// Keeps m_nCurrentChannel and m_strPlayerId, so the next successful connect signs in and
    /// rejoins the same channel.
    /// </summary>
    private void OnDisconnectedRes(GSFErrorCode _errorCode)
    {
        m_bConnected = false;
        m_bGuildChannelIn = false;
        m_bSignIn = false;

        m_lNormalChat.Clear();
        m_lGuildChat.Clear();

        Debug.Log(StringTable.Get(115050));
        /* 서버와 연결 종료가 된 상태에서 응답에 대한 처리.*/
    }

    private void OnIdleRes()
    {
        /* 서버와 연결 성공 후 (설정된) 특정 시간 동안 Packet 을 보내지 않을 때 호출*/
        bool bResult = Ping();
    }

    public void OnLog(string logMessage, ChatWrapper.LogLevel logLevel)
    {
        Debug.Log(string.Format(StringTable.Get(115075), logLevel.ToString(), logMessage));
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    //	Ping
    //////////////////////////////////////////////////////////////////////////////////////////////////////
	private bool Ping()
	{
		ping_req cReq = new ping_req();
        // The request carries no fields; its reply goes through OnPingRes to HandleError, which
        // only logs it.
        return m_cWrapper.SendMessage<ping_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    // Delegate
    private void OnPingRes(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        marble.gsf.chatting.protocol.ping_res cRes = new marble.gsf.chatting.protocol.ping_res();
        // The nested error_code object is created before deserializing, as in every response
        // handler here, and HandleError reads its value afterwards.
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

	//////////////////////////////////////////////////////////////////////////////////////////////////////
	//	Sign In
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	public void SignIn(string _strID)
	{
        // Stored before sending, so OnConnectedRes can repeat the sign-in after a reconnect.
        m_strPlayerId = _strID;

        // The token is SDKManager.GAME_TOKEN as ASCII bytes, not this class's own GAME_TOKEN
        // field; the game code comes from Settings and the key from API_KEY.
        byte[] tokenBytes = Encoding.ASCII.GetBytes(SDKManager.GAME_TOKEN);
		bool bRet = SignInToChatting(_strID, ref tokenBytes, Settings.GAMECODE, API_KEY);
    }

    private bool SignInToChatting(string _strID, ref byte[] _strUserToken, string _strGameCode, string _strAPIKey)
    {
        signin_req cReq = new signin_req();
        cReq.user_id = _strID;
        cReq.user_token = _strUserToken;
        cReq.game_code = _strGameCode;
        cReq.api_key = _strAPIKey;

        // Only sends the request; the outcome arrives in OnSignInRes and is acted on in
        // HandleError.
        return m_cWrapper.SendMessage<signin_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    private void OnSignInRes(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        signin_res cRes = new signin_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    /// <summary>
    /// Maps a language and a local channel number to the server's channel number. A number outside
    /// 1..500 becomes 1, and then the language code's integer value times 500 is added. With code
    /// 2, channel 7 gives 1007, and channel 0 or 501 gives 1001; HandleError undoes this by
    /// subtracting code × 500.
    /// </summary>
    public int GetRealChannel(COMMONTYPE.eLangCode _eLangCode, int _nChannelNo)
    {
        if(_nChannelNo < 1 || _nChannelNo > 500)
        {
            _nChannelNo = 1;
        }

        int nCode = (int)_eLangCode;
        nCode *= 500;

        return nCode + _nChannelNo;
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // Channel
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    public void ChannelChattingJoinFromUser(int _nChannelNo)
    {
        if (IS_CONNECTED == false)
        {
            return;
        }

        // Asking for the channel already joined does nothing. Otherwise the switch is done by
        // leaving first, and the leave's success in HandleError joins the target.
        int nRealChannel = GetRealChannel(m_eCurrentLangCode, _nChannelNo);
        if (m_nCurrentChannel == nRealChannel)
        {
            return;
        }

        // Marks the coming join as requested by the user, so its success posts the channel-in
        // line.
        m_bUserChannelChange = true;

        // Stored before the leave is sent, because the handling of the leave reply reads the
        // target from here.
        m_nCurrentChannel = nRealChannel;
        bool bLeaveResult = ChannelChattingLeave(false);
    }

    /// <summary>
    /// Takes a local channel number and converts it. m_nCurrentChannel is updated before any reply,
    /// so the number stays stored even if the join fails, and the full-channel retry in HandleError
    /// relies on this.
    /// </summary>
    private bool ChannelChattingJoin(int _nChannelNo)
    {
        if(IS_CONNECTED == false)
        {
            return false;
        }

        int nRealChannel = GetRealChannel(m_eCurrentLangCode, _nChannelNo);     
        m_nCurrentChannel = nRealChannel;


        channel_chatting_room_join_req cReq = new channel_chatting_room_join_req();
        cReq.channel_no = nRealChannel;
        return m_cWrapper.SendMessage<channel_chatting_room_join_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    // Delegate
    private void OnChannelChattingJoinRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        Debug.Log(StringTable.Get(115130));

        channel_chatting_room_join_res cRes = new channel_chatting_room_join_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // Chat
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    public void OnSendMessage(eMsgType _eChatType ,string _strMsg)
    {
        // Lines given while disconnected are dropped, not queued.
        if (IS_CONNECTED == false)
        {
            return;
        }

        if (_eChatType == eMsgType.GUILD)
        {
            // Queued here, not sent: Update sends at most one line per queue per frame.
            m_lGuildChat.Enqueue(_strMsg);
        }
        else //_eChatType == eMsgType.ALIVE  || _eChatType == eMsgType.NPC 이 두기 포함 이전에있어여 할건 다 보낼수있도록 노멀로 전송한다.
        {
            m_lNormalChat.Enqueue(_strMsg);
        }
    }

    /// <summary>
    /// The request names no channel; the server sends the line to the channel this user is
    /// currently in.
    /// </summary>
    public bool ChannelChattingChat(string _strMsg)
    {
        channel_chatting_room_chatting_req cReq = new channel_chatting_room_chatting_req();
        cReq.chatting_msg = new chatting_message();
        cReq.chatting_msg.payload = _strMsg;
        return m_cWrapper.SendMessage<channel_chatting_room_chatting_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    private void OnChannelChattingChatRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        channel_chatting_room_chatting_res cRes = new channel_chatting_room_chatting_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    private void OnChannelChattingChatNotify(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        channel_chatting_room_chatting_ntf cRes = new channel_chatting_room_chatting_ntf();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());

        // Chatting passes the raw payload on. System and notification messages are wrapped as a
        // system alert or a system notification. Admin and any other type are ignored.
        switch (cRes.chatting_msg.message_type)
        {
            case message_type.message_type_chatting:
                {
                    // Plain chat is passed on with its sender id and raw payload, with no
                    // ChatPacketChunk wrapping.
                    m_lTransferMsg.Enqueue(new sChatDelegateInfo(cRes.from_user_id, cRes.chatting_msg.payload));
                }
                break;
            case message_type.message_type_system:   //SYSTEM.ALERT
                {
                    ChatPacketChunk cPacket = new ChatPacketChunk(eMsgType.SYSTEM_ALERT);
                    cPacket.SetNormalMsgOfAnother(cRes.from_user_id, cRes.chatting_msg.payload);

					sChatDelegateInfo sInfo = new sChatDelegateInfo();
					sInfo.m_strID = cRes.from_user_id;
					// The queued text is the wrapped message from GetMsg, not the raw payload.
					sInfo.m_strMsg = cPacket.GetMsg();
                    m_lTransferMsg.Enqueue(sInfo);
                }
                break;
            case message_type.message_type_notification:    //SYSTEM.NOTIFICATION
                {
                    ChatPacketChunk cPacket = new ChatPacketChunk(eMsgType.SYSTEM_NOTIFICATION);
                    cPacket.SetNormalMsgOfAnother(cRes.from_user_id, cRes.chatting_msg.payload);

					sChatDelegateInfo sInfo = new sChatDelegateInfo();
					sInfo.m_strID = cRes.from_user_id;
					sInfo.m_strMsg = cPacket.GetMsg();
					m_lTransferMsg.Enqueue(sInfo);
                }
                break;
            case message_type.message_type_admin: //현재 미사용
                {
                }
                break;
        }
    }

    /// <summary>
    /// Unless forced, it sends nothing and returns false while m_nCurrentChannel is negative,
    /// meaning no channel is recorded.
    /// </summary>
    public bool ChannelChattingLeave(bool _bForce = false)
    {
        if (m_nCurrentChannel < 0 && _bForce == false)
        {
            return false;
        }

        channel_chatting_room_leave_req cReq = new channel_chatting_room_leave_req();
        // The request names no channel; the server leaves the current one, and the reply drives
        // the rejoin in HandleError.
        return m_cWrapper.SendMessage<channel_chatting_room_leave_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    // Delegate
    private void OnChannelChattingLeaveRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        channel_chatting_room_leave_res cRes = new channel_chatting_room_leave_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // Guild Branch
    //////////////////////////////////////////////////////////////////////////////////////////////////////

    //----Guild Chat

    public bool GuildChattingJoin(string guildName)
    {
        guild_chatting_room_join_req cReq = new guild_chatting_room_join_req();
        // HandleError passes the account's guildSeq here as a decimal string.
        cReq.guild_id = guildName;
        return m_cWrapper.SendMessage<guild_chatting_room_join_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    public void OnGuildChattingJoinRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_join_res cRes = new guild_chatting_room_join_res();
        cRes.error_code = new error_code();
        // The room info object is created ahead of deserializing, along with error_code.
        cRes.guild_chatting_room_info = new guild_chatting_room_info();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    public void OnGuildChattingJoinNotify(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_join_ntf cRes = new guild_chatting_room_join_ntf();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        // Join notices are only logged with the member count; nothing reaches the chat view.
        Debug.Log(StringTable.Get(115179) + cRes.from_user_id + StringTable.Get(115230) + cRes.guild_chatting_room_info.current_joined_member_count);
    }

    public bool GuildChattingChat(string message)
    {
        guild_chatting_room_chatting_req cReq = new guild_chatting_room_chatting_req();
        cReq.chatting_msg = new chatting_message();
        cReq.chatting_msg.payload = message;
        return m_cWrapper.SendMessage<guild_chatting_room_chatting_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    public void OnGuildChattingChatRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_chatting_res cRes = new guild_chatting_room_chatting_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    public void OnGuildChattingChatNotify(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_chatting_ntf cRes = new guild_chatting_room_chatting_ntf();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        // Guild lines are queued with their sender and raw payload, the same way as plain channel
        // chat, so Update shows them through ChatManager.
        m_lTransferMsg.Enqueue(new sChatDelegateInfo(cRes.from_user_id, cRes.chatting_msg.payload));
        Debug.Log(StringTable.Get(115265) + cRes.from_user_id + StringTable.Get(115322) + cRes.chatting_msg.payload);
    }

    public bool GuildChattingLeave()
    {
        guild_chatting_room_leave_req cReq = new guild_chatting_room_leave_req();
        return m_cWrapper.SendMessage<guild_chatting_room_leave_req>((int)cReq.msgid, 0, ref cReq, new ChattingProtocol_Unity_Serializer());
    }

    public void OnGuildChattingLeaveRes(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_leave_res cRes = new guild_chatting_room_leave_res();
        cRes.error_code = new error_code();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        HandleError(cRes.msgid, cRes.error_code);
    }

    public void OnGuildChattingLeaveNotify(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        guild_chatting_room_leave_ntf cRes = new guild_chatting_room_leave_ntf();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());
        // Leave notices, like join notices, are only logged.
        Debug.Log(StringTable.Get(115347) + cRes.from_user_id + StringTable.Get(115406) + cRes.guild_chatting_room_info.current_joined_member_count);
    }

    //----Notification
    public void OnNotificationNotify(marble.gsf.protocol.GSFMessage gsfMessage, marble.gsf.error.GSFErrorCode gsfErrorCode)
    {
        notification_ntf cRes = new notification_ntf();
        ChatWrapper.Deserialize_Proto(ref cRes, gsfMessage.payload, new ChattingProtocol_Unity_Serializer());

        ChatPacketChunk cPacket = new ChatPacketChunk(eMsgType.SYSTEM_NOTIFICATION);
        // Server notifications carry no sender, so an empty id is used and the line is wrapped as
        // a system notification.
        cPacket.SetNormalMsgOfAnother(string.Empty, cRes.chatting_msg.payload);

        Debug.Log(StringTable.Get(115441) + cRes.chatting_msg.payload);

        m_lTransferMsg.Enqueue(new sChatDelegateInfo(string.Empty,cPacket.GetMsg()));
    }

    /// <summary>
    /// The shared last step of every response handler. It logs the result, then uses the message id
    /// to choose what to do next, so it holds the session's step-by-step flow. Success and failure
    /// are handled in separate branches below.
    /// </summary>
    private void HandleError(MsgId _msgID, error_code _errorCode)
    {
        var code = (chatting_error_code)_errorCode.value;
        if (code == chatting_error_code.err_success)
        {
            Debug.Log(StringTable.Get(115488) + _msgID.ToString() + StringTable.Get(115531) + (chatting_error_code)_errorCode.value);
            // After sign-in, a stored channel is rejoined by turning the real number back into a
            // local one. With code 2 and 1007 stored, channel 7 is joined; with -1 stored, channel
            // 1 is joined.
            if (_msgID == MsgId.SIGNIN_RES)
            {
                if(m_nCurrentChannel > 0)
                {
                    int nRealChannel = m_nCurrentChannel - (int)m_eCurrentLangCode*500;
                    bool bRet = ChannelChattingJoin(nRealChannel);
                }
                else
                {
                    bool bRet = ChannelChattingJoin(1);
                }
                // Marked as signed in right after the join is sent, without waiting for the join
                // reply.
                m_bSignIn = true;
                m_bRetrySignIn = false;
            }
            else if (_msgID == MsgId.CHANNEL_CHATTING_ROOM_JOIN_RES)
			{
                Debug.Log(StringTable.Get(115540) + m_nCurrentChannel);
                // Only a join started by ChannelChattingJoinFromUser posts this line; joins made
                // after sign-in, after a leave or after an error stay silent.
                if (m_bUserChannelChange)
                {
                    ChatPacketChunk result = new ChatPacketChunk(eMsgType.SYSTEM_CLIENT_SELF);
                    int nRealChannel = m_nCurrentChannel - (int)m_eCurrentLangCode * 500;
                    // The line shows the local number: with code 2 and 1007 stored, it shows 7.
                    result.SetNormalMsgOfAnother(string.Empty, string.Format(m_strChannelIn, StringEnum.GetStringValue(m_eCurrentLangCode), nRealChannel));

					sChatDelegateInfo sInfo = new sChatDelegateInfo();
					sInfo.m_strMsg = result.GetMsg();
					m_lTransferMsg.Enqueue(sInfo);

                    m_bUserChannelChange = false;
                }

                // Each successful channel join also requests the guild room when the account has a
                // guild, so a channel switch sends the guild join again.
                if (UserInfo.getInstance().m_cAccountInfo.guildSeq > 0)
                {
                    bool bGuildJoinResult = GuildChattingJoin(UserInfo.getInstance().m_cAccountInfo.guildSeq.ToString());
                }

                // Picked up by the next Update, which tells ChatManager.
                m_bChannelChanged = true;
			}
            else if (_msgID == MsgId.CHANNEL_CHATTING_ROOM_LEAVE_RES)
            {
                // A successful leave rejoins: the target stored by ChannelChattingJoinFromUser, or
                // channel 1 when nothing positive is stored and the value is above RESET_CHANNEL.
                if (m_nCurrentChannel > 0)
                {
                    int nRealChannel = m_nCurrentChannel - (int)m_eCurrentLangCode * 500;
                    bool bRet = ChannelChattingJoin(nRealChannel);
                }
                else if(m_nCurrentChannel > RESET_CHANNEL)
                {
                    bool bRet = ChannelChattingJoin(1);
                }
            }
            else if (_msgID == MsgId.GUILD_CHATTING_ROOM_JOIN_RES)
            {
				ChatPacketChunk cPacket = new ChatPacketChunk(eMsgType.SYSTEM_CLIENT_SELF);
             	cPacket.SetNormalMsgOfAnother(string.Empty, m_strGuildChannelIn);

				sChatDelegateInfo sInfo = new sChatDelegateInfo();
                sInfo.m_strMsg = cPacket.GetMsg();
				m_lTransferMsg.Enqueue(sInfo);

				// Only the guild join and leave replies here and the disconnect handler change
				// this flag.
				m_bGuildChannelIn = true;
            }
            else if (_msgID == MsgId.GUILD_CHATTING_ROOM_LEAVE_RES)
            {
                m_bGuildChannelIn = false;
			}
        }
        else
        {
            Debug.Log(StringTable.Get(115571) + _msgID.ToString() + StringTable.Get(115531) + (chatting_error_code)_errorCode.value);
            // A rejected sign-in only sets the retry flag; the caller has to read
            // NEED_RETRY_SIGNIN and call SignIn again.
            if (_msgID == MsgId.SIGNIN_RES)
            {
                /* 임시 인증키 오류이니 LWP에 다시 접속요청해보자. */
                m_bRetrySignIn = true;
                m_bSignIn = false;
            }
            else if (_msgID == MsgId.CHANNEL_CHATTING_ROOM_JOIN_RES)
			{
                // A full channel moves on to the next local number: with code 2 and 1007 stored,
                // channel 8 is tried. From 500 the next try is 501, which GetRealChannel clamps to
                // 1, so the search wraps around.
                if (_errorCode.value == (int)chatting_error_code.err_limit_max_users)
                {
                    bool bRet = ChannelChattingJoin(m_nCurrentChannel - (int)m_eCurrentLangCode * 500 + 1);
                }
            }
			else if (_msgID == MsgId.CHANNEL_CHATTING_ROOM_CHAT_RES)
			{
				// A chat reply saying the user is in no channel rejoins the stored channel; the
				// rejected line itself is not sent again.
				if(_errorCode.value == (int)chatting_error_code.err_not_joined_channel)
                {
                    //joinchannel과 chatchannel이 변경되엇을 것이다. join채널을
                    int nRealChannel = m_nCurrentChannel - (int)m_eCurrentLangCode * 500;
                    bool bRet = ChannelChattingJoin(nRealChannel);
                }
			}
			else if (_msgID == MsgId.CHANNEL_CHATTING_ROOM_LEAVE_RES)
			{
				// The same rejoin follows a leave that the server rejects as not joined, so a
				// switch requested by the user still reaches its target.
				if (_errorCode.value == (int)chatting_error_code.err_not_joined_channel)
                {
                    //joinchannel과 chatchannel이 변경되엇을 것이다. join채널을
                    int nRealChannel = m_nCurrentChannel - (int)m_eCurrentLangCode * 500;
                    bool bRet = ChannelChattingJoin(nRealChannel);

                }
			}
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 리소스 해제
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnDestroy()
	{
        Debug.Log(StringTable.Get(115600));
        // The connection is closed before the wrapper is released; after that the two outgoing
        // queues are emptied and set to null.
        m_cWrapper.Close();

        Util.Del(ref m_cWrapper);
        Util.Del(ref m_cRandom);
        Util.Del(ref m_lTransferMsg);

        m_lNormalChat.Clear();
        m_lNormalChat = null;


        m_lGuildChat.Clear();
        m_lGuildChat = null;
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 재시작시 초기화 필요한 부분
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    public void ForRestart()
    {
        // Close is tried only while connected, and any exception from it is logged rather than
        // thrown, so the reset below always runs.
        if(IS_CONNECTED)
        {
            try
            {
                m_cWrapper.Close();
            }
            catch(Exception exception)
            {
                Debug.Log(StringTable.Get(58099) + exception.ToString());
            }
        }
        // Resets the session fields but not m_bInitializeLibrary, so an Init after a restart skips
        // handler registration and keeps using the same wrapper.
        InitializeVars();
    }
}
