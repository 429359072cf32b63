using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A TCP client of the simple net protocol (SimpleMsg frames: protocol int64, sequence uint32,
/// ack int32, needAck byte, body length int32, UTF-8 JSON body; little-endian). SetData sets the
/// endpoint and the receive buffer size, Connect connects and starts receiving, Send numbers each
/// message and keeps its ack callback until a frame acknowledging that number arrives. Every
/// received message goes to the receive delegate; connect results and the disconnect go to the
/// delegates added for their event.
/// </summary>
public class SimpleNet
{
    public enum eDelegateEvent
    {
        CONNECT_COMPLETE = 0,
        CONNECT_ERROR_TIMED_OUT,
        CONNECT_ERROR_REFUSED,
        CONNECT_ERROR_UNREACHABLE,
        CONNECT_ERROR_AGAIN,
        DISCONNECT_COMPLETE,
    }

    public delegate void DelegateEvent(SocketError errorCode, string msg);
    public delegate void DelegateRecv(SimpleMsg msg);
    public delegate void DelegateAck(SimpleMsg msg);

    /// <summary>How long Connect waits for the server, in milliseconds.</summary>
    public int m_nConnectTimeout = 5000;

    private string m_strIP = string.Empty;
    private int m_nPort = 0;
    private int m_nBufferSize = 4096;

    private Socket m_socket;
    private uint m_nSequence = 0;
    private readonly object m_lock = new object();
    private readonly Dictionary<eDelegateEvent, DelegateEvent> m_dicEvents = new Dictionary<eDelegateEvent, DelegateEvent>();
    private readonly Dictionary<uint, DelegateAck> m_dicAcks = new Dictionary<uint, DelegateAck>();
    private DelegateRecv m_dgRecv;

    public void AddDelegateEvent(eDelegateEvent _eEvent, DelegateEvent _dgEvent)
    {
        lock (m_lock)
        {
            DelegateEvent dg;
            m_dicEvents.TryGetValue(_eEvent, out dg);
            m_dicEvents[_eEvent] = dg + _dgEvent;
        }
    }

    public void SetDelegateRecv(DelegateRecv _dgRecv)
    {
        m_dgRecv = _dgRecv;
    }

    public void SetData(string _strIP, int _nPort, int _nBufferSize)
    {
        m_strIP = _strIP;
        m_nPort = _nPort;
        m_nBufferSize = _nBufferSize;
    }

    /// <summary>
    /// Connects to the endpoint set by SetData; true when connected. The outcome also goes to the
    /// delegates of its event.
    /// </summary>
    public bool Connect()
    {
        ShutDown();
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket.ReceiveBufferSize = m_nBufferSize;
        SocketError eError = SocketError.Success;
        try
        {
            IAsyncResult ar = socket.BeginConnect(m_strIP, m_nPort, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(m_nConnectTimeout))
            {
                eError = SocketError.TimedOut;
                socket.Close();
            }
            else
            {
                socket.EndConnect(ar);
            }
        }
        catch (SocketException e)
        {
            eError = e.SocketErrorCode;
            socket.Close();
        }

        if (eError != SocketError.Success)
        {
            FireEvent(ConnectEvent(eError), eError, eError.ToString());
            return false;
        }

        m_socket = socket;
        Thread thread = new Thread(() => ReceiveLoop(socket));
        thread.IsBackground = true;
        thread.Start();
        FireEvent(eDelegateEvent.CONNECT_COMPLETE, SocketError.Success, m_strIP + ":" + m_nPort);
        return true;
    }

    /// <summary>
    /// Sends msg; with _bNeedAck the callback runs when the server acknowledges it. False when not
    /// connected or the send fails.
    /// </summary>
    public bool Send(SimpleMsg _msg, DelegateAck _dgAck, bool _bNeedAck)
    {
        Socket socket = m_socket;
        if (socket == null || _msg == null)
            return false;

        uint nSequence;
        lock (m_lock)
        {
            nSequence = ++m_nSequence;
            if (_bNeedAck && _dgAck != null)
                m_dicAcks[nSequence] = _dgAck;
        }

        try
        {
            byte[] bytes = _msg.Generate(nSequence, 0, _bNeedAck);
            int nSent = 0;
            while (nSent < bytes.Length)
                nSent += socket.Send(bytes, nSent, bytes.Length - nSent, SocketFlags.None);
            return true;
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            lock (m_lock)
            {
                m_dicAcks.Remove(nSequence);
            }
            return false;
        }
    }

    /// <summary>
    /// Closes the connection; the disconnect delegates run when one was open.
    /// </summary>
    public void ShutDown()
    {
        Socket socket = m_socket;
        m_socket = null;
        if (socket == null)
            return;

        try { socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
        socket.Close();
        lock (m_lock)
        {
            m_dicAcks.Clear();
        }
        FireEvent(eDelegateEvent.DISCONNECT_COMPLETE, SocketError.Success, "shutdown");
    }

    private static eDelegateEvent ConnectEvent(SocketError _eError)
    {
        switch (_eError)
        {
            case SocketError.TimedOut: return eDelegateEvent.CONNECT_ERROR_TIMED_OUT;
            case SocketError.ConnectionRefused: return eDelegateEvent.CONNECT_ERROR_REFUSED;
            case SocketError.HostUnreachable:
            case SocketError.NetworkUnreachable:
            case SocketError.HostNotFound: return eDelegateEvent.CONNECT_ERROR_UNREACHABLE;
            default: return eDelegateEvent.CONNECT_ERROR_AGAIN;
        }
    }

    private void FireEvent(eDelegateEvent _eEvent, SocketError _eError, string _strMsg)
    {
        DelegateEvent dg;
        lock (m_lock)
        {
            m_dicEvents.TryGetValue(_eEvent, out dg);
        }
        if (dg != null)
            dg(_eError, _strMsg);
    }

    private void ReceiveLoop(Socket _socket)
    {
        try
        {
            NetworkStream stream = new NetworkStream(_socket, false);
            BinaryReader reader = new BinaryReader(stream);
            while (true)
            {
                long nProtocol = reader.ReadInt64();
                uint nSequence = reader.ReadUInt32();
                int nAck = reader.ReadInt32();
                bool bNeedAck = reader.ReadBoolean();
                int nLength = reader.ReadInt32();
                byte[] body = reader.ReadBytes(nLength);
                if (body.Length < nLength)
                    break;

                SimpleMsg msg = new SimpleMsg(nProtocol);
                msg.SetMsgDirectly(Encoding.UTF8.GetString(body));

                DelegateAck dgAck = null;
                lock (m_lock)
                {
                    if (m_dicAcks.TryGetValue((uint)nAck, out dgAck))
                        m_dicAcks.Remove((uint)nAck);
                }
                if (dgAck != null)
                    dgAck(msg);

                if (m_dgRecv != null)
                    m_dgRecv(msg);
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
        {
        }

        // The server closed the connection, or ShutDown did.
        if (_socket == m_socket)
        {
            m_socket = null;
            _socket.Close();
            FireEvent(eDelegateEvent.DISCONNECT_COMPLETE, SocketError.ConnectionReset, "disconnected");
        }
    }
}
