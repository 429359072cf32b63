// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass / AndroidJavaObject / AndroidJNI, routed to Java-side
// stand-ins registered by class name; a class with nothing registered logs the call and answers the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly Dictionary<string, Func<string, object[], object>> s_registry = new Dictionary<string, Func<string, object[], object>>();
        /// <summary>Every call made (class name, method, args), for hosts and tests to look at.</summary>
        public static readonly List<KeyValuePair<string, string>> CallLog = new List<KeyValuePair<string, string>>();

        readonly string m_className;
        readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

        internal AndroidJavaObject(string className, bool construct, object[] args)
        {
            m_className = className;
            if (construct) Dispatch("<init>", args ?? new object[0]);
        }

        internal object Dispatch(string method, object[] args)
        {
            Func<string, object[], object> f;
            lock (s_registry)
            {
                CallLog.Add(new KeyValuePair<string, string>(m_className, method));
                s_registry.TryGetValue(m_className, out f);
            }
            if (f == null)
            {
                Debug.Log("AndroidJava: " + m_className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ") - no Java stand-in registered");
                return null;
            }
            return f(method, args ?? new object[0]);
        }

        internal static T Convert<T>(object v)
        {
            if (v == null) return default(T);
            if (v is T) return (T)v;
            Type t = typeof(T);
            if (t == typeof(AndroidJavaObject) && v is string) return (T)(object)new AndroidJavaObject((string)v, false, null);
            if (t == typeof(string)) return (T)(object)v.ToString();
            try { return (T)System.Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return default(T); }
        }

        public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Dispatch(methodName, args)); }
        public T Get<T>(string fieldName)
        {
            object v;
            if (m_fields.TryGetValue(fieldName, out v)) return Convert<T>(v);
            return Convert<T>(Dispatch(fieldName, new object[0]));
        }
        public void Set<T>(string fieldName, T val) { m_fields[fieldName] = val; Dispatch("set:" + fieldName, new object[] { val }); }
        public T GetStatic<T>(string fieldName) { return Get<T>(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false, null) { }

        /// <summary>Registers the Java-side stand-in for a class: call(methodName, args) answers every call on it
        /// (CallStatic/Call/GetStatic, field "set:name" writes, "&lt;init&gt;" for new AndroidJavaObject).</summary>
        public static void Register(string className, Func<string, object[], object> call)
        {
            lock (s_registry) s_registry[className] = call;
        }
        public static void Unregister(string className) { lock (s_registry) s_registry.Remove(className); }
    }

    /// <summary>Raw JNI: class and field/method ids are handles to names; field reads go to the registered Java stand-in
    /// of the class (as GetStatic of the field name).</summary>
    public static class AndroidJNI
    {
        static readonly List<string> s_names = new List<string> { null };
        static IntPtr Handle(string name)
        {
            lock (s_names)
            {
                int i = s_names.IndexOf(name);
                if (i < 0) { s_names.Add(name); i = s_names.Count - 1; }
                return new IntPtr(i);
            }
        }
        static string Name(IntPtr h) { lock (s_names) { int i = h.ToInt32(); return i > 0 && i < s_names.Count ? s_names[i] : null; } }
        static T StaticField<T>(IntPtr clazz, IntPtr fieldID)
        {
            string cls = Name(clazz), field = Name(fieldID);
            if (cls == null || field == null) return default(T);
            return new AndroidJavaClass(cls).GetStatic<T>(field.Substring(field.IndexOf(':') + 1));
        }
        /// <summary>"android/os/Build$VERSION" is the class registered as "android.os.Build$VERSION".</summary>
        public static IntPtr FindClass(string name) { return Handle((name ?? "").Replace('/', '.')); }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Handle("field:" + name); }
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return StaticField<int>(clazz, fieldID); }
    }
}
