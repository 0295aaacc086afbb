// Game-server stand-in: a side game's table (slot machine, red-black war, center war): the sessions at it and its
// rounds on a timer, a betting phase then a balance phase, while anyone sits there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>Each player's bets on a side game's doors (areas) this round, and the table's totals.</summary>
    public class BetBook
    {
        public int Width;
        public readonly Dictionary<int, long[]> Bets = new Dictionary<int, long[]>();

        public long[] BetsOf(Player p)
        {
            long[] b;
            if (!Bets.TryGetValue(p.Uid, out b))
                Bets[p.Uid] = b = new long[Width];
            return b;
        }

        public long[] TableBets()
        {
            var t = new long[Width];
            foreach (var b in Bets.Values)
                for (int i = 0; i < Width; i++)
                    t[i] += b[i];
            return t;
        }
    }

    public class SideTable
    {
        public readonly Server Server;
        /// <summary>The Pomelo event the table's pushes go out on (onShakeChat, onBlackChat, onWarChat).</summary>
        public readonly string Channel;
        public readonly List<Session> Members = new List<Session>();
        public bool Betting;
        public int Round;
        /// <summary>Round lengths in ms, read from the settings at each phase.</summary>
        public Func<int> BetMs, BalanceMs;
        /// <summary>Called inside the server lock as a phase begins.</summary>
        public Action OnStart, OnBalance;

        private DateTime _phaseEnd;
        private Timer _timer;
        private int _generation;

        public SideTable(Server server, string channel)
        {
            Server = server;
            Channel = channel;
        }

        /// <summary>Ms left in the current phase.</summary>
        public int LeftMs
        {
            get { return Math.Max(0, (int)(_phaseEnd - DateTime.UtcNow).TotalMilliseconds); }
        }

        public IEnumerable<Player> Players
        {
            get { return Members.Where(m => !m.Closed && m.Player != null).Select(m => m.Player); }
        }

        /// <summary>Seats a session; one coming to an empty table starts the rounds with a fresh betting phase.</summary>
        public void Join(Session s)
        {
            Members.RemoveAll(m => m == s || m.Closed || (m.Player != null && m.Player == s.Player));
            Members.Add(s);
            if (Members.Count == 1)
                StartRound();
        }

        public void Leave(Session s)
        {
            Members.Remove(s);
        }

        public bool Has(Session s)
        {
            return Members.Contains(s);
        }

        /// <summary>A push of the table's event to everyone at the table.</summary>
        public void Push(string command, JObject body)
        {
            foreach (var m in Members.Where(m => !m.Closed))
                m.PushCommand(command, (JObject)body.DeepClone(), Channel);
        }

        private void StartRound()
        {
            Round++;
            Betting = true;
            Schedule(BetMs(), Balance);
            OnStart();
        }

        private void Balance()
        {
            Betting = false;
            Schedule(BalanceMs(), StartRound);
            OnBalance();
        }

        private void Schedule(int ms, Action next)
        {
            if (_timer != null)
                _timer.Dispose();
            int generation = ++_generation;
            _phaseEnd = DateTime.UtcNow.AddMilliseconds(ms);
            _timer = new Timer(_ =>
            {
                lock (Server.Lock)
                {
                    if (generation != _generation)
                        return;
                    Members.RemoveAll(m => m.Closed);
                    if (Members.Count == 0)
                    {
                        _timer.Dispose();
                        _timer = null;
                        return;
                    }
                    next();
                }
            }, null, ms, Timeout.Infinite);
        }

        /// <summary>The route onTableMsgChat: a player's chat line (message) goes to everyone at the table, from his chair.</summary>
        public JObject Chat(Session s, string message, int chair)
        {
            if (!Has(s))
                return Json.Error(11001);
            if (message == "")
                return Json.Error(11000);
            Push("onTableMsgChat", new JObject { ["chairId"] = chair, ["newChairId"] = chair, ["massage"] = message, ["player"] = Role(s.Player) });
            return null;
        }

        /// <summary>A player as S_BullFightRoleInfo (seats, queues, standing players).</summary>
        public static JObject Role(Player p, int chairId = 0)
        {
            return new JObject
            {
                ["chairId"] = chairId, ["uid"] = p.Uid, ["money"] = p.Gold, ["nickName"] = p.Nickname,
                ["avatar"] = p.Avatar, ["level"] = p.Level, ["vip"] = p.Vip,
            };
        }
    }
}
