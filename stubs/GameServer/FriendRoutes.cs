// Game-server stand-in: friends (requests, accept, refuse, delete, blacklist, search), friend chat and following a friend.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A friendship or a pending request between two players, with its chat.</summary>
    public class Social
    {
        public string Id;
        public int From;
        public int To;
        public bool Accepted;
        public readonly HashSet<int> Unread = new HashSet<int>();

        public int Other(int uid)
        {
            return uid == From ? To : From;
        }
    }

    public partial class Player
    {
        public List<Social> Socials = new List<Social>();
        /// <summary>Players this one has put on the blacklist.</summary>
        public HashSet<int> Ignored = new HashSet<int>();
    }

    public static class FriendRoutes
    {
        static int _nextSocial;

        /// <summary>A pending request from one player to another.</summary>
        public static Social Request(Player from, Player to)
        {
            var social = new Social { Id = "s" + ++_nextSocial, From = from.Uid, To = to.Uid };
            from.Socials.Add(social);
            to.Socials.Add(social);
            return social;
        }

        static JObject FriendJson(Server server, Player me, Social social, Player other)
        {
            return new JObject
            {
                ["socialId"] = social == null ? "ignore" + other.Uid : social.Id, ["uid"] = other.Uid,
                ["unRead"] = social != null && social.Unread.Contains(me.Uid), ["online"] = server.SessionOf(other.Uid) != null,
                ["table"] = other.Table != null, ["nickname"] = other.Nickname, ["sex"] = other.Sex, ["avatar"] = other.Avatar,
                ["vip"] = other.Vip, ["hasInvited"] = false,
            };
        }

        static Social Find(Player p, string socialId)
        {
            return p.Socials.FirstOrDefault(x => x.Id == socialId);
        }

        static void Drop(Server server, Social social)
        {
            foreach (int uid in new[] { social.From, social.To })
            {
                var p = server.Players.Get(uid);
                if (p != null)
                    p.Socials.Remove(social);
            }
        }

        static void Push(Server server, int uid, string command, JObject body)
        {
            body["command"] = command;
            server.PushToPlayer(uid, "onWorldChat", body);
        }

        public static void Register(Router r)
        {
            // type 1 friends, 0 requests to me, 2 my blacklist.
            r.Add("social.socialHandler.onGetSocialListByType", (s, q) =>
            {
                var p = s.Player;
                int type = q.Value<int?>("type") ?? 1;
                var list = new JArray();
                if (type == 2)
                    foreach (int uid in p.Ignored)
                        list.Add(FriendJson(s.Server, p, null, s.Server.Players.Get(uid)));
                else
                    foreach (var social in p.Socials.Where(x => type == 1 ? x.Accepted : !x.Accepted && x.To == p.Uid))
                        list.Add(FriendJson(s.Server, p, social, s.Server.Players.Get(social.Other(p.Uid))));
                s.PushCommand("onGetSocialListByType", new JObject { ["pageTotal"] = 1, ["itemTotal"] = list.Count, ["currPage"] = 0, ["type"] = type, ["socials"] = list });
                return null;
            });

            r.Add("social.socialHandler.onRequestSocialByUid", (s, q) =>
            {
                var p = s.Player;
                int uid = q.Value<int?>("uid") ?? 0;
                var target = s.Server.Players.Get(uid);
                if (uid == p.Uid)
                    return Json.Error(50004);
                if (target == null)
                    return Json.Error(50005);
                if (target.Ignored.Contains(p.Uid))
                    return Json.Error(50006);
                if (p.Socials.Any(x => x.Other(p.Uid) == uid))
                    return Json.Error(50000);
                Request(p, target);
                Push(s.Server, uid, "onRequestSocialByUid", new JObject { ["uid"] = p.Uid, ["nickname"] = p.Nickname });
                return null;
            });

            // socialId "*" answers every request to me.
            r.Add("social.socialHandler.onAcceptSocialId", (s, q) =>
            {
                var p = s.Player;
                string id = Json.Str(q, "socialId");
                var requests = p.Socials.Where(x => !x.Accepted && x.To == p.Uid && (id == "*" || x.Id == id)).ToList();
                if (requests.Count == 0)
                    return Json.Error(50001);
                foreach (var social in requests)
                {
                    social.Accepted = true;
                    Push(s.Server, social.From, "onRequestSocialId", new JObject { ["socialId"] = social.Id, ["uid"] = p.Uid });
                }
                s.PushCommand("onAcceptSocialId", new JObject { ["socialId"] = id });
                return null;
            });

            r.Add("social.socialHandler.onRefuseSocialId", (s, q) =>
            {
                var p = s.Player;
                string id = Json.Str(q, "socialId");
                var requests = p.Socials.Where(x => !x.Accepted && x.To == p.Uid && (id == "*" || x.Id == id)).ToList();
                if (requests.Count == 0)
                    return Json.Error(50001);
                foreach (var social in requests)
                    Drop(s.Server, social);
                s.PushCommand("onRefuseSocialId", new JObject { ["socialId"] = id });
                return null;
            });

            r.Add("social.socialHandler.onRelieveSocialId", (s, q) =>
            {
                var social = Find(s.Player, Json.Str(q, "socialId"));
                if (social == null || !social.Accepted)
                    return Json.Error(50001);
                Drop(s.Server, social);
                Push(s.Server, social.Other(s.Player.Uid), "onRelieveSocialId", new JObject { ["socialId"] = social.Id });
                return null;
            });

            // The blacklist ends a friendship with that player.
            r.Add("social.socialHandler.onIgnoreSocial", (s, q) =>
            {
                var p = s.Player;
                int uid = q.Value<int?>("uid") ?? 0;
                if (uid == p.Uid)
                    return Json.Error(50004);
                if (s.Server.Players.Get(uid) == null)
                    return Json.Error(4008);
                p.Ignored.Add(uid);
                foreach (var social in p.Socials.Where(x => x.Other(p.Uid) == uid).ToList())
                    Drop(s.Server, social);
                return null;
            });

            r.Add("social.socialHandler.onRemoveIgnoreSocial", (s, q) =>
            {
                string id = Json.Str(q, "socialId");
                int uid;
                if (!id.StartsWith("ignore") || !int.TryParse(id.Substring(6), out uid) || !s.Player.Ignored.Remove(uid))
                    return Json.Error(50001);
                return null;
            });

            r.Add("social.socialHandler.onSocialMessage", (s, q) =>
            {
                var p = s.Player;
                var social = Find(p, Json.Str(q, "socialId"));
                string text = Json.Str(q, "message");
                if (social == null)
                    return Json.Error(50001);
                if (!social.Accepted)
                    return Json.Error(50002);
                if (text == "")
                    return Json.Error(9003);
                var message = new JObject { ["socialId"] = social.Id, ["source"] = p.Uid, ["point"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["msg"] = text };
                int other = social.Other(p.Uid);
                social.Unread.Add(other);
                Push(s.Server, other, "onSocialMessage", (JObject)message.DeepClone());
                var reply = Json.Ok();
                reply["message"] = message;
                return reply;
            });

            r.Add("social.socialHandler.onSocialReadMessage", (s, q) =>
            {
                var social = Find(s.Player, Json.Str(q, "socialId"));
                if (social == null)
                    return Json.Error(50001);
                social.Unread.Remove(s.Player.Uid);
                var reply = Json.Ok();
                reply["socialId"] = social.Id;
                return reply;
            });

            r.Add("social.socialHandler.onSelectSocialPlayerByUid", (s, q) =>
            {
                int uid;
                int.TryParse(Json.Str(q, "uid"), out uid);
                var target = s.Server.Players.Get(uid);
                if (target == null)
                    return Json.Error(50005);
                var social = s.Player.Socials.FirstOrDefault(x => x.Other(s.Player.Uid) == uid);
                s.PushCommand("onSelectSocialPlayerByUid", new JObject
                {
                    ["playerInfo"] = new JObject
                    {
                        ["uid"] = target.Uid, ["isFriendly"] = social != null && social.Accepted, ["nickname"] = target.Nickname, ["sex"] = target.Sex,
                        ["level"] = target.Level, ["avatar"] = target.Avatar, ["vip_level"] = target.Vip, ["isOnline"] = s.Server.SessionOf(uid) != null,
                        ["money"] = target.Gold, ["jewel"] = target.Jewels,
                    },
                    ["giftConfig"] = new JArray(), ["chairId"] = 0, ["socialId"] = social == null ? "" : social.Id,
                });
                return null;
            });

            // A friend may be followed only while he is online and sits at a fishing table with a free seat.
            r.Add("object.playerHandler.onSocialCanTrack", (s, q) =>
            {
                var friend = s.Server.Players.Get(q.Value<int?>("uid") ?? 0);
                if (friend == null || s.Server.SessionOf(friend.Uid) == null)
                    return Json.Error(9013);
                if (friend.Table == null)
                    return Json.Error(11007);
                if (friend.Table.Seated.Count() >= 4)
                    return Json.Error(1008);
                return null;
            });

            // A friend's invitation to a private room (param: the room number) arrives as a chat message.
            r.Add("social.socialHandler.onSocialInvitationMessage", (s, q) =>
            {
                var p = s.Player;
                var social = Find(p, Json.Str(q, "socialId"));
                if (social == null)
                    return Json.Error(50001);
                if (!social.Accepted)
                    return Json.Error(50002);
                var message = new JObject
                {
                    ["socialId"] = social.Id, ["source"] = p.Uid, ["point"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    ["msg"] = string.Format("{0}邀请你好友约战，房号{1}", p.Nickname, Json.Str(q, "param")),
                };
                int other = social.Other(p.Uid);
                social.Unread.Add(other);
                Push(s.Server, other, "onSocialInvitationMessage", message);
                return null;
            });
        }
    }
}
