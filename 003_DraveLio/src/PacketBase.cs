using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Base of the game API handlers that NetworkInstance keeps in its URL table. A handler fills
/// m_strPacketURL and m_dicSendValues and calls base.sendPacket; the reply comes back through
/// recvFucntion and recvPacket, lands in m_strResponseString and is read by the handler's Process,
/// which ends by starting StartSuccessFunc or StartFailFunc.
/// Constants whose wire value the code does not fix carry their own name as value.
/// </summary>
public abstract class PacketBase : MonoBehaviour
{
    #region reply keys
    public const string KEY_ERRORCODE = "error";
    public const string KEY_MESSAGE = "message";
    public const string KEY_MATCH_COUNT = "KEY_MATCH_COUNT";
    public const string KEY_LOOT = "KEY_LOOT";
    #endregion

    #region fields
    /// <summary>Request values; serialised as the JSON body by sendPacket.</summary>
    public Dictionary<string, System.Object> m_dicSendValues = new Dictionary<string, System.Object>();
    /// <summary>The parsed reply, filled by each Process.</summary>
    public Dictionary<string, System.Object> m_dicObjects = null;
    /// <summary>Full URL of the pending request; the handlers empty it when the reply is done.</summary>
    public string m_strPacketURL = string.Empty;
    /// <summary>The request's name (its path below the game server URL) that Process switches on.</summary>
    public string m_strPacketName = string.Empty;
    /// <summary>The reply body as text.</summary>
    public string m_strResponseString = string.Empty;
    /// <summary>The transport's answer of the last reply.</summary>
    public WWW m_nRecvWWWData = null;

    public ePACKET_URL_ATTRIBUTE m_ePacketAttribute = ePACKET_URL_ATTRIBUTE.NONE;

    /// <summary>Delay before the success callback; 0 calls it at once.</summary>
    public float m_fDelayTime = 0.0f;
    /// <summary>True while a delayed success callback waits; clearing it cancels the callback.</summary>
    public bool m_bDelayTiming = false;

    public BaseDelegate.delegateFunc m_dgProcessSuccessFunc = null;
    public BaseDelegate.delegateFunc m_dgProcessFailFunc = null;
    public BaseDelegate.delegateFunc m_dgErrorFunc = null;
    #endregion

    public PacketBase() { }

    /// <summary>The URL of the request in flight, empty or null when none is pending.</summary>
    public string SendPacketURL
    {
        get { return m_strPacketURL; }
    }

    public void SetDelayTime(float _fDelayTime)
    {
        m_fDelayTime = _fDelayTime;
    }

    public void SetErrorDelegate(BaseDelegate.delegateFunc _dgErrorFunc = null)
    {
        m_dgErrorFunc = _dgErrorFunc;
    }

