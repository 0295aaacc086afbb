// Game-server stand-in: the server — HTTP gate, TCP routes, sessions and the players' state in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        public readonly Settings Settings;
        public readonly Players Players = new Players();
        public readonly Router Router = new Router();
        public readonly HttpGate Http;
        /// <summary>Phone → the last SMS code "sent" to it.</summary>
        public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
        /// <summary>Route handlers, HTTP handlers and timers take this lock while they touch the state.</summary>
        public readonly object Lock = new object();
        public int HttpPort;
        /// <summary>Told of each request or timer that failed (a test fails on it).</summary>
        public event Action<string> Failed;
        public int TcpPort;

        private readonly List<Session> _sessions = new List<Session>();
        private TcpListener _listener;

        public Server(Settings s)
        {
            Settings = s ?? new Settings();
            Http = new HttpGate(this);
            Gate.Register(this);
            Router.RegisterAll();
            RewardRoutes.Start(this);
        }

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Settings.TcpPort);
            _listener.Start();
            TcpPort = ((IPEndPoint)_listener.LocalEndpoint).Port;
            var thread = new Thread(AcceptLoop) { IsBackground = true };
            thread.Start();
            HttpPort = Http.Start(Settings.HttpPort);
        }

        public void Stop()
        {
            Http.Stop();
            if (_listener != null)
                _listener.Stop();
            Session[] all;
            lock (_sessions)
                all = _sessions.ToArray();
            foreach (var s in all)
                s.Close();
        }

        /// <summary>The live session of a player, or null.</summary>
        public Session SessionOf(int uid)
        {
            lock (_sessions)
                return _sessions.FirstOrDefault(s => !s.Closed && s.Player != null && s.Player.Uid == uid);
        }

        public IEnumerable<Session> Sessions
        {
            get { lock (_sessions) return _sessions.Where(s => !s.Closed && s.Player != null).ToArray(); }
        }

        public void PushToPlayer(int uid, string route, JObject body)
        {
            var s = SessionOf(uid);
            if (s != null)
                s.Push(route, body);
        }

        /// <summary>Binds a player to a session; an older session of the same player is kicked ("relogin").</summary>
        public void Enter(Session session, Player player)
        {
            var old = SessionOf(player.Uid);
            if (old != null && old != session)
                old.Kick("relogin");
            session.Player = player;
        }

        internal JObject Handle(Session session, string route, JObject body)
        {
            Func<Session, JObject, JObject> handler;
            if (!Router.Routes.TryGetValue(route, out handler))
            {
                Fail("no route " + route);
                return Json.Error(500, "no route " + route);
            }
            try
            {
                lock (Lock)
                    return handler(session, body) ?? Json.Ok();
            }
            catch (Exception e)
            {
                Fail(route + " failed: " + e);
                return Json.Error(500, e.Message);
            }
        }

        internal void Fail(string what)
        {
            Console.WriteLine("GameServer: " + what);
            Failed?.Invoke(what);
        }

        internal void Left(Session session)
        {
            lock (_sessions)
                _sessions.Remove(session);
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                var session = new Session(this, tcp);
                lock (_sessions)
                    _sessions.Add(session);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
