// Stand-in for the NGUI toolkit: EventDelegate, a call kept as a delegate or as a target and method name, run by the widgets' event lists.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	/// <summary>Removed from its list after it has run once.</summary>
	public bool oneShot = false;

	public EventDelegate() { }

	public EventDelegate(Callback call) { Set(call); }

	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCachedCallback = null; }
	}

	public void Set(Callback call)
	{
		mCachedCallback = call;
		if (call != null && call.Target is MonoBehaviour mb)
		{
			mTarget = mb;
			mMethodName = call.Method.Name;
		}
		else
		{
			mTarget = null;
			mMethodName = call != null ? call.Method.Name : null;
		}
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCachedCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the call. A method found by name gets the default value for each of its parameters. False when nothing ran.</summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
		if (method == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		ParameterInfo[] info = method.GetParameters();
		object[] args = new object[info.Length];
		for (int i = 0; i < info.Length; ++i)
		{
			if (info[i].HasDefaultValue) args[i] = info[i].DefaultValue;
			else if (info[i].ParameterType.IsValueType) args[i] = System.Activator.CreateInstance(info[i].ParameterType);
		}
		method.Invoke(mTarget, args);
		return true;
	}

	static MethodInfo FindMethod(System.Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == name) return m;
		}
		return null;
	}

	public override string ToString()
	{
		if (mTarget != null) return mTarget.GetType() + "/" + mMethodName;
		return mMethodName ?? "[delegate]";
	}

	/// <summary>Runs every valid entry of the list in order; one-shot entries are removed after running.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	/// <summary>Makes the call the list's only entry.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>Makes the entry the list's only entry.</summary>
	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	/// <summary>Same call: the same delegate, or the same target and method name.</summary>
	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		if (del == null) return false;
		if (mCachedCallback != null || del.mCachedCallback != null)
			return mCachedCallback != null && mCachedCallback.Equals(del.mCachedCallback);
		return ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
	}

	public override int GetHashCode()
	{
		return mCachedCallback != null ? mCachedCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
	}
}
