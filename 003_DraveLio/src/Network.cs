/*
 * A MonoBehaviour that owns one SimpleNet connection for its lifetime. Start registers one handler
 * for every connect and disconnect event and a receive handler, passes the server address, port
 * and 4096 to SetData, and then connects. OnRecv adds each incoming message to msgQue. Request
 * builders create a SimpleMsg with a protocol id, add key/value fields and send it with
 * AckCallback. OnApplicationQuit shuts the connection down and drops the reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

public class Network : MonoBehaviour
{
    // The server's address is a setting: the environment's SIMPLE_NET_HOST and SIMPLE_NET_PORT
    // (e.g. 127.0.0.1) replace the default, and a run may also set these fields.
    public static string STR_SERVER_IP = System.Environment.GetEnvironmentVariable("SIMPLE_NET_HOST") ?? "192.168.137.128";
    /// <summary>
    /// TryParse fails on a missing or non-numeric variable, so unset or "abc" gives 8080 and "9000"
    /// gives 9000. Both values are read once, when the class is first used.
    /// </summary>
    public static int N_SERVER_PORT = int.TryParse(System.Environment.GetEnvironmentVariable("SIMPLE_NET_PORT"), out int nPort) ? nPort : 8080;

    /// <summary>
    /// The game server's message table: each message id is the key of its text, which the
    /// string tables resolve.
    /// </summary>
    public class GameServerTable
    {
        /// <summary>
        /// Shared instance. GetMustOutputMessage returns the id as decimal text, so 42 gives "42".
        /// </summary>
        public static readonly GameServerTable Default = new GameServerTable();

        public string GetMustOutputMessage(int _nMessageId)
        {
            return _nMessageId.ToString();
        }
    }

    Queue<SimpleMsg> msgQue = new Queue<SimpleMsg>();
    SimpleNet objectNet = new SimpleNet();

    void OnApplicationQuit()
    {
        objectNet.ShutDown();
        objectNet = null;
    }

    void Start ()
    {
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.CONNECT_COMPLETE, DelegateEvent);
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.CONNECT_ERROR_TIMED_OUT, DelegateEvent);
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.CONNECT_ERROR_REFUSED, DelegateEvent);
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.CONNECT_ERROR_UNREACHABLE, DelegateEvent);
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.CONNECT_ERROR_AGAIN, DelegateEvent);
        objectNet.AddDelegateEvent(SimpleNet.eDelegateEvent.DISCONNECT_COMPLETE, DelegateEvent);
        objectNet.SetDelegateRecv(OnRecv);
        // The host and port are passed by value at this point. Reassigning the static fields after
        // Start does not change this connection.
        objectNet.SetData(STR_SERVER_IP, N_SERVER_PORT, 4096);
        // How the connection turns out is reported through the CONNECT_* and DISCONNECT events
        // registered above.
        bool bResult = objectNet.Connect();
    }


    void Update ()
    {
    }

    void SendLogin()
    {
        SimpleMsg msg = new SimpleMsg((long)Protocol.eProtocol.REQ_LOGIN_1);

        msg.Add("INPUTLOVEKEY", "I love you too");

        objectNet.Send(msg, AckCallback, true);
    }


    void SendLogout()
    {
        SimpleMsg msg = new SimpleMsg((long)Protocol.eProtocol.REQ_LOGOUT_1);

        msg.Add("SendRequestCodeKey", 55);
        msg.Add("INPUTLOVEKEY", "I love you");

        objectNet.Send(msg, AckCallback, true);
    }

    void SendPlayFinish2()
    {
        SimpleMsg msg = new SimpleMsg((long)Protocol.eProtocol.REQ_PLAY_FINISH);

        // Sends the same fields and item array as SendPlayFinish, but as one prewritten JSON
        // string set directly instead of being built with Add calls.
        msg.SetMsgDirectly("{\"SendRequestCodeKey\":53, \"INPUTLOVEKEY\":\"I love you\", \"playGUID\":12341242, \"worldID\":1, \"characterID\":1, \"playTime\":1000, \"sVersion\":123, \"array\":[{\"itemID\":1, \"quantity\":1}, {\"itemID\":2, \"quantity\":1}]}");

        objectNet.Send(msg, AckCallback, true);
    }

    void SendPlayFinish()
    {
        SimpleMsg msg = new SimpleMsg((long)Protocol.eProtocol.REQ_PLAY_FINISH);

        msg.Add("SendRequestCodeKey", 53);
        msg.Add("INPUTLOVEKEY", "I love you");
        msg.Add("playGUID", 12341242);
        msg.Add("worldID", 1);
        msg.Add("characterID", 1);
        msg.Add("playTime", 1000);
        msg.Add("sVersion", 123);

        // Each dictionary is one item entry with its itemID and quantity. This request carries two
        // items, IDs 1 and 2, one of each.
        List<Dictionary<string, object>> tArray = new List<Dictionary<string, object>>();
        {
            Dictionary<string, object> elemDict1 = new Dictionary<string, object>();
            Dictionary<string, object> elemDict2 = new Dictionary<string, object>();

            elemDict1.Add("itemID", 1);
            elemDict1.Add("quantity", 1);

            elemDict2.Add("itemID", 2);
            elemDict2.Add("quantity", 1);

            tArray.Add(elemDict1);
            tArray.Add(elemDict2);
        }

        msg.Add("array", tArray);

        objectNet.Send(msg, AckCallback, true);
    }

    void AckCallback(SimpleMsg msg)
    {
    }


    void DelegateEvent(SocketError errorCode, string msg)
    {
    }

    void OnRecv(SimpleMsg msg)
    {
        // Received messages are kept in arrival order and not handled here.
        msgQue.Enqueue(msg);
    }
}
