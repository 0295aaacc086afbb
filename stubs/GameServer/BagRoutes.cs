// Game-server stand-in: the bag (M14-M18) and the gift pawn shop (M19): item list, sell, buy, give to a UID, sell gifts.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>False until the bag routes first give the player the starting items.</summary>
        public bool BagStarted;
    }

    public static class BagRoutes
    {
        // typeMask bits as Bag reads them.
        const int Buy = 0x1, Sell = 0x2, Give = 0x4, Pawn = 0x10;

        public class Item
        {
            public int Id, Mask, Jump;
            public string Name, Des;
            /// <summary>Gold is the sell price (and the buy price when Jewel is 0); Jewel the buy price.</summary>
            public long Gold, Jewel;
        }

        /// <summary>The item table. Ids 215-219 are gifts (pawn ids 1-5); jump is the lobby page that uses the item.</summary>
        public static readonly Dictionary<int, Item> Items = new[]
        {
            new Item { Id = 1, Name = "锁定", Des = "锁定一条鱼", Gold = 100, Jewel = 2, Mask = Buy | Sell, Jump = 1 },
            new Item { Id = 2, Name = "冰冻", Des = "冰冻全场的鱼", Gold = 100, Jewel = 2, Mask = Buy | Sell, Jump = 1 },
            new Item { Id = 6, Name = "金手指", Des = "点中一条小鱼即捕获", Jump = 1 },
            new Item { Id = 16, Name = "鱼券", Des = "可在兑换商城兑换奖品", Mask = Give, Jump = 1003 },
            new Item { Id = 233, Name = "红宝石", Des = "锻造炮台的材料", Gold = 5000, Mask = Sell | Give },
            new Item { Id = 234, Name = "黄水晶", Des = "金蟾炼制的材料", Gold = 5000, Mask = Sell | Give },
            new Item { Id = 235, Name = "绿水晶", Des = "金蟾炼制的材料", Gold = 5000, Mask = Sell | Give },
            new Item { Id = 236, Name = "紫水晶", Des = "金蟾炼制的材料", Gold = 5000, Mask = Sell | Give },
            new Item { Id = 215, Name = "鲜花", Des = "送给好友的礼物", Gold = 1000, Mask = Pawn },
            new Item { Id = 216, Name = "香吻", Des = "送给好友的礼物", Gold = 2000, Mask = Pawn },
            new Item { Id = 217, Name = "跑车", Des = "送给好友的礼物", Gold = 50000, Mask = Pawn },
        }.ToDictionary(i => i.Id);

        /// <summary>What a new player's bag holds.</summary>
        static readonly int[,] StartItems = { { 1, 5 }, { 2, 5 }, { 16, 10 }, { 233, 2 }, { 215, 3 }, { 216, 1 } };

        public static Dictionary<int, int> BagOf(Player p)
        {
            if (!p.BagStarted)
            {
                p.BagStarted = true;
                for (int i = 0; i < StartItems.GetLength(0); i++)
                    AddItem(p, StartItems[i, 0], StartItems[i, 1]);
            }
            return p.Bag;
        }

        /// <summary>The newbie gift (onRewardPlayerLootInfo): the starting items, which it puts in the bag.</summary>
        public static JObject NewbieGift(Player p)
        {
            BagOf(p);
            var items = new JArray();
            for (int i = 0; i < StartItems.GetLength(0); i++)
                items.Add(new JObject { ["id"] = StartItems[i, 0], ["count"] = StartItems[i, 1] });
            return new JObject { ["uid"] = p.Uid, ["lootInfo"] = new JObject { ["gold"] = 0, ["jewel"] = 0, ["items"] = items } };
        }

        public static void AddItem(Player p, int id, int count)
        {
            int have;
            p.Bag.TryGetValue(id, out have);
            if (have + count > 0)
                p.Bag[id] = have + count;
            else
                p.Bag.Remove(id);
        }

        /// <summary>The bag as S_BagItem[]: owned items, and the buyable ones even at 0.</summary>
        public static JArray BagJson(Player p)
        {
            var bag = BagOf(p);
            var list = new JArray();
            foreach (var item in Items.Values)
            {
                int count;
                bag.TryGetValue(item.Id, out count);
                if (count > 0 || (item.Mask & Buy) != 0)
                    list.Add(new JObject
                    {
                        ["id"] = item.Id, ["count"] = count, ["name"] = item.Name, ["des"] = item.Des, ["gold"] = item.Gold,
                        ["jewel"] = item.Jewel, ["vipLevel"] = 0, ["typeMask"] = item.Mask, ["canUse"] = item.Jump > 0, ["jump"] = item.Jump,
                    });
            }
            return list;
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onGetPlayerBag", (s, q) =>
            {
                s.PushCommand("onGetPlayerBag", new JObject { ["bag"] = BagJson(s.Player) });
                return null;
            });

            r.Add("object.playerHandler.onSellItems", (s, q) =>
            {
                var p = s.Player;
                int id = q.Value<int>("itemId"), count = q.Value<int>("itemCount");
                Item item;
                if (count < 1)
                    return Json.Error(9003);
                if (!Items.TryGetValue(id, out item) || (item.Mask & (Sell | Pawn)) == 0)
                    return Json.Error(9008);
                int have;
                BagOf(p).TryGetValue(id, out have);
                if (have < count)
                    return Json.Error(9005);
                AddItem(p, id, -count);
                p.Gold += item.Gold * count;
                TaskRoutes.StartDay(p);
                p.ItemsSoldToday += count;
                s.PushCommand("onSellItems", new JObject { ["modify"] = item.Gold * count, ["money"] = p.Gold, ["bag"] = BagJson(p) });
                return null;
            });

            r.Add("object.playerHandler.onBuyItems", (s, q) =>
            {
                var p = s.Player;
                int id = q.Value<int>("itemId"), count = q.Value<int>("itemCount");
                Item item;
                if (count < 1)
                    return Json.Error(9003);
                if (!Items.TryGetValue(id, out item) || (item.Mask & Buy) == 0)
                    return Json.Error(9008);
                if (item.Jewel > 0)
                {
                    if (p.Jewels < item.Jewel * count)
                        return Json.Error(9019);
                    p.Jewels -= item.Jewel * count;
                }
                else
                {
                    if (p.Gold < item.Gold * count)
                        return Json.Error(9004);
                    p.Gold -= item.Gold * count;
                }
                BagOf(p);
                AddItem(p, id, count);
                s.PushCommand("onBuyItems", new JObject { ["modify"] = count, ["jewel"] = p.Jewels, ["money"] = p.Gold, ["bag"] = BagJson(p) });
                return null;
            });

            r.Add("object.playerHandler.onGiveItems", (s, q) =>
            {
                var p = s.Player;
                int id = q.Value<int>("itemId"), count = q.Value<int>("itemCount"), to = q.Value<int>("recvId");
                Item item;
                if (count < 1)
                    return Json.Error(9003);
                if (!Items.TryGetValue(id, out item) || (item.Mask & Give) == 0 || to == p.Uid)
                    return Json.Error(9008);
                var receiver = s.Server.Players.Get(to);
                if (receiver == null)
                    return Json.Error(9002);
                int have;
                BagOf(p).TryGetValue(id, out have);
                if (have < count)
                    return Json.Error(9005);
                AddItem(p, id, -count);
                BagOf(receiver);
                AddItem(receiver, id, count);
                s.PushCommand("onGiveItems", new JObject { ["bag"] = BagJson(p) });
                var other = s.Server.SessionOf(to);
                if (other != null)
                    other.PushCommand("onWorldWarningNotify", new JObject { ["massage"] = p.Nickname + " 赠送给你 " + item.Name + " x" + count });
                return null;
            });

            // The pawn shop lists the gifts (bag ids 215-219) under their gift ids 1-5.
            r.Add("object.playerHandler.onGetPlayerGift", (s, q) =>
            {
                var gifts = new JArray();
                foreach (var pair in BagOf(s.Player).Where(b => b.Key >= 215 && b.Key <= 219 && b.Value > 0).OrderBy(b => b.Key))
                    gifts.Add(new JObject { ["id"] = pair.Key - 214, ["count"] = pair.Value, ["name"] = Items[pair.Key].Name, ["price"] = Items[pair.Key].Gold });
                s.PushCommand("onGetPlayerGift", new JObject { ["gifts"] = gifts });
                return null;
            });

            r.Add("object.playerHandler.onSellGifts", (s, q) =>
            {
                var p = s.Player;
                int id = q.Value<int>("giftId") + 214, count = q.Value<int>("giftCount");
                int have;
                if (count < 1 || !Items.ContainsKey(id))
                    return Json.Error(9003);
                BagOf(p).TryGetValue(id, out have);
                if (have < count)
                    return Json.Error(9005);
                AddItem(p, id, -count);
                p.Gold += Items[id].Gold * count;
                s.PushCommand("onSellGifts", new JObject { ["modify"] = Items[id].Gold * count, ["money"] = p.Gold });
                return null;
            });
        }
    }
}
