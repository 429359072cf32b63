// Stand-in for the game's API server (the other part of GameApiServer): the battle's requests, a stage's and a week
// raid's start and a normal stage's clear, answered from the signed-in account.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static partial class GameApiServer
    {
        /// <summary>Account and hero exp a cleared normal stage gives.</summary>
        public const int ClearExp = 20, ClearHeroExp = 15;
        /// <summary>A clear within these seconds ranks 3 (the best), within the second 2, else 1.</summary>
        public static readonly int[] ClearRankSeconds = { 60, 120 };

        static partial void AddBattleRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r)
        {
            // A stage's and a week raid's start (PacketInGame STAGE_DATA_LOADING, WEEK_RAID_DATA_LOADING) spend the entry's
            // action points, as the in-game entry does.
            r["STAGE_DATA_LOADING"] = r["useCharacter"];
            r["WEEK_RAID_DATA_LOADING"] = r["useCharacter"];

            // A normal stage's clear (PacketInGame game/ingame/clear): the gold picked up, the clear's exp for the account and
            // the heroes who played, and the rank by the seconds it took.
            r["game/ingame/clear"] = (a, q) =>
            {
                if (Number(q, "isSuccess") != 1) return new Dictionary<string, object> { { "resultCode", NotFoundCode } };
                int gold = (int)Number(q, "gold");
                long seconds = Number(q, "clearSecond");
                List<long> played = ((q.ContainsKey("heroList") ? q["heroList"] : null) as List<object> ?? new List<object>()).Select(Convert.ToInt64).ToList();
                a.Gold += gold;
                a.Exp += ClearExp;
                foreach (Dictionary<string, object> hero in a.Heroes.Where(h => played.Contains(Convert.ToInt64(h["code"]))))
                    hero["exp"] = Convert.ToInt64(hero["exp"]) + ClearHeroExp;
                return new Dictionary<string, object>
                {
                    { "resultCode", 0 }, { "status", "success" }, { "accountInfo", a.AccountFields() },
                    { "heroList", a.Heroes.Cast<object>().ToList() },
                    { "exp", ClearExp }, { "heroExp", ClearHeroExp }, { "rank", 3 - ClearRankSeconds.Count(s => seconds > s) },
                    { "gold", gold }, { "cash", 0 },
                };
            };
        }
    }
}
