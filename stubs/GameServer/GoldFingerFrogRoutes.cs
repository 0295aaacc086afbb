// Game-server stand-in: the gold-finger frog (GF2): crystals (bag items 233-236) drop from catches in the gold-finger
// room, and the frog composes a set of them (one recipe a set, order free) into its reward, count times at once.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class GoldFingerFrogRoutes
    {
        public const int FirstCrystal = 233, Crystals = 4;

        /// <summary>A recipe: the crystals it takes (sorted) and its reward per compose.</summary>
        public class Recipe
        {
            public int[] Stones;
            public long Gold;
            public int Jewel;
        }

        public static readonly Recipe[] Recipes =
        {
            new Recipe { Stones = new[] { 233, 233 }, Gold = 5000 },
            new Recipe { Stones = new[] { 233, 234 }, Jewel = 20 },
            new Recipe { Stones = new[] { 233, 234, 235 }, Gold = 20000 },
            new Recipe { Stones = new[] { 233, 234, 235, 236 }, Gold = 100000, Jewel = 50 },
        };

        static bool InRoom(Player p) { return p != null && p.Table != null && p.Table.RoomType == GoldFingerRoutes.RoomType; }

        /// <summary>A catch in the gold-finger room drops one crystal, its colour by the fish type (233 + type mod 4).</summary>
        public static void Dropped(Player p, int fishType, JObject caught)
        {
            if (!InRoom(p))
                return;
            int crystal = FirstCrystal + fishType % Crystals;
            BagRoutes.BagOf(p);
            BagRoutes.AddItem(p, crystal, 1);
            caught["isdrop"] = true;
            caught["dropInfo"] = Loot(0, 0, new JArray(new JObject { ["id"] = crystal, ["count"] = 1 }));
        }

        static JObject Loot(long gold, int jewel, JArray items = null)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = jewel, ["items"] = items ?? new JArray() };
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

            // The recipes as GoldFingerFrogConfig (a compose entry of type 0 is gold, or diamonds when its id is 0).
            r.Add("table.tableHandler.onGetGoldStoneConfig", (s, q) =>
            {
                var reply = Json.Ok();
                reply["goldCompose"] = new JArray(Recipes.Select(x => new JObject
                {
                    ["stone"] = new JArray(x.Stones),
                    ["compose"] = new JArray(new[] { x.Gold > 0 ? new JObject { ["id"] = 1, ["count"] = x.Gold, ["type"] = 0 } : null,
                        x.Jewel > 0 ? new JObject { ["id"] = 0, ["count"] = x.Jewel, ["type"] = 0 } : null }.Where(o => o != null)),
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
                reply["composeInfo"] = Loot(recipe.Gold, recipe.Jewel);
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
                TableRoutes.Broadcast(s.Server, p.Table, "onUseStoneCompose", new JObject
                {
                    ["uid"] = p.Uid, ["money"] = p.Gold, ["jewel"] = p.Jewels, ["bag"] = BagRoutes.BagJson(p),
                    ["lootInfo"] = Loot(recipe.Gold * count, recipe.Jewel * count),
                });
                return Json.Ok();
            });
        }
    }
}
