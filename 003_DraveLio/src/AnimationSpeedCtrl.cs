/*
 * On start, sets the "In" clip's speed to 10 while Time.timeScale equals
 * SKILL_DIRECTION_TIME_SCALE, and to 1 otherwise.
 */
using UnityEngine;

public class AnimationSpeedCtrl : MonoBehaviour
{
	private void Start()
	{
		if (this.animation.GetClip("In"))
		{
			if (Settings.SKILL_DIRECTION_TIME_SCALE == Time.timeScale)
			{
				this.animation["In"].speed = 10f;
			}
			else
			{
				this.animation["In"].speed = 1f;
			}
		}
	}
}
