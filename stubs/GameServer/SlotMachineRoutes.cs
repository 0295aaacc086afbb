// Game-server stand-in: the slot machine (miniShake, jobs SM1-SM8): eight bet areas, a 28-light marquee drawn each
// round, a banker queue, standing players, a reward pool, a rank and chat; pushes on onShakeChat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class SlotMachineRoutes
    {
        public const int Areas = 8;
        /// <summary>Pay-out multiple of each area (card face id = marquee index % 8).</summary>
        public static readonly int[] Multi = { 2, 3, 5, 8, 10, 15, 20, 40 };
        public static readonly string[] Names = { "Cherry", "Orange", "Lemon", "Bell", "Melon", "Star", "Seven", "Bar" };

        public class Shake : BetBook
        {
            public SideTable Table;
            public readonly List<int> Outcome = new List<int>();
            public readonly List<Player> BankerQueue = new List<Player>();
            public readonly Dictionary<int, long> Score = new Dictionary<int, long>();
            public Player Banker;
            public bool BankerLeaving;
            public int LastIdx;
            public long LastReward;
            public long Pool = 100000;
            public JObject FirstPrize;
            public Random Random = new Random(5);
        }

        static readonly ConditionalWeakTable<Server, Shake> Games = new ConditionalWeakTable<Server, Shake>();

        public static Shake Game(Server server)
        {
            return Games.GetValue(server, s =>
            {
                var g = new Shake { Width = Areas };
                g.Table = new SideTable(s, "onShakeChat")
                {
                    BetMs = () => s.Settings.ShakeBetMs,
                    BalanceMs = () => s.Settings.ShakeBalanceMs,
                };
                g.Table.OnStart = () => Start(g);
                g.Table.OnBalance = () => Balance(g);
                return g;
            });
        }

        /// <summary>S_SlotMachineTableInfo for a player.</summary>
        static JObject TableInfo(Shake g, Player p)
        {
            var t = g.TableBets();
            return new JObject
            {
                ["status"] = g.Table.Betting ? "gameStart" : "gameBalance", ["timer"] = g.Table.LeftMs,
                ["lastIdx"] = g.LastIdx, ["lastReward"] = g.LastReward,
                ["banker"] = g.Banker == null ? null : SideTable.Role(g.Banker),
                ["selfMulti"] = new JArray(g.BetsOf(p)), ["tableMulti"] = new JArray(t),
                ["userCoin"] = g.BetsOf(p).Sum(), ["totalCoin"] = t.Sum(), ["poolCoin"] = g.Pool,
            };
        }

        static void Start(Shake g)
        {
            g.Bets.Clear();
            if (g.Banker != null && (g.BankerLeaving || !g.Table.Players.Contains(g.Banker)))
            {
                g.Banker = null;
                g.Table.Push("onLeaveUpChair", new JObject { ["chairId"] = 0 });
            }
            g.BankerLeaving = false;
            if (g.Banker == null && g.BankerQueue.Count > 0)
            {
                g.Banker = g.BankerQueue[0];
                g.BankerQueue.RemoveAt(0);
                g.Table.Push("onSitDownChair", new JObject { ["role"] = SideTable.Role(g.Banker) });
            }
            g.Table.Push("onGameStart", new JObject { ["timer"] = g.Table.Server.Settings.ShakeBetMs });
        }

        /// <summary>The marquee stops on a random light; its area pays its multiple, the banker takes the rest.</summary>
        static void Balance(Shake g)
        {
            int index = g.Random.Next(28), id = index % Areas;
            g.LastIdx = index;
            g.Outcome.Add(id);
            long bankerResult = 0;
            JObject first = null;
            long firstReward = 0;
            foreach (var p in g.Table.Players.ToList())
            {
                long[] b;
                if (!g.Bets.TryGetValue(p.Uid, out b) || b.Sum() == 0)
                    continue;
                long win = b[id] * Multi[id];
                p.Gold += win;
                long modify = win - b.Sum();
                bankerResult -= modify;
                long score;
                g.Score.TryGetValue(p.Uid, out score);
                g.Score[p.Uid] = score + modify;
                g.Table.Server.PushToPlayer(p.Uid, "onWorldChat", new JObject
                {
                    ["command"] = "onShakeBalancePlayer", ["uid"] = p.Uid, ["modify"] = modify, ["money"] = p.Gold, ["bankerMoney"] = 0,
                });
                if (win > firstReward)
                {
                    firstReward = win;
                    first = new JObject { ["nickname"] = p.Nickname, ["reward"] = win, ["avatar"] = p.Avatar, ["vip"] = p.Vip };
                }
            }
            if (g.Banker != null)
            {
                g.Banker.Gold += bankerResult;
                foreach (var p in g.Table.Players)
                    g.Table.Server.PushToPlayer(p.Uid, "onWorldChat", new JObject
                    {
                        ["command"] = "onShakeBalancePlayer", ["uid"] = g.Banker.Uid, ["modify"] = bankerResult, ["money"] = g.Banker.Gold, ["bankerMoney"] = g.Banker.Gold,
                    });
            }
            if (first != null)
                g.FirstPrize = new JObject { ["avatar"] = first["avatar"], ["uid"] = 0, ["name"] = first["nickname"], ["coin"] = firstReward };
            g.LastReward = bankerResult;
            g.Table.Push("onGameBalance", new JObject
            {
                ["timer"] = g.Table.Server.Settings.ShakeBalanceMs, ["hasFirst"] = first == null ? 0 : 1, ["firstPlayer"] = first,
                ["cardFace"] = new JObject { ["id"] = id, ["name"] = Names[id], ["index"] = index, ["multi"] = Multi[id], ["type"] = id, ["come"] = 0 },
                ["burstBanker"] = false, ["poolCoin"] = g.Pool, ["lastReward"] = bankerResult,
            });
        }

        static void PushMultiCache(Shake g)
        {
            var t = g.TableBets();
            var cache = new JArray();
            for (int i = 0; i < Areas; i++)
                cache.Add(new JObject { ["type"] = i, ["money"] = t[i], ["modify"] = 0 });
            g.Table.Push("onPushMultiCache", new JObject { ["totalCoin"] = t.Sum(), ["multiCache"] = cache });
        }

        /// <summary>The error code that refuses a bet of this total, or 0.</summary>
        static int Refuse(Shake g, Session s, long total)
        {
            if (!g.Table.Has(s))
                return 11001; // FA_ERROR_HAVE_NO_TABLE_IN_MANAGER
            if (!g.Table.Betting || g.Banker == s.Player)
                return 9009; // YOU_CAN_NOT_DO_THIS_YET
            if (total <= 0 || s.Player.Gold < total)
                return 1006; // FA_MONEY_TOO_LESS
            return 0;
        }

        public static void Register(Router r)
        {
            r.Add("connector.entryMiniTableHandler.enter", (s, q) =>
            {
                var p = s.Server.Players.FindByToken(Json.Str(q, "token"));
                if (p == null || p != s.Player)
                    return Json.Error(1008); // FA_CAN_NOT_ENTER_ROOM
                if ((q.Value<int?>("type") ?? 0) == 2)
                    return RBWarRoutes.Enter(s);
                var g = Game(s.Server);
                g.Table.Join(s);
                var reply = Json.Ok();
                reply["table"] = TableInfo(g, p);
                return reply;
            });

            r.Add("miniShake.shakeHandler.onLeaveTable", (s, q) =>
            {
                var g = Game(s.Server);
                g.Table.Leave(s);
                g.BankerQueue.Remove(s.Player);
                if (g.Banker == s.Player)
                    g.BankerLeaving = true;
                return null;
            });

            r.Add("miniShake.shakeHandler.onGetShakeOutCome", (s, q) =>
            {
                var g = Game(s.Server);
                s.PushCommand("onGetShakeOutCome", new JObject { ["outCome"] = new JArray(g.Outcome.Skip(Math.Max(0, g.Outcome.Count - 10))) }, "onShakeChat");
                return null;
            });

            r.Add("miniShake.shakeHandler.onGetRoomCache", (s, q) =>
            {
                s.PushCommand("onGetRoomCache", new JObject { ["table"] = TableInfo(Game(s.Server), s.Player) }, "onShakeChat");
                return null;
            });

            r.Add("miniShake.shakeHandler.onPlayerShakeMulti", (s, q) =>
            {
                var g = Game(s.Server);
                long multi = q.Value<long?>("multi") ?? 0;
                int type = q.Value<int?>("type") ?? -1;
                if (type < 0 || type >= Areas)
                    return Json.Error(11000); // FA_ERROR_PARAMS_TABLE
                int code = Refuse(g, s, multi);
                if (code != 0)
                    return Json.Error(code);
                s.Player.Gold -= multi;
                g.BetsOf(s.Player)[type] += multi;
                g.Pool += multi / 100;
                s.PushCommand("onPlayerShakeMulti", new JObject
                {
                    ["uid"] = s.Player.Uid, ["modify"] = multi, ["money"] = s.Player.Gold, ["type"] = type, ["poolCoin"] = g.Pool,
                }, "onShakeChat");
                PushMultiCache(g);
                return null;
            });

            // multiArray: the last round's bets of each area as a JSON text; they are placed again.
            r.Add("miniShake.shakeHandler.onPlayerShakeMultiContinue", (s, q) =>
            {
                var g = Game(s.Server);
                long[] again;
                try { again = JArray.Parse(Json.Str(q, "multiArray")).Select(t => (long)t).ToArray(); }
                catch (Exception) { return Json.Error(11000); }
                if (again.Length != Areas || again.Any(m => m < 0))
                    return Json.Error(11000);
                int code = Refuse(g, s, again.Sum());
                if (code != 0)
                    return Json.Error(code);
                var bets = g.BetsOf(s.Player);
                for (int i = 0; i < Areas; i++)
                    bets[i] += again[i];
                s.Player.Gold -= again.Sum();
                g.Pool += again.Sum() / 100;
                s.PushCommand("onPlayerShakeMultiContinue", new JObject
                {
                    ["uid"] = s.Player.Uid, ["modify"] = again.Sum(), ["money"] = s.Player.Gold, ["multiArray"] = new JArray(bets),
                }, "onShakeChat");
                PushMultiCache(g);
                return null;
            });

            r.Add("miniShake.shakeHandler.onGetBankerQueue", (s, q) =>
            {
                var g = Game(s.Server);
                s.PushCommand("onGetBankerQueue", new JObject
                {
                    ["bankerQueue"] = new JArray(g.BankerQueue.Select(p => SideTable.Role(p))),
                    ["bankerMoney"] = s.Server.Settings.ShakeBankerMoney, ["offBankerMoney"] = s.Server.Settings.ShakeBankerMoney / 2,
                }, "onShakeChat");
                return null;
            });

            r.Add("miniShake.shakeHandler.onPlayerQueueBanker", (s, q) =>
            {
                var g = Game(s.Server);
                long money = q.Value<long?>("money") ?? 0;
                long least = s.Server.Settings.ShakeBankerMoney;
                if (g.BankerQueue.Contains(s.Player) || g.Banker == s.Player)
                    return Json.Error(9011); // IN_QUEUE_ALREADY
                if (money < least || s.Player.Gold < money)
                {
                    var refuse = Json.Error(9004); // NOT_ENOUGH_MONEY
                    refuse["rule"] = least;
                    return refuse;
                }
                g.BankerQueue.Add(s.Player);
                var reply = Json.Ok();
                reply["command"] = "onPlayerQueueBanker";
                return reply;
            });

            r.Add("miniShake.shakeHandler.onPlayerOffBanker", (s, q) =>
            {
                var g = Game(s.Server);
                if (g.Banker == s.Player)
                    g.BankerLeaving = true;
                else if (!g.BankerQueue.Remove(s.Player))
                    return Json.Error(9002); // WITH_OUT_OP_TARGET
                var reply = Json.Ok();
                reply["command"] = "onPlayerOffBanker";
                return reply;
            });

            r.Add("miniShake.shakeHandler.onGetStandUsers", (s, q) =>
            {
                var g = Game(s.Server);
                var standing = g.Table.Players.Where(p => p != g.Banker).Select(p => SideTable.Role(p, -1)).ToList();
                s.PushCommand("onGetStandUsers", new JObject { ["userArray"] = new JArray(standing), ["userCount"] = standing.Count }, "onShakeChat");
                return null;
            });

            r.Add("miniShake.shakeHandler.onGetShakePool", (s, q) =>
            {
                var g = Game(s.Server);
                s.PushCommand("onGetShakePool", new JObject
                {
                    ["error"] = false, ["code"] = 200, ["lastFirstPrize"] = g.FirstPrize, ["todayFirstPrize"] = g.FirstPrize,
                    ["poolDate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["poolCoin"] = g.Pool,
                }, "onShakeChat");
                return null;
            });

            // The rank of the players' net winnings at the table (any type).
            r.Add("miniShake.shakeHandler.onGetShakeRankList", (s, q) =>
            {
                var g = Game(s.Server);
                var list = g.Score.OrderByDescending(e => e.Value).Take(20).Select(e =>
                {
                    var p = s.Server.Players.Get(e.Key);
                    return new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["score"] = e.Value, ["avatar"] = p.Avatar, ["vip"] = p.Vip };
                });
                s.PushCommand("onGetShakeRankList", new JObject { ["rankList"] = new JArray(list), ["type"] = q["type"] }, "onShakeChat");
                return null;
            });

            r.Add("miniShake.shakeHandler.onTableMsgChat", (s, q) =>
            {
                var g = Game(s.Server);
                return g.Table.Chat(s, Json.Str(q, "Massage"), g.Banker == s.Player ? 0 : 1);
            });
        }
    }
}
