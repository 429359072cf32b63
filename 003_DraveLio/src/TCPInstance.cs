/*
 * Keeps one room-server TCP connection for the room and in-game flow and turns game actions into
 * request messages sent through the shared packet connector. Connect registers recvPacket for a
 * range of ACK ids and passes exceptionHandler as the connect-result callback. Neither callback
 * handles data itself: server messages go into m_queRecvPacket and connect results into
 * m_queRecvHandler for other code to drain. Each Connect call adds an eTODO_TYPE to m_queSendType,
 * and exceptionHandler takes them off in the same order, so each result is tagged with the request
 * that caused it. Connect must succeed before the room requests are sent, because those requests
 * check connected() first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

using packet;
using packet.header;

/// <summary>
/// Singleton that owns the connection flag, status text, room state, ready map and the three queues
/// shared by the connector callbacks and the send methods.
/// </summary>
public class TCPInstance : SingletonTemplate<TCPInstance>
{
    //=====================================================================================
    // TCP 소켓 대리자
    //=====================================================================================
    //  10000 번대부터는 서버 -> 클라 방향만 쓸 것
    //=====================================================================================
    #region (DELEGATE) [TCP_DELEGATE] ===================================================


    private void recvPacket(UInt32 _protocol, message _recv)
    {
        // The connector calls this for each ACK id registered in Connect; the cast to eACK is used
        // only to print a readable name.
        Debug.ColorLog("recvPacket " + ((packet.header.eACK)(int)_protocol).ToString(), Color.cyan);

        // The message is only wrapped and queued here, so the handling logic stays with whatever
        // code drains m_queRecvPacket.
        PacketChunk chunk = new PacketChunk();
        chunk.m_packetProcol = _protocol;
        chunk.m_msgRecv = _recv;

        m_queRecvPacket.Enqueue(chunk);
    }

    private void exceptionHandler(System.Net.Sockets.SocketError _err)
    {
        // With no pending request type there is nothing to tag, so the result is only logged and
        // no HandlerInfo is queued.
        if(m_queSendType.Count <= 0)
        {
            Debug.ColorLog("exceptionHandler " + _err.ToString(), Color.cyan);
            return;
        }
        // FIFO pairing: the oldest pending Connect request gets this result, e.g. Connect(...,
        // CONNECT_CREATEROOM) followed by Success queues { CONNECT_CREATEROOM, "Success" }.
        HandlerInfo info = new HandlerInfo();
        info.m_eTODO = m_queSendType.Dequeue();
       
        switch (_err)
        {
            case System.Net.Sockets.SocketError.Success:
                m_strStatusText = "FINISH 연결 성공! ";
                info.m_strValue = _err.ToString();
                break;

            // Every error other than Success lands here.
            default:
                m_strStatusText = "FINISH 서버연결 실패!! " + (int)_err;
                // Clearing the flag lets the next Connect run init, registration and connect again
                // instead of taking the already-connected shortcut.
                m_bIsConnect = false;
                // Stores the numeric code, e.g. SocketError.ConnectionRefused becomes "10061".
                info.m_strValue = ((int)_err).ToString();
                break;
        }
        
        // The consumer of m_queRecvHandler sees the tagged result; nothing here acts on it.
        m_queRecvHandler.Enqueue(info);

        Debug.ColorLog(m_strStatusText, Color.cyan);
    }


    //=====================================================================================
    // TCP 소켓 인터페이스
    //=====================================================================================
    #endregion


    #region (Interface) [TCP_INTERFACE] =================================================
    /// <summary>
    /// 소켓연결을 합니다.
    /// </summary>
    /// <param name='_strIP'>
    /// 서버 IP.
    /// </param>
    /// <param name='_nPort'>
    /// 서버 포트.
    /// </param>
    public void Connect(string _strIP = null, ushort _nPort = 0, eTODO_TYPE _eTodo = eTODO_TYPE.CONNECT_CREATEROOM)
    {
        // Without an address the room server setting is used.
        if (string.IsNullOrEmpty(_strIP)) _strIP = STR_TCP_IP;
        // A port of 0 counts as "not given", so the default port from USHORT_TCP_PORT is used.
        if (_nPort == 0) _nPort = USHORT_TCP_PORT;
        // Queued before either branch below so exceptionHandler always has an entry to dequeue for
        // this call.
        m_queSendType.Enqueue(_eTodo);

		// Sets the global flag to true on every Connect; it is never cleared here.
		if(GlobalVariables.g_bOtherStringInven == false)
		{
			GlobalVariables.g_bOtherStringInven = true;
		}

        // m_bIsConnect is already true while an earlier connect is still pending, so a second call
        // during that time also takes this branch and reports Success at once without opening a
        // new socket.
        if(m_bIsConnect == true)
        {
            // Called synchronously, so the request type queued just above is consumed and a
            // Success HandlerInfo is queued before Connect returns.
            exceptionHandler(System.Net.Sockets.SocketError.Success);
            return;
        }

        // Set before the result is known; exceptionHandler resets it to false if the connect
        // fails.
        m_bIsConnect = true;
        // The connector is initialised before handlers are registered and before connect is
        // called.
        packet.singleton<packet.connector>.instance.init();

        // The range is half-open: every ACK from ROOM_CREATE up to, but not including, END is
        // routed to recvPacket.
        for (uint i = (uint)packet.header.eACK.ROOM_CREATE; i < (uint)packet.header.eACK.END; ++i)
        {
            // Each ACK id in the range gets the same handler, so recvPacket tells messages apart
            // only by the protocol value it receives.
            packet.singleton<packet.connector>.instance.registMessage(i, recvPacket);
        }

		// exceptionHandler receives the connect outcome, including Success.
		packet.singleton<packet.connector>.instance.connect(_strIP, _nPort, exceptionHandler);
    }

    /// <summary>
    /// Turns a server result code into a yes/no answer, showing a popup for most known failures.
    /// </summary>
    public bool MsgResult(int _nResult)
    {
        // Appends the result name to whatever status the last send left, so the popup text shows
        // both the request and the result.
        m_strStatusText += string.Format(", MsgResult {0}", ((packet.header.msgResult)_nResult).ToString());
        Debug.Log(m_strStatusText);


        // Returns true only for SUCCESS and ROOM_BANNED. Codes not listed reach default and return
        // false without a popup.
        switch (_nResult)
        {
            case (int)packet.header.msgResult.SUCCESS:
                return true;
            case (int)packet.header.msgResult.ACCOUNT_NOT_FOUND:
                UIPopup_Default accountPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.PLAYER_NOT_FOUND:
                UIPopup_Default playerPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.ROOM_NOT_FOUND:
                // Unlike the other popups, this one shows a fixed "room not found" text instead of
                // the status text and passes true for the third argument.
                UIPopup_Default roomNotPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "방을 찾을 수 없습니다.", true, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.ROOM_JOIN_FAILED:
                UIPopup_Default failPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.NOT_OWNER:
                UIPopup_Default ownerPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.ROOM_BANNED:
                return true;    //온라인전은 밴당해도 괜찮음
            case (int)packet.header.msgResult.NOT_ALL_READY:
                UIPopup_Default readyPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;
            case (int)packet.header.msgResult.FAIL:
                UIPopup_Default failedPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_strStatusText, false, string.Empty, true, true, false, "ENTER", true);
                break;

            default:
                break;
        }
        // Every listed failure case falls through to here after its popup.
        return false;
    }


    //소켓끊기
    public void Disconnect()
    {
        // The connector is closed first, then the local flag and room state are reset, so a later
        // Connect starts from init again.
        packet.singleton<packet.connector>.instance.close();
        m_bIsConnect = false;
        m_strStatusText = "disconnect";
        // The queues and the ready map are left as they are; Init and ClearReadyUser handle those.
        m_cRoomState.Init();
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

	// 방 만들기
	public void sendRoomCreate(long _userseq, int _gamedb, int _uid, int _roomNo)
	{
		// Room requests are dropped with only a log line when not connected; the caller is not
		// told.
		if (packet.singleton<packet.connector>.instance.connected() == false)
		{
			Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
			return;
		}

        // Creating a room uses the same req_join payload as joining; only the request id
        // ROOM_CREATE differs.
        packet.req_join room = new packet.req_join();
        room.sequence = _userseq;
        room.gamedb = _gamedb;
        room.uid = _uid;
        room.roomNo = _roomNo;

        // Proto-buf message with the ROOM_CREATE request id and the join payload.
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_CREATE,room , packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        // Kept in m_strStatusText so a later MsgResult can append the server's answer to it.
        m_strStatusText = string.Format("REQ_ROOM_CREATE {0} {1} {2} {3}",room.sequence,room.gamedb,room.uid,room.roomNo);
        Debug.ColorLog(m_strStatusText, Color.cyan);

    }

    // 방 입장하기
    public void sendRoomJoin(long _userseq, int _gamedb, int _uid, int _roomNo)
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        packet.req_join room = new packet.req_join();
        room.sequence = _userseq;
        room.gamedb = _gamedb;
        room.uid = _uid;
        room.roomNo = _roomNo;

        // Same payload as sendRoomCreate, sent under the ROOM_JOIN id.
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_JOIN, room, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("REQ_ROOM_JOIN {0} {1} {2} {3}", room.sequence, room.gamedb, room.uid, room.roomNo);
        Debug.ColorLog(m_strStatusText, Color.cyan);

      }

    // 방 오픈여부
    public void sendRoomOpen(int _nValue)
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        packet.req_msgInt32 _value = new packet.req_msgInt32();      // 0 : privacy 1 : open
        _value.value = _nValue;
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_OPEN, _value, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format(" {0} 오픈 정보", _value.value);
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    // 방 추방하기
    public void sendBanUser(int _nSeq)
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        // The int sequence is widened into the Int64 message body.
        packet.req_msgInt64 _value = new packet.req_msgInt64();
        _value.value = _nSeq;
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_BANNED, _value, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format(" {0} BAN 호출", _value.value);
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    // 방 나가기
    public void sendRoomLeave()
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }
        // Leave carries no body, so null is passed as the payload.
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_LEAVE, null, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("REQ_ROOM_LEAVE");
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //캐릭터 변경
    public void sendCharChange(int _nUID)
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        packet.req_msgInt32 _value = new packet.req_msgInt32();
        _value.value = _nUID;
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_CHARCHANGE, _value, packet.eMESSEGETYPE.PROTO_BUF);
        bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("{0} CharacterChange", _value.value);
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //방입장 유저 초대
    public void sendInviteUser()
    {
        // Goes through ChatManager, not the TCP connector, and so has no connected() check; it
        // sends the current room's UID and number with the world boss index.
        SingletonTemplate<ChatManager>.Instance.InviteWorldBoss(SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomUID,
        SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomNo,
        GlobalVariables.g_cWorldBossInfo.m_nIndex);
    }

    //방입장 ready
    public void sendRoomReady()
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        // 클라 준비 여부가 아직 서버로부터 받지 않은 상태인지 확인.
        if (SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.ContainsKey(UserInfo.getInstance().userSequnce()) == false)
        {
            // Nothing is sent until the server has given a ready state for this user.
            return;
        }

        packet.req_msgInt32 _value = new packet.req_msgInt32();  // 0: 레디해제 1: 레디
        // Sends the opposite of the stored state: a stored true (ready) sends 0 to cancel, a
        // stored false sends 1 to ready up. The map itself is not changed here.
        _value.value = SingletonTemplate<TCPInstance>.Instance.m_dicUserReady[UserInfo.getInstance().userSequnce()] ? 0 : 1;
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_READY, _value, packet.eMESSEGETYPE.PROTO_BUF);
        bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format(" {0} sendRoomReady ", _value.value);
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //방시작//방입장 시작/////
    public void sendRoomStart()
    {
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }
        // Start carries no body; the server decides whether the room may start (see NOT_ALL_READY
        // in MsgResult).
        packet.message msg = new packet.message((uint)packet.header.eREQ.ROOM_START, null, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("sendRoomStart 레디");
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //로딩완료 및 능력치 전송
    public void sendLoadFinish()
    {
        //로딩완료
        if (packet.singleton<packet.connector>.instance.connected() == false)
        {
            Debug.ColorLog("ERROR 게임서버 접속되지 않긴", Color.cyan);
            return;
        }

        // The stats come from the in-game main, so nothing can be sent before it exists.
        if (InGameLoader.m_cInGameMain == null)
        {
            Debug.LogError("인게임메인이 엎슴");
            return;
        }

        // If the in-game main is not an InGameMainWorldBoss, or it has no actor yet, the method
        // ends without a send or a log.
        InGameMainWorldBoss main = InGameLoader.m_cInGameMain as InGameMainWorldBoss;

        if (main != null)
        {
            if (main.m_cMyActor)
            {
                packet.req_load_finish loadInfo = new packet.req_load_finish();

                AbillityInfo info = main.m_cMyActor.InGameAblillity;

                // Each stat is cut to int by the cast, so 12.7 is sent as 12 and -3.9 as -3.
                loadInfo.attackdistance = (int)info.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE);
                loadInfo.attackspeed = (int)info.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
                loadInfo.constitution = (int)info.getStatValue(ITEMTYPE.eOPTION.CONSTITUTION);
                loadInfo.cooltimedecrease = (int)info.getStatValue(ITEMTYPE.eOPTION.SKILLCOOLTIME_DECREASE_PER);
                loadInfo.cooltimeincrease = (int)info.getStatValue(ITEMTYPE.eOPTION.SKILLCOOLTIME_INCREASE_PER);
                loadInfo.critical = (int)info.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER);
                loadInfo.criticaldamage = (int)info.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER);
                loadInfo.defense = (int)info.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE);
                loadInfo.dex = (int)info.getStatValue(ITEMTYPE.eOPTION.DEXTERITY);
                loadInfo.evade = (int)info.getStatValue(ITEMTYPE.eOPTION.EVADE_PER);
                // Health comes from the total health field instead of getStatValue.
                loadInfo.healthpoint = (int)info.m_fTotalHealthPoint;
                loadInfo.hpsteal = (int)info.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER);
                loadInfo.ignoredefense = (int)info.getStatValue(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER);
                loadInfo.ignoremagicdefense = (int)info.getStatValue(ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER);
                loadInfo.intelligence = (int)info.getStatValue(ITEMTYPE.eOPTION.INTELLIGENCE);
                loadInfo.knockbackdecrease = (int)info.getStatValue(ITEMTYPE.eOPTION.KNOCKBACK_DECREASE_PER);
                loadInfo.knockbackincrease = (int)info.getStatValue(ITEMTYPE.eOPTION.KNOCKBACK_INCREASE_PER);
                loadInfo.magicdefense = (int)info.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE);
                loadInfo.magicpower_max = (int)info.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX);
                loadInfo.magicpower_min = (int)info.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN);
                loadInfo.movespeed = (int)info.getStatValue(ITEMTYPE.eOPTION.MOVE_SPEED);
                loadInfo.power_max = (int)info.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX);
                loadInfo.power_min = (int)info.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN);
                loadInfo.projectilespeed = (int)info.getStatValue(ITEMTYPE.eOPTION.PROJECTILE_MOVE_SPEED);
                loadInfo.reflectdamage = (int)info.getStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER);
                loadInfo.shieldrate = (int)info.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER);
                loadInfo.strength = (int)info.getStatValue(ITEMTYPE.eOPTION.STRENGTH);

                // Sent under LOAD_FINISH with every stat above in one proto-buf message.
                packet.message msg = new packet.message((uint)packet.header.eREQ.LOAD_FINISH, loadInfo, packet.eMESSEGETYPE.PROTO_BUF);
                bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
				m_strStatusText = string.Format("sendLoadFinish 로딩끝");
                Debug.ColorLog(m_strStatusText, Color.cyan);
            }
        }
    }

    //이동
    public void sendMove(int _nX, int _nY, int _nDir, Status _status, int _nStatusValue)
    {
        // Unlike the room requests, this send has no connected() check.
        packet.req_point point = new packet.req_point();
        point.x = _nX;
        point.y = _nY;
        // The Status enum is sent as its int value, and the server tells a move from an attack or
        // a projectile by this value.
        point.stateType = (int)_status;
        point.stateValue = _nStatusValue;
        point.dir = _nDir;

        packet.message msg = new packet.message((uint)packet.header.eREQ.MOVE, point, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("REQ_POINT 준비");
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //17.08.13 공격 추가
    public void sendAttack(int _nX, int _nY, int _nDir, int _nStatusValue, List<long> _listTo, bool _bBumped)
    {
        packet.req_point point = new packet.req_point();
        point.x = _nX;
        point.y = _nY;
        // Attacks share the MOVE request id; the attack state type sets them apart from plain
        // moves.
        point.stateType = (int)Status.attack;
        point.stateValue = _nStatusValue;
        point.dir = _nDir;
        // Sent as 1 or 0.
        point.bumped = _bBumped == true ? 1 : 0;

        // Target ids are copied one at a time into the message's list; a null _listTo throws here
        // before anything is sent.
        for (int idx = 0; idx < _listTo.Count; ++idx)
        {
            point.to.Add(_listTo[idx]);
        }

        packet.message msg = new packet.message((uint)packet.header.eREQ.MOVE, point, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("REQ_POINT 준비");
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    //발사체
    public void sendShotProjectile(int _nX, int _nY, int _nDir, int _nStatusValue)
    {
        packet.req_point point = new packet.req_point();
        point.x = _nX;
        point.y = _nY;
        // Also sent under MOVE; the projectile state type identifies it, and it carries no targets
        // and bumped = 0.
        point.stateType = (int)Status.projectile;
        point.stateValue = _nStatusValue;
        point.dir = _nDir;
        point.bumped = 0;

        packet.message msg = new packet.message((uint)packet.header.eREQ.MOVE, point, packet.eMESSEGETYPE.PROTO_BUF);
		bool bSendResult = packet.singleton<packet.connector>.instance.send(msg);
        m_strStatusText = string.Format("REQ_POINT 준비");
        Debug.ColorLog(m_strStatusText, Color.cyan);
    }

    public void ClearReadyUser()
    {
        // Only the ready map is emptied; room state and the queues are kept.
        m_dicUserReady.Clear();
    }

    //=====================================================================================
    // TCP 소켓 인터페이스
    //=====================================================================================
    #endregion

    //=====================================================================================
    // TCP 기본
    //=====================================================================================
    #region (Base Function) [BASE_FUNCTION] ============================================
    public override void OnDestroy()
    {
        // Ready data is cleared, then leave is sent while the connection is still open, then the
        // socket is closed. With Disconnect first, sendRoomLeave would hit its connected() guard
        // and never send.
        m_dicUserReady.Clear();

        sendRoomLeave();

        Disconnect();

        // Base teardown runs last, after the socket has been closed.
        base.OnDestroy();
    }


    //=====================================================================================
    // TCP 기본
    //=====================================================================================
    #endregion

    //=====================================================================================
    // TCP 변수
    //=====================================================================================
    #region (Variable) [VARIABLE] ======================================================
    
    //일단 간편하게 TCP 에 목적지 하드코딩 
    // The room server's address is a setting: the environment's ROOM_SERVER_HOST and
    // ROOM_SERVER_PORT (e.g. 127.0.0.1) replace the default, and a run may also set these fields.
    public static string STR_TCP_IP = Environment.GetEnvironmentVariable("ROOM_SERVER_HOST") ?? "203.0.113.88";
    /// <summary>
    /// A missing or unparsable ROOM_SERVER_PORT, e.g. "abc" or "70000", falls back to port 9890.
    /// </summary>
    public static UInt16 USHORT_TCP_PORT = UInt16.TryParse(Environment.GetEnvironmentVariable("ROOM_SERVER_PORT"), out UInt16 nRoomPort) ? nRoomPort : (UInt16)9890;
    /// <summary>
    /// True from the start of a connect attempt until a failure or Disconnect, not just after a
    /// confirmed connection.
    /// </summary>
    public bool m_bIsConnect = false;
    /// <summary>
    /// Overwritten by most sends and appended to by MsgResult, so it holds the latest request and
    /// result text.
    /// </summary>
    public string m_strStatusText = string.Empty;
    /// <summary>
    /// Reset by Disconnect; sendInviteUser reads its room UID and number.
    /// </summary>
    public RoomState m_cRoomState = new RoomState();
    /// <summary>
    /// Filled by recvPacket; drained elsewhere.
    /// </summary>
    public Queue<PacketChunk> m_queRecvPacket = new Queue<PacketChunk>();
    /// <summary>
    /// Filled by exceptionHandler, one entry for each Connect that had a queued request type.
    /// </summary>
    public Queue<HandlerInfo> m_queRecvHandler = new Queue<HandlerInfo>();

    /// <summary>
    /// Pending Connect request types, in call order, waiting for exceptionHandler.
    /// </summary>
    public Queue<eTODO_TYPE> m_queSendType = new Queue<eTODO_TYPE>();

    /// <summary>
    /// sendRoomReady reads this map and sends nothing for a user with no entry.
    /// </summary>
    public Dictionary<long, bool> m_dicUserReady = new Dictionary<long, bool>(); // 유저 레디정보 키=> 유저시퀀스  value => 레디상태
    /// <summary>
    /// Swaps in new empty collections instead of clearing the old ones, so a reference held
    /// elsewhere still points at the old contents. The flag, status text and room state are left
    /// unchanged.
    /// </summary>
    public void Init()
    {
        m_queRecvPacket = new Queue<PacketChunk>();
        m_queRecvHandler = new Queue<HandlerInfo>();
        m_queSendType = new Queue<eTODO_TYPE>();
        m_dicUserReady = new Dictionary<long, bool>();
    }
    //=====================================================================================
    // TCP 변수
    //=====================================================================================
    #endregion
}
