// Stand-in for the game's CDN: the config JSON (with the game server's URL), the analytics deny list
// (allow_webview_domain), the status popup texts, the version list and the data files of a folder, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Servers
{
    /// <summary>
    /// The CDN as the client asks it (GET, the parts of a request joined by '&amp;' without a '?'):
    /// <list type="bullet">
    /// <item>"&lt;cdn path&gt;&amp;code=config&amp;t=.." — a JSON array of config entries (update and server status, service_url, ...);</item>
    /// <item>"&lt;market&gt;/&lt;build&gt;&amp;code=allow_webview_domain&amp;t=.." — the analytics categories not to log, comma separated;</item>
    /// <item>"&lt;cdn path&gt;&amp;AfterCDN/&lt;version&gt;/data/releaseNotes.html&amp;t=.." — the version list: DATA_INFO (and BUNDLE_INFO) with
    /// each file's name, CRC-32 and size;</item>
    /// <item>the config's status_popup_path — the texts of the maintenance and update popups;</item>
    /// <item>"&lt;cdn path&gt;&lt;file&gt;" — a file of the data folder (found by the longest tail of the path that names one).</item>
    /// </list>
    /// Every file of the data folder is listed as a data file, those under "bundles/" as asset bundles.
    /// </summary>
    public static class CdnServer
    {
        static readonly LocalHttpServer s_server = new LocalHttpServer("cdn-standin", Answer);
        static readonly object s_lock = new object();

        /// <summary>Folder whose files the CDN serves and lists.</summary>
        public static string DataFolder { get; private set; }
        /// <summary>"http://127.0.0.1:port/" while running.</summary>
        public static string Url { get { return s_server.Url; } }

        // ---- state the config is made from ---------------------------------------------------------------------
        /// <summary>The game server's address handed out as service_url.</summary>
        public static string GameServerUrl = string.Empty;
        /// <summary>0 open, 1 maintenance.</summary>
        public static int ServerStatus = 0;
        /// <summary>0 no update, 1 recommended, 2 required.</summary>
        public static int UpdateStatus = 0;
        public static string SdkZone = string.Empty;
        public static bool EnableCoupon = false;
        public static bool GALogEnable = true;
        public static int GALogFrequency = 100;
        /// <summary>Analytics categories the client must not log (by number).</summary>
        public static List<int> GALogDenyList = new List<int> { 1, 2 };
        public const string StatusPath = "cdn/status/popup_define.json";
        public static string MaintenanceTime = "00:00 ~ 06:00";

        /// <summary>Requests answered so far, by kind (config, allow_webview_domain, status, version_list, file, missing).</summary>
        public static readonly List<string> Log = new List<string>();

        public static void Start(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            s_server.Start();
            Console.WriteLine("[CDN stand-in] {0} serving {1}", Url, DataFolder);
        }

        public static void Stop()
        {
            s_server.Stop();
        }

        static LocalResponse Answer(LocalRequest request)
        {
            string[] parts = request.Path.Split('&');
            string basePath = parts[0];
            string code = null;
            bool versionList = false;
            foreach (string part in parts.Skip(1))
            {
                if (part.StartsWith("code=", StringComparison.Ordinal)) code = part.Substring(5);
                else if (part.StartsWith("AfterCDN/", StringComparison.Ordinal)) versionList = true;
            }

            if (code == "config") return Logged("config", LocalResponse.Text(Json.Serialize(new List<object> { ConfigEntry() })));
            if (code == "allow_webview_domain") return Logged("allow_webview_domain", LocalResponse.Text(string.Join(",", GALogDenyList), "text/plain; charset=utf-8"));
            if (versionList) return Logged("version_list", LocalResponse.Text(Json.Serialize(VersionList())));
            if (basePath.Trim('/') == StatusPath) return Logged("status", LocalResponse.Text(Json.Serialize(StatusTexts())));

            string file = FindFile(basePath);
            if (file == null) return Logged("missing " + basePath, LocalResponse.NotFound(basePath));
            return Logged("file " + Path.GetFileName(file), new LocalResponse { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) });
        }

        static LocalResponse Logged(string what, LocalResponse response)
        {
            lock (s_lock) Log.Add(what);
            return response;
        }

        static Dictionary<string, object> ConfigEntry()
        {
            return new Dictionary<string, object>
            {
                { "update_status", UpdateStatus },
                { "server_status", ServerStatus },
                { "service_url", GameServerUrl },
                { "sdk_zone", SdkZone },
                { "enable_coupon", EnableCoupon ? 1 : 0 },
                { "ga_log_enable", GALogEnable ? 1 : 0 },
                { "ga_log_frequency", GALogFrequency },
                { "status_popup_path", StatusPath },
                { "ios_review", 0 },
            };
        }

        static Dictionary<string, object> StatusTexts()
        {
            return new Dictionary<string, object>
            {
                { "check_title", "Maintenance" },
                { "check_desc", "The game servers are being maintained." },
                { "check_time", MaintenanceTime },
                { "recommend_update_title", "Update" },
                { "recommend_update_desc", "A new version is available." },
                { "compulsion_update_title", "Update required" },
                { "compulsion_update_desc", "This version can no longer connect. Please update." },
            };
        }

        /// <summary>DATA_INFO and BUNDLE_INFO: every file of the data folder with its CRC-32 and size.</summary>
        static Dictionary<string, object> VersionList()
        {
            List<object> data = new List<object>(), bundles = new List<object>();
            if (Directory.Exists(DataFolder))
            {
                foreach (string file in Directory.GetFiles(DataFolder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    string name = Path.GetRelativePath(DataFolder, file).Replace('\\', '/');
                    bool bundle = name.StartsWith("bundles/", StringComparison.Ordinal);
                    if (bundle) name = name.Substring("bundles/".Length);
                    Dictionary<string, object> entry = new Dictionary<string, object>
                    {
                        { "filename", name },
                        { "crc", (long)Crc32(File.ReadAllBytes(file)) },
                        { "size", new FileInfo(file).Length },
                    };
                    if (!bundle) entry["streaming"] = false;
                    (bundle ? bundles : data).Add(entry);
                }
            }
            return new Dictionary<string, object> { { "DATA_INFO", data }, { "BUNDLE_INFO", bundles } };
        }

        /// <summary>The file the tail of the path names, under the data folder (or its bundles/ folder).</summary>
        static string FindFile(string path)
        {
            if (DataFolder == null) return null;
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < segments.Length; i++)
            {
                string tail = string.Join("/", segments.Skip(i));
                if (tail.Contains("..")) continue;
                foreach (string root in new[] { DataFolder, Path.Combine(DataFolder, "bundles") })
                {
                    string candidate = Path.Combine(root, tail);
                    if (File.Exists(candidate)) return candidate;
                }
            }
            return null;
        }

        /// <summary>CRC-32 (IEEE, reflected) of the bytes, as the client checks downloaded files.</summary>
        public static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }
    }
}
