// Game-server stand-in: the center war (miniWar, jobs CW1-CW7): players put chips in one pot each round and one
// of them, drawn by weight of stake, takes it; daily rank, online players, reward record and chat; pushes on onWarChat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class CenterWarRoutes
    {
        /// <summary>Chip sizes (CenterWarControler.TypeMultiMap): a bet must be one of them.</summary>
        public static readonly long[] Chips = { 10000, 100000, 500000, 1000000, 10000000 };

        public class War
        {
            public SideTable Table;
            public readonly Dictionary<int, long> Stakes = new Dictionary<int, long>();
            /// <summary>Today's winnings by uid.</summary>
            public readonly Dictionary<int, long> Daily = new Dictionary<int, long>();
            public readonly List<JObject> Outcome = new List<JObject>();
            public JObject MinRate = new JObject { ["uid"] = 0, ["nickname"] = "", ["total"] = 0, ["coin"] = 0 };
            public Random Random = new Random(11);

            public long Pot { get { return Stakes.Values.Sum(); } }
        }

        static readonly ConditionalWeakTable<Server, War> Games = new ConditionalWeakTable<Server, War>();

        public static War Game(Server server)
        {
            return Games.GetValue(server, s =>
            {
                var g = new War();
                g.Table = new SideTable(s, "onWarChat") { BetMs = () => s.Settings.WarBetMs, BalanceMs = () => s.Settings.WarBalanceMs };
                g.Table.OnStart = () =>
                {
                    g.Stakes.Clear();
                    g.Table.Push("onGameStart", new JObject { ["timer"] = s.Settings.WarBetMs, ["status"] = "gameStart" });
                };
                g.Table.OnBalance = () => Balance(g);
                return g;
            });
        }

        /// <summary>A level for a stake: one more for each tenfold over the least chip.</summary>
        public static int Level(long stake)
        {
            int level = 0;
            for (long c = Chips[0]; stake >= c; c *= 10)
                level++;
            return level;
        }

        static void Balance(War g)
        {
            var server = g.Table.Server;
            long pot = g.Pot;
            JObject winner = null;
            if (pot > 0)
            {
                long draw = (long)(g.Random.NextDouble() * pot);
                var entry = g.Stakes.First();
                foreach (var e in g.Stakes)
                {
                    entry = e;
                    if ((draw -= e.Value) < 0)
                        break;
                }
                var p = server.Players.Get(entry.Key);
                p.Gold += pot;
                long day;
                g.Daily.TryGetValue(p.Uid, out day);
                g.Daily[p.Uid] = day + pot - entry.Value;
                winner = new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["coin"] = entry.Value, ["percent"] = (double)entry.Value / pot, ["total"] = pot };
                var record = new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["total"] = pot, ["coin"] = entry.Value };
                g.Outcome.Add(new JObject { ["War"] = record });
                if ((long)g.MinRate["total"] == 0 || (double)entry.Value / pot < (double)(long)g.MinRate["coin"] / (long)g.MinRate["total"])
                    g.MinRate = (JObject)record.DeepClone();
                foreach (var uid in g.Stakes.Keys)
                    server.PushToPlayer(uid, "onWorldChat", new JObject { ["command"] = "onMiniBalancePlayer", ["uid"] = uid, ["money"] = server.Players.Get(uid).Gold });
            }
            g.Table.Push("onGameBalance", new JObject { ["timer"] = server.Settings.WarBalanceMs, ["status"] = "gameBalance", ["War"] = winner });
        }

        static JArray RankArray(War g, Server server)
        {
            return new JArray(g.Stakes.OrderByDescending(e => e.Value).Select(e => new JObject
            {
                ["uid"] = e.Key, ["coin"] = e.Value, ["nickname"] = server.Players.Get(e.Key).Nickname,
            }));
        }

        public static void Register(Router r)
        {
            r.Add("miniWar.warHandler.onEnterWarTable", (s, q) =>
            {
                var g = Game(s.Server);
                g.Table.Join(s);
                long mine;
                g.Stakes.TryGetValue(s.Player.Uid, out mine);
                var reply = Json.Ok();
                reply["table"] = new JObject
                {
                    ["userMulti"] = g.Pot, ["multiCount"] = g.Stakes.Count, ["warMulti"] = RankArray(g, s.Server), ["warCoin"] = mine,
                    ["warLevel"] = Level(mine), ["userCount"] = g.Table.Players.Count(), ["timer"] = g.Table.LeftMs,
                    ["gameStatus"] = g.Table.Betting ? "gameStart" : "gameBalance",
                };
                return reply;
            });

            r.Add("miniWar.warHandler.onLevelWarTable", (s, q) =>
            {
                Game(s.Server).Table.Leave(s);
                return null;
            });

            // A chip into the pot: name "War", multi one of the chip sizes.
            r.Add("object.playerHandler.onPlayerMiniMulti", (s, q) =>
            {
                if (Json.Str(q, "name") == "Fruits")
                    return FruitMachineRoutes.MiniMulti(s, q);
                var g = Game(s.Server);
                long multi = q.Value<long?>("multi") ?? 0;
                if (Json.Str(q, "name") != "War" || Array.IndexOf(Chips, multi) < 0)
                    return Json.Error(11000); // FA_ERROR_PARAMS_TABLE
                if (!g.Table.Has(s))
                    return Json.Error(11001); // FA_ERROR_HAVE_NO_TABLE_IN_MANAGER
                if (!g.Table.Betting)
                    return Json.Error(9009); // YOU_CAN_NOT_DO_THIS_YET
                if (s.Player.Gold < multi)
                    return Json.Error(1006); // FA_MONEY_TOO_LESS
                var p = s.Player;
                p.Gold -= multi;
                long mine;
                g.Stakes.TryGetValue(p.Uid, out mine);
                g.Stakes[p.Uid] = mine += multi;
                g.Table.Push("onPlayerMiniMulti", new JObject
                {
                    ["uid"] = p.Uid, ["type"] = 0, ["multi"] = mine, ["totalMulti"] = g.Pot, ["multiCount"] = g.Stakes.Count,
                });
                g.Table.Push("onGameRefreshMulti", new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["total"] = mine, ["level"] = Level(mine), ["multi"] = multi });
                g.Table.Push("onGameRefreshRank", new JObject { ["rankArray"] = RankArray(g, s.Server) });
                var reply = Json.Ok();
                reply["modifyMoney"] = -multi;
                reply["lastMulti"] = mine;
                reply["multiLevel"] = Level(mine);
                reply["money"] = p.Gold;
                return reply;
            });

            r.Add("miniWar.warHandler.onDailyRankList", (s, q) =>
            {
                var g = Game(s.Server);
                var order = g.Daily.OrderByDescending(e => e.Value).Take(20).ToList();
                var reply = Json.Ok();
                reply["rankList"] = new JArray(order.Select(e =>
                {
                    var p = s.Server.Players.Get(e.Key);
                    return new JObject { ["nickname"] = p.Nickname, ["uid"] = p.Uid, ["coin"] = e.Value, ["gold"] = p.Gold };
                }));
                reply["rank"] = order.FindIndex(e => e.Key == s.Player.Uid) + 1;
                long score;
                g.Daily.TryGetValue(s.Player.Uid, out score);
                reply["score"] = score;
                return reply;
            });

            r.Add("miniWar.warHandler.onOnlineUserList", (s, q) =>
            {
                var players = Game(s.Server).Table.Players.ToList();
                var reply = Json.Ok();
                reply["rankList"] = new JArray(players.Select(p => new JObject
                {
                    ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["level"] = p.Level, ["avatar"] = p.Avatar, ["vip"] = p.Vip, ["money"] = p.Gold,
                }));
                reply["onlineCount"] = players.Count;
                return reply;
            });

            r.Add("miniWar.warHandler.onGetWarOutCome", (s, q) =>
            {
                var g = Game(s.Server);
                s.PushCommand("onGetWarOutCome", new JObject
                {
                    ["outCome"] = new JArray(g.Outcome.Skip(Math.Max(0, g.Outcome.Count - 20)).Reverse()), ["minRate"] = g.MinRate.DeepClone(),
                }, "onWarChat");
                return null;
            });

            r.Add("miniWar.warHandler.onTableMsgChat", (s, q) => Game(s.Server).Table.Chat(s, Json.Str(q, "Message"), 0));
        }
    }
}
