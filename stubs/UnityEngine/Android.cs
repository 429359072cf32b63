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
        public AndroidJavaObject(string className, params object[] args) : this(className, true, args) { }

        public string ClassName { get { return m_className; } }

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

        public void Call(string methodName, params object[] args) { Dispatch(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Dispatch(methodName, args)); }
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
        public void SetStatic<T>(string fieldName, T val) { Set(fieldName, val); }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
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
        public static bool IsRegistered(string className) { lock (s_registry) return s_registry.ContainsKey(className); }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public virtual object Invoke(string methodName, object[] args)
        {
            var m = GetType().GetMethod(methodName);
            return m == null ? null : m.Invoke(this, args);
        }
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
        public static int AttachCurrentThread() { return 0; }
        public static int DetachCurrentThread() { return 0; }
        /// <summary>"android/os/Build$VERSION" is the class registered as "android.os.Build$VERSION".</summary>
        public static IntPtr FindClass(string name) { return Handle((name ?? "").Replace('/', '.')); }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Handle("field:" + name); }
        public static IntPtr GetFieldID(IntPtr clazz, string name, string sig) { return Handle("field:" + name); }
        public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { return Handle("method:" + name); }
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return Handle("method:" + name); }
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return StaticField<int>(clazz, fieldID); }
        public static long GetStaticLongField(IntPtr clazz, IntPtr fieldID) { return StaticField<long>(clazz, fieldID); }
        public static bool GetStaticBooleanField(IntPtr clazz, IntPtr fieldID) { return StaticField<bool>(clazz, fieldID); }
        public static string GetStaticStringField(IntPtr clazz, IntPtr fieldID) { return StaticField<string>(clazz, fieldID); }
        public static IntPtr NewStringUTF(string bytes) { return Handle("string:" + bytes); }
        public static string GetStringUTFChars(IntPtr str) { string n = Name(str); return n == null ? null : n.Substring(n.IndexOf(':') + 1); }
        public static void DeleteLocalRef(IntPtr obj) { }
        public static void DeleteGlobalRef(IntPtr obj) { }
        public static IntPtr ExceptionOccurred() { return IntPtr.Zero; }
        public static void ExceptionClear() { }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}