    /// <summary>
    /// Sends m_dicSendValues as JSON to m_strPacketURL. A string _arglist[0] names the request;
    /// otherwise the name is the URL's path below Settings.GAME_SERVER_URL.
    /// </summary>
    public virtual void sendPacket(params System.Object[] _arglist)
    {
        if (m_strPacketURL == null || m_strPacketURL.Length <= 0)
            return;

        if (_arglist != null && _arglist.Length > 0 && _arglist[0] is string)
            m_strPacketName = _arglist[0].ToString();
        else
            m_strPacketName = GetPacketName(m_strPacketURL);

        string jsonStringValues = JsonMapper.ToJson(m_dicSendValues);

        // The first two headers say whether the body is ciphered; the Fenreto APIs take plain JSON.
        Dictionary<string, string> dicRequestHeader = new Dictionary<string, string>();
        bool bCipher = m_ePacketAttribute == ePACKET_URL_ATTRIBUTE.NONE && Settings.USE_CIPHER_PACKET;
        dicRequestHeader.Add(ePACKET_HEADER.HEADER_KEY_1, bCipher ? ePACKET_HEADER.VALUE_CIPHER : ePACKET_HEADER.VALUE_PLAIN);
        dicRequestHeader.Add(ePACKET_HEADER.HEADER_KEY_2, bCipher ? ePACKET_HEADER.VALUE_CIPHER : ePACKET_HEADER.VALUE_PLAIN);

        Debug.Log(ePACKET_LOG.SENT_URL + m_strPacketURL);
        Debug.Log(ePACKET_LOG.SEND_JSON + jsonStringValues);

        byte[] bytes = bCipher ? Encoding.UTF8.GetBytes(AES128.AES.Encrypt(jsonStringValues)) : Encoding.UTF8.GetBytes(jsonStringValues);
        NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL, bytes, dicRequestHeader, this.recvFucntion, true);
        NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
    }

    /// <summary>
    /// The transport's callback: keeps the answer, turns the body into text (decrypted when it is a
    /// game server reply and packets are ciphered) and hands it to recvPacket.
    /// </summary>
    public void recvFucntion(NetManager.RequestInfo _cInfo)
    {
        m_nRecvWWWData = (_cInfo != null) ? _cInfo.getWWW : null;
        // Handlers that queue their request themselves name it by its path below the game server.
        bool bGameServer = m_strPacketURL != null && !string.IsNullOrEmpty(Settings.GAME_SERVER_URL) && m_strPacketURL.StartsWith(Settings.GAME_SERVER_URL);
        if (bGameServer)
            m_strPacketName = GetPacketName(m_strPacketURL);

        string strResponse = string.Empty;
        if (m_nRecvWWWData != null && m_nRecvWWWData.bytes != null)
            strResponse = Encoding.UTF8.GetString(m_nRecvWWWData.bytes);

        if (strResponse.Length > 0 && bGameServer && m_ePacketAttribute == ePACKET_URL_ATTRIBUTE.NONE && Settings.USE_CIPHER_PACKET)
            strResponse = AES128.AES.Decrypt(strResponse);

        recvPacket(strResponse);
    }

    /// <summary>
    /// _arglist[0] is the reply body; it is kept in m_strResponseString and Process runs on it.
    /// </summary>
    public virtual void recvPacket(params System.Object[] _arglist)
    {
        m_strResponseString = string.Empty;
        if (_arglist != null && _arglist.Length > 0 && _arglist[0] != null)
            m_strResponseString = _arglist[0].ToString();

        StartCoroutine(Process());
    }

    protected abstract IEnumerator Process();

    /// <summary>
    /// Calls the success callback with _arglist, after m_fDelayTime when one is set. Clearing
    /// m_bDelayTiming while it waits cancels the call.
    /// </summary>
    protected IEnumerator StartSuccessFunc(params System.Object[] _arglist)
    {
        if (m_fDelayTime > 0.0f)
        {
            m_bDelayTiming = true;
            yield return new WaitForSeconds(m_fDelayTime);
            if (!m_bDelayTiming)
                yield break;
            m_bDelayTiming = false;
        }
        else
        {
            yield return null;
        }

        if (m_dgProcessSuccessFunc != null)
            m_dgProcessSuccessFunc(_arglist);
    }

    /// <summary>
    /// Calls the fail callback with _arglist on the next frame.
    /// </summary>
    protected IEnumerator StartFailFunc(params System.Object[] _arglist)
    {
        m_bDelayTiming = false;
        yield return null;

        if (m_dgProcessFailFunc != null)
            m_dgProcessFailFunc(_arglist);
    }

    /// <summary>
    /// A reply with a failing code: the error callback gets the code and the screen type when one
    /// is set, otherwise the fail callback gets the code.
    /// </summary>
    protected void PacketFailCode(int _nFailCode, eUI_InstanceType _eType = eUI_InstanceType.EUI_NONE)
    {
        Debug.Log(ePACKET_LOG.FAIL_CODE + _nFailCode + " " + m_strPacketName);

        if (m_dgErrorFunc != null)
        {
            m_dgErrorFunc(_nFailCode, _eType);
            return;
        }
        StartCoroutine(StartFailFunc(_nFailCode));
    }

    /// <summary>
    /// The request's name: the URL's path below Settings.GAME_SERVER_URL, or the whole URL when it
    /// lies elsewhere.
    /// </summary>
    protected static string GetPacketName(string _strURL)
    {
        if (_strURL == null)
            return string.Empty;
        if (Settings.GAME_SERVER_URL != null && Settings.GAME_SERVER_URL.Length > 0 && _strURL.StartsWith(Settings.GAME_SERVER_URL))
            return _strURL.Substring(Settings.GAME_SERVER_URL.Length);
        return _strURL;
    }

    #region names used by the handlers
    /// <summary>Request header names and values of the login-phase APIs.</summary>
    public static class ePACKET_HEADER
    {
        public const string HEADER_KEY_1 = "HEADER_KEY_1";
        public const string HEADER_KEY_2 = "HEADER_KEY_2";
        public const string VALUE_CIPHER = "VALUE_CIPHER";
        public const string VALUE_PLAIN = "VALUE_PLAIN";
        public const string GAME_TOKEN = "GAME_TOKEN";
        public const string PID = "PID";
        public const string SYNC_FLAG = "SYNC_FLAG";
    }

    /// <summary>Log prefixes; RESPONSE_COLOR is the colour of the reply log.</summary>
    public static class ePACKET_LOG
    {
        public const string RESPONSE_COLOR = "red";
        public const string CASH_SHOP_COUNT = "CASH_SHOP_COUNT";
        public const string INIT_RESPONSE = "INIT_RESPONSE";
        public const string INIT_SENT = "INIT_SENT";
        public const string SEND_JSON = "SEND_JSON";
        public const string SENT_URL = "SENT_URL";
        public const string SIGNIN_PARAM_1 = "SIGNIN_PARAM_1";
        public const string SIGNIN_PARAM_2 = "SIGNIN_PARAM_2";
        public const string SIGNIN_PARAM_3 = "SIGNIN_PARAM_3";
        public const string SIGNIN_PARAM_4 = "SIGNIN_PARAM_4";
        public const string SIGNIN_PARAM_5 = "SIGNIN_PARAM_5";
        public const string SIGNIN_PARAM_6 = "SIGNIN_PARAM_6";
        public const string SIGNIN_SENT = "SIGNIN_SENT";
        public const string USER_INFO_PARAM = "USER_INFO_PARAM";
        public const string FAIL_CODE = "FAIL_CODE";
    }

    /// <summary>Request and reply keys of the login-phase APIs.</summary>
    public static class ePACKET_KEY
    {
        public const string SEND_PARAM_1 = "SEND_PARAM_1";
        public const string SEND_PARAM_2 = "SEND_PARAM_2";
        public const string SEND_PARAM_3 = "SEND_PARAM_3";
        public const string SEND_PARAM_4 = "SEND_PARAM_4";
        public const string SEND_PARAM_5 = "SEND_PARAM_5";
        public const string SEND_PARAM_6 = "SEND_PARAM_6";
        public const string SIGNIN_ACCOUNT_INFO_LIST_DIC = "SIGNIN_ACCOUNT_INFO_LIST_DIC";
        public const string SIGNIN_NO_ACCOUNT = "SIGNIN_NO_ACCOUNT";
        public const string SIGNIN_SERVER_DATE_TICKET = "SIGNIN_SERVER_DATE_TICKET";
        public const string SYNC_TIME_BODY = "SYNC_TIME_BODY";
        public const string API_INIT_CASH_GOODS_INIT_DIC = "API_INIT_CASH_GOODS_INIT_DIC";
        public const string API_INIT_RECENTLY_DATA_INIT_DIC = "API_INIT_RECENTLY_DATA_INIT_DIC";
        public const string API_INIT_SETTING_VALUE_INIT_DIC = "API_INIT_SETTING_VALUE_INIT_DIC";
    }

    /// <summary>The login-phase API names (paths below the game server URL), the login URLs NetworkInstance
    /// routes to PacketSession in the same order: session start, key check, account (join), checksum (time).</summary>
    public static class ePACKET_API
    {
        public const string PACKET_API_ACCOUNT_SIGNIN = "game/login/session";
        public const string PACKET_API_USER_INFO = "game/login/key/check";
        public const string PACKET_API_INIT = "game/login/account";
        public const string PACKET_API_SYNC_TIME = "game/login/checksum";
    }

    /// <summary>Status keys of the login-phase replies.</summary>
    public static class ePACKET
    {
        public const string RESPONSE_CODE = "RESPONSE_CODE";
        public const string RESPONSE_ERR_MSG = "RESPONSE_ERR_MSG";
        public const string RESPONSE_NO_ERROR = "RESPONSE_NO_ERROR";
        public const string ERR_MSG_POPUP_TAG = "ERR_MSG_POPUP_TAG";
    }

    /// <summary>Defence mode API names and keys.</summary>
    public static class _packetdef
    {
        public const string PKDEF_DEFENCE_MODE_ENTER = "PKDEF_DEFENCE_MODE_ENTER";
        public const string PKDEF_DEFENCE_REWARD = "PKDEF_DEFENCE_REWARD";
        public const string PKDEF_DEFENCE_END = "PKDEF_DEFENCE_END";
        public const string PKDEF_PARAM_REQ_CLIENT_ID = "PKDEF_PARAM_REQ_CLIENT_ID";
        public const string PKDEF_PARAM_REQ_DEFENCE_SCORE = "PKDEF_PARAM_REQ_DEFENCE_SCORE";
        public const string PKDEF_PARAM_REQ_DEFENCE_GOLD = "PKDEF_PARAM_REQ_DEFENCE_GOLD";
        public const string PKDEF_PARAM_RESP_JOIN_COUNT = "PKDEF_PARAM_RESP_JOIN_COUNT";
        public const string PKDEF_PARAM_RESP_GOLD = "PKDEF_PARAM_RESP_GOLD";
        public const string PKDEF_HEADER_KEY_RETURN_CODE = "PKDEF_HEADER_KEY_RETURN_CODE";
        public const string PKDEF_HEADER_KEY_ERROR_MSG = "PKDEF_HEADER_KEY_ERROR_MSG";
    }

    /// <summary>String table keys of the guild replies.</summary>
    public static class eActionExp
    {
        public const string GUILD_ERR_NOT_JOINABLE_FROM_BEING_KICKED = "GUILD_ERR_NOT_JOINABLE_FROM_BEING_KICKED";
        public const string STRING_1732 = "STRING_1732";
    }

    // Item API names (C2S_), request keys (PARAM_) and reply keys (A2C_) of PacketItem.
    public const string A2C_COMMON_COST_T = "A2C_COMMON_COST_T";
    public const string A2C_COMMON_COST_TYPE = "A2C_COMMON_COST_TYPE";
    public const string A2C_COMMON_COST_VALUE = "A2C_COMMON_COST_VALUE";
    public const string A2C_COMMON_RESULT_MSG = "A2C_COMMON_RESULT_MSG";
    public const string A2C_COMMON_RESULT_VALUE = "A2C_COMMON_RESULT_VALUE";
    public const string A2C_COST_RESULT = "A2C_COST_RESULT";
    public const string A2C_ITEM_COLLECTION_LIST = "A2C_ITEM_COLLECTION_LIST";
    public const string A2C_ITEM_ENCHANT_EXP = "A2C_ITEM_ENCHANT_EXP";
    public const string A2C_ITEM_ENCHANT_INVEN = "A2C_ITEM_ENCHANT_INVEN";
    public const string A2C_ITEM_GET = "A2C_ITEM_GET";
    public const string A2C_ITEM_INFO = "A2C_ITEM_INFO";
    public const string A2C_ITEM_LIST = "A2C_ITEM_LIST";
    public const string A2C_ITEM_LVL = "A2C_ITEM_LVL";
    public const string A2C_ITEM_SUPER_ENCHANT_BULK_LIST = "A2C_ITEM_SUPER_ENCHANT_BULK_LIST";
    public const string A2C_ITEM_SUPER_ENCHANT_BULK_SUCCESS_VALUE = "A2C_ITEM_SUPER_ENCHANT_BULK_SUCCESS_VALUE";
    public const string A2C_ITEM_SUPER_LEVEL_INFO = "A2C_ITEM_SUPER_LEVEL_INFO";
    public const string A2C_ITEM_SUPER_LEVEL_LOCKED_ITEM = "A2C_ITEM_SUPER_LEVEL_LOCKED_ITEM";
    public const string A2C_ITEM_SUPER_LEVEL_UNLOCKED_ITEM = "A2C_ITEM_SUPER_LEVEL_UNLOCKED_ITEM";
    public const string A2C_ITEM_UID = "A2C_ITEM_UID";
    public const string A2C_USER_CASH = "A2C_USER_CASH";
    public const string A2C_USER_GOLD = "A2C_USER_GOLD";
    public const string A2C_USER_INFO = "A2C_USER_INFO";
    public const string C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ = "C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ";
    public const string C2S_ITEM_BLOCK_MEDAL_COMPOSE_REQ = "C2S_ITEM_BLOCK_MEDAL_COMPOSE_REQ";
    public const string C2S_ITEM_COMPOSE_JEWEL_REQ = "C2S_ITEM_COMPOSE_JEWEL_REQ";
    public const string C2S_ITEM_COMPOSE_REMOVE_REQ = "C2S_ITEM_COMPOSE_REMOVE_REQ";
    public const string C2S_ITEM_COMPOSE_REQ = "C2S_ITEM_COMPOSE_REQ";
    public const string C2S_ITEM_ENCHANT_BULK_REQ = "C2S_ITEM_ENCHANT_BULK_REQ";
    public const string C2S_ITEM_ENCHANT_REQ = "C2S_ITEM_ENCHANT_REQ";
    public const string C2S_ITEM_EQUIP_OFF_REQ = "C2S_ITEM_EQUIP_OFF_REQ";
    public const string C2S_ITEM_EQUIP_ON_REQ = "C2S_ITEM_EQUIP_ON_REQ";
    public const string C2S_ITEM_INVEN_SLOT_INC_REQ = "C2S_ITEM_INVEN_SLOT_INC_REQ";
    public const string C2S_ITEM_OPTION_LOCK_SET_REQ = "C2S_ITEM_OPTION_LOCK_SET_REQ";
    public const string C2S_ITEM_OPTION_RE_RAND_REQ = "C2S_ITEM_OPTION_RE_RAND_REQ";
    public const string C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ = "C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ";
    public const string C2S_ITEM_SUPER_ENCHANT_REQ = "C2S_ITEM_SUPER_ENCHANT_REQ";
    public const string C2S_ITEM_SUPER_LEVELUP_REQ = "C2S_ITEM_SUPER_LEVELUP_REQ";
    public const string C2S_ITEM_SUPER_LOCK_REQ = "C2S_ITEM_SUPER_LOCK_REQ";
    public const string C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ = "C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ";
    public const string C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ = "C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ";
    public const string C2S_SUPER_COIN_PLATE_REQ = "C2S_SUPER_COIN_PLATE_REQ";
    public const string PARAM_CODE = "PARAM_CODE";
    public const string PARAM_COUNT = "PARAM_COUNT";
    public const string PARAM_INDEX = "PARAM_INDEX";
    public const string PARAM_ITEM_SEQUENCE = "PARAM_ITEM_SEQUENCE";
    public const string PARAM_SEQUENCE = "PARAM_SEQUENCE";
    public const string PARAM_TARGET_SEQUENCE = "PARAM_TARGET_SEQUENCE";
    public const string PARAM_TYPE = "PARAM_TYPE";
    public const string PARAM_VALUE = "PARAM_VALUE";

    /// <summary>Fixed strings by index.</summary>
    public static class _char
    {
        public enum E_String
        {
            EMPTY_STRING = 0,
            NULL_SMALL,
        }

        public static string ToString(int _nIndex)
        {
            switch ((E_String)_nIndex)
            {
                case E_String.NULL_SMALL: return "null";
                default: return string.Empty;
            }
        }
    }

    /// <summary>
    /// Item kinds as stored in Item.type: EQUIP is the item table's equipment; ships and buddies are
    /// no kind of that table and are numbered after its MAX.
    /// </summary>
    public static class eITEM_TYPE
    {
        public const int EQUIP = (int)ITEMTYPE.eBASE.EQUIPMENT;
        public const int SHIP = (int)ITEMTYPE.eBASE.MAX + 1;
        public const int BUDDY = (int)ITEMTYPE.eBASE.MAX + 2;
    }

    /// <summary>Achievement sub types of the arena (the number in each name).</summary>
    public static class eAchieveOrder
    {
        public const int ARENA_2 = 2;
        public const int ARENA_4 = 4;
    }

    public static class eChallengeKeyType
    {
        public const int CHALLENGE_ARENA_1 = 1;
        public const int CHALLENGE_ARENA_2 = 2;
    }

    public static class eDayKeyType
    {
        public const int ARENA_PLAY_1 = 1;
    }

    /// <summary>Guild result codes (the number in each name).</summary>
    public static class ePacketResultCode_Guild
    {
        public const int eRESULT_008 = 8;
    }

    public enum eERROR_CODE
    {
        SUCCESS = 0,
    }

    public enum ePACKET_ERROR_CODE
    {
        ePACKET_ERROR_SUCCESS = 0,
    }

    public enum ePACKET_RESULT_CODE
    {
        PACKET_RESULT_SUCCESS = 0,
    }

    /// <summary>Where an item came from, for the item logs.</summary>
    public enum eSOURCE_TYPE
    {
        NONE = 0,
        ACHIEVE,
    }
    #endregion
}
