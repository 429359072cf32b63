// Stand-in for the game's API server (the hero screens' part): the stage formation, and enchanting, selling and
// crafting the account's items.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static partial class GameApiServer
    {
        /// <summary>The item rules this server keeps, as the shipped item tables give them: code -> sell price, enchant cost, enchant exp it gives.</summary>
        public static readonly Dictionary<long, int[]> ItemRules = new Dictionary<long, int[]>
        {
            { 110000001, new[] { 100, 200, 10 } }, { 110000002, new[] { 250, 500, 30 } }, { 110000003, new[] { 0, 200, 10 } },
            { 120000001, new[] { 80, 150, 10 } }, { 300000001, new[] { 10, 0, 0 } }, { 300000002, new[] { 5, 0, 0 } }, { 300000003, new[] { 20, 0, 0 } }, { 600000001, new[] { 100, 0, 0 } },
        };
        /// <summary>The recipes (CRAFT_INFO): craft uid (the item it makes) -> gold, then material code and count pairs.</summary>
        public static readonly Dictionary<long, long[]> Recipes = new Dictionary<long, long[]>
        {
            { 110000001, new long[] { 500, 300000001, 3, 300000002, 2 } }, { 110000003, new long[] { 500, 300000002, 4 } },
            { 120000002, new long[] { 900, 300000001, 2, 300000003, 3 } },
        };

        static Dictionary<string, object> OwnedItem(Account a, long sequence)
        {
            return a.Items.FirstOrDefault(x => Convert.ToInt64(x["sequence"]) == sequence);
        }

        static partial void AddHeroRoutes(Dictionary<string, Func<Account, Dictionary<string, object>, Dictionary<string, object>>> r)
        {
            // stage formation (PacketFomation): its four slots (f1..f4) are stored, the account read hands them back
            r["Hero.Formation"] = (a, q) =>
            {
                for (int i = 0; i < a.Formation.Length; i++) a.Formation[i] = (int)Number(q, "f" + (i + 1));
                return new Dictionary<string, object>
                {
                    { "failcode", 0 },
                    { "formation_list", Enumerable.Range(0, a.Formation.Length).Where(i => a.Formation[i] != 0).Select(i => (object)new Dictionary<string, object> { { "pos", i + 1 }, { "hero_identity", a.Formation[i] } }).ToList() },
                };
            };

            // enchant (PacketItem): each material (a41) costs the target's (a40) enchant gold and gives its exp to the target
            r["C2S_ITEM_ENCHANT_REQ"] = (a, q) =>
            {
                Dictionary<string, object> target = OwnedItem(a, Number(q, "a40"));
                List<Dictionary<string, object>> materials = ((q.ContainsKey("a41") ? q["a41"] : null) as List<object> ?? new List<object>()).Select(x => OwnedItem(a, Convert.ToInt64(x))).ToList();
                if (target == null || materials.Count == 0 || materials.Contains(null) || materials.Contains(target)) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotFoundCode } };
                int cost = ItemRules[Convert.ToInt64(target["code"])][1] * materials.Count;
                if (a.Gold < cost) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotEnoughCode } };
                a.Gold -= cost;
                target["enchantExp"] = Convert.ToInt32(target["enchantExp"]) + materials.Sum(m => ItemRules[Convert.ToInt64(m["code"])][2]);
                a.Items.RemoveAll(materials.Contains);
                return new Dictionary<string, object>
                {
                    { "A2C_COMMON_RESULT_VALUE", 0 }, { "A2C_ITEM_ENCHANT_INVEN", target }, { "A2C_ITEM_ENCHANT_EXP", target["enchantExp"] },
                    { "A2C_COMMON_COST_TYPE", 5 }, { "A2C_COMMON_COST_VALUE", cost }, { "A2C_ITEM_LVL", 1 },
                };
            };

            // sell (PacketItem): each sold entry ("seq", "count") leaves the account and pays its sell price
            r["eRECV_ITEM_SELL_V110"] = (a, q) =>
            {
                List<Dictionary<string, object>> sold = ((q.ContainsKey("a10") ? q["a10"] : null) as List<object> ?? new List<object>()).Cast<Dictionary<string, object>>().ToList();
                if (sold.Count == 0 || sold.Any(s => OwnedItem(a, Number(s, "seq")) == null || Number(s, "count") > Convert.ToInt64(OwnedItem(a, Number(s, "seq"))["count"]))) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotFoundCode } };
                foreach (Dictionary<string, object> s in sold)
                {
                    Dictionary<string, object> item = OwnedItem(a, Number(s, "seq"));
                    a.Gold += ItemRules[Convert.ToInt64(item["code"])][0] * (int)Number(s, "count");
                    item["count"] = Convert.ToInt64(item["count"]) - Number(s, "count");
                    if (Convert.ToInt64(item["count"]) <= 0) a.Items.Remove(item);
                }
                return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", 0 }, { "A2C_USER_GOLD", a.Gold } };
            };

            // craft (PacketItem): a recipe (PARAM_CODE) spends its gold and material counts from the sent stacks (a41) and adds its item
            r["C2S_ITEM_COMPOSE_REQ"] = (a, q) =>
            {
                long[] recipe;
                if (!Recipes.TryGetValue(Number(q, "PARAM_CODE"), out recipe)) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotFoundCode } };
                List<Dictionary<string, object>> stacks = ((q.ContainsKey("a41") ? q["a41"] : null) as List<object> ?? new List<object>()).Select(x => OwnedItem(a, Convert.ToInt64(x))).Where(x => x != null).ToList();
                Func<long, IEnumerable<Dictionary<string, object>>> of = code => stacks.Where(x => Convert.ToInt64(x["code"]) == code);
                bool enough = Enumerable.Range(0, recipe.Length / 2).All(i => of(recipe[2 * i + 1]).Sum(x => Convert.ToInt64(x["count"])) >= recipe[2 * i + 2]);
                if (a.Gold < recipe[0] || !enough) return new Dictionary<string, object> { { "A2C_COMMON_RESULT_VALUE", NotEnoughCode } };
                a.Gold -= (int)recipe[0];
                for (int i = 0; i < recipe.Length / 2; i++)
                {
                    long need = recipe[2 * i + 2];
                    foreach (Dictionary<string, object> stack in of(recipe[2 * i + 1]).ToList())
                    {
                        long take = Math.Min(need, Convert.ToInt64(stack["count"]));
                        stack["count"] = Convert.ToInt64(stack["count"]) - take;
                        need -= take;
                    }
                }
                Dictionary<string, object> made = Item(a, NextItemSequence(a), Number(q, "PARAM_CODE"), 1, 0);
                a.Items.RemoveAll(x => stacks.Contains(x) && Convert.ToInt64(x["count"]) <= 0);
                a.Items.Add(made);
                return new Dictionary<string, object>
                {
                    { "A2C_COMMON_RESULT_VALUE", 0 }, { "A2C_USER_GOLD", a.Gold }, { "A2C_ITEM_UID", made["code"] },
                    { "A2C_ITEM_SUPER_ENCHANT_BULK_SUCCESS_VALUE", stacks.Cast<object>().ToList() }, { "A2C_ITEM_GET", new List<object> { made } },
                };
            };
        }
    }
}
