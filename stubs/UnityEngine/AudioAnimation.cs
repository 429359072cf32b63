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
        public int channels { get; set; } = 1;
        public bool isReadyToPlay { get { return true; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return Create(name, lengthSamples, channels, frequency, stream); }
        public bool GetData(float[] data, int offsetSamples) { return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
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
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float panStereo { get; set; }
        public float pan { get { return panStereo; } set { panStereo = value; } }
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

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
        public int timeSamples { get { return clip == null ? 0 : (int)(time * clip.frequency); } set { if (clip != null) time = (float)value / clip.frequency; } }

        public void Play() { m_playing = true; m_paused = false; m_start = Time.time; }
        public void Play(ulong delay) { m_playing = true; m_paused = false; m_start = Time.time + (clip == null ? 0 : (float)delay / 44100f); }
        public void PlayDelayed(float delay) { m_playing = true; m_paused = false; m_start = Time.time + delay; }
        public void PlayScheduled(double time) { Play(); }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) m_oneShots.Add(new KeyValuePair<float, float>(Time.time, c.length)); }
        public void Stop() { m_playing = false; m_paused = false; m_oneShots.Clear(); }
        public void Pause() { if (m_playing && !m_paused) { m_paused = true; m_pausedAt = Time.time; } }
        public void UnPause() { if (m_paused) { m_paused = false; m_start += Time.time - m_pausedAt; } }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume; s.Play();
            Object.Destroy(go, clip.length);
        }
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
        public AnimationState animationState { get; internal set; }
        public string data { get { return stringParameter; } set { stringParameter = value; } }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        /// <summary>Length in seconds; a blank clip (a placeholder loaded from Resources) lasts one second.</summary>
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public Bounds localBounds { get; set; }
        public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events.Clear(); if (value != null) m_events.AddRange(value); } }
        public void AddEvent(AnimationEvent e) { m_events.Add(e); }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0) length = Math.Max(length == 1f && m_curves == 0 ? 0f : length, curve.keys[curve.length - 1].time);
            m_curves++;
        }
        int m_curves;
        public void ClearCurves() { m_curves = 0; }
        public void EnsureQuaternionContinuity() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_owner;
        internal float m_prevTime;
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
        public float normalizedTime { get { return length == 0 ? 0f : time / length; } set { time = value * length; } }
        public float normalizedSpeed { get { return length == 0 ? 0f : speed / length; } set { speed = value * length; } }
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(TrackedReference r) { return !ReferenceEquals(r, null); }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;
        public AnimationClip clip { get { return m_clip; } set { m_clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name] { get { return m_states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_states.ToList().GetEnumerator(); }
        public int GetClipCount() { return m_states.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            RemoveClip(newName);
            m_states.Add(new AnimationState { m_owner = this, clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
            if (m_clip == null) m_clip = clip;
        }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
        public void RemoveClip(string name) { m_states.RemoveAll(s => s.name == name); }
        public void RemoveClip(AnimationClip clip) { m_states.RemoveAll(s => s.clip == clip); }

        public bool isPlaying { get { return m_states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return m_clip != null && Play(m_clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in m_states)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            if (!s.enabled) { s.time = s.speed < 0 ? s.length : 0f; s.m_prevTime = s.time; }
            s.weight = 1f;
            s.enabled = true;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            if (!s.enabled) { s.time = 0; s.m_prevTime = 0; }
            s.weight = targetWeight; s.enabled = true;
        }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else m_queue.Add(new KeyValuePair<string, PlayMode>(animation, mode));
            return s;
        }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }
        readonly List<KeyValuePair<string, PlayMode>> m_queue = new List<KeyValuePair<string, PlayMode>>();

        public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0; } m_queue.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in m_states) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
        public void Sample() { }
        public void SyncLayer(int layer) { }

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
                e.animationState = s;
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
        public int tangentMode;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_keys = new List<Keyframe>();
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get { return m_keys.ToArray(); } set { m_keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToList(); } }
        public Keyframe this[int index] { get { return m_keys[index]; } }
        public int length { get { return m_keys.Count; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            if (m_keys.Any(k => k.time == key.time)) return -1;
            m_keys.Add(key); m_keys = m_keys.OrderBy(k => k.time).ToList();
            return m_keys.IndexOf(key);
        }
        public int MoveKey(int index, Keyframe key) { m_keys.RemoveAt(index); return AddKey(key); }
        public void RemoveKey(int index) { m_keys.RemoveAt(index); }
        public void SmoothTangents(int index, float weight) { }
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
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
        }
    }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }

    public struct AnimatorStateInfo
    {
        internal int m_nameHash; internal float m_normalizedTime, m_length; internal bool m_loop;
        public bool IsName(string name) { return Animator.StringToHash(name) == m_nameHash; }
        public int nameHash { get { return m_nameHash; } }
        public int fullPathHash { get { return m_nameHash; } }
        public int shortNameHash { get { return m_nameHash; } }
        public float normalizedTime { get { return m_normalizedTime; } }
        public float length { get { return m_length; } }
        public bool loop { get { return m_loop; } }
        public int tagHash { get { return 0; } }
        public bool IsTag(string tag) { return false; }
    }

    /// <summary>Keeps parameters and the state last played; a state lasts one second (or the controller's clip of that name).</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
        int m_state; float m_stateStart; float m_stateLength = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool isInitialized { get { return true; } }
        public int layerCount { get { return 1; } }
        public static int StringToHash(string name)
        {
            unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; }
        }
        public void SetBool(string name, bool v) { m_params[StringToHash(name)] = v; }
        public void SetBool(int id, bool v) { m_params[id] = v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { object v; return m_params.TryGetValue(id, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float v) { m_params[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { m_params[id] = v; }
        public void SetFloat(string name, float v, float dampTime, float deltaTime) { SetFloat(name, v); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { object v; return m_params.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int v) { m_params[StringToHash(name)] = v; }
        public void SetInteger(int id, int v) { m_params[id] = v; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { object v; return m_params.TryGetValue(id, out v) && v is int ? (int)v : 0; }
        public void SetTrigger(string name) { m_params[StringToHash(name)] = true; }
        public void SetTrigger(int id) { m_params[id] = true; }
        public void ResetTrigger(string name) { m_params.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_params.Remove(id); }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = StringToHash(stateName);
            AnimationClip c = runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(x => x != null && x.name == stateName);
            m_stateLength = c == null ? 1f : c.length;
            m_stateStart = Time.time - normalizedTime * m_stateLength;
        }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { m_state = stateNameHash; m_stateLength = 1f; m_stateStart = Time.time - normalizedTime; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_nameHash = m_state, m_length = m_stateLength, m_normalizedTime = m_stateLength <= 0 ? 1f : (Time.time - m_stateStart) * speed / m_stateLength };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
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
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public float emitterVelocityScale { get; set; } = 0.05f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public bool useWorldSpace { get; set; }
        public bool rndRotation { get; set; }
        public float angularVelocity { get; set; }
        public float rndAngularVelocity { get; set; }
        public int particleCount { get { return m_particles.Count(p => p.energy > 0); } }
        public Particle[] particles { get { return m_particles.ToArray(); } set { m_particles.Clear(); if (value != null) m_particles.AddRange(value); } }
        public void ClearParticles() { m_particles.Clear(); }
        public void Emit() { Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }
        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                float e = Random.Range(minEnergy, maxEnergy);
                m_particles.Add(new Particle { position = transform.position, size = Random.Range(minSize, maxSize), energy = e, startEnergy = e, color = Color.white });
            }
            EngineLoop.AddTicker(this);
        }
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
        {
            m_particles.Add(new Particle { position = pos, velocity = velocity, size = size, energy = energy, startEnergy = energy, color = color });
            EngineLoop.AddTicker(this);
        }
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
        public Vector3 position, velocity;
        public float energy, startEnergy, size, rotation, angularVelocity;
        public Color color;
    }

    public sealed class ParticleAnimator : Component
    {
        public bool doesAnimateColor { get; set; } = true;
        public Color[] colorAnimation { get; set; } = new Color[5];
        public Vector3 worldRotationAxis { get; set; }
        public Vector3 localRotationAxis { get; set; }
        public float sizeGrow { get; set; }
        public Vector3 rndForce { get; set; }
        public Vector3 force { get; set; }
        public float damping { get; set; } = 1f;
        public bool autodestruct { get; set; }
    }

    public sealed class ParticleRenderer : Renderer
    {
        public float lengthScale { get; set; }
        public float velocityScale { get; set; }
        public float cameraVelocityScale { get; set; }
        public float maxParticleSize { get; set; } = 0.25f;
        public ParticleRenderMode particleRenderMode { get; set; }
        public int uvAnimationXTile { get; set; } = 1;
        public int uvAnimationYTile { get; set; } = 1;
        public float uvAnimationCycles { get; set; } = 1f;
    }

    /// <summary>Shuriken particle system: plays for its duration (or until stopped when looping).</summary>
    public class ParticleSystem : Component
    {
        bool m_playing; float m_start; int m_emitted;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public uint randomSeed { get; set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public float time { get { return m_playing ? (Time.time - m_start) * playbackSpeed : 0f; } set { m_start = Time.time - value / Math.Max(0.001f, playbackSpeed); } }
        bool Alive { get { return m_playing && (loop || time < duration + startDelay + startLifetime); } }
        public bool isPlaying { get { return m_playing && (loop || time < duration + startDelay); } }
        public bool isStopped { get { return !Alive; } }
        public bool isPaused { get { return false; } }
        public int particleCount { get { return Alive ? Math.Min(maxParticles, m_emitted + (int)(Math.Min(time, duration) * emissionRate)) : 0; } }
        IEnumerable<ParticleSystem> Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.m_playing = true; p.m_start = Time.time; p.m_emitted = 0; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.m_playing = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.m_emitted = 0; }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return Tree(withChildren).Any(p => p.Alive); }
        public void Emit(int count) { m_emitted += count; if (!m_playing) { m_playing = true; m_start = Time.time; } }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Tree(withChildren)) { if (restart || !p.m_playing) { p.m_playing = true; p.m_start = Time.time; } p.m_start -= t; }
        }
        public ParticleSystemRenderer Renderer { get { return GetComponent<ParticleSystemRenderer>(); } }
    }
    public sealed class ParticleSystemRenderer : Renderer { }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum ParticleRenderMode { Billboard = 0, Stretch = 3, SortedBillboard = 2, HorizontalBillboard = 4, VerticalBillboard = 5 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }
}
