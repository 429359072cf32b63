/*
 * A skill-spawned defense object that moves forward, blocks opposing actors and destroys opposing
 * projectiles for a set time, then goes away. SetParentSkillInfo must run before
 * SetStartDefenseObject, because the start call checks the passed skill against that stored info
 * and, if it matches, places the object next to the target and enters STEP_APPEAR. Update then
 * moves it through APPEAR, MOVE and DISAPPEAR using unscaled time. When the duration runs out,
 * SetDisappear frees the blocked actors and drops the object from the parent's extension list. It
 * then destroys the object at once, or plays a death clip that animeEndEvent turns into a
 * one-second fade before Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Constants;
using Common;

// 방어성 오브젝트만 이동하는 객체
public class ObjectDefenseOnlyActor : ObjectActor, ExtensionActorInterface 
{
	public static int SUPPORT_COUNT = 0;

	/// <summary>
	/// Cached in SetStartDefenseObject; SetDisappear does nothing while this is still null.
	/// </summary>
	private Transform m_tmTransform;
	private ObjectActor m_cParent = null;
	private ObjectActor m_cTargetActor = null;

	/// <summary>
	/// Drives Update. NONE matches no case, so the object sits idle, as it does while the death
	/// clip plays.
	/// </summary>
	private ACTION_STEP m_eStep;
	private float m_fDurationTime = 0.0f;
	/// <summary>
	/// One timer shared by APPEAR, MOVE and the fade. It is reset to zero at each step change so
	/// each phase counts from zero.
	/// </summary>
	private float m_fDurationElapseTime = 0.0f;
	private Vector3 m_vFinalPos = Vector3.zero;

	/// <summary>
	/// Enemy and ally lists are taken relative to the parent's side. They stay null when the parent
	/// is invalid, and Update then does nothing.
	/// </summary>
	private List<ObjectActor> m_listEnemy;
	private List<ObjectActor> m_listAlly;
	private string m_strCurAnim;
	private string m_strMoveAnim;
	/// <summary>
	/// True for non-wall tokens, which use the animated actor path (move/BipWeapon clips, death
	/// clip, fade). Walls skip these and are destroyed as soon as they disappear.
	/// </summary>
	private bool m_bIsActorType = false;

	private SkillInfo m_cSkillInfoParent = null;			// ActiveSkillMgr로부터 온 것으로 별도의 메모리공간을 생성 해둠

	private MeshRenderer[] m_cMeshRenderers;
	public SkillInfo GetSkillInfo() { return m_cSkillInfoParent; }

	private enum ACTION_STEP
	{
		NONE = -1,
		STEP_APPEAR,
		STEP_MOVE,
		STEP_DISAPPEAR,
	}

	/// <summary>
	/// Must be called before SetStartDefenseObject, otherwise the start check fails and returns
	/// false.
	/// </summary>
	public void SetParentSkillInfo(SkillInfo _cSkillInfo)
	{
		m_cSkillInfoParent = _cSkillInfo;
	}

	// 방어용 오브젝트 등록
	// 방어용 차단오브젝트가 생성되면 즉시 이 함수가 호출됨
	// 방어용 오브젝트는 모션 및 충돌판정에 대해서만 처리함
	public bool SetStartDefenseObject(ObjectActor _cParent, ObjectActor _cTargetActor, SkillInfo _cSkillInfo)
	{
		// The skill passed in must match the stored one by UID and level. Buff info is required
		// because it supplies the duration, offset, speed and token used below.
		if (m_cSkillInfoParent == null || m_cSkillInfoParent.m_cBuffInfo == null
			|| m_cSkillInfoParent.m_nUID != _cSkillInfo.m_nUID
			|| m_cSkillInfoParent.m_shLevel != _cSkillInfo.m_shLevel)
			return false;

		if (gameObject == null || gameObject.animation == null)
			return false;

		animeSetEvent();

		m_tmTransform = gameObject.transform;

		m_eStep = ACTION_STEP.NONE;
		m_strCurAnim = string.Empty;

		m_bIsActorType = false;

		if (m_cTotalAbilityInfo == null)
			m_cTotalAbilityInfo = new AbillityInfo();

		if (m_cCharInfo == null)
			m_cCharInfo = new CharacterBase();

		m_cCharInfo.m_eAttackType = COMMONTYPE.eATTACK.UNKNOWN;
		m_cCharInfo.m_eClassType = COMMONTYPE.eCLASS.UNKNOWN;

		// 위치 초기화
		m_tmTransform.position = new Vector3(-10, 0, -7.3f);

		// When the parent or its effectParent is missing, a message is logged and the step stays
		// NONE with null lists, so the object never acts. The call still returns true.
		m_tmObjectTransform = transform;
		m_cParent = _cParent;
		m_cTargetActor = _cTargetActor;

		m_fDurationTime = m_cSkillInfoParent.m_cBuffInfo.m_fDurationTime;
		InGameLoader.m_listWaveDestroy.Add(gameObject);
		if (m_cParent == null || m_cParent.effectParent == null)
		{
			Debug.Log(PuzzleException.Message(PuzzleException.INFO.INFO_EXTENSIONOBJECT_INVALIDTARGET));
		}
		else
		{
			// Ally parent gives enemies = NowEnemyList and allies = NowAllyList; an enemy parent
			// swaps them.
			m_listEnemy = m_cParent.m_bIsAlly ? InGameLoader.m_cInGameMain.NowEnemyList : InGameLoader.m_cInGameMain.NowAllyList;
			m_listAlly = m_cParent.m_bIsAlly ? InGameLoader.m_cInGameMain.NowAllyList : InGameLoader.m_cInGameMain.NowEnemyList;

			if (m_cSkillInfoParent.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.WALL
				&& m_cSkillInfoParent.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.PHYSICAL_WALL
				&& m_cSkillInfoParent.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.MAGIC_WALL)
			{
				// Non-wall tokens are animated actors: they face the parent's side and play
				// "Move", with the move clip queued after it.
				objectInverse(m_cParent.m_bIsAlly, true);
				// 정해준 방향에 의해 즉시 이동을 가능하게 한다.
				m_strMoveAnim = StringsManager.GetAnimationString(eANIMATIONCLIP.Move);
				m_strCurAnim = m_strMoveAnim;

				// 캐릭터 방어
				bool bIsPlayAnime = gameObject.animation.Play("Move");

				AnimationState objTempState = gameObject.animation.PlayQueued(m_strCurAnim);
				m_bIsActorType = true;

				// The BipWeapon clip is limited to the BipWeapon branch so it can layer over the
				// move clip. Mesh renderers are gathered only here, so the fade works only when
				// that child exists.
				GameObject objBipWeapon = Util.getFindChild(gameObject, "BipWeapon", false);
				if (objBipWeapon != null)
				{
					gameObject.animation["BipWeapon"].AddMixingTransform(objBipWeapon.transform);
					m_cMeshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
				}
			}

			// 배치
			if (m_cTargetActor.isInverse == true)
				m_tmTransform.position = new Vector3(m_cTargetActor.Position.x - m_cSkillInfoParent.m_cBuffInfo.m_fBuffTick, m_cTargetActor.Position.y - 0.4f, -7.3f);
			else
				m_tmTransform.position = new Vector3(m_cTargetActor.Position.x + m_cSkillInfoParent.m_cBuffInfo.m_fBuffTick, m_cTargetActor.Position.y - 0.4f, -7.3f);

			// 컬리젼 초기화
			m_fColliderCenter = 0.0f;
			// The object was just placed m_fBuffTick away from the target on x (subtracted when
			// the target isInverse), 0.4 lower, at z -7.3. The collider defaults to center 0 and
			// radius 0.5. A SphereCollider overrides them, with the center sign flipped unless
			// inverse: center.x 0.3, not inverse, gives -0.3.
			m_fColliderRadius = 0.5f;
			SphereCollider tmpCollider = gameObject.GetComponent<SphereCollider>();
			if (tmpCollider != null)
			{
				if (m_bIsInverse == true)
					m_fColliderCenter = tmpCollider.center.x;
				else
					m_fColliderCenter = -tmpCollider.center.x;

				m_fColliderRadius = tmpCollider.radius;
			}

			m_eStep = ACTION_STEP.STEP_APPEAR;
		}

		// Speed comes from the buff's tick value. It is set even on the invalid-parent path, and
		// Update caps it at 500.
		m_cTotalAbilityInfo.setStatValue(ITEMTYPE.eOPTION.MOVE_SPEED, m_cSkillInfoParent.m_cBuffInfo.m_shTickValue);
		return true;
	}

	private static float POS_Z = 0;

	void Update()
	{
		if (m_listEnemy == null || m_cTargetActor == null || m_cParent == null)
			return;

		switch (m_eStep)
		{
		case ACTION_STEP.STEP_APPEAR:
			// Non-actor objects move at once; actors first wait out the skill's cast time.
			if (m_bIsActorType == false)
				m_eStep = ACTION_STEP.STEP_MOVE;
			else
			{
				m_fDurationElapseTime += Time.unscaledDeltaTime;
				if (m_fDurationElapseTime > m_cSkillInfoParent.m_fCastTime)
				{
					m_eStep = ACTION_STEP.STEP_MOVE;
					m_fDurationElapseTime = 0.0f;
				}
			}
			break;

		case ACTION_STEP.STEP_MOVE:
			m_fDurationElapseTime += Time.unscaledDeltaTime;
			if (m_fDurationElapseTime <= m_fDurationTime)
			{
				// Only x is compared, so the checks below are one-dimensional. Example: self at 2
				// with center -0.3 gives 1.7, and an enemy at 2.5 gives distance 0.8. With radii
				// 0.5 + 0.4 = 0.9 ≥ 0.8, both are marked blocked.
				Vector2 vCollisionCheck = Vector3.zero;
				Vector2 vAllMoster = new Vector2(m_tmTransform.position.x + m_fColliderCenter, 0.0f);

				// Cleared each frame and set back to false by any overlap, so blocking lasts only
				// while contact holds.
				bMoveableFreeFront = true;
				for (int i = 0; i < m_listEnemy.Count; ++i)
				{
					vCollisionCheck.x = m_listEnemy[i].Position.x + m_listEnemy[i].ColliderCenter();

					float dist = Vector2.Distance(vAllMoster, vCollisionCheck);	// 캐릭과 대상 캐릭간 거리.

					bool bIsCheck = ((m_fColliderRadius + m_listEnemy[i].ColliderRadius()) >= dist) ? true : false;

					if (bIsCheck == true)
					{
						m_listEnemy[i].bMoveableFreeFront = false;
						this.bMoveableFreeFront = false;
					}
				}

				// Wall tokens block allies as well as enemies.
				if (m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.WALL
				|| m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.PHYSICAL_WALL
				|| m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.MAGIC_WALL)
				{
					for (int i = 0; i < m_listAlly.Count; ++i)
					{
						vCollisionCheck.x = m_listAlly[i].Position.x + m_listAlly[i].ColliderCenter();

						float dist = Vector2.Distance(vAllMoster, vCollisionCheck);	// 캐릭과 대상 캐릭간 거리.

						bool bIsCheck = ((m_fColliderRadius + m_listAlly[i].ColliderRadius()) >= dist) ? true : false;

						if (bIsCheck == true)
						{
							m_listAlly[i].bMoveableFreeFront = false;
							this.bMoveableFreeFront = false;
						}
					}
				}

				// Projectiles that are dead, come from the parent's own side, or have no transform
				// are skipped; each overlapping one is deactivated.
				if (InGameLoader.m_listProjectiles != null)
				{
					for (int i = 0; i < InGameLoader.m_listProjectiles.Count; ++i)
					{
						if (InGameLoader.m_listProjectiles[i] != null && InGameLoader.m_listProjectiles[i].gameObject != null)
						{
							if (InGameLoader.m_listProjectiles[i].IsProjectileAlive == false
								|| m_cParent.m_bIsAlly == InGameLoader.m_listProjectiles[i].parentActor.m_bIsAlly
								|| InGameLoader.m_listProjectiles[i].ProjectileTM == null)
								continue;

							vCollisionCheck.x = InGameLoader.m_listProjectiles[i].ProjectileTM.position.x
								+ InGameLoader.m_listProjectiles[i].ColliderCenter();

							float dist = Vector2.Distance(vAllMoster, vCollisionCheck);	// 캐릭과 대상 캐릭간 거리.

							bool bIsCheck = ((m_fColliderRadius + InGameLoader.m_listProjectiles[i].ColliderRadius()) >= dist) ? true : false;

							if (bIsCheck == true)
							{
								InGameLoader.m_listProjectiles[i].gameObject.SetActive(false);
							}
						}
					}
				}

				// A blocked actor stays in place and loops BipWeapon on layer 1, playing it once
				// per change. Walls never take this branch and keep translating.
				if (bMoveableFreeFront == false && m_bIsActorType == true)
				{
					if (m_strCurAnim != "BipWeapon")
					{
						gameObject.animation["BipWeapon"].wrapMode = WrapMode.Loop;
						gameObject.animation["BipWeapon"].layer = 1;
						bool bIsPlay = gameObject.animation.Play("BipWeapon");
						m_strCurAnim = "BipWeapon";
					}
					return;
				}

				// Moves along -right when the target is an ally, otherwise +right, at min(500,
				// speed) per second.
				m_vFinalPos = m_tmTransform.right * (m_cTargetActor.m_bIsAlly ? -1 : 1) * Mathf.Min(500, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MOVE_SPEED));
				// Delta is cut down to whole milliseconds: 0.0167 s becomes 0.016, so a speed of 3
				// moves 0.048 units.
				m_vFinalPos *= (int)(Time.unscaledDeltaTime * 1000) / 1000f;
				m_tmTransform.Translate(m_vFinalPos);

				// After being blocked, BipWeapon drops back to layer 0 and the move clip plays
				// again.
				if (m_strCurAnim != m_strMoveAnim && m_bIsActorType == true)
				{
					gameObject.animation["BipWeapon"].wrapMode = WrapMode.Default;
					gameObject.animation["BipWeapon"].layer = 0;
					bool bIsPlay = gameObject.animation.Play(m_strMoveAnim);
					m_strCurAnim = m_strMoveAnim;
				}
			}
			else
			{
				SetDisappear();
			}
			break;

		case ACTION_STEP.STEP_DISAPPEAR:
			// Only actors fade. Alpha is 1 − elapsed, so 0.25 s gives 0.75; after 1 s the object
			// is destroyed and the step goes back to NONE.
			if (m_bIsActorType)
			{
				m_fDurationElapseTime += Time.unscaledDeltaTime;
				if (m_fDurationElapseTime <= 1.0f)
				{
					for (int i = 0; m_cMeshRenderers != null && i < m_cMeshRenderers.Length; i++)
					{
						m_cMeshRenderers[i].material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - m_fDurationElapseTime));
					}
				}
				else
				{
					GameObject.Destroy(gameObject);
					m_eStep = ACTION_STEP.NONE;
				}
			}

			break;
		}
	}

	/// <summary>
	/// Can be called from outside or from Update once the duration ends. It resets the timer so the
	/// fade starts at zero and frees each enemy's movement, plus each ally's for walls.
	/// </summary>
	public void SetDisappear()
	{
		if (m_tmTransform == null || m_cParent == null)
			return;

		m_fDurationElapseTime = 0.0f;
		for (int i = 0; i < m_listEnemy.Count; ++i)
			m_listEnemy[i].bMoveableFreeFront = true;

		if (m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.WALL 	// Actor와 Ally 둘 다 여기 들어옴 (..)
		|| m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.PHYSICAL_WALL
		|| m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.MAGIC_WALL)
			if (m_listAlly != null)
			for (int i = 0; i < m_listAlly.Count; ++i)
				m_listAlly[i].bMoveableFreeFront = true;

		// 리스트 동기화 처리
        List<ExtensionActorInterface> extensionActorList = m_cParent.ExtensionActorManager.GetPlayExtensionActorList(EXTENSION_TYPE.E_DEFENSE_ONLY);
		// Removes only the first entry equal to this object from the parent's DEFENSE_ONLY list.
		if (extensionActorList != null)
		{
            ExtensionActorInterface iActor = this;
			for (int i = 0; i < extensionActorList.Count; i++)
			{
				if (iActor.Equals(extensionActorList[i]))
				{
					extensionActorList.Remove(iActor);
					break;
				}
			}
		}

		// Walls are moved to the spawn-off position and destroyed now. Actors idle at NONE while
		// the death clip plays, and animeEndEvent starts the fade once it sees Dead.
		if (m_bIsActorType == false)
		{
			m_eStep = ACTION_STEP.STEP_DISAPPEAR;
			m_tmTransform.position = new Vector3(-10, 0, -7.3f);
			GameObject.Destroy(gameObject);
		}
		else
		{
			m_eStep = ACTION_STEP.NONE;
			bool bIsPlayAnime = gameObject.animation.Play("Pc_Battle_Die");
			m_eCurrAnimeClip = eANIMATIONCLIP.Dead;
		}

		if (m_cSkillInfoParent.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DEFENCE_SUMMON)
		{
			sAudioManager.getInstance().BattleSoundPlay("obj_madera");
		}
	}

	/// <summary>
	/// Attack animation events do nothing for this object.
	/// </summary>
	public override void animeAttackEventHandler()
	{

	}

	/// <summary>
	/// Walls use the base handling; actors react only to the end of the Dead clip.
	/// </summary>
	protected override void animeEndEvent()
	{
		if (m_bIsActorType == false)
		{
			base.animeEndEvent();
			return;
		}

		switch (m_eCurrAnimeClip)
		{
		case eANIMATIONCLIP.Dead:
		{
			m_eStep = ACTION_STEP.STEP_DISAPPEAR;
			break;
		}
		}
	}
}
