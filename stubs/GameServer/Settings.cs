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
        /// <summary>Length of a PVP arena round in seconds.</summary>
        public int PvpRoundSeconds = 120;
        /// <summary>Room id and arena type of the grand competition (the client's GrandPVPType).</summary>
        public int GrandPVPType = 5;
        /// <summary>Bullets of a grand-competition round.</summary>
        public long RankBullets = 300;
        /// <summary>Folder of the server's data files (CDN texts under cdn/).</summary>
        public string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
    }
}
