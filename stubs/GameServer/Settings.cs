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
        public long StartGold = 10000;
        public long StartJewels = 100;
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
        /// <summary>Folder of the server's data files (CDN texts under cdn/).</summary>
        public string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
    }
}
