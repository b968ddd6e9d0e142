// Stand-in for UnityEngine (outside code, not available here): WWW and WWWForm over real HTTP (System.Net.Http) and local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>
    /// GET (or POST of a form, x-www-form-urlencoded UTF-8) on a background task; file:// urls and plain paths read
    /// the file. While any is in flight the frame loop waits for it in real time (Runtime.Busy).
    /// </summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;
        static WWW() { Runtime.Busy.Add(() => Volatile.Read(ref pending) > 0); }

        volatile bool done;
        string err;
        byte[] data = new byte[0];
        Texture2D tex;

        public bool isDone { get { return done; } }
        /// <summary>Null on success; the failure, or "status reason" for a reply other than 2xx.</summary>
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text
        {
            get
            {
                if (!done) return "";
                using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd();
            }
        }
        /// <summary>The reply as an image: a Texture2D with the PNG/JPEG size, else 2x2.</summary>
        public Texture2D texture
        {
            get
            {
                if (tex == null && done) { tex = new Texture2D(2, 2); tex.LoadImage(data); }
                return tex;
            }
        }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            Interlocked.Increment(ref pending);
            Task.Run(async () =>
            {
                try { await Fetch(url, form); }
                catch (TaskCanceledException) { err = "Request timeout"; }
                catch (Exception e) { err = e.Message; }
                finally { done = true; Interlocked.Decrement(ref pending); }
            });
        }

        async Task Fetch(string url, WWWForm form)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
            {
                string path = url;
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    path = "/" + Uri.UnescapeDataString(url.Substring(5)).TrimStart('/');
                data = await File.ReadAllBytesAsync(path);
                return;
            }
            using (var reply = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
            {
                data = await reply.Content.ReadAsByteArrayAsync();
                if (!reply.IsSuccessStatusCode) err = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
        }

        public void Dispose() { }
    }
}
