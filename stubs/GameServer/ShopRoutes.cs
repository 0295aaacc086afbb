// Game-server stand-in: the shop and the pay offers (goods lists, first pay, packs, lucky pay, noble gift, paid lucky draw, VIP) and the paid-order report.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Payment;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>VIP experience: the money paid so far.</summary>
        public int VipExp;
        /// <summary>The paid lucky-draw pool (money paid since the last draw).</summary>
        public int LuckDrawPool;
    }

    public static class ShopRoutes
    {
        static readonly Random Rnd = new Random();

        /// <summary>Every trade the stand-in sells: id, price, count, type (1 gold, 0 diamond).</summary>
        static readonly int[,] Trades =
        {
            { 1, 6, 60000, 1 }, { 2, 30, 300000, 1 }, { 3, 98, 980000, 1 },
            { 11, 6, 60, 0 }, { 12, 30, 300, 0 }, { 13, 98, 980, 0 },
            { 21, 1, 100000, 1 }, { 31, 12, 150000, 1 }, { 32, 30, 400000, 1 }, { 41, 6, 80000, 1 }, { 42, 18, 250000, 1 },
            { 51, 50, 100, 1 }, { 52, 100, 200, 1 }, { 61, 30, 300, 0 }, { 37, 8, 80, 0 }, { 38, 8, 80000, 1 },
        };

        static readonly int[] VipSteps = { 0, 6, 50, 100, 500, 1000, 2000, 5000, 10000, 20000, 50000 };

        /// <summary>The first-pay offer's trade and the diamonds it gives beside its gold.</summary>
        const int FirstPayTrade = 21, FirstPayJewels = 10;

        /// <summary>The orders whose goods were granted.</summary>
        static readonly HashSet<string> Granted = new HashSet<string>();

        static JObject Trade(int i)
        {
            return new JObject
            {
                ["id"] = Trades[i, 0], ["pay"] = Trades[i, 1], ["count"] = Trades[i, 2], ["type"] = Trades[i, 3],
                ["first"] = 0, ["free"] = 0, ["content"] = "",
            };
        }

        static int TradeIndex(int id)
        {
            for (int i = 0; i < Trades.GetLength(0); i++)
                if (Trades[i, 0] == id)
                    return i;
            return -1;
        }

        static void Vip(Player p, JObject o)
        {
            o["vipLevel"] = p.Vip;
            o["currVipExp"] = p.VipExp;
            o["nextVipExp"] = VipSteps[Math.Min(p.Vip + 1, VipSteps.Length - 1)];
            o["needExp"] = Math.Max(0, VipSteps[Math.Min(p.Vip + 1, VipSteps.Length - 1)] - p.VipExp);
        }

        static JObject Drop(long gold, int jewel)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = jewel, ["items"] = new JArray() };
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onGetTradeConf", (s, q) =>
            {
                int type = q.Value<int?>("type") ?? 1;
                var list = new JArray();
                for (int i = 0; i < 6; i++)
                    if (Trades[i, 3] == type)
                        list.Add(Trade(i));
                var push = new JObject { ["tradeList"] = list, ["tradeStoreText"] = "" };
                Vip(s.Player, push);
                s.PushCommand("onGetTradeConf", push);
                return null;
            });

            r.Add("object.playerHandler.onGetVipConfig", (s, q) =>
            {
                var configs = new JArray();
                for (int v = 1; v < VipSteps.Length; v++)
                    configs.Add(new JObject { ["id"] = v, ["reward"] = Drop(10000 * v, 10 * v) });
                var push = new JObject { ["vipConfig"] = configs };
                Vip(s.Player, push);
                s.PushCommand("onGetVipConfig", push);
                return null;
            });

            r.Add("object.payHandler.onGetDiscountPay", (s, q) =>
            {
                s.PushCommand("onGetDiscountPay", new JObject { ["tradeId"] = FirstPayTrade, ["payType"] = 1, ["payAmount"] = 1, ["goldAmount"] = 100000, ["jewelAmount"] = FirstPayJewels });
                return null;
            });

            r.Add("object.payHandler.onGetDiscountPayArray", (s, q) =>
            {
                var list = new JArray();
                foreach (int id in new[] { 31, 32 })
                {
                    int i = TradeIndex(id);
                    list.Add(new JObject
                    {
                        ["tradeId"] = id, ["payType"] = 1, ["payAmount"] = Trades[i, 1], ["content"] = "",
                        ["goldAmount"] = Trades[i, 2], ["jewelAmount"] = 0, ["items"] = new JArray(),
                    });
                }
                s.PushCommand("onGetDiscountPayArray", new JObject { ["tradeList"] = list, ["index"] = 0 });
                return null;
            });

            r.Add("object.payHandler.onGetDailyUpdatePay", (s, q) =>
            {
                var list = new JArray();
                foreach (int id in new[] { 41, 42 })
                {
                    int i = TradeIndex(id);
                    var trade = Trade(i);
                    trade["loot"] = Drop(Trades[i, 2], 0);
                    trade["misc"] = 0;
                    list.Add(new JObject
                    {
                        ["id"] = id, ["name"] = "daily pack " + Trades[i, 1], ["content"] = Trades[i, 2] + " gold",
                        ["count"] = 1, ["misc"] = 0, ["canBuy"] = true, ["tradeList"] = new JArray(trade),
                    });
                }
                s.PushCommand("onGetDailyUpdatePay", new JObject { ["sendList"] = list });
                return null;
            });

            r.Add("object.payHandler.onGetLuckPayList", (s, q) =>
            {
                var list = new JArray();
                foreach (int id in new[] { 51, 52 })
                {
                    int i = TradeIndex(id);
                    list.Add(new JObject
                    {
                        ["id"] = id, ["name"] = "lucky pay " + Trades[i, 1], ["pay"] = Trades[i, 1], ["tradeId"] = id, ["mean"] = Trades[i, 2],
                        ["minVal"] = 1, ["maxVal"] = 10, ["canBuy"] = true, ["surplus"] = 10,
                    });
                }
                s.PushCommand("onGetLuckPayList", new JObject { ["tradeList"] = list, ["luckLog"] = new JArray() });
                return null;
            });

            r.Add("object.payHandler.onGetNobleRewardConfig", (s, q) =>
            {
                s.PushCommand("onGetNobleRewardConfig", new JObject
                {
                    ["nobleGift"] = new JObject
                    {
                        ["id"] = 61, ["pay"] = 30, ["name"] = "noble gift", ["title"] = "noble", ["content"] = "30 days", ["reward"] = Drop(300000, 300),
                    },
                });
                return null;
            });

            // Tiers of the paid lucky draw: the pool (money paid) must reach minGold.
            r.Add("object.payHandler.onGetPaidLuckDraw", (s, q) =>
            {
                var list = new JArray();
                for (int t = 1; t <= 3; t++)
                {
                    var rewards = new JArray();
                    for (int k = 0; k < 6; k++)
                        rewards.Add(new JObject { ["type"] = 0, ["id"] = 1, ["count"] = 1000 * t * (k + 1) });
                    list.Add(new JObject { ["id"] = t, ["name"] = "tier " + t, ["minCount"] = 1, ["minGold"] = 50 * t, ["maxGold"] = 50 * t + 49, ["rewardInfo"] = rewards });
                }
                s.PushCommand("onGetPaidLuckDraw", new JObject { ["list"] = list, ["pool"] = s.Player.LuckDrawPool, ["count"] = 0 });
                return null;
            });

            r.Add("object.payHandler.onUsePaidLuckDraw", (s, q) =>
            {
                var p = s.Player;
                int tier = q.Value<int?>("Type") ?? 1;
                if (p.LuckDrawPool < 50 * tier)
                    return Json.Error(3001, "the pool is short of this tier");
                // The prize is one of the tier's six rewards (tier × 1000 × (index + 1) gold).
                int index = Rnd.Next(6);
                p.LuckDrawPool = 0;
                p.Gold += 1000 * tier * (index + 1);
                s.PushCommand("onUsePaidLuckDraw", new JObject { ["uid"] = p.Uid, ["index"] = index, ["money"] = p.Gold, ["jewel"] = p.Jewels });
                return null;
            });

            // A paid order is reported: the trade's goods are granted once, for an order the payment service issued and answers paid.
            r.Add("object.playerHandler.onPlayerAuthOrder", (s, q) =>
            {
                var p = s.Player;
                int i = TradeIndex(q.Value<int?>("trade_id") ?? 0);
                string order = Json.Str(q, "id");
                if (i < 0)
                    return Json.Error(3002, "no such trade");
                if (!PaymentService.Issued(order) || !PaymentService.Query(order).IsPaid || !Granted.Add(order))
                    return Json.Error(6001, "no such paid order");
                if (Trades[i, 3] == 1)
                    p.Gold += Trades[i, 2];
                else
                    p.Jewels += Trades[i, 2];
                // The noble gift makes the player noble, the day's noble reward pending.
                if (Trades[i, 0] == 61)
                    p.IsNoble = p.NeedNobleReward = true;
                if (Trades[i, 0] == FirstPayTrade)
                    p.Jewels += FirstPayJewels;
                p.VipExp += Trades[i, 1];
                p.LuckDrawPool += Trades[i, 1];
                while (p.Vip + 1 < VipSteps.Length && p.VipExp >= VipSteps[p.Vip + 1])
                    p.Vip++;
                s.PushCommand("onGetPlayerInfo", new JObject { ["player"] = p.ToJson() });
                return null;
            });
        }
    }
}
