// Stand-in for the Unity engine (UnityEngine): audio, legacy Animation, Animator and particles. Nothing is heard or drawn:
// a sound, animation or particle system that is played reports itself playing for its length, and AnimationEvents fire by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip() { }
        /// <summary>Length in seconds; a blank clip (a placeholder loaded from Resources) lasts one second.</summary>
        public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }
        public int samples { get; set; } = 44100;
        public int frequency { get; set; } = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return Create(name, lengthSamples, channels, frequency, stream); }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_playing, m_paused;
        float m_start, m_pausedAt;
        readonly List<KeyValuePair<float, float>> m_oneShots = new List<KeyValuePair<float, float>>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        float Length { get { return clip == null ? 0f : clip.length / Math.Max(0.01f, Math.Abs(pitch)); } }
        public bool isPlaying
        {
            get
            {
                if (m_oneShots.Any(s => Time.time < s.Key + s.Value)) return true;
                if (!m_playing || m_paused) return false;
                return loop || Time.time < m_start + Length;
            }
        }
        public float time
        {
            get
            {
                if (!m_playing) return 0f;
                float t = (m_paused ? m_pausedAt : Time.time) - m_start;
                float len = Length;
                return len <= 0 ? 0f : (loop ? t % len : Math.Min(t, len)) * Math.Abs(pitch);
            }
            set { m_start = Time.time - value / Math.Max(0.01f, Math.Abs(pitch)); }
        }

        public void Play() { m_playing = true; m_paused = false; m_start = Time.time; }
        public void Stop() { m_playing = false; m_paused = false; m_oneShots.Clear(); }
        public void Pause() { if (m_playing && !m_paused) { m_paused = true; m_pausedAt = Time.time; } }
        internal override void EngineEnable() { if (playOnAwake && clip != null && !m_playing) Play(); }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; } = "";
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; } = SendMessageOptions.DontRequireReceiver;
        public string data { get { return stringParameter; } set { stringParameter = value; } }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        /// <summary>Length in seconds; a blank clip (a placeholder loaded from Resources) lasts one second.</summary>
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events.Clear(); if (value != null) m_events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_owner;
        bool m_enabled;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; if (value && m_owner != null) EngineLoop.AddTicker(m_owner); }
        }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
        public void AddMixingTransform(Transform mix) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;
        public AnimationClip clip { get { return m_clip; } set { m_clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] { get { return m_states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_states.ToList().GetEnumerator(); }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            RemoveClip(newName);
            m_states.Add(new AnimationState { m_owner = this, clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
            if (m_clip == null) m_clip = clip;
        }
        public void RemoveClip(string name) { m_states.RemoveAll(s => s.name == name); }

        public bool isPlaying { get { return m_states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return m_clip != null && Play(m_clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in m_states)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            if (!s.enabled) { s.time = s.speed < 0 ? s.length : 0f; }
            s.weight = 1f;
            s.enabled = true;
            return true;
        }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            if (!s.enabled) s.time = 0;
            s.weight = targetWeight; s.enabled = true;
        }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else m_queue.Add(new KeyValuePair<string, PlayMode>(animation, mode));
            return s;
        }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        readonly List<KeyValuePair<string, PlayMode>> m_queue = new List<KeyValuePair<string, PlayMode>>();

        public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0; } m_queue.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }

        internal override void EngineEnable() { if (playAutomatically && m_clip != null && !isPlaying) Play(); }
        internal override void CopyEngineState(Component source)
        {
            m_states.Clear();
            foreach (AnimationState s in ((Animation)source).m_states)
                m_states.Add(new AnimationState { m_owner = this, clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer, blendMode = s.blendMode, weight = s.weight });
        }

        /// <summary>Advances playing states by the frame's deltaTime, fires AnimationEvents passed over, stops finished clips.</summary>
        internal override bool EngineTick()
        {
            if (!enabled || !gameObject.activeInHierarchy) return isPlaying;
            float dt = Time.deltaTime;
            foreach (AnimationState s in m_states.ToList())
            {
                if (!s.enabled) continue;
                float prev = s.time, next = prev + dt * s.speed, len = s.length;
                s.time = next;
                FireEvents(s, prev, next);
                WrapMode wm = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                bool finished = s.speed >= 0 ? next >= len : next <= 0;
                if (!finished) continue;
                if (wm == WrapMode.Loop) { if (len > 0) s.time = next % len; }
                else if (wm == WrapMode.PingPong) { s.speed = -s.speed; s.time = s.speed < 0 ? len : 0; }
                else if (wm == WrapMode.ClampForever) s.time = len;
                else
                {
                    s.enabled = false; s.time = 0f;
                    if (m_queue.Count > 0) { var q = m_queue[0]; m_queue.RemoveAt(0); Play(q.Key, q.Value); }
                }
            }
            return isPlaying;
        }

        void FireEvents(AnimationState s, float from, float to)
        {
            if (s.clip == null) return;
            float lo = Math.Min(from, to), hi = Math.Max(from, to);
            foreach (AnimationEvent e in s.clip.events)
            {
                bool hit = (e.time > lo && e.time <= hi) || (from == 0f && e.time == 0f && to != from);
                if (!hit) continue;
                FireEvent(gameObject, e);
            }
        }

        internal static void FireEvent(GameObject go, AnimationEvent e)
        {
            bool any = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = EngineLoop.FindMethod(mb.GetType(), e.functionName, true);
                if (m == null) continue;
                any = true;
                ParameterInfo[] ps = m.GetParameters();
                object arg = null;
                if (ps.Length == 1)
                {
                    Type t = ps[0].ParameterType;
                    arg = t == typeof(AnimationEvent) ? e : t == typeof(string) ? e.stringParameter : t == typeof(float) ? e.floatParameter
                        : t == typeof(int) ? e.intParameter : t.IsEnum ? Enum.ToObject(t, e.intParameter) : (object)e.objectReferenceParameter;
                }
                try { m.Invoke(mb, ps.Length == 0 ? null : new[] { arg }); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
            if (!any && e.messageOptions == SendMessageOptions.RequireReceiver)
                Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_keys = new List<Keyframe>();
        public AnimationCurve() { }
        public int length { get { return m_keys.Count; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public float Evaluate(float time)
        {
            int n = m_keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_keys[0].value;
            float start = m_keys[0].time, end = m_keys[n - 1].time, span = end - start;
            if (time < start)
            {
                if (preWrapMode == WrapMode.Loop && span > 0) time = start + Mathf.Repeat(time - start, span);
                else if (preWrapMode == WrapMode.PingPong && span > 0) time = start + Mathf.PingPong(time - start, span);
                else return m_keys[0].value;
            }
            if (time > end)
            {
                if (postWrapMode == WrapMode.Loop && span > 0) time = start + Mathf.Repeat(time - start, span);
                else if (postWrapMode == WrapMode.PingPong && span > 0) time = start + Mathf.PingPong(time - start, span);
                else return m_keys[n - 1].value;
            }
            for (int i = 0; i < n - 1; i++)
            {
                Keyframe a = m_keys[i], b = m_keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0) return b.value;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return m_keys[n - 1].value;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_nameHash; internal float m_length;
        public int nameHash { get { return m_nameHash; } }
        public float length { get { return m_length; } }
    }

    /// <summary>Keeps the state last played; a state lasts one second.</summary>
    public class Animator : Behaviour
    {
        int m_state;
        public float speed { get; set; } = 1f;
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { m_state = stateNameHash; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_nameHash = m_state, m_length = 1f };
        }
        public void Rebind() { }
        public void Update(float deltaTime) { }
    }

    /// <summary>Legacy particle emitter: emits nothing visible; counts emitted particles while it lives.</summary>
    public class ParticleEmitter : Component
    {
        readonly List<Particle> m_particles = new List<Particle>();
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        internal override bool EngineTick()
        {
            for (int i = 0; i < m_particles.Count; i++) { Particle p = m_particles[i]; p.energy -= Time.deltaTime; m_particles[i] = p; }
            m_particles.RemoveAll(p => p.energy <= 0);
            if (m_particles.Count == 0)
            {
                ParticleAnimator a = GetComponent<ParticleAnimator>();
                if (a != null && a.autodestruct) Object.Destroy(gameObject);
            }
            return m_particles.Count > 0;
        }
    }

    public struct Particle
    {
        public Vector3 position;
        public float energy, size;
        public Color color;
    }

    public sealed class ParticleAnimator : Component
    {
        public Color[] colorAnimation { get; set; } = new Color[5];
        public bool autodestruct { get; set; }
    }

    public sealed class ParticleRenderer : Renderer
    {
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
}
