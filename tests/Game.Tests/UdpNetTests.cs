/*
 * Checks that two udpNet peers on loopback find each other and exchange a message, reaching
 * private members by reflection: the udpClient field gives each peer's bound address,
 * InsertDirAddr registers the other peer, and Send transmits. Both address entries must be marked
 * asked before sending is checked, and the finally block closes both clients even when an
 * assertion fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    public class UdpNetTests
    {
        const uint Ask = 7;

        /// <summary>
        /// Invokes a private instance method with one argument; an unknown name gives a null
        /// MethodInfo, so the call throws.
        /// </summary>
        static object Call(udpNet net, string name, object arg)
        {
            return typeof(udpNet).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(net, new object[] { arg });
        }

        static UdpClient Client(udpNet net)
        {
            return (UdpClient)typeof(udpNet).GetField("udpClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(net);
        }

        [Fact]
        public void TwoPeers_LearnEachOthersAddressThroughTheAsks_AndSendReachesTheOthersReceive()
        {
            SimpleMsg[] received = new SimpleMsg[2];
            // Port 0 lets the OS pick a free port, so the real addresses are read back from the
            // bound sockets below.
            udpNet a = new udpNet(new IPEndPoint(IPAddress.Loopback, 0), 6, Ask, (code, msg) => { }, msg => received[0] = msg);
            udpNet b = new udpNet(new IPEndPoint(IPAddress.Loopback, 0), 6, Ask, (code, msg) => { }, msg => received[1] = msg);
            IPEndPoint aAddr = (IPEndPoint)Client(a).Client.LocalEndPoint;
            IPEndPoint bAddr = (IPEndPoint)Client(b).Client.LocalEndPoint;
            udpNet.SDirAddr toB = new udpNet.SDirAddr(2, bAddr, bAddr);
            udpNet.SDirAddr toA = new udpNet.SDirAddr(1, aAddr, aAddr);
            try
            {
                Call(a, "InsertDirAddr", toB);
                Call(b, "InsertDirAddr", toA);

                // Polls for up to ten seconds until both entries are marked asked; only then are
                // the stored direct addresses compared.
                Assert.True(SpinWait.SpinUntil(() => toA.isAsk && toB.isAsk, 10000));
                Assert.Equal(bAddr, toB.dirAddr);
                Assert.Equal(aAddr, toA.dirAddr);

                SimpleMsg msg = new SimpleMsg(40);
                msg.Add("hp", 120);
                Assert.True((bool)Call(a, "Send", msg));
                Assert.True((bool)Call(b, "Send", msg));
                Assert.True(SpinWait.SpinUntil(() => received[0] != null && received[1] != null, 10000));
                // Both peers sent the same message, so each received copy must serialize to the
                // same output as the original.
                Assert.Equal(msg.Generate(0, 0, false), received[0].Generate(0, 0, false));
                Assert.Equal(msg.Generate(0, 0, false), received[1].Generate(0, 0, false));
            }
            finally
            {
                toA.isAsk = toB.isAsk = true;   // no further asks go out on the closed clients
                Client(a).Close();
                Client(b).Close();
            }
        }
    }
}
