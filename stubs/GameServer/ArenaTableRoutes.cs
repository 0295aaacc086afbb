// Game-server stand-in: the PVP round at the table (P4, P5): the fighters sit at one fishing table, their catches raise
// their round score, and the rank board polls the scores and the time left.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>When the running PVP round ends (unix ms).</summary>
        public long PvpEnds;
        /// <summary>The fight whose table the player sits at; its rank board answers until he leaves the table.</summary>
        public ArenaTable Fight;
    }

    public static class ArenaTableRoutes
    {
        static int _nextRoom = 1000;

        /// <summary>Whether the player fights a PVP round (his shots take its bullets).</summary>
        public static bool Fighting(Player p) { return p.Arena != null && p.Arena.Started; }

        /// <summary>The fight starts: its players sit at a fishing table of their own, in sign-up order; returns its id.</summary>
        public static string Seat(Server server, ArenaTable t)
        {
            int room = _nextRoom++;
            long ends = TableRoutes.Now + (int)t.Config["timer"] * 1000L;
            string id = t.Id;
            foreach (var p in t.Players)
            {
                p.PvpEnds = ends;
                p.Fight = t;
                var s = server.SessionOf(p.Uid);
                if (s != null)
                    id = (string)TableRoutes.Enter(s, room)["table"]["id"];
            }
            return id;
        }

        public static void Register(Router r)
        {
            // P4: the round's scores, best first, and the milliseconds left.
            r.Add("table.tableHandler.onGetPlayerCheckRank", (s, q) =>
            {
                var t = s.Player == null || s.Player.Table == null ? null : s.Player.Fight;
                if (t == null)
                    return Json.Error(11001);
                var list = new JArray(t.Players.OrderByDescending(p => p.PvpScore).Select((p, i) => new JObject
                {
                    ["uid"] = p.Uid, ["chairId"] = t.Players.IndexOf(p), ["score"] = p.PvpScore, ["nickname"] = p.Nickname,
                    ["bullet"] = p.PvpBullets, ["rank"] = i + 1,
                }));
                s.PushCommand("onGetPlayerCheckRank", new JObject { ["rankList"] = list, ["timer"] = Math.Max(0, s.Player.PvpEnds - TableRoutes.Now) }, "onTableChat");
                return Json.Ok();
            });
        }
    }
}
