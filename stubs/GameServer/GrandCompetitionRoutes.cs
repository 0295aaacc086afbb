// Game-server stand-in: the grand competition (weekly ranked fishing, jobs M11–M13): page, rank lists, rewards, round reset.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Best round score this week (the weekly rank is by it).</summary>
        public int RankWeekScore;
        /// <summary>Score and bullets of the running ranked round.</summary>
        public int RankScore;
        public long RankBullets;
        /// <summary>Whether the free challenge was used (the page then offers "continue").</summary>
        public bool RankPlayed;
        /// <summary>Rank rewards (S_GrandCompetitiveRewardItem); the first time asked: last week's.</summary>
        public List<JObject> RankRewards;
    }

    public static class GrandCompetitionRoutes
    {
        /// <summary>Past results the stand-in starts with: nickname, score a day back (index = days ago - 1).</summary>
        static readonly string[] PastNames = { "Neptune", "Coral", "Marlin" };
        static readonly int[] PastScores = { 9800, 7600, 5100 };

        static JObject Drop(long gold)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() };
        }

        static long RewardFor(int rank)
        {
            return rank == 1 ? 50000 : rank == 2 ? 30000 : rank == 3 ? 10000 : 2000;
        }

        /// <summary>This week's ranked players (score above 0), best first.</summary>
        static List<Player> WeekRank(Server server)
        {
            return server.Players.ByUid.Values.Where(p => p.RankWeekScore > 0).OrderByDescending(p => p.RankWeekScore).ToList();
        }

        static JObject RankItem(Player p, int index)
        {
            return new JObject
            {
                ["uid"] = p.Uid, ["nickName"] = p.Nickname, ["score"] = p.RankWeekScore, ["level"] = p.Level, ["vip"] = p.Vip,
                ["avatar"] = p.Avatar, ["scoreString"] = p.RankWeekScore.ToString(), ["rewardInfo"] = Drop(RewardFor(index + 1)),
                ["rewardContent"] = RewardFor(index + 1) + " gold", ["img"] = "", ["index"] = index, ["date"] = DateTime.Today.ToString("yyyy-MM-dd"),
            };
        }

        static JObject PastItem(int i, DateTime date)
        {
            return new JObject
            {
                ["uid"] = 1 + i, ["nickName"] = PastNames[i], ["score"] = PastScores[i], ["level"] = 30 - i * 5, ["vip"] = 3 - i,
                ["avatar"] = "0", ["rewardInfo"] = Drop(RewardFor(i + 1)), ["rewardContent"] = RewardFor(i + 1) + " gold",
                ["date"] = date.ToString("yyyy-MM-dd"), ["index"] = i,
            };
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

        static List<JObject> Rewards(Player p)
        {
            if (p.RankRewards == null)
            {
                var lastWeek = DateTime.Today.AddDays(-7);
                p.RankRewards = new List<JObject>
                {
                    new JObject
                    {
                        ["dateStr"] = lastWeek.ToString("MM.dd"), ["date"] = lastWeek.ToString("yyyy-MM-dd"), ["week"] = 1, ["reward"] = Drop(2000),
                        ["rank"] = 10, ["flag"] = "week", ["rewardContent"] = "Week rank 10: 2000 gold", ["status"] = 0, ["notify"] = 0, ["notice"] = "",
                    },
                };
            }
            return p.RankRewards;
        }

        public static void Register(Router r)
        {
            // M11: the page: this week's top ten, the champion of last week, the player's rank and whether entry is free.
            r.Add("world.rankFishHandler.onGetRankFishPage", (s, q) =>
            {
                var p = s.Player;
                var rank = WeekRank(s.Server);
                int mine = rank.IndexOf(p);
                var page = new JObject
                {
                    ["rankList"] = new JArray(rank.Take(10).Select(RankItem)),
                    ["weekTop"] = PastItem(0, DateTime.Today.AddDays(-7)),
                    ["rank"] = mine + 1,
                    ["hasRankInfo"] = mine >= 0,
                    ["rankInfo"] = mine >= 0 ? RankItem(p, mine) : null,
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

            // M12: this week's list, the champions of past weeks, and a past day's list (type 0 = yesterday).
            r.Add("world.rankFishHandler.onGetWeekRankList", (s, q) =>
            {
                s.PushCommand("onGetWeekRankList", new JObject { ["rankList"] = new JArray(WeekRank(s.Server).Take(50).Select(RankItem)) });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetWeekRankListLog", (s, q) =>
            {
                var list = new JArray(Enumerable.Range(0, PastNames.Length).Select(i => PastItem(i, DateTime.Today.AddDays(-7 * (i + 1)))));
                s.PushCommand("onGetWeekRankListLog", new JObject { ["rankList"] = list });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetFishRankList", (s, q) =>
            {
                var day = DateTime.Today.AddDays(-(ArenaRoutes.Int(q, "type") + 1));
                s.PushCommand("onGetFishRankList", new JObject { ["rankList"] = new JArray(Enumerable.Range(0, PastNames.Length).Select(i => PastItem(i, day))) });
                return Json.Ok();
            });

            // M13: the player's rank rewards, and claiming one.
            r.Add("world.rankFishHandler.onGetRankFishRewardList", (s, q) =>
            {
                s.PushCommand("onGetRankFishRewardList", new JObject { ["rankRewardList"] = new JArray(Rewards(s.Player)) });
                return Json.Ok();
            });
            r.Add("world.rankFishHandler.onGetRankFishReward", (s, q) =>
            {
                var p = s.Player;
                var item = Rewards(p).FirstOrDefault(x => Json.Str(x, "date") == Json.Str(q, "date") && Json.Str(x, "flag") == Json.Str(q, "flag"));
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
