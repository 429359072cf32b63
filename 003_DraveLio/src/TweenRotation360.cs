/*
 * Tweens rotation by interpolating the Euler angle vectors with Vector3.Slerp before building the
 * rotation; Begin starts from the current rotation.
 */
using UnityEngine;

public class TweenRotation360 : TweenRotation
{
	protected override void OnUpdate (float factor, bool isFinished)
	{
		cachedTransform.localRotation = Quaternion.Euler(Vector3.Slerp(from, to, factor));
	}

	static public TweenRotation360 Begin (GameObject go, float duration, Vector3 rot)
	{
		TweenRotation360 comp = UITweener.Begin<TweenRotation360>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot;

		// A zero or negative duration snaps to the end rotation and stops the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
