// Game-server stand-in: the water-margin slot (miniHu): a spin's 15 cards, 9 lines and reward by a plain rule,
// the double-up dice on the last win, and the big-win history.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Water slot: what the last win (or double-up) left to gamble on the dice.</summary>
        public long HuWin;
    }

    public static class WaterSlotRoutes
    {
        /// <summary>The 9 lines over the 3×5 grid (index = row × 5 + column), line 1 first.</summary>
        public static readonly int[][] Lines =
        {
            new[] { 5, 6, 7, 8, 9 }, new[] { 0, 1, 2, 3, 4 }, new[] { 10, 11, 12, 13, 14 },
            new[] { 0, 6, 12, 8, 4 }, new[] { 10, 6, 2, 8, 14 }, new[] { 5, 1, 2, 3, 9 },
            new[] { 5, 11, 12, 13, 9 }, new[] { 0, 1, 7, 13, 14 }, new[] { 10, 11, 7, 3, 4 },
        };
        /// <summary>Pay of three of a card type 1-8 (× stake); each more card adds as much again; 9 is wild, five wilds pay 100.</summary>
        public static readonly int[] Pay = { 0, 2, 3, 5, 7, 10, 15, 20, 50 };
        public static Func<int> Card = () => random.Next(1, 10);

        static readonly Random random = new Random();
        static readonly List<JObject> bigWins = new List<JObject>();
        static readonly List<int> dice = new List<int>();

        /// <summary>A line pays when its first 3 or more cards from the left are one type (wilds fit any).</summary>
        public static JObject Spin(List<int> cards, long multi)
        {
            var lines = new JArray();
            long coin = 0;
            for (int l = 0; l < Lines.Length; l++)
            {
                int type = 9, count = 0;
                foreach (var i in Lines[l])
                {
                    if (cards[i] != 9 && type != 9 && cards[i] != type)
                        break;
                    if (cards[i] != 9)
                        type = cards[i];
                    count++;
                }
                if (count < 3)
                    continue;
                coin += type == 9 ? (count == 5 ? 100 : 50) * multi : Pay[type] * (count - 2) * multi;
                lines.Add(new JObject { ["lineId"] = l + 1, ["indexArray"] = new JArray(Lines[l].Take(count)) });
            }
            return new JObject { ["lines"] = lines, ["cards"] = new JArray(cards), ["multi"] = multi, ["coin"] = coin, ["allIn"] = false };
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onCheckWaterMarginBox", (s, q) =>
            {
                var p = s.Player;
                long multi = q.Value<long?>("multi") ?? 0;
                if (multi <= 0)
                    return Json.Error(3006); // FA_ERROR_PARAMS
                if (p.Gold < multi * 9)
                    return Json.Error(9004); // NOT_ENOUGH_MONEY
                var cards = Enumerable.Range(0, 15).Select(_ => Card()).ToList();
                var result = Spin(cards, multi);
                long coin = (long)result["coin"];
                p.Gold += coin - multi * 9;
                p.HuWin = coin;
                if (coin >= multi * s.Server.Settings.WaterBigWin)
                {
                    bigWins.Insert(0, new JObject { ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["nickname"] = p.Nickname, ["card"] = string.Join(",", cards), ["reward"] = coin });
                    if (bigWins.Count > 20)
                        bigWins.RemoveAt(20);
                }
                s.PushCommand("onCheckWaterMarginBox", new JObject { ["wager"] = multi * 9, ["money"] = p.Gold, ["result"] = result });
                return Json.Ok();
            });

            r.Add("object.playerHandler.onPlayerOpenDicePage", (s, q) =>
            {
                var p = s.Player;
                if (p.HuWin <= 0)
                    return Json.Error(9009); // YOU_CAN_NOT_DO_THIS_YET
                s.PushCommand("onPlayerOpenDicePage", new JObject { ["diceOutCome"] = new JArray(dice), ["money"] = p.Gold, ["winScore"] = p.HuWin });
                return Json.Ok();
            });

            // type -1 small (2-6), 0 peace (7, pays 5×), 1 big (8-12, pays 2×); multi 0 stakes half the win, 1 all, 2 double.
            r.Add("object.playerHandler.onPlayerHuDiceCheck", (s, q) =>
            {
                var p = s.Player;
                int type = q.Value<int?>("type") ?? 9, bet = q.Value<int?>("multi") ?? 9;
                if (p.HuWin <= 0)
                    return Json.Error(9009);
                if (type < -1 || type > 1 || bet < 0 || bet > 2)
                    return Json.Error(3006);
                long stake = bet == 0 ? p.HuWin / 2 : bet == 1 ? p.HuWin : p.HuWin * 2;
                if (p.Gold < stake)
                    return Json.Error(9004);
                var roll = new List<int> { random.Next(1, 7), random.Next(1, 7) };
                int sum = roll.Sum(), face = sum < 7 ? -1 : sum == 7 ? 0 : 1;
                long odds = face != type ? 0 : type == 0 ? 5 : 2;
                p.Gold += stake * odds - stake;
                p.HuWin = stake * odds;
                dice.Add(sum);
                if (dice.Count > 6)
                    dice.RemoveAt(0);
                s.PushCommand("onPlayerHuDiceCheck", new JObject { ["money"] = p.Gold, ["rewardMulti"] = odds, ["diceArray"] = new JArray(roll), ["diceFace"] = sum, ["rewardScore"] = p.HuWin });
                return Json.Ok();
            });

            r.Add("miniHu.miniHuHandler.onGetHuGreatRewardList", (s, q) =>
            {
                var reply = Json.Ok();
                reply["rewardList"] = new JArray(bigWins);
                return reply;
            });
        }
    }
}
