using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The chat (ChatNetworkInstance through ChatWrapper and 004's Connector) and the world-boss room (TCPInstance and
    /// TCPRecver through packet.connector) against their stand-ins on 127.0.0.1.
    /// </summary>
    public class NetworkJobTests : IDisposable
    {
        const long MY_SEQ = 501;
        const int WORLD_BOSS_UID = 8;   // TCPRecver joins and creates rooms of this world-boss uid

        readonly ChatServer m_chat = new ChatServer();
        readonly RoomServer m_room = new RoomServer();

        public NetworkJobTests()
        {
            GameWorld.Start();
            AccountDetail account = new AccountDetail();
            account.userSeq = MY_SEQ;
            account.gameDb = 1;
            account.nickName = "tester";
            UserInfo.getInstance().setAccountInfo(account);

            ChatNetworkInstance.CHAT_SERVER_ADDRESS = "127.0.0.1";
            TCPInstance.STR_TCP_IP = "127.0.0.1";
            // The chat's first frame (Start) reads the player's language, which its channel numbers are made from.
            _ = ChatNetworkInstance.Instance;
            EngineLoop.Step();
        }

        public void Dispose()
        {
            // The servers go first, so that no answer reaches the chat once its GameObject (and with it the
            // connector and its reconnect timer) is destroyed.
            m_chat.Stop();
            m_room.Stop();
            ChatNetworkInstance chat = ChatNetworkInstance.Instance;
            WaitFor(() => !chat.IS_CONNECTED);
            UnityEngine.Object.DestroyImmediate(chat.gameObject);
            packet.singleton<packet.connector>.instance.close();
        }

        // ---- helpers ----------------------------------------------------------------------------------------------

        /// <summary>Steps frames until the condition holds or the time runs out (the sockets answer on their threads;
        /// the bound is generous for a loaded machine, the wait ends as soon as the condition holds).</summary>
        static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                if (condition())
                    return true;
                EngineLoop.Step();
                Thread.Sleep(5);
            }
            return condition();
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static int RealChannel(int channel)
        {
            return (int)ChatNetworkInstance.m_eCurrentLangCode * 500 + channel;
        }

        /// <summary>The chat as the game starts it: Init at login, ConnectServer, then SignIn in the lobby.</summary>
        ChatNetworkInstance StartChat(int port, string userId)
        {
            ChatNetworkInstance.PORT = port;
            ChatNetworkInstance chat = ChatNetworkInstance.Instance;
            chat.Init();
            ChatManager.Instance.Init();
            chat.ConnectServer();
            Assert.True(WaitFor(() => chat.IS_CONNECTED), "the chat did not connect");
            chat.SignIn(userId);
            return chat;
        }

        bool ChatShows(string text)
        {
            return ChatManager.Instance.m_listContent.Any(s => s.Contains(text));
        }

        // ---- chat -------------------------------------------------------------------------------------------------

        [Fact]
        public void ChatMessageGoesToTheChannelAndComesBackToTheChatWindow()
        {
            UserInfo.getInstance().m_cAccountInfo.guildSeq = 77;
            ChatNetworkInstance chat = StartChat(m_chat.Start(), "tester");

            // Sign-in joins channel 1 of the player's language, then the guild's room.
            Assert.True(WaitFor(() => chat.IS_SIGNIN_SERVER && chat.IS_GUILD_CHANNEL_IN));
            Assert.Equal(RealChannel(1), m_chat.User("tester").Channel);
            Assert.Equal("77", m_chat.User("tester").Guild);

            chat.OnSendMessage(eMsgType.NORMAL, "hello channel");
            chat.OnSendMessage(eMsgType.GUILD, "hello guild");
            Assert.True(WaitFor(() => ChatShows("hello channel") && ChatShows("hello guild")));

            m_chat.Say(RealChannel(1), "other", "hi tester");
            m_chat.Notify("server maintenance");
            Assert.True(WaitFor(() => ChatShows("hi tester") && ChatShows("server maintenance")));
        }

        [Fact]
        public void ChatUserChannelChangeLeavesAndJoinsTheNewChannel()
        {
            ChatNetworkInstance chat = StartChat(m_chat.Start(), "tester");
            Assert.True(WaitFor(() => chat.IS_SIGNIN_SERVER && m_chat.User("tester")?.Channel == RealChannel(1)));

            chat.ChannelChattingJoinFromUser(7);

            Assert.True(WaitFor(() => m_chat.User("tester").Channel == RealChannel(7)));
            Assert.True(WaitFor(() => ChatManager.Instance.m_nCurrentChannel == RealChannel(7)));
        }

        [Fact]
        public void ChatFullChannelMakesTheClientTryTheNextOne()
        {
            m_chat.FullChannels.Add(RealChannel(1));
            m_chat.FullChannels.Add(RealChannel(2));
            ChatNetworkInstance chat = StartChat(m_chat.Start(), "tester");

            Assert.True(WaitFor(() => m_chat.User("tester")?.Channel == RealChannel(3)));
        }

        [Fact]
        public void ChatRefusedSignInAsksForARetry()
        {
            m_chat.SignInError = ChatServer.ERR_WRONG_USER_ID + 2;   // err_invalid_token
            ChatNetworkInstance chat = StartChat(m_chat.Start(), "tester");

            Assert.True(WaitFor(() => chat.NEED_RETRY_SIGNIN));
            Assert.False(chat.IS_SIGNIN_SERVER);
            Assert.Null(m_chat.User("tester"));
        }

        [Fact]
        public void ChatConnectsAndSignsInOnceTheRefusingServerComesUp()
        {
            int port = FreePort();
            ChatNetworkInstance.PORT = port;
            ChatNetworkInstance chat = ChatNetworkInstance.Instance;
            chat.Init();
            ChatManager.Instance.Init();

            // Refused: no connection, and the sign-in waits for one.
            chat.ConnectServer();
            chat.SignIn("tester");
            Assert.False(WaitFor(() => chat.IS_CONNECTED, 300));

            // The connector retries on its own; the stored player id signs in on connect.
            m_chat.Start(port);
            Assert.True(WaitFor(() => chat.IS_SIGNIN_SERVER));
            Assert.True(WaitFor(() => m_chat.User("tester")?.Channel == RealChannel(1)));
        }

        [Fact]
        public void ChatDroppedConnectionReconnectsIntoTheSameChannel()
        {
            ChatNetworkInstance chat = StartChat(m_chat.Start(), "tester");
            Assert.True(WaitFor(() => chat.IS_SIGNIN_SERVER && m_chat.User("tester")?.Channel == RealChannel(1)));
            chat.ChannelChattingJoinFromUser(5);
            Assert.True(WaitFor(() => m_chat.User("tester").Channel == RealChannel(5)));

            m_chat.DropAll();

            Assert.True(WaitFor(() => !chat.IS_CONNECTED && !chat.IS_SIGNIN_SERVER));
            Assert.True(WaitFor(() => chat.IS_SIGNIN_SERVER && m_chat.User("tester")?.Channel == RealChannel(5)));
        }

        // ---- world-boss room ------------------------------------------------------------------------------------

        TCPInstance StartRoom(int port)
        {
            TCPInstance.USHORT_TCP_PORT = (ushort)port;
            TCPInstance tcp = TCPInstance.Instance;
            tcp.Init();
            tcp.m_bIsConnect = false;
            tcp.m_cRoomState.Init();
            TCPRecver.Instance.Init();
            return tcp;
        }

        /// <summary>The acks of protocol that arrived and wait for TCPRecver (no frame is stepped meanwhile).</summary>
        static List<packet.message> Waiting(TCPInstance tcp, uint protocol)
        {
            return tcp.m_queRecvPacket.ToArray().Where(c => c.m_packetProcol == protocol).Select(c => c.m_msgRecv).ToList();
        }

        static bool WaitWithoutFrames(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end && !condition())
                Thread.Sleep(5);
            return condition();
        }

        [Fact]
        public void RoomJoinAppliesTheRoomAndAnAttackHitsTheBoss()
        {
            RoomServer.Room room = m_room.CreateRoom(WORLD_BOSS_UID, 900, true);
            TCPInstance tcp = StartRoom(m_room.Start());

            // Connect, then TCPRecver sends the join the connect was for and applies the acks.
            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_JOINROOM);
            Assert.True(WaitFor(() => tcp.m_cRoomState.m_nRoomNo == room.No));
            Assert.Equal(900, tcp.m_cRoomState.m_nRoomOwnerSeq);
            Assert.Equal(WORLD_BOSS_UID, tcp.m_cRoomState.m_nRoomUID);
            Assert.False(tcp.m_cRoomState.m_bIsRoomOwner);
            Assert.True(WaitFor(() => tcp.m_strStatusText.Contains("MsgResult SUCCESS")));
            Assert.Same(room, m_room.RoomOf(MY_SEQ));

            // Ready: the ack flips the player's entry (which the hero's registration in the room makes).
            tcp.m_dicUserReady[MY_SEQ] = false;
            tcp.sendRoomReady();
            Assert.True(WaitFor(() => tcp.m_dicUserReady[MY_SEQ]));
            Assert.True(room.Members.Single(m => m.Sequence == MY_SEQ).Ready);

            // The game under way: an attack on the boss comes back with the damage and the boss's hp.
            room.Started = true;
            room.BossHp = 10;
            tcp.sendAttack(120, 40, 1, (int)MY_SEQ, new List<long> { 1 }, true);

            Assert.True(WaitWithoutFrames(() => Waiting(tcp, RoomServer.ACK_ATTACK).Count > 0));
            packet.ack_attack attack = Waiting(tcp, RoomServer.ACK_ATTACK)[0].get<packet.ack_attack>();
            Assert.Equal(MY_SEQ, attack.from);
            Assert.Equal(1, attack.bumped);
            Assert.Equal(1, attack.to.Single().sequence);
            Assert.Equal(9, attack.to.Single().hp);
        }

        [Fact]
        public void RoomCreateMakesThePlayerTheOwnerWhoStartsTheBattle()
        {
            GlobalVariables.g_eGameMode = eGAMEMODE.NORMAL;
            // The audio manager prefab the level load pauses the music with.
            EngineLoop.RegisterResource("Prefabs/Audio/AudioManager", () =>
            {
                GameObject prefab = EngineLoop.MakeAsset("AudioManager");
                prefab.AddComponent<sAudioManager>();
                GameObject bgm = EngineLoop.MakeAsset("BGM");
                bgm.AddComponent<AudioSource>();
                bgm.transform.parent = prefab.transform;
                return prefab;
            });
            TCPInstance tcp = StartRoom(m_room.Start());

            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_CREATEROOM);

            Assert.True(WaitFor(() => tcp.m_cRoomState.m_bIsRoomOwner && tcp.m_cRoomState.m_nRoomOwnerSeq == MY_SEQ));
            Assert.Equal(MY_SEQ, m_room.RoomOf(MY_SEQ).Owner);

            // The start's ack loads the world-boss battle.
            tcp.sendRoomStart();
            Assert.True(WaitFor(() => GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS));
            Assert.True(m_room.RoomOf(MY_SEQ).Started);
        }

        [Fact]
        public void RoomJoinOfAMissingRoomIsRefusedWithTheServerCode()
        {
            TCPInstance tcp = StartRoom(m_room.Start());
            tcp.m_cRoomState.m_nRoomUID = WORLD_BOSS_UID;
            tcp.m_cRoomState.m_nRoomNo = 99;

            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_INVITE_JOINROOM);

            Assert.True(WaitFor(() => tcp.m_strStatusText.Contains("MsgResult ROOM_NOT_FOUND")));
            Assert.Null(m_room.RoomOf(MY_SEQ));
        }

        [Fact]
        public void RoomHeaderPastAnyMessageEndsTheConnection()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<SocketError> listReport = new List<SocketError>();
            packet.connector cConnector = new packet.connector();
            cConnector.connect("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, e => { lock (listReport) listReport.Add(e); });
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                byte[] header = new byte[packet.message.HEADER_SIZE];
                BitConverter.GetBytes(uint.MaxValue).CopyTo(header, 0);
                peer.GetStream().Write(header, 0, header.Length);
                Assert.True(WaitFor(() => { lock (listReport) return listReport.Contains(SocketError.ConnectionReset); }));
            }
            cConnector.close();
            listener.Stop();
        }

        [Fact]
        public void RoomRefusedConnectionLetsTheNextConnectTryAgain()
        {
            int port = FreePort();
            TCPInstance tcp = StartRoom(port);

            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_CREATEROOM);
            Assert.True(WaitFor(() => tcp.m_bIsConnect == false && tcp.m_strStatusText.Contains(((int)SocketError.ConnectionRefused).ToString())));

            m_room.Start(port);
            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_CREATEROOM);
            Assert.True(WaitFor(() => tcp.m_cRoomState.m_bIsRoomOwner));
        }

        [Fact]
        public void RoomDroppedConnectionReconnectsAfterTheRoomScreenCloses()
        {
            TCPInstance tcp = StartRoom(m_room.Start());
            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_CREATEROOM);
            Assert.True(WaitFor(() => tcp.m_cRoomState.m_bIsRoomOwner));

            // The server drops the player (and so the room); closing the room screen disconnects, as
            // UIWorldBossRoom.OnDestroy does, and the next Connect makes a new connection.
            m_room.DropAll();
            Assert.True(WaitFor(() => m_room.RoomOf(MY_SEQ) == null));
            tcp.Disconnect();
            Assert.False(tcp.m_cRoomState.m_bIsRoomOwner);

            tcp.Connect(null, 0, eTODO_TYPE.CONNECT_CREATEROOM);
            Assert.True(WaitFor(() => tcp.m_cRoomState.m_bIsRoomOwner && m_room.RoomOf(MY_SEQ) != null));
        }
    }
}
