// Stand-in for the NGUI toolkit: UITweener, the base of the tweens. It runs on the frame loop (Update), samples its
// factor through the chosen easing method, and when a Once tween ends it runs onFinished and the old-style callWhenFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>The tween whose onFinished is running.</summary>
	public static UITweener current;

	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>Old-style finish call: callWhenFinished is sent as a message to eventReceiver.</summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	/// <summary>+1 while playing forward, -1 while playing in reverse.</summary>
	float mDirection = 1f;

	/// <summary>Factor change per second: 1/duration, negative while playing in reverse.</summary>
	public float amountPerDelta { get { return mDirection * (duration > 0f ? 1f / duration : 1000f); } }

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected virtual void Start() { Update(); }

	/// <summary>One frame: waits out the delay, moves the factor, then samples; a Once tween that reaches its end stops and finishes.</summary>
	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			delta = 0f;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float f = duration > 0f ? mFactor + amountPerDelta * delta : (mDirection > 0f ? 2f : -1f);
		bool ended = false;
		switch (style)
		{
			case Style.Once:
				ended = f >= 1f && mDirection > 0f || f <= 0f && mDirection < 0f;
				f = Mathf.Clamp01(f);
				break;
			case Style.Loop:
				// Wraps around: past 1 starts again from 0, below 0 again from 1.
				f = f - Mathf.Floor(f);
				break;
			case Style.PingPong:
				// Bounces off either end and turns around.
				while (f > 1f || f < 0f)
				{
					f = f > 1f ? 2f - f : -f;
					mDirection = -mDirection;
				}
				break;
		}
		mFactor = f;

		if (ended)
		{
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else Sample(mFactor, false);
	}

	void Finish()
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			current = null;
		}
	}

	/// <summary>Makes the call the only finish call.</summary>
	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

	/// <summary>Applies the value at the factor, eased by the method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = 1f - Bounce(1f - val); break;
			case Method.BounceOut: val = Bounce(val); break;
		}
		OnUpdate(val, isFinished);
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	public void Play() { Play(true); }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Plays from the current factor towards the end (forward) or the start (reverse).</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Turns the playing direction around; from the very start it plays forward.</summary>
	public void Toggle()
	{
		mDirection = mFactor > 0f ? -mDirection : 1f;
		enabled = true;
	}

	/// <summary>Rewinds to the start of the current direction and applies that value; the delay runs again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Rewinds to factor 0 and applies the 'from' value; the delay runs again.</summary>
	public void Reset_From()
	{
		mStarted = false;
		mFactor = 0f;
		Sample(0f, false);
	}

	/// <summary>Sets factor 1 and applies the 'to' value; the delay runs again.</summary>
	public void Reset_To()
	{
		mStarted = false;
		mFactor = 1f;
		Sample(1f, false);
	}

	/// <summary>Applies the 'from' value without changing the factor.</summary>
	public virtual void SetCurrentValueToStart() { OnUpdate(0f, false); }

	/// <summary>Takes the current value as 'from'.</summary>
	public virtual void SetStartToCurrentValue() { }

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>The tween of type T on the object (added if missing), rewound and enabled to play forward once over the duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp != null && comp.tweenGroup != 0)
		{
			comp = null;
			foreach (T t in go.GetComponents<T>())
				if (t != null && t.tweenGroup == 0) { comp = t; break; }
		}
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}
