// Game-server stand-in: the bull-fight table (miniBull): seats, doors and bets, the banker queue and its followers,
// rounds on a timer (onGameStart, onGameBalance on onBullChat), trend, rank, red packets, chat and the two heroes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Bull-fight winnings of all rounds (the rank list's score).</summary>
        public long BullWin;
    }

    public partial class Settings
    {
        /// <summary>Bull fight: the table opens with stand-in players (no client): a banker, one in chair 2 and the "hit" hero.</summary>
        public bool BullGuests;
    }

    public static class BullFightRoutes
    {
        static readonly string[] Faces = { "无牛", "牛一", "牛二", "牛三", "牛四", "牛五", "牛六", "牛七", "牛八", "牛九", "牛牛" };
        public static readonly long[] RedPacketAmounts = { 1000, 5000, 10000 };
        const int NoSeatChair = 9, RedPacketShares = 5;

        class Packet { public long Left; public int Count; public HashSet<int> Grabbed = new HashSet<int>(); }

        static Server server;
        static Timer timer;
        static readonly Random random = new Random();
        /// <summary>The cards a round deals, five a hand: the banker's, then the four doors'.</summary>
        public static Func<List<int>> Deck = () => Enumerable.Range(0, 52).OrderBy(_ => random.Next()).ToList();
        static string status = "rest";
        static DateTime phaseEnd = DateTime.UtcNow;
        static readonly int[] chairs = new int[9];
        static readonly long[] tableMulti = new long[4];
        static readonly Dictionary<int, long[]> bets = new Dictionary<int, long[]>();
        static readonly List<int> room = new List<int>();
        static readonly List<KeyValuePair<int, long>> queue = new List<KeyValuePair<int, long>>();
        static long bankerStake;
        static readonly Dictionary<int, long> follow = new Dictionary<int, long>();
        static readonly List<List<bool>> outCome = new List<List<bool>>();
        static long pool = 1000000;
        static readonly Dictionary<int, Packet> packets = new Dictionary<int, Packet>();
        static int nextPacket = 1;
        static int hitHero, scoHero;

        static Player P(int uid) { return server.Players.Get(uid); }

        static JObject Role(int uid, int chair, long money = -1)
        {
            var p = P(uid);
            return new JObject
            {
                ["chairId"] = chair, ["uid"] = uid, ["money"] = money < 0 ? p.Gold : money, ["nickName"] = p.Nickname,
                ["avatar"] = "", ["level"] = p.Level, ["vip"] = p.Vip,
            };
        }

        static int ChairOf(int uid)
        {
            for (int c = 0; c < chairs.Length; c++)
                if (chairs[c] == uid && uid != 0)
                    return c;
            return NoSeatChair;
        }

        static void Push(string command, JObject body)
        {
            body["command"] = command;
            foreach (var uid in room.ToArray())
                server.PushToPlayer(uid, "onBullChat", body);
        }

        static long Left() { return Math.Max(0, (long)(phaseEnd - DateTime.UtcNow).TotalMilliseconds); }

        /// <summary>Starts the rounds the first time a player enters.</summary>
        static void Open(Server s)
        {
            if (server != null)
                return;
            server = s;
            Next("rest", s.Settings.BullRestMs);
            if (s.Settings.BullGuests)
            {
                var banker = s.Players.Create("", "", "BullBanker", s.Settings);
                banker.Gold = 1000000;
                Seat(s, banker, 0, 500000);
                Seat(s, s.Players.Create("", "", "BullGuest", s.Settings), 2);
                Seat(s, s.Players.Create("", "", "BullHero", s.Settings), 1);
            }
            timer = new Timer(_ => { lock (server.Lock) try { Tick(); } catch (Exception e) { server.Fail("bull fight: " + e); } }, null, 100, 100);
        }

        static void Next(string state, int ms)
        {
            status = state;
            phaseEnd = DateTime.UtcNow.AddMilliseconds(ms);
        }

        static void Tick()
        {
            if (DateTime.UtcNow < phaseEnd)
                return;
            if (status == "gameStart")
                Balance();
            else
                Start();
        }

        static void Start()
        {
            Array.Clear(tableMulti, 0, 4);
            bets.Clear();
            follow.Clear();
            if (chairs[0] == 0 && queue.Count > 0)
            {
                chairs[0] = queue[0].Key;
                bankerStake = queue[0].Value;
                queue.RemoveAt(0);
                Push("onSitDownChair", new JObject { ["role"] = Role(chairs[0], 0, bankerStake) });
            }
            Next("gameStart", server.Settings.BullBetMs);
            Push("onGameStart", new JObject { ["timer"] = server.Settings.BullBetMs, ["status"] = status, ["pool"] = pool });
        }

        /// <summary>A bull hand: 5 cards 0..51; the type is 0 (no bull) to 10 (bull-bull).</summary>
        static int Type(List<int> cards)
        {
            var points = cards.Select(c => Math.Min(c % 13 + 1, 10)).ToArray();
            int sum = points.Sum();
            for (int a = 0; a < 5; a++)
                for (int b = a + 1; b < 5; b++)
                    for (int c = b + 1; c < 5; c++)
                        if ((points[a] + points[b] + points[c]) % 10 == 0)
                        {
                            int rest = (sum - points[a] - points[b] - points[c]) % 10;
                            return rest == 0 ? 10 : rest;
                        }
            return 0;
        }

        public static int Multi(int type) { return type == 10 ? 3 : type >= 7 ? 2 : 1; }

        static void Balance()
        {
            var deck = Deck();
            var hands = Enumerable.Range(0, 5).Select(i => deck.GetRange(i * 5, 5)).ToList();
            var types = hands.Select(Type).ToList();
            var faces = new JArray();
            for (int i = 0; i < 5; i++)
                faces.Add(new JObject { ["face"] = Faces[types[i]], ["card"] = new JArray(hands[i]), ["type"] = types[i], ["multi"] = Multi(types[i]) });
            // A door wins over the banker with a higher type, or the same type and the higher top card.
            var wins = new List<bool>();
            for (int d = 0; d < 4; d++)
                wins.Add(types[d + 1] > types[0] || (types[d + 1] == types[0] && hands[d + 1].Max(c => c % 13 * 4 + c / 13) > hands[0].Max(c => c % 13 * 4 + c / 13)));
            outCome.Add(wins);
            if (outCome.Count > 10)
                outCome.RemoveAt(0);

            var scene = Enumerable.Range(0, 10).Select(_ => new long[4]).ToList();
            var balances = new List<JObject>();
            long bankerNet = 0, bestCoin = 0;
            int best = 0;
            foreach (var pair in bets)
            {
                var p = P(pair.Key);
                long back = 0, coin = 0;
                int row = ChairOf(pair.Key);
                for (int d = 0; d < 4; d++)
                {
                    long bet = pair.Value[d];
                    // A door is paid by its own hand's multiple and pays by the banker's.
                    long net = wins[d] ? bet * Multi(types[d + 1]) : -bet * Multi(types[0]);
                    back += bet + net;
                    coin += net;
                    scene[row][d] += net;
                    scene[0][d] -= net;
                }
                // What a loss takes beyond the stakes comes out of the player's gold, as far as it goes.
                long unpaid = Math.Min(0, p.Gold + back);
                back -= unpaid;
                coin -= unpaid;
                bankerNet -= coin;
                p.Gold += back;
                p.BullWin += coin;
                if (coin > bestCoin)
                {
                    bestCoin = coin;
                    best = p.Uid;
                }
                balances.Add(new JObject { ["uid"] = p.Uid, ["coin"] = coin, ["multi"] = pair.Value.Sum(), ["frozen"] = 0, ["modify"] = back, ["money"] = p.Gold, ["reward"] = 0, ["bankerMoney"] = 0 });
            }
            if (chairs[0] != 0)
            {
                // A player banker (and those who follow him) wins what the doors lose and pays what they win.
                long stake = bankerStake + follow.Values.Sum();
                foreach (var f in follow)
                {
                    var fp = P(f.Key);
                    long share = stake > 0 ? bankerNet * f.Value / stake : 0;
                    fp.Gold += f.Value + share;
                    balances.Add(new JObject { ["uid"] = f.Key, ["coin"] = share, ["multi"] = 0, ["frozen"] = 0, ["modify"] = f.Value + share, ["money"] = fp.Gold, ["reward"] = 0, ["bankerMoney"] = 0 });
                    bankerNet -= share;
                }
                bankerStake += bankerNet;
                // The banker's own gold, as the player's panel shows it; his stake at the banker's chair is bankerMoney.
                var banker = P(chairs[0]);
                var row = new JObject { ["uid"] = banker.Uid, ["coin"] = bankerNet, ["multi"] = 0, ["frozen"] = 0, ["modify"] = bankerNet, ["reward"] = 0, ["bankerMoney"] = bankerStake };
                balances.Add(row);
                if (bankerStake < server.Settings.BullBankerMin)
                    OffBanker();
                row["money"] = banker.Gold;
            }
            else
                pool += Math.Max(0, bankerNet) / 100;
            Next("rest", server.Settings.BullRestMs);
            Push("onGameBalance", new JObject
            {
                ["timer"] = server.Settings.BullRestMs, ["status"] = "balance", ["sceneN"] = JArray.FromObject(scene),
                ["cardFace"] = faces, ["pool"] = pool, ["special"] = 0,
            });
            foreach (var b in balances)
                Push("onBullBalancePlayer", b);
            Heroes(best);
        }

        /// <summary>The round's biggest winner sits in the "hit" chair, the best of the rank in the "sco" chair.</summary>
        static void Heroes(int best)
        {
            if (best != 0)
            {
                hitHero = best;
                Push("onBullRefreshHero", Hero("hit", best));
            }
            var top = room.Select(P).OrderByDescending(p => p.BullWin).FirstOrDefault();
            if (top != null && top.BullWin > 0)
            {
                scoHero = top.Uid;
                Push("onBullRefreshHero", Hero("sco", top.Uid));
            }
        }

        static JObject Hero(string flag, int uid)
        {
            var p = P(uid);
            return new JObject { ["flag"] = flag, ["nickname"] = p.Nickname, ["vip"] = p.Vip, ["avatar"] = "", ["money"] = p.Gold, ["uid"] = uid };
        }

        static void OffBanker()
        {
            P(chairs[0]).Gold += bankerStake;
            bankerStake = 0;
            chairs[0] = 0;
            Push("onLeaveUpChair", new JObject { ["chairId"] = "0" });
        }

        /// <summary>Seats a player who has no client (a stand-in): chair 0 is the banker's (with that stake from his
        /// gold), 1 and 5 the "hit" and "sco" heroes', 2-8 the table's.</summary>
        public static void Seat(Server s, Player p, int chair, long stake = 0)
        {
            lock (s.Lock)
            {
                Open(s);
                if (chair == 1 || chair == 5)
                {
                    if (chair == 1)
                        hitHero = p.Uid;
                    else
                        scoHero = p.Uid;
                    Push("onBullRefreshHero", Hero(chair == 1 ? "hit" : "sco", p.Uid));
                    return;
                }
                chairs[chair] = p.Uid;
                if (chair == 0)
                {
                    p.Gold -= stake;
                    bankerStake = stake;
                }
                Push("onSitDownChair", new JObject { ["role"] = Role(p.Uid, chair, chair == 0 ? stake : -1) });
            }
        }

        /// <summary>A player leaves the table: his seat, the banker's chair or its queue (with the money brought), and
        /// the hero chairs he holds (onBullClearHero flag 1 "sco", 2 "hit", 3 both).</summary>
        public static void Leave(Server s, int uid)
        {
            lock (s.Lock)
            {
                int chair = ChairOf(uid);
                if (chair != NoSeatChair && chair != 0)
                {
                    chairs[chair] = 0;
                    Push("onLeaveUpChair", new JObject { ["chairId"] = chair.ToString() });
                }
                int i = queue.FindIndex(e => e.Key == uid);
                if (i >= 0)
                {
                    P(uid).Gold += queue[i].Value;
                    queue.RemoveAt(i);
                }
                if (chairs[0] == uid)
                    OffBanker();
                int flag = HeroFlag(uid);
                if (flag != 0)
                {
                    if (scoHero == uid)
                        scoHero = 0;
                    if (hitHero == uid)
                        hitHero = 0;
                    Push("onBullClearHero", new JObject { ["flag"] = flag });
                }
                room.Remove(uid);
            }
        }

        static int HeroFlag(int uid) { return (scoHero == uid ? 1 : 0) + (hitHero == uid ? 2 : 0); }

        static JObject Header(int code, string command)
        {
            var reply = code == 0 ? Json.Ok() : Json.Error(code);
            reply["command"] = command;
            return reply;
        }

        public static void Register(Router r)
        {
            r.Add("connector.entryBullTableHandler.enter", (s, q) =>
            {
                Open(s.Server);
                var uid = s.Player.Uid;
                if (!room.Contains(uid))
                    room.Add(uid);
                var roles = new JArray();
                for (int c = 0; c < chairs.Length; c++)
                    if (chairs[c] != 0 && c != 1 && c != 5)
                        roles.Add(Role(chairs[c], c, c == 0 ? bankerStake : -1));
                long[] mine;
                bets.TryGetValue(uid, out mine);
                var reply = Json.Ok();
                reply["table"] = new JObject
                {
                    ["id"] = "bull1", ["status"] = status, ["timer"] = Left(), ["role"] = roles,
                    ["selfMulti"] = new JArray(mine ?? new long[4]), ["tableMulti"] = new JArray(tableMulti), ["pool"] = pool,
                    ["follow"] = new JArray(follow.Keys.Select(k => k.ToString())), ["redPacket"] = new JArray(RedPacketAmounts),
                    ["pointRole"] = new JObject
                    {
                        ["hasHitWinner"] = hitHero != 0, ["hitWinner"] = hitHero != 0 ? Role(hitHero, 1) : null,
                        ["hasScoWinner"] = scoHero != 0, ["scoWinner"] = scoHero != 0 ? Role(scoHero, 5) : null,
                    },
                };
                return reply;
            });

            r.Add("miniBull.bullHandler.onPlayerBullMulti", (s, q) =>
            {
                var p = s.Player;
                long multi = q.Value<long?>("multi") ?? 0;
                int type = q.Value<int?>("type") ?? -1;
                if (status != "gameStart")
                    return Json.Error(9009); // YOU_CAN_NOT_DO_THIS_YET
                if (type < 0 || type > 3 || multi <= 0 || chairs[0] == p.Uid)
                    return Json.Error(3006); // FA_ERROR_PARAMS
                if (p.Gold < multi)
                    return Json.Error(1006); // FA_MONEY_TOO_LESS
                p.Gold -= multi;
                if (!bets.ContainsKey(p.Uid))
                    bets[p.Uid] = new long[4];
                bets[p.Uid][type] += multi;
                tableMulti[type] += multi;
                s.Push("onBullChat", new JObject { ["command"] = "onPlayerBullMulti", ["uid"] = p.Uid, ["money"] = p.Gold, ["type"] = type, ["coin"] = multi, ["modify"] = multi });
                // A hero's bet flies from his hero chair on the others' tables (onHeroBullMulti, flag as onBullClearHero).
                int flag = HeroFlag(p.Uid);
                if (flag != 0)
                    foreach (var uid in room.Where(u => u != p.Uid).ToArray())
                        server.PushToPlayer(uid, "onBullChat", new JObject { ["command"] = "onHeroBullMulti", ["flag"] = flag, ["modify"] = multi, ["money"] = p.Gold, ["type"] = type, ["coin"] = multi });
                var cache = new JObject { ["multiCache"] = new JArray(new JObject { ["chairId"] = ChairOf(p.Uid), ["modify"] = multi, ["money"] = p.Gold, ["type"] = type }), ["command"] = "onPushMultiCache" };
                foreach (var uid in room.Where(u => u != p.Uid).ToArray())
                    server.PushToPlayer(uid, "onBullChat", cache);
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onPlayerSeatRole", (s, q) =>
            {
                var p = s.Player;
                int chair = q.Value<int?>("chairId") ?? -1;
                var reply = Json.Ok();
                reply["chairId"] = chair;
                if (chair < 2 || chair > 8 || chair == 5 || chairs[chair] != 0 || ChairOf(p.Uid) != NoSeatChair)
                    reply = Json.Error(3006);
                else if (p.Gold < s.Server.Settings.BullSeatMoney)
                {
                    reply = Json.Error(11020); // YOU_ARE_POOR_GIVE_UP_THE_CHANCE
                    reply["rule"] = s.Server.Settings.BullSeatMoney;
                }
                else
                {
                    chairs[chair] = p.Uid;
                    Push("onSitDownChair", new JObject { ["role"] = Role(p.Uid, chair) });
                }
                reply["chairId"] = chair;
                return reply;
            });

            r.Add("miniBull.bullHandler.onPlayerOffRole", (s, q) =>
            {
                int chair = ChairOf(s.Player.Uid);
                if (chair == NoSeatChair || chair == 0)
                    return Json.Error(9002); // WITH_OUT_OP_TARGET
                chairs[chair] = 0;
                Push("onLeaveUpChair", new JObject { ["chairId"] = chair.ToString() });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetStandUsers", (s, q) =>
            {
                var users = room.Where(u => ChairOf(u) == NoSeatChair).Select(u => Role(u, NoSeatChair)).ToList();
                s.Push("onBullChat", new JObject { ["command"] = "onGetStandUsers", ["userCount"] = users.Count, ["userArray"] = new JArray(users) });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetBankerQueue", (s, q) =>
            {
                s.Push("onBullChat", new JObject { ["command"] = "onGetBankerQueue", ["bankerQueue"] = new JArray(queue.Select(e => Role(e.Key, NoSeatChair, e.Value))) });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onPlayerQueueBanker", (s, q) =>
            {
                var p = s.Player;
                long money = q.Value<long?>("money") ?? 0;
                if (chairs[0] == p.Uid || queue.Any(e => e.Key == p.Uid))
                    return Header(9011, "onPlayerQueueBanker"); // IN_QUEUE_ALREADY
                if (money < s.Server.Settings.BullBankerMin || money > p.Gold)
                    return Header(9004, "onPlayerQueueBanker"); // NOT_ENOUGH_MONEY
                p.Gold -= money;
                queue.Add(new KeyValuePair<int, long>(p.Uid, money));
                s.PushCommand("onBullBalancePlayer", new JObject { ["uid"] = p.Uid, ["money"] = p.Gold });
                return Header(0, "onPlayerQueueBanker");
            });

            r.Add("miniBull.bullHandler.onPlayerOffBanker", (s, q) =>
            {
                var p = s.Player;
                int i = queue.FindIndex(e => e.Key == p.Uid);
                if (i >= 0)
                {
                    p.Gold += queue[i].Value;
                    queue.RemoveAt(i);
                    s.PushCommand("onBullBalancePlayer", new JObject { ["uid"] = p.Uid, ["money"] = p.Gold });
                    return Header(0, "onPlayerOffBanker");
                }
                if (chairs[0] != p.Uid)
                    return Header(9002, "onPlayerOffBanker"); // WITH_OUT_OP_TARGET
                if (status == "gameStart")
                    return Header(9009, "onPlayerOffBanker"); // YOU_CAN_NOT_DO_THIS_YET
                OffBanker();
                return Header(0, "onPlayerOffBanker");
            });

            r.Add("miniBull.bullHandler.onPlayerFollowBanker", (s, q) =>
            {
                var p = s.Player;
                long stake = s.Server.Settings.BullFollowMoney;
                if (status != "gameStart")
                    return Json.Error(9009);
                if (chairs[0] == 0 || chairs[0] == p.Uid)
                    return Json.Error(11013); // FA_MASTER_BANKER
                if (follow.ContainsKey(p.Uid))
                    return Json.Error(11015); // FA_FOLLOW_BANKER_ALREADY
                if (p.Gold < stake)
                    return Json.Error(1006);
                p.Gold -= stake;
                follow[p.Uid] = stake;
                Push("onPlayerFollowBanker", new JObject { ["uid"] = p.Uid, ["modify"] = stake, ["money"] = p.Gold, ["avatar"] = "" });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetBullOutCome", (s, q) =>
            {
                s.Push("onBullChat", new JObject { ["command"] = "onGetBullOutCome", ["outCome"] = JArray.FromObject(outCome) });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onTableMsgChat", (s, q) =>
            {
                var p = s.Player;
                string text = Json.Str(q, "Massage");
                if (text == "")
                    return Json.Error(3006);
                int chair = ChairOf(p.Uid);
                Push("onTableMsgChat", new JObject { ["chairId"] = chair, ["newChairId"] = chair, ["massage"] = text, ["player"] = Role(p.Uid, chair) });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetBullRankList", (s, q) =>
            {
                var p = s.Player;
                var ranked = s.Server.Players.ByUid.Values.Where(x => x.BullWin > 0).OrderByDescending(x => x.BullWin).Take(20).ToList();
                var list = new JArray(ranked.Select(x => new JObject { ["uid"] = x.Uid, ["nickname"] = x.Nickname, ["score"] = x.BullWin, ["avatar"] = "", ["vip"] = x.Vip }));
                var first = ranked.FirstOrDefault();
                int rank = ranked.IndexOf(p) + 1;
                s.Push("onBullChat", new JObject
                {
                    ["command"] = "onGetBullRankList", ["rankList"] = list, ["uid"] = first == null ? 0 : first.Uid,
                    ["money"] = first == null ? 0 : first.BullWin, ["avatar"] = "", ["nickname"] = first == null ? "" : first.Nickname,
                    ["msg"] = "", ["rank"] = rank, ["rankInfo"] = new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["score"] = p.BullWin, ["index"] = rank },
                });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetPlayerInfo", (s, q) =>
            {
                var p = s.Server.Players.Get(q.Value<int?>("uid") ?? 0);
                if (p == null)
                    return Json.Error(3006);
                s.Push("onBullChat", new JObject { ["command"] = "onGetPlayerInfo", ["player"] = p.ToJson() });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onGetHeroInfo", (s, q) =>
            {
                int uid = Json.Str(q, "flag") == "hit" ? hitHero : scoHero;
                var p = s.Server.Players.Get(uid);
                if (p == null)
                    return Json.Error(9002);
                s.Push("onBullChat", new JObject
                {
                    ["command"] = "onGetHeroInfo", ["flag"] = Json.Str(q, "flag"), ["uid"] = uid, ["TwentyMCount"] = 0, ["TwentyMulti"] = 0,
                    ["totalReward"] = p.BullWin, ["TwentyScore"] = p.BullWin, ["TwentyCount"] = 0, ["totalCount"] = 0,
                    ["money"] = p.Gold, ["avatar"] = "", ["nickname"] = p.Nickname,
                });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onTableCreateRedPacket", (s, q) =>
            {
                var p = s.Player;
                long amount = q.Value<long?>("amount") ?? 0;
                if (!RedPacketAmounts.Contains(amount))
                    return Json.Error(11000); // FA_ERROR_PARAMS_TABLE
                if (p.Gold < amount)
                    return Json.Error(1006); // FA_MONEY_TOO_LESS
                p.Gold -= amount;
                int id = nextPacket++;
                packets[id] = new Packet { Left = amount, Count = RedPacketShares };
                Push("onTableCreateRedPacket", new JObject { ["player"] = p.ToJson() });
                Push("onRedPacketsTimeBull", new JObject { ["redPacketId"] = id });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onOpenRedPacket", (s, q) =>
            {
                var p = s.Player;
                Packet packet;
                if (!packets.TryGetValue(q.Value<int?>("id") ?? 0, out packet))
                    return Json.Error(9017); // YOU_ID_IS_INVALID
                if (packet.Count == 0 || packet.Grabbed.Contains(p.Uid))
                    return Json.Error(9005); // TARGET_COUNT_TOO_LESS
                long share = packet.Count == 1 ? packet.Left : packet.Left / packet.Count;
                packet.Left -= share;
                packet.Count--;
                packet.Grabbed.Add(p.Uid);
                p.Gold += share;
                Push("onOpenRedPacket", new JObject { ["uid"] = p.Uid, ["modify"] = share, ["money"] = p.Gold });
                return Json.Ok();
            });

            r.Add("miniBull.bullHandler.onLeaveTable", (s, q) =>
            {
                Leave(s.Server, s.Player.Uid);
                return Json.Ok();
            });
        }
    }
}
