// Stand-in for the game's API server: the shop area's requests (gold summon, the limited event shop's list and buy),
// the mail box's reward mails (list, receive one, receive all of a kind) and the achievements' progress and rewards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static partial class GameApiServer
    {
        /// <summary>Summons the shop sells for gold: product uid -> (gold, item code).</summary>
        public static readonly Dictionary<int, int[]> GoldSummons = new Dictionary<int, int[]> { { 4, new[] { 600, 120000002 } } };
        /// <summary>The limited event shop: sale sequence -> (item code, cost type (gold), cost).</summary>
        public static readonly Dictionary<int, int[]> EventSales = new Dictionary<int, int[]> { { 1, new[] { 120000001, 5, 100 } } };
        /// <summary>Event sale items each account bought: "sequence:item".</summary>
        static readonly Dictionary<Account, HashSet<string>> s_eventBought = new Dictionary<Account, HashSet<string>>();
        /// <summary>Achievements (the Achievement table's): achievement id -> (condition count, eREWARDTYPE, code, count).</summary>
        public static readonly Dictionary<long, int[]> AchievementGoals = new Dictionary<long, int[]> { { 1, new[] { 1, 1, 0, 100 } }, { 7, new[] { 1, 1, 0, 100 } } };
        /// <summary>Each account's reward mails (gold, cash, ... in the Mail keys) by mail sequence.</summary>
        static readonly Dictionary<Account, SortedDictionary<long, Dictionary<string, object>>> s_rewardMails = new Dictionary<Account, SortedDictionary<long, Dictionary<string, object>>>();

        // Mail list request and reply keys (PacketMail's names, whose values are their names): the list after a sequence, its total and mails;
        // receiving all mails of a reward type, answered with the received mails' sequences.
        const string MailList = "cf6a3970a3bd576e72a91071a1c26676e", MailListAfter = "cffa6f886b11292356639c1cf02440ce9", MailTotal = "c1ee8e7e93bfbab6d9ec577e42081b4fc",
            MailEntries = "c4c957c50da1353039d9344e415039630", MailReceiveAll = "ccfc610fee7ec5c18c809333cf5365c8b";

        static partial void AddShopRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r)
        {
            // shop (PacketShop): a gold summon pays its gold and hands over its item
            r["PROTOCOL_SHOP_I_GACHA"] = (a, q) =>
            {
                int[] summon;
                if (!GoldSummons.TryGetValue((int)Number(q, "KEY_UID"), out summon)) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotFoundCode } };
                if (a.Gold < summon[0]) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotEnoughCode } };
                a.Gold -= summon[0];
                Dictionary<string, object> item = Item(a, NextItemSequence(a), summon[1], 101, 0);
                a.Items.Add(item);
                return new Dictionary<string, object>
                {
                    { "KEY_RESULT_CODE", 0 }, { "KEY_COST_TYPE", 5 }, { "KEY_NEED_CASH", summon[0] },
                    { "KEY_N_HERO_LIST", new List<object> { item } }, { "KEY_N_COMMODITY_UID_LIST", new List<object> { summon[1].ToString() } },
                };
            };

            // limited event shop (PacketShop): the running sales, one item each, and what the account bought
            r["PROTOCOL_SHOP_I_SOUL_POINT_LIST"] = (a, q) => new Dictionary<string, object>
            {
                { "KEY_RESULT_CODE", 0 },
                { "KEY_SHOP_SOUL_LIST", EventSales.Select(s => (object)new Dictionary<string, object>
                    {
                        { "sequence", s.Key }, { "listitemcode", s.Value[0] }, { "tmInfo", s.Value[1] }, { "listcostcount", s.Value[2] },
                        { "startDate", NowMillis() - 86400000L }, { "endDate", NowMillis() + 7 * 86400000L },
                    }).ToList() },
                { "KEY_ALREADY_ACQUIRED_SOUL_LIST", EventBought(a).Select(b => (object)new Dictionary<string, object> { { "sequence", b.Split(':')[0] }, { "item", b.Split(':')[1] }, { "regDate", NowMillis() } }).ToList() },
            };
            // a sale's item, once per account, for its gold
            r["PROTOCOL__SECRET_SHOP_I_ACCESS"] = (a, q) =>
            {
                int[] sale;
                int sequence = (int)Number(q, "KEY_SUMMON_SEQ");
                if (!EventSales.TryGetValue(sequence, out sale) || sale[0] != Number(q, "KEY_USE_SP")) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotFoundCode } };
                if (EventBought(a).Contains(sequence + ":" + sale[0])) return new Dictionary<string, object> { { "KEY_RESULT_CODE", TakenCode } };
                if (a.Gold < sale[2]) return new Dictionary<string, object> { { "KEY_RESULT_CODE", NotEnoughCode } };
                a.Gold -= sale[2];
                EventBought(a).Add(sequence + ":" + sale[0]);
                Dictionary<string, object> item = Item(a, NextItemSequence(a), sale[0], 101, 0);
                a.Items.Add(item);
                return new Dictionary<string, object> { { "KEY_RESULT_CODE", 0 }, { "KEY_ACCOUNT", ShortAccount(a) }, { "KEY_N_COMMODITY_LIST", new List<object> { item } } };
            };

            // achievements (PacketAchievement): progress counted up to the goal (status 1), whose reward is paid once (status 2)
            r["game/achievement/increase"] = (a, q) =>
            {
                List<object> changed = new List<object>();
                foreach (Dictionary<string, object> update in (q.ContainsKey("data") ? q["data"] as List<object> : null) ?? new List<object>())
                {
                    long id = Number(update, "achieveId");
                    Dictionary<string, object> achievement = a.Achievements.FirstOrDefault(x => Convert.ToInt64(x["achieveId"]) == id);
                    if (achievement == null) a.Achievements.Add(achievement = new Dictionary<string, object> { { "achieveId", id }, { "myConditionCount", 0 }, { "status", 0 } });
                    int count = Convert.ToInt32(achievement["myConditionCount"]) + (int)Number(update, "increaseCount");
                    achievement["myConditionCount"] = count;
                    if (AchievementGoals.ContainsKey(id) && count >= AchievementGoals[id][0] && Convert.ToInt32(achievement["status"]) == 0) achievement["status"] = 1;
                    achievement["lastUpdate"] = NowMillis();
                    changed.Add(achievement);
                }
                return Ok("error", new Dictionary<string, object> { { "data", changed } });
            };
            r["game/achievement/reward/receive"] = (a, q) =>
            {
                Dictionary<string, object> achievement = a.Achievements.FirstOrDefault(x => Convert.ToInt64(x["achieveId"]) == Number(q, "type"));
                int[] goal;
                if (achievement == null || !AchievementGoals.TryGetValue(Number(q, "type"), out goal)) return new Dictionary<string, object> { { "error", NotFoundCode } };
                if (Convert.ToInt32(achievement["status"]) != 1) return new Dictionary<string, object> { { "error", TakenCode } };
                achievement["status"] = 2;
                if (goal[1] == 1) a.Gold += goal[3];
                return new Dictionary<string, object> { { "error", 0 }, { "KEY_REWARD_CODE", goal[1] }, { "KEY_MATCH_COUNT", goal[2] }, { "KEY_POINT", goal[3] }, { "KEY_LOOT", new List<object>() } };
            };

            // mail (PacketMail): the reward mails after the sequence the box last saw
            r[MailList] = (a, q) => new Dictionary<string, object>
            {
                { MailFail, 0 }, { MailTotal, RewardMails(a).Count },
                { MailEntries, RewardMails(a).Where(m => m.Key > Number(q, MailListAfter)).Select(m => (object)m.Value).ToList() },
            };
            // receiving one mail: a reward mail pays its currency; any other is an item mail (the family route)
            var itemMail = r[MailReceive];
            r[MailReceive] = (a, q) =>
            {
                Dictionary<string, object> mail;
                if (!RewardMails(a).TryGetValue(Number(q, MailSequence), out mail)) return itemMail(a, q);
                Receive(a, mail);
                return new Dictionary<string, object> { { MailFail, 0 }, { MailRewardType, mail["attachedType"] }, { MailPostCount, RewardMails(a).Count } };
            };
            // receiving every reward mail of a type
            r[MailReceiveAll] = (a, q) =>
            {
                List<Dictionary<string, object>> mails = RewardMails(a).Values.Where(m => Convert.ToInt64(m["attachedType"]) == Number(q, MailRewardType)).ToList();
                foreach (Dictionary<string, object> mail in mails) Receive(a, mail);
                return new Dictionary<string, object>
                {
                    { MailFail, 0 }, { MailRewardType, Number(q, MailRewardType) }, { MailPostCount, mails.Count },
                    { MailEntries, mails.Select(m => (object)m["mailSequence"].ToString()).ToList() },
                };
            };
        }

        /// <summary>Puts a reward mail of a type (eREWARDTYPE) and count into the account's box, kept 7 days; returns it.</summary>
        static Dictionary<string, object> RewardMail(Account a, int type, int count)
        {
            SortedDictionary<long, Dictionary<string, object>> box = RewardMails(a);
            long sequence = box.Count == 0 ? 1001 : box.Keys.Max() + 1;
            return box[sequence] = new Dictionary<string, object>
            {
                { "mailSequence", sequence }, { "toUserSeq", a.UserSeq }, { "attachedType", type }, { "code", 0 }, { "count", count },
                { "sendDate", NowMillis() }, { "deleteDate", NowMillis() + 7 * 86400000L },
            };
        }

        static SortedDictionary<long, Dictionary<string, object>> RewardMails(Account a)
        {
            SortedDictionary<long, Dictionary<string, object>> box;
            if (!s_rewardMails.TryGetValue(a, out box)) s_rewardMails[a] = box = new SortedDictionary<long, Dictionary<string, object>>();
            return box;
        }

        /// <summary>A reward mail's currency goes into the account.</summary>
        static void Receive(Account a, Dictionary<string, object> mail)
        {
            RewardMails(a).Remove(Convert.ToInt64(mail["mailSequence"]));
            int count = Convert.ToInt32(mail["count"]);
            switch (Convert.ToInt32(mail["attachedType"]))
            {
                case 1: a.Gold += count; break;
                case 2: a.Cash += count; break;
                case 3: a.Action += count; break;
            }
            a.NewMailCount = Math.Max(0, a.NewMailCount - 1);
        }

        static HashSet<string> EventBought(Account a)
        {
            HashSet<string> bought;
            if (!s_eventBought.TryGetValue(a, out bought)) s_eventBought[a] = bought = new HashSet<string>();
            return bought;
        }
    }
}
