using UnityEngine;

/// <summary>
/// The damage or heal of one non-buff skill on one target (the actor whose skill manager holds
/// it). It lands after the skill's damage delay; a skill with a damage tick and a buff duration
/// lands once per tick until the duration ends, any other skill lands once.
/// </summary>
public class SkillNormalProcess
{
	/// <summary>The actor that used the skill.</summary>
	public ObjectActor m_cSkillActor = null;

	private ObjectActor m_cActor = null;
	private SkillInfo m_cSkillInfo = null;
	private float m_fElapsed = 0f;
	private float m_fTickElapsed = 0f;
	private float m_fDuration = 0f;
	private bool m_bStarted = false;
	private bool m_bDone = false;

	public SkillNormalProcess(ObjectActor _cActor)
	{
		m_cActor = _cActor;
	}

	public void SetSkillNormalInfo(ref ObjectActor _cAtkActor, ref SkillInfo _cSkillInfo)
	{
		m_cSkillActor = _cAtkActor;
		m_cSkillInfo = _cSkillInfo;
		m_fElapsed = 0f;
		m_fTickElapsed = 0f;
		m_fDuration = IsTickSkill() ? _cSkillInfo.m_cBuffInfo.m_fDurationTime : 0f;
		m_bStarted = false;
		m_bDone = false;
	}

	private bool IsTickSkill()
	{
		return m_cSkillInfo != null && m_cSkillInfo.m_fDamageTick > 0f && m_cSkillInfo.m_cBuffInfo != null && m_cSkillInfo.m_cBuffInfo.m_fDurationTime > 0f;
	}

	public void Update()
	{
		if (m_bDone || m_cActor == null || m_cSkillInfo == null)
			return;
		if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
		{
			Terminate();
			return;
		}

		float fDelta = Time.deltaTime * Time.timeScale;
		m_fElapsed += fDelta;
		if (m_bStarted == false)
		{
			if (m_fElapsed < m_cSkillInfo.m_fDamageActiveDelay)
				return;
			m_bStarted = true;
			m_fElapsed = 0f;
			Apply(false);
			if (IsTickSkill() == false)
				Terminate();
			return;
		}

		m_fTickElapsed += fDelta;
		if (m_fTickElapsed >= m_cSkillInfo.m_fDamageTick)
		{
			m_fTickElapsed -= m_cSkillInfo.m_fDamageTick;
			Apply(true);
		}
		if (m_fElapsed >= m_fDuration)
			Terminate();
	}

	private void Apply(bool _bIsTick)
	{
		if (m_cSkillActor == null)
			return;
		float fDamage = m_cActor.UpdateSkillDamageCalculate(m_cSkillActor, m_cSkillInfo);
		if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
		{
			m_cActor.healthPoint += Mathf.Max(0f, fDamage);
			return;
		}
		m_cActor.updateDamage(Mathf.Max(0f, fDamage), 0f, m_cSkillActor, null, _bIsTick, m_cSkillInfo);
	}

	/// <summary>Skills that still tick end with the wave.</summary>
	public bool DestroyWaveSkill()
	{
		return m_bDone == false && IsTickSkill();
	}

	public void Terminate()
	{
		m_bDone = true;
	}
}
