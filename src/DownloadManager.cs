/*
 * Downloads a URL into a file on its own background thread while the caller polls progress and
 * completion. Start launches Download, which streams the body in 64 KB chunks and updates the
 * progress fraction as bytes arrive. Download sets the done flag last, after success and after
 * failure alike.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;

/// <summary>
/// Downloads a URL to a file on a worker thread; the caller polls isDone and process (0..1).
/// </summary>
public class DownloadManager
{
    private readonly string _url;
    private readonly string _savePath;
    private volatile bool _isDone;
    /// <summary>
    /// This stays 0 until success when the response has no Content-Length; for example, 131072 of
    /// 524288 bytes gives 0.25.
    /// </summary>
    private float _process;

    public DownloadManager(string url, string savePath)
    {
        _url = url;
        _savePath = savePath;
    }

    /// <summary>
    /// Finished, whether the file was saved or the download failed (the error is logged).
    /// </summary>
    public bool isDone { get { return _isDone; } }

    public float process { get { return _process; } }

    public void Start()
    {
        Thread thread = new Thread(Download);
        thread.IsBackground = true;
        thread.Start();
    }

    private void Download()
    {
        try
        {
            // ResponseHeadersRead lets the call return once the headers arrive, so the body is
            // streamed instead of being buffered in memory.
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = client.GetAsync(_url, HttpCompletionOption.ResponseHeadersRead).Result)
            {
                // A non-success status throws here, before File.Create runs, so no file is written
                // for it.
                response.EnsureSuccessStatusCode();
                long? total = response.Content.Headers.ContentLength;
                using (Stream input = response.Content.ReadAsStreamAsync().Result)
                using (FileStream output = File.Create(_savePath))
                {
                    byte[] buffer = new byte[64 * 1024];
                    long received = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        received += read;
                        if (total.HasValue && total.Value > 0)
                        {
                            _process = (float)received / total.Value;
                        }
                    }
                }
            }
            _process = 1f;
        }
        catch (Exception e)
        {
            Debug.LogError("Download failed: " + _url + " " + e.Message);
        }
        _isDone = true;
    }
}
