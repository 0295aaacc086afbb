// Game-server stand-in: the grand competition (weekly ranked fishing, jobs M11–M13): page, rank lists, rewards, round reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Best round score this week and this day (the weekly and the daily rank are by them).</summary>
        public int RankWeekScore, RankDayScore;
        /// <summary>Score and bullets of the running ranked round.</summary>
        public int RankScore;
        public long RankBullets;
        /// <summary>Whether the free challenge was used (the page then offers "continue").</summary>
        public bool RankPlayed;
        /// <summary>Rank rewards (S_GrandCompetitiveRewardItem) of the closed days and weeks the player ranked in.</summary>
        public List<JObject> RankRewards = new List<JObject>();
    }

    public static class GrandCompetitionRoutes
    {
        /// <summary>The closed days' rank lists and the closed weeks' champions (latest first), and when the running day began.</summary>
        class Periods
        {
            public DateTime DayStart = DateTime.Now;
            public int Days;
            public readonly List<JArray> DayLists = new List<JArray>();
            public readonly List<JObject> Champions = new List<JObject>();
        }

        static readonly ConditionalWeakTable<Server, Periods> History = new ConditionalWeakTable<Server, Periods>();

        static JObject Drop(long gold)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() };
        }

        static long RewardFor(int rank)
        {
            return rank == 1 ? 50000 : rank == 2 ? 30000 : rank == 3 ? 10000 : 2000;
        }

        /// <summary>The players with a score above 0 by this measure, best first, as rank rows of that date.</summary>
        static List<JObject> Ranked(Server server, Func<Player, int> score, DateTime date)
        {
            return server.Players.ByUid.Values.Where(p => score(p) > 0).OrderByDescending(score).Select((p, index) => new JObject
            {
                ["uid"] = p.Uid, ["nickName"] = p.Nickname, ["score"] = score(p), ["level"] = p.Level, ["vip"] = p.Vip,
                ["avatar"] = p.Avatar, ["scoreString"] = score(p).ToString(), ["rewardInfo"] = Drop(RewardFor(index + 1)),
                ["rewardContent"] = RewardFor(index + 1) + " gold", ["img"] = "", ["index"] = index, ["date"] = date.ToString("yyyy-MM-dd"),
            }).ToList();
        }

        /// <summary>Closes the running day once RankDaySeconds have passed (every seventh day its week too): the period's
        /// list is kept, its top ten get their rank's reward, and its scores start over.</summary>
        static Periods Closed(Server server)
        {
            var h = History.GetValue(server, _ => new Periods());
            if ((DateTime.Now - h.DayStart).TotalSeconds < server.Settings.RankDaySeconds)
                return h;
            var day = Ranked(server, p => p.RankDayScore, h.DayStart);
            h.DayLists.Insert(0, new JArray(day));
            Reward(server, day, "day", ++h.Days, h.DayStart);
            bool week = h.Days % 7 == 0;
            if (week)
            {
                var ranked = Ranked(server, p => p.RankWeekScore, h.DayStart);
                h.Champions.InsertRange(0, ranked.Take(1));
                Reward(server, ranked, "week", h.Days / 7, h.DayStart);
            }
            foreach (var p in server.Players.ByUid.Values)
            {
                p.RankDayScore = 0;
                p.RankWeekScore = week ? 0 : p.RankWeekScore;
            }
            h.DayStart = DateTime.Now;
            return h;
        }

        /// <summary>The reward rows (S_GrandCompetitiveRewardItem) of a closed day or week (its number) for its top ten.</summary>
        static void Reward(Server server, List<JObject> ranked, string flag, int number, DateTime date)
        {
            foreach (var row in ranked.Take(10))
            {
                int rank = (int)row["index"] + 1;
                server.Players.Get((int)row["uid"]).RankRewards.Add(new JObject
                {
                    ["dateStr"] = date.ToString("MM.dd"), ["date"] = row["date"], ["week"] = number, ["reward"] = Drop(RewardFor(rank)), ["rank"] = rank, ["flag"] = flag,
                    ["rewardContent"] = flag + " rank " + rank + ": " + RewardFor(rank) + " gold", ["status"] = 0, ["notify"] = 0, ["notice"] = "",
                });
            }
        }

        /// <summary>A round weighed: the day's and the week's best (a period that has ended is closed first).</summary>
        public static void Weighed(Server server, Player p)
        {
            Closed(server);
            p.RankWeekScore = Math.Max(p.RankWeekScore, p.RankScore);
            p.RankDayScore = Math.Max(p.RankDayScore, p.RankScore);
        }

        /// <summary>Starts a ranked round: score 0 and a full clip.</summary>
        public static JObject Reset(Session s)
        {
            var p = s.Player;
            p.RankScore = 0;
            p.RankBullets = s.Server.Settings.RankBullets;
            p.RankPlayed = true;
            p.RankPacks = 0;
            p.ScoreChanceUsed = false;
            var info = new JObject { ["jewel"] = p.Jewels, ["score"] = p.RankScore, ["bullet"] = p.RankBullets, ["uid"] = p.Uid, ["rewardLine"] = new JArray() };
            s.PushCommand("onResetPlayerRank", info, "onTableChat");
            return Json.Ok();
        }

        public static void Register(Router r)
        {
            // M11: the page: this week's top ten, the champion of last week ("null" before one), the player's rank and whether entry is free.
            r.Add("world.rankFishHandler.onGetRankFishPage", (s, q) =>
            {
                var p = s.Player;
                var h = Closed(s.Server);
                var rank = Ranked(s.Server, x => x.RankWeekScore, DateTime.Today);
                int mine = rank.FindIndex(x => (int)x["uid"] == p.Uid);
                var page = new JObject
                {
                    ["rankList"] = new JArray(rank.Take(10)),
                    ["weekTop"] = h.Champions.FirstOrDefault() ?? new JObject { ["nickName"] = "null", ["scoreString"] = "", ["rewardContent"] = "" },
                    ["rank"] = mine + 1,
                    ["hasRankInfo"] = mine >= 0,
                    ["rankInfo"] = mine >= 0 ? rank[mine] : null,
                    ["score"] = p.RankWeekScore,
                    ["activeTime"] = "00:00-24:00",
                    ["canEnter"] = p.RankPlayed ? -1 : 1,
                    ["cdkString"] = "",
                    ["baseUrl"] = "",
                    ["endTimer"] = 600000,
                };
                s.PushCommand("onGetRankFishPage", page);
                return Json.Ok();
            });

            // M12, M23: this week's list by score, the champions of past weeks, and a closed day's list (type 0 = the last).
            r.Add("world.rankFishHandler.onGetWeekRankList", (s, q) =>
            {
                Closed(s.Server);
                s.PushCommand("onGetWeekRankList", new JObject { ["rankList"] = new JArray(Ranked(s.Server, p => p.RankWeekScore, DateTime.Today).Take(50)) });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetWeekRankListLog", (s, q) =>
            {
                s.PushCommand("onGetWeekRankListLog", new JObject { ["rankList"] = new JArray(Closed(s.Server).Champions) });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetFishRankList", (s, q) =>
            {
                var day = Closed(s.Server).DayLists.ElementAtOrDefault(ArenaRoutes.Int(q, "type"));
                s.PushCommand("onGetFishRankList", new JObject { ["rankList"] = day ?? new JArray() });
                return Json.Ok();
            });

            // M13: the player's rank rewards, and claiming one.
            r.Add("world.rankFishHandler.onGetRankFishRewardList", (s, q) =>
            {
                Closed(s.Server);
                s.PushCommand("onGetRankFishRewardList", new JObject { ["rankRewardList"] = new JArray(s.Player.RankRewards) });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetRankFishReward", (s, q) =>
            {
                var p = s.Player;
                var item = p.RankRewards.FirstOrDefault(x => Json.Str(x, "week") == Json.Str(q, "week") && Json.Str(x, "flag") == Json.Str(q, "flag"));
                if (item == null)
                    return Json.Error(1008);
                if ((int)item["status"] == 1)
                    return Json.Error(9008);
                item["status"] = 1;
                var reward = (JObject)item["reward"];
                p.Gold += (long)reward["gold"];
                p.Jewels += (long)reward["jewel"];
                s.PushCommand("onGetRankFishReward", new JObject { ["rewardInfo"] = reward.DeepClone(), ["money"] = p.Gold, ["jewel"] = p.Jewels });
                return Json.Ok();
            });

            // M11, GP4: a new ranked round.
            r.Add("object.playerHandler.onResetPlayerRank", (s, q) => Reset(s));
            r.Add("table.tableHandler.onResetPlayerRank", (s, q) => Reset(s));
        }
    }
}
