// Game-server stand-in: the HTTP gate's routes — version check, login, register, guest and phone sign-up, SMS codes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Gate
    {
        public static void Register(Server server)
        {
            var r = server.Http.Routes;
            var players = server.Players;
            var settings = server.Settings;

            // The domain list (ChooseDomainURL): this gate.
            r["/uri.json"] = q => new JObject { ["ips"] = new JArray(settings.Host), ["urls"] = new JArray(settings.Host + ":" + server.HttpPort) };

            r["/version/auth"] = q => new JObject
            {
                ["error"] = settings.UpdateAvailable || settings.ForceUpdate, ["code"] = 200, ["change"] = settings.ForceUpdate,
                ["url"] = settings.UpdateUrl, ["isOpen"] = true, ["payFlag"] = settings.PayFlag,
                ["status"] = 0, ["comment"] = "", ["miniMoney"] = 0, ["miniVip"] = settings.MiniEnterVip, ["appMask"] = 0, ["miniMask"] = 207, ["iconFlag"] = 0, // 207: 15, bit 6 (the gift pawn shop) and bit 7 (GameConfig.ChatOffset, the table chat)
            };

            r["/user/login"] = q =>
            {
                string name = Json.Str(q, "username"), password = Json.Str(q, "password");
                if (name == "" || password == "")
                    return Json.Error(4001);
                var p = players.FindByName(name);
                if (p == null)
                    return Json.Error(4008);
                if (p.Password != password)
                    return Json.Error(4015);
                return LoginReply(server, p);
            };

            r["/user/fastCreate"] = q => LoginReply(server, players.Create(null, NewPassword(), null, settings));

            r["/user/fastCreate/encryption"] = q =>
            {
                if (Json.Str(q, "sign") != Sign(q, settings))
                    return Json.Error(500, "bad sign");
                return LoginReply(server, players.Create(null, NewPassword(), null, settings));
            };

            r["/user"] = q => Register(server, q, false);
            r["/userPlc"] = q => Register(server, q, true);

            r["/userPlc/fastCreate"] = q =>
            {
                string phone = Json.Str(q, "phone");
                if (!CodeMatches(server, phone, Json.Str(q, "code")))
                    return Json.Error(4018);
                var p = players.FindByPhone(phone);
                if (p == null)
                {
                    p = players.Create(null, NewPassword(), null, settings);
                    p.Phone = phone;
                }
                return LoginReply(server, p);
            };

            r["/userPlcPhone/create"] = q =>
            {
                string phone = Json.Str(q, "phone"), password = Json.Str(q, "password");
                if (phone == "" || password == "")
                    return Json.Error(4001);
                if (!CodeMatches(server, phone, Json.Str(q, "code")))
                    return Json.Error(4018);
                if (players.FindByPhone(phone) != null || players.FindByName(phone) != null)
                    return Json.Error(4012);
                var p = players.Create(phone, password, null, settings);
                p.Phone = phone;
                return LoginReply(server, p);
            };

            r["/userPlc/smsCode"] = q =>
            {
                string phone = Json.Str(q, "phone");
                if (phone == "")
                    return Json.Error(4014);
                string code = new Random().Next(1000, 10000).ToString();
                server.SmsCodes[phone] = code;
                Console.WriteLine("GameServer SMS to {0}: code {1}", phone, code);
                return new JObject { ["error"] = false, ["code"] = 200, ["timer"] = settings.SmsTimerMs };
            };

            // WeChat sign-in and Alipay real-name authorisation refuse.
            r["/weichat/login"] = q => Json.Error(4005, "WeChat sign-in is not available");
            r["/account/onGetAliLoginAuth"] = q => Json.Error(500, "Alipay authorisation is not available");
        }

        /// <summary>Account register (/user) or with SMS code (/userPlc).</summary>
        private static JObject Register(Server server, JObject q, bool checkCode)
        {
            string name = Json.Str(q, "username"), password = Json.Str(q, "password"), nickname = Json.Str(q, "nickname"), phone = Json.Str(q, "phone");
            if (name == "" || password == "")
                return Json.Error(4001);
            if (password.Length < 6)
                return Json.Error(4002);
            if (checkCode && !CodeMatches(server, phone, Json.Str(q, "code")))
                return Json.Error(4018);
            if (server.Players.FindByName(name) != null)
                return Json.Error(4012);
            if (nickname != "" && server.Players.FindByNickname(nickname) != null)
                return Json.Error(5003);
            var p = server.Players.Create(name, password, nickname, server.Settings);
            p.Phone = phone;
            return LoginReply(server, p);
        }

        /// <summary>What Authen.CheckLoginRegisterResult and S_QuickStartInfo read; host/port name the TCP side.</summary>
        public static JObject LoginReply(Server server, Player p)
        {
            return new JObject
            {
                ["error"] = false, ["code"] = 200, ["token"] = server.Players.NewToken(p), ["uid"] = p.Uid,
                ["nickname"] = p.Nickname, ["password"] = p.Password, ["host"] = server.Settings.Host,
                ["port"] = server.TcpPort.ToString(), ["isOpen"] = true, ["hasOrder"] = 0, ["ismaster"] = 0,
            };
        }

        private static bool CodeMatches(Server server, string phone, string code)
        {
            string sent;
            return phone != "" && server.SmsCodes.TryGetValue(phone, out sent) && sent == code;
        }

        private static string NewPassword()
        {
            return new Random().Next(100000, 1000000).ToString();
        }

        /// <summary>
        /// The sign the client must send: every body field but "sign" as "name=value"
        /// (null → empty, bool → True/False, numbers invariant), sorted ordinally, then "serect=" + LoginKey,
        /// joined by "&amp;"; sign = lowercase hex MD5 of UTF-8(that string).
        /// </summary>
        public static string Sign(JObject q, Settings settings)
        {
            var fields = q.Properties().Where(f => f.Name != "sign").Select(f => f.Name + "=" + Text(f.Value)).ToArray();
            Array.Sort(fields, string.CompareOrdinal);
            var list = new List<string>(fields) { "serect=" + settings.LoginKey };
            string value = string.Join("&", list);
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("x2")));
        }

        private static string Text(JToken v)
        {
            switch (v.Type)
            {
                case JTokenType.Null: return "";
                case JTokenType.Boolean: return (bool)v ? "True" : "False";
                case JTokenType.Float: return ((double)v).ToString(CultureInfo.InvariantCulture);
                case JTokenType.Integer: return ((long)v).ToString(CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }
    }
}
