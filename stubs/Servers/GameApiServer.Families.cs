// Stand-in for the game's API server (the other part of GameApiServer): the request families past the login
// chain (mail, friend, guild, hero house, shop, account values, item, dungeon, in-game, defence, battle, arena,
// infinity tower, invite, achievement guide, billing, ordeal sea, book, character, ranking, log), each answered
// plainly from the signed-in account's own state, in the reply keys of the packet handler that asks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static partial class GameApiServer
    {
        // ---- what each account keeps beyond the login data -----------------------------------------------------
        /// <summary>An account's mail box, friends, guild, hero house, dungeon, arena, guide, tower, sea and logs.</summary>
        public sealed class FamilyState
        {
            /// <summary>Mails by sequence, each with the items it carries.</summary>
            public readonly Dictionary<long, List<Dictionary<string, object>>> Mails = new Dictionary<long, List<Dictionary<string, object>>>();
            /// <summary>Friend requests waiting for an answer, and friends, by the friend's index.</summary>
            public readonly HashSet<string> FriendRequests = new HashSet<string>();
            public readonly HashSet<string> Friends = new HashSet<string>();
            /// <summary>Hero house trainings: room -> (character, start in millis).</summary>
            public readonly Dictionary<int, long[]> Trainings = new Dictionary<int, long[]>();
            /// <summary>The weekday whose dungeon is open, in the game's numbering (COMMONTYPE.eDayOfWeek, SUNDAY = 1).</summary>
            public int ActiveWeekDay = (int)DateTime.UtcNow.DayOfWeek + 1;
            /// <summary>Defence joins left today, and whether a defence run is under way.</summary>
            public int DefenceJoins = 3;
            public bool DefenceRunning;
            /// <summary>Free arena matches won, and the ranked arena's winning streak.</summary>
            public int FreeWins, Successive;
            /// <summary>Achievement guide counts by guide, and the guides whose reward was given.</summary>
            public readonly Dictionary<long, int> Guides = new Dictionary<long, int>();
            public readonly HashSet<long> GuidesRewarded = new HashSet<long>();
            /// <summary>The day the daily reward was last given.</summary>
            public string OasisRewardDate;
            /// <summary>Ordeal sea sail points.</summary>
            public int SailPoints = 0;
            /// <summary>The last infinity tower floor the account cleared.</summary>
            public int TowerStage = 0;
            /// <summary>The name of the guild the account made, if any.</summary>
            public string GuildName;
            /// <summary>The collection book's reward days the account has received.</summary>
            public readonly List<int> BookDays = new List<int>();
            /// <summary>Logs the game posted, "path: json".</summary>
            public readonly List<string> Logs = new List<string>();
        }

        static readonly Dictionary<Account, FamilyState> s_family = new Dictionary<Account, FamilyState>();

        /// <summary>The family state of an account (made on first use).</summary>
        public static FamilyState Families(Account a)
        {
            lock (s_lock)
            {
                FamilyState s;
                if (!s_family.TryGetValue(a, out s)) s_family[a] = s = new FamilyState();
                return s;
            }
        }

        // Refusal codes of the families.
        public const int NotFoundCode = 201;
        public const int NotEnoughCode = 202;
        public const int TakenCode = 203;

        /// <summary>Gold a new guild costs; gold a finished hero house training gives per level of the account.</summary>
        public const int GuildCost = 100, TrainingGoldPerLevel = 50;
        /// <summary>Cash exchange of the shop: product uid -> (cash, gold).</summary>
        public static readonly Dictionary<int, int[]> GoldExchange = new Dictionary<int, int[]> { { 1, new[] { 10, 1000 } }, { 2, new[] { 50, 6000 } } };
        /// <summary>A won dungeon run's challenge reward (gold) and its request reward (exp).</summary>
        public const int DungeonGold = 200, DungeonExp = 30;
        /// <summary>Gold an achievement guide's reward gives.</summary>
        public const int GuideGold = 150;
        /// <summary>Cash one ordeal sea sail point costs.</summary>
        public const int SailCash = 5;
        /// <summary>Cash a cleared infinity tower floor pays per floor number.</summary>
        public const int TowerCashPerFloor = 10;
        /// <summary>Arena score of a first ranked match, and what a ranked match wins or loses.</summary>
        public const int ArenaStartScore = 1000, ArenaWinScore = 10;
        /// <summary>Gold of the daily reward.</summary>
        public const int DailyRewardGold = 300;
        /// <summary>Action points a stage entry costs.</summary>
        public const int StageAction = 5;

        // Mail request and reply keys (the handler names them by these constants, whose values are their names).
        const string MailReceive = "c4d5095e2ff3f55c09cf831911e641ca0", MailSequence = "cca39a2a2734b4c2b2b7143021ca65066",
            MailFail = "c2df21b226f2dfd773541e7fd966554b5", MailRewardType = "c9ea62f53133afca9c5c9ac30c0a93496",
            MailPostCount = "cca9e528415bce8ce75d35059d353853c", MailItems = "cffab7a980fe7c75372ba911b3e7998be";

        // Book request and reply keys (PacketBook's hidden names, whose values are their names).
        const string BookList = "Ⲯʳ", BookReward = "Ⲯʲ", BookRewardDays = "Ⲯʷ", BookDayList = "бʷ", BookDay = "Ⲯʬ", BookRewardInfo = "Ⲯʸ";

        /// <summary>Puts a mail carrying one item into a player's box; returns the mail's sequence.</summary>
        public static long SendMail(string playerId, long itemCode, int itemType)
        {
            lock (s_lock)
            {
                Account a = Find(playerId);
                FamilyState s = Families(a);
                long mail = s.Mails.Count == 0 ? 1 : s.Mails.Keys.Max() + 1;
                s.Mails[mail] = new List<Dictionary<string, object>> { Item(a, NextItemSequence(a), itemCode, itemType, 0) };
                a.NewMailCount++;
                return mail;
            }
        }

        static long NextItemSequence(Account a)
        {
            // after every item the account holds or has waiting in its mails
            return a.Items.Concat(Families(a).Mails.Values.SelectMany(m => m)).Select(x => Convert.ToInt64(x["sequence"])).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>The account in the short keys of Account/AccountInfo (hero house, guild, dungeon replies).</summary>
        static Dictionary<string, object> ShortAccount(Account a)
        {
            return new Dictionary<string, object>
            {
                { "__seq", a.UserSeq }, { "db", a.GameDb }, { "nn", a.NickName }, { "lev", a.Level }, { "exp", a.Exp },
                { "gold", a.Gold }, { "cash", a.Cash }, { "ap", a.Action }, { "maxAP", a.ActionMax }, { "gSeq", a.GuildSeq },
                { "bp", a.Battle }, { "dp", a.Dungeon }, { "rce", a.RepresentChar }, { "ssln", a.InvenSlot }, { "sssn", a.SoulSlot },
            };
        }

        static long Number(Dictionary<string, object> q, string key)
        {
            object v;
            return q.TryGetValue(key, out v) && v != null && v.ToString().Length > 0 ? Convert.ToInt64(v) : 0;
        }

        static string Text(Dictionary<string, object> q, string key)
        {
            object v;
            return q.TryGetValue(key, out v) && v != null ? v.ToString() : string.Empty;
        }

        // ---- the family routes (added to the main table where it has none of its own) --------------------------
        static void AddFamilyRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> main)
        {
            var r = new Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>>();

            // mail (PacketMail): receiving a mail moves its items into the account
            r[MailReceive] = (a, q) =>
            {
                FamilyState s = Families(a);
                List<Dictionary<string, object>> items;
                if (!s.Mails.TryGetValue(Number(q, MailSequence), out items)) return new Dictionary<string, object> { { MailFail, NotFoundCode } };
                s.Mails.Remove(Number(q, MailSequence));
                a.Items.AddRange(items);
                a.NewMailCount = Math.Max(0, a.NewMailCount - 1);
                return new Dictionary<string, object> { { MailFail, 0 }, { MailRewardType, 0 }, { MailPostCount, s.Mails.Count }, { MailItems, items.Cast<object>().ToList() } };
            };

            // friend (PacketFriend): accepting a waiting request makes a friend
            r["friend/accept"] = (a, q) =>
            {
                FamilyState s = Families(a);
                string friend = Text(q, "function_idx");
                if (!s.FriendRequests.Remove(friend)) return new Dictionary<string, object> { { "failcode", NotFoundCode } };
                s.Friends.Add(friend);
                return new Dictionary<string, object> { { "failcode", 0 } };
            };
            r["friend/decline"] = (a, q) =>
                new Dictionary<string, object> { { "failcode", Families(a).FriendRequests.Remove(Text(q, "function_idx")) ? 0 : NotFoundCode } };

            // guild (PacketGuild): creating a guild of a free name, for its gold
            r["GCGuildCreate"] = (a, q) =>
            {
                string name = Text(q, "eGUILD_NAME");
                if (name.Length == 0 || Accounts.Values.Any(x => Families(x).GuildName == name)) return new Dictionary<string, object> { { "eRESULT", TakenCode } };
                if (a.Gold < GuildCost) return new Dictionary<string, object> { { "eRESULT", NotEnoughCode } };
                a.Gold -= GuildCost;
                Families(a).GuildName = name;
                a.GuildSeq = Accounts.Values.Max(x => x.GuildSeq) + 1;
                return new Dictionary<string, object>
                {
                    { "eRESULT", 0 }, { "eKEY_POPUP_DATA", ShortAccount(a) },
                    { "eDATA", new Dictionary<string, object> { { "guildSeq", a.GuildSeq }, { "guildName", name }, { "guildIntro", Text(q, "eINTRO") }, { "memberCount", 1 }, { "masterNickName", a.NickName } } },
                };
            };

            // hero house (PacketHeroHouse): a training starts in a room and its result pays gold
            r["ON_HERO_HOUSE_LIST"] = (a, q) => new Dictionary<string, object> { { "KEY_RESULT_CODE", 0 }, { "heroHouseList", Families(a).Trainings.Select(t => (object)Training(t.Key, t.Value)).ToList() } };
            r["ON_CHARACTER_TRAINING"] = (a, q) =>
            {
                FamilyState s = Families(a);
                int room = (int)Number(q, "KEY_HERO_HOUSE_IDX");
                long hero = Number(q, "KEY_CHARACTER_IDX");
                if (s.Trainings.ContainsKey(room) || !a.Heroes.Any(h => Convert.ToInt64(h["code"]) == hero)) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotFoundCode } };
                s.Trainings[room] = new[] { hero, NowMillis() };
                return new Dictionary<string, object> { { "KEY_RESULT_CODE", 0 }, { "account", ShortAccount(a) }, { "heroHouseInfo", Training(room, s.Trainings[room]) } };
            };
            r["ON_CHARACTER_TRAINING_RESULT"] = (a, q) =>
            {
                FamilyState s = Families(a);
                int room = (int)Number(q, "KEY_HERO_HOUSE_IDX");
                if (!s.Trainings.Remove(room)) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotFoundCode } };
                int gold = TrainingGoldPerLevel * a.Level;
                a.Gold += gold;
                return new Dictionary<string, object> { { "KEY_RESULT_CODE", 0 }, { "account", ShortAccount(a) }, { "rewardType", 1 }, { "rewardValue", gold } };
            };

            // shop (PacketShop): the cash exchange buys gold with the account's cash
            r["PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD"] = (a, q) =>
            {
                int[] deal;
                if (!GoldExchange.TryGetValue((int)Number(q, "KEY_UID"), out deal)) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotFoundCode } };
                if (a.Cash < deal[0]) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotEnoughCode } };
                a.Cash -= deal[0];
                a.Gold += deal[1];
                return new Dictionary<string, object> { { "KEY_RESULT_CODE", 0 }, { "KEY_ACCOUNT", a.AccountFields() } };
            };

            // dungeon (PacketDungeon): the open weekday, and a run's end paying its rewards while runs are left
            r["charge"] = (a, q) => new Dictionary<string, object> { { "ret", 0 }, { "personKey", Families(a).ActiveWeekDay } };
            r["end"] = (a, q) =>
            {
                if (a.Dungeon <= 0) return new Dictionary<string, object> { { "ret", NotEnoughCode } };
                a.Dungeon--;
                Dictionary<string, object> reply = new Dictionary<string, object> { { "ret", 0 } };
                if (Number(q, "isSuccess") != 1) return reply;
                a.Gold += DungeonGold;
                a.Exp += DungeonExp;
                Dictionary<string, object> item = Item(a, NextItemSequence(a), 120000001, 101, 0);
                a.Items.Add(item);
                reply["challengeReward"] = DungeonGold;
                reply["dungeonReward"] = DungeonExp;
                reply["myItems"] = new List<object> { item };
                return reply;
            };

            // in-game (PacketInGame): entering a stage spends action points
            r["useCharacter"] = (a, q) =>
            {
                if (a.Action < StageAction) return new Dictionary<string, object> { { "resultCode", NotEnoughCode } };
                a.Action -= StageAction;
                return new Dictionary<string, object> { { "resultCode", 0 }, { "status", "success" }, { "accountInfo", a.AccountFields() }, { "itemList", new List<object>() } };
            };

            // account values (PacketAccountSetValues): cash spent, answered as the change
            r["Cash_Use.php"] = (a, q) =>
            {
                int spend = (int)Number(q, "state");
                if (spend < 0 || a.Cash < spend) return new Dictionary<string, object> { { "ride", NotEnoughCode } };
                a.Cash -= spend;
                return new Dictionary<string, object> { { "ride", 0 }, { "ride_err", "NONE" }, { "state", -spend } };
            };

            // item (PacketItem): equipping ("a11") and taking off ("a12") the account's items on a hero ("a13")
            r["C2S_ITEM_EQUIP_ON_REQ"] = (a, q) =>
            {
                List<object> on = q.TryGetValue("a11", out object v1) ? v1 as List<object> ?? new List<object>() : new List<object>();
                List<object> off = q.TryGetValue("a12", out object v2) ? v2 as List<object> ?? new List<object>() : new List<object>();
                // taken off first: the handler empties the old owner's slot for each item taken off
                var changes = off.Select(x => new { Seq = Convert.ToInt64(x), Hero = 0L }).Concat(on.Select(x => new { Seq = Convert.ToInt64(x), Hero = Number(q, "a13") })).ToList();
                if (changes.Any(c => !a.Items.Any(x => Convert.ToInt64(x["sequence"]) == c.Seq))) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotFoundCode } };
                foreach (var c in changes) a.Items.First(x => Convert.ToInt64(x["sequence"]) == c.Seq)["characterCode"] = c.Hero;
                return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", 0 }, { "a10", changes.Select(c => (object)new Dictionary<string, object> { { "sequence", c.Seq }, { "characterCode", c.Hero } }).ToList() } };
            };

            // defence (PacketDefence): entering spends a join; the end of an entered run pays the gold it gathered
            r["PKDEF_DEFENCE_MODE_ENTER"] = (a, q) =>
            {
                FamilyState s = Families(a);
                if (s.DefenceJoins <= 0) return new Dictionary<string, object> { { "PKDEF_HEADER_KEY_RETURN_CODE", NotEnoughCode } };
                s.DefenceJoins--;
                s.DefenceRunning = true;
                return new Dictionary<string, object> { { "PKDEF_HEADER_KEY_RETURN_CODE", 0 }, { "PKDEF_PARAM_RESP_JOIN_COUNT", s.DefenceJoins } };
            };
            r["PKDEF_DEFENCE_END"] = (a, q) =>
            {
                FamilyState s = Families(a);
                if (!s.DefenceRunning) return new Dictionary<string, object> { { "PKDEF_HEADER_KEY_RETURN_CODE", NotFoundCode } };
                s.DefenceRunning = false;
                a.Gold += (int)Number(q, "PKDEF_PARAM_REQ_DEFENCE_GOLD");
                return new Dictionary<string, object> { { "PKDEF_HEADER_KEY_RETURN_CODE", 0 }, { "PKDEF_PARAM_RESP_GOLD", ShortAccount(a) } };
            };

            // battle (PacketBattle): the arena's free entries, and a match result counted while entries are left
            r["ARENA_OPPONENT_INFO"] = (a, q) => new Dictionary<string, object> { { "ERROR_CODE", 0 }, { "ARENA_FREE_JOIN_COUNT", a.ArenaEntry } };
            r["ARENA_JOIN"] = (a, q) =>
            {
                if (a.ArenaEntry <= 0) return new Dictionary<string, object> { { "ERROR_CODE", NotEnoughCode } };
                a.ArenaEntry--;
                if (Number(q, "ARENA") == 1) Families(a).FreeWins++;
                return new Dictionary<string, object> { { "ERROR_CODE", 0 } };
            };

            // arena (PacketArena): a ranked match's end, while entries are left: a win adds score and lengthens the streak
            r["REQ_ARENA_RANK_END"] = (a, q) =>
            {
                FamilyState s = Families(a);
                if (a.ArenaEntry <= 0) return new Dictionary<string, object> { { "RESPONE_KEY_ERROR_CODE", NotEnoughCode } };
                a.ArenaEntry--;
                bool win = Number(q, "REQ_PARAM_RESULT") == 1;
                a.ArenaScore = (a.ArenaScore < 0 ? ArenaStartScore : a.ArenaScore) + (win ? ArenaWinScore : -ArenaWinScore);
                s.Successive = win ? s.Successive + 1 : 0;
                return new Dictionary<string, object>
                {
                    { "RESPONE_KEY_ERROR_CODE", 0 }, { "RESPONE_KEY_ERROR_DESC", "SUCCESS" },
                    { "RESPONE_PARAM_SUCCESSIVE_CNT", s.Successive }, { "RESPONE_PARAM_SCORE", a.ArenaScore },
                };
            };

            // infinity tower (PacketInfinityTower): the last floors cleared by the account and its guild; clearing the next pays cash
            r["v1/infinitytower/info"] = (a, q) => new Dictionary<string, object>
            {
                { "ERROR", 0 },
                { "DATA", Accounts.Values.Where(x => x == a || (a.GuildSeq != 0 && x.GuildSeq == a.GuildSeq)).Select(x => (object)new Dictionary<string, object> { { "userSeq", x.UserSeq }, { "nickName", x.NickName }, { "level", x.Level }, { "stage", Families(x).TowerStage } }).ToList() },
            };
            r["v1/infinitytower/clear_reward"] = (a, q) =>
            {
                FamilyState s = Families(a);
                if (Number(q, "INFINITY_TOWER_STAGE") != s.TowerStage + 1) return new Dictionary<string, object> { { "ERROR", NotFoundCode } };
                int cash = TowerCashPerFloor * ++s.TowerStage;
                a.Cash += cash;
                return new Dictionary<string, object> { { "ERROR", 0 }, { "INFINITY_TOWER_MISSION_ITEM_INDEX", 2 }, { "INFINITY_TOWER_MISSION_ITEM_COUNT", cash }, { "INFINITY_TOWER_DIFFICULTY", 1 } };
            };

            // invite (PacketInvite): which of the sent player ids already play here
            r["v1/invite/ids"] = (a, q) =>
            {
                object ids;
                if (!q.TryGetValue("INVITE_PID_LIST", out ids) || !(ids is List<object>)) return new Dictionary<string, object> { { "RESULT_CODE", NotFoundCode } };
                return new Dictionary<string, object>
                {
                    { "RESULT_CODE", 0 },
                    { "INVITED_PIDS", ((List<object>)ids).Select(x => Convert.ToString(x)).Where(Accounts.ContainsKey).Select(x => (object)new Dictionary<string, object> { { "pid", x } }).ToList() },
                };
            };

            // achievement guide (PacketAchieveGuide): a guide's count as the client reports it; a guide with progress pays its gold once
            r["CMD_STR_ACHIEVE_GUIDE_UPDATE"] = (a, q) =>
            {
                long guide = Number(q, "KEY_ACHIEVE_GUIDE_TYPE");
                Families(a).Guides[guide] = (int)Number(q, "KEY_ACHIEVE_GUIDE_GROUPTYPE");
                return new Dictionary<string, object> { { "KEY_ERROR_CODE", 0 }, { "KEY_ACHIEVE_GUIDE_INFO", new Dictionary<string, object> { { "achieveId", guide }, { "myConditionCount", Families(a).Guides[guide] }, { "status", 0 } } } };
            };
            r["CMD_STR_ACHIEVE_GUIDE_REWARD"] = (a, q) =>
            {
                FamilyState s = Families(a);
                long guide = Number(q, "KEY_ACHIEVE_GUIDE_TYPE");
                if (!s.Guides.TryGetValue(guide, out int count) || count <= 0 || !s.GuidesRewarded.Add(guide)) return new Dictionary<string, object> { { "KEY_ERROR_CODE", NotFoundCode } };
                a.Gold += GuideGold;
                return new Dictionary<string, object>
                {
                    { "KEY_ERROR_CODE", 0 }, { "KEY_ACCOUNT", ShortAccount(a) }, { "KEY_TYPE", 1 },
                    { "KEY_ACHIEVE_GUIDE_CODE", guide }, { "KEY_ACHIEVE_GUIDE_GROUPTYPE", GuideGold },
                };
            };

            // billing (PacketBilling): the store sync; this server verifies no store purchase, so none is consumed or paid out
            r["REQUEST_IAP_VERIFY_INFO"] = (a, q) => new Dictionary<string, object>
            {
                { "PROTOCOL_PARAM_RESULT_CODE", 0 }, { "PROTOCOL_PARAM_ACCOUNT_DETAIL", a.AccountFields() },
                { "PROTOCOL_PARAM_CONSUME_TRANSACTIONS", new List<object>() }, { "PROTOCOL_PARAM_MAILS", new List<object>() }, { "PROTOCOL_PARAM_FREE_PAY_CHECK", 0 },
            };

            // ordeal sea (PacketOrdealSea): sail points bought with cash
            r["BUY_ORDEAL_SEA_SAIL"] = (a, q) =>
            {
                FamilyState s = Families(a);
                int count = (int)Number(q, "COUNT");
                if (count <= 0 || a.Cash < count * SailCash) return new Dictionary<string, object> { { "RESPONE_CODE", NotEnoughCode } };
                a.Cash -= count * SailCash;
                s.SailPoints += count;
                return new Dictionary<string, object>
                {
                    { "RESPONE_CODE", 0 }, { "ACCOUNT", ShortAccount(a) },
                    { "ORDEAL_SHIP", new Dictionary<string, object> { { "userSeq", a.UserSeq }, { "gameDb", a.GameDb }, { "sailPoint", s.SailPoints }, { "remainSailSec", 0 } } },
                };
            };

            // in-game (PacketInGame): the daily reward, once a day
            r["dailyRewardForOasis"] = (a, q) =>
            {
                FamilyState s = Families(a);
                string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
                if (s.OasisRewardDate == today) return new Dictionary<string, object> { { "resultCode", TakenCode } };
                s.OasisRewardDate = today;
                a.Gold += DailyRewardGold;
                return new Dictionary<string, object> { { "resultCode", 0 }, { "status", "success" }, { "accountInfo", ShortAccount(a) } };
            };

            // book (PacketBook): a reward takes days not received before; the list hands the received days back
            r[BookList] = (a, q) => new Dictionary<string, object>
            {
                { "RsltCD", 0 }, { "bookList", new List<object>() },
                { BookDayList, Families(a).BookDays.Select(d => (object)new Dictionary<string, object> { { BookDay, d } }).ToList() },
            };
            r[BookReward] = (a, q) =>
            {
                FamilyState s = Families(a);
                List<int> days = ((q.ContainsKey(BookRewardDays) ? q[BookRewardDays] : null) as List<object> ?? new List<object>()).Select(Convert.ToInt32).ToList();
                if (days.Count == 0 || days.Any(s.BookDays.Contains)) return new Dictionary<string, object> { { "RsltCD", TakenCode } };
                s.BookDays.AddRange(days);
                return new Dictionary<string, object> { { "RsltCD", 0 }, { BookRewardInfo, days.Select(d => (object)new Dictionary<string, object>()).ToList() } };
            };

            // character (PacketCharacter): a hero's attribute changes from the one the game last saw; the reply is the account
            r["Character.SetAttribute"] = (a, q) =>
            {
                Dictionary<string, object> hero = a.Heroes.FirstOrDefault(h => Convert.ToInt64(h["code"]) == Number(q, "Code"));
                if (hero == null || Convert.ToString(hero["attribute"]) != Text(q, "BeforeAttribute")) return new Dictionary<string, object> { { "Code", NotFoundCode } };
                hero["attribute"] = Text(q, "AfterAttribute");
                return new Dictionary<string, object> { { "account", a.AccountFields() } };
            };

            // ranking (Packet_Ranking, plain JSON): the accounts by level
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> ranking = (a, q) =>
            {
                List<Account> byLevel = Accounts.Values.OrderByDescending(x => x.Level).ThenBy(x => x.UserSeq).ToList();
                return new Dictionary<string, object>
                {
                    { "errCode", 0 }, { "myRank", byLevel.IndexOf(a) + 1 },
                    { "list", byLevel.Select((x, i) => (object)new Dictionary<string, object> { { "rank", i + 1 }, { "nickName", x.NickName }, { "level", x.Level } }).ToList() },
                };
            };
            foreach (string path in new[] { "ranking/rank", "ranking/rank/week", "ranking/rank/month", "ranking/myrank", "ranking/myrank/week", "ranking/myrank/month" })
                r[path] = ranking;

            // log (Packet_FenretoLog, plain JSON): kept
            foreach (string path in new[] { "log/jdbc", "log/rara", "log/realatt" })
            {
                string logPath = path;
                r[path] = (a, q) => { Families(a).Logs.Add(logPath + ": " + Json.Serialize(q)); return new Dictionary<string, object> { { "code", true }, { "msg", "ok" } }; };
            }

            foreach (var route in r)
                if (!main.ContainsKey(route.Key)) main[route.Key] = route.Value;
        }

        static Dictionary<string, object> Training(int room, long[] training)
        {
            return new Dictionary<string, object> { { "objectType", room }, { "startLevel", 1 }, { "startDate", training[1] }, { "time", 3600 }, { "timeType", 0 }, { "characterCode", training[0] } };
        }
    }
}
