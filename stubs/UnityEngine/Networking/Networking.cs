// Engine stand-in: WWW and UnityWebRequest with real HTTP through one HttpClient (honours http_proxy). It speaks no
// TLS: an https address goes out as plain http, so it takes the same proxy as the others.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    internal static class Http
    {
        /// <summary>
        /// Every request is cut off after 30 seconds and reports "Request timeout", whereas a
        /// UnityWebRequest has no timeout by default (its timeout property is 0).
        /// </summary>
        internal static readonly HttpClient Client = new HttpClient(new HttpClientHandler()) { Timeout = TimeSpan.FromSeconds(30) };

        // Runs the request on the thread pool; done(status, body, error) is called there.
        internal static void Send(string url, string method, byte[] body, Dictionary<string, string> headers, Action<long, byte[], string> done)
        {
            Task.Run(async () =>
            {
                try
                {
                    var req = new HttpRequestMessage(new HttpMethod(method), url.StartsWith("https://") ? "http://" + url.Substring(8) : url);
                    if (body != null) req.Content = new ByteArrayContent(body);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                            {
                                req.Content.Headers.Remove(h.Key);
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                    using (var resp = await Client.SendAsync(req))
                    {
                        var data = await resp.Content.ReadAsByteArrayAsync();
                        int code = (int)resp.StatusCode;
                        done(code, data, code >= 200 && code < 300 ? null : "HTTP/1.1 " + code + " " + resp.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    done(0, new byte[0], e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message);
                }
            });
        }
    }

    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public byte[] data => bytes;
        public string text => Encoding.UTF8.GetString(bytes);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            // Only the URL and method go out, with no body or request headers, as this stub has no
            // upload handler or SetRequestHeader.
            Http.Send(url, method, null, null, (code, data, err) =>
            {
                responseCode = code;
                downloadHandler.bytes = data;
                error = err;
                isNetworkError = code == 0;
                isDone = true;
                op.done = true;
            });
            return op;
        }
        public AsyncOperation Send() => SendWebRequest();
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile bool finished;
        byte[] data = new byte[0];
        string errorText;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Http.Send(url, postData != null ? "POST" : "GET", postData, headers, (code, body, err) =>
            {
                data = body;
                errorText = err;
                finished = true;
            });
        }

        public string url { get; }
        public bool isDone => finished;
        /// <summary>
        /// Progress jumps from 0 to 1 when the reply arrives, while Unity's WWW reports partial
        /// progress during the download.
        /// </summary>
        public float progress => finished ? 1f : 0f;
        public string error => finished ? errorText : null;
        public byte[] bytes => data;
        public string text => Encoding.UTF8.GetString(data);
        public override bool keepWaiting => !finished;
        public void Dispose() { }
    }
}
