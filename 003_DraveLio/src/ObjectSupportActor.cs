using UnityEngine;

/// <summary>
/// A supporter summoned by an ATTACK_SUMMON skill. Once SetAttackRange accepts the skill, it
/// stands behind its caster and adds one attack of the caster every attack interval until
/// SetDisappear.
/// </summary>
public class ObjectSupportActor : MonoBehaviour, ExtensionActorInterface
{
	public const float BEHIND_DISTANCE = 0.75f;

	private SkillInfo m_cSkillInfoParent = null;
	private ObjectActor m_cCaster = null;
	private float m_fElapsed = 0f;

	public SkillInfo GetSkillInfo() { return m_cSkillInfoParent; }

	public void SetParentSkillInfo(SkillInfo _cSkillInfo)
	{
		m_cSkillInfoParent = _cSkillInfo;
	}

	/// <summary>Starts supporting _cCaster; false when the skill is not the one it was made for.</summary>
	public bool SetAttackRange(ObjectActor _cCaster, SkillInfo _cSkillInfo)
	{
		if (m_cSkillInfoParent == null || _cCaster == null
			|| m_cSkillInfoParent.m_nUID != _cSkillInfo.m_nUID
			|| m_cSkillInfoParent.m_shLevel != _cSkillInfo.m_shLevel)
			return false;

		m_cCaster = _cCaster;
		m_fElapsed = 0f;
		gameObject.SetActive(true);
		FollowCaster();
		return true;
	}

	public void SetDisappear()
	{
		m_cCaster = null;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (m_cCaster == null)
			return;
		if (m_cCaster.getStats == eOBJECTACTORSTATS.DEAD)
		{
			SetDisappear();
			return;
		}

		FollowCaster();

		m_fElapsed += Time.deltaTime * Time.timeScale;
		float fInterval = 100.0f / m_cCaster.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
		if (m_fElapsed >= fInterval && m_cCaster.IsAtkEventAble())
		{
			m_fElapsed = 0f;
			m_cCaster.animeAttackEventHandler();
		}
	}

	private void FollowCaster()
	{
		Vector3 vPos = m_cCaster.Position;
		vPos.x += m_cCaster.m_bIsAlly ? -BEHIND_DISTANCE : BEHIND_DISTANCE;
		transform.position = vPos;
	}
}
