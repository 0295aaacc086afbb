// Game-server stand-in: handshake, gate query, connector entry and the lobby entry routes (MainPage start).
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Set on entering the world: the entry's notices go out with the player's info, which the client asks for once it listens.</summary>
        public bool EntryNotices;
    }

    public static class EntryRoutes
    {
        /// <summary>Rooms as S_TableConfig: index = id (0-3 fishing rooms, 6 Gold-Finger, 7 Boom-park); the client reads minMulti and
        /// maxMulti as cannon levels, so the rooms' least and most cannon multiples go out as the levels that fire them.</summary>
        public static JArray TableConfig()
        {
            var list = new JArray();
            int[,] rooms = { { 1, 1000, 0 }, { 1, 30, 0 }, { 10, 1000, 0 }, { 30, 1000, 100000 }, { 1, 1000, 0 }, { 1, 1000, 0 }, { 1, 1000, 0 }, { 1, 1000, 0 } };
            for (int id = 0; id < rooms.GetLength(0); id++)
                list.Add(new JObject { ["id"] = id, ["minMulti"] = Array.IndexOf(TableRoutes.Multi, rooms[id, 0]), ["maxMulti"] = Array.IndexOf(TableRoutes.Multi, rooms[id, 1]), ["minLevel"] = 1, ["maxLevel"] = 100, ["minGold"] = rooms[id, 2] });
            return list;
        }

        public static void Register(Router r)
        {
            r.Add("sys.handshake", (s, q) => Json.Ok());

            r.Add("gate.gateHandler.queryEntry", (s, q) => new JObject
            {
                ["code"] = 200, ["host"] = s.Server.Settings.Host, ["port"] = s.Server.TcpPort,
            });

            r.Add("connector.entryHandler.enter", (s, q) =>
            {
                var p = s.Server.Players.FindByToken(Json.Str(q, "token"));
                if (p == null)
                    return Json.Error(4005, "invalid token");
                s.Server.Enter(s, p);
                p.EntryNotices = true;
                return new JObject
                {
                    ["error"] = false, ["code"] = 200, ["serverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["player"] = p.ToJson(),
                };
            });

            r.Add("object.playerHandler.onGetPlayerInfo", (s, q) =>
            {
                if (s.Player == null)
                    return Json.Error(500, "not entered");
                s.PushCommand("onGetPlayerInfo", new JObject { ["player"] = s.Player.ToJson() });
                var p = s.Player;
                if (p.EntryNotices)
                {
                    // A new player's first entry brings the newbie gift; a pending noble reward is announced.
                    p.EntryNotices = false;
                    if (!p.BagStarted)
                        s.PushCommand("onRewardPlayerLootInfo", BagRoutes.NewbieGift(p));
                    if (p.NeedNobleReward)
                        s.PushCommand("onSignInNotify", new JObject { ["isNoble"] = p.IsNoble, ["needNobleReward"] = true });
                }
                return Json.Ok();
            });

            r.Add("object.playerHandler.onGetTableConfig", (s, q) =>
            {
                s.PushCommand("onGetTableConfig", new JObject { ["tableConfig"] = TableConfig(), ["fastDoor"] = false });
                return Json.Ok();
            });

            r.Add("object.playerHandler.onGetGiftPaidContents", (s, q) =>
            {
                var reply = Json.Ok();
                reply["giftPaidContentData"] = new JArray();
                return reply;
            });

            // flag 0 with type 0: no page jump and no newbie-guide step.
            r.Add("object.playerHandler.onGetPageJumpFlag", (s, q) =>
            {
                var reply = Json.Ok();
                reply["flag"] = 0;
                reply["type"] = 0;
                return reply;
            });

            r.Add("object.playerHandler.onPlayerNobleReward", (s, q) =>
            {
                var p = s.Player;
                if (p == null || !p.NeedNobleReward)
                    return Json.Error(9008);
                p.NeedNobleReward = false;
                long jewel = 10 * Math.Max(1, p.Vip);
                p.Jewels += jewel;
                s.PushCommand("onPlayerNobleReward", new JObject
                {
                    ["reward"] = new JObject { ["jewel"] = jewel, ["gold"] = 0, ["items"] = new JArray() },
                    ["money"] = p.Gold, ["jewel"] = p.Jewels,
                });
                return Json.Ok();
            });
        }
    }
}
