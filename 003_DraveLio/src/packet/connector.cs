/*
 * Sends and receives framed messages over one TCP socket at a time. connect replaces any earlier
 * socket and its error handler, and the completion callback reports Success and starts a
 * background thread that reads frames until the socket fails or closes. Each frame's body goes to
 * the handler registered for its protocol id, or is dropped when none is registered. Only the
 * handler table is guarded by m_lock; m_socket is copied into locals instead. A callback or loop
 * whose socket is no longer m_socket reports nothing, so closing or reconnecting never reports
 * errors from the old connection.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace packet
{
    /// <summary>
    /// The TCP connection to the world-boss room server. Handlers are registered per protocol id;
    /// connect reports its outcome, and later socket errors, to the given handler. Received
    /// messages are handed to their protocol's handler on the receive thread.
    /// </summary>
    public class connector
    {
        /// <summary>
        /// Called on the receive thread and outside m_lock, so a handler may itself register
        /// handlers without deadlocking.
        /// </summary>
        public delegate void messageHandler(uint _protocol, message _msg);

        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes; a header claiming 2,000,000 leaves the loop, which then
        /// reports ConnectionReset for the current socket.
        /// </summary>
        private const uint MAX_BODY_SIZE = 1024 * 1024;

        private readonly Dictionary<uint, messageHandler> m_dicHandlers = new Dictionary<uint, messageHandler>();
        private readonly object m_lock = new object();
        private Socket m_socket;
        private Action<SocketError> m_dgError;

        /// <summary>
        /// Closes any open connection and forgets every handler.
        /// </summary>
        public void init()
        {
            close();
            lock (m_lock)
            {
                m_dicHandlers.Clear();
            }
        }

        public void registMessage(uint _protocol, messageHandler _handler)
        {
            lock (m_lock)
            {
                // Assignment by index, so registering an id again replaces its earlier handler
                // instead of throwing.
                m_dicHandlers[_protocol] = _handler;
            }
        }

        /// <summary>
        /// Connects in the background; _dgError gets Success or the socket error.
        /// </summary>
        public void connect(string _strIP, ushort _nPort, Action<SocketError> _dgError)
        {
            // Closing first means the old socket no longer equals m_socket, so its pending
            // callback and receive loop stay silent.
            close();
            m_dgError = _dgError;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_socket = socket;
            try
            {
                // The socket is passed as state so OnConnect compares the socket it started with,
                // not whatever m_socket holds by then.
                socket.BeginConnect(_strIP, _nPort, OnConnect, socket);
            }
            catch (SocketException e)
            {
                Report(e.SocketErrorCode);
            }
        }

        public bool connected()
        {
            // Local copy: close on another thread may null m_socket between the null check and the
            // Connected read.
            Socket socket = m_socket;
            return socket != null && socket.Connected;
        }

        /// <summary>
        /// False when not connected or the send fails.
        /// </summary>
        public bool send(message _msg)
        {
            if (_msg == null || !connected())
                return false;
            try
            {
                byte[] bytes = _msg.toBytes();
                int nSent = 0;
                // Send may accept fewer bytes than offered, so this loops; a 100-byte message
                // taken as 60 then 40 needs two calls.
                while (nSent < bytes.Length)
                    nSent += m_socket.Send(bytes, nSent, bytes.Length - nSent, SocketFlags.None);
                return true;
            }
            catch (SocketException e)
            {
                Report(e.SocketErrorCode);
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        public void close()
        {
            Socket socket = m_socket;
            m_socket = null;
            if (socket != null)
            {
                // Shutdown runs only on a connected socket and its error is ignored so Close still
                // runs; closing makes the receive thread's blocking Receive fail.
                try { if (socket.Connected) socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
                socket.Close();
            }
        }

        private void OnConnect(IAsyncResult _ar)
        {
            Socket socket = (Socket)_ar.AsyncState;
            try
            {
                socket.EndConnect(_ar);
            }
            catch (SocketException e)
            {
                if (socket == m_socket)
                    Report(e.SocketErrorCode);
                return;
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed before the connect finished, so there is nothing to
                // report.
                return;
            }

            // Success is reported before the reader starts; the background flag keeps this thread
            // from holding the process open at exit.
            Report(SocketError.Success);
            Thread thread = new Thread(() => ReceiveLoop(socket));
            thread.IsBackground = true;
            thread.Start();
        }

        private void ReceiveLoop(Socket _socket)
        {
            byte[] header = new byte[message.HEADER_SIZE];
            try
            {
                while (true)
                {
                    if (!ReadFully(_socket, header))
                        break;
                    // Header layout: body length at byte 0, protocol at byte 4, message type at
                    // byte 8, read in the machine's byte order.
                    uint nLength = BitConverter.ToUInt32(header, 0);
                    uint nProtocol = BitConverter.ToUInt32(header, 4);
                    eMESSEGETYPE eType = (eMESSEGETYPE)header[8];
                    // The length comes from the peer: one past any message ends the connection.
                    if (nLength > MAX_BODY_SIZE)
                        break;
                    byte[] body = new byte[nLength];
                    if (!ReadFully(_socket, body))
                        break;

                    messageHandler handler = null;
                    lock (m_lock)
                    {
                        m_dicHandlers.TryGetValue(nProtocol, out handler);
                    }
                    // With no handler the body is still consumed, so the next read starts on the
                    // next header.
                    if (handler != null)
                        handler(nProtocol, new message(nProtocol, eType, body));
                }
            }
            catch (SocketException e)
            {
                if (_socket == m_socket)
                    Report(e.SocketErrorCode);
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            // The server closed the connection.
            if (_socket == m_socket)
                Report(SocketError.ConnectionReset);
        }

        private static bool ReadFully(Socket _socket, byte[] _buffer)
        {
            int nRead = 0;
            while (nRead < _buffer.Length)
            {
                int n = _socket.Receive(_buffer, nRead, _buffer.Length - nRead, SocketFlags.None);
                // Receive returns 0 once the peer has shut down, so a partly filled buffer is
                // abandoned and the loop ends.
                if (n <= 0)
                    return false;
                nRead += n;
            }
            return true;
        }

        private void Report(SocketError _err)
        {
            // Copied to a local so the check and the call use the same delegate; close leaves it
            // set, so errors go to the latest connect's handler.
            Action<SocketError> dg = m_dgError;
            if (dg != null)
                dg(_err);
        }
    }
}
