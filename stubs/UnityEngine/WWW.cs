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
        AssetBundle m_bundle;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers)
            : this(url, postData, headers == null ? null : headers.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value == null ? "" : e.Value.ToString())) { }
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
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return Done == null ? 0 : Done.bytes.Length; } }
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
        public Dictionary<string, string> responseHeaders { get { return Done == null ? new Dictionary<string, string>() : Done.headers; } }
        /// <summary>A blank Texture2D holding the downloaded bytes.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.LoadImage(bytes); m_texture.name = url; }
                return m_texture;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(bytes); }
        public AssetBundle assetBundle { get { return m_bundle ?? (m_bundle = isDone && error == null ? AssetBundle.FromBytes(bytes, url) : null); } }
        public AudioClip audioClip { get { return GetAudioClip(false); } }
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url }; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
        public ThreadPriority threadPriority { get; set; }
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            Caching.s_versions[url] = version;
            return new WWW(url);
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_fields = new List<KeyValuePair<string, byte[]>>();
        readonly List<string[]> m_files = new List<string[]>();
        readonly List<byte[]> m_fileData = new List<byte[]>();
        readonly string m_boundary = "----UnityStandIn" + Guid.NewGuid().ToString("N").Substring(0, 16);
        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { m_fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_files.Add(new[] { fieldName, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream" });
            m_fileData.Add(contents ?? new byte[0]);
        }
        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>(m_headers);
                h["Content-Type"] = m_files.Count > 0 ? "multipart/form-data; boundary=\"" + m_boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }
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
        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return FromBytes(binary, null); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return FromBytes(binary, null); }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { m_bundle = FromBytes(binary, null), m_done = true }; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return CreateFromMemory(binary); }

        string Entry(string name)
        {
            if (name == null) return null;
            if (m_entries.ContainsKey(name)) return name;
            return m_entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.ChangeExtension(k, null), name, StringComparison.OrdinalIgnoreCase));
        }
        public bool Contains(string name) { return Entry(name) != null; }
        public string[] GetAllAssetNames() { return m_entries.Keys.ToArray(); }
        public Object mainAsset { get { return m_entries.Count == 0 ? null : Load(m_entries.Keys.First()); } }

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
        public Object LoadAsset(string name) { return Load(name); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return Load<T>(name); }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { m_asset = Load(name, type), m_done = true }; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAsync(name, typeof(T)); }
        public Object[] LoadAll() { return LoadAll(typeof(Object)); }
        public Object[] LoadAll(Type type) { return m_entries.Keys.Select(k => Load(k, type)).Where(o => o != null).ToArray(); }
        public Object[] LoadAllAssets() { return LoadAll(); }
        public Object[] LoadAllAssets(Type type) { return LoadAll(type); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_loaded.Values) o.m_destroyed = true;
            m_loaded.Clear(); m_entries.Clear();
            m_destroyed = true;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_bundle;
        public AssetBundle assetBundle { get { return m_bundle; } }
    }
    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset { get { return m_asset; } }
        public Object[] allAssets { get { return m_asset == null ? new Object[0] : new[] { m_asset }; } }
    }

    public static class Caching
    {
        internal static readonly Dictionary<string, int> s_versions = new Dictionary<string, int>();
        public static bool enabled { get; set; } = true;
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
        public static long spaceOccupied { get { return 0; } }
        public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }
        public static int expirationDelay { get; set; } = 150 * 24 * 3600;
        public static bool compressionEnabled { get; set; } = true;
        public static bool CleanCache() { s_versions.Clear(); return true; }
        public static bool IsVersionCached(string url, int version) { int v; return s_versions.TryGetValue(url, out v) && v == version; }
        public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }
        public static bool Authorize(string name, string domain, long size, string signature) { return true; }
        public static bool Authorize(string name, string domain, long size, int expiration, string signature) { return true; }
    }
}
