// Game-server stand-in: the gold-finger room (GF1): catches there raise the week's gold-finger score; the weekly
// rank shares a prize pool among the best.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Gold caught this week in the gold-finger room.</summary>
        public long GoldFingerScore;
    }

    public static class GoldFingerRoutes
    {
        /// <summary>The client's GoldFingerRoomType; the week's prize pool and each place's share of it (percent).</summary>
        public const int RoomType = 6;
        public const long Pool = 1000000;
        static readonly int[] Shares = { 30, 20, 10, 5, 5 };

        /// <summary>A catch in the gold-finger room adds its gold to the week's score.</summary>
        public static void Scored(Player p, long gold)
        {
            if (p.Table != null && p.Table.RoomType == RoomType)
                p.GoldFingerScore += gold;
        }

        public static void Register(Router r)
        {
            // GF1: the weekly rank (S_GFScoreList), best first, with the player's own place.
            r.Add("manager.goldHandler.onGetScoreListInfo", (s, q) =>
            {
                var p = s.Player;
                if (p == null)
                    return Json.Error(500);
                var rank = s.Server.Players.ByUid.Values.Where(x => x.GoldFingerScore > 0).OrderByDescending(x => x.GoldFingerScore).Take(Shares.Length).ToList();
                var list = new JArray(rank.Select((x, i) => new JObject
                {
                    ["uid"] = x.Uid, ["nickname"] = x.Nickname, ["vip"] = x.Vip, ["level"] = x.Level, ["avatar"] = x.Avatar, ["score"] = x.GoldFingerScore,
                    ["rewardInfo"] = new JObject { ["gold"] = Pool * Shares[i] / 100, ["jewel"] = 0, ["items"] = new JArray() }, ["index"] = i, ["percent"] = Shares[i],
                }));
                s.PushCommand("onGetScoreListInfo", new JObject { ["uid"] = p.Uid, ["rank"] = rank.IndexOf(p) + 1, ["score"] = p.GoldFingerScore, ["pool"] = Pool, ["list"] = list }, "onTableChat");
                return Json.Ok();
            });
        }
    }
}
