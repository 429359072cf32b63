using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    public class UdpNetTests
    {
        const uint Ask = 7;

        static udpNet NewNet()
        {
            return new udpNet(new IPEndPoint(IPAddress.Loopback, 0), 6, Ask, (code, msg) => { }, msg => { });
        }

        static object Call(udpNet net, string name, object arg)
        {
            return typeof(udpNet).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(net, new object[] { arg });
        }

        static UdpClient Peer()
        {
            UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            peer.Client.ReceiveTimeout = 20000;
            return peer;
        }

        static byte[] AskBytes(IPEndPoint to)
        {
            SimpleMsg msg = new SimpleMsg(Ask);
            msg.Add("ask", false);
            msg.Add("ip", to.Address.ToString());
            msg.Add("port", to.Port);
            return msg.Generate(0, 0, false);
        }

        [Fact]
        public void InsertDirAddr_SendsAskToPublicAndPrivateAddress()
        {
            using (UdpClient pub = Peer())
            using (UdpClient pri = Peer())
            {
                IPEndPoint pubAddr = (IPEndPoint)pub.Client.LocalEndPoint;
                IPEndPoint priAddr = (IPEndPoint)pri.Client.LocalEndPoint;
                udpNet.SDirAddr addr = new udpNet.SDirAddr(1, pubAddr, priAddr);

                Call(NewNet(), "InsertDirAddr", addr);

                IPEndPoint from = null;
                Assert.Equal(AskBytes(pubAddr), pub.Receive(ref from));
                Assert.Equal(AskBytes(priAddr), pri.Receive(ref from));
                addr.isAsk = true;
            }
        }

        [Fact]
        public void Send_FailsUntilDirectAddressIsKnownThenReachesPeer()
        {
            using (UdpClient peer = Peer())
            {
                IPEndPoint peerAddr = (IPEndPoint)peer.Client.LocalEndPoint;
                udpNet.SDirAddr addr = new udpNet.SDirAddr(2, peerAddr, peerAddr);
                addr.isAsk = true;
                udpNet net = NewNet();
                Call(net, "InsertDirAddr", addr);
                SimpleMsg msg = new SimpleMsg(40);
                msg.Add("hp", 120);

                Assert.False((bool)Call(net, "Send", msg));

                addr.dirAddr = peerAddr;
                Assert.True((bool)Call(net, "Send", msg));
                IPEndPoint from = null;
                Assert.Equal(msg.Generate(0, 0, false), peer.Receive(ref from));
            }
        }
    }
}
