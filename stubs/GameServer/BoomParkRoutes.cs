// Game-server stand-in: the boom park (BP1-BP3): the bomb type, bombs thrown at a fish (from the bag's bombs of that
// type, else paid in gold) and the coins they knock out, the gift packs of the park and the gold-finger room
// (onGetBombZooPay, answered from the type), and the world boss that comes and leaves on timers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Settings
    {
        /// <summary>Milliseconds a player waits between two bombs.</summary>
        public int BombCoolDownMs = 1000;
        /// <summary>Milliseconds from a player sitting in an empty park (or from the boss's end) to the world boss coming.</summary>
        public int BossComeMs = 60000;
        /// <summary>Milliseconds the world boss stays before it leaves the table.</summary>
        public int BossLiveMs = 30000;
        /// <summary>The boss's pool: the gold of bombs (or bullet multiples) it takes before it dies.</summary>
        public long BossPool = 200000;
        /// <summary>The multiplier the boss pays on the bomb or bullet that kills it.</summary>
        public int BossMulti = 20;
    }

    public partial class Player
    {
        /// <summary>The bomb type chosen in the park (1-5).</summary>
        public int BombType = 1;
        public long BombTime;
    }

    public static class BoomParkRoutes
    {
        /// <summary>The client's HappyBombRoomType; its gift pack types; the boss's fish type.</summary>
        public const int RoomType = 7, HappyGiftType = 17, MagicGiftType = 19, BossType = 100;
        /// <summary>Bomb type → gold a bomb costs and its bag item id, as the client's GameConfig BombBulletMap and BombType.</summary>
        static readonly long[] BombGold = { 0, 10000, 50000, 100000, 500000, 1000000 };
        static readonly int[] BombItem = { 0, 237, 238, 239, 240, 241 };

        class Boss
        {
            public int Id;
            public long Pool;
            public Timer Timer;
        }

        static readonly Dictionary<Table, Boss> Bosses = new Dictionary<Table, Boss>();

        static bool InPark(Player p) { return p != null && p.Table != null && p.Table.RoomType == RoomType; }

        static int Bombs(Player p, int type)
        {
            int n;
            p.Bag.TryGetValue(BombItem[type], out n);
            return n;
        }

        /// <summary>A role in the park: its cannon level is the bomb type, its count the bag's bombs of that type.</summary>
        public static JObject Role(Player p, JObject role)
        {
            if (InPark(p))
            {
                role["energyCannon"] = p.BombType;
                role["count"] = Bombs(p, p.BombType);
            }
            return role;
        }

        /// <summary>The first player in a park table starts its boss timer.</summary>
        public static void Seated(Server server, Player p)
        {
            if (!InPark(p) || Bosses.ContainsKey(p.Table))
                return;
            var t = p.Table;
            var boss = new Boss();
            Bosses[t] = boss;
            boss.Timer = new Timer(_ => { lock (server.Lock) BossTick(server, t); }, null, server.Settings.BossComeMs, Timeout.Infinite);
        }

        /// <summary>No boss: one comes for BossLiveMs; a boss still there: it leaves, and the next comes after BossComeMs.</summary>
        static void BossTick(Server server, Table t)
        {
            Boss boss;
            if (!Bosses.TryGetValue(t, out boss))
                return;
            if (!t.Seated.Any())
            {
                boss.Timer.Dispose();
                Bosses.Remove(t);
                return;
            }
            if (boss.Id == 0)
            {
                boss.Id = t.NextFish++;
                boss.Pool = server.Settings.BossPool;
                TableRoutes.Broadcast(server, t, "onWorldBombBossStart", new JObject { ["liveTimer"] = server.Settings.BossLiveMs, ["id"] = boss.Id, ["pool"] = boss.Pool, ["bossType"] = BossType });
                boss.Timer.Change(server.Settings.BossLiveMs, Timeout.Infinite);
            }
            else
            {
                var first = t.Seated.First();
                TableRoutes.Broadcast(server, t, "onWorldBombBossLeaveTable", new JObject { ["bossId"] = boss.Id, ["uid"] = first.Uid, ["chairId"] = first.Chair });
                boss.Id = 0;
                boss.Timer.Change(server.Settings.BossComeMs, Timeout.Infinite);
            }
        }

        /// <summary>A hit of the given gold on the table's boss: it dies when its pool is spent and pays gold × BossMulti.</summary>
        static bool HitBoss(Server server, Player p, int id, long gold)
        {
            Boss boss;
            if (!Bosses.TryGetValue(p.Table, out boss) || boss.Id == 0 || boss.Id != id)
                return false;
            boss.Pool -= gold;
            if (boss.Pool <= 0)
            {
                long coin = gold * server.Settings.BossMulti;
                p.Gold += coin;
                TableRoutes.Broadcast(server, p.Table, "onWorldBombBossDeathEnd", new JObject { ["uid"] = p.Uid, ["id"] = boss.Id, ["coin"] = coin, ["money"] = p.Gold, ["bossMulti"] = server.Settings.BossMulti });
                boss.Id = 0;
                boss.Timer.Change(server.Settings.BossComeMs, Timeout.Infinite);
                Refresh(server, p, coin);
            }
            return true;
        }

        /// <summary>The seats learn the gold a bomb or the boss paid (the coins' push carries no new figure the client reads).</summary>
        static void Refresh(Server server, Player p, long gold)
        {
            TableRoutes.Broadcast(server, p.Table, "onRefreshRole", new JObject { ["chairId"] = p.Chair, ["role"] = TableRoutes.Role(p), ["modifyMoney"] = gold, ["modifyJewel"] = 0 });
        }

        /// <summary>The bomb type changes (BP1); in the park the table's cannon change answers the same way.</summary>
        public static JObject ChangeBomb(Server server, Player p, int type)
        {
            if (!InPark(p))
                return Json.Error(11004, "not in the park");
            if (type < 1 || type >= BombGold.Length)
                return Json.Error(11018, "no such bomb");
            p.BombType = type;
            TableRoutes.Broadcast(server, p.Table, "onChairChangeCannon", new JObject { ["chairId"] = p.Chair, ["multi"] = BombGold[type], ["type"] = type, ["count"] = Bombs(p, type) });
            return null;
        }

        public static bool IsBomb(int itemId) { return Array.IndexOf(BombItem, itemId) > 0; }

        /// <summary>
        /// A bomb at a fish (onTableChairUseItem with a bomb item): a bag bomb, else its gold; then the fish knocks out
        /// the bomb's gold × its multiplier / 10, or the boss takes the bomb's gold off its pool.
        /// </summary>
        public static JObject UseBomb(Server server, Player p, JObject q)
        {
            if (!InPark(p))
                return Json.Error(11004, "not in the park");
            int type = Array.IndexOf(BombItem, (int?)q["Type"] ?? 0), target = (int?)q["targetId"] ?? 0;
            var t = p.Table;
            Boss boss;
            bool isBoss = Bosses.TryGetValue(t, out boss) && boss.Id != 0 && boss.Id == target;
            long now = TableRoutes.Now;
            if (now - p.BombTime < server.Settings.BombCoolDownMs)
                return Json.Error(11020, "bomb cooling down");
            if (!isBoss && !t.Fishes.ContainsKey(target))
                return Json.Error(11019, "no such fish");
            int bombs = Bombs(p, type);
            if (bombs > 0)
                p.Bag[BombItem[type]] = bombs - 1;
            else if (p.Gold >= BombGold[type])
                p.Gold -= BombGold[type];
            else
                return Json.Error(11003, "not enough gold");
            p.BombTime = now;
            TableRoutes.Broadcast(server, t, "onTableChairBombFish", new JObject
            {
                ["chairId"] = p.Chair, ["targetId"] = target, ["multi"] = BombGold[type], ["jewel"] = p.Jewels, ["money"] = p.Gold,
                ["itemId"] = BombItem[type], ["itemCount"] = Bombs(p, type), ["BombTime"] = 0, ["BombCoolDown"] = server.Settings.BombCoolDownMs,
            });
            long reward = 0;
            float speed = 0;
            if (isBoss)
                HitBoss(server, p, target, BombGold[type]);
            else
            {
                var fish = t.Fishes[target];
                reward = BombGold[type] * TableRoutes.FishPrice[(int)fish["type"]] / 10;
                speed = (float)fish["moveSpeed"];
                p.Gold += reward;
            }
            TableRoutes.Broadcast(server, t, "onChairHitOutCoin", new JObject
            {
                ["reward"] = reward, ["killBoss"] = false, ["chairId"] = p.Chair, ["uid"] = p.Uid, ["x"] = 0, ["y"] = 0,
                ["money"] = p.Gold, ["id"] = target, ["timer"] = 0, ["speed"] = speed,
            });
            if (reward > 0)
                Refresh(server, p, reward);
            return null;
        }

        /// <summary>A gift pack (S_GiftBagInfo): the park's happy pack of bombs or the gold-finger room's magic pack of crystals.</summary>
        static JArray Gifts(int type)
        {
            int low = type == HappyGiftType ? 85 : 87;
            int item = type == HappyGiftType ? 237 : 233;
            return new JArray(new[] { 0, 1 }.Select(i => new JObject
            {
                ["id"] = low + i, ["first"] = 0, ["other"] = 10 * (i + 1), ["count"] = 50000 * (i + 1), ["type"] = 1, ["pay"] = i == 0 ? 6 : 30,
                ["content"] = i == 0 ? "¥12" : "¥60", ["free"] = 0, ["canBuy"] = true,
                ["loot"] = new JObject { ["gold"] = 0, ["jewel"] = 0, ["items"] = new JArray(new JObject { ["id"] = item + i, ["count"] = 5 * (i + 1) }) },
            }));
        }

        public static void Register(Router r)
        {
            r.Add("table.bombHandler.onChairChangeCannon", (s, q) => ChangeBomb(s.Server, s.Player, (int?)q["Type"] ?? 0));

            // BP2 (type 17) and, for the gold-finger room's GF3, type 19: the pack comes as a world push.
            r.Add("object.payHandler.onGetBombZooPay", (s, q) =>
            {
                int type = (int?)q["type"] ?? 0;
                if (type != HappyGiftType && type != MagicGiftType)
                    return Json.Error(11021, "no such gift pack");
                s.PushCommand("onGetBombZooPay", new JObject { ["list"] = Gifts(type) });
                return null;
            });

            // BP3: a bullet on the world boss takes its multiple off the boss's pool.
            r.Add("table.tableHandler.onBulletHitOnBoss", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004);
                if (!HitBoss(s.Server, p, (int?)q["TargetId"] ?? 0, TableRoutes.Multi[p.CurrentEnergy]))
                    return Json.Error(11019, "no such boss");
                return null;
            });
        }
    }
}
