// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm over HttpClient (http and file URLs), AssetBundle (a zip
// of the files it holds, read as TextAssets) and Caching as plain holders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        static readonly List<Task> s_pending = new List<Task>();

        sealed class Result { public byte[] bytes = new byte[0]; public string error; public Dictionary<string, string> headers = new Dictionary<string, string>(); }
        readonly Task<Result> m_task;
        Texture2D m_texture;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_task = Fetch(url, postData, headers);
            lock (s_pending) s_pending.Add(m_task);
        }

        static async Task<Result> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Result r = new Result();
            try
            {
                Uri uri;
                if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { r.error = "Malformed URL: " + url; return r; }
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (!File.Exists(path)) { r.error = "Couldn't open file " + path; return r; }
                    r.bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                    return r;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var kv in headers)
                    {
                        if (req.Content != null && kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            req.Content.Headers.Remove(kv.Key);
                            req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                        else req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                using (HttpResponseMessage resp = await s_client.SendAsync(req).ConfigureAwait(false))
                {
                    r.bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    r.headers["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (!resp.IsSuccessStatusCode) r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { r.error = e.InnerException != null ? e.InnerException.Message : e.Message; }
            return r;
        }

        /// <summary>Called by the frame loop: lets pending requests finish in real time (up to one frame) so simulated time does not race ahead of them.</summary>
        internal static void WaitForPending(float seconds)
        {
            Task[] tasks;
            lock (s_pending) { s_pending.RemoveAll(t => t.IsCompleted); tasks = s_pending.ToArray(); }
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
        }

        Result Done { get { return m_task.IsCompleted ? m_task.Result : null; } }
        public string url { get; private set; }
        public bool isDone { get { return m_task.IsCompleted; } }
        /// <summary>
        /// Jumps straight from 0 to 1, unlike Unity, which reports fractional download progress.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return Done == null ? null : Done.error; } }
        public byte[] bytes { get { return Done == null ? new byte[0] : Done.bytes; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        /// <summary>A blank Texture2D holding the downloaded bytes.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.LoadImage(bytes); m_texture.name = url; }
                return m_texture;
            }
        }
        /// <summary>
        /// Does nothing, unlike Unity, where Dispose aborts the request and frees its data.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        /// <summary>
        /// The encoding argument is ignored and the text is always escaped as UTF-8, unlike Unity,
        /// which uses the encoding it is given.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_fields = new List<KeyValuePair<string, byte[]>>();
        readonly List<string[]> m_files = new List<string[]>();
        readonly List<byte[]> m_fileData = new List<byte[]>();
        readonly string m_boundary = "----UnityStandIn" + Guid.NewGuid().ToString("N").Substring(0, 16);

        public byte[] data
        {
            get
            {
                if (m_files.Count == 0)
                {
                    string body = string.Join("&", m_fields.Select(f => WWW.EscapeURL(f.Key) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)).Replace("%20", "+")));
                    return Encoding.UTF8.GetBytes(body);
                }
                MemoryStream ms = new MemoryStream();
                Action<string> w = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (var f in m_fields)
                {
                    w("--" + m_boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n");
                    ms.Write(f.Value, 0, f.Value.Length); w("\r\n");
                }
                for (int i = 0; i < m_files.Count; i++)
                {
                    w("--" + m_boundary + "\r\nContent-Type: " + m_files[i][2] + "\r\nContent-disposition: form-data; name=\"" + m_files[i][0] + "\"; filename=\"" + m_files[i][1] + "\"\r\n\r\n");
                    ms.Write(m_fileData[i], 0, m_fileData[i].Length); w("\r\n");
                }
                w("--" + m_boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    /// <summary>A bundle is read as a zip archive: each entry is a TextAsset named after its file (without extension).</summary>
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            AssetBundle b = new AssetBundle { name = name == null ? "" : Path.GetFileNameWithoutExtension(name) };
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data ?? new byte[0]), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (Stream s = e.Open()) { MemoryStream ms = new MemoryStream(); s.CopyTo(ms); b.m_entries[e.FullName] = ms.ToArray(); }
                    }
            }
            catch (InvalidDataException) { Debug.LogWarning("AssetBundle " + name + ": not an archive, holds nothing"); }
            return b;
        }
        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? FromBytes(File.ReadAllBytes(path), path) : null; }

        string Entry(string name)
        {
            if (name == null) return null;
            if (m_entries.ContainsKey(name)) return name;
            return m_entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.ChangeExtension(k, null), name, StringComparison.OrdinalIgnoreCase));
        }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            string e = Entry(name);
            if (e == null) return null;
            string key = type.FullName + ":" + e;
            Object o;
            if (m_loaded.TryGetValue(key, out o) && o) return o;
            o = type == typeof(Object) || type == typeof(TextAsset)
                ? new TextAsset(m_entries[e]) { name = Path.GetFileNameWithoutExtension(e) }
                : Resources.Placeholder(type, Path.GetFileNameWithoutExtension(e));
            if (o != null) m_loaded[key] = o;
            return o;
        }
        public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public T LoadAsset<T>(string name) where T : Object { return Load<T>(name); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_loaded.Values) o.m_destroyed = true;
            m_loaded.Clear(); m_entries.Clear();
            m_destroyed = true;
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
        public static long spaceOccupied { get { return 0; } }
        public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }
        /// <summary>
        /// Deletes nothing and always returns true, unlike Unity, which clears the cached bundles.
        /// </summary>
        public static bool CleanCache() { return true; }
    }
}
