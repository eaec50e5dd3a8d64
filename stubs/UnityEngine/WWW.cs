// Stand-in for Unity's WWW and Caching: real HTTP through HttpClient, with a host map that sends the game's server names to local addresses.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        // Key "host" or "host:port", value "address" or "address:port". Filled from GAME_HOSTS ("host[:port]=address[:port];...") on first use.
        public static readonly Dictionary<string, string> HostMap = LoadHostMap();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] data;
        string failure;

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// This stub gives only 0 or 1, unlike Unity's WWW, which reports the download's progress
        /// in between.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public byte[] bytes { get { return done ? data ?? new byte[0] : null; } }
        public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }
        public string error { get { return done ? failure : null; } }
        public AssetBundle assetBundle { get; private set; }

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            HttpRequestMessage request;
            try
            {
                request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, MapHost(url));
            }
            catch (Exception e)
            {
                failure = e.Message;
                done = true;
                return;
            }
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    if (request.Headers.TryAddWithoutValidation(header.Key, header.Value) || request.Content == null) continue;
                    request.Content.Headers.Remove(header.Key);
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            EngineHost.BeginNetwork();
            Task.Run(() => Send(request));
        }

        WWW(string url, AssetBundle bundle, string failure)
        {
            this.url = url;
            assetBundle = bundle;
            this.failure = failure;
            done = true;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                {
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                request.Dispose();
                done = true;
                EngineHost.EndNetwork();
            }
        }

        // The bundle name is the last path segment of the url; the bundle is opened at once from the local bundles.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version argument is never read here, unlike Unity, which compares it with the
            // cached copy to decide whether to download the bundle again.
            string path = url;
            int query = path.IndexOfAny(new[] { '?', '#' });
            if (query >= 0) path = path.Substring(0, query);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            AssetBundle bundle = AssetBundle.OpenBundle(name);
            return new WWW(url, bundle, bundle == null ? "Cannot load AssetBundle '" + name + "' from " + url : null);
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        static Dictionary<string, string> LoadHostMap()
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string setting = Environment.GetEnvironmentVariable("GAME_HOSTS");
            if (string.IsNullOrEmpty(setting)) return map;
            foreach (string entry in setting.Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0) map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
            }
            return map;
        }

        static string MapHost(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
            string target;
            if (!HostMap.TryGetValue(uri.Host + ":" + uri.Port, out target) && !HostMap.TryGetValue(uri.Host, out target)) return url;
            UriBuilder builder = new UriBuilder(uri);
            int colon = target.LastIndexOf(':');
            if (colon > 0 && target.IndexOf(']') < colon)
            {
                builder.Host = target.Substring(0, colon);
                builder.Port = int.Parse(target.Substring(colon + 1));
            }
            else
            {
                builder.Host = target;
            }
            return builder.Uri.ToString();
        }
    }

    public static class Caching
    {
        // Nothing is cached between runs: bundles are opened from the local bundle folder, so the cache is always ready.
        public static bool ready { get { return true; } }
    }
}
