/*
 * Plays clip 0, 1 or 2 of AniClipList on PlayObject's legacy Animation, cross-fading over
 * FadeLength seconds if any clip is already playing and starting it outright otherwise. Nothing in
 * this class calls the three play methods.
 */
using UnityEngine;

public class AniClipPlay : MonoBehaviour
{
	public GameObject PlayObject;

	public AnimationClip[] AniClipList;

	public float FadeLength;

	private void PlayAnimation0()
	{
		// Clips are played by name, so each one must also be on PlayObject's Animation component,
		// and AniClipList needs at least three entries.
		if (this.PlayObject.animation.isPlaying)
		{
			this.PlayObject.animation.CrossFade(this.AniClipList[0].name, this.FadeLength);
		}
		else
		{
			this.PlayObject.animation.Play(this.AniClipList[0].name);
		}
	}

	private void PlayAnimation1()
	{
		if (this.PlayObject.animation.isPlaying)
		{
			this.PlayObject.animation.CrossFade(this.AniClipList[1].name, this.FadeLength);
		}
		else
		{
			this.PlayObject.animation.Play(this.AniClipList[1].name);
		}
	}

	private void PlayAnimation2()
	{
		if (this.PlayObject.animation.isPlaying)
		{
			this.PlayObject.animation.CrossFade(this.AniClipList[2].name, this.FadeLength);
		}
		else
		{
			this.PlayObject.animation.Play(this.AniClipList[2].name);
		}
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref this.PlayObject);
		Common.Util.Del<AnimationClip>(ref this.AniClipList);
	}
}
