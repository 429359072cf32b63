/*
 * Picks a playback speed multiplier for a skill's animation from its action message, then its
 * description: text containing the dash-attack marker gives 2.0, anything else 1.0.
 */
using UnityEngine;

public static class SkillAnimationCategorization
{
	public static float FAST_ANIMATION_SPEED;

	public static float SetSkillAnimationSpeed(ref SkillInfo _cSkillInfo)
	{
		// Null or empty text is skipped, so a skill with neither field set falls through to 1.0.
		if(!GlobalVariables.IsNullorEmpty(_cSkillInfo.m_strActMsg))
		{
			if(_cSkillInfo.m_strActMsg.Contains("DASH_ATTACK"))
			{
				return 2.0f;
			}
			if(_cSkillInfo.m_strActMsg.Contains("DASH_ATTACK_END"))
			{
				return 2.0f;
			}
		}

		if(!GlobalVariables.IsNullorEmpty(_cSkillInfo.m_strDesc))
		{
			if(_cSkillInfo.m_strDesc.Contains("DASH_ATTACK"))
			{
				return 2.0f;
			}
			
			if(_cSkillInfo.m_strDesc.Contains("DASH_ATTACK_END"))
			{
				return 2.0f;
			}
		}

		return 1.0f;
	}
}
