// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id = System.Threading.Interlocked.Increment(ref s_nextId);
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the frame (or once t seconds have passed).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, so an asset is destroyed the same way as a scene
        /// object. Unity refuses to destroy an asset, with an error, unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            EngineLoop.DestroyNow(obj);
        }
        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // As the engine: only a root object is kept (a child stays with its scene).
            if (go != null && go.transform.parent == null) go.m_keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return EngineLoop.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineLoop.Clone(original, position, rotation, null); }

        public static Object FindObjectOfType(Type type) { return EngineLoop.FindObjects(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return EngineLoop.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.FindObjects(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>Called by Instantiate on the fresh copy of a non-GameObject asset.</summary>
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_id = System.Threading.Interlocked.Increment(ref s_nextId);
            o.m_destroyed = false;
            return o;
        }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal bool m_keepOnLoad;
        internal bool m_isAsset;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged". Unity throws when the
        /// tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        /// <summary>
        /// A tag that was never defined simply compares false here. Unity logs an error for an
        /// undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return m_tag == t; }
        /// <summary>
        /// Any int is stored as the layer here. Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_active || m_destroyed) return false;
                Transform p = m_transform.m_parent;
                return p == null ? !m_isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool before = activeInHierarchy;
            if (!value) { m_active = false; if (before) EngineLoop.OnHierarchyActiveChanged(this, false); }
            else { m_active = true; if (activeInHierarchy) EngineLoop.OnHierarchyActiveChanged(this, true); }
        }

        public Component AddComponent(Type type) { return EngineLoop.AddComponent(this, type, true); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray(); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Transform t in m_transform.SelfAndDescendants(includeInactive))
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return m_transform.SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.gameObject.activeInHierarchy && t != m_transform) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!EngineLoop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_transform; t != null; t = t.m_parent) any |= EngineLoop.Send(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (Transform t in m_transform.SelfAndDescendants(false).ToList()) any |= EngineLoop.Send(t.gameObject, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active scene object by name, or by path ("a/b/c", "/root/child").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                string first = path.Split('/')[0], rest = path.Length > first.Length ? path.Substring(first.Length + 1) : "";
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (!go.activeInHierarchy || go.name != first) continue;
                    if (rooted && go.m_transform.m_parent != null) continue;
                    Transform t = rest.Length == 0 ? go.m_transform : go.m_transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.SceneObjects().Where(g => g.m_tag == tag && g.activeInHierarchy).ToArray();
        }
        /// <summary>
        /// Only a Sphere gets a SphereCollider; every other primitive gets a BoxCollider, and the
        /// MeshFilter is left without a mesh. Unity gives capsules and cylinders a CapsuleCollider,
        /// planes and quads a MeshCollider, and each primitive its built-in mesh.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public partial class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.m_transform; } }
        public override string name { get { return m_gameObject == null ? base.name : m_gameObject.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_awoken && m_gameObject != null && m_gameObject.activeInHierarchy && !m_destroyed)
                    EngineLoop.Message(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
        /// <summary>Engine components' own OnEnable (playOnAwake and the like).</summary>
        internal virtual void EngineEnable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.GetParameters().Length == 0 ? m.Invoke(this, null) : m.Invoke(this, new[] { value });
            IEnumerator e = r as IEnumerator;
            return e == null ? null : EngineLoop.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.m_routine == routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.m_methodName == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
    }
}
