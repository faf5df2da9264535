// Stand-in for Unity's UnityEngine.WWW and WWWForm (no engine; see README): real HTTP through System.Net.Http.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false, AutomaticDecompression = DecompressionMethods.All });
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        string err;
        byte[] data = new byte[0];
        Dictionary<string, string> headers = new Dictionary<string, string>();
        AssetBundle bundle;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, byte[] postData, Hashtable headers)
            : this(url, postData, headers == null ? null : headers.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => Convert.ToString(e.Value)))
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Interlocked.Increment(ref InFlight);
            Task.Run(() => Fetch(postData, headers ?? new Dictionary<string, string>()));
        }

        async Task Fetch(byte[] post, Dictionary<string, string> sent)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    data = File.ReadAllBytes(new Uri(url).LocalPath);
                }
                else
                {
                    var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (post != null)
                    {
                        req.Content = new ByteArrayContent(post);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    foreach (var h in sent)
                    {
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                        {
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (var resp = await client.SendAsync(req, cancel.Token))
                    {
                        data = await resp.Content.ReadAsByteArrayAsync();
                        var got = new Dictionary<string, string>();
                        got["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (var h in resp.Headers.Concat(resp.Content.Headers))
                        {
                            got[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        headers = got;
                        if (!resp.IsSuccessStatusCode)
                        {
                            err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                err = e is OperationCanceledException ? "Aborted" : e.GetBaseException().Message;
            }
            done = true;
            Interlocked.Decrement(ref InFlight);
        }

        /// <summary>
        /// Count of requests started but not yet finished; Unity's WWW has no such member.
        /// </summary>
        internal static int InFlight;

        public string url { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// Jumps from 0 straight to 1 when the request ends; Unity reports the fraction downloaded
        /// so far.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : 0f; }
        }

        public string error
        {
            get { return done ? err : null; }
        }

        public byte[] bytes
        {
            get { return done ? data : new byte[0]; }
        }

        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return done ? headers : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && err == null)
                {
                    bundle = new AssetBundle(Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url), bytes);
                }
                return bundle;
            }
        }

        /// <summary>
        /// Ignores the downloaded bytes and all three arguments and returns an empty clip named
        /// after the url; Unity decodes the response into audio.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return new AudioClip { name = url };
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        /// <summary>
        /// Ignores version and caches nothing, so every call starts a fresh download; Unity keeps
        /// downloaded asset bundles in a cache keyed by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }

    public sealed class WWWForm
    {
        readonly List<string> names = new List<string>(), files = new List<string>(), types = new List<string>();
        readonly List<byte[]> values = new List<byte[]>();
        readonly string boundary = Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            Add(fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
        }

        void Add(string name, byte[] value, string file, string type)
        {
            names.Add(name);
            values.Add(value);
            files.Add(file);
            types.Add(type);
        }

        bool Multipart
        {
            get { return files.Any(f => f != null); }
        }

        public Hashtable headers
        {
            get
            {
                var h = new Hashtable();
                h["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (!Multipart)
                {
                    return Encoding.ASCII.GetBytes(string.Join("&", names.Select((n, i) =>
                        WWW.EscapeURL(n) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(values[i])))));
                }
                var s = new MemoryStream();
                Action<string> put = t => { var b = Encoding.UTF8.GetBytes(t); s.Write(b, 0, b.Length); };
                for (int i = 0; i < names.Count; i++)
                {
                    put("--" + boundary + "\r\nContent-Type: " + types[i] + "\r\nContent-disposition: form-data; name=\"" + names[i] + "\""
                        + (files[i] != null ? "; filename=\"" + files[i] + "\"" : "") + "\r\n\r\n");
                    s.Write(values[i], 0, values[i].Length);
                    put("\r\n");
                }
                put("--" + boundary + "--\r\n");
                return s.ToArray();
            }
        }
    }
}
