// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, sprites, meshes, camera,
// line renderer, text mesh and fonts. No drawing: they hold what is set on them and return it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Component
    {
        /// <summary>Per-frame hook for engine components that play over time; false when done.</summary>
        internal virtual bool EngineTick() { return false; }
        /// <summary>Instantiate: state an engine component keeps beyond its copied fields.</summary>
        internal virtual void CopyEngineState(Component source) { }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public sealed partial class GameObject
    {
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name yields a shader, created and cached on first request. Unity returns null
            // when no shader of that name is available.
            if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
        }
        public Material() { }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        T Get<T>(string p, T def) { object v; return m_props.TryGetValue(p, out v) && v is T ? (T)v : def; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        /// <summary>
        /// _Color and _MainTex count as present whatever the shader, and other names only once set.
        /// In Unity the answer comes from the shader's own properties.
        /// </summary>
        public bool HasProperty(string p) { return m_props.ContainsKey(p) || p == "_Color" || p == "_MainTex"; }
        public void SetColor(string p, Color c) { m_props[p] = c; }
        public Color GetColor(string p) { return Get(p, Color.white); }
        public void SetTexture(string p, Texture t) { m_props[p] = t; }
        public Texture GetTexture(string p) { return Get<Texture>(p, null); }
        public void SetTextureOffset(string p, Vector2 v) { m_props[p + "_ST_offset"] = v; }
        public Vector2 GetTextureOffset(string p) { return Get(p + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string p, Vector2 v) { m_props[p + "_ST_scale"] = v; }
        public Vector2 GetTextureScale(string p) { return Get(p + "_ST_scale", Vector2.one); }
        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }

    /// <summary>A blank texture holding its pixels in memory (no image decoding).</summary>
    public class Texture2D : Texture
    {
        Color32[] m_pixels;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            m_width = width; m_height = height;
            m_pixels = new Color32[Math.Max(0, width * height)];
        }
        public void SetPixel(int x, int y, Color c) { if (InRange(x, y)) m_pixels[y * m_width + x] = c; }
        bool InRange(int x, int y) { return x >= 0 && y >= 0 && x < m_width && y < m_height; }
        public void Apply() { }
        /// <summary>No image decoding: keeps the bytes; the size stays as it was.</summary>
        public bool LoadImage(byte[] data) { EncodedBytes = data; return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return EncodedBytes ?? new byte[0]; }
        internal byte[] EncodedBytes { get; set; }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // Only the texture's name is kept; rect, pivot, pixelsPerUnit and the texture itself
            // are dropped, while a Unity sprite keeps them.
            return new Sprite { name = texture == null ? "" : texture.name };
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public int vertexCount { get { return vertices.Length; } }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Returns the shared mesh itself, or a new empty one stored as shared. Unity's mesh getter
        /// gives the object its own copy of the shared mesh on first access.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; } }
        public Material material
        {
            // Hands back the shared material, creating one when there is none, so edits reach
            // every holder of that material. Unity's material getter gives this renderer its own
            // copy first, and materials below likewise returns the shared ones here.
            get { if (sharedMaterial == null) sharedMaterial = new Material(Shader.Find("Diffuse")); return sharedMaterial; }
            set { sharedMaterial = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public int sortingOrder { get; set; }
        /// <summary>
        /// Bounds are centred on the transform with lossyScale as the size, not taken from any mesh
        /// as Unity's world bounds are.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_positions = new List<Vector3>();
        public bool useWorldSpace { get; set; } = true;
        public void SetVertexCount(int count)
        {
            while (m_positions.Count < count) m_positions.Add(Vector3.zero);
            if (m_positions.Count > count) m_positions.RemoveRange(count, m_positions.Count - count);
        }
        internal override void CopyEngineState(Component source) { m_positions.Clear(); m_positions.AddRange(((LineRenderer)source).m_positions); }
        public void SetPosition(int index, Vector3 position) { if (index >= m_positions.Count) SetVertexCount(index + 1); m_positions[index] = position; }
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_all = new List<Camera>();
        public Camera() { lock (s_all) s_all.Add(this); }
        static IEnumerable<Camera> Live() { lock (s_all) { s_all.RemoveAll(c => c.m_destroyed); return s_all.Where(c => c.m_gameObject != null && !c.m_gameObject.m_isAsset).ToList(); } }
        public static Camera main { get { return Live().FirstOrDefault(c => c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")); } }
        public static Camera[] allCameras { get { return Live().Where(c => c.isActiveAndEnabled).ToArray(); } }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        /// <summary>
        /// The setter is ignored, so aspect always follows pixelRect. In Unity, setting it
        /// overrides the computed aspect until ResetAspect is called.
        /// </summary>
        public float aspect { get { return pixelHeight == 0 ? 1f : pixelWidth / pixelHeight; } set { } }
        public Matrix4x4 worldToCameraMatrix { get { Matrix4x4 m = Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; return m; } }
        public Matrix4x4 projectionMatrix
        {
            get { return orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
            // Assignments are ignored, so the projection always comes from the fields above. Unity
            // uses an assigned matrix as a custom projection.
            set { }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector4 c = projectionMatrix * (Vector4)(Vector3)worldToCameraMatrix.MultiplyPoint(p);
            c.w = c.w == 0 ? 1 : c.w;
            Vector3 local = worldToCameraMatrix.MultiplyPoint(p);
            return new Vector3((c.x / c.w + 1f) * 0.5f, (c.y / c.w + 1f) * 0.5f, -local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float z = v.z;
            Vector3 ndc = new Vector3(v.x * 2f - 1f, v.y * 2f - 1f, 0);
            Vector3 local;
            if (orthographic) local = new Vector3(ndc.x * orthographicSize * aspect, ndc.y * orthographicSize, z);
            else
            {
                float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f) * z;
                local = new Vector3(ndc.x * h * aspect, ndc.y * h, z);
            }
            return transform.TransformPoint(new Vector3(local.x / transform.lossyScale.x, local.y / transform.lossyScale.y, local.z / transform.lossyScale.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3(r.width == 0 ? 0 : (s.x - r.x) / r.width, r.height == 0 ? 0 : (s.y - r.y) / r.height, s.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A font with fixed-width glyphs: each character is size*0.5 wide and size tall.</summary>
    public sealed class Font : Object
    {
        public Font() { }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogEndDistance { get; set; } = 300f;
    }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36, ETC2_RGB = 45, ETC2_RGBA8 = 47
    }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
}
