// Game-server stand-in: the lobby rankings (M23): gold, level, diamond and match lists of all players (the weekly list is the
// grand competition's, GrandCompetitionRoutes).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class RankRoutes
    {
        const int Size = 500;

        /// <summary>A player's score on a list: 0 gold, 1 level, 2 diamonds, 3 match (cannon multiple).</summary>
        static long Score(Player p, int type)
        {
            switch (type)
            {
                case 1: return p.Level;
                case 2: return p.Jewels;
                case 3: return p.Energy;
                default: return p.Gold;
            }
        }

        public static void Register(Router r)
        {
            // The reply names the open lists; the list itself comes as the push.
            r.Add("world.rankHandler.onGetRankList", (s, q) =>
            {
                int type = q.Value<int?>("type") ?? 0;
                var ranked = s.Server.Players.ByUid.Values.OrderByDescending(p => Score(p, type)).ThenBy(p => p.Uid).Take(Size).ToList();
                var list = new JArray(ranked.Select(p => new JObject
                {
                    ["uid"] = p.Uid, ["nickName"] = p.Nickname, ["score"] = Score(p, type), ["scoreString"] = Score(p, type).ToString(),
                    ["level"] = p.Level, ["vip"] = p.Vip, ["avatar"] = p.Avatar,
                }));
                long self = Score(s.Player, type);
                s.PushCommand("onGetRankList", new JObject
                {
                    ["rankList"] = list, ["rank"] = ranked.IndexOf(s.Player) + 1, ["score"] = self, ["scoreString"] = self.ToString(), ["type"] = type, ["process"] = 0,
                });
                var reply = Json.Ok();
                reply["rankOpenList"] = new JArray(0, 1, 2, 3, 4);
                return reply;
            });
        }
    }
}
