// Stand-in for the game's API server, this area's requests: the arena's ranking and opponent lists and a ranked match's start, the ordeal sea's ship and stage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static partial class GameApiServer
    {
        /// <summary>A player who has signed up here (as a first session start makes one), e.g. an arena opponent.</summary>
        public static Account SignUp(string playerId)
        {
            lock (s_lock)
            {
                Account a;
                if (!Accounts.TryGetValue(playerId, out a)) Accounts[playerId] = a = NewAccount(playerId);
                return a;
            }
        }

        static partial void AddModeRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r)
        {
            // arena (PacketArena): the accounts by arena score, and the opponents (every other account) with their heroes and items
            r["ArenaRankingListReq"] = (a, q) => ArenaList(Accounts.Values.OrderByDescending(Score).ToList(), false);
            r["ArenaPlayerListReq"] = (a, q) => ArenaList(Accounts.Values.Where(x => x != a).ToList(), true);
            // a ranked match starts while entries are left (its end spends the entry)
            r["SrReqArenaRankBattle"] = (a, q) => a.ArenaEntry <= 0 ? new Dictionary<string, object> { { "RESPONE_KEY_ERROR_CODE", NotEnoughCode } }
                : new Dictionary<string, object> { { "RESPONE_KEY_ERROR_CODE", 0 }, { "RESPONE_KEY_ERROR_DESC", "SUCCESS" }, { "RESPONE_PARAM_ACCOUNT", ShortAccount(a) } };

            // ordeal sea (PacketOrdealSea): the account's ship (the first, with its sail points) and its stage, the sea's first until one is cleared
            r["OPEN_ORDEAL_DATA"] = (a, q) => new Dictionary<string, object>
            {
                { "RESPONE_CODE", 0 },
                { "ORDEAL_SHIP", new Dictionary<string, object> { { "userSeq", a.UserSeq }, { "gameDb", a.GameDb }, { "shipId", 1 }, { "sailPoint", Families(a).SailPoints }, { "remainSailSec", 0 } } },
                { "DATA", new Dictionary<string, object> { { "userSeq", a.UserSeq }, { "gameDb", a.GameDb }, { "stage", 1 }, { "status", 0 }, { "maxStage", 1 } } },
            };
        }

        static int Score(Account a) { return a.ArenaScore < 0 ? ArenaStartScore : a.ArenaScore; }

        static Dictionary<string, object> ArenaList(List<Account> accounts, bool teams)
        {
            // The error keys come first: the handler reads only the keys after them.
            Dictionary<string, object> reply = new Dictionary<string, object>
            {
                { "RESPONE_KEY_ERROR_CODE", 0 }, { "RESPONE_KEY_ERROR_DESC", "SUCCESS" },
                { "RESPONE_PARAM_ACCOUNT", accounts.Select(x => (object)ShortAccount(x)).ToList() },
                { "RESPONE_PARAM_ARENA_SCORE", accounts.Select(x => (object)new Dictionary<string, object> { { "userSeq", x.UserSeq }, { "score", Score(x) } }).ToList() },
            };
            if (!teams) return reply;
            reply["RESPONE_PARAM_CHAR"] = accounts.SelectMany(x => x.Heroes).Cast<object>().ToList();
            reply["RESPONE_PARAM_ITEM"] = accounts.SelectMany(x => x.Items).Cast<object>().ToList();
            reply["RESPONE_PARAM_ARENA_INFO"] = accounts.Select(x => (object)new Dictionary<string, object> { { "userSeq", x.UserSeq }, { "successive", Families(x).Successive } }).ToList();
            return reply;
        }
    }
}
