/*
 * Tests that the game's request handlers send their requests through NetworkInstance to a local
 * game API and apply the replies to UserInfo, Settings and the managers. Each test starts from
 * GameWorld.Start and ConnectToApi in the constructor, and Dispose puts back the server URL and
 * cipher flag that several tests change. Some tests point Settings.GAME_SERVER_URL at a
 * CaptureServer, a background HttpListener thread that records each request and answers with a
 * fixed reply, ciphered with AES128.AES when the request was. Send returns an object array whose
 * first element is "success" or "fail" and whose second holds the callback's arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;
using static Game.Tests.GameWorld;

namespace Game.Tests
{
    /// <summary>
    /// The game API handlers (PacketBase) sent through NetworkInstance and NetManager to the game API
    /// stand-in, ciphered with the signed-in session's keys.
    /// </summary>
    public class PacketTests : IDisposable
    {
        /// <summary>The platform's player id, the account id the game signs in with.</summary>
        static string AccountId { get { return SDKManager.PID; } }

        /// <summary>
        /// xUnit makes a new instance for every test, so the game is started and connected to the
        /// API before each one.
        /// </summary>
        public PacketTests()
        {
            GameWorld.Start();
            GameWorld.ConnectToApi();
        }

        public void Dispose()
        {
            // Tests point the URL at a CaptureServer or an unreachable port and one turns
            // ciphering off, so both are restored after every test.
            Settings.GAME_SERVER_URL = GameApiServer.Url;
            Settings.USE_CIPHER_PACKET = true;
        }

        /// <summary>LoginInstance's session start: account id, region, country, secure flag, version, secure module.</summary>
        static object[] StartSession(string _strVersion)
        {
            // The version goes in as a parameter so the refused-client test can send one lower
            // than the server's minimum.
            return Send(DefineBase.SENDTYPE_LOGIN, AccountId, "local", "KR", 1, _strVersion, string.Empty);
        }

        /// <summary>An address on 127.0.0.1 whose port nothing listens on (yet).</summary>
        static string FreeLocalUrl()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped again right after
            // reading it, so the port is left unused.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>A one-off game server on 127.0.0.1 that keeps each request and answers with Reply (ciphered when asked).</summary>
        sealed class CaptureServer : IDisposable
        {
            readonly HttpListener m_listener = new HttpListener();
            /// <summary>
            /// Each entry is path, cipher header value and body, in that order. The listener thread
            /// adds entries while a test may poll the count, so both sides lock the list.
            /// </summary>
            public readonly List<string[]> Requests = new List<string[]>();
            /// <summary>
            /// Set by the test after construction and before any request; Serve reads it anew for
            /// every request.
            /// </summary>
            public string Reply;
            public string Url;

            public CaptureServer()
            {
                Url = FreeLocalUrl();
                m_listener.Prefixes.Add(Url);
                m_listener.Start();
                // A background thread does not keep the test process alive when the listener is
                // left blocked.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                try
                {
                    while (true)
                    {
                        // This blocks until a request arrives. Dispose closes the listener, which
                        // makes the blocked call throw one of the two exceptions caught below, and
                        // that ends the loop.
                        HttpListenerContext context = m_listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        // The reply is ciphered only when the request's header says it was, so the
                        // client decrypts exactly what it ciphered.
                        bool bCipher = context.Request.Headers[PacketBase.ePACKET_HEADER.HEADER_KEY_1] == PacketBase.ePACKET_HEADER.VALUE_CIPHER;
                        lock (Requests) Requests.Add(new[] { context.Request.Url.AbsolutePath, context.Request.Headers[PacketBase.ePACKET_HEADER.HEADER_KEY_1], body });
                        byte[] reply = Encoding.UTF8.GetBytes(bCipher ? AES128.AES.Encrypt(Reply) : Reply);
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        // Closing the response sends it; without this the client would wait for
                        // the rest of the body.
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }

            public void Dispose() { m_listener.Close(); }
        }

        [Fact]
        public void SessionStartAndAccountRefresh_SendCipheredRequests_AndApplyTheRepliesToUserInfoAndManagers()
        {
            // These three are cleared first so the asserts after the session start prove the reply
            // filled them in.
            UserInfo.getInstance().recentlyData = null;
            Settings.DEFAULT_RANK_ARENA_JOIN_COUNT = 0;
            ManagerBase<ShopDataManager>.getInstance().m_CashShopList = null;

            object[] session = StartSession("001/000/000");

            Assert.Equal("success", session[0]);
            // The server opened the account the request named.
            GameApiServer.Account account = GameApiServer.Find(AccountId);
            Assert.NotNull(account);
            Assert.True(account.SessionStarted);
            Assert.NotNull(UserInfo.getInstance().recentlyData);
            // The 5 comes from the server's session reply, not from the client.
            Assert.Equal(5, Settings.DEFAULT_RANK_ARENA_JOIN_COUNT);
            Assert.NotNull(ManagerBase<ShopDataManager>.getInstance().m_CashShopList);

            // The server's account is changed and the client's AccountDetail replaced, so the gold
            // 4321 and level 7 read afterwards can only have come from the refresh reply.
            account.Gold = 4321;
            account.Level = 7;
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            Assert.Equal("success", Send("account/refresh")[0]);

            AccountDetail info = UserInfo.getInstance().m_cAccountInfo;
            Assert.Equal(4321, info.gold);
            Assert.Equal(7, info.level);
            Assert.Equal(account.UserSeq, info.userSeq);
            Assert.Contains("account/refresh -> 0", GameApiServer.Log);
        }

        [Fact]
        public void KeyCheck_HandsTheServersAccountListToTheSuccessCallback()
        {
            Assert.Equal("success", StartSession("001/000/000")[0]);
            GameApiServer.Find(AccountId).Gold = 777;

            // result[1] is the success callback's argument array; its first argument is the
            // account list.
            object[] result = Send(PacketBase.ePACKET_API.PACKET_API_USER_INFO, AccountId);

            Assert.Equal("success", result[0]);
            List<Account> accounts = Assert.IsType<List<Account>>(((object[])result[1])[0]);
            Account account = Assert.Single(accounts);
            Assert.Equal(777, account.gold);
        }

        [Fact]
        public void Request_CarriesItsValues_CipheredWithTheSessionKeyUnlessPacketsArePlain()
        {
            using (CaptureServer server = new CaptureServer())
            {
                // A failcode of 0 makes the handler take the success path.
                server.Reply = "{\"failcode\":0,\"formation_list\":[{\"pos\":1,\"hero_identity\":3}]}";
                Settings.GAME_SERVER_URL = server.Url;
                try
                {
                    Assert.Equal("success", Send("formation/update", "3")[0]);
                    // The second request goes out with ciphering off; the finally turns it back on
                    // even if the first assert fails.
                    Settings.USE_CIPHER_PACKET = false;
                    Assert.Equal("success", Send("formation/update", "4")[0]);
                }
                finally
                {
                    Settings.USE_CIPHER_PACKET = true;
                }

                Assert.Equal(2, server.Requests.Count);
                string[] sealedRequest = server.Requests[0];
                Assert.Equal("/formation/update", sealedRequest[0]);
                Assert.Equal(PacketBase.ePACKET_HEADER.VALUE_CIPHER, sealedRequest[1]);
                // The ciphered body must not show the key in clear, yet it decrypts to the JSON
                // with the value sent as a number.
                Assert.DoesNotContain("formation_id", sealedRequest[2]);
                Assert.Equal("{\"formation_id\":3}", AES128.AES.Decrypt(sealedRequest[2]));
                string[] plainRequest = server.Requests[1];
                Assert.Equal(PacketBase.ePACKET_HEADER.VALUE_PLAIN, plainRequest[1]);
                Assert.Equal("{\"formation_id\":4}", plainRequest[2]);
            }
        }

        [Fact]
        public void GoldUse_TakesTheServersChangeIntoTheAccountsGold()
        {
            using (CaptureServer server = new CaptureServer())
            {
                // The reply's state is the change to apply: 100 gold plus -30 gives the 70 checked
                // below.
                server.Reply = "{\"ride\":0,\"ride_err\":\"NONE\",\"state\":-30}";
                Settings.GAME_SERVER_URL = server.Url;
                UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
                UserInfo.getInstance().m_cAccountInfo.gold = 100;

                Assert.Equal("success", Send("Gold_Use.php", "30")[0]);

                Assert.Equal(70, UserInfo.getInstance().m_cAccountInfo.gold);
            }
        }

        static ObjectActor DeadMonster(bool _bIsBoss)
        {
            GameObject go = new GameObject(_bIsBoss ? "boss" : "slime");
            go.AddComponent<Animation>();
            ObjectActor cActor = go.AddComponent<ObjectMeleeActor>();
            cActor.m_cCharInfo = new MonsterInfo { m_bIsBoss = _bIsBoss };
            cActor.IsDead = true;
            return cActor;
        }

        [Fact]
        public void StageWin_CountsOnlyTheDeadBossesForTheBossKillGuide()
        {
            AchievementGuideManager cGuides = ManagerBase<AchievementGuideManager>.getInstance();
            // Guide 9001 counts boss kills in adventure; marking it PROGRESS below makes the stage
            // win report it.
            cGuides.addCacheItem(0, 9001, new AchievementGuideInfo { UID = 9001, TYPE = AchievementGuideInfo.eType.NORMAL,
                CONTENTS_TYPE = AchievementGuideInfo.eContentsType.ADVENTURE, CONDITION_TYPE = AchievementGuideInfo.eConditionType.BOSS_MONSTER,
                ACTION_TYPE = AchievementGuideInfo.eActionType.KILL_MONSTER_COUNT, GRADE_TYPE = AchievementGuideInfo.eGradeType.NONE,
                PREV_ACHIEVE_UID = 0, NEXT_ACHIEVE_UID = 0 });
            cGuides.UpdateList(new List<AchieveGuide> { new AchieveGuide { achieveId = 9001, status = AchieveGuide.eStatus.PROGRESS } });
            InGameMainBase cMain = new GameObject(Define.InGameMain).AddComponent<InGameMainBase>();
            // Two dead slimes and one dead boss, so only one of the three kills counts toward the
            // guide.
            cMain.m_cActorEnemyList = new List<List<ObjectActor>> { new List<ObjectActor> { DeadMonster(false), DeadMonster(false), DeadMonster(true) } };
            // The win handler reaches the enemy list through this static field.
            InGameLoader.m_cInGameMain = cMain;
            using (CaptureServer server = new CaptureServer())
            {
                server.Reply = "{\"resultCode\":0}";
                Settings.GAME_SERVER_URL = server.Url;
                try
                {
                    // The guide update is a second request sent after the win, so the test waits
                    // until the server has two requests, for up to ANSWER_FRAMES frames.
                    Assert.Equal("success", Send("stageEndWin", new List<int>(), 0, 0, 0, 0, 0, null)[0]);
                    Assert.True(EngineLoop.RunUntil(() => { lock (server.Requests) return server.Requests.Count == 2; }, ANSWER_FRAMES));
                }
                finally
                {
                    // Clearing the static field and marking the guide ALL_COMPLETE keep later
                    // tests from seeing this stage or guide.
                    InGameLoader.m_cInGameMain = null;
                    cGuides.UpdateList(new List<AchieveGuide> { new AchieveGuide { achieveId = 9001, status = AchieveGuide.eStatus.ALL_COMPLETE } });
                }

                Assert.Equal("/" + NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE, server.Requests[1][0]);
                Dictionary<string, object> sent = (Dictionary<string, object>)MiniJSON.Json.Deserialize(AES128.AES.Decrypt(server.Requests[1][2]));
                // MiniJSON turns JSON integers into long, hence 1L.
                Assert.Equal(1L, sent[NetCmd.KEY_ACHIEVE_GUIDE_GROUPTYPE]);
            }
        }

        [Fact]
        public void SessionStart_RefusedForAnOldClient_TakesTheFailPathWithTheCode()
        {
            // The minimum 002/000/000 is above the client's 001/000/000, so the server refuses the
            // session with UpdateRequiredCode.
            GameApiServer.MinClientVersion = "002/000/000";
            UserInfo.getInstance().recentlyData = null;

            object[] session = StartSession("001/000/000");

            Assert.Equal("fail", session[0]);
            Assert.Equal(new object[] { GameApiServer.UpdateRequiredCode }, (object[])session[1]);
            // A refused session leaves recentlyData empty and opens no account on the server.
            Assert.Null(UserInfo.getInstance().recentlyData);
            Assert.Null(GameApiServer.Find(AccountId));
        }

        [Fact]
        public void AccountRefresh_WithoutSession_ErrorCodeGoesToTheErrorDelegate_AndLeavesTheAccount()
        {
            AccountDetail before = new AccountDetail();
            before.gold = 55;
            UserInfo.getInstance().m_cAccountInfo = before;
            List<object> error = null;
            // The error arguments are copied into a list so the test can read them after the
            // callback returns.
            SingletonTemplate<NetworkInstance>.Instance.SetErrorDelegate("account/refresh", args => error = new List<object>(args));
            bool bSucceeded = false;
            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("account/refresh", args => bSucceeded = true);

            // No session was started in this test, so the server answers with NoSessionCode.
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("account/refresh");

            Assert.True(EngineLoop.RunUntil(() => error != null, ANSWER_FRAMES));
            Assert.Equal(GameApiServer.NoSessionCode, error[0]);
            Assert.Equal(eUI_InstanceType.EUI_NONE, error[1]);
            // A few more frames give a late success callback time to run before asserting that it
            // did not.
            EngineLoop.RunFrames(3);
            Assert.False(bSucceeded);
            Assert.Same(before, UserInfo.getInstance().m_cAccountInfo);
            Assert.Equal(55, UserInfo.getInstance().m_cAccountInfo.gold);
            // After the error the request is no longer held as waiting, so the same request can be
            // sent again.
            Assert.False(SingletonTemplate<NetworkInstance>.Instance.IsWaitingPacket("account/refresh"));
        }

        [Fact]
        public void SessionStart_ReplyThatIsNotJson_TakesTheFailPath()
        {
            using (CaptureServer server = new CaptureServer())
            {
                // A proxy's error page instead of the server's JSON.
                server.Reply = "<html><body>502 Bad Gateway</body></html>";
                // The HTML body is not JSON, so the client cannot parse it and the session start
                // must fail.
                Settings.GAME_SERVER_URL = server.Url;

                object[] session = StartSession("001/000/000");

                Assert.Equal("fail", session[0]);
                // One request only: the failed start was not sent a second time.
                Assert.Single(server.Requests);
            }
        }

        [Fact]
        public void ServerUnreachable_EmptyReplyTakesTheFailPath()
        {
            // Nothing listens there: the transport answers with an error and no body.
            Settings.GAME_SERVER_URL = FreeLocalUrl();

            // The transport fails with no body, so the fail path gets an empty argument array.
            object[] result = Send("account/refresh");

            Assert.Equal("fail", result[0]);
            Assert.Empty((object[])result[1]);
        }
    }
}
