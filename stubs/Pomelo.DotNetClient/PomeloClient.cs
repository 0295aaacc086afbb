// Library stand-in: the Pomelo client over TCP; frames are a 4-byte big-endian length and UTF-8 JSON {id, route, body}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;
using UnityEngine;

namespace Pomelo.DotNetClient
{
    public class PomeloClient : IDisposable
    {
        /// <summary>A request with no reply after this many seconds turns the state to Overtime.</summary>
        public static float RequestTimeoutSeconds = 10;

        public event Action<NetWorkState> NetWorkStateChangedEvent;

        public NetWorkState CurrentNetWorkState { get { return _state; } }

        private class Pending { public Action<JsonObject> Callback; public DateTime Sent; }

        private readonly object _lock = new object();
        private readonly Dictionary<long, Pending> _pending = new Dictionary<long, Pending>();
        private readonly Dictionary<string, List<Action<JsonObject>>> _handlers = new Dictionary<string, List<Action<JsonObject>>>();
        private volatile NetWorkState _state = NetWorkState.Closed;
        private volatile bool _disposed;
        private TcpClient _tcp;
        private NetworkStream _stream;
        private Timer _timer;
        private long _nextId;

        public PomeloClient()
        {
        }

        public void initClient(string host, int port, Action callback)
        {
            SetState(NetWorkState.Connecting);
            var thread = new Thread(() =>
            {
                try
                {
                    var tcp = new TcpClient();
                    tcp.NoDelay = true;
                    tcp.Connect(host, port);
                    lock (_lock)
                    {
                        if (_disposed) { tcp.Close(); return; }
                        _tcp = tcp;
                        _stream = tcp.GetStream();
                        _timer = new Timer(CheckTimeouts, null, 100, 100);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("PomeloClient connect failed: " + e.Message);
                    Lost();
                    return;
                }
                SetState(NetWorkState.Connected);
                Deliver(callback);
                ReadLoop();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void connect(JsonObject user, Action<JsonObject> callback)
        {
            // The handshake here is an ordinary request on the route sys.handshake, answered like
            // any other reply. The Pomelo protocol instead exchanges handshake and handshake-ack
            // packages of their own types before any request.
            request("sys.handshake", user ?? new JsonObject(), body =>
            {
                SetState(NetWorkState.Active);
                if (callback != null)
                    callback(body);
            });
        }

        public void request(string route, JsonObject msg, Action<JsonObject> callback)
        {
            long id = Interlocked.Increment(ref _nextId);
            lock (_lock)
                _pending[id] = new Pending { Callback = callback, Sent = DateTime.UtcNow };
            Send(id, route, msg);
        }

        public void on(string route, Action<JsonObject> callback)
        {
            lock (_lock)
            {
                List<Action<JsonObject>> list;
                if (!_handlers.TryGetValue(route, out list))
                    _handlers[route] = list = new List<Action<JsonObject>>();
                list.Add(callback);
            }
        }

        public void RemoveOn(string route)
        {
            lock (_lock)
                _handlers.Remove(route);
        }

        /// <summary>Closes quietly: the state becomes Closed and no event or callback is delivered afterwards.</summary>
        public void Dispose()
        {
            lock (_lock)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _state = NetWorkState.Closed;
                _pending.Clear();
                _handlers.Clear();
                if (_timer != null) _timer.Dispose();
                if (_tcp != null) _tcp.Close();
            }
        }

        private void Send(long id, string route, JsonObject msg)
        {
            var frame = new JsonObject();
            frame["id"] = id;
            frame["route"] = route;
            frame["body"] = msg ?? new JsonObject();
            byte[] json = Encoding.UTF8.GetBytes(frame.ToString());
            byte[] data = new byte[4 + json.Length];
            data[0] = (byte)(json.Length >> 24);
            data[1] = (byte)(json.Length >> 16);
            data[2] = (byte)(json.Length >> 8);
            data[3] = (byte)json.Length;
            Buffer.BlockCopy(json, 0, data, 4, json.Length);
            try
            {
                lock (_lock)
                {
                    if (_disposed || _stream == null)
                        return;
                    _stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                Lost();
            }
        }

        private void ReadLoop()
        {
            var header = new byte[4];
            try
            {
                while (!_disposed)
                {
                    if (!ReadExactly(header))
                        break;
                    int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    var buffer = new byte[length];
                    if (!ReadExactly(buffer))
                        break;
                    var frame = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(buffer)) as JsonObject;
                    if (frame != null)
                        Dispatch(frame);
                }
            }
            catch (Exception e)
            {
                if (!_disposed && !(e is IOException) && !(e is ObjectDisposedException))
                    Console.WriteLine("PomeloClient read failed: " + e.Message);
            }
            Lost();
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

        private void Dispatch(JsonObject frame)
        {
            long id = frame.ContainsKey("id") && frame["id"] != null ? Convert.ToInt64(frame["id"]) : 0;
            string route = frame.ContainsKey("route") && frame["route"] != null ? frame["route"].ToString() : "";
            var body = (frame.ContainsKey("body") ? frame["body"] as JsonObject : null) ?? new JsonObject();
            if (id > 0)
            {
                Pending pending;
                lock (_lock)
                {
                    if (!_pending.TryGetValue(id, out pending))
                        return;
                    _pending.Remove(id);
                }
                if (_state == NetWorkState.Overtime)
                    SetState(NetWorkState.Active);
                if (pending.Callback != null)
                    Deliver(() => pending.Callback(body));
            }
            else if (route == "sys.kick")
            {
                // A kick arrives here as a frame on the route sys.kick. In the Pomelo protocol, a
                // kick is a package type of its own, separate from data messages.
                bool relogin = body.ContainsKey("reason") && Convert.ToString(body["reason"]) == "relogin";
                SetState(relogin ? NetWorkState.Kick : NetWorkState.KickByServer);
            }
            else
            {
                Action<JsonObject>[] handlers;
                lock (_lock)
                {
                    List<Action<JsonObject>> list;
                    if (!_handlers.TryGetValue(route, out list))
                        return;
                    handlers = list.ToArray();
                }
                foreach (var handler in handlers)
                    Deliver(() => handler(body));
            }
        }

        private void CheckTimeouts(object unused)
        {
            if (_disposed || _state != NetWorkState.Active && _state != NetWorkState.Connected)
                return;
            bool late = false;
            lock (_lock)
            {
                foreach (var p in _pending.Values)
                    if ((DateTime.UtcNow - p.Sent).TotalSeconds > RequestTimeoutSeconds)
                        late = true;
            }
            if (late)
                SetState(NetWorkState.Overtime);
        }

        /// <summary>The socket failed or the server closed it: Disconnected, unless already closed or kicked.</summary>
        private void Lost()
        {
            lock (_lock)
            {
                if (_timer != null) _timer.Dispose();
                if (_tcp != null) _tcp.Close();
                if (_disposed || _state == NetWorkState.Kick || _state == NetWorkState.KickByServer || _state == NetWorkState.Disconnected)
                    return;
            }
            SetState(NetWorkState.Disconnected);
        }

        private void SetState(NetWorkState state)
        {
            lock (_lock)
            {
                if (_disposed || _state == state)
                    return;
                _state = state;
            }
            Deliver(() =>
            {
                var handler = NetWorkStateChangedEvent;
                if (handler != null)
                    handler(state);
            });
        }

        /// <summary>Every callback runs on the player loop's main thread, and none after Dispose.</summary>
        private void Deliver(Action action)
        {
            Player.Post(() =>
            {
                if (!_disposed)
                    action();
            });
        }
    }
}
