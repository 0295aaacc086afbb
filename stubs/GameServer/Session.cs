// Game-server stand-in: one client connection on the TCP side (frames: 4-byte big-endian length, UTF-8 JSON {id, route, body}).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Session
    {
        public readonly Server Server;
        /// <summary>The player after connector.entryHandler.enter; null before.</summary>
        public Player Player;
        public bool Closed;

        private readonly TcpClient _tcp;
        private readonly NetworkStream _stream;
        private readonly object _writeLock = new object();

        public Session(Server server, TcpClient tcp)
        {
            Server = server;
            _tcp = tcp;
            _tcp.NoDelay = true;
            _stream = tcp.GetStream();
        }

        /// <summary>A push (id 0) on the given route.</summary>
        public void Push(string route, JObject body)
        {
            Write(0, route, body);
        }

        /// <summary>The usual payload push: onWorldChat (or another channel) with "command".</summary>
        public void PushCommand(string command, JObject body, string channel = "onWorldChat")
        {
            body["command"] = command;
            Push(channel, body);
        }

        /// <summary>Sends sys.kick ("relogin" or "server") and closes the connection.</summary>
        public void Kick(string reason)
        {
            Push("sys.kick", new JObject { ["reason"] = reason });
            Close();
        }

        public void Close()
        {
            lock (_writeLock)
            {
                if (Closed)
                    return;
                Closed = true;
                _tcp.Close();
            }
        }

        internal void Run()
        {
            var header = new byte[4];
            try
            {
                while (!Closed)
                {
                    if (!ReadExactly(header))
                        break;
                    var buffer = new byte[(header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3]];
                    if (!ReadExactly(buffer))
                        break;
                    var frame = Json.Parse(Encoding.UTF8.GetString(buffer));
                    long id = frame.Value<long?>("id") ?? 0;
                    string route = Json.Str(frame, "route");
                    var body = frame["body"] as JObject ?? new JObject();
                    var reply = Server.Handle(this, route, body);
                    if (id > 0)
                        Write(id, route, reply);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e)
            {
                Server.Fail("session: " + e);
            }
            Close();
            Server.Left(this);
        }

        private bool ReadExactly(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = _stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        private void Write(long id, string route, JObject body)
        {
            var frame = new JObject { ["id"] = id, ["route"] = route, ["body"] = body ?? new JObject() };
            byte[] json = Encoding.UTF8.GetBytes(frame.ToString(Formatting.None));
            byte[] data = new byte[4 + json.Length];
            data[0] = (byte)(json.Length >> 24);
            data[1] = (byte)(json.Length >> 16);
            data[2] = (byte)(json.Length >> 8);
            data[3] = (byte)json.Length;
            Buffer.BlockCopy(json, 0, data, 4, json.Length);
            lock (_writeLock)
            {
                if (Closed)
                    return;
                try { _stream.Write(data, 0, data.Length); }
                catch (Exception) { Closed = true; _tcp.Close(); }
            }
        }
    }
}
