// Game-server stand-in: the fruit machine (miniFruits, jobs FM1-FM7): its config, a spin of the 24-light marquee
// paying the bet on the symbol it stops on, and the big-or-small guess on the win.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The fruit machine's last win, still open to a big-or-small guess.</summary>
        public long FruitWin;
    }

    public static class FruitMachineRoutes
    {
        /// <summary>Bet symbol (0-7) of each marquee light; -1 for the two LUCK lights.</summary>
        public static readonly int[] Symbol = { 1, 3, 7, 7, 0, 0, 2, 4, 4, -1, 0, 1, 1, 3, 6, 6, 0, 2, 2, 5, 5, -1, 0, 3 };
        /// <summary>Pay-out multiple of each light: the symbol's, or 2 on the small (x2) lights.</summary>
        public static readonly int[] Multi = { 10, 20, 50, 100, 5, 2, 15, 20, 2, 0, 5, 2, 10, 20, 2, 40, 5, 2, 15, 30, 2, 0, 5, 2 };
        /// <summary>Coins of one bet unit (S_FruitMachineConfig.multi).</summary>
        public const int Unit = 10;

        static readonly Random Random = new Random(3);
        /// <summary>The light a spin stops on (a test may fix it).</summary>
        public static Func<int> Light = () => { lock (Random) return Random.Next(24); };

        /// <summary>The coins a spin pays at this light for these bets (units a symbol).</summary>
        public static long Payout(int light, long[] bets)
        {
            int symbol = Symbol[light];
            return symbol < 0 ? 0 : bets[symbol] * Unit * Multi[light];
        }

        /// <summary>object.playerHandler.onPlayerMiniMulti with name "Fruits": action 0 spins, action 1 guesses.</summary>
        public static JObject MiniMulti(Session s, JObject q)
        {
            var p = s.Player;
            if ((q.Value<int?>("action") ?? 0) == 1)
            {
                long coin = q.Value<long?>("coin") ?? 0;
                if (p.FruitWin <= 0 || coin <= 0 || coin > 2 * p.FruitWin || coin > p.Gold + p.FruitWin)
                    return new JObject { ["error"] = true, ["code"] = 9012 }; // the guess is over its limit
                int d1, d2;
                lock (Random)
                {
                    d1 = Random.Next(1, 7);
                    d2 = Random.Next(1, 7);
                }
                bool big = q.Value<bool?>("diceType") ?? false;
                bool win = (d1 + d2 >= 7) == big;
                long modify = win ? coin : -coin;
                p.Gold += modify;
                p.FruitWin = win ? 2 * coin : 0;
                return new JObject
                {
                    ["error"] = false, ["code"] = 200, ["money"] = p.Gold, ["modifyMoney"] = modify, ["dice"] = d2 * 10 + d1,
                    ["winFlag"] = win, ["coin"] = win ? coin : 0,
                };
            }
            var arr = q["multiArr"] as JArray;
            if (arr == null || arr.Count != 8 || arr.Any(t => (long)t < 0 || (long)t > 100) || arr.Sum(t => (long)t) == 0)
                return Json.Error(40404);
            var bets = arr.Select(t => (long)t).ToArray();
            long stake = bets.Sum() * Unit;
            if (p.Gold < stake)
                return Json.Error(9004); // NOT_ENOUGH_MONEY
            int light = Light();
            long pay = Payout(light, bets);
            p.Gold += pay - stake;
            p.FruitWin = pay;
            var reply = Json.Ok();
            reply["result"] = new JObject
            {
                ["code"] = 0, ["money"] = p.Gold, ["userModifyMoney"] = pay, ["normalId"] = light, ["paoHuoCheCount"] = 0,
                ["normalProfit"] = pay, ["specialProfit"] = new JArray(), ["specialType"] = -1, ["specialName"] = "",
                ["totalMulti"] = Multi[light], ["specialIds"] = new JArray(),
            };
            return reply;
        }

        public static void Register(Router r)
        {
            r.Add("miniFruits.miniFruitsHandler.onGetFruitsConfig", (s, q) =>
            {
                var reply = Json.Ok();
                reply["multi"] = Unit;
                reply["multiList"] = new JArray(1, 5, 10, 20, 100);
                reply["miniLevel"] = 0;
                reply["miniVipLevel"] = 0;
                reply["betsMax"] = 100;
                reply["maxMulti"] = 100 * Unit;
                return reply;
            });
        }
    }
}
