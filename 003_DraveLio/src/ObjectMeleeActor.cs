using UnityEngine;

/// <summary>
/// Melee actor. Its hits land through the body collision (CollisionProcess); the attack animation
/// event only ends a skill motion or plays the attack effect.
/// </summary>
public class ObjectMeleeActor : ObjectActor
{
	public override void animeAttackEventHandler()
	{
		if (m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_001 || m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_002)
		{
			m_cExceptionFunctions.ActiveSkillMotionEnd();
			return;
		}
		if (OnlyAnimation)
		{
			OnlyAnimation = false;
			return;
		}
		if (isChange || isDamageChange)
		{
			return;
		}
		createAttackEffectObject();
	}
}
