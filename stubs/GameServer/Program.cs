// Game-server stand-in: the program — `--http PORT --tcp PORT [--settings FILE]` (0 = any free port).
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var settings = new Settings();
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--settings")
                    JsonConvert.PopulateObject(File.ReadAllText(args[i + 1]), settings);
            }
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--http")
                    settings.HttpPort = int.Parse(args[i + 1]);
                else if (args[i] == "--tcp")
                    settings.TcpPort = int.Parse(args[i + 1]);
            }
            var server = new Server(settings);
            server.Start();
            Console.WriteLine("GameServer http={0} tcp={1}", server.HttpPort, server.TcpPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
