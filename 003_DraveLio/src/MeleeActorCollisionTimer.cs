using UnityEngine;

/// <summary>
/// Contact timer of one melee pair. CollisionProcess marks the contact started when the first hit
/// lands; while the contact stays, the timer runs one attack interval of the parent actor and
/// then frees the pair so the next hit can land.
/// </summary>
public class MeleeActorCollisionTimer
{
	public ObjectActor m_cParentActor = null;
	public bool m_bCollisionStart = false;

	private bool m_bTimerRun = false;
	private float m_fElapsed = 0f;

	/// <summary>true starts the stay timer; false ends the contact.</summary>
	public void CollisionTimer(bool _bStart)
	{
		m_fElapsed = 0f;
		m_bTimerRun = _bStart;
		if (_bStart == false)
		{
			m_bCollisionStart = false;
			if (m_cParentActor != null)
				m_cParentActor.CheckStayCollision();
		}
	}

	public void Update()
	{
		if (m_bTimerRun == false)
			return;

		m_fElapsed += Time.deltaTime * Time.timeScale;
		float fInterval = 100.0f / m_cParentActor.m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
		if (m_fElapsed >= fInterval)
		{
			CollisionTimer(false);
		}
	}
}
