// Stand-in for the Unity engine's WWW: a real request over HttpClient (GET, or POST with a form or bytes),
// or a read of a file:// path. Yielded in a coroutine, it resumes the coroutine when the request is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly Task m_task;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_task = Fetch(url, postData, headers);
            FrameLoop.AddPending(m_task);
        }

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(address.Substring("file://".Length));
                    m_bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                using (var response = await s_client.SendAsync(request).ConfigureAwait(false))
                {
                    m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    foreach (var h in response.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.InnerException?.Message ?? e.Message;
            }
        }

        public string url { get; }
        public bool isDone { get { return m_task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 here; Unity reports the fraction done while the request runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_error : null; } }
        public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        /// <summary>
        /// Always a new blank 2x2 texture; the downloaded bytes are not decoded into it, as Unity
        /// would do.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        /// <summary>
        /// An empty bundle; the downloaded bytes are not loaded into it, unlike Unity.
        /// </summary>
        public AssetBundle assetBundle { get { return new AssetBundle(); } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Does nothing here; Unity's Dispose aborts a running request and frees it.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// The version is ignored and nothing is cached: every call downloads anew, unlike Unity's
        /// cache keyed by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return string.IsNullOrEmpty(s) ? s : System.Web.HttpUtility.UrlEncode(s, e); }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e) { return string.IsNullOrEmpty(s) ? s : System.Web.HttpUtility.UrlDecode(s, e); }
    }
}
