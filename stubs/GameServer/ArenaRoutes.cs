// Game-server stand-in: the arena (jobs M6–M10, P1–P5): its configs, the sign-up queues, private rooms and the PVP round.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The arena table (queue or private room) the player signed up to; null when none.</summary>
        public ArenaTable Arena;
        /// <summary>Score of the running PVP round (gold caught at the PVP table) and the bullets left of it.</summary>
        public long PvpScore, PvpBullets;
    }

    /// <summary>A sign-up queue or a private room, then the fight it starts.</summary>
    public class ArenaTable
    {
        public string Id;
        public JObject Config;
        public Player Master;
        public bool Private;
        public bool Started;
        public readonly List<Player> Players = new List<Player>();
        public int Count { get { return (int)Config["count"]; } }
    }

    public static class ArenaRoutes
    {
        public const int QuickType = 1, PKType = 2, PrivateType = 3;
        /// <summary>Config id the client sends when it joins a private room.</summary>
        public const int PrivateConfigId = 13;

        /// <summary>Open queues by config id and private rooms by number.</summary>
        public static readonly Dictionary<int, ArenaTable> Queues = new Dictionary<int, ArenaTable>();
        public static readonly Dictionary<string, ArenaTable> Rooms = new Dictionary<string, ArenaTable>();
        static int _nextTable = 1;
        static readonly Random Rng = new Random();

        public static int Int(JObject q, string key)
        {
            int v;
            int.TryParse(Json.Str(q, key), out v);
            return v;
        }

        static JArray AllDay()
        {
            return new JArray(new JObject { ["start"] = new JObject { ["hour"] = 0, ["min"] = 0 }, ["end"] = new JObject { ["hour"] = 23, ["min"] = 59 } });
        }

        static JObject Config(int id, int type, int classType, string name, int room, int count, int minMulti, long gold, params long[] rewards)
        {
            return new JObject
            {
                ["id"] = id, ["type"] = type, ["classType"] = classType, ["name"] = name, ["room"] = room, ["count"] = count,
                ["minMulti"] = minMulti, ["gold"] = gold, ["bulletCount"] = 0, ["timer"] = 0, ["startMulti"] = minMulti,
                ["reward"] = new JArray(rewards.Select(r => new JObject { ["id"] = 1, ["count"] = r })),
                ["openTime"] = AllDay(), ["canEnter"] = true, ["isPvP"] = false, ["vipMinJoin"] = 0, ["vipMinCreate"] = 0,
            };
        }

        /// <summary>The arena's rooms as S_PVPTabConfigItem: quick matches 1-4 (4 players), PK 5-12 (2 or 4 players in rooms 1-4), private 13.</summary>
        public static List<JObject> Configs(Settings settings)
        {
            var list = new List<JObject>
            {
                Config(1, QuickType, QuickType, "Primary", 1, 4, 1, 0, 20000, 10000, 5000),
                Config(2, QuickType, QuickType, "Middle", 2, 4, 1, 1000, 40000, 20000, 10000),
                Config(3, QuickType, QuickType, "Senior", 3, 4, 10, 10000, 400000, 200000, 100000),
                Config(4, QuickType, QuickType, "Master", 4, 4, 30, 100000, 4000000, 2000000, 1000000),
            };
            long[] fees = { 1000, 10000, 100000, 1000000 };
            for (int room = 1; room <= 4; room++)
            {
                long fee = fees[room - 1];
                list.Add(Config(3 + room * 2, PKType, PKType, "PK2-" + room, room, 2, 1, fee, fee * 19 / 10));
                list.Add(Config(4 + room * 2, PKType, PKType, "PK4-" + room, room, 4, 1, fee, fee * 3, fee * 7 / 10));
            }
            list.Add(Config(PrivateConfigId, PrivateType, 4, "Private", 1, 4, 1, 0));
            foreach (var c in list)
            {
                c["timer"] = settings.PvpRoundSeconds;
                c["bulletCount"] = settings.PvpBullets;
            }
            return list;
        }

        static JObject ConfigById(Session s, int id)
        {
            return Configs(s.Server.Settings).FirstOrDefault(c => (int)c["id"] == id);
        }

        static JObject Role(Player p, int chair, JObject config)
        {
            return new JObject
            {
                ["chairId"] = chair, ["gold"] = p.Gold, ["jewel"] = p.Jewels, ["cannonType"] = p.Cannon, ["energyCannon"] = (int)config["startMulti"],
                ["uid"] = p.Uid, ["nickName"] = p.Nickname, ["avatar"] = p.Avatar, ["level"] = p.Level, ["vip"] = p.Vip,
                ["score"] = p.PvpScore, ["bulletCount"] = p.PvpBullets, ["hitExp"] = 0, ["count"] = 0,
            };
        }

        /// <summary>The fight's table as S_Table reads it.</summary>
        public static JObject TableJson(ArenaTable t)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return new JObject
            {
                ["id"] = t.Id, ["role"] = new JArray(t.Players.Select((p, i) => Role(p, i, t.Config))), ["scene"] = 0,
                ["sceneStartTime"] = now, ["sceneElapse"] = 0, ["bullets"] = new JArray(), ["fishes"] = new JArray(),
                ["unFrozen"] = 0, ["serverTime"] = now, ["timer"] = t.Config["timer"],
            };
        }

        static void PushAll(Server server, ArenaTable t, string command, JObject body)
        {
            foreach (var p in t.Players.ToArray())
            {
                var s = server.SessionOf(p.Uid);
                if (s != null)
                    s.PushCommand(command, (JObject)body.DeepClone(), "onTableChat");
            }
        }

        static JObject RoomInfo(ArenaTable t, int chair)
        {
            var reply = Json.Ok();
            reply["hasBeen"] = false;
            reply["playerCount"] = t.Players.Count;
            reply["levelInfo"] = t.Config;
            reply["tableId"] = t.Id;
            reply["chairId"] = chair;
            reply["tableType"] = PrivateType;
            reply["masterInfo"] = t.Master.ToJson();
            reply["players"] = new JArray(t.Players.Select(p => p.ToJson()));
            return reply;
        }

        /// <summary>Takes the fee from each player, starts the fight and the round's timer.</summary>
        static void StartFight(Server server, ArenaTable t)
        {
            t.Started = true;
            Queues.Remove((int)t.Config["id"]);
            Rooms.Remove(t.Id);
            foreach (var p in t.Players)
            {
                p.Gold -= (long)t.Config["gold"];
                p.PvpScore = 0;
                p.PvpBullets = (long)t.Config["bulletCount"];
            }
            var table = TableJson(t);
            table["id"] = ArenaTableRoutes.Seat(server, t);
            PushAll(server, t, "onPvPTableStartFight", new JObject { ["table"] = table, ["timer"] = t.Config["timer"], ["levelInfo"] = t.Config });
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (server.Lock)
                    Settle(server, t);
                timer.Dispose();
            }, null, (int)t.Config["timer"] * 1000, Timeout.Infinite);
        }

        /// <summary>Ends the round: the best scores take the rewards, in order.</summary>
        public static void Settle(Server server, ArenaTable t)
        {
            var rewards = (JArray)t.Config["reward"];
            var ranked = t.Players.OrderByDescending(p => p.PvpScore).ToList();
            var list = new JArray();
            for (int i = 0; i < ranked.Count; i++)
            {
                var p = ranked[i];
                long gold = i < rewards.Count ? (long)rewards[i]["count"] : 0;
                p.Gold += gold;
                list.Add(new JObject
                {
                    ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["score"] = p.PvpScore,
                    ["reward"] = new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() },
                });
            }
            PushAll(server, t, "onPvPBalanceReward", new JObject { ["rewardList"] = list });
            foreach (var p in t.Players)
                p.Arena = null;
        }

        /// <summary>Leaves a queue or a room that has not started (the others hear onPvPPlayerLeaveQueue).</summary>
        public static void Leave(Session s)
        {
            var p = s.Player;
            var t = p == null ? null : p.Arena;
            if (t == null || t.Started)
                return;
            p.Arena = null;
            t.Players.Remove(p);
            if (t.Players.Count == 0)
            {
                Queues.Remove((int)t.Config["id"]);
                Rooms.Remove(t.Id);
                return;
            }
            if (t.Master == p)
                t.Master = t.Players[0];
            PushAll(s.Server, t, "onPvPPlayerLeaveQueue", new JObject { ["count"] = t.Players.Count, ["uid"] = p.Uid, ["masterInfo"] = t.Master.ToJson() });
        }

        public static void Register(Router r)
        {
            // M6: the arena page's three entries (quick, grand competition, PK), each open all day.
            r.Add("object.playerHandler.onGetPvPConfig", (s, q) =>
            {
                var list = new JArray();
                int[] types = { QuickType, s.Server.Settings.GrandPVPType, PKType };
                string[] names = { "Quick", "Grand", "PK" };
                for (int i = 0; i < types.Length; i++)
                    list.Add(new JObject { ["id"] = i + 1, ["type"] = types[i], ["name"] = names[i], ["vip"] = 0, ["energy"] = 0, ["openTime"] = AllDay() });
                s.PushCommand("onGetPvPConfig", new JObject { ["openConfig"] = list });
                return Json.Ok();
            });

            // M7–M9: the rooms of one arena type.
            r.Add("object.playerHandler.onGetPvPRoomConfig", (s, q) =>
            {
                int type = Int(q, "type");
                var list = new JArray(Configs(s.Server.Settings).Where(c => (int)c["type"] == type));
                s.PushCommand("onGetPvPRoomConfig", new JObject { ["tableConfig"] = list });
                return Json.Ok();
            });

            // M9: create a private room of count seats with that entry fee; its number is six digits.
            r.Add("connector.entryPrivateHandler.enter", (s, q) =>
            {
                var p = s.Player;
                if (p == null)
                    return Json.Error(1003);
                if (p.Arena != null && p.Arena.Started)
                    return Json.Error(1011);
                long money = Int(q, "money");
                int count = Int(q, "count");
                if (count != 2 && count != 4)
                    return Json.Error(1008);
                if (p.Gold < money)
                    return Json.Error(1006);
                if (p.Arena != null)
                    Leave(s);
                var config = ConfigById(s, PrivateConfigId);
                config["count"] = count;
                config["gold"] = money;
                config["reward"] = new JArray(new JObject { ["id"] = 1, ["count"] = money * count * 9 / 10 });
                string id;
                do id = Rng.Next(100000, 1000000).ToString(); while (Rooms.ContainsKey(id));
                var t = new ArenaTable { Id = id, Config = config, Master = p, Private = true };
                t.Players.Add(p);
                p.Arena = t;
                Rooms[id] = t;
                return RoomInfo(t, 0);
            });

            // M10: a room number the player may join.
            r.Add("connector.entryCheckHandler.checkPrivateEnter", (s, q) =>
            {
                ArenaTable t;
                if (!Rooms.TryGetValue(Json.Str(q, "tableId"), out t))
                    return Json.Error(1015);
                if (t.Players.Count >= t.Count)
                    return Json.Error(1008);
                if (s.Player.Gold < (long)t.Config["gold"])
                    return Json.Error(1006);
                return Json.Ok();
            });

            // P1: a player already fighting may not sign up again.
            r.Add("connector.entryCheckHandler.checkEnter", (s, q) =>
            {
                var p = s.Player;
                if (p != null && p.Arena != null && p.Arena.Started)
                    return Json.Error(1011);
                return Json.Ok();
            });

            // P1: join the queue of a quick or PK room; a full queue starts the fight.
            r.Add("connector.entryPvPTableHandler.enter", (s, q) =>
            {
                var p = s.Player;
                var config = ConfigById(s, Int(q, "level"));
                if (p == null || config == null)
                    return Json.Error(1008);
                if (p.Gold < (long)config["gold"])
                    return Json.Error(1006);
                if (p.Arena != null)
                    Leave(s);
                int id = (int)config["id"];
                ArenaTable t;
                if (!Queues.TryGetValue(id, out t))
                    Queues[id] = t = new ArenaTable { Id = "pvp" + _nextTable++, Config = config, Master = p };
                t.Players.Add(p);
                p.Arena = t;
                PushAll(s.Server, t, "onPvPPlayerEnterQueue", new JObject { ["count"] = t.Players.Count, ["playerInfo"] = p.ToJson() });
                var reply = Json.Ok();
                reply["hasBeen"] = false;
                reply["playerCount"] = t.Players.Count;
                reply["tableId"] = t.Id;
                reply["chairId"] = t.Players.Count - 1;
                reply["tableType"] = (int)config["type"];
                if (t.Players.Count >= t.Count)
                    ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(100); lock (s.Server.Lock) if (!t.Started && t.Players.Count >= t.Count) StartFight(s.Server, t); });
                return reply;
            });

            // P2: a joiner enters the private room; the others hear of him.
            r.Add("connector.entryPvPTableHandler.enterPrivate", (s, q) =>
            {
                var p = s.Player;
                ArenaTable t;
                if (!Rooms.TryGetValue(Json.Str(q, "tableId"), out t))
                    return Json.Error(11021);
                if (t.Players.Count >= t.Count)
                    return Json.Error(1008);
                if (p.Gold < (long)t.Config["gold"])
                    return Json.Error(1006);
                if (p.Arena != null && p.Arena != t)
                    Leave(s);
                if (!t.Players.Contains(p))
                {
                    t.Players.Add(p);
                    p.Arena = t;
                    PushAll(s.Server, t, "onPvPPlayerEnterQueue", new JObject { ["count"] = t.Players.Count, ["playerInfo"] = p.ToJson() });
                }
                return RoomInfo(t, t.Players.IndexOf(p));
            });

            // P2: the master starts the private room's fight once two are in.
            r.Add("table.pvpHandler.onPvPStartPrivate", (s, q) =>
            {
                var t = s.Player == null ? null : s.Player.Arena;
                if (t == null || !t.Private || t.Started)
                    return Json.Error(11001);
                if (t.Master != s.Player || t.Players.Count < 2)
                    return Json.Error(11020);
                StartFight(s.Server, t);
                return Json.Ok();
            });

            // P3 (and leaving a table): out of the queue or room.
            r.Add("table.tableHandler.onLeaveTable", (s, q) =>
            {
                Leave(s);
                if (s.Player != null)
                    TableRoutes.Leave(s.Server, s.Player);
                return Json.Ok();
            });
        }
    }
}
