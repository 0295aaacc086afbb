// Game-server stand-in: the fishing tables (G1-G22; the leave route is ArenaRoutes' onLeaveTable, the bag BagRoutes', the
// quick-pay offer ProfileRoutes'): seats, fish waves on paths, fire, hits and catches by the fish's
// multiplier, skills, cannon multiplier/unlock/skin, bankruptcy relief, chat, lucky draw, golden pool, tasks, level-up, leave.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Settings
    {
        /// <summary>Milliseconds between two fish waves of a table.</summary>
        public int FishWaveMs = 4000;
        /// <summary>Fish in one wave.</summary>
        public int FishPerWave = 4;
        /// <summary>A fish is caught once hits × CatchFactor reach its multiplier (1: a 5× fish takes 5 hits; 100: every hit catches).</summary>
        public int CatchFactor = 1;
        /// <summary>Gold of one bankruptcy relief.</summary>
        public long BrokenSafeReward = 1000;
        /// <summary>Fish a table's task asks for, and its gold reward.</summary>
        public int TaskFishCount = 5;
        public long TaskReward = 500;
        /// <summary>Milliseconds at a table before the anti-addiction time notice (0: never).</summary>
        public int PlcTimeTipsMs = 0;
        /// <summary>The table's onChairFire pushes are lost on the way (a bad network: the client's bullet check, G22).</summary>
        public bool LoseFirePushes = false;
    }

    public partial class Player
    {
        public Table Table;
        public int Chair;
        /// <summary>The cannon multiplier level in use (Energy is the highest unlocked).</summary>
        public int CurrentEnergy = 1;
        public int TaskCount;
        public int LuckDrawPoints;
        public long TableStart;
        /// <summary>The client ids of the shots the server took (checkBullet finds them).</summary>
        public readonly HashSet<string> FiredBullets = new HashSet<string>();
        /// <summary>When the crazy skill ends (unix ms): the shots fired before are crazy bullets.</summary>
        public long CrazyEnds;
    }

    public class Table
    {
        public string Id;
        public int RoomType;
        public readonly Player[] Chairs = new Player[4];
        public readonly Dictionary<int, JObject> Fishes = new Dictionary<int, JObject>();
        public readonly Dictionary<int, int> Hits = new Dictionary<int, int>();
        public int NextFish = 1;
        public long NextBullet = 1;
        public long UnFrozen;
        public Timer Timer;
        public IEnumerable<Player> Seated { get { return Chairs.Where(p => p != null); } }
    }

    public static class TableRoutes
    {
        /// <summary>Fish type → multiplier and speed (track points a second), as Resources/Config/FishConfig holds them.</summary>
        public static readonly Dictionary<int, int> FishPrice = new Dictionary<int, int> { { 1, 2 }, { 2, 5 }, { 4, 10 }, { 5, 20 }, { 6, 50 } };
        static readonly Dictionary<int, float> FishSpeed = new Dictionary<int, float> { { 1, 3f }, { 2, 3f }, { 4, 2.5f }, { 5, 2f }, { 6, 1.5f } };
        /// <summary>Path ids of Resources/Config/PathConfig, each 41 points long.</summary>
        static readonly int[] Paths = { 1, 2, 3, 4 };
        const int PathPoints = 41;
        /// <summary>Cannon multiplier level → (multiplier, diamonds to unlock), as Resources/Config/CannonConfig/cannonMulti.</summary>
        public static readonly int[] Multi = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 60, 70, 80, 90, 100, 150, 200, 300, 500, 1000 };
        public static int UnlockJewels(int level) { return 5 * level; }
        /// <summary>Skill item id → diamonds when the bag has none (Resources/Config/itemTemplate).</summary>
        static readonly int[] SkillPrice = { 0, 10, 10, 20, 30, 20, 30, 10 };
        static readonly List<Table> Tables = new List<Table>();
        static readonly Random Rnd = new Random();

        public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }

        public static JObject Role(Player p)
        {
            return BoomParkRoutes.Role(p, new JObject
            {
                ["chairId"] = p.Chair, ["gold"] = p.Gold, ["jewel"] = p.Jewels, ["cannonType"] = p.Cannon, ["energyCannon"] = p.CurrentEnergy,
                ["uid"] = p.Uid, ["nickName"] = p.Nickname, ["avatar"] = p.Avatar, ["level"] = p.Level, ["vip"] = p.Vip,
                ["score"] = p.RankScore, ["bulletCount"] = p.RankBullets, ["hitExp"] = 0, ["count"] = 0,
            });
        }

        static JObject TableJson(Table t)
        {
            return new JObject
            {
                ["id"] = t.Id, ["role"] = new JArray(t.Seated.Select(Role)), ["scene"] = 0, ["bullets"] = new JArray(),
                ["fishes"] = new JArray(t.Fishes.Values), ["unFrozen"] = t.UnFrozen, ["serverTime"] = Now, ["timer"] = 0,
                ["rewardLine"] = new JArray(), ["roleMulti"] = new JArray(), ["bombFish"] = new JArray(),
            };
        }

        /// <summary>A push on onTableChat to everyone at the table.</summary>
        public static void Broadcast(Server server, Table t, string command, JObject body)
        {
            body["command"] = command;
            foreach (var p in t.Seated)
                server.PushToPlayer(p.Uid, "onTableChat", (JObject)body.DeepClone());
        }

        static void Tell(Session s, string command, JObject body)
        {
            s.PushCommand(command, body, "onTableChat");
        }

        public static JObject Enter(Session s, int roomType, Table at = null)
        {
            var p = s.Player;
            if (p == null)
                return Json.Error(500, "not entered");
            if (p.Table != null)
                Leave(s.Server, p);
            // Players gone from the server leave before a seat is chosen.
            foreach (var gone in Tables.SelectMany(x => x.Seated).Where(o => s.Server.SessionOf(o.Uid) == null).ToList())
                Leave(s.Server, gone);
            var t = at ?? Tables.FirstOrDefault(x => x.RoomType == roomType && x.Seated.Count() < 4);
            if (t == null)
            {
                t = new Table { Id = "table-" + roomType + "-" + Guid.NewGuid().ToString("N").Substring(0, 6), RoomType = roomType };
                Tables.Add(t);
                var server = s.Server;
                t.Timer = new Timer(_ => { lock (server.Lock) Tick(server, t); }, null, 0, Math.Max(50, server.Settings.FishWaveMs));
            }
            p.Chair = Array.IndexOf(t.Chairs, null);
            t.Chairs[p.Chair] = p;
            p.Table = t;
            GrandTableRoutes.Seated(s.Server, p);
            BoomParkRoutes.Seated(s.Server, p);
            p.TableStart = Now;
            p.CurrentEnergy = (int)Math.Min(p.Energy, Multi.Length - 1);
            foreach (var other in t.Seated.Where(o => o != p))
                s.Server.PushToPlayer(other.Uid, "onTableChat", new JObject { ["command"] = "onSitDownChair", ["role"] = Role(p) });
            var reply = Json.Ok();
            reply["table"] = TableJson(t);
            reply["chairId"] = p.Chair;
            // The table's fishing task (G19) and the role's refresh (which sets the skill buttons against the VIP level) arrive once the player sits.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(200);
                lock (s.Server.Lock)
                    if (p.Table == t)
                    {
                        Tell(s, "onSendPlayerQuest", Quest(s.Server, p));
                        Tell(s, "onRefreshRole", new JObject { ["chairId"] = p.Chair, ["role"] = Role(p), ["modifyMoney"] = 0, ["modifyJewel"] = 0 });
                    }
            });
            return reply;
        }

        /// <summary>The table's fishing task as S_PlayerQuestInfo: catch TaskFishCount fish for TaskReward gold.</summary>
        static JObject Quest(Server server, Player p)
        {
            return new JObject
            {
                ["quest"] = new JObject
                {
                    ["id"] = 1, ["countArray"] = new JArray(p.TaskCount), ["requestArray"] = new JArray(server.Settings.TaskFishCount), ["requestType"] = new JArray(0),
                    ["type"] = 1, ["timer"] = 300, ["name"] = "渔场大亨", ["content"] = "捕获任意鱼",
                    ["lootInfo"] = new JObject { ["gold"] = server.Settings.TaskReward, ["jewel"] = 0, ["items"] = new JArray() },
                },
            };
        }

        /// <summary>The player leaves the table (ArenaRoutes' onLeaveTable calls this too).</summary>
        public static void Leave(Server server, Player p)
        {
            var t = p.Table;
            if (t == null)
                return;
            t.Chairs[p.Chair] = null;
            p.Table = null;
            p.FiredBullets.Clear();
            Broadcast(server, t, "onLeaveUpChair", new JObject { ["chairId"] = p.Chair, ["uid"] = p.Uid });
            if (!t.Seated.Any())
            {
                t.Timer.Dispose();
                Tables.Remove(t);
            }
        }

        /// <summary>A wave: players gone from the server leave; fish past their path leave; new fish swim in.</summary>
        static void Tick(Server server, Table t)
        {
            foreach (var p in t.Seated.ToArray())
                if (server.SessionOf(p.Uid) == null)
                    Leave(server, p);
            if (!Tables.Contains(t))
                return;
            long now = Now;
            foreach (var id in t.Fishes.Where(f => now > (long)f.Value["createTime"] + PathPoints / (float)f.Value["moveSpeed"] * 1000).Select(f => f.Key).ToList())
                t.Fishes.Remove(id);
            var fishes = new JArray();
            var types = FishPrice.Keys.ToArray();
            for (int i = 0; i < server.Settings.FishPerWave; i++)
            {
                int type = types[Rnd.Next(types.Length)];
                var fish = NewFish(t, type, Paths[Rnd.Next(Paths.Length)], now, i * 600);
                fishes.Add(fish);
            }
            Broadcast(server, t, "onTableSendFish", new JObject { ["tableId"] = t.Id, ["fishes"] = fishes });
            if (server.Settings.PlcTimeTipsMs > 0)
                foreach (var p in t.Seated)
                    if (p.TableStart > 0 && now - p.TableStart >= server.Settings.PlcTimeTipsMs)
                    {
                        p.TableStart = 0;
                        server.PushToPlayer(p.Uid, "onTableChat", new JObject { ["command"] = "onPlcTimeTips", ["onChaireFlag"] = false, ["playTime"] = server.Settings.PlcTimeTipsMs / 1000 });
                    }
        }

        public static JObject NewFish(Table t, int type, int path, long createTime, long delay)
        {
            var fish = new JObject
            {
                ["Id"] = t.NextFish++, ["moveSpeed"] = FishSpeed[type], ["createTime"] = createTime, ["pathId"] = path, ["pathDelay"] = delay,
                ["pathOffset"] = new JObject { ["x"] = 0, ["y"] = Rnd.Next(-40, 40) }, ["type"] = type, ["specialType"] = 0,
                ["startDuration"] = 0, ["endDuration"] = 0, ["isPSR"] = GoldFingerFrogRoutes.Mark(t, type), ["isSummon"] = false,
            };
            t.Fishes[(int)fish["Id"]] = fish;
            return fish;
        }

        /// <summary>The catch: the fish leaves, the chair gets multiplier × cannon multiple, exp and the task count rise.</summary>
        static JObject Catch(Server server, Player p, int fishId, ulong bulletId, int multi, int hitType = 0)
        {
            var fish = p.Table.Fishes[fishId];
            p.Table.Fishes.Remove(fishId);
            p.Table.Hits.Remove(fishId);
            int price = FishPrice[(int)fish["type"]];
            p.Gold += (long)price * multi;
            p.PvpScore += (long)price * multi;
            GrandTableRoutes.Scored(server, p, (long)price * multi);
            TaskRoutes.StartDay(p);
            p.FishCaughtToday++;
            p.Exp += price * multi;
            if (p.Exp >= p.NextExp)
            {
                p.Exp -= p.NextExp;
                p.Level++;
                p.Gold += 100L * p.Level;
                Broadcast(server, p.Table, "onChairLevelUp", new JObject
                {
                    ["uid"] = p.Uid, ["cid"] = p.Chair, ["level"] = p.Level,
                    ["reward"] = new JObject { ["gold"] = 100L * p.Level, ["jewel"] = 0, ["items"] = new JArray() },
                });
            }
            var session = server.SessionOf(p.Uid);
            if (session != null && p.TaskCount < server.Settings.TaskFishCount)
            {
                p.TaskCount++;
                Tell(session, "onPlayerQuestUpdate", Quest(server, p));
                if (p.TaskCount == server.Settings.TaskFishCount)
                {
                    p.Gold += server.Settings.TaskReward;
                    Tell(session, "onPlayerQuestReward", new JObject { ["uid"] = p.Uid, ["lootInfo"] = Quest(server, p)["quest"]["lootInfo"] });
                }
            }
            p.LuckDrawPoints += price;
            var caught = new JObject
            {
                ["id"] = fishId, ["fishPrice"] = price * multi, ["hitType"] = hitType, ["chairId"] = p.Chair, ["bulletID"] = bulletId,
                ["isdrop"] = false, ["isPSR"] = false, ["hitExp"] = price, ["hitExpTotal"] = p.Exp, ["hitReward"] = 0, ["fishScore"] = 0,
            };
            GoldFingerFrogRoutes.Dropped(p, (int)fish["type"], caught);
            return caught;
        }

        static void Caught(Server server, Player p, JArray caught)
        {
            if (caught.Count > 0)
                Broadcast(server, p.Table, "onChairCatchFish", new JObject { ["catchFish"] = caught, ["money"] = p.Gold, ["bulletCount"] = p.RankBullets, ["score"] = p.RankScore, ["highestScore"] = 0 });
        }

        static int[] Ids(JObject q, string key)
        {
            var text = Json.Str(q, key);
            return string.IsNullOrEmpty(text) ? new int[0] : JArray.Parse(text).Select(x => (int)x).ToArray();
        }

        public static void Register(Router r)
        {
            r.Add("connector.entryTableHandler.enter", (s, q) => Enter(s, (int?)q["enterType"] ?? 1));
            r.Add("connector.entryTrackTableHandler.enter", (s, q) =>
            {
                // M52: the player sits at his friend's own table.
                var friend = s.Server.Players.Get((int?)q["uid"] ?? 0);
                if (friend == null || friend.Table == null)
                    return Json.Error(11007, "friend not at a table");
                if (friend.Table.Seated.Count() >= 4)
                    return Json.Error(1008, "the friend's table is full");
                return Enter(s, friend.Table.RoomType, friend.Table);
            });

            r.Add("table.tableHandler.onTableChairFire", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004, "not at a table");
                // The client's bullet ids count down from the top of ulong: they go back as the string they came in.
                string clientId = Json.Str(q, "bulletId");
                int cost = Multi[p.CurrentEnergy];
                // A shot at the grand table needs a bullet of the round left (11016), as the client's count may be behind.
                bool noBullet = p.Table.RoomType == s.Server.Settings.GrandPVPType && p.RankBullets <= 0;
                // A PVP fighter's shot needs a bullet of the fight (11003 at the arena's table, as the client reads it there).
                bool fight = ArenaTableRoutes.Fighting(p);
                if (p.Gold < cost || noBullet || (fight && p.PvpBullets <= 0))
                {
                    var error = noBullet ? Json.Error(11016, "no bullets left") : Json.Error(11003, "not enough gold");
                    error["chairId"] = p.Chair;
                    error["bulletId"] = clientId;
                    return error;
                }
                p.Gold -= cost;
                GrandTableRoutes.Fired(s.Server, p);
                if (fight)
                    p.PvpBullets--;
                p.FiredBullets.Add(clientId);
                var bullet = new JObject
                {
                    ["chairId"] = p.Chair, ["cannonType"] = p.Cannon, ["energyCannon"] = p.CurrentEnergy, ["Id"] = p.Table.NextBullet++,
                    ["speedMulti"] = 1, ["createTime"] = Now, ["rotation"] = (float?)q["Angle"] ?? 0, ["position"] = new JObject { ["x"] = 0, ["y"] = 0 },
                    ["targetId"] = (int?)q["targetId"] ?? 0, ["type"] = Now < p.CrazyEnds ? 1 : 0, ["bulletId"] = clientId, ["hitRewardType"] = 0,
                };
                if (!s.Server.Settings.LoseFirePushes)
                    Broadcast(s.Server, p.Table, "onChairFire", new JObject { ["sendBullet"] = bullet, ["money"] = fight ? p.PvpBullets : p.Gold, ["bulletCount"] = p.RankBullets });
                var reply = Json.Ok();
                reply["chairId"] = p.Chair;
                reply["bulletId"] = clientId;
                return reply;
            });

            r.Add("table.tableHandler.onBulletHitOnFish", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004);
                var caught = new JArray();
                foreach (int id in Ids(q, "TargetIds").Concat(Ids(q, "BombIds")).Distinct())
                {
                    JObject fish;
                    if (!p.Table.Fishes.TryGetValue(id, out fish))
                        continue;
                    int hits;
                    p.Table.Hits.TryGetValue(id, out hits);
                    p.Table.Hits[id] = ++hits;
                    if (hits * s.Server.Settings.CatchFactor >= FishPrice[(int)fish["type"]])
                        caught.Add(Catch(s.Server, p, id, (ulong?)q["BulletId"] ?? 0, Multi[p.CurrentEnergy]));
                }
                Caught(s.Server, p, caught);
                return null;
            });

            r.Add("table.tableHandler.checkTime", (s, q) => new JObject { ["error"] = false, ["code"] = 200, ["clientTime"] = q["time"], ["serverTime"] = Now });
            // A shot the server took answers ok (the client drops its copy); one it never got answers 11005 (the client waits on).
            r.Add("table.tableHandler.checkBullet", (s, q) =>
            {
                var reply = s.Player.FiredBullets.Contains(Json.Str(q, "clientId")) ? Json.Ok() : Json.Error(11005, "no such bullet");
                reply["clientId"] = q["clientId"];
                return reply;
            });
            r.Add("table.tableHandler.checkMoney", (s, q) =>
            {
                var reply = Json.Ok();
                reply["money"] = s.Player.Gold;
                reply["brokenSafe"] = s.Player.Gold == 0;
                return reply;
            });

            r.Add("table.tableHandler.onChairChangeCannon", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004);
                if (p.Table.RoomType == BoomParkRoutes.RoomType)
                    return BoomParkRoutes.ChangeBomb(s.Server, p, p.BombType);
                int type = (int?)q["Type"] ?? p.Cannon, energy = (int?)q["Energy"] ?? p.CurrentEnergy;
                if (energy < 0 || energy > p.Energy)
                    return Json.Error(11010, "multiple locked");
                if (type != p.Cannon && p.Vip < type)
                    return Json.Error(11011, "cannon needs VIP");
                p.Cannon = type;
                p.CurrentEnergy = energy;
                Broadcast(s.Server, p.Table, "onChairChangeCannon", new JObject { ["chairId"] = p.Chair, ["cannonType"] = type, ["energyCannon"] = energy });
                return null;
            });

            r.Add("object.playerHandler.onUnlockEnergy", (s, q) =>
            {
                var p = s.Player;
                int next = (int)p.Energy + 1;
                if (next >= Multi.Length)
                    return Json.Error(11012, "top multiple");
                if (p.Jewels < UnlockJewels(next))
                    return Json.Error(9019, "钻石不足");
                p.Jewels -= UnlockJewels(next);
                p.Energy = next;
                p.CurrentEnergy = next;
                long reward = 100L * next;
                p.Gold += reward;
                var body = new JObject { ["modify"] = UnlockJewels(next), ["jewel"] = p.Jewels, ["reward"] = reward, ["money"] = p.Gold, ["energy"] = next, ["chairId"] = p.Chair };
                if (p.Table != null)
                    Broadcast(s.Server, p.Table, "onUnlockEnergy", body);
                return null;
            });

            r.Add("table.tableHandler.onTableChairUseItem", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004);
                int type = (int?)q["Type"] ?? 0;
                if (BoomParkRoutes.IsBomb(type))
                    return BoomParkRoutes.UseBomb(s.Server, p, q);
                if (type < 1 || type > 6)
                    return Json.Error(11013, "no such skill");
                int have;
                BagRoutes.BagOf(p).TryGetValue(type, out have);
                if (have > 0)
                    p.Bag[type] = have - 1;
                else if (p.Jewels >= SkillPrice[type])
                    p.Jewels -= SkillPrice[type];
                else
                    return Json.Error(9019, "钻石不足");
                long now = Now, end = now + 10000;
                var t = p.Table;
                switch (type)
                {
                    case 1:
                        Broadcast(s.Server, t, "onTableLockFish", new JObject { ["chairId"] = p.Chair, ["LockTime"] = now, ["endTime"] = end, ["jewel"] = p.Jewels });
                        break;
                    case 2:
                        t.UnFrozen = end;
                        Broadcast(s.Server, t, "onTableFrozen", new JObject { ["chairId"] = p.Chair, ["FrozenTime"] = now, ["endTime"] = end, ["jewel"] = p.Jewels });
                        break;
                    case 3:
                        int path = Paths[Rnd.Next(Paths.Length)];
                        var fish = NewFish(t, 6, path, now, 0);
                        Broadcast(s.Server, t, "onTableChairSummon", new JObject { ["SummonTime"] = now, ["chairId"] = p.Chair, ["fishType"] = 6, ["fishCreateTime"] = now, ["fishPathId"] = path, ["jewel"] = p.Jewels, ["speedMulti"] = 1 });
                        Broadcast(s.Server, t, "onTableSendFish", new JObject { ["tableId"] = t.Id, ["fishes"] = new JArray(fish) });
                        break;
                    case 4:
                        float x = (float?)q["x"] ?? 0, y = (float?)q["y"] ?? 0;
                        Broadcast(s.Server, t, "onTableChairBomb", new JObject { ["BombTime"] = now, ["chairId"] = p.Chair, ["position"] = new JObject { ["x"] = x, ["y"] = y }, ["jewel"] = p.Jewels, ["multi"] = Multi[p.CurrentEnergy] });
                        break;
                    case 5:
                        p.CrazyEnds = end;
                        Broadcast(s.Server, t, "onTableCrazy", new JObject { ["chairId"] = p.Chair, ["CrazyTime"] = now, ["endTime"] = end, ["jewel"] = p.Jewels });
                        break;
                    case 6:
                        int target = (int?)q["targetId"] ?? 0;
                        // GoldFingerControl takes endTime as the length of its next cooldown, not as a time.
                        Broadcast(s.Server, t, "onTableChairFinger", new JObject { ["chairId"] = p.Chair, ["FingerTime"] = now, ["targetId"] = target, ["jewel"] = p.Jewels, ["endTime"] = end - now });
                        if (t.Fishes.ContainsKey(target))
                            Caught(s.Server, p, new JArray(Catch(s.Server, p, target, 0, Multi[p.CurrentEnergy])));
                        break;
                }
                return null;
            });

            r.Add("table.tableHandler.onBrokenSafe", (s, q) =>
            {
                var p = s.Player;
                if (p.Gold > 0)
                    return Json.Error(11014, "not bankrupt");
                p.Gold += s.Server.Settings.BrokenSafeReward;
                if (p.Table != null)
                    Broadcast(s.Server, p.Table, "onBrokenSafe", new JObject { ["reward"] = s.Server.Settings.BrokenSafeReward, ["chairId"] = p.Chair });
                return null;
            });

            r.Add("table.tableHandler.onTableMsgChat", (s, q) =>
            {
                var p = s.Player;
                if (p == null || p.Table == null)
                    return Json.Error(11004);
                Broadcast(s.Server, p.Table, "onTableMsgChat", new JObject { ["chairId"] = p.Chair, ["massage"] = Json.Str(q, "Massage"), ["dialogBox"] = q["dialogBox"] });
                var reply = Json.Ok();
                reply["message"] = Json.Str(q, "Massage");
                return reply;
            });

            // The lucky draw (G10): points from the fish caught; a draw needs LuckDrawCount bonus fish of LuckDrawCost points.
            r.Add("table.tableHandler.onGetLuckDraw", (s, q) =>
            {
                s.PushCommand("onGetLuckDraw", LuckDraw(s.Player));
                return null;
            });
            r.Add("table.tableHandler.onUseLuckDraw", (s, q) =>
            {
                var p = s.Player;
                int tier = ((int?)q["Type"] ?? 0) - 1;
                long pool = GoldenPool(p);
                if (tier < 0 || tier >= LuckDrawTiers.Length || p.LuckDrawPoints / LuckDrawCost < LuckDrawCount || pool < LuckDrawTiers[tier])
                    return Json.Error(11015, "not enough points");
                p.LuckDrawPoints = 0;
                int index = Rnd.Next(LuckDrawGold.Length);
                p.Gold += LuckDrawGold[index] * (tier + 1);
                s.PushCommand("onUseLuckDraw", new JObject { ["uid"] = p.Uid, ["index"] = index, ["money"] = p.Gold, ["jewel"] = p.Jewels });
                return null;
            });

            r.Add("table.tableHandler.onGetGoldenInfo", (s, q) =>
            {
                s.PushCommand("onGetGoldenInfo", new JObject { ["pool"] = GoldenPool(s.Player), ["count"] = s.Player.LuckDrawPoints / LuckDrawCost });
                return null;
            });

            r.Add("object.playerHandler.onRecommendExit", (s, q) =>
            {
                var reply = Json.Ok();
                reply["recommendGames"] = new JArray();
                return reply;
            });
        }

        /// <summary>The gold pool of the lucky draw and the golden tickets: ten a point of the fish caught.</summary>
        public static long GoldenPool(Player p) { return p.LuckDrawPoints * 10L; }

        /// <summary>Points a bonus fish; bonus fish a draw needs (the ticket drawer counts to 5).</summary>
        const int LuckDrawCost = 20, LuckDrawCount = 5;
        /// <summary>The six tiers' lowest pools (a tier reaches to the next one's), and a tier-one draw's gold rewards (tier n pays n times).</summary>
        public static readonly long[] LuckDrawTiers = { 6, 2000, 5000, 10000, 20000, 50000 };
        public static readonly long[] LuckDrawGold = { 200, 500, 1000, 2000, 5000, 10000 };

        /// <summary>The lucky draw page as S_LuckDrawInfo: the tiers with their gold rewards, the pool and the bonus fish.</summary>
        static JObject LuckDraw(Player p)
        {
            var list = new JArray(LuckDrawTiers.Select((min, t) => new JObject
            {
                ["id"] = t + 1, ["name"] = "tier " + (t + 1), ["minCount"] = LuckDrawCount, ["minGold"] = min,
                ["maxGold"] = t + 1 < LuckDrawTiers.Length ? LuckDrawTiers[t + 1] - 1 : int.MaxValue,
                ["rewardInfo"] = new JArray(LuckDrawGold.Select(g => new JObject { ["type"] = 0, ["id"] = 1, ["count"] = g * (t + 1) })),
            }));
            return new JObject { ["list"] = list, ["pool"] = GoldenPool(p), ["count"] = p.LuckDrawPoints / LuckDrawCost };
        }
    }
}
