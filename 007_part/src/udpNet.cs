/*
 * Keeps direct UDP paths to peers by probing them with ask messages. The constructor binds one
 * UdpClient and starts a background receive thread. InsertDirAddr registers a peer and starts a
 * pool callback that sends ask=false probes to the peer's public and private endpoints every two
 * seconds. The receive thread answers each probe with ask=true, and when it gets such an answer it
 * stores the sender as that peer's dirAddr. Send broadcasts to all peers, but only once every peer
 * has a dirAddr. The dirClients dictionary and its SDirAddr entries are shared by the caller, the
 * pool callbacks and the receive thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

/// <summary>
/// UDP网络类
/// </summary>
public class udpNet
{
    public delegate void DelegateException(SocketError errCode, String msg);//异常委托
    public delegate void DelegateReceive(SimpleMsg msg);//接收信息委托

    /// <summary>
    /// Per-peer record: the two candidate endpoints to probe, and the endpoint that actually
    /// answered.
    /// </summary>
    public class SDirAddr
    {
        public long serialID = Int64.MaxValue;//序列号
        public IPEndPoint publicAddr;//公网地址
        public IPEndPoint privateAddr;//内网地址
        /// <summary>
        /// Set by receiveLoop to whichever of publicAddr or privateAddr answered last; it stays
        /// null until then, and while it is null Send refuses to send.
        /// </summary>
        public IPEndPoint dirAddr;//直连地址
        public bool isAsk; //是否已请求
        /// <summary>
        /// Probe rounds already sent; directCallback stops once this passes 10.
        /// </summary>
        public int count = 0;//请求次数

        public SDirAddr(long serial, IPEndPoint pubAddr, IPEndPoint priAddr)
        {
            serialID = serial;
            publicAddr = pubAddr;
            privateAddr = priAddr;
        }
    };
    
    /// <summary>
    /// Keyed by SDirAddr.serialID; filled by InsertDirAddr and read by Send and receiveLoop.
    /// </summary>
    Dictionary<long, SDirAddr> dirClients; //直连客户端列表
    long serialID; //客户端序列号
    
    uint protocolKeepAlive; //心跳协议
    uint protocolAsk; //请求协议
    DelegateException dgException; //异常委托
    DelegateReceive dgReceive; //接收数据委托

    IPEndPoint relayServer; //中转服务器地址
    
    private UdpClient udpClient; //端口实例

    /// <summary>
    /// 构造: UDP client on the local address, the two protocol ids and the two delegates
    /// </summary>
    public udpNet(IPEndPoint localAddr, uint keepAlive, uint ask, DelegateException exception, DelegateReceive receive)
    {
        dirClients = new Dictionary<long, SDirAddr>();
        udpClient = new UdpClient(localAddr);
        protocolKeepAlive = keepAlive;
        protocolAsk = ask;
        dgException = exception;
        dgReceive = receive;
        // The delegates are stored before the thread starts, because receiveLoop may call them at
        // once.
        new Thread(receiveLoop) { IsBackground = true }.Start();
    }

    /// <summary>
    /// 析构
    /// </summary>
    ~udpNet()
    {
    }

    /// <summary>
    /// 发送数据(内部函数)
    /// </summary>
    /// <param name="msg">数据</param>
    internal bool Send(SimpleMsg msg)
    {
        // All-or-nothing precheck: if any peer still lacks dirAddr, nothing is sent and false is
        // returned. With no peers, nothing is sent and true is returned.
        foreach (var _msg in dirClients)
        {
            if (_msg.Value.dirAddr == null)
                return false;
        }
        foreach (var _msg in dirClients)
        {
            try
            {
                // The frame is rebuilt for each peer. A SocketException stops the loop, so peers
                // after the failing one are not sent to.
                byte[] bts = msg.Generate((uint)0, 0, false);
                udpClient.Send(bts, bts.Length, _msg.Value.dirAddr);
            }
            catch (SocketException e)
            {
                dgException(e.SocketErrorCode, e.Message);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 添加客户端直连地址
    /// </summary>
    /// <param name="addr">客户端地址</param>
    internal void InsertDirAddr(SDirAddr addr)
    {
        // A serial that is already present is ignored, so no second probe chain starts for the
        // same peer.
        foreach (var o in dirClients)
        {
            if (o.Key == addr.serialID)
                return;
        }
        dirClients.Add(addr.serialID, addr);
        ThreadPool.QueueUserWorkItem(directCallback, addr);
    }

    /// <summary>
    /// 请求直连地址线程
    /// </summary>
    /// <param name="state"></param>
    void directCallback(object state)
    {
        try
        {
            SDirAddr addr = (SDirAddr)state;
            // The chain ends once receiveLoop has marked the peer as answered. Count is checked
            // before sending, so at most 11 rounds go out (count 0 through 10).
            if (addr.isAsk)
                return;
            if (addr.count > 10)
                return;

            SimpleMsg msg = new SimpleMsg((long)protocolAsk);
            msg.Add("ask", false);
            // Each probe carries the target's own address and port; the receiving side reads only
            // the ask flag.
            msg.Add("ip", addr.publicAddr.Address.ToString());
            msg.Add("port", addr.publicAddr.Port);
            byte[] bts = msg.Generate((uint)0, 0, false);
            udpClient.Send(bts, bts.Length, addr.publicAddr);

            SimpleMsg _msg = new SimpleMsg((long)protocolAsk);
            _msg.Add("ask", false);
            _msg.Add("ip", addr.privateAddr.Address.ToString());
            _msg.Add("port", addr.privateAddr.Port);
            byte[] _bts = _msg.Generate((uint)0, 0, false);
            udpClient.Send(_bts, _bts.Length, addr.privateAddr);

            ++addr.count;

            // Instead of looping, the callback sleeps and then requeues itself, holding a pool
            // thread for the two-second wait. A SocketException reports the error and ends the
            // chain.
            Thread.Sleep(2000);
            ThreadPool.QueueUserWorkItem(directCallback, addr);
        }
        catch (SocketException e)
        {
            dgException(e.SocketErrorCode, e.Message);
        }
    }

    /// <summary>
    /// 接收线程: answers an ask, learns the direct address from an answer, hands every other
    /// message to dgReceive; ends when udpClient is closed
    /// </summary>
    void receiveLoop()
    {
        try
        {
            while (true)
            {
                IPEndPoint from = null;
                // Expected frame layout: 8-byte protocol, 9 skipped bytes, 4-byte body length,
                // then the UTF-8 JSON body; for example, a 20-byte body makes a 41-byte datagram.
                BinaryReader reader = new BinaryReader(new MemoryStream(udpClient.Receive(ref from)));
                long protocol = reader.ReadInt64();
                reader.ReadBytes(9); // sequence, ack, needAck
                string body = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
                if (protocol != protocolAsk)
                {
                    SimpleMsg msg = new SimpleMsg(protocol);
                    msg.SetMsgDirectly(body);
                    dgReceive(msg);
                }
                else if (!(bool)JsonMapper.ToObject(body)["ask"])
                {
                    SimpleMsg msg = new SimpleMsg(protocolAsk);
                    msg.Add("ask", true);
                    byte[] bts = msg.Generate((uint)0, 0, false);
                    udpClient.Send(bts, bts.Length, from);
                }
                else
                {
                    // An ask=true reply confirms a path: every peer whose public or private
                    // endpoint equals the sender gets it as dirAddr, which also stops that peer's
                    // probe chain.
                    foreach (var o in dirClients.Values)
                    {
                        if (from.Equals(o.publicAddr) || from.Equals(o.privateAddr))
                        {
                            o.dirAddr = from;
                            o.isAsk = true;
                        }
                    }
                }
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
        {
            // Closing udpClient (Client is then null; a blocked Receive returns an empty frame)
            // ends the loop without an error.
            if (e is SocketException se && udpClient.Client != null)
                dgException(se.SocketErrorCode, se.Message);
        }
    }
}
