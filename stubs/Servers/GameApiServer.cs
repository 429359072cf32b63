// Stand-in for the game's API server: answers the POSTs of the login chain (session start, server time, account,
// achievements, events, items, collection, guild, raid, attendance, arena list, build, join account, formation)
// from its own in-memory accounts, on 127.0.0.1, in the reply format the game's packet handlers read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Servers
{
    /// <summary>
    /// The game API. A request is a POST of a JSON object to "&lt;server&gt;/&lt;api path&gt;"; when its header
    /// HEADER_KEY_1 says VALUE_CIPHER the body (and so the reply) is AES-128-CBC with the signed-in session's key,
    /// in Base64. Each reply is a JSON object in the keys of the handler that asks: the login requests
    /// (RESPONSE_CODE, the API_INIT_* and SIGNIN_* keys), the account requests ("error", "account", "heroes", ...),
    /// the arena (RESPONE_PARAM_*), the formation ("failcode", "formation_list"), the in-game requests ("resultCode")
    /// and so on. A non-zero code in the handler's error key is the refusal. An API it keeps no data for answers
    /// success with nothing else.
    /// Accounts are made on the first session start of a player id and live as long as the process.
    /// </summary>
    public static partial class GameApiServer
    {
        static readonly LocalHttpServer s_server = new LocalHttpServer("game-api-standin", Answer);
        static readonly object s_lock = new object();
        static readonly Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> s_routes = Routes();

        /// <summary>"http://127.0.0.1:port/" while running.</summary>
        public static string Url { get { return s_server.Url; } }

        // ---- state ---------------------------------------------------------------------------------------------
        /// <summary>Accounts by player id.</summary>
        public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        /// <summary>Closed for maintenance: every session start is refused with MaintenanceCode.</summary>
        public static bool Maintenance = false;
        /// <summary>Oldest client version let in, in the client's "000/000/000" form.</summary>
        public static string MinClientVersion = "000/000/000";
        /// <summary>Player ids whose session start is refused with BlockedCode.</summary>
        public static readonly HashSet<string> BlockedPlayers = new HashSet<string>();
        /// <summary>The account of the last session start: requests without a PID header are its (one client at a time).</summary>
        static Account s_current;
        /// <summary>Requests answered so far: "path -> code".</summary>
        public static readonly List<string> Log = new List<string>();

        // Refusal codes of the session start.
        public const int NotSignedInCode = 101;
        public const int UpdateRequiredCode = 102;
        public const int MaintenanceCode = 103;
        public const int BlockedCode = 104;
        public const int NoSessionCode = 105;

        // ---- what the game sends (the request paths below the server URL) ---------------------------------------
        public const string SessionStart = "game/login/session";
        public const string UserInfo = "game/login/key/check";
        public const string JoinAccount = "game/login/account";
        public const string SyncTime = "game/login/checksum";

        public static void Start()
        {
            s_server.Start();
            Console.WriteLine("[game API stand-in] {0}", Url);
        }

        public static void Stop()
        {
            s_server.Stop();
        }

        /// <summary>Drops every account, the log and the switches (for a fresh start).</summary>
        public static void Reset()
        {
            lock (s_lock)
            {
                Accounts.Clear(); Log.Clear(); BlockedPlayers.Clear(); s_current = null;
                Maintenance = false; MinClientVersion = "000/000/000";
            }
        }

        /// <summary>The account of a player id, or null before its first session start.</summary>
        public static Account Find(string playerId)
        {
            lock (s_lock) { Account a; return Accounts.TryGetValue(playerId ?? string.Empty, out a) ? a : null; }
        }

        // ---- one account ---------------------------------------------------------------------------------------
        public sealed class Account
        {
            public string PlayerId;
            public long UserSeq;
            public int GameDb = 1;
            public string NickName;
            public int Level = 1, Gold = 1000, Cash = 100, Action = 30, ActionMax = 30, Battle = 5, Dungeon = 3;
            public long Exp = 0;
            public int InvenSlot = 50, SoulSlot = 20, RepresentChar = 1, GuildSeq = 0;
            public int NewMailCount = 0;
            public bool SessionStarted, Joined;
            public int LoginDays = 0;
            public string LastAttendanceDate;
            public readonly List<Dictionary<string, object>> Heroes = new List<Dictionary<string, object>>();
            public readonly List<Dictionary<string, object>> Items = new List<Dictionary<string, object>>();
            public readonly List<Dictionary<string, object>> Achievements = new List<Dictionary<string, object>>();
            public readonly int[] Formation = { 1, 0, 0, 0 };
            public int ArenaScore = -1, ArenaEntry = 5;

            internal Dictionary<string, object> AccountFields()
            {
                return new Dictionary<string, object>
                {
                    { "userSeq", UserSeq }, { "gameDb", GameDb }, { "nickName", NickName }, { "level", Level }, { "exp", Exp },
                    { "gold", Gold }, { "cash", Cash }, { "action", Action }, { "actionMax", ActionMax }, { "actionRemainSec", 0 },
                    { "battle", Battle }, { "dungeon", Dungeon }, { "invenSlot", InvenSlot }, { "soulSlot", SoulSlot },
                    { "representChar", RepresentChar }, { "representAvatar", 0 }, { "guildSeq", GuildSeq }, { "guildMark", 0 },
                    { "newMailCount", NewMailCount }, { "friendCount", 0 }, { "friendRequestCount", 0 }, { "vipPointAcc", 0 },
                    { "admission", 0 }, { "formation", 1 },
                };
            }
        }

        static Account NewAccount(string playerId)
        {
            Account a = new Account { PlayerId = playerId, UserSeq = 100000 + Accounts.Count + 1 };
            a.NickName = "Player" + a.UserSeq;
            // A new account owns the first hero (the knight) with a sword and a helm, and the first achievement open.
            a.Heroes.Add(new Dictionary<string, object> { { "userSeq", a.UserSeq }, { "gameDb", a.GameDb }, { "code", 1 }, { "level", 1 }, { "exp", 0 }, { "costumeCode", 0 }, { "attribute", "" }, { "jewel", "" }, { "skillEquip", "" } });
            a.Items.Add(Item(a, 1, 110000001, 101, 1));
            a.Items.Add(Item(a, 2, 120000001, 101, 1));
            // Its bag holds a second sword, a bow, the iron ore and cloth rolls of the armour's recipe, and two red jewels.
            a.Items.Add(Item(a, 3, 110000002, 1, 0));
            a.Items.Add(Item(a, 4, 110000003, 1, 0));
            a.Items.Add(Item(a, 5, 300000001, 3, 0)); a.Items[4]["count"] = 2;
            a.Items.Add(Item(a, 6, 300000003, 3, 0)); a.Items[5]["count"] = 3;
            a.Items.Add(Item(a, 7, 600000001, 6, 0)); a.Items[6]["count"] = 2;
            a.Achievements.Add(new Dictionary<string, object> { { "achieveId", 1 }, { "myConditionCount", 0 }, { "status", 0 }, { "lastUpdate", NowMillis() } });
            return a;
        }

        static Dictionary<string, object> Item(Account a, long sequence, long code, int type, int characterCode)
        {
            return new Dictionary<string, object> { { "sequence", sequence }, { "userSeq", a.UserSeq }, { "gameDb", a.GameDb }, { "code", code }, { "type", type }, { "count", 1 }, { "characterCode", characterCode }, { "enchantExp", 0 }, { "attribute", "" } };
        }

        static long NowMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

        // ---- the routes ----------------------------------------------------------------------------------------
        static Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> Routes()
        {
            var r = new Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>>();
            // login (PacketSession)
            r[UserInfo] = (a, q) => new Dictionary<string, object> { { "RESPONSE_CODE", 0 }, { "SIGNIN_ACCOUNT_INFO_LIST_DIC", new List<object> { a.AccountFields() } } };
            r[JoinAccount] = (a, q) => { a.Joined = true; return new Dictionary<string, object> { { "RESPONSE_CODE", 0 } }; };
            r[SyncTime] = (a, q) => new Dictionary<string, object> { { "RESPONSE_CODE", 0 }, { "SIGNIN_SERVER_DATE_TICKET", NowMillis() } };
            // account (PacketAccountInfo): server time, account, owned things, attendance, events
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> refresh = (a, q) => Ok("error", new Dictionary<string, object> { { "account", a.AccountFields() }, { "server_time", NowMillis() } });
            r["SERVER_TIME_PACKET"] = refresh;
            r["account/refresh"] = refresh;
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> read = (a, q) => Ok("error", new Dictionary<string, object>
            {
                { "account", a.AccountFields() },
                { "heroes", a.Heroes.Cast<object>().ToList() },
                { "formations", new Dictionary<string, object> { { "f1", a.Formation[0] }, { "f2", a.Formation[1] }, { "f3", a.Formation[2] }, { "f4", a.Formation[3] }, { "formationOwner", 0 } } },
                { "items", a.Items.Cast<object>().ToList() },
                { "costumes", new List<object>() },
            });
            r["game/account/info"] = read;
            r["account/read"] = read;
            r["game/account/have"] = read;
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> attendance = (a, q) => Attendance(a);
            r["game/account/attendance/read"] = attendance;
            r["account/attendance/read"] = attendance;
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> events = (a, q) => Ok("error", new Dictionary<string, object> { { "event_rewards", new List<object>() } });
            r["game/event/list"] = events;
            r["account/event/read"] = events;
            // achievements (PacketAchievement)
            r["game/achievement/list"] = (a, q) => Ok("error", new Dictionary<string, object> { { "data", a.Achievements.Cast<object>().ToList() } });
            // collection book (PacketBook): no book entries yet
            r["game/book/list"] = (a, q) => new Dictionary<string, object> { { "RsltCD", 0 }, { "bookList", new List<object>() } };
            // guild (PacketGuild): the account's guild, none while guildSeq is 0
            r["game/guild/info"] = (a, q) => new Dictionary<string, object> { { "eRESULT", 0 } };
            // raid (PacketInGame)
            r["game/raid/info"] = (a, q) => new Dictionary<string, object> { { "resultCode", 0 }, { "status", "success" } };
            // arena (PacketArena)
            Func<Account, Dictionary<string, object>, Dictionary<string, object>> arena = (a, q) => new Dictionary<string, object>
            {
                { "RESPONE_KEY_ERROR_CODE", 0 }, { "RESPONE_KEY_ERROR_DESC", "SUCCESS" },
                { "RESPONE_PARAM_ENTRY", a.ArenaEntry }, { "RESPONE_PARAM_MY_RANK", 0 }, { "RESPONE_PARAM_SCORE", a.ArenaScore },
                { "RESPONE_PARAM_SUCCESSIVE_CNT", 0 }, { "RESPONE_PARAM_RATE_WIN", 0 }, { "RESPONE_PARAM_RATE_LOSE", 0 },
                // the handler keeps it as the ranked joins made of the day's baseArenaCount (5)
                { "RESPONE_PARAM_ENTER_POSSIBLE_COUNT", 5 - a.ArenaEntry },
            };
            r["game/arena/open"] = arena;
            r["REQ_ARENA_INFO"] = arena;
            // formation (PacketFomation): the stage formation slots, filled in order from the request's formation_id
            r["formation/update"] = (a, q) =>
            {
                object id;
                if (q.TryGetValue("formation_id", out id) && id != null)
                {
                    int hero = Convert.ToInt32(id);
                    int free = Array.IndexOf(a.Formation, 0);
                    if (!a.Formation.Contains(hero) && free >= 0) a.Formation[free] = hero;
                }
                List<object> list = new List<object>();
                for (int i = 0; i < a.Formation.Length; i++)
                    if (a.Formation[i] != 0) list.Add(new Dictionary<string, object> { { "pos", i + 1 }, { "hero_identity", a.Formation[i] } });
                return new Dictionary<string, object> { { "failcode", 0 }, { "formation_list", list } };
            };
            AddFamilyRoutes(r);
            AddHeroRoutes(r);
            AddShopRoutes(r);
            AddModeRoutes(r);
            AddBattleRoutes(r);
            return r;
        }

        // The screens' request families, each in its own file (GameApiServer.Heroes.cs, .Shop.cs, .Modes.cs, .Battle.cs).
        static partial void AddHeroRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r);
        static partial void AddShopRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r);
        static partial void AddModeRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r);
        static partial void AddBattleRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r);

        static Dictionary<string, object> Ok(string errorKey, Dictionary<string, object> data)
        {
            Dictionary<string, object> reply = new Dictionary<string, object> { { errorKey, 0 } };
            foreach (var kv in data) reply[kv.Key] = kv.Value;
            return reply;
        }

        /// <summary>The first attendance read of a day counts the day and gives its reward by mail.</summary>
        static Dictionary<string, object> Attendance(Account a)
        {
            string today = DateTime.UtcNow.ToString("yyyyMMdd");
            List<object> rewardMails = new List<object>();
            if (a.LastAttendanceDate != today)
            {
                a.LastAttendanceDate = today;
                a.LoginDays++;
                a.NewMailCount++;
                rewardMails.Add(RewardMail(a, 1, 100 * a.LoginDays));
            }
            List<object> table = new List<object>();
            for (int day = 1; day <= 7; day++)
                table.Add(new Dictionary<string, object> { { "group", 1 }, { "day", day }, { "type1", 1 }, { "code1", 0 }, { "count1", 100 * day }, { "resourceKey", "" } });
            return Ok("error", new Dictionary<string, object>
            {
                { "attendance", new Dictionary<string, object> { { "group", 1 }, { "order", a.LoginDays }, { "getDate", today }, { "isGet", 1 }, { "type", 1 } } },
                { "rewards", table },
                { "attendance_rewards", rewardMails },
            });
        }

        /// <summary>Session start: checks the platform session, maintenance, version and blocks, then opens the account.</summary>
        static Dictionary<string, object> StartSession(string playerId, Dictionary<string, object> q)
        {
            string key, iv;
            if (!JavaSide.NmsdkBridge.SessionCipher(1, out key, out iv)) return Refuse(NotSignedInCode);
            if (Maintenance) return Refuse(MaintenanceCode);
            object version;
            if (q.TryGetValue("SEND_PARAM_5", out version) && string.CompareOrdinal(Convert.ToString(version), MinClientVersion) < 0) return Refuse(UpdateRequiredCode);
            object id;
            string accountId = q.TryGetValue("SEND_PARAM_1", out id) && id != null ? id.ToString() : playerId;
            if (string.IsNullOrEmpty(accountId)) return Refuse(NotSignedInCode);
            if (BlockedPlayers.Contains(accountId)) return Refuse(BlockedCode);

            Account a;
            if (!Accounts.TryGetValue(accountId, out a)) Accounts[accountId] = a = NewAccount(accountId);
            a.SessionStarted = true;
            s_current = a;
            return new Dictionary<string, object>
            {
                { "RESPONSE_CODE", 0 },
                { "API_INIT_CASH_GOODS_INIT_DIC", new List<object>() },
                { "API_INIT_RECENTLY_DATA_INIT_DIC", new Dictionary<string, object> { { "recentlyStage", 0 }, { "recentlyResult", 0 }, { "charging", 0 } } },
                { "API_INIT_SETTING_VALUE_INIT_DIC", new Dictionary<string, object>
                    {
                        { "baseArenaCount", 5 }, { "baseArenaCash", 10 }, { "baseBattleCount", 5 }, { "baseBattleCash", 10 },
                        { "baseDungeonCount", 3 }, { "baseDungeonCash1", 10 }, { "baseDungeonCash2", 20 }, { "baseDungeonCash3", 30 }, { "baseDungeonCash4", 40 },
                        { "baseSummonStageCash", 10 }, { "baseBossStageCash", 20 }, { "baseDefenseCount", 3 },
                        { "maxBattleCashCount", 5 }, { "maxSummonStageCashCount", 5 }, { "maxBossStageCashCount", 5 }, { "maxArenaCashCount", 5 }, { "maxDungeonCashCount", 5 },
                        { "baseInvenSlot", a.InvenSlot }, { "soulInvenSlot", a.SoulSlot }, { "introView", 0 }, { "lastChapter", 1 }, { "ordealInitDay", 1 },
                    } },
            };
        }

        static Dictionary<string, object> Refuse(int code)
        {
            // Every handler family's error key, so whichever handler asks sees the refusal.
            return new Dictionary<string, object> { { "RESPONSE_CODE", code }, { "error", code }, { "resultCode", code }, { "eRESULT", code }, { "failcode", code }, { "RsltCD", code }, { "RESPONE_KEY_ERROR_CODE", code } };
        }

        /// <summary>An API this server keeps no data for: success in every handler family's result key, nothing else.</summary>
        static Dictionary<string, object> NoData()
        {
            return new Dictionary<string, object> { { "RESPONSE_CODE", 0 }, { "error", 0 }, { "resultCode", 0 }, { "status", "success" }, { "eRESULT", 0 }, { "failcode", 0 }, { "RsltCD", 0 }, { "RESPONE_KEY_ERROR_CODE", 0 }, { "RESPONE_KEY_ERROR_DESC", "SUCCESS" } };
        }

        // ---- HTTP ----------------------------------------------------------------------------------------------
        static LocalResponse Answer(LocalRequest request)
        {
            bool cipher = request.Header("HEADER_KEY_1") == "VALUE_CIPHER";
            string text = request.BodyText;
            if (cipher) text = Crypt(text, false);
            Dictionary<string, object> query = Json.Deserialize(text) as Dictionary<string, object> ?? new Dictionary<string, object>();
            string path = request.Path.Split('?')[0].Trim('/');
            string playerId = request.Header("PID");

            Dictionary<string, object> reply;
            lock (s_lock)
            {
                Func<Account, Dictionary<string, object>, Dictionary<string, object>> route;
                if (path == SessionStart)
                    reply = StartSession(playerId, query);
                else
                {
                    Account a = string.IsNullOrEmpty(playerId) ? s_current : Find(playerId);
                    if (a == null || !a.SessionStarted) reply = Refuse(NoSessionCode);
                    else if (s_routes.TryGetValue(path, out route)) reply = route(a, query);
                    else reply = NoData();
                }
                object code;
                reply.TryGetValue("RESPONSE_CODE", out code);
                Log.Add(path + " -> " + (code ?? reply.Values.FirstOrDefault()));
            }
            string json = Json.Serialize(reply);
            return LocalResponse.Text(cipher ? Crypt(json, true) : json);
        }

        /// <summary>AES-128-CBC (PKCS7, Base64) with the signed-in session's key; the text as is when no session or not ciphered.</summary>
        static string Crypt(string text, bool encrypt)
        {
            string key, iv;
            if (string.IsNullOrEmpty(text) || !JavaSide.NmsdkBridge.SessionCipher(1, out key, out iv))
                return text;
            using (Aes aes = Aes.Create())
            {
                aes.Key = Convert.FromHexString(key);
                aes.IV = Convert.FromHexString(iv);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                if (encrypt)
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
                }
                try
                {
                    byte[] data = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
                catch (FormatException) { return text; }
                catch (CryptographicException) { return text; }
            }
        }
    }
}
