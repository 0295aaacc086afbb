// Game-server stand-in: the weekly sign-in with its 3/5/7-day rewards (M26) and the tomorrow gift (M27).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Monday of the week the sign-in marks count for.</summary>
        public DateTime SignWeek;
        /// <summary>Days signed this week, bit 0 Monday (SignInDayEnum); 3/5/7-day rewards claimed, bits 1/2/4 (ContinueDayEnum).</summary>
        public int SignDays, SignContinue;
        /// <summary>Tomorrow gifts claimed so far, and when the next one may be claimed (set on the first look).</summary>
        public int TomorrowClaimed;
        public DateTime TomorrowAt;
    }

    public static class SignInRoutes
    {
        /// <summary>Gold of each weekday's sign-in, Monday first; Sunday also gives 10 diamonds.</summary>
        static readonly int[] DayGold = { 1000, 1200, 1500, 1800, 2000, 2500, 3000 };
        /// <summary>The streak rewards: days, ContinueDayEnum bit, type (0 gold/diamond by itemId 1/2, 1 an item), itemId, count.</summary>
        static readonly int[,] Streaks = { { 3, 1, 0, 1, 5000 }, { 5, 2, 0, 2, 20 }, { 7, 4, 1, 233, 1 } };
        /// <summary>The tomorrow gifts in turn: gold, diamonds.</summary>
        static readonly int[,] TomorrowGifts = { { 20000, 10 }, { 30000, 20 }, { 50000, 50 } };

        static int WeekDay { get { return ((int)DateTime.Today.DayOfWeek + 6) % 7; } }

        static void StartWeek(Player p)
        {
            var monday = DateTime.Today.AddDays(-WeekDay);
            if (p.SignWeek == monday)
                return;
            p.SignWeek = monday;
            p.SignDays = 0;
            p.SignContinue = 0;
        }

        public static bool SignedToday(Player p)
        {
            StartWeek(p);
            return (p.SignDays & (1 << WeekDay)) != 0;
        }

        public static int DaysSigned(Player p)
        {
            StartWeek(p);
            int n = 0;
            for (int d = 0; d < 7; d++)
                if ((p.SignDays & (1 << d)) != 0)
                    n++;
            return n;
        }

        static JObject Drop(long gold, long jewel, int itemId = 0, int count = 0)
        {
            var items = new JArray();
            if (itemId != 0)
                items.Add(new JObject { ["id"] = itemId, ["count"] = count });
            return new JObject { ["gold"] = gold, ["jewel"] = jewel, ["items"] = items };
        }

        /// <summary>The reply pushes of both sign-in routes (S_SigninNewInfo).</summary>
        static JObject Result(Player p, JObject reward)
        {
            return new JObject
            {
                ["rewardInfo"] = reward, ["signDay"] = WeekDay, ["rewardMulti"] = 1, ["money"] = p.Gold, ["jewel"] = p.Jewels,
                ["rewardCount"] = p.SignDays, ["nextRewardCount"] = p.SignContinue, ["dateCount"] = DaysSigned(p),
            };
        }

        /// <summary>S_Player.tomorrow: 1 while a gift is pending, 2 when it may be claimed, 0 when all are claimed.</summary>
        public static int Tomorrow(Player p)
        {
            if (p.TomorrowClaimed >= TomorrowGifts.GetLength(0))
                return 0;
            return p.TomorrowAt != default(DateTime) && DateTime.Now >= p.TomorrowAt ? 2 : 1;
        }

        static TimeSpan TomorrowWait(Session s)
        {
            return TimeSpan.FromSeconds(s.Server.Settings.TomorrowGiftSeconds);
        }

        static JObject TomorrowDrop(int index)
        {
            return Drop(TomorrowGifts[index, 0], TomorrowGifts[index, 1]);
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onGetSignPage", (s, q) =>
            {
                var p = s.Player;
                bool signed = SignedToday(p);
                var week = new JArray(DayGold.Select((gold, d) => new JObject { ["id"] = d + 1, ["day"] = d + 1, ["reward"] = Drop(gold, d == 6 ? 10 : 0) }));
                var streak = new JArray();
                for (int i = 0; i < Streaks.GetLength(0); i++)
                    streak.Add(new JObject { ["id"] = i + 1, ["day"] = Streaks[i, 0], ["type"] = Streaks[i, 2], ["itemId"] = Streaks[i, 3], ["itemCount"] = Streaks[i, 4] });
                s.PushCommand("onGetSignPage", new JObject
                {
                    ["weekDate"] = WeekDay, ["isSigned"] = signed, ["rewardCount"] = p.SignDays, ["nextRewardCount"] = p.SignContinue,
                    ["dateCount"] = DaysSigned(p), ["vipMulti"] = 1, ["signDayReward"] = streak, ["signWeekReward"] = week,
                });
                return null;
            });

            r.Add("object.playerHandler.onPlayerSignInNew", (s, q) =>
            {
                var p = s.Player;
                if (SignedToday(p))
                    return Json.Error(9021);
                p.SignDays |= 1 << WeekDay;
                long gold = DayGold[WeekDay], jewel = WeekDay == 6 ? 10 : 0;
                p.Gold += gold;
                p.Jewels += jewel;
                s.PushCommand("onPlayerSignInNew", Result(p, Drop(gold, jewel)));
                return null;
            });

            // day: the streak's length (3, 5 or 7), as the streak's button passes it.
            r.Add("object.playerHandler.onPlayerSignInRewardNew", (s, q) =>
            {
                var p = s.Player;
                int day = q.Value<int?>("day") ?? 0, i = 0;
                while (i < Streaks.GetLength(0) && Streaks[i, 0] != day)
                    i++;
                if (i == Streaks.GetLength(0))
                    return Json.Error(3006);
                if ((p.SignContinue & Streaks[i, 1]) != 0)
                    return Json.Error(9022);
                if (DaysSigned(p) < day)
                    return Json.Error(9009);
                p.SignContinue |= Streaks[i, 1];
                JObject reward;
                if (Streaks[i, 2] == 1)
                {
                    BagRoutes.BagOf(p);
                    BagRoutes.AddItem(p, Streaks[i, 3], Streaks[i, 4]);
                    reward = Drop(0, 0, Streaks[i, 3], Streaks[i, 4]);
                }
                else if (Streaks[i, 3] == 1)
                {
                    p.Gold += Streaks[i, 4];
                    reward = Drop(Streaks[i, 4], 0);
                }
                else
                {
                    p.Jewels += Streaks[i, 4];
                    reward = Drop(0, Streaks[i, 4]);
                }
                s.PushCommand("onPlayerSignInRewardNew", Result(p, reward));
                return null;
            });

            r.Add("object.playerHandler.onPlayerTomorrowPage", (s, q) =>
            {
                var p = s.Player;
                if (p.TomorrowClaimed >= TomorrowGifts.GetLength(0))
                    return Json.Error(9008);
                if (p.TomorrowAt == default(DateTime))
                    p.TomorrowAt = DateTime.Now + TomorrowWait(s);
                s.PushCommand("onPlayerTomorrowPage", new JObject
                {
                    ["rewardInfo"] = TomorrowDrop(p.TomorrowClaimed), ["rewardTime"] = new DateTimeOffset(p.TomorrowAt).ToUnixTimeMilliseconds(),
                    ["canReward"] = DateTime.Now >= p.TomorrowAt, ["money"] = p.Gold, ["jewel"] = p.Jewels,
                });
                return null;
            });

            r.Add("object.playerHandler.onGetPlayerTomorrowReward", (s, q) =>
            {
                var p = s.Player;
                if (p.TomorrowClaimed >= TomorrowGifts.GetLength(0))
                    return Json.Error(9008);
                if (p.TomorrowAt == default(DateTime) || DateTime.Now < p.TomorrowAt)
                    return Json.Error(9009);
                var loot = TomorrowDrop(p.TomorrowClaimed);
                p.Gold += TomorrowGifts[p.TomorrowClaimed, 0];
                p.Jewels += TomorrowGifts[p.TomorrowClaimed, 1];
                p.TomorrowClaimed++;
                bool end = p.TomorrowClaimed >= TomorrowGifts.GetLength(0);
                p.TomorrowAt = DateTime.Now + TomorrowWait(s);
                s.PushCommand("onGetPlayerTomorrowReward", new JObject
                {
                    ["lootInfo"] = loot, ["hasNext"] = !end, ["rewardInfo"] = end ? Drop(0, 0) : TomorrowDrop(p.TomorrowClaimed),
                    ["rewardTime"] = new DateTimeOffset(p.TomorrowAt).ToUnixTimeMilliseconds(), ["money"] = p.Gold, ["jewel"] = p.Jewels, ["end"] = end,
                });
                return null;
            });
        }
    }
}
