// Game-server stand-in: the casino entrance (M5): the side games' lock states and the check before entering one.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class CasinoRoutes
    {
        /// <summary>Side games as S_EntranceEnum numbers them: id, name, least gold to enter.</summary>
        static readonly object[,] Games =
        {
            { 1, "Lottery", 0L }, { 2, "BullFight", 1000L }, { 3, "Dice", 1000L }, { 4, "WaterSlotMachine", 900L },
            { 5, "SlotMachine", 1000L }, { 6, "RBWar", 1000L }, { 11, "CenterWar", 1000L }, { 12, "FruitMachine", 1000L },
        };

        static int Row(int id)
        {
            for (int i = 0; i < Games.GetLength(0); i++)
                if ((int)Games[i, 0] == id)
                    return i;
            return -1;
        }

        /// <summary>The error code that keeps a player out of a side game, or 0.</summary>
        static int Refuse(Server server, Player p, int row)
        {
            if (p.Vip < server.Settings.MiniEnterVip)
                return 9015; // YOU_VIP_LEVEL_TOO_LOW
            if (p.Gold < (long)Games[row, 2])
                return 9004; // NOT_ENOUGH_MONEY
            return 0;
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onPlayerOpenMiniPager", (s, q) =>
            {
                if (s.Player == null)
                    return Json.Error(500, "not entered");
                var list = new JArray();
                for (int i = 0; i < Games.GetLength(0); i++)
                {
                    bool locked = s.Player.Vip < s.Server.Settings.MiniEnterVip;
                    list.Add(new JObject
                    {
                        ["id"] = (int)Games[i, 0], ["name"] = (string)Games[i, 1], ["money"] = (long)Games[i, 2],
                        ["vip"] = s.Server.Settings.MiniEnterVip, ["locked"] = locked,
                        ["msg"] = locked ? "VIP" + s.Server.Settings.MiniEnterVip : "", ["flag"] = 0,
                    });
                }
                s.PushCommand("onPlayerOpenMiniPager", new JObject { ["miniArray"] = list });
                return Json.Ok();
            });

            r.Add("object.playerHandler.onPlayerCheckMiniEnter", (s, q) =>
            {
                int id = q.Value<int?>("id") ?? 0;
                int row = Row(id);
                if (row < 0)
                    return Json.Error(9024); // MINI_GAME_CLOSE
                int code = Refuse(s.Server, s.Player, row);
                if (code != 0)
                    return Json.Error(code);
                var reply = Json.Ok();
                reply["id"] = id;
                return reply;
            });
        }
    }
}
