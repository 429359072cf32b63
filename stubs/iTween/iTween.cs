// Stand-in for iTween (the tweening component): Init, MoveBy, MoveAdd, Pause, Resume, Stop, moving over the Unity stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween per component. MoveBy/MoveAdd add a component to the target that moves its transform by
/// "amount" over "time" seconds (or at "speed"), after "delay", eased by "easetype", and sends "onupdate" each
/// frame and "oncomplete" at the end (to "onupdatetarget"/"oncompletetarget", else the target) before removing
/// itself. Several tweens on one object run side by side and their moves add up.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutCubic,
        easeOutExpo,
        linear,
    }

    public bool isRunning;
    public bool isPaused;

    Vector3 amount;
    Space space;
    float time;
    float delay;
    float elapsed;
    EaseType easeType;
    Vector3 moved;
    Hashtable args;

    /// <summary>Warms iTween up on a target the way the library does: a zero move that ends at once.</summary>
    public static void Init(GameObject target)
    {
        Hashtable args = new Hashtable();
        args["amount"] = Vector3.zero;
        args["time"] = 0f;
        Launch(target, args, Space.Self);
    }

    /// <summary>Moves the target by "amount", in its own space unless "space" says otherwise.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Space.Self);
    }

    /// <summary>Moves the target by "amount" in world space unless "space" says otherwise.</summary>
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Space.World);
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.isPaused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.isPaused = false;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.isRunning = false;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Hashtable source, Space defaultSpace)
    {
        // The caller may reuse and change its table after the call, so the tween keeps a copy.
        Hashtable args = source != null ? (Hashtable)source.Clone() : new Hashtable();
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        object value = Get(args, "amount");
        tween.amount = value is Vector3 ? (Vector3)value : Vector3.zero;
        value = Get(args, "space");
        tween.space = value is Space ? (Space)value : defaultSpace;
        tween.delay = ToFloat(Get(args, "delay"), 0f);
        object speed = Get(args, "speed");
        if (speed != null && ToFloat(speed, 0f) > 0f)
            tween.time = tween.amount.magnitude / ToFloat(speed, 0f);
        else
            tween.time = ToFloat(Get(args, "time"), 1f);
        tween.easeType = ToEase(Get(args, "easetype"));
        tween.isRunning = true;
    }

    void Update()
    {
        if (!isRunning || isPaused)
            return;
        float dt = Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
                return;
            dt = -delay;
            delay = 0f;
        }
        elapsed += dt;
        float t = time <= 0f ? 1f : Math.Min(elapsed / time, 1f);
        Vector3 reached = amount * Ease(easeType, t);
        transform.Translate(reached - moved, space);
        moved = reached;

        Send("onupdate", "onupdatetarget", "onupdateparams");
        if (t >= 1f)
        {
            isRunning = false;
            Send("oncomplete", "oncompletetarget", "oncompleteparams");
            Destroy(this);
        }
    }

    void Send(string methodKey, string targetKey, string paramsKey)
    {
        string method = Get(args, methodKey) as string;
        if (string.IsNullOrEmpty(method))
            return;
        GameObject receiver = Get(args, targetKey) as GameObject;
        if (receiver == null)
            receiver = gameObject;
        receiver.SendMessage(method, Get(args, paramsKey), SendMessageOptions.DontRequireReceiver);
    }

    static object Get(Hashtable args, string key)
    {
        if (args.ContainsKey(key))
            return args[key];
        foreach (DictionaryEntry entry in args)
            if (entry.Key is string && string.Equals((string)entry.Key, key, StringComparison.OrdinalIgnoreCase))
                return entry.Value;
        return null;
    }

    static float ToFloat(object value, float fallback)
    {
        if (value == null)
            return fallback;
        try { return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture); }
        catch (FormatException) { return fallback; }
        catch (InvalidCastException) { return fallback; }
    }

    static EaseType ToEase(object value)
    {
        if (value is EaseType)
            return (EaseType)value;
        EaseType parsed;
        if (value is string && Enum.TryParse((string)value, true, out parsed))
            return parsed;
        return EaseType.easeOutExpo;
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
            default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t); // easeOutExpo
        }
    }
}
