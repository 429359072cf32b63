/*
 * Tests the game API handlers after login by sending each request through the client to a local
 * game API server. Every test is built the same way. It first logs in and refreshes the account,
 * so the client's values match the server account held in m_cAccount. It then sends one request
 * and checks that the reply landed in both the client managers and the server account. Finally it
 * sends a request that must be refused and checks that nothing changed. Send returns "success" or
 * "fail" at index 0 and the callback's argument array at index 1. The SwallowFirstRelay class
 * holds back one request so the timeout-and-resend path can be tested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;
using static Game.Tests.GameWorld;

namespace Game.Tests
{
    /// <summary>
    /// The game API handler families past the login chain, sent through NetworkInstance to the game API
    /// stand-in: each reply is answered from the server's account and applied by the handler's success
    /// path; a refusal code takes the handler's error path and applies nothing.
    /// </summary>
    public class ApiFamilyTests : IDisposable
    {
        /// <summary>
        /// The login, the server account lookup and every direct server call use this same id, so
        /// all of them reach one account.
        /// </summary>
        static string AccountId { get { return SDKManager.PID; } }

        // the request names the handlers' own constants give (PacketMail's receive is ETCData.ReplaceXorString's)
        const string MAIL_RECEIVE = ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0;

        /// <summary>
        /// This is the server-side record of the logged-in account. Tests write to it directly to
        /// set up a refusal, and the next request sees the change at once.
        /// </summary>
        GameApiServer.Account m_cAccount;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs again before each one.
        /// </summary>
        public ApiFamilyTests()
        {
            GameWorld.Start();
            GameWorld.ConnectToApi();
            // Login must succeed before the account exists on the server, so the lookup below
            // depends on this step coming first.
            Assert.Equal("success", Send(DefineBase.SENDTYPE_LOGIN, AccountId, "local", "KR", 1, "001/000/000", string.Empty)[0]);
            m_cAccount = GameApiServer.Find(AccountId);
            // The account details are cleared and then filled from the refresh reply. The totals
            // asserted later, starting from 1000 gold, 100 cash and 30 action points, therefore
            // come from the server and not from a previous test.
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            Assert.Equal("success", Send("account/refresh")[0]);
            UI_Manager.Instance.cTopBar = new GameObject("TopBar").AddComponent<UITopBar>();
            // The item inventory is a singleton that outlives a test instance, so it is emptied
            // here to keep inventory counts from carrying over between tests.
            InvenItemManager.getInstance().clearValues();
        }

        /// <summary>
        /// This undoes the URL and timeout changes that some tests make. It runs after each test,
        /// even one that failed, so the next test starts against the game API server again with a
        /// 15-second timeout.
        /// </summary>
        public void Dispose()
        {
            Settings.GAME_SERVER_URL = GameApiServer.Url;
            Settings.FENRETO_API_URL = "http://127.0.0.1/";
            NetManager.Instance.m_fTimeOut = 15.0f;
        }

        /// <summary>
        /// A reply's callback arguments sit at index 1 of the array that Send returns.
        /// </summary>
        static object[] Args(object[] _result) { return (object[])_result[1]; }

        /// <summary>
        /// A refusal arrives as "fail" with exactly one argument, the server's error code. Any
        /// extra argument makes this check fail.
        /// </summary>
        static void AssertRefused(object[] _result, int _nCode)
        {
            Assert.Equal("fail", _result[0]);
            Assert.Equal(new object[] { _nCode }, Args(_result));
        }

        [Fact]
        public void Mail_ReceivingPutsTheMailsItemInTheInventory_AMissingMailIsRefused()
        {
            // The returned mail sequence is the only handle the test has on the mail.
            long lMail = GameApiServer.SendMail(AccountId, 120000001, 101);

            object[] received = Send(MAIL_RECEIVE, new Mail { mailSequence = lMail });

            Assert.Equal("success", received[0]);
            Item cItem = Assert.Single(Assert.IsType<List<Item>>(Args(received)[0]));
            Assert.Equal(120000001, cItem.code);
            Assert.NotNull(InvenItemManager.getInstance().getValueWithKey(cItem.sequence));
            // The server account must also hold the item, matched by the same sequence that the
            // client stored.
            Assert.Contains(m_cAccount.Items, x => Convert.ToInt64(x["sequence"]) == cItem.sequence);

            // the mail is gone: receiving it again is refused and adds nothing
            int nItems = InvenItemManager.getInstance().Count();
            // The item count is taken before this second receive, so the next assert proves the
            // error path added nothing.
            AssertRefused(Send(MAIL_RECEIVE, new Mail { mailSequence = lMail }), GameApiServer.NotFoundCode);
            Assert.Equal(nItems, InvenItemManager.getInstance().Count());
        }

        [Fact]
        public void Friend_AcceptingAWaitingRequestMakesAFriendAndHandsBackItsIndex_AnUnknownOneIsRefused()
        {
            // The friend request is added straight into the server's per-account data, so no
            // client request is needed to set it up.
            GameApiServer.Families(m_cAccount).FriendRequests.Add("77");

            object[] accepted = Send("friend/accept", "77");

            Assert.Equal("success", accepted[0]);
            Assert.Equal(new object[] { "77" }, Args(accepted));
            Assert.Contains("77", GameApiServer.Families(m_cAccount).Friends);
            // "78" was never queued as a request, so the server answers with its not-found code.
            AssertRefused(Send("friend/accept", "78"), GameApiServer.NotFoundCode);
        }

        [Fact]
        public void Guild_CreatingPaysItsGoldIntoTheAccount_ATakenNameIsRefused()
        {
            // Only the client's gold is set here. After the guild is created, the client gold
            // should equal 1000 minus GuildCost, which shows the handler applied the server's
            // deduction.
            UserInfo.getInstance().m_cAccountInfo.gold = 1000;

            Assert.Equal("success", Send("GCGuildCreate", "Knights", "we ride", "0")[0]);

            Assert.Equal(1000 - GameApiServer.GuildCost, UserInfo.getInstance().m_cAccountInfo.gold);
            // The first guild made on this server gets sequence 1.
            Assert.Equal(1, m_cAccount.GuildSeq);
            AssertRefused(Send("GCGuildCreate", "Knights", "again", "0"), GameApiServer.TakenCode);
            // Gold is unchanged after the refusal, so the error path took nothing.
            Assert.Equal(1000 - GameApiServer.GuildCost, UserInfo.getInstance().m_cAccountInfo.gold);
        }

        [Fact]
        public void HeroHouse_TrainingStartsInTheRoom_AndItsResultPaysGoldToTheAccountAndTheCallback()
        {
            // Training rooms left over from an earlier test would break the single-entry check
            // below.
            ManagerBase<HeroHouseManager>.getInstance().clearValues();

            Assert.Equal("success", Send(REQ.ON_CHARACTER_TRAINING, "1", "1")[0]);

            HeroHouseData cTraining = Assert.Single(ManagerBase<HeroHouseManager>.getInstance().GetTrainingList());
            Assert.Equal(1, cTraining.m_nUseCharCode);
            Assert.Equal(1, (int)cTraining.m_eObjectType);

            object[] result = Send(REQ.ON_CHARACTER_TRAINING_RESULT, "1", "1");

            Assert.Equal("success", result[0]);
            // The reward scales with the account level. For example, 10 gold per level at level 3
            // would pay 30 gold.
            int nGold = GameApiServer.TrainingGoldPerLevel * m_cAccount.Level;
            // reward type, amount, cash change, character
            Assert.Equal(new object[] { (int)COMMONTYPE.eREWARDTYPE.GOLD, nGold, 0, null }, Args(result));
            Assert.Equal(1000 + nGold, UserInfo.getInstance().m_cAccountInfo.gold);
            // the room is free again: a second result is refused
            AssertRefused(Send(REQ.ON_CHARACTER_TRAINING_RESULT, "1", "1"), GameApiServer.NotFoundCode);
        }

        [Fact]
        public void Shop_CashExchangeBuysGoldWithTheAccountsCash_TooLittleCashIsRefused()
        {
            // One exchange of "1" is expected to add 1000 gold and take 10 cash, as the next two
            // asserts show.
            Assert.Equal("success", Send(AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD, "1")[0]);

            Assert.Equal(1000 + 1000, UserInfo.getInstance().m_cAccountInfo.gold);
            Assert.Equal(100 - 10, UserInfo.getInstance().m_cAccountInfo.cash);

            // Server cash is set below the 10 that an exchange costs, so the server must refuse.
            m_cAccount.Cash = 5;
            AssertRefused(Send(AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD, "1"), GameApiServer.NotEnoughCode);
            Assert.Equal(100 - 10, UserInfo.getInstance().m_cAccountInfo.cash);
        }

        [Fact]
        public void Dungeon_AWonRunHandsItsRewardsToTheCallbackAndItsItemToTheInventory_NoRunsLeftIsRefused()
        {
            // Leaving exactly one run means the first "end" succeeds and the second finds none
            // left.
            m_cAccount.Dungeon = 1;

            object[] end = Send("end", "1", "1", "0", string.Empty);

            Assert.Equal("success", end[0]);
            object[] args = Args(end);
            // The reward order in the reply is gold, experience, then the list of dropped items.
            Assert.Equal(GameApiServer.DungeonGold, args[0]);
            Assert.Equal(GameApiServer.DungeonExp, args[1]);
            Item cItem = Assert.Single(Assert.IsType<List<Item>>(args[2]));
            Assert.NotNull(InvenItemManager.getInstance().getValueWithKey(cItem.sequence));
            AssertRefused(Send("end", "1", "1", "0", string.Empty), GameApiServer.NotEnoughCode);
        }

        [Fact]
        public void InGame_EnteringAStageSpendsActionPointsInTheAccount_TooFewPointsAreRefused()
        {
            // Entering stage "3" is expected to cost StageAction points from the starting 30.
            Assert.Equal("success", Send("useCharacter", "3")[0]);

            Assert.Equal(30 - GameApiServer.StageAction, UserInfo.getInstance().m_cAccountInfo.action);

            // Setting the points one short of the cost is the smallest shortfall that forces the
            // refusal.
            m_cAccount.Action = GameApiServer.StageAction - 1;
            AssertRefused(Send("useCharacter", "3"), GameApiServer.NotEnoughCode);
            Assert.Equal(30 - GameApiServer.StageAction, UserInfo.getInstance().m_cAccountInfo.action);
        }

        [Fact]
        public void InGame_TheDailyRewardPaysItsGoldIntoTheAccountOnceADay()
        {
            // The second claim in the same test counts as the same day, so the server answers with
            // TakenCode.
            Assert.Equal("success", Send("dailyRewardForOasis")[0]);

            Assert.Equal(1000 + GameApiServer.DailyRewardGold, UserInfo.getInstance().m_cAccountInfo.gold);
            AssertRefused(Send("dailyRewardForOasis"), GameApiServer.TakenCode);
            Assert.Equal(1000 + GameApiServer.DailyRewardGold, UserInfo.getInstance().m_cAccountInfo.gold);
        }
        [Fact]
        public void AccountValues_CashUseTakesTheServersChangeIntoTheAccount_MoreThanTheAccountHasIsRefused()
        {
            // Both the client account and the server account must show 70 cash afterwards, so the
            // change went through on both sides.
            Assert.Equal("success", Send("Cash_Use.php", "30")[0]);

            Assert.Equal(100 - 30, UserInfo.getInstance().m_cAccountInfo.cash);
            Assert.Equal(100 - 30, m_cAccount.Cash);
            // 500 is more than the 70 cash left, so the server refuses.
            AssertRefused(Send("Cash_Use.php", "500"), GameApiServer.NotEnoughCode);
            Assert.Equal(100 - 30, UserInfo.getInstance().m_cAccountInfo.cash);
        }

        [Fact]
        public void Item_EquippingAMailedSwordPutsItInTheHerosHand_AnItemTheServerDoesNotKnowIsRefused()
        {
            const int KNIGHT = 1, SWORD_2 = 110000002;
            // The hero inventory is emptied and given one knight with code and UID 1, so the equip
            // handler has a hero to update.
            InvenHeroManager.getInstance().clearValues();
            InvenHeroInfo cKnight = new InvenHeroInfo();
            cKnight.code = KNIGHT;
            cKnight.m_cHeroInfo = new HeroInfo();
            cKnight.m_cHeroInfo.m_nUID = KNIGHT;
            cKnight.m_cHeroInfo.m_eClassType = COMMONTYPE.eCLASS.KNIGHT;
            InvenHeroManager.getInstance().setValue(KNIGHT, cKnight);
            long lMail = GameApiServer.SendMail(AccountId, SWORD_2, (int)ITEMTYPE.eBASE.EQUIPMENT);
            // The sword is received through mail, so it has a sequence that the server knows,
            // which an equip request needs.
            Item cSword = ((List<Item>)Args(Send(MAIL_RECEIVE, new Mail { mailSequence = lMail }))[0])[0];

            // The arguments are the items to put on, the items to take off (none here), and the
            // hero code as a string.
            object[] equipped = Send(PacketBase.C2S_ITEM_EQUIP_ON_REQ, new List<long> { cSword.sequence }, new List<long>(), KNIGHT.ToString());

            Assert.Equal("success", equipped[0]);
            Assert.Equal(cSword.sequence, InvenHeroManager.getInstance().getValueWithKey(KNIGHT).getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_lSequence);
            Assert.Equal(KNIGHT, InvenItemManager.getInstance().getValueWithKey(cSword.sequence).cItem.characterCode);
            // The server never issued sequence 999, so it refuses.
            AssertRefused(Send(PacketBase.C2S_ITEM_EQUIP_ON_REQ, new List<long> { 999 }, new List<long>(), KNIGHT.ToString()), GameApiServer.NotFoundCode);
        }

        [Fact]
        public void Defence_EnteringCountsTheJoinsLeft_AndTheRunsEndPaysItsGoldToTheAccountAndTheCallback()
        {
            Assert.Equal("success", Send(PacketBase._packetdef.PKDEF_DEFENCE_MODE_ENTER)[0]);
            // After one entry, two joins remain.
            Assert.Equal(2, UserInfo.getInstance().DefenceModeJoinCount);

            // The third argument, 300, is the gold the run pays. The reply hands it back and the
            // account gold rises by that much.
            object[] end = Send(PacketBase._packetdef.PKDEF_DEFENCE_END, "1", "500", "300");

            Assert.Equal("success", end[0]);
            Assert.Equal(new object[] { 300 }, Args(end));
            Assert.Equal(1000 + 300, UserInfo.getInstance().m_cAccountInfo.gold);
            // no run is under way any more
            AssertRefused(Send(PacketBase._packetdef.PKDEF_DEFENCE_END, "1", "500", "300"), GameApiServer.NotFoundCode);
        }

        [Fact]
        public void Battle_OpponentInfoSetsTheFreeEntries_AWonMatchIsCountedAndHandedBack_NoEntriesLeftIsRefused()
        {
            // With one free entry, the opponent info reports 1 and one join uses it up.
            m_cAccount.ArenaEntry = 1;
            Assert.Equal("success", Send(Protocol.ARENA_OPPONENT_INFO)[0]);
            Assert.Equal(1, UserInfo.getInstance().ArenaFreeJoinCount);

            object[] joined = Send(Protocol.ARENA_JOIN, "1");

            Assert.Equal("success", joined[0]);
            Assert.Equal(new object[] { 1 }, Args(joined));
            // The server records the won match against the account's free wins.
            Assert.Equal(1, GameApiServer.Families(m_cAccount).FreeWins);
            AssertRefused(Send(Protocol.ARENA_JOIN, "1"), GameApiServer.NotEnoughCode);
        }

        [Fact]
        public void RankingAndLog_GoAsPlainJsonToTheFenretoServer_WhichRanksTheAccountAndKeepsTheLog()
        {
            // The ranking and log requests go to the address in FENRETO_API_URL. Pointing it at
            // the game API server lets this test check what arrives there.
            Settings.FENRETO_API_URL = GameApiServer.Url;
            // These requests are sent through NetworkInstance directly, and the test polls for the
            // result instead of reading a callback reply.
            NetworkInstance net = SingletonTemplate<NetworkInstance>.Instance;

            net.sendPacket(Global.strFenretoRankingAPIPathByMyRank, "0");

            PacketBase cRanking = net.getPacketBase(Global.strFenretoRankingAPIPathByMyRank);
            // The test waits for two things: the server's log line for this call, and an emptied
            // SendPacketURL, which it treats as the request being finished. RunUntil returns false
            // if neither holds within its bound of 300.
            Assert.True(EngineLoop.RunUntil(() => GameApiServer.Log.Contains(Global.strFenretoRankingAPIPathByMyRank + " -> 0") && string.IsNullOrEmpty(cRanking.SendPacketURL), 300));
            // The account is the only ranked player, so its rank is 1.
            Assert.Contains("\"myRank\":1", cRanking.m_strResponseString);

            net.sendPacket(Global.strFenretoLogAPIPathByJDBC, "1", "2", null, null);

            Assert.True(EngineLoop.RunUntil(() => GameApiServer.Families(m_cAccount).Logs.Count > 0, 300));
            // Each log entry the server stores starts with the request path followed by ": ".
            Assert.StartsWith(Global.strFenretoLogAPIPathByJDBC + ": ", GameApiServer.Families(m_cAccount).Logs[0]);
        }

        [Fact]
        public void Log_AnUnreachableLogServerTakesTheFailPathWithTheProcessName()
        {
            // Port 1 on the loopback address is expected to refuse the connection, so the request
            // fails before any server answers.
            Settings.FENRETO_API_URL = "http://127.0.0.1:1/";

            object[] result = Send(Global.strFenretoLogAPIPathByJDBC, "1", "2", null, null);

            // This fail reply carries the process name instead of a numeric error code, so it is
            // compared in full rather than through AssertRefused.
            Assert.Equal(new object[] { "fail", new object[] { Global.strFenreToNewsProcess } }, result);
        }
        [Fact]
        public void InfinityTower_InfoSetsTheAccountsFloor_ClearingItMovesUpAndPaysCash_AnotherFloorIsRefused()
        {
            Assert.Equal("success", Send("v1/infinitytower/info")[0]);
            InfinityTowerManager cTower = ManagerBase<InfinityTowerManager>.getInstance();
            // A fresh account starts on floor 1.
            Assert.Equal(1, cTower.m_cInfinityData.stage);

            object[] cleared = Send("v1/infinitytower/clear_reward", "1");

            // The reply gives the reward type, the amount, and the floor just cleared.
            Assert.Equal(new object[] { COMMONTYPE.eREWARDTYPE.CASH, GameApiServer.TowerCashPerFloor, 1 }, Args(cleared));
            Assert.Equal(2, cTower.m_cInfinityData.stage);
            Assert.Equal(100 + GameApiServer.TowerCashPerFloor, m_cAccount.Cash);
            // The account is now on floor 2, so clearing floor 1 again is refused and the floor
            // stays at 2.
            AssertRefused(Send("v1/infinitytower/clear_reward", "1"), GameApiServer.NotFoundCode);
            Assert.Equal(2, cTower.m_cInfinityData.stage);
        }

        [Fact]
        public void Invite_KeepsTheSentIdsThatAlreadyPlay_ARequestWithoutIdsIsRefused()
        {
            // The invited-id dictionary is shared static state, so it is cleared before checking
            // what the handler added.
            Global.m_dicInvitedPIds.Clear();

            Assert.Equal("success", Send("v1/invite/ids", new List<string> { AccountId, "nobody-yet" })[0]);

            // Only the logged-in account exists on the server, so of the two ids sent, only that
            // one is kept.
            Assert.Equal(new[] { AccountId }, new List<string>(Global.m_dicInvitedPIds.Keys).ToArray());
            // A string instead of a list is answered with the not-found code.
            AssertRefused(Send("v1/invite/ids", "not a list"), GameApiServer.NotFoundCode);
        }
        [Fact]
        public void Arena_InfoFillsTheArenaInfo_ARankedWinIsScoredAndHandedBack_NoEntriesLeftIsRefused()
        {
            m_cAccount.ArenaEntry = 1;
            // A fresh arena info object means every value checked below was filled in by this
            // reply.
            UserInfo.getInstance().m_cArenaInfo = new MyArenaInfo();

            Assert.Equal("success", Send(NetPacket.REQ_ARENA_INFO)[0]);
            Assert.Equal(1, UserInfo.getInstance().m_cArenaInfo.entryCount);
            // a player who never played ranked starts at 1000
            Assert.Equal(1000, UserInfo.getInstance().m_cArenaInfo.score);

            object[] end = Send(NetPacket.REQ_ARENA_RANK_END, "1", "1");

            // streak, score
            Assert.Equal(new object[] { 1, GameApiServer.ArenaStartScore + GameApiServer.ArenaWinScore }, Args(end));
            // The single entry was used by the first ranked end, so a second one is refused.
            AssertRefused(Send(NetPacket.REQ_ARENA_RANK_END, "1", "1"), GameApiServer.NotEnoughCode);
        }
        /// <summary>A relay on 127.0.0.1 to the game API stand-in that never passes on the first request it gets.</summary>
        sealed class SwallowFirstRelay : IDisposable
        {
            /// <summary>
            /// The listener accepts the client's requests on the free port that the constructor
            /// finds.
            /// </summary>
            readonly HttpListener m_listener = new HttpListener();
            /// <summary>
            /// This event stays unset until Dispose. The held first request waits on it.
            /// </summary>
            readonly ManualResetEventSlim m_closed = new ManualResetEventSlim();
            /// <summary>
            /// This counts the requests received. It is raised atomically, so only one request is
            /// ever the first, even when two arrive at once.
            /// </summary>
            int m_nRequests;
            public readonly string Url;

            public SwallowFirstRelay()
            {
                // Binding a TcpListener to port 0 makes the operating system choose a free port.
                // The probe is stopped at once so the HttpListener can take that port.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                m_listener.Prefixes.Add(Url);
                m_listener.Start();
                // The accept loop runs on a background thread so it never blocks the test or keeps
                // the process alive.
                new Thread(() =>
                {
                    // Each request is handled on its own thread, so the held first request does
                    // not stop later requests from being relayed.
                    try { while (true) { HttpListenerContext c = m_listener.GetContext(); new Thread(() => Relay(c)) { IsBackground = true }.Start(); } }
                    catch (HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// The first request is held until Dispose and never answered, so the client times out.
            /// Every later request is posted to the game API server with the same path, body and
            /// two packet headers, and the server's reply bytes are written back.
            /// </summary>
            void Relay(HttpListenerContext _cContext)
            {
                if (Interlocked.Increment(ref m_nRequests) == 1)
                {
                    m_closed.Wait();
                    return;
                }
                using (HttpClient client = new HttpClient())
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, GameApiServer.Url + _cContext.Request.Url.AbsolutePath.TrimStart('/'));
                    // Exactly ContentLength64 bytes are read as the request body.
                    request.Content = new ByteArrayContent(new BinaryReader(_cContext.Request.InputStream).ReadBytes((int)_cContext.Request.ContentLength64));
                    foreach (string strHeader in new[] { PacketBase.ePACKET_HEADER.HEADER_KEY_1, PacketBase.ePACKET_HEADER.HEADER_KEY_2 })
                        request.Headers.TryAddWithoutValidation(strHeader, _cContext.Request.Headers[strHeader]);
                    // Only the reply body is copied back. The client reads that body and nothing
                    // else from the relay.
                    byte[] reply = client.Send(request).Content.ReadAsByteArrayAsync().Result;
                    _cContext.Response.OutputStream.Write(reply, 0, reply.Length);
                    _cContext.Response.Close();
                }
            }

            /// <summary>
            /// Setting the event first releases the held request's thread. Closing the listener
            /// then makes GetContext throw, which ends the accept loop through the caught
            /// exceptions.
            /// </summary>
            public void Dispose() { m_closed.Set(); m_listener.Close(); }
        }

        [Fact]
        public void TimedOutRequest_GetsNoAnswerAndWaits_UntilEventStaySendsItAgainAndItsReplyIsApplied()
        {
            GameApiServer.Families(m_cAccount).FriendRequests.Add("77");
            // A one-second timeout lets the held first request time out quickly.
            NetManager.Instance.m_fTimeOut = 1.0f;
            using (SwallowFirstRelay relay = new SwallowFirstRelay())
            {
                Settings.GAME_SERVER_URL = relay.Url;
                NetworkInstance net = SingletonTemplate<NetworkInstance>.Instance;
                object[] result = null;
                // The callbacks are set by hand because this test drives NetworkInstance directly,
                // and the result stays null until one of them runs.
                net.setSuccessDelegate("friend/accept", args => result = new object[] { "success", args });
                net.setFailDelegate("friend/accept", args => result = new object[] { "fail", args });
                net.sendPacket("friend/accept", "77");

                // A timed-out request is expected to mark the manager as disconnected.
                Assert.True(EngineLoop.RunUntil(() => !NetManager.Instance.m_bIsConnected, 300));
                // The extra frames show that no late reply arrives. The server never received the
                // held request, so no friend was added.
                EngineLoop.RunFrames(30);
                Assert.Null(result);
                Assert.DoesNotContain("77", GameApiServer.Families(m_cAccount).Friends);

                // EventStay sends the waiting request again. It is the relay's second request, so
                // it is passed on this time.
                NetManager.Instance.EventStay();

                Assert.True(EngineLoop.RunUntil(() => result != null, 300));
                Assert.Equal(new object[] { "success", new object[] { "77" } }, result);
                Assert.Contains("77", GameApiServer.Families(m_cAccount).Friends);
                Assert.True(NetManager.Instance.m_bIsConnected);
            }
        }
        [Fact]
        public void AchievementGuide_ProgressComesBackCounted_AndItsRewardPaysGoldOnce()
        {
            // guide 5: count 3, was 2
            object[] updated = Send(NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE, "5", "3", "2");

            AchieveGuide cGuide = Assert.IsType<AchieveGuide>(Args(updated)[0]);
            Assert.Equal(5, cGuide.achieveId);
            Assert.Equal(3, cGuide.myConditionCount);

            object[] rewarded = Send(NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD, "5", "0");

            AchievementGuideInfo.RewardReceiveInfo cReward = Assert.IsType<AchievementGuideInfo.RewardReceiveInfo>(Args(rewarded)[0]);
            Assert.Equal((int)COMMONTYPE.eREWARDTYPE.GOLD, cReward.type);
            Assert.Equal(GameApiServer.GuideGold, cReward.count);
            Assert.Equal(1000 + GameApiServer.GuideGold, UserInfo.getInstance().m_cAccountInfo.gold);
            // The reward for guide 5 was already paid, so a second claim is refused.
            AssertRefused(Send(NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD, "5", "0"), GameApiServer.NotFoundCode);
        }
        [Fact]
        public void Billing_StoreSyncAppliesTheServersAccount_AndPaysNothingForUnverifiedPurchases()
        {
            // With no local purchases, there is nothing to verify, and the reply's transaction
            // list and mail list both come back empty.
            IAPInstance.m_listPurchases = new List<Purchases>();
            m_cAccount.Cash = 40;

            object[] synced = Send(NetDefineMacro.PACKET_BILLING_MARKET_SYNC, "access-token");

            Assert.Equal("success", synced[0]);
            Assert.Empty(Assert.IsType<List<ConsumeTransaction>>(Args(synced)[0]));
            Assert.Empty(Assert.IsType<List<Mail>>(Args(synced)[1]));
            // Cash shows the server's 40 and not the 100 loaded at setup, so the sync applied the
            // replied account.
            Assert.Equal(40, UserInfo.getInstance().m_cAccountInfo.cash);
        }
        [Fact]
        public void Book_ARewardTakesItsDays_AndTheListHandsThemBackToTheBook_ADayTakenTwiceIsRefused()
        {
            // Days 1 and 2 are sent, and the reply lists two BookRewardInfo entries.
            object[] reward = Send(H.ⲯʲ, new List<int> { 1, 2 });
            Assert.Equal("success", reward[0]);
            Assert.Equal(2, ((List<BookRewardInfo>)Args(reward)[0]).Count);
            // The collection list request loads the claimed days back into the book manager.
            Assert.Equal("success", Send(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_COLLECTION])[0]);
            Assert.Equal(new List<int> { 1, 2 }, CollectionBookManager.getInstance().m_listRewardDay);
            // Day 2 was already taken, so sending it alone is refused with TakenCode.
            AssertRefused(Send(H.ⲯʲ, new List<int> { 2 }), GameApiServer.TakenCode);
        }

        [Fact]
        public void Character_SettingAnAttributeChangesTheHeroAndAppliesTheRepliedAccount_AHeroTheAccountLacksIsRefused()
        {
            // The server gold is changed before the request, so the client gold can only match it
            // if the replied account was applied.
            m_cAccount.Gold = 4321;
            Assert.Equal("success", Send("Character.SetAttribute", "1", "", "A1")[0]);
            Assert.Equal("A1", m_cAccount.Heroes[0]["attribute"]);
            Assert.Equal(4321, UserInfo.getInstance().m_cAccountInfo.gold);
            // The account has no hero "9", so the server refuses.
            AssertRefused(Send("Character.SetAttribute", "9", "", "A1"), GameApiServer.NotFoundCode);
        }

        [Fact]
        public void OrdealSea_BuyingSailPointsPaysCashAndSetsTheShip_MoreThanTheCashBuysIsRefused()
        {
            // The arguments in the reply are the sail count and the reward uid, with -1 meaning
            // none.
            object[] bought = Send(PACKETNAME.BUY_ORDEAL_SEA_SAIL, "2");

            // sail count, reward uid (none)
            Assert.Equal(new object[] { 2, -1 }, Args(bought));
            Assert.Equal(2, UserInfo.getInstance().m_cOrdealShip.sailPoint);
            Assert.Equal(100 - 2 * GameApiServer.SailCash, UserInfo.getInstance().m_cAccountInfo.cash);
            // One hundred sail points cost more than the cash left, so the server refuses and the
            // ship keeps its 2 points.
            AssertRefused(Send(PACKETNAME.BUY_ORDEAL_SEA_SAIL, "100"), GameApiServer.NotEnoughCode);
            Assert.Equal(2, UserInfo.getInstance().m_cOrdealShip.sailPoint);
        }
    }
}
