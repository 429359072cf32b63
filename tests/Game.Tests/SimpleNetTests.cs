/*
 * Runs the game's socket client against a TcpListener on a loopback port chosen by the system. The
 * peer reads each frame the client sends and writes replies built with SimpleMsg. Helpers accept
 * the connection, parse a frame's header and body, poll a condition, and build a SimpleNet that
 * logs every delegate event as "event:code". The tests check the Network component's send and
 * receive path, that ack callbacks match their sequence once, and the refused, timed-out and
 * dropped connection paths. xUnit builds a new instance per test, so each test gets its own
 * listener, stopped in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Network.cs (the test component: connects on Start, sends login/logout/play-finish with an ack callback and
    /// queues what it receives) through SimpleNet against a peer on 127.0.0.1 that reads and answers SimpleMsg frames.
    /// </summary>
    public class SimpleNetTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads it back once the listener has
        /// started.
        /// </summary>
        readonly TcpListener m_peer = new TcpListener(IPAddress.Loopback, 0);

        public SimpleNetTests()
        {
            GameWorld.Start();
            m_peer.Start();
        }

        public void Dispose()
        {
            m_peer.Stop();
        }

        int Port { get { return ((IPEndPoint)m_peer.LocalEndpoint).Port; } }

        // ---- the peer's side of a SimpleMsg frame --------------------------------------------------------------------

        class Frame { public long protocol; public uint sequence; public int ack; public bool needAck; public string body; }

        /// <summary>
        /// Waits up to 5 seconds for the client to connect and gives reads the same limit, so a
        /// missing frame fails the test instead of hanging it.
        /// </summary>
        TcpClient Accept()
        {
            Task<TcpClient> accept = m_peer.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000), "no connection reached the peer");
            TcpClient client = accept.Result;
            client.ReceiveTimeout = 5000;
            return client;
        }

        /// <summary>
        /// Reads little-endian: an 8-byte protocol, a 4-byte sequence, a 4-byte ack, a 1-byte
        /// needAck flag, then a 4-byte length and that many UTF-8 body bytes; a body of {} is 2
        /// bytes after the length.
        /// </summary>
        static Frame Read(TcpClient client)
        {
            BinaryReader reader = new BinaryReader(client.GetStream());
            Frame f = new Frame();
            f.protocol = reader.ReadInt64();
            f.sequence = reader.ReadUInt32();
            f.ack = reader.ReadInt32();
            f.needAck = reader.ReadBoolean();
            f.body = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            return f;
        }

        static void Answer(TcpClient client, long protocol, int ack, string body)
        {
            SimpleMsg msg = new SimpleMsg(protocol);
            msg.SetMsgDirectly(body);
            // Passes 0, the acknowledged sequence and false; the ack tests rely on the second
            // value being matched against the client's sequences.
            byte[] bytes = msg.Generate(0, ack, false);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Polls every 10 ms until the condition holds and returns false once the deadline, 3
        /// seconds by default, has passed.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int milliseconds = 3000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(10);
            }
            return true;
        }

        SimpleNet NewNet(List<string> events)
        {
            SimpleNet net = new SimpleNet();
            // One handler per eDelegateEvent value, so any event fired is recorded, e.g.
            // "CONNECT_COMPLETE:Success"; entries are added under a lock on the list, the same
            // lock the tests take to read it.
            foreach (SimpleNet.eDelegateEvent e in Enum.GetValues(typeof(SimpleNet.eDelegateEvent)))
            {
                SimpleNet.eDelegateEvent ev = e;
                net.AddDelegateEvent(ev, (code, msg) => { lock (events) events.Add(ev + ":" + code); });
            }
            // Tests that need another port call SetData again after this.
            net.SetData("127.0.0.1", Port, 4096);
            return net;
        }

        // ---- the job --------------------------------------------------------------------------------------------------

        [Fact]
        public void NetworkComponent_ConnectsOnStart_SendsPlayFinish_AndQueuesTheServersAck()
        {
            // The static address and port are set before AddComponent so Start connects to this
            // peer.
            Network.STR_SERVER_IP = "127.0.0.1";
            Network.N_SERVER_PORT = Port;
            GameObject go = new GameObject("Network");
            Network network = go.AddComponent<Network>();
            EngineLoop.Step();   // Start connects

            using (TcpClient client = Accept())
            {
                // SendMessage calls the component's method by name.
                go.SendMessage("SendPlayFinish");
                Frame sent = Read(client);
                Assert.Equal((long)Protocol.eProtocol.REQ_PLAY_FINISH, sent.protocol);
                // The first send gets sequence 1 and asks for an ack; the next one gets 2.
                Assert.Equal(1u, sent.sequence);
                Assert.True(sent.needAck);
                JsonData body = JsonMapper.ToObject(sent.body);
                Assert.Equal(12341242, (int)body["playGUID"]);
                Assert.Equal(2, (int)body["array"][1]["itemID"]);

                // The prebuilt form carries the same payload.
                go.SendMessage("SendPlayFinish2");
                Frame sent2 = Read(client);
                Assert.Equal(2u, sent2.sequence);
                // Both bodies are parsed and serialised again, so only the payload is compared and
                // not its formatting.
                Assert.Equal(body.ToJson(), JsonMapper.ToObject(sent2.body).ToJson());

                // Acknowledges sequence 1, the first send.
                Answer(client, (long)Protocol.eProtocol.REQ_PLAY_FINISH, (int)sent.sequence, "{\"result\":0}");
                // msgQue is private, so it is read by reflection; the reply arrives
                // asynchronously, so WaitFor polls until it is queued.
                Queue<SimpleMsg> queue = (Queue<SimpleMsg>)typeof(Network).GetField("msgQue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(network);
                Assert.True(WaitFor(() => queue.Count == 1));

                // Quitting shuts the connection: the peer reads its end.
                Application.Quit();
                // A read returning 0 means the client closed its end.
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
            }
        }

        // ---- rules and error paths -------------------------------------------------------------------------------------

        [Fact]
        public void Ack_RunsOnlyForTheSequenceItAcknowledges_AndOnlyOnce()
        {
            List<string> events = new List<string>();
            SimpleNet net = NewNet(events);
            List<string> acks = new List<string>();
            int received = 0;
            // Counts every received frame, acked or not, so the wait below knows that all five
            // answers have arrived.
            net.SetDelegateRecv(msg => Interlocked.Increment(ref received));
            Assert.True(net.Connect());
            using (TcpClient client = Accept())
            {
                net.Send(new SimpleMsg(1), msg => { lock (acks) acks.Add("first"); }, true);
                net.Send(new SimpleMsg(2), msg => { lock (acks) acks.Add("second"); }, true);
                net.Send(new SimpleMsg(3), msg => { lock (acks) acks.Add("unasked"); }, false);
                // Array elements are evaluated left to right, so the three reads return the
                // sequences in the order sent.
                Assert.Equal(new uint[] { 1, 2, 3 }, new[] { Read(client).sequence, Read(client).sequence, Read(client).sequence });

                // Each answer gives protocol, then ack. Only acks 2 and 1 match a send that asked
                // for one, and each runs once, in the order answered.
                Answer(client, 2, 2, "{}");
                Answer(client, 9, 0, "{}");   // a push acknowledging nothing
                Answer(client, 2, 2, "{}");   // the same ack again
                Answer(client, 3, 3, "{}");   // sent without needAck
                Answer(client, 1, 1, "{}");
                Assert.True(WaitFor(() => Volatile.Read(ref received) == 5));
                lock (acks) Assert.Equal(new[] { "second", "first" }, acks);
            }
            net.ShutDown();
        }

        [Fact]
        public void Connect_ToAClosedPort_FiresRefused_AndSendFails()
        {
            List<string> events = new List<string>();
            SimpleNet net = NewNet(events);
            // Stopping the listener leaves its port closed, so the connect is refused.
            m_peer.Stop();

            Assert.False(net.Connect());
            Assert.Equal(new[] { "CONNECT_ERROR_REFUSED:ConnectionRefused" }, events);
            // With no connection, Send returns false.
            Assert.False(net.Send(new SimpleMsg(1), msg => { }, true));
        }

        [Fact]
        public void Connect_ToAPeerThatNeverAnswers_TimesOut()
        {
            // A listener whose accept queue is full drops new connection requests, so the connect goes unanswered.
            using (Socket full = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                full.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                // A backlog of 0 plus four pending connects fills the accept queue, and nothing
                // ever accepts them.
                full.Listen(0);
                int port = ((IPEndPoint)full.LocalEndPoint).Port;
                List<Socket> fillers = new List<Socket>();
                try
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        // A non-blocking connect returns at once; the SocketException for a
                        // connect still in progress is expected and ignored.
                        s.Blocking = false;
                        try { s.Connect(IPAddress.Loopback, port); } catch (SocketException) { }
                        fillers.Add(s);
                    }
                    // Gives the pending connects time to reach the listener's queue.
                    Thread.Sleep(100);

                    List<string> events = new List<string>();
                    SimpleNet net = NewNet(events);
                    // Replaces the port NewNet set, pointing the client at the full listener.
                    net.SetData("127.0.0.1", port, 4096);
                    // A short connect timeout keeps the test quick; the expected event is
                    // TIMED_OUT rather than REFUSED.
                    net.m_nConnectTimeout = 300;
                    Assert.False(net.Connect());
                    Assert.Equal(new[] { "CONNECT_ERROR_TIMED_OUT:TimedOut" }, events);
                }
                finally
                {
                    // Closing the fillers in finally frees them even when an assertion fails.
                    foreach (Socket s in fillers) s.Close();
                }
            }
        }

        [Fact]
        public void PeerDropsTheConnection_FiresDisconnect_SendFails_AndConnectAgainReachesThePeer()
        {
            List<string> events = new List<string>();
            SimpleNet net = NewNet(events);
            Assert.True(net.Connect());
            // Accepts and at once closes the connection, so the client sees the peer drop it.
            Accept().Close();

            // The disconnect is reported asynchronously, so the test polls for it under the events
            // lock.
            Assert.True(WaitFor(() => { lock (events) return events.Contains("DISCONNECT_COMPLETE:ConnectionReset"); }));
            Assert.False(net.Send(new SimpleMsg(1), msg => { }, true));

            // The listener keeps running, so a new connect after the drop must reach it.
            Assert.True(net.Connect());
            using (TcpClient client = Accept())
            {
                Assert.True(net.Send(new SimpleMsg(1), msg => { }, true));
                Assert.Equal(1L, Read(client).protocol);
                net.ShutDown();
            }
            // Full history: each connect reports Success, the peer's drop reports ConnectionReset,
            // and ShutDown reports Success.
            lock (events) Assert.Equal(new[] { "CONNECT_COMPLETE:Success", "DISCONNECT_COMPLETE:ConnectionReset", "CONNECT_COMPLETE:Success", "DISCONNECT_COMPLETE:Success" }, events);
        }
    }
}
