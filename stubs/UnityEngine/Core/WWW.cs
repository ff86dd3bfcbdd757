// Stand-in for UnityEngine.WWW: real HTTP through System.Net.Http (file:// read from disk); a bundle is read from the engine's cache or downloaded into it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task request;
        private readonly string cacheFile;
        private byte[] body = new byte[0];

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null)
        {
        }

        private WWW(string url, byte[] postData, Dictionary<string, string> headers, string cacheFile)
        {
            this.url = url;
            this.cacheFile = cacheFile;
            request = Task.Run(() => Send(postData, headers));
        }

        public string url { get; }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        /// <summary>
        /// Only 0 or 1 here. Unity reports partial progress while a download is running.
        /// </summary>
        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error { get; private set; }

        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public byte[] bytes
        {
            get { return body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(body); }
        }

        public int bytesDownloaded
        {
            get { return body.Length; }
        }

        /// <summary>
        /// Here only a WWW made by LoadFromCacheOrDownload yields a bundle. In Unity a plain WWW to
        /// a bundle URL also gives one.
        /// </summary>
        public AssetBundle assetBundle
        {
            get { return cacheFile != null && isDone && error == null ? AssetBundle.Read(Path.GetFileName(new Uri(url).AbsolutePath), body) : null; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, null, null, Caching.PathFor(url, Caching.VersionText(version)));
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            return new WWW(url, null, null, Caching.PathFor(url, hash.ToString()));
        }

        /// <summary>
        /// Spaces become %20 here through Uri.EscapeDataString, while Unity's EscapeURL writes them
        /// as +. UnEscapeURL here likewise leaves + as it is.
        /// </summary>
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s);
        }

        /// <summary>
        /// Does nothing here. Unity's Dispose aborts a running request and frees its data.
        /// </summary>
        public void Dispose()
        {
        }

        private async Task Send(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (cacheFile != null && File.Exists(cacheFile))
                {
                    body = File.ReadAllBytes(cacheFile);
                    return;
                }
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    body = File.ReadAllBytes(uri.LocalPath);
                }
                else
                {
                    await Download(uri, postData, headers).ConfigureAwait(false);
                }
                if (cacheFile != null && error == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
                    File.WriteAllBytes(cacheFile, body);
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        private async Task Download(Uri uri, byte[] postData, Dictionary<string, string> headers)
        {
            using (HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri))
            {
                if (postData != null)
                {
                    message.Content = new ByteArrayContent(postData);
                }
                foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    {
                        message.Content = message.Content ?? new ByteArrayContent(new byte[0]);
                        message.Content.Headers.Remove(header.Key);
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                using (HttpResponseMessage response = await Client.SendAsync(message).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    responseHeaders = response.Headers.Concat(response.Content.Headers)
                        .GroupBy(h => h.Key.ToUpperInvariant()).ToDictionary(g => g.Key, g => string.Join(", ", g.First().Value));
                    responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
        }
    }
}
