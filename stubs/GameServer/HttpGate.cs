// Game-server stand-in: a tiny HTTP/1.1 server on 127.0.0.1 — the gate's POST routes and the CDN texts under Data/cdn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class HttpGate
    {
        /// <summary>Path → handler of the JSON request body; the result is the JSON reply.</summary>
        public readonly Dictionary<string, Func<JObject, JObject>> Routes = new Dictionary<string, Func<JObject, JObject>>();

        private readonly Server _server;
        private TcpListener _listener;
        /// <summary>Path → the bytes a PUT uploaded there (an avatar from the album).</summary>
        private readonly Dictionary<string, byte[]> _uploads = new Dictionary<string, byte[]>();

        public HttpGate(Server server)
        {
            _server = server;
        }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (_listener != null)
                _listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient tcp)
        {
            using (tcp)
            {
                try
                {
                    var stream = tcp.GetStream();
                    string requestLine = ReadLine(stream);
                    if (string.IsNullOrEmpty(requestLine))
                        return;
                    var parts = requestLine.Split(' ');
                    int length = 0;
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(colon + 1).Trim());
                    }
                    var body = new byte[length];
                    int read = 0;
                    while (read < length)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0)
                            break;
                        read += n;
                    }
                    int status;
                    string contentType;
                    byte[] content = Handle(parts[0], parts.Length > 1 ? parts[1] : "/", body, out status, out contentType);
                    var head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                        status, status == 200 ? "OK" : "Not Found", contentType, content.Length);
                    var headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("GameServer http: " + e.Message);
                }
            }
        }

        /// <summary>Routes by path; a request that came through http_proxy has an absolute URI.</summary>
        private byte[] Handle(string method, string target, byte[] body, out int status, out string contentType)
        {
            string path = target;
            if (target.StartsWith("http://") || target.StartsWith("https://"))
                path = new Uri(target).AbsolutePath;
            int q = path.IndexOf('?');
            if (q >= 0)
                path = path.Substring(0, q);
            path = Uri.UnescapeDataString(path);

            status = 200;
            Func<JObject, JObject> handler;
            if (Routes.TryGetValue(path, out handler))
            {
                contentType = "application/json";
                JObject reply;
                try
                {
                    var request = Json.Parse(Encoding.UTF8.GetString(body));
                    lock (_server.Lock)
                        reply = handler(request);
                }
                catch (Exception e)
                {
                    _server.Fail("http " + path + " failed: " + e);
                    reply = Json.Error(500, e.Message);
                }
                return Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            }

            // A PUT keeps its bytes, which a GET of the same path serves back.
            lock (_server.Lock)
            {
                if (method == "PUT")
                    _uploads[path] = body;
                if (_uploads.TryGetValue(path, out byte[] uploaded))
                {
                    contentType = "image/png";
                    return uploaded;
                }
            }

            string root = Path.GetFullPath(Path.Combine(_server.Settings.DataFolder, "cdn"));
            string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            // A preset avatar without art of its own is the blank picture.
            if (path.StartsWith("/header/") && !File.Exists(file))
                file = Path.Combine(root, "header", "header1.png");
            if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                contentType = file.EndsWith(".json") ? "application/json" : "text/plain; charset=utf-8";
                return File.ReadAllBytes(file);
            }
            status = 404;
            contentType = "text/plain";
            return Encoding.UTF8.GetBytes("not found");
        }

        private static string ReadLine(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                    bytes.Add((byte)b);
            }
            return b < 0 && bytes.Count == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
