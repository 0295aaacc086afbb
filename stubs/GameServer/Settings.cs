// Game-server stand-in: its settings (ports, addresses, starting values); a JSON file may override them.
using System;
using System.IO;

namespace GameServer
{
    public partial class Settings
    {
        /// <summary>HTTP gate port; 0 picks any free port.</summary>
        public int HttpPort = 8080;
        /// <summary>TCP port of the Pomelo-style routes; 0 picks any free port.</summary>
        public int TcpPort = 3010;
        /// <summary>Host named in login replies and gate queries.</summary>
        public string Host = "127.0.0.1";
        /// <summary>The client's Public_LoginEncryption, which it puts in the signed string as "serect=".</summary>
        public string LoginKey = "YOUR_LOGIN_ENCRYPTION_KEY";
        /// <summary>Milliseconds the client waits before it may ask for another SMS code.</summary>
        public int SmsTimerMs = 60000;
        /// <summary>The version check answers that a newer version exists (at UpdateUrl); ForceUpdate makes it compulsory.</summary>
        public bool UpdateAvailable;
        public bool ForceUpdate;
        /// <summary>The version check's payFlag: purchases go straight to AiPay instead of the pay-method picker (D3).</summary>
        public bool PayFlag;
        public string UpdateUrl = "http://127.0.0.1/fish.apk";
        public long StartGold = 10000;
        public long StartJewels = 100;
        /// <summary>Seconds in the world before the daily online reward (M29), and its gold.</summary>
        public double OnlineRewardSeconds = 15;
        public long OnlineRewardGold = 2000;
        /// <summary>Seconds between the world red packets a player is offered (M30), the gold in one and how many may grab it.</summary>
        public double RedPacketSeconds = 20;
        public long RedPacketGold = 10000;
        public int RedPacketShares = 5;
        /// <summary>Seconds from the first look at the tomorrow gift (and from each claim) until it may be claimed (M27).</summary>
        public double TomorrowGiftSeconds = 30;
        /// <summary>Length of a PVP arena round in seconds, and the bullets each fighter has for it.</summary>
        public int PvpRoundSeconds = 120;
        public long PvpBullets = 500;
        /// <summary>Room id and arena type of the grand competition (the client's GrandPVPType).</summary>
        public int GrandPVPType = 5;
        /// <summary>Bullets of a grand-competition round.</summary>
        public long RankBullets = 300;
        /// <summary>Seconds of a grand-competition day: the first look at the competition after it closes the day (every seventh
        /// also its week) and rewards its ranks.</summary>
        public double RankDaySeconds = 86400;
        /// <summary>Least VIP level that opens the casino's side games (M5).</summary>
        public int MiniEnterVip = 0;
        /// <summary>Slot machine (miniShake): betting and balance phases (ms), least money to queue as banker.</summary>
        public int ShakeBetMs = 15000;
        public int ShakeBalanceMs = 12000;
        public long ShakeBankerMoney = 5000;
        /// <summary>Red-black war (miniBlack): betting and balance phases (ms).</summary>
        public int BlackBetMs = 15000;
        public int BlackBalanceMs = 14000;
        /// <summary>Center war (miniWar): betting and balance phases (ms).</summary>
        public int WarBetMs = 20000;
        public int WarBalanceMs = 20000;
        /// <summary>Bull fight: milliseconds of the betting phase and of the settlement and rest that follow.</summary>
        public int BullBetMs = 8000;
        public int BullRestMs = 8000;
        /// <summary>Bull fight: least gold to take a seat, to bring to the banker's chair, and the stake of a follower.</summary>
        public long BullSeatMoney = 5000;
        public long BullBankerMin = 5000;
        public long BullFollowMoney = 1000;
        /// <summary>Lottery: milliseconds between draws, gold a multiplier costs (the page on opening reckons 20000; 1000 lets a new guest play), and what a winning one pays.</summary>
        public int LotteryRoundMs = 20000;
        public long LotteryUnit = 1000;
        public int LotteryOdds = 5;
        /// <summary>Water slot: a spin that wins this many stakes or more goes into the big-win history.</summary>
        public int WaterBigWin = 20;
        /// <summary>Folder of the server's data files (CDN texts under cdn/).</summary>
        public string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
    }
}
