// Game-server stand-in: what the server grants on its own — the online reward with its notice (M29) and the world
// red packets (M30) — on a timer, and the route that grabs a red packet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The day the online reward was last granted.</summary>
        public DateTime OnlineRewardDay;
    }

    public static class RewardRoutes
    {
        class Packet
        {
            public int Id, Shares;
            public long Money;
            public DateTime Until;
            public HashSet<int> Grabbed = new HashSet<int>();
        }

        static readonly Dictionary<int, Packet> Packets = new Dictionary<int, Packet>();
        static int _nextPacket = 1;

        /// <summary>Starts the timer that grants what is due to the players in the world (the server calls it once).</summary>
        public static void Start(Server server)
        {
            var entered = new Dictionary<Session, DateTime>();
            var lastPacket = new Dictionary<Session, DateTime>();
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(100);
                    lock (server.Lock)
                    {
                        var now = DateTime.Now;
                        var live = server.Sessions.ToList();
                        foreach (var gone in entered.Keys.Except(live).ToList())
                        {
                            entered.Remove(gone);
                            lastPacket.Remove(gone);
                        }
                        foreach (var s in live)
                        {
                            if (!entered.ContainsKey(s))
                                entered[s] = lastPacket[s] = now;
                            var settings = server.Settings;
                            if (s.Player.OnlineRewardDay != DateTime.Today && (now - entered[s]).TotalSeconds >= settings.OnlineRewardSeconds)
                                GrantOnlineReward(s);
                            if ((now - lastPacket[s]).TotalSeconds >= settings.RedPacketSeconds)
                            {
                                lastPacket[s] = now;
                                ReleaseRedPacket(s);
                            }
                        }
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The daily online reward: gold with a reward push (onPlayerSysReward) and a notice (onWorldWarningNotify).</summary>
        static void GrantOnlineReward(Session s)
        {
            var p = s.Player;
            long gold = s.Server.Settings.OnlineRewardGold;
            p.OnlineRewardDay = DateTime.Today;
            p.Gold += gold;
            s.PushCommand("onPlayerSysReward", new JObject
            {
                ["uid"] = p.Uid, ["rewardInfo"] = new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() }, ["money"] = p.Gold, ["jewel"] = p.Jewels,
            });
            s.PushCommand("onWorldWarningNotify", new JObject { ["massage"] = "在线奖励：获得" + gold + "金币" });
        }

        /// <summary>A red packet the player may grab (onRedPacketsTime) for 10 s, as long as the client shows it.</summary>
        static void ReleaseRedPacket(Session s)
        {
            var settings = s.Server.Settings;
            var packet = new Packet { Id = _nextPacket++, Money = settings.RedPacketGold, Shares = settings.RedPacketShares, Until = DateTime.Now.AddSeconds(10) };
            Packets[packet.Id] = packet;
            foreach (var old in Packets.Values.Where(x => x.Until < DateTime.Now).Select(x => x.Id).ToList())
                Packets.Remove(old);
            s.PushCommand("onRedPacketsTime", new JObject { ["redPacketId"] = packet.Id });
        }

        public static void Register(Router r)
        {
            r.Add("redPackets.redPacketsHandler.onOpenRedPacket", (s, q) =>
            {
                var p = s.Player;
                Packet packet;
                if (!Packets.TryGetValue(q.Value<int?>("id") ?? 0, out packet) || packet.Until < DateTime.Now)
                    return Json.Error(9002);
                if (packet.Grabbed.Contains(p.Uid))
                    return Json.Error(9008);
                if (packet.Shares == 0)
                    return Json.Error(9005);
                long share = packet.Money / packet.Shares;
                packet.Money -= share;
                packet.Shares--;
                packet.Grabbed.Add(p.Uid);
                p.Gold += share;
                foreach (var other in s.Server.Sessions)
                    other.PushCommand("onOpenRedPacket", new JObject { ["uid"] = p.Uid, ["modify"] = share, ["money"] = p.Gold });
                return null;
            });
        }
    }
}
