using UnityEngine;

/// <summary>
/// The team skill button's images: the skill icon, its cool-down cover and the front glow.
/// </summary>
public class TeamSkillUIProxy : MonoBehaviour
{
	public UISprite m_sprTeamSkill = null;
	public UISprite m_sprTeamSkillCoolDown = null;
	public UISprite m_sprDisable = null;
	public UITweener m_twFrontGlow = null;

	public void Init()
	{
		Reset();
	}

	/// <summary>Shows a full cool-down cover and stops the glow.</summary>
	public void Reset()
	{
		if (m_sprTeamSkillCoolDown != null)
			m_sprTeamSkillCoolDown.fillAmount = 1.0f;
		if (m_twFrontGlow != null)
			m_twFrontGlow.enabled = false;
	}

	public void EnableImage(bool _bEnable)
	{
		if (m_sprTeamSkill != null)
			m_sprTeamSkill.enabled = _bEnable;
	}

	/// <summary>Greys the button out while the team skill can't be used.</summary>
	public void DisableImage(bool _bDisable)
	{
		if (m_sprDisable != null)
			m_sprDisable.enabled = _bDisable;
	}

	public void TweenStartFrontGlow()
	{
		if (m_twFrontGlow == null)
			return;
		m_twFrontGlow.enabled = true;
		m_twFrontGlow.ResetToBeginning();
		m_twFrontGlow.PlayForward();
	}
}
