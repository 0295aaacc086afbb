// Game-server stand-in: the Lottery (miniColor): bets on six targets by multiplier, repeat, a draw on a timer, trend and rank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Lottery winnings of all draws (the rank's total).</summary>
        public long LotteryWin;
    }

    public static class LotteryRoutes
    {
        static Server server;
        static Timer timer;
        static readonly Random random = new Random();
        static DateTime drawAt = DateTime.UtcNow;
        /// <summary>uid → multiplier on targets 1..6 (index 0 unused, as colorMulti).</summary>
        static readonly Dictionary<int, int[]> bets = new Dictionary<int, int[]>();
        static readonly List<int> outCome = new List<int>();
        static int lastCard;
        static long lastCoin;

        static void Open(Server s)
        {
            if (server != null)
                return;
            server = s;
            drawAt = DateTime.UtcNow.AddMilliseconds(s.Settings.LotteryRoundMs);
            timer = new Timer(_ => { lock (server.Lock) if (DateTime.UtcNow >= drawAt) Draw(); }, null, 100, 100);
        }

        static int Left() { return (int)Math.Max(0, (drawAt - DateTime.UtcNow).TotalMilliseconds); }

        /// <summary>The draw: a target 0..5; a bet on it pays multiplier × unit × LotteryOdds.</summary>
        static void Draw()
        {
            lastCard = random.Next(6);
            outCome.Add(lastCard);
            if (outCome.Count > 20)
                outCome.RemoveAt(0);
            drawAt = DateTime.UtcNow.AddMilliseconds(server.Settings.LotteryRoundMs);
            lastCoin = 0;
            foreach (var pair in bets)
            {
                long reward = (long)pair.Value[lastCard + 1] * server.Settings.LotteryUnit * server.Settings.LotteryOdds;
                if (reward == 0)
                    continue;
                var p = server.Players.Get(pair.Key);
                p.Gold += reward;
                p.LotteryWin += reward;
                lastCoin += reward;
                server.PushToPlayer(p.Uid, "onWorldChat", new JObject { ["command"] = "onPlayerColorReward", ["uid"] = p.Uid, ["total"] = reward, ["money"] = p.Gold });
            }
            bets.Clear();
            foreach (var s in server.Sessions)
                s.PushCommand("onColorBalance", new JObject { ["lastCard"] = lastCard, ["timer"] = server.Settings.LotteryRoundMs });
        }

        static int[] Mine(int uid)
        {
            if (!bets.ContainsKey(uid))
                bets[uid] = new int[7];
            return bets[uid];
        }

        static JObject Bet(Session s, JObject q)
        {
            Open(s.Server);
            var p = s.Player;
            int type = q.Value<int?>("type") ?? 0, multi = q.Value<int?>("multi") ?? 0;
            if (type < 1 || type > 6 || (multi != 1 && multi != 5 && multi != 10))
                return Json.Error(3006); // FA_ERROR_PARAMS
            long cost = (long)multi * s.Server.Settings.LotteryUnit;
            if (p.Gold < cost)
                return Json.Error(1006); // GOLD_NOT_ENOUGH
            p.Gold -= cost;
            var mine = Mine(p.Uid);
            mine[type] += multi;
            s.PushCommand("onPlayerColorMulti", new JObject { ["uid"] = p.Uid, ["modify"] = cost, ["money"] = p.Gold, ["type"] = type, ["multi"] = mine[type] });
            return Json.Ok();
        }

        /// <summary>multiArray: the last round's six multipliers as a JSON array text, target 1 first.</summary>
        static JObject Continue(Session s, JObject q)
        {
            Open(s.Server);
            var p = s.Player;
            int[] last;
            try { last = JArray.Parse(Json.Str(q, "multiArray")).Select(t => (int)t).ToArray(); }
            catch (Exception) { return Json.Error(3006); }
            if (last.Length != 6 || last.Any(m => m < 0))
                return Json.Error(3006);
            long cost = last.Sum() * s.Server.Settings.LotteryUnit;
            if (p.Gold < cost)
                return Json.Error(1006);
            p.Gold -= cost;
            var mine = Mine(p.Uid);
            for (int i = 0; i < 6; i++)
                mine[i + 1] += last[i];
            s.PushCommand("onPlayerColorMultiContinue", new JObject { ["uid"] = p.Uid, ["modify"] = cost, ["money"] = p.Gold, ["multiArray"] = new JArray(mine) });
            return Json.Ok();
        }

        public static void Register(Router r)
        {
            r.Add("miniColor.colorHandler.onGetEveryColorInfo", (s, q) =>
            {
                Open(s.Server);
                int[] mine;
                bets.TryGetValue(s.Player.Uid, out mine);
                s.PushCommand("onGetEveryColorInfo", new JObject
                {
                    ["everyCache"] = new JObject
                    {
                        ["lastCoin"] = lastCoin, ["lastCard"] = lastCard, ["colorMulti"] = new JArray(mine ?? new int[7]),
                        ["colorCoin"] = bets.Values.Sum(b => b.Sum()) * s.Server.Settings.LotteryUnit, ["userCount"] = bets.Count, ["timer"] = Left(),
                    },
                });
                return Json.Ok();
            });
            foreach (var handler in new[] { "object.playerHandler", "miniBull.bullHandler", "miniBlack.blackHandler", "miniShake.shakeHandler" })
            {
                r.Add(handler + ".onPlayerColorMulti", Bet);
                r.Add(handler + ".onPlayerColorMultiContinue", Continue);
            }
            r.Add("miniColor.colorHandler.onGetEveryColorOutCome", (s, q) =>
            {
                s.PushCommand("onGetEveryColorOutCome", new JObject
                {
                    ["outCome"] = new JArray(outCome), ["lastGoldDragon"] = "1970-01-01 08:00:00", ["lastGoldTurtle"] = "1970-01-01 08:00:00",
                });
                return Json.Ok();
            });
            r.Add("miniColor.colorHandler.onGetEveryColorRank", (s, q) =>
            {
                var ranked = s.Server.Players.ByUid.Values.Where(p => p.LotteryWin > 0).OrderByDescending(p => p.LotteryWin).Take(20).ToList();
                s.PushCommand("onGetEveryColorRank", new JObject
                {
                    ["rank"] = new JArray(ranked.Select((p, i) => new JObject { ["nickname"] = p.Nickname, ["total"] = p.LotteryWin, ["rank"] = i + 1 })),
                });
                return Json.Ok();
            });
        }
    }
}
