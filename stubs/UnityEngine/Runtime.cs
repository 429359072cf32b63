// Stand-in for the Unity engine (UnityEngine): Debug, Application, PlayerPrefs (kept in a file), Resources (text files
// and blank placeholders), attributes and common enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here, unlike Unity, where this is true only in the editor or a development
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        static readonly object s_lock = new object();
        static void Write(string level, object message)
        {
            lock (s_lock) Console.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }
        /// <summary>
        /// Messages go to the console with a plain text prefix, unlike Unity, which sends them to
        /// its own log and console; the context argument is ignored.
        /// </summary>
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        /// <summary>
        /// Only logs the call, unlike Unity, where this pauses the editor.
        /// </summary>
        public static void Break() { Write("", "Debug.Break"); }
        /// <summary>The game's own coloured log line (Unity rich text), reached through UnityEngine.Debug by its callers.</summary>
        public static void ColorLog(object message, string color) { Write("", "<color=" + color + ">" + message + "</color>"); }
        public static void ColorLog(object message, Color color)
        {
            Color32 c = color;
            ColorLog(message, string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a));
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return EngineLoop.SubFolder("persistent"); } }
        public static string dataPath { get { return EngineLoop.SubFolder("data"); } }
        public static string streamingAssetsPath { get { return EngineLoop.SubFolder(Path.Combine("data", "StreamingAssets")); } }
        /// <summary>
        /// Settable and Android by default, unlike Unity, where this is read-only and reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Always true here, unlike Unity, where this is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string version { get; set; } = "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get { return EngineLoop.s_loadedLevelName; } }
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static void LoadLevel(string name) { EngineLoop.RequestLoad(name, false, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLoad(name, false, true); }
        /// <summary>
        /// Records and logs the address without opening anything, unlike Unity, which opens it in
        /// the browser.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("Application.OpenURL: " + url); }
        /// <summary>
        /// Sends OnApplicationQuit to the behaviours, saves PlayerPrefs and returns with the
        /// process still running, unlike Unity, which ends the player.
        /// </summary>
        public static void Quit()
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour))) EngineLoop.Message((Behaviour)o, "OnApplicationQuit");
            PlayerPrefs.Save();
            Debug.Log("Application.Quit");
        }
        /// <summary>
        /// Only logs the name and writes no file, unlike Unity, which saves a screenshot.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot: " + filename); }
        public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall: " + functionName); }
    }

    /// <summary>Player preferences kept in a text file under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static readonly object s_lock = new object();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Unload() { lock (s_lock) s_values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), val = Unescape(p[2]);
                        if (p[0] == "i") s_values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                        else s_values[key] = val;
                    }
                return s_values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static void Save()
        {
            lock (s_lock)
            {
                if (s_values == null) return;
                StringBuilder b = new StringBuilder();
                foreach (var kv in s_values)
                {
                    string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                    b.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
                }
                File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
            }
        }
        /// <summary>
        /// Writes the whole file on every set, unlike Unity, which writes prefs to disk only on
        /// Save or on quit.
        /// </summary>
        static void Set(string key, object value) { lock (s_lock) Values[key] = value; Save(); }
        static object Get(string key) { lock (s_lock) { object v; return Values.TryGetValue(key, out v) ? v : null; } }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
    }

    /// <summary>Loads text files under EngineLoop.ResourcesFolder as TextAssets; anything else missing is a blank placeholder of the asked type.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", "" };
        internal static void ClearCache() { s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            Object found;
            if (s_cache.TryGetValue(key, out found) && found) return found;
            found = LoadFresh(path, systemTypeInstance);
            if (found != null) s_cache[key] = found;
            return found;
        }
        static readonly Dictionary<string, Func<Object>> s_builders = new Dictionary<string, Func<Object>>();
        /// <summary>Host: Resources.Load(path) answers what build makes (e.g. a prefab GameObject made with EngineLoop.MakeAsset).</summary>
        internal static void Register(string path, Func<Object> build) { s_builders[path] = build; ClearCache(); }
        internal static void ClearBuilders() { s_builders.Clear(); Rule = null; }
        internal static Func<string, Object> Rule;
        static Object LoadFresh(string path, Type type)
        {
            Func<Object> build;
            if (!s_builders.TryGetValue(path, out build) && Rule != null) build = () => Rule(path);
            if (build != null)
            {
                Object made = build();
                if (made != null && !type.IsInstanceOfType(made) && made is GameObject && typeof(Component).IsAssignableFrom(type))
                    made = ((GameObject)made).GetComponent(type);
                if (made != null && type.IsInstanceOfType(made)) return made;
            }
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = TextFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = name };
                if (type == typeof(TextAsset)) return null;
            }
            // A missing asset of any type other than TextAsset gives a blank object here, unlike
            // Unity, which returns null.
            return Placeholder(type, name);
        }
        static string TextFile(string path)
        {
            string root = EngineLoop.ResourcesFolder;
            foreach (string ext in s_textExtensions)
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }
        /// <summary>A blank object of the asked type: a prefab is an empty GameObject kept outside the scene.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!type.Namespace?.StartsWith("UnityEngine") ?? true) return null;
                GameObject go = new GameObject(name, true);
                return type == typeof(Transform) ? go.transform : EngineLoop.AddComponent(go, type, false);
            }
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static void UnloadAsset(Object assetToUnload) { foreach (var k in s_cache.Where(kv => kv.Value == (object)assetToUnload).Select(kv => kv.Key).ToList()) s_cache.Remove(k); }
        /// <summary>
        /// Unloads nothing and returns an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() { m_bytes = new byte[0]; }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.Message0(o, "Awake");
            EngineLoop.Message0(o, "OnEnable");
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    // ---- attributes -------------------------------------------------------------------------------------------
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor exists here, unlike Unity, which also takes two or three
        /// required types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // ---- enums ------------------------------------------------------------------------------------------------
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
        LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19, WSAPlayerX64 = 19,
        MetroPlayerARM = 20, WSAPlayerARM = 20, WP8Player = 21, BB10Player = 22, BlackBerryPlayer = 22, TizenPlayer = 23,
        PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27, SamsungTVPlayer = 28
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
