// Stand-in for the Unity engine (UnityEngine): colliders, LayerMask and Physics.Raycast over the colliders of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Intersect on this base class always misses, so a raycast finds only collider types that
    /// override it, as BoxCollider and SphereCollider below do. Unity hit-tests every collider
    /// shape.
    /// </summary>
    public class Collider : Component
    {
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        /// <summary>Hit test in world space; false when the ray misses within maxDistance.</summary>
        internal virtual bool Intersect(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Intersect(ray, maxDistance, out hitInfo) && hitInfo.distance <= maxDistance; }
        internal bool Finish(Ray ray, Vector3 localHit, Vector3 localNormal, float maxDistance, out RaycastHit hit)
        {
            Vector3 p = transform.TransformPoint(localHit);
            float d = Vector3.Dot(p - ray.origin, ray.direction);
            hit = new RaycastHit { m_Point = p, m_Normal = transform.TransformDirection(localNormal).normalized, m_Distance = d, m_Collider = this };
            return d >= 0 && d <= maxDistance;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
        internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Bounds local = new Bounds(center, size);
            float t;
            hit = new RaycastHit();
            if (d.sqrMagnitude < 1e-12f || !local.IntersectRay(new Ray(o, d), out t)) return false;
            Vector3 lp = o + d.normalized * t;
            Vector3 rel = lp - center, e = extents, n = Vector3.zero;
            float best = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float gap = Math.Abs(Math.Abs(rel[i]) - e[i]);
                if (gap < best) { best = gap; n = Vector3.zero; n[i] = Math.Sign(rel[i]) == 0 ? 1 : Math.Sign(rel[i]); }
            }
            return Finish(ray, lp, n, maxDistance, out hit);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) t = -b + (float)Math.Sqrt(disc);
            if (t < 0 || t > maxDistance) return false;
            Vector3 p = ray.GetPoint(t);
            hit = new RaycastHit { m_Point = p, m_Normal = (p - c).normalized, m_Distance = t, m_Collider = this };
            return true;
        }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point, m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }
    }

    public struct LayerMask
    {
        static readonly string[] s_names = BuiltinLayers();
        int m_Mask;
        static string[] BuiltinLayers()
        {
            string[] n = new string[32];
            n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
            return n;
        }
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? (s_names[layer] ?? "") : ""; }
        /// <summary>Layer index by name; a name not yet known gets the next free user layer (8..31).</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that is not a defined layer. Here such a name claims a
            // free slot in the static table and keeps it, so later NameToLayer and LayerToName
            // calls see it.
            int i = Array.IndexOf(s_names, layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            for (int l = 8; l < 32; l++) if (s_names[l] == null) { s_names[l] = layerName; return l; }
            return -1;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        static IEnumerable<RaycastHit> Hits(Ray ray, float distance, int mask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & mask) == 0) continue;
                RaycastHit h;
                if (c.Intersect(ray, distance, out h) && h.distance <= distance) yield return h;
            }
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var all = Hits(ray, distance, layerMask).OrderBy(h => h.distance).ToList();
            if (all.Count == 0) return false;
            hitInfo = all[0];
            return true;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        /// <summary>
        /// Hits come back sorted nearest first here, whereas Unity does not guarantee any order for
        /// RaycastAll.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return Hits(ray, distance, layerMask).OrderBy(h => h.distance).ToArray(); }
    }
}
