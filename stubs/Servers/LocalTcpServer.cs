// Stand-in for the game's chat and world-boss room servers: the plain TCP listener on 127.0.0.1 both stand-ins
// answer on, one reading thread per connected client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    /// <summary>
    /// One connected client. Send writes whole frames (safe from any thread); State is the stand-in's own record of it.
    /// </summary>
    public sealed class TcpSession
    {
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly object m_sendLock = new object();

        public TcpSession(TcpClient client)
        {
            m_client = client;
            m_stream = client.GetStream();
        }

        public object State;

        public bool Send(byte[] frame)
        {
            lock (m_sendLock)
            {
                try
                {
                    m_stream.Write(frame, 0, frame.Length);
                    return true;
                }
                catch (IOException) { return false; }
                catch (ObjectDisposedException) { return false; }
            }
        }

        public void Close()
        {
            Socket socket = m_client.Client;
            if (socket == null)
                return;
            try { socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { } catch (ObjectDisposedException) { }
            m_client.Close();
        }

        /// <summary>Reads exactly buffer.Length bytes; false when the client has gone.</summary>
        public bool ReadFully(byte[] buffer)
        {
            int read = 0;
            try
            {
                while (read < buffer.Length)
                {
                    int n = m_stream.Read(buffer, read, buffer.Length - read);
                    if (n <= 0)
                        return false;
                    read += n;
                }
                return true;
            }
            catch (IOException) { return false; }
            catch (ObjectDisposedException) { return false; }
        }
    }

    /// <summary>
    /// A TcpListener on 127.0.0.1 (port 0 picks a free one). Each accepted client gets a thread that calls
    /// readLoop until it returns, then closed(session). Stop closes the listener and every client; DropAll only the clients.
    /// </summary>
    public sealed class LocalTcpServer
    {
        readonly string m_name;
        readonly Action<TcpSession> m_readLoop;
        readonly Action<TcpSession> m_closed;
        readonly List<TcpSession> m_sessions = new List<TcpSession>();
        TcpListener m_listener;

        public LocalTcpServer(string name, Action<TcpSession> readLoop, Action<TcpSession> closed)
        {
            m_name = name;
            m_readLoop = readLoop;
            m_closed = closed;
        }

        public int Port { get; private set; }

        public int Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            TcpListener listener = m_listener;
            Thread accept = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = m_name + "-accept" };
            accept.Start();
            return Port;
        }

        public void Stop()
        {
            if (m_listener != null)
            {
                m_listener.Stop();
                m_listener = null;
            }
            DropAll();
        }

        public void DropAll()
        {
            TcpSession[] sessions;
            lock (m_sessions)
            {
                sessions = m_sessions.ToArray();
                m_sessions.Clear();
            }
            foreach (TcpSession session in sessions)
                session.Close();
        }

        void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }

                client.NoDelay = true;
                TcpSession session = new TcpSession(client);
                lock (m_sessions)
                    m_sessions.Add(session);
                Thread reader = new Thread(() => Serve(session)) { IsBackground = true, Name = m_name + "-client" };
                reader.Start();
            }
        }

        void Serve(TcpSession session)
        {
            try
            {
                m_readLoop(session);
            }
            catch (Exception e)
            {
                Console.WriteLine("[{0}] client error: {1}", m_name, e.Message);
            }
            lock (m_sessions)
                m_sessions.Remove(session);
            session.Close();
            m_closed(session);
        }
    }
}
