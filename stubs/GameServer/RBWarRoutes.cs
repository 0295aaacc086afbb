// Game-server stand-in: the red-black war (miniBlack, jobs RB1-RB8): bets on black, red or the lucky hand, two
// three-card hands dealt each round, eight seats, trend, rank, pool and chat; pushes on onBlackChat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class RBWarRoutes
    {
        public const int Doors = 3, Seats = 8, StandChair = 8;
        /// <summary>Chip sizes (RBWarSelfSeat.Multis): a bet must be one of them.</summary>
        public static readonly long[] Chips = { 1000, 10000, 100000, 500000, 1000000, 10000000 };
        /// <summary>Hand types from low to high, as the trend names them, and what the lucky door pays on each.</summary>
        public static readonly string[] Faces = { "none", "pairs", "straight", "flower", "flush", "leopard" };
        public static readonly int[] LuckyMulti = { 0, 1, 2, 3, 5, 10 };

        public class Black : BetBook
        {
            public SideTable Table;
            public readonly Player[] Seat = new Player[Seats];
            public readonly List<JObject> Outcome = new List<JObject>();
            public readonly Dictionary<int, long> Score = new Dictionary<int, long>();
            public long Pool = 200000;
            /// <summary>The biggest share of the pool's last pay-out ("none" before the first).</summary>
            public JObject BigWinner = new JObject { ["nickname"] = "none", ["avatar"] = "", ["specialReward"] = 0 };
            public Random Random = new Random(7);

            public int ChairOf(Player p)
            {
                int i = Array.IndexOf(Seat, p);
                return i < 0 ? StandChair : i;
            }
        }

        static readonly ConditionalWeakTable<Server, Black> Games = new ConditionalWeakTable<Server, Black>();

        public static Black Game(Server server)
        {
            return Games.GetValue(server, s =>
            {
                var g = new Black { Width = Doors };
                g.Table = new SideTable(s, "onBlackChat") { BetMs = () => s.Settings.BlackBetMs, BalanceMs = () => s.Settings.BlackBalanceMs };
                g.Table.OnStart = () =>
                {
                    g.Bets.Clear();
                    g.Table.Push("onGameStart", new JObject { ["timer"] = s.Settings.BlackBetMs });
                };
                g.Table.OnBalance = () => Balance(g);
                return g;
            });
        }

        static JObject RoleAt(Black g, int chair)
        {
            return SideTable.Role(g.Seat[chair], chair);
        }

        /// <summary>connector.entryMiniTableHandler.enter with type 2: sits the player in a free seat, if any.</summary>
        public static JObject Enter(Session s)
        {
            var g = Game(s.Server);
            g.Table.Join(s);
            int chair = Array.IndexOf(g.Seat, s.Player);
            if (chair < 0)
            {
                chair = Array.IndexOf(g.Seat, null);
                if (chair >= 0)
                {
                    g.Seat[chair] = s.Player;
                    g.Table.Push("onSitDownChair", new JObject { ["role"] = RoleAt(g, chair) });
                }
            }
            var reply = Json.Ok();
            reply["table"] = new JObject
            {
                ["status"] = g.Table.Betting ? "gameStart" : "gameBalance", ["timer"] = g.Table.LeftMs, ["openChat"] = 1, ["pool"] = g.Pool,
                ["role"] = new JArray(Enumerable.Range(0, Seats).Where(i => g.Seat[i] != null).Select(i => RoleAt(g, i))),
                ["tableMulti"] = new JArray(g.TableBets()), ["selfMulti"] = new JArray(g.BetsOf(s.Player)),
                ["outCome"] = new JArray(g.Outcome),
            };
            return reply;
        }

        static void Leave(Black g, Session s)
        {
            g.Table.Leave(s);
            int chair = Array.IndexOf(g.Seat, s.Player);
            if (chair >= 0)
            {
                g.Seat[chair] = null;
                g.Table.Push("onLeaveUpChair", new JObject { ["chairId"] = chair });
            }
        }

        /// <summary>Three cards (0-51: rank c%13, suit c/13) → hand type index in Faces and a score to compare.</summary>
        public static int Rank(int[] cards, out int score)
        {
            var r = cards.Select(c => c % 13).OrderByDescending(x => x).ToArray();
            bool flower = cards.All(c => c / 13 == cards[0] / 13);
            bool straight = r[0] - r[1] == 1 && r[1] - r[2] == 1;
            int type = r[0] == r[2] ? 5 : straight && flower ? 4 : flower ? 3 : straight ? 2 : r[0] == r[1] || r[1] == r[2] ? 1 : 0;
            score = type * 10000 + r[0] * 169 + r[1] * 13 + r[2];
            return type;
        }

        /// <summary>Whether a hand pays out of the pool: a leopard, a straight flush, an ace-high flush, or 2-3-5.</summary>
        static bool PaysPool(int[] cards, int type)
        {
            var r = cards.Select(c => c % 13).OrderByDescending(x => x).ToArray();
            return type >= 4 || (type == 3 && r[0] == 12) || r.SequenceEqual(new[] { 3, 1, 0 });
        }

        static void Balance(Black g)
        {
            var deck = Enumerable.Range(0, 52).OrderBy(_ => g.Random.Next()).ToArray();
            int[] black = deck.Take(3).ToArray(), red = deck.Skip(3).Take(3).ToArray();
            int bs, rs;
            int bt = Rank(black, out bs), rt = Rank(red, out rs);
            bool blackWins = bs > rs;
            int winType = blackWins ? bt : rt;
            var flags = new[] { blackWins ? 1 : 0, blackWins ? 0 : 1, LuckyMulti[winType] > 0 ? 1 : 0 };
            var scene = new JArray(Enumerable.Range(0, Seats + 1).Select(_ => new JArray(0L, 0L, 0L)));
            // Word.RBWarRule: a leopard, a straight flush, an ace-high flush or 2-3-5 in either hand pays 1-10 % of the pool to
            // the round's bettors, each a random share of it.
            var weights = g.Table.Players.Where(p => g.Bets.ContainsKey(p.Uid) && g.Bets[p.Uid].Sum() > 0).ToDictionary(p => p, p => g.Random.Next(1, 101));
            long prize = PaysPool(black, bt) || PaysPool(red, rt) ? g.Pool * g.Random.Next(1, 11) / 100 : 0;
            var shares = weights.ToDictionary(e => e.Key, e => prize * e.Value / weights.Values.Sum());
            JObject first = null;
            long firstWin = 0;
            foreach (var p in g.Table.Players.ToList())
            {
                long[] b;
                if (!g.Bets.TryGetValue(p.Uid, out b) || b.Sum() == 0)
                    continue;
                var win = new long[Doors];
                win[blackWins ? 0 : 1] = b[blackWins ? 0 : 1] * 2;
                if (flags[2] > 0)
                    win[2] = b[2] * (1 + LuckyMulti[winType]);
                p.Gold += win.Sum() + shares[p];
                long modify = win.Sum() + shares[p] - b.Sum();
                long score;
                g.Score.TryGetValue(p.Uid, out score);
                g.Score[p.Uid] = score + modify;
                var chairWins = (JArray)scene[g.ChairOf(p)];
                for (int i = 0; i < Doors; i++)
                    chairWins[i] = (long)chairWins[i] + win[i];
                s_Push(g, p, "onBlackBalancePlayer", new JObject { ["uid"] = p.Uid, ["coin"] = modify, ["modify"] = modify, ["money"] = p.Gold, ["reward"] = win.Sum() });
                if (modify > firstWin)
                {
                    firstWin = modify;
                    first = new JObject { ["nickname"] = p.Nickname, ["reward"] = modify, ["avatar"] = p.Avatar, ["vip"] = p.Vip, ["multi"] = 0 };
                }
            }
            var big = shares.OrderByDescending(e => e.Value).FirstOrDefault();
            if (big.Value > 0)
            {
                g.Pool -= shares.Values.Sum();
                g.BigWinner = new JObject { ["nickname"] = big.Key.Nickname, ["avatar"] = big.Key.Avatar, ["specialReward"] = big.Value };
            }
            g.Outcome.Add(new JObject { ["win"] = blackWins ? 0 : 1, ["face"] = Faces[winType] });
            Func<int[], int, JObject> hand = (cards, type) => new JObject { ["face"] = Faces[type], ["card"] = new JArray(cards), ["type"] = type, ["multi"] = LuckyMulti[type] };
            g.Table.Push("onGameBalance", new JObject
            {
                ["timer"] = g.Table.Server.Settings.BlackBalanceMs, ["status"] = "gameBalance", ["scene"] = scene, ["sceneN"] = new JArray(),
                ["cardFace"] = new JArray(hand(black, bt), hand(red, rt)), ["pool"] = g.Pool, ["special"] = shares.Values.Sum(),
                ["flags"] = new JArray(flags), ["hasFirst"] = first == null ? 0 : 1, ["firstPlayer"] = first,
            });
        }

        static void s_Push(Black g, Player p, string command, JObject body)
        {
            body["command"] = command;
            g.Table.Server.PushToPlayer(p.Uid, "onBlackChat", body);
        }

        public static void Register(Router r)
        {
            r.Add("miniBlack.blackHandler.onLeaveTable", (s, q) =>
            {
                Leave(Game(s.Server), s);
                return null;
            });

            r.Add("miniBlack.blackHandler.onPlayerBlackMulti", (s, q) =>
            {
                var g = Game(s.Server);
                int type = q.Value<int?>("type") ?? -1;
                long multi = q.Value<long?>("multi") ?? 0;
                if (!g.Table.Has(s))
                    return Json.Error(11001); // FA_ERROR_HAVE_NO_TABLE_IN_MANAGER
                if (type < 0 || type >= Doors || Array.IndexOf(Chips, multi) < 0)
                    return Json.Error(11000); // FA_ERROR_PARAMS_TABLE
                if (!g.Table.Betting)
                    return Json.Error(9009); // YOU_CAN_NOT_DO_THIS_YET
                if (s.Player.Gold < multi)
                    return Json.Error(1006); // FA_MONEY_TOO_LESS
                s.Player.Gold -= multi;
                var bets = g.BetsOf(s.Player);
                bets[type] += multi;
                g.Pool += multi / 100;
                s.PushCommand("onPlayerBlackMulti", new JObject
                {
                    ["uid"] = s.Player.Uid, ["money"] = s.Player.Gold, ["type"] = type, ["coin"] = bets[type], ["modify"] = multi,
                }, "onBlackChat");
                var chips = new JArray(Chips.Select(c => c == multi ? 1L : 0L));
                g.Table.Push("onPushMultiCache", new JObject
                {
                    ["multiArray"] = new JArray(g.TableBets()),
                    ["multiCache"] = new JArray(new JObject { ["chairId"] = g.ChairOf(s.Player), ["type"] = type, ["money"] = s.Player.Gold, ["multiInfo"] = chips }),
                });
                return null;
            });

            r.Add("miniBlack.blackHandler.onGetBlackOutCome", (s, q) =>
            {
                var g = Game(s.Server);
                var rows = new JArray();
                foreach (var o in g.Outcome)
                {
                    int win = (int)o["win"];
                    var last = rows.LastOrDefault() as JObject;
                    if (last != null && (int)last["type"] == win)
                        last["count"] = (int)last["count"] + 1;
                    else
                        rows.Add(new JObject { ["type"] = win, ["count"] = 1 });
                }
                double blacks = g.Outcome.Count(o => (int)o["win"] == 0);
                s.PushCommand("onGetBlackOutCome", new JObject
                {
                    ["blackPercent"] = g.Outcome.Count == 0 ? 0.5 : blacks / g.Outcome.Count, ["outCome"] = new JArray(g.Outcome), ["outComeRow"] = rows,
                }, "onBlackChat");
                return null;
            });

            // The rank of the players' net winnings at the table; money carries the score.
            r.Add("miniBlack.blackHandler.onGetBlackRankList", (s, q) =>
            {
                var g = Game(s.Server);
                var list = g.Score.OrderByDescending(e => e.Value).Take(20).Select(e =>
                {
                    var role = SideTable.Role(s.Server.Players.Get(e.Key));
                    role["money"] = e.Value;
                    return role;
                });
                s.PushCommand("onGetBlackRankList", new JObject { ["rankList"] = new JArray(list), ["type"] = q.Value<int?>("type") ?? 1 }, "onBlackChat");
                return null;
            });

            r.Add("miniBlack.blackHandler.onGetBlackPool", (s, q) =>
            {
                var g = Game(s.Server);
                s.PushCommand("onGetBlackPool", new JObject { ["pool"] = g.Pool, ["content"] = "1%", ["bigWinner"] = g.BigWinner.DeepClone() }, "onBlackChat");
                return null;
            });

            r.Add("miniBlack.blackHandler.onGetBlackRoleInfo", (s, q) =>
            {
                var p = s.Server.Players.Get(q.Value<int?>("uid") ?? 0);
                if (p == null)
                    return Json.Error(9002); // WITH_OUT_OP_TARGET
                s.PushCommand("onGetBlackRoleInfo", new JObject
                {
                    ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["avatar"] = p.Avatar, ["vip"] = p.Vip, ["level"] = p.Level, ["money"] = p.Gold,
                }, "onBlackChat");
                return null;
            });

            r.Add("miniBlack.blackHandler.onGetStandUsers", (s, q) =>
            {
                var g = Game(s.Server);
                var standing = g.Table.Players.Where(p => Array.IndexOf(g.Seat, p) < 0).Select(p => SideTable.Role(p, StandChair)).ToList();
                s.PushCommand("onGetStandUsers", new JObject { ["userArray"] = new JArray(standing), ["userCount"] = standing.Count }, "onBlackChat");
                return null;
            });

            r.Add("miniBlack.blackHandler.onTableMsgChat", (s, q) =>
            {
                var g = Game(s.Server);
                return g.Table.Chat(s, Json.Str(q, "Massage"), g.ChairOf(s.Player));
            });
        }
    }
}
