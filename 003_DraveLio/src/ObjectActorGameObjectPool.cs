/*
 * Holds one actor's effect objects, created ahead of time and switched on when needed, so they
 * don't have to be loaded during play. LoadPreEffect fills the slots inactive, with the dead and
 * projectile effects parented to the preload container. The Get methods and PlayWaveHealEffect
 * each hand out the first slot that is filled but inactive, and OnDestroy destroys the dead,
 * attack and projectile objects.
 */
using UnityEngine;

public class ObjectActorGameObjectPool
{

	/// <summary>
	/// Shared by every instance and resolved only once, by the first constructor.
	/// </summary>
	static string m_strHealPath;

	ObjectActor m_cActor;

	GameObject		m_gObjDeadEffect;
	GameObject[]	m_gObjWaveHealEffect = new GameObject[3];
	GameObject[]	m_gObjAtkEffect = new GameObject[3];
	GameObject[]	m_gObjPrjEffect = new GameObject[5];

	public ObjectActorGameObjectPool(ObjectActor _cActor)
	{
		m_cActor = _cActor;

		if (m_strHealPath == null)
		{
			m_strHealPath = string.Format("{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "P_EF_Skill_Def_heal_012"));
		}

		if (m_nMaxWave == -1)
			m_nMaxWave = InGameLoader.m_cInGameMain.m_cActorEnemyList.Count;
	}

	/// <summary>
	/// Taken from the enemy list count when the first pool is built and kept for all later ones; -1
	/// marks it as unset.
	/// </summary>
	static int m_nMaxWave = -1;
	public void LoadPreEffect(string _strDeadPath, string _strAtkPath, string _strPrjPath, bool _bCheckInvFile)
	{
		if (m_cActor.m_bIsAlly)
		{
			// 힐 전용 이펙트를 미리 생성해두고 그 일부만 삐용삐용 하기 주기.
			for (int i = 0; i < m_nMaxWave - 1 && i < m_gObjWaveHealEffect.Length; ++i)
			{
				// Only allies get heal effects, at most three and one fewer than the wave count: 4
				// enemies give 3 copies, 2 give 1, and 1 gives none.
				m_gObjWaveHealEffect[i] = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_cActor.effectBody , m_strHealPath );
				m_gObjWaveHealEffect[i].SetActive(false);
			}
		}

		if (_strDeadPath != null)
		{
			InGameLoader.AddPreLoad(_strDeadPath);
			m_gObjDeadEffect = InGameLoader.LoadPreLoadEffect(_strDeadPath, false, false);

			if (m_gObjDeadEffect != null)
			{
				m_gObjDeadEffect.SetActive(false);
				m_gObjDeadEffect.transform.parent = InGameLoader.m_gObjPreloadContainer.transform;
			}
		}

		if (_strAtkPath != null)
		{
			// 미리 만들지 않는다
			for (int i = 0; i < m_gObjAtkEffect.Length; ++i)
			{
			}
		}

		if (_strPrjPath != null && m_cActor != null)
		{
			// A melee attacker returns here, so it gets no projectile copies.
			if (m_cActor.m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
				return;

			InGameLoader.AddPreLoad(_strPrjPath, _bCheckInvFile);

			for (int i = 0; i < m_gObjPrjEffect.Length; ++i)
			{
				m_gObjPrjEffect[i] = InGameLoader.LoadPreLoadEffect(_strPrjPath, _bCheckInvFile, false);

				// A failed load ends the loop and leaves the later slots null.
				if (m_gObjPrjEffect[i] == null)
					break;

				m_gObjPrjEffect[i].SetActive(false);
				m_gObjPrjEffect[i].transform.parent = InGameLoader.m_gObjPreloadContainer.transform;
			}
		}
	}

	public GameObject GetDeadEffect()
	{
		if (m_gObjDeadEffect == null)
			return null;

		m_gObjDeadEffect.SetActive(true);

		return m_gObjDeadEffect;
	}

	public GameObject GetAtkEffect()
	{
		if (m_gObjAtkEffect.Length <= 0)
			return null;

		for (int i = 0; i < m_gObjAtkEffect.Length; i++)
		{
			if (m_gObjAtkEffect[i] == null)
				continue;

			if (m_gObjAtkEffect[i].activeSelf)
				continue;

			m_gObjAtkEffect[i].SetActive(true);
			return m_gObjAtkEffect[i];
		}

		// When every slot is null or active, slot 0 is returned unchanged, so a caller can get
		// null or an object that is already in use.
		return m_gObjAtkEffect[0];
	}

	public GameObject GetPrjEffect()
	{
		if (m_gObjPrjEffect.Length <= 0)
			return null;

		for (int i = 0; i < m_gObjPrjEffect.Length; i++)
		{
			if (m_gObjPrjEffect[i] == null)
				continue;

			if (m_gObjPrjEffect[i].activeSelf)
				continue;

			m_gObjPrjEffect[i].SetActive(true);

			Animator[] anim = m_gObjPrjEffect[i].GetComponentsInChildren<Animator>();
			for (int j = 0; j < anim.Length; j++)
			{
				// Rebind resets each animator before its current layer-0 state is played again, so
				// a reused projectile's animation starts over.
				anim[j].Rebind();
				AnimatorStateInfo info = anim[j].GetCurrentAnimatorStateInfo(0);
				anim[j].Play(info.nameHash);
			}
				
			return m_gObjPrjEffect[i];
		}

		return m_gObjPrjEffect[0];
	}

	public void PlayWaveHealEffect()
	{
		if (m_gObjWaveHealEffect.Length <= 0)
			return;

		for (int i = 0; i < m_gObjWaveHealEffect.Length; i++)
		{
			if (m_gObjWaveHealEffect[i] == null)
				continue;

			if (m_gObjWaveHealEffect[i].activeSelf)
				continue;

			m_gObjWaveHealEffect[i].SetActive(true);
			return;
		}

		// With no idle preloaded copy left, another heal effect is loaded under effectBody; it is
		// not stored in the array.
		GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_cActor.effectBody, m_strHealPath);
	}

	public void OnDestroy()
	{
		if (m_gObjDeadEffect != null)
			GameObject.Destroy(m_gObjDeadEffect);

		if (m_gObjAtkEffect != null)
		{
			for (int i = 0; i < m_gObjAtkEffect.Length; i++)
			{
				GameObject.Destroy(m_gObjAtkEffect[i]);
			}
		}

		if (m_gObjPrjEffect != null)
		{
			for (int i = 0; i < m_gObjPrjEffect.Length; i++)
			{
				GameObject.Destroy(m_gObjPrjEffect[i]);
			}
		}
	}
}
