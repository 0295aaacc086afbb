// Game-server stand-in: the gold-finger frog (GF2): crystals (bag items 233-236) drop from the crystal-marked fish caught in
// the gold-finger room, and the frog composes a set of them (one recipe a set, order free) into its reward, count times at once.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class GoldFingerFrogRoutes
    {
        /// <summary>A recipe: the crystals it takes (sorted) and its reward per compose.</summary>
        public class Recipe
        {
            public int[] Stones;
            public long Gold;
            public int Jewel, Item;
        }

        public static readonly Recipe[] Recipes =
        {
            new Recipe { Stones = new[] { 233, 233 }, Gold = 5000 },
            new Recipe { Stones = new[] { 233, 234 }, Jewel = 20 },
            new Recipe { Stones = new[] { 233, 234, 235 }, Gold = 20000 },
            new Recipe { Stones = new[] { 233, 234, 235, 236 }, Gold = 100000, Jewel = 50 },
            new Recipe { Stones = new[] { 236, 236, 236, 236 }, Item = 6 },
        };

        /// <summary>The crystal a fish species carries in the gold-finger room (its mark, S_Fish.isPSR): the bigger the fish, the rarer.</summary>
        static readonly Dictionary<int, int> Marks = new Dictionary<int, int> { { 1, 233 }, { 2, 234 }, { 4, 235 }, { 5, 236 }, { 6, 236 } };

        static bool InRoom(Player p) { return p != null && p.Table != null && p.Table.RoomType == GoldFingerRoutes.RoomType; }

        /// <summary>The crystal mark of a new fish at this table, or 0.</summary>
        public static int Mark(Table t, int fishType)
        {
            int crystal;
            return t.RoomType == GoldFingerRoutes.RoomType && Marks.TryGetValue(fishType, out crystal) ? crystal : 0;
        }

        /// <summary>A catch of a crystal-marked fish drops its crystal.</summary>
        public static void Dropped(Player p, int fishType, JObject caught)
        {
            int crystal = InRoom(p) ? Mark(p.Table, fishType) : 0;
            if (crystal == 0)
                return;
            BagRoutes.BagOf(p);
            BagRoutes.AddItem(p, crystal, 1);
            caught["isdrop"] = true;
            caught["dropInfo"] = Loot(0, 0, new JArray(new JObject { ["id"] = crystal, ["count"] = 1 }));
        }

        static JObject Loot(long gold, int jewel, JArray items = null)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = jewel, ["items"] = items ?? new JArray() };
        }

        /// <summary>The item a recipe gives, count times, as loot items.</summary>
        static JArray Items(Recipe recipe, int count)
        {
            return recipe.Item > 0 ? new JArray(new JObject { ["id"] = recipe.Item, ["count"] = count }) : null;
        }

        /// <summary>The crystals the positions first..fourth hold (0: empty), sorted.</summary>
        static int[] Stones(JObject q)
        {
            return new[] { "first", "second", "third", "fourth" }.Select(k => (int?)q[k] ?? 0).Where(id => id != 0).OrderBy(id => id).ToArray();
        }

        static Recipe Find(int[] stones)
        {
            return Recipes.FirstOrDefault(r => r.Stones.SequenceEqual(stones));
        }

        /// <summary>Whether the bag holds the recipe's crystals count times.</summary>
        static bool Enough(Player p, int[] stones, int count)
        {
            var bag = BagRoutes.BagOf(p);
            return stones.GroupBy(id => id).All(g => { int have; bag.TryGetValue(g.Key, out have); return have >= g.Count() * count; });
        }

        /// <summary>The header of a compose request that can't go on, or null: not at the gold-finger table, no recipe, too few crystals.</summary>
        static JObject Refused(Player p, int[] stones, int count)
        {
            if (!InRoom(p))
                return Json.Error(11008, "not in the gold-finger room");
            if (Find(stones) == null)
            {
                var error = Json.Error(9002, "no recipe for these crystals");
                error["composeInfo"] = Loot(0, 0);
                return error;
            }
            if (count < 1 || !Enough(p, stones, count))
                return Json.Error(9005, "too few crystals");
            return null;
        }

        public static void Register(Router r)
        {
            // The compose page (push onGetComposePage): the crystals owned in "bag" and the default tip.
            r.Add("table.tableHandler.onGetComposePage", (s, q) =>
            {
                var p = s.Player;
                if (!InRoom(p))
                    return Json.Error(11008, "not in the gold-finger room");
                s.PushCommand("onGetComposePage", new JObject { ["bag"] = BagRoutes.BagJson(p), ["content"] = new JObject { ["tips"] = "放入一组水晶炼制奖励" } }, "onTableChat");
                return Json.Ok();
            });

            // The recipes as GoldFingerFrogConfig (a compose entry of type 0 is gold, or diamonds when its id is 0; type 1 an item).
            r.Add("table.tableHandler.onGetGoldStoneConfig", (s, q) =>
            {
                var reply = Json.Ok();
                reply["goldCompose"] = new JArray(Recipes.Select(x => new JObject
                {
                    ["stone"] = new JArray(x.Stones),
                    ["compose"] = new JArray(new[] { x.Gold > 0 ? new JObject { ["id"] = 1, ["count"] = x.Gold, ["type"] = 0 } : null,
                        x.Jewel > 0 ? new JObject { ["id"] = 0, ["count"] = x.Jewel, ["type"] = 0 } : null,
                        x.Item > 0 ? new JObject { ["id"] = x.Item, ["count"] = 1, ["type"] = 1 } : null }.Where(o => o != null)),
                }));
                return reply;
            });

            // Whether the placed crystals make a recipe the bag can pay once; composeInfo is its reward.
            r.Add("table.tableHandler.checkStoneCompose", (s, q) =>
            {
                var stones = Stones(q);
                var refused = Refused(s.Player, stones, 1);
                if (refused != null)
                    return refused;
                var recipe = Find(stones);
                var reply = Json.Ok();
                reply["composeInfo"] = Loot(recipe.Gold, recipe.Jewel, Items(recipe, 1));
                return reply;
            });

            // Compose count times: the crystals leave the bag, the reward is paid, the table hears onUseStoneCompose.
            r.Add("table.tableHandler.onUseStoneCompose", (s, q) =>
            {
                var p = s.Player;
                var stones = Stones(q);
                int count = (int?)q["count"] ?? 0;
                var refused = Refused(p, stones, count);
                if (refused != null)
                    return refused;
                var recipe = Find(stones);
                foreach (int id in stones)
                    BagRoutes.AddItem(p, id, -count);
                p.Gold += recipe.Gold * count;
                p.Jewels += recipe.Jewel * count;
                if (recipe.Item > 0)
                    BagRoutes.AddItem(p, recipe.Item, count);
                TableRoutes.Broadcast(s.Server, p.Table, "onUseStoneCompose", new JObject
                {
                    ["uid"] = p.Uid, ["money"] = p.Gold, ["jewel"] = p.Jewels, ["bag"] = BagRoutes.BagJson(p),
                    ["lootInfo"] = Loot(recipe.Gold * count, recipe.Jewel * count, Items(recipe, count)),
                });
                return Json.Ok();
            });
        }
    }
}
