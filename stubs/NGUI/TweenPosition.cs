// Stand-in for the NGUI toolkit: TweenPosition moves its transform from 'from' to 'to' (local or world space).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Transform cachedTransform { get { return transform; } }

	public Vector3 value
	{
		get { return worldSpace ? cachedTransform.position : cachedTransform.localPosition; }
		set
		{
			if (worldSpace) cachedTransform.position = value;
			else cachedTransform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin(go, duration, pos, false); }

	/// <summary>Tweens the object from where it is to pos.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
}
