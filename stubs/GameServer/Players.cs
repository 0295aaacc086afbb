// Game-server stand-in: the players' accounts and state, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>One account and its player. Other route files may add fields in their own part.</summary>
    public partial class Player
    {
        public int Uid;
        public string Account;
        public string Password;
        public string Token;
        public string Nickname;
        public string Phone = "";
        public string Avatar = "http://media-bucket.example/header/header1.png";
        public int Sex = 1;
        public long Gold;
        public long Jewels;
        public int Vip;
        public int Level = 1;
        public long Exp;
        public int Cannon = 0; // the skin: Equipment owns skins 0..vip_level, so a new player has skin 0
        /// <summary>Cannon multiple level (S_Player.energy; the lobby compares it with the rooms' minMulti).</summary>
        public long Energy = 1;
        public bool IsNoble;
        public bool NeedNobleReward;
        /// <summary>Item id → count.</summary>
        public Dictionary<int, int> Bag = new Dictionary<int, int>();
        public List<JObject> Mail = new List<JObject>();
        public List<int> Friends = new List<int>();

        public long NextExp { get { return Level * 1000L; } }

        /// <summary>The player as S_Player reads it.</summary>
        public JObject ToJson()
        {
            return new JObject
            {
                ["uid"] = Uid,
                ["nickname"] = Nickname,
                ["sex"] = Sex,
                ["level"] = Level,
                ["avatar"] = Avatar,
                ["vip_level"] = Vip,
                ["jewel"] = Jewels,
                ["money"] = Gold,
                ["max_money"] = Gold,
                ["curr_exp"] = Exp,
                ["next_exp"] = NextExp,
                ["cash"] = 0,
                ["cannon"] = Cannon,
                ["energy"] = Energy,
                ["miniMask"] = 207, // 15, bit 6 (GameConfig.SendGiftOffset: the gift pawn shop) and bit 7 (GameConfig.ChatOffset: the table chat)
                ["isNoble"] = IsNoble,
                ["needNobleReward"] = NeedNobleReward,
                ["isAutoFire"] = IsNoble, // auto-fire is a noble right (G3)
                ["tomorrow"] = SignInRoutes.Tomorrow(this),
                ["nobleDate"] = 0,
                ["dayFirst"] = false,
                ["supperDoor"] = new JArray(),
                ["timerPayNextTime"] = 0,
                ["tomorrowNextTime"] = 0,
                ["authPhone"] = Phone != "",
                ["rankOpen"] = true,
                ["isPlcPlayer"] = Phone != "",
                ["payLimitFlag"] = false,
                ["dayPlayFirst"] = false,
                ["payOpenInfo"] = new JObject { ["upDaily"] = false, ["timerPay"] = false, ["paidGift"] = false, ["SuperLuckyDraw"] = false, ["TomorrowGift"] = false },
                ["accountCancelFlag"] = false,
                ["payAuthFlag"] = false,
                ["avatarFlag"] = false,
                ["newAuthPlayer"] = RealName != "",
                ["authPhoneNO"] = Phone,
            };
        }
    }

    public class Players
    {
        public readonly Dictionary<int, Player> ByUid = new Dictionary<int, Player>();
        private int _nextUid = 100001;

        public Player Create(string account, string password, string nickname, Settings settings)
        {
            var p = new Player
            {
                Uid = _nextUid++,
                Password = password,
                Gold = settings.StartGold,
                Jewels = settings.StartJewels,
            };
            p.Account = string.IsNullOrEmpty(account) ? "guest" + p.Uid : account;
            p.Nickname = string.IsNullOrEmpty(nickname) ? p.Account : nickname;
            ByUid[p.Uid] = p;
            return p;
        }

        public Player Get(int uid)
        {
            Player p;
            return ByUid.TryGetValue(uid, out p) ? p : null;
        }

        /// <summary>By account name, else by nickname (the client saves guests under their nickname).</summary>
        public Player FindByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return ByUid.Values.FirstOrDefault(p => p.Account == name) ?? ByUid.Values.FirstOrDefault(p => p.Nickname == name);
        }

        public Player FindByNickname(string nickname)
        {
            return ByUid.Values.FirstOrDefault(p => p.Nickname == nickname);
        }

        public Player FindByPhone(string phone)
        {
            return string.IsNullOrEmpty(phone) ? null : ByUid.Values.FirstOrDefault(p => p.Phone == phone);
        }

        public Player FindByToken(string token)
        {
            return string.IsNullOrEmpty(token) ? null : ByUid.Values.FirstOrDefault(p => p.Token == token);
        }

        public string NewToken(Player p)
        {
            p.Token = Guid.NewGuid().ToString("N");
            return p.Token;
        }
    }
}
