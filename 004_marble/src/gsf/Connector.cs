/*
 * Keeps a TCP client connection to one server endpoint, sends length-prefixed GSF messages and
 * routes received ones to handlers registered by message id. The caller sets the connected, close
 * and idle delegates, calls Initialize, then Start. Start resolves the address and begins an
 * asynchronous connect; its callback either posts the first receive or arms the reconnect timer.
 * Each receive completion passes the bytes to GSFSerializer.CombineMessage, deserializes every
 * completed message, dispatches it and posts the next receive. The idle timer and reconnect timer
 * run on thread-pool threads and share isStart_, lastRecvTime_ and socket_ with the socket
 * callbacks.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using marble.gsf.error;
using marble.gsf.protocol;
using marble.crypto;

namespace marble.gsf
{
    public class Connector
    {
        /// <summary>
        /// Bounds in milliseconds of the random extra delay for one reconnect attempt.
        /// backoffNodeMap_ holds these, keyed by attempt number.
        /// </summary>
        private class BackoffNode
        {
            public int minMilliseconds_;
            public int maxMilliseconds_;
            public BackoffNode (int minMilliseconds, int maxMilliseconds)
            {
                minMilliseconds_ = minMilliseconds;
                maxMilliseconds_ = maxMilliseconds;
            }
        }
        public delegate void CloseDelegate (GSFErrorCode errorCode);
        public delegate void ConnectedDelegate (GSFErrorCode errorCode);
        public delegate void IdleDelegate ();
        public delegate void SentDelegate (int errorCode);

        private Socket              socket_;
        private IPEndPoint          serverEndPoint_;
        private string              serverAddr_;
        private int                 serverPort_;

        private Timer               reconnectTimer_;
        /// <summary>
        /// Base reconnect delay in milliseconds. A value of 0 or less turns reconnecting off in
        /// StartReconnectTimer, and Start overwrites this only with a positive argument.
        /// </summary>
        private int                 reconnectTime_   = 0;
        /// <summary>
        /// Attempt number, cycling 1 to 3, used as the key into backoffNodeMap_. A successful
        /// connect resets it to 0.
        /// </summary>
        private int                 reconnectCount_  = 0;

        private Random              random_ = new Random();
        private Dictionary<int, BackoffNode> backoffNodeMap_ = new Dictionary<int, BackoffNode>();

        private Timer               idleTimer_;
        /// <summary>
        /// Number of seconds without received data before the idle delegate is raised.
        /// </summary>
        private int                 idleTime_ = 60;
        /// <summary>
        /// UtcNow ticks of the last received data. It is accessed with Interlocked because the idle
        /// timer thread reads it, and 0 means disconnected, which stops idle reports.
        /// </summary>
        private long                lastRecvTime_ = 0;
        /// <summary>
        /// Stop clears this, so callbacks still in flight neither dispatch, raise close nor
        /// reconnect.
        /// </summary>
        private bool                isStart_ = false;

        ConnectedDelegate           connectedDelegate_;
        CloseDelegate               closeDelegate_;
        SentDelegate                sentDelegate_;
        IdleDelegate                idleDelegate_;

        /// <summary>
        /// Holds the partial frame left between receives. It is passed to CombineMessage by ref, so
        /// it persists across callbacks.
        /// </summary>
        private MessageBuffer               prevMessageBuffer_;
        private GSFProtocolSerializer       gsfProtocolSerializer_;
        private GsfDispatcher               gsfDispatcher_;

        public Connector ()
        {
            gsfDispatcher_ = new GsfDispatcher();
            gsfProtocolSerializer_ = new GSFProtocolSerializer();
            // Three backoff steps. Attempt 1 adds 1000 to 1999 ms, attempt 2 adds 2000 to 3999 ms
            // and attempt 3 adds 4000 to 5999 ms, because Random.Next excludes the upper bound.
            backoffNodeMap_.Add(1, new BackoffNode(1000,  2000));
            backoffNodeMap_.Add(2, new BackoffNode(2000,  4000));
            backoffNodeMap_.Add(3, new BackoffNode(4000, 6000));
        }

        ~Connector()
        {
            this.Stop();
        }

        /// <summary>
        /// Stores host text. The name is resolved and a fresh socket is created only in Start, so
        /// each Start gets a new socket.
        /// </summary>
        public void Initialize(string addr, int port, int idleTime)
        {
            serverAddr_ = addr;
            serverPort_ = port;
            idleTime_ = idleTime;
        }

        /// <summary>
        /// Creates the socket at once and clears serverAddr_, so Start uses this endpoint and
        /// socket as they are. OnReconnect calls this again to get a new socket after a close.
        /// </summary>
        public void Initialize(IPEndPoint endPoint, int idleTime)
        {
            serverEndPoint_ = endPoint;
            serverAddr_ = null;
            socket_ = new Socket(serverEndPoint_.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            idleTime_ = idleTime;
        }

        /// <summary>
        /// The list goes to the static GSFSerializer, not to this instance.
        /// </summary>
        public void SetCipherKeyList(CipherKeyList cipherKeyList)
        {
            GSFSerializer.SetCipherKeyList(cipherKeyList);
        }

        public void SetHMACInfoList(HMACInfoList hmacInfoList)
        {
            GSFSerializer.SetHMACInfoList(hmacInfoList);
        }

        public void AddDispatch (GsfDispatcher.DispatcherFunc dispatchDelegate, CipherType cipherType, HMACType hmacType, object msg)
        {
            gsfDispatcher_.AddDispatch(dispatchDelegate, cipherType, hmacType, msg);;
        }

        /// <summary>
        /// Returns false without connecting unless the connected, close and idle delegates are all
        /// set, so these must be set first. A true result only means the connect has begun; its
        /// outcome arrives through the connected delegate.
        /// </summary>
        public bool Start (int reconnectTimeMillisec = 1000)
        {
            if (0 < reconnectTimeMillisec)
            {
                reconnectTime_ = reconnectTimeMillisec;
            }

            if (null == connectedDelegate_ || null == closeDelegate_ || null == idleDelegate_)
            {
                return false;
            }

            isStart_ = true;
            // Seeds the receive time so that idle time counts from Start and not from tick 0.
            Interlocked.Exchange(ref lastRecvTime_, DateTime.UtcNow.Ticks);
            // Fires OnIdle at once and then every 10 seconds, so idleness is detected up to 10 s
            // late. With idleTime 60, silence since time t is reported on the first tick at or
            // after t+60 s.
            idleTimer_ = new Timer(OnIdle, null, 0, 10 * 1000);

            if (null != serverAddr_)
            {
                IPAddress ip;

                try
                {
                    ip = IPAddress.Parse(serverAddr_);
                }
                catch (System.Exception)
                {
                    // Text that is not an IP literal makes Parse throw. The name is then resolved
                    // through DNS and its first address is used.
                    ip = Dns.GetHostAddresses(serverAddr_)[0];
                }
                
                serverEndPoint_ = new IPEndPoint(ip, serverPort_);

                // A still-connected earlier socket is shut down before it is replaced.
                if (null != socket_ && socket_.Connected)
                {
                    socket_.Shutdown(SocketShutdown.Both);
                    socket_.Close();
                }

                socket_ = new Socket(serverEndPoint_.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            }

            SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
            socketAsyncEventArgs.RemoteEndPoint = serverEndPoint_;
            socketAsyncEventArgs.Completed += OnConnectCallback;

            // A connect that completes at once raises no Completed event: its callback is called here.
            if (!socket_.ConnectAsync(socketAsyncEventArgs))
            {
                OnConnectCallback(socket_, socketAsyncEventArgs);
            }
            return true;
        }

        public void Stop ()
        {
            isStart_ = false;
            if (null != idleTimer_)
            {
                idleTimer_.Dispose();
            }
            
            if (null != reconnectTimer_)
            {
                reconnectTimer_.Dispose();
                reconnectTimer_ = null;
            }

            if (null != socket_ && socket_.Connected)
            {
                socket_.Shutdown(SocketShutdown.Both);
                socket_.Close();
            }
        }


        public void SetConnectedDelegate (ConnectedDelegate connectedDelegate)
        {
            connectedDelegate_ = connectedDelegate;
        }

        public void SetCloseDelegate (CloseDelegate closeDelegate)
        {
            closeDelegate_ = closeDelegate;
        }

        public void SetIdleDelegate (IdleDelegate idleDelegate)
        {
            idleDelegate_ = idleDelegate;
        }

        public bool SendGSFMessage (GSFMessage gsfMessage, CipherType cipherType, HMACType hmacType, ref GSFErrorCode errorCode)
        {
            
            // Cipher and HMAC are applied through GSFSerializer; on failure its error code is
            // passed back unchanged.
            if (!GSFSerializer.SerializeGSFMessage(cipherType, hmacType, ref gsfMessage, ref errorCode))
            {
                return false;
            }

            MemoryStream memoryStream = new MemoryStream();
            gsfProtocolSerializer_.Serialize(memoryStream, gsfMessage);
            byte[] body = memoryStream.ToArray();

            // BitConverter gives the length in machine byte order. Reversing it on a little-endian
            // machine makes a big-endian 4-byte prefix: a 300-byte body gives 00 00 01 2C.
            byte[] header = BitConverter.GetBytes(body.Length);
            Array.Reverse(header);

            byte[] buffer = new byte[body.Length + 4];
            header.CopyTo(buffer, 0);
            body.CopyTo(buffer, header.Length);

            memoryStream.Flush();
            memoryStream.Close();
            memoryStream.Dispose();

            // The result only tells whether the send was queued. The completion status goes to
            // sentDelegate_.
            return SendMessage(buffer);
        }

        /// <summary>
        /// On success this resets the backoff count and posts the first receive into a 1024-byte
        /// buffer; on failure it arms the reconnect timer. In both cases the connected delegate
        /// gets ERROR_NONE or ERROR_CONNECT_TO_SERVER_FAILED.
        /// </summary>
        private void OnConnectCallback(object sender, SocketAsyncEventArgs e)
        {
            GSFErrorCode errorCode = GSFErrorCode.ERROR_NONE;

            if (socket_.Connected)
            {
                SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
                socketAsyncEventArgs.SetBuffer(new byte[1024], 0, 1024);
                socketAsyncEventArgs.Completed += OnRecvCallback;

                reconnectCount_ = 0;

                if (!socket_.ReceiveAsync(socketAsyncEventArgs))
                {
                    OnRecvCallback(socket_, socketAsyncEventArgs);
                }
            }
            else
            {
                StartReconnectTimer();
                errorCode = GSFErrorCode.ERROR_CONNECT_TO_SERVER_FAILED;
            }

            // This runs after the receive is posted, so a receive that completes synchronously
            // dispatches data before the connected delegate runs.
            connectedDelegate_.Invoke(errorCode);
        }

        /// <summary>
        /// Reports the SocketError as an int (0 for Success) when a sent delegate is set. It then
        /// disposes the args, which SendMessage created for this single send.
        /// </summary>
        private void OnSendCallback(object sender, SocketAsyncEventArgs e)
        {
            if (null != sentDelegate_)
            {
                sentDelegate_.Invoke((int)e.SocketError);
            }

            e.Dispose();
            e = null;
        }

        private void OnRecvCallback(object sender, SocketAsyncEventArgs e)
        {
            // Zero bytes means the peer closed the connection or the receive failed.
            if (e.BytesTransferred <= 0)
            {
                // Zeroing the receive time stops OnIdle from reporting while disconnected.
                Interlocked.Exchange(ref lastRecvTime_, 0);

                // After Stop, the close delegate and the reconnect are both skipped.
                if (isStart_)
                {
                    closeDelegate_.Invoke(GSFErrorCode.ERROR_NONE);    
                    socket_.Close();
                    StartReconnectTimer();
                }
                return;
            }

            // Only the filled part is copied, because e.Buffer is the reused 1024-byte receive
            // buffer.
            byte[] receiveBuffer = new byte[e.BytesTransferred];
            Array.Copy(e.Buffer, 0, receiveBuffer, 0, e.BytesTransferred);

            Interlocked.Exchange(ref lastRecvTime_, DateTime.UtcNow.Ticks);

            List<MessageBuffer> newCompletedMessages = new List<MessageBuffer>();
            // Appends the bytes to any partial frame in prevMessageBuffer_ and returns every
            // completed frame, so a frame longer than 1024 bytes is assembled over several
            // receives. On a false result the method returns before the next receive is posted,
            // and no more data is read on this socket.
            if (!GSFSerializer.CombineMessage(receiveBuffer, receiveBuffer.Length, ref newCompletedMessages, ref prevMessageBuffer_))
            {
                return;
            }

            foreach (MessageBuffer messageBuffer in newCompletedMessages)
            {
                // A stopped connector hands nothing more to its handlers.
                if (!isStart_)
                {
                    return ;
                }

                MemoryStream memoryStream = new MemoryStream();
                memoryStream.Write(messageBuffer.body_, 0, messageBuffer.body_.Length);
                memoryStream.Position = 0;
                GSFMessage gsfMessage = new GSFMessage();
                // Only the outer GSFMessage is deserialized here. Decryption and the HMAC check
                // happen in DoDispatch, with the types registered for the message id.
                gsfProtocolSerializer_.Deserialize(memoryStream, gsfMessage, typeof(GSFMessage));
                memoryStream.Flush();
                memoryStream.Close();
                memoryStream.Dispose();

                // Handlers run on this socket callback thread, before the next receive is posted.
                gsfDispatcher_.DoDispatch(gsfMessage);
            }
            if (socket_.Connected)
            {
                // The same args and buffer are reused for the next read; a synchronous completion
                // recurses into this method.
                if (!socket_.ReceiveAsync(e))
                {
                    OnRecvCallback(socket_, e);
                }
            }
        }

        /// <summary>
        /// Raises the idle delegate on every 10-second tick while at least idleTime_ seconds have
        /// passed since the last receipt, so it can fire many times and not just once.
        /// </summary>
        private void OnIdle(object state)
        {
            long now = DateTime.UtcNow.Ticks;
            long lastTime = Interlocked.Read(ref lastRecvTime_);

            if (0 == lastTime)
            {
                return ;
            }

            long elapsed = now - lastTime;
            double diff = TimeSpan.FromTicks(elapsed).TotalSeconds;

            if (idleTime_ <= diff)
            {
                idleDelegate_.Invoke();
            }
        }
        
        /// <summary>
        /// Each send gets its own args. An exception from SendAsync, for example on a closed
        /// socket, makes this return false.
        /// </summary>
        private bool SendMessage (byte[] buffer)
        {
            SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
            socketAsyncEventArgs.SetBuffer(buffer, 0, buffer.Length);
            socketAsyncEventArgs.Completed += OnSendCallback;

            try
            {
                if (!socket_.SendAsync(socketAsyncEventArgs))
                {
                    OnSendCallback(this, socketAsyncEventArgs);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Advances the attempt counter 1, 2, 3 and back to 1, and adds that step's random backoff
        /// to the base. Example: with reconnectTime_ 1000 and the third attempt, the delay is 1000
        /// + 4000..5999, which is 5000 to 6999 ms.
        /// </summary>
        private int nextReconnectTimeMilliseconds()
        {
            ++reconnectCount_;

            if (!backoffNodeMap_.ContainsKey(reconnectCount_))
            {
                reconnectCount_ = 1;
            }

            BackoffNode node;

            if (!backoffNodeMap_.TryGetValue(reconnectCount_, out node))
            {
                return reconnectTime_;
            }

            return reconnectTime_ + random_.Next(node.minMilliseconds_, node.maxMilliseconds_);
        }

        /// <summary>
        /// Uses a one-shot timer (period -1). An existing timer is re-armed with Change rather than
        /// created again.
        /// </summary>
        private void StartReconnectTimer()
        {
            if (0 >= reconnectTime_)
            {
                return ;
            }

            int reconnectMilliseconds = this.nextReconnectTimeMilliseconds();

            if (0 < reconnectMilliseconds)
            {
                if (null == reconnectTimer_)
                {
                    reconnectTimer_ = new Timer(OnReconnect, null, reconnectMilliseconds, -1);
                }
                else
                {
                    reconnectTimer_.Change(reconnectMilliseconds, -1);
                }
            }
        }

        private void OnReconnect (object state)
        {
            // A timer a connect or receive callback still in flight set after Stop does not start the connector again.
            if (!isStart_)
            {
                return ;
            }

            // Re-initializes from whichever target was first given, host text or endpoint, so that
            // Start gets a new socket in place of the closed one.
            if (null != serverAddr_ && 0 < serverAddr_.Length)
            {
                this.Initialize(serverAddr_, serverPort_, idleTime_);
            }
            else
            {
                this.Initialize(serverEndPoint_, idleTime_);
            }

            // Start(1000) resets the base delay to 1000 ms, whatever value was passed to the first
            // Start.
            this.Start(1000);
        }
    } // public class Connector
} // namespace marble.gsf
