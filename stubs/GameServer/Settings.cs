// Game-server stand-in: its settings (ports, addresses, starting values); a JSON file may override them.
using System;
using System.IO;

namespace GameServer
{
    public class Settings
    {
        /// <summary>HTTP gate port; 0 picks any free port.</summary>
        public int HttpPort = 8080;
        /// <summary>TCP port of the Pomelo-style routes; 0 picks any free port.</summary>
        public int TcpPort = 3010;
        /// <summary>Host named in login replies and gate queries.</summary>
        public string Host = "127.0.0.1";
        /// <summary>The client's Public_LoginEncryption, which it puts in the signed string as "serect=".</summary>
        public string LoginKey = "YOUR_LOGIN_ENCRYPTION_KEY";
        /// <summary>Shared key the sign is hashed with (see /work/notes/sign.md).</summary>
        public string SignKey = "stand-in";
        /// <summary>Milliseconds the client waits before it may ask for another SMS code.</summary>
        public int SmsTimerMs = 60000;
        /// <summary>The version check answers that a newer version exists (at UpdateUrl); ForceUpdate makes it compulsory.</summary>
        public bool UpdateAvailable;
        public bool ForceUpdate;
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
        /// <summary>Folder of the server's data files (CDN texts under cdn/).</summary>
        public string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
    }
}
