// Game-server stand-in: the profile (nickname, avatar, bind account, phone, real name), exchange, CDK codes, share and the quick-pay offer.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Exchange tickets (item of the exchange page).</summary>
        public int Tickets = 150;
        public string RealName = "";
        public string IdCard = "";
        public HashSet<string> UsedCdks = new HashSet<string>();
        public bool Shared;
    }

    public static class ProfileRoutes
    {
        /// <summary>CDK codes the stand-in knows: code → gold.</summary>
        public static readonly Dictionary<string, long> Cdks = new Dictionary<string, long> { ["GIFT2024"] = 20000, ["WELCOME"] = 5000 };

        /// <summary>Exchange page: id, type (0 gold or diamonds, 2 phone credit), name, count (the page shows it in yuan), need (tickets, count × 100 as the page reads it).</summary>
        static readonly object[,] Exchanges = { { 1, 0, "gold", 1, 100 }, { 2, 0, "diamond", 2, 200 }, { 3, 2, "phone credit", 10, 1000 } };

        static JObject Info(Session s)
        {
            return new JObject { ["player"] = s.Player.ToJson() };
        }

        static void PhoneBound(Session s, string phone)
        {
            s.Player.Phone = phone;
        }

        static JObject AuthPhone(Session s, JObject q)
        {
            string phone = Json.Str(q, "phone"), code = Json.Str(q, "code");
            if (phone == "")
                return Json.Error(5008);
            string sent;
            if (!s.Server.SmsCodes.TryGetValue(phone, out sent) || sent != code)
                return Json.Error(4018);
            if (s.Server.Players.FindByPhone(phone) != null)  // already bound to an account
                return Json.Error(9016);
            PhoneBound(s, phone);
            return null;
        }

        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onSetPlayerNickname", (s, q) =>
            {
                string nickname = Json.Str(q, "nickname").Trim();
                if (nickname == "")
                    return Json.Error(4003);
                if (nickname.Length > 12)
                    return Json.Error(5001);
                var other = s.Server.Players.FindByNickname(nickname);
                if (other != null && other != s.Player)
                    return Json.Error(5003);
                s.Player.Nickname = nickname;
                var reply = Json.Ok();
                reply["nickname"] = nickname;
                return reply;
            });

            r.Add("object.playerHandler.onSetPlayerAvatar", (s, q) =>
            {
                string avatar = Json.Str(q, "avatar");
                if (avatar == "")
                    return Json.Error(4003);
                s.Player.Avatar = avatar;
                return null;
            });

            // Legacy bind: the guest account gets a name, a password and a phone number.
            r.Add("object.playerHandler.onSetPlayerBand", (s, q) =>
            {
                var p = s.Player;
                string nickname = Json.Str(q, "nickname"), password = Json.Str(q, "password"), phone = Json.Str(q, "phone");
                if (Json.Str(q, "oldPassWord") != (p.Password ?? ""))
                    return Json.Error(8002);
                if (password.Length < 6)
                    return Json.Error(4002);
                var other = s.Server.Players.FindByName(nickname);
                if (other != null && other != p)
                    return Json.Error(4012);
                p.Account = nickname;
                p.Nickname = nickname;
                p.Password = password;
                p.Phone = phone;
                var reply = Json.Ok();
                reply["nickname"] = nickname;
                reply["password"] = password;
                reply["token"] = s.Server.Players.NewToken(p);
                return reply;
            });

            r.Add("object.playerHandler.onSetPlayerAuthPhone", AuthPhone);
            r.Add("table.tableHandler.onSetPlayerAuthPhone", AuthPhone);

            // Only the ID-card form is offered; the Alipay path (type 0) is refused.
            r.Add("object.playerHandler.onGetAuthRealNameMethod", (s, q) =>
            {
                var reply = Json.Ok();
                reply["plcMethod"] = new JArray(1);
                return reply;
            });

            r.Add("object.playerHandler.onAuthRealName", (s, q) =>
            {
                var p = s.Player;
                if ((q.Value<int?>("type") ?? 1) != 1)
                    return Json.Error(500, "Alipay authorisation is not available");
                string name = Json.Str(q, "name"), idCard = Json.Str(q, "idCard");
                if (name == "" || idCard == "")
                    return Json.Error(40404);
                if (idCard.Length != 18)
                    return Json.Error(500);
                if (Json.Str(q, "phone") != "")
                {
                    var bad = AuthPhone(s, q);
                    if (bad != null)
                        return bad;
                }
                p.RealName = name;
                p.IdCard = idCard;
                // This reply's success code is 0 (ServerErrorCode.SUCCESS), as CheckUserLisence reads it.
                return new JObject { ["error"] = false, ["code"] = 0 };
            });

            r.Add("object.playerHandler.onGetExchangeConfig", (s, q) =>
            {
                var list = new JArray();
                for (int i = 0; i < Exchanges.GetLength(0); i++)
                    list.Add(new JObject { ["id"] = (int)Exchanges[i, 0], ["Id"] = (int)Exchanges[i, 0], ["type"] = (int)Exchanges[i, 1], ["name"] = (string)Exchanges[i, 2], ["count"] = (int)Exchanges[i, 3], ["need"] = (int)Exchanges[i, 4] });
                s.PushCommand("onGetExchangeConfig", new JObject { ["ticketCount"] = s.Player.Tickets, ["exchange"] = list });
                return null;
            });

            r.Add("object.playerHandler.onExchangeItem", (s, q) =>
            {
                var p = s.Player;
                int id = q.Value<int?>("Type") ?? -1, i = -1;
                for (int k = 0; k < Exchanges.GetLength(0); k++)
                    if ((int)Exchanges[k, 0] == id)
                        i = k;
                if (i < 0)
                    return Json.Error(9002);
                if (p.Tickets < (int)Exchanges[i, 4])
                    return Json.Error(9005);
                if ((int)Exchanges[i, 1] == 2 && Json.Str(q, "phoneNum") == "")
                    return Json.Error(5008);
                p.Tickets -= (int)Exchanges[i, 4];
                if (id == 1)
                    p.Gold += 10000;
                else if (id == 2)
                    p.Jewels += 20;
                var bag = new JArray(p.Bag.Select(b => new JObject { ["id"] = b.Key, ["count"] = b.Value }));
                s.PushCommand("onExchangeItem", new JObject { ["money"] = p.Gold, ["jewel"] = p.Jewels, ["itemCount"] = p.Tickets, ["bag"] = bag });
                return null;
            });

            r.Add("object.spreeHandler.onGetSpreeReward", (s, q) =>
            {
                var p = s.Player;
                string key = Json.Str(q, "key").Trim();
                long gold;
                if (!Cdks.TryGetValue(key, out gold))
                    return Json.Error(13004);
                if (!p.UsedCdks.Add(key))
                    return Json.Error(13000);
                p.Gold += gold;
                s.PushCommand("onGetSpreeReward", new JObject
                {
                    ["reward"] = new JObject { ["gold"] = gold, ["jewel"] = 0, ["items"] = new JArray() }, ["money"] = p.Gold, ["jewel"] = p.Jewels,
                });
                return null;
            });

            r.Add("object.playerHandler.onGetShareUrl", (s, q) =>
            {
                var reply = Json.Ok();
                reply["url"] = "http://share.example/" + s.Player.Uid;
                reply["title"] = "Come and fish";
                reply["content"] = "Join me";
                reply["rewardContent"] = "Share once a day for 5000 gold";
                return reply;
            });

            // The share's reward: once.
            r.Add("object.playerHandler.onPlayerShareUrl", (s, q) =>
            {
                if (s.Player.Shared)
                    return Json.Error(9006);
                s.Player.Shared = true;
                s.Player.Gold += 5000;
                s.PushCommand("onGetPlayerInfo", Info(s));
                return null;
            });

            // The quick-pay offer for a player short of gold or diamonds (isGold) or broke in a side game.
            r.Add("object.payHandler.onGetBrokenSafePay", (s, q) =>
            {
                bool gold = (q.Value<int?>("type") ?? 1) == 1;
                s.PushCommand("onGetBrokenSafePay", new JObject
                {
                    // The bankruptcy packs (ShopItemTemplate.QuickShopID): 38 gold, 37 diamonds (the table's DiamonQuickPay).
                    ["tradeId"] = gold ? 38 : 37, ["payAmount"] = 8, ["goodAmount"] = gold ? 80000 : 80, ["payType"] = gold ? 1 : 0, ["gameType"] = q.Value<bool?>("gameType") ?? false,
                });
                return null;
            });
        }
    }
}
