// Game-server stand-in: the ranked round at the grand competition's table (GP1–GP4): each shot takes a bullet of the
// round, catches raise its score, and when the bullets are gone the round is weighed (onRankFishBalance) with packs
// of bullets to buy and one score chance.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Settings
    {
        /// <summary>Bullet packs a round may buy: bullets and gold each.</summary>
        public int[] RankPackBullets = { 100, 200 };
        public long[] RankPackGold = { 1000, 5000 };
        /// <summary>Gold of the score chance, and the share of the score it adds.</summary>
        public long ScoreChanceGold = 2000;
        public float ScoreChanceRate = 0.2f;
    }

    public partial class Player
    {
        /// <summary>Bullet packs bought this round; whether its score chance was used.</summary>
        public int RankPacks;
        public bool ScoreChanceUsed;
    }

    public static class GrandTableRoutes
    {
        static bool AtGrandTable(Server server, Player p)
        {
            return p.Table != null && p.Table.RoomType == server.Settings.GrandPVPType;
        }

        /// <summary>The free challenge's round starts when the player first sits at the grand table.</summary>
        public static void Seated(Server server, Player p)
        {
            if (!AtGrandTable(server, p) || p.RankPlayed)
                return;
            p.RankPlayed = true;
            p.RankScore = 0;
            p.RankBullets = server.Settings.RankBullets;
            p.RankPacks = 0;
            p.ScoreChanceUsed = false;
        }

        /// <summary>A shot at the grand table takes one of the round's bullets.</summary>
        public static void Fired(Server server, Player p)
        {
            if (AtGrandTable(server, p) && p.RankBullets > 0)
                p.RankBullets--;
        }

        /// <summary>A catch at the grand table adds its gold to the round's score.</summary>
        public static void Scored(Server server, Player p, long gold)
        {
            if (AtGrandTable(server, p))
                p.RankScore += (int)gold;
            GoldFingerRoutes.Scored(p, gold);
        }

        static JObject Range(int from, int to, long gold)
        {
            return new JObject { ["ranks"] = new JArray(from, to), ["reward"] = new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() } };
        }

        /// <summary>The round weighed as S_RankFishBalanceInfo: this week's best and rank, the packs still to buy.</summary>
        static JObject Balance(Server server, Player p)
        {
            var st = server.Settings;
            GrandCompetitionRoutes.Weighed(server, p);
            var week = server.Players.ByUid.Values.Where(x => x.RankWeekScore > 0).OrderByDescending(x => x.RankWeekScore).ToList();
            int rank = week.IndexOf(p) + 1;
            var packs = new JArray(st.RankPackBullets.Select((n, i) => new JObject { ["id"] = i + 1, ["count"] = n, ["money"] = st.RankPackGold[i], ["vip"] = 0 }));
            return new JObject
            {
                ["score"] = p.RankScore, ["total"] = p.RankScore, ["highest"] = p.RankWeekScore, ["rank"] = rank,
                ["cannonRate"] = 0, ["vipRate"] = 0, ["addRate"] = 0, ["rate"] = 0, ["content"] = "",
                ["buyCount"] = st.RankPackBullets.Length - p.RankPacks, ["buyId"] = Math.Min(p.RankPacks + 1, st.RankPackBullets.Length),
                ["needMoney"] = st.ScoreChanceGold, ["buyInfoList"] = packs,
                ["currentReward"] = rank > 0 && rank <= 3 ? Range(1, 3, 10000) : Range(4, 10, 2000), ["nextReward"] = Range(1, 3, 10000),
            };
        }

        public static void Register(Router r)
        {
            // GP1: the round's bullets are gone: weigh it.
            r.Add("table.tableHandler.onBalanceRankCheck", (s, q) =>
            {
                var p = s.Player;
                if (p == null || !AtGrandTable(s.Server, p))
                    return Json.Error(11004);
                s.PushCommand("onRankFishBalance", Balance(s.Server, p), "onTableChat");
                return Json.Ok();
            });

            // GP3: the next pack of bullets for its gold.
            r.Add("table.rankHandler.onBuyPlayerRankChance", (s, q) =>
            {
                var p = s.Player;
                var st = s.Server.Settings;
                if (p == null || !AtGrandTable(s.Server, p) || p.RankPacks >= st.RankPackBullets.Length)
                    return Json.Error(11004);
                if (p.Gold < st.RankPackGold[p.RankPacks])
                    return Json.Error(9004);
                p.Gold -= st.RankPackGold[p.RankPacks];
                p.RankBullets += st.RankPackBullets[p.RankPacks];
                p.RankPacks++;
                TableRoutes.Broadcast(s.Server, p.Table, "onBuyPlayerRankChance", new JObject
                {
                    ["chairId"] = p.Chair, ["uid"] = p.Uid, ["jewel"] = p.Jewels, ["money"] = p.Gold, ["score"] = p.RankScore,
                    ["bullet"] = p.RankBullets, ["rewardLine"] = new JArray(),
                });
                return Json.Ok();
            });

            // GP2: once a round, gold for a share more score.
            r.Add("table.rankHandler.onBuyPlayerScoreChance", (s, q) =>
            {
                var p = s.Player;
                var st = s.Server.Settings;
                if (p == null || !AtGrandTable(s.Server, p) || p.ScoreChanceUsed)
                    return Json.Error(11004);
                if (p.Gold < st.ScoreChanceGold)
                    return Json.Error(9004);
                p.Gold -= st.ScoreChanceGold;
                p.ScoreChanceUsed = true;
                p.RankScore += (int)(p.RankScore * st.ScoreChanceRate);
                GrandCompetitionRoutes.Weighed(s.Server, p);
                TableRoutes.Broadcast(s.Server, p.Table, "onBuyPlayerScoreChance", new JObject
                {
                    ["chairId"] = p.Chair, ["uid"] = p.Uid, ["jewel"] = p.Jewels, ["money"] = p.Gold, ["nextMoney"] = 0, ["rate"] = st.ScoreChanceRate,
                });
                return Json.Ok();
            });
        }
    }
}
