/*
 * Ranged actor that times its attack animations and fires projectiles from them. Start gathers
 * particle emitters for non-archer classes, plays an idle clip, and sets AttackTimer from the
 * attack-speed stat. When an attack animation event fires, animeAttackEventHandler picks what to
 * launch: a special-passive shot, a consecutive skill volley, or a normal pooled shot.
 * ShotProjectile and ConsecutivelySkillProjectile put each projectile at the actor's x and
 * projectile height, mirror it to the actor's facing, call init, and copy the actor's layer onto
 * it. SkillProcess and the event handler share OnlyAnimation: a skill played on Attack_001 uses up
 * the next attack event, so that event fires nothing. animeEndEvent chooses the clip that follows.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class ObjectRangedActor : ObjectActor
{
	/// <summary>
	/// When this is set and either RangeFastShot or isTargetProjectile is true, attack events fire
	/// through ConsecutivelySkillProjectile, which uses this skill's resources, speed and shot
	/// count.
	/// </summary>
	public SkillInfo m_cConsecutivelySkillInfo;

	private List<ParticleEmitter> m_arrParticleEmitter;

	private void Start()
	{
		RefreshAnimationSpd();
		if (m_arrParticleEmitter == null)
		{
			// Built once, and only for non-archer classes. Emitters whose name contains
			// "Object_Actor_02" are left out; archers keep a null list.
			if (m_cCharInfo != null && m_cCharInfo.m_eClassType != COMMONTYPE.eCLASS.ARCHER)
			{
				ParticleEmitter[] componentsInChildren = base.gameObject.GetComponentsInChildren<ParticleEmitter>();
				if (componentsInChildren != null)
				{
					m_arrParticleEmitter = new List<ParticleEmitter>();
					ParticleEmitter[] array = componentsInChildren;
					foreach (ParticleEmitter particleEmitter in array)
					{
						if (!particleEmitter.name.Contains("Object_Actor_02"))
						{
							m_arrParticleEmitter.Add(particleEmitter);
						}
					}
				}
			}
		}
		// Falls back to Idle_001 when Idle_002 cannot be played.
		bool flag = Util.playAnimation(base.gameObject, eANIMATIONCLIP.Idle_002, 0f);
		if (!flag)
		{
			flag = Util.playAnimation(base.gameObject, eANIMATIONCLIP.Idle_001, 0f);
		}
		SetParticleEmitter(_bShow: true);
		// AttackTimer starts at the attack-speed stat plus one.
		AttackTimer = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
		AttackTimer++;
		OnlyAnimation = false;
	}

	protected override void PlayObjectAnimation(string _strClipName, float _fAnimeSpd, float _fCalcMoveSpd)
	{
		float num = 1f;
		// Speeds up Attack_001 when the clip is longer than 100 / attack speed. The two divisions
		// reduce to attackSpeed·0.01. Example: at speed 200 a 1 s clip passes the 0.5 threshold,
		// so it plays 2× fast. At speed 50 the threshold is 2, so the same clip keeps 1×.
		if (_strClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)) && base.gameObject.animation[_strClipName].length > 100f / m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED))
		{
			num = base.gameObject.animation[_strClipName].length / (m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED) * 0.01f);
			num = base.gameObject.animation[_strClipName].length / num;
		}
		if (m_gObjAvatar != null)
		{
			// While changed, the avatar plays the same clip at the same speed as the body.
			if (isChange && m_gObjAvatar.animation[_strClipName] != null)
			{
				m_gObjAvatar.animation[_strClipName].speed = _fAnimeSpd * num;
				bool flag = m_gObjAvatar.animation.Play(_strClipName);
			}
		}
		base.gameObject.animation[_strClipName].speed = _fAnimeSpd * num;
		bool flag2 = base.gameObject.animation.Play(_strClipName);
		m_cCurAniClip = base.gameObject.animation.GetClip(_strClipName);
	}

	protected override void animeBlendTime()
	{
		m_bIsUseSkill = false;
		// The enum name serves as the animation key. A non-looping current clip gives way to Move
		// when the actor can be knocked back.
		string text = m_eCurrAnimeClip.ToString();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (!(base.gameObject.animation[text] == null))
		{
			if (base.gameObject.animation[text].wrapMode != WrapMode.Loop)
			{
				if (m_bIsKnockBackAble)
				{
					playAnimation(eANIMATIONCLIP.Move);
				}
			}
		}
	}

	private void SetParticleEmitter(bool _bShow)
	{
	}

	public override void updateHPBar()
	{
		base.updateHPBar();
		if (!(m_cUpdateHPBar != null))
		{
			return;
		}
		if (m_tmHPNode == null)
		{
			Vector3 position = m_tmObjectTransform.position;
			if (!isChange)
			{
				// Without an HP node the bar sits at a fixed height: 1.05, or 2.625 while changed,
				// with z set to 0.
				position.y = 1.05f;
			}
			else
			{
				position.y = 2.625f;
			}
			position.z = 0f;
			m_cUpdateHPBar.ObjTransform.position = position;
		}
		else
		{
			m_cUpdateHPBar.ObjTransform.position = m_tmHPNode.position;
		}
	}

	public override void move()
	{
		// Movement is throttled by the actor's frame-rate manager.
		if (!m_cFrameRateMgr.update(Time.deltaTime))
		{
			return;
		}
		// Marks the actor as inside the zoom area while |x| is below 4.
		m_bIsZoomInArea = Mathf.Abs(m_tmObjectTransform.position.x) < 4f;
		if (m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
		{
			// A world raid boss does not move while an attack clip is playing or a skill is in
			// use.
			AnimationClip currentPlayClip = InGameLoader.GetCurrentPlayClip(base.gameObject.animation);
			if (currentPlayClip != null && (currentPlayClip.name.Contains("Attack") || m_bIsUseSkill))
			{
				return;
			}
		}
		// base.move runs only when UpdateAtkProcess returns false. The Back_Jump_Arrow clip also
		// lets it run.
		if (!UpdateAtkProcess() || m_eCurrAnimeClip == eANIMATIONCLIP.Back_Jump_Arrow)
		{
			base.move();
		}
	}

	public override void SkillProcess(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget, bool _bUsedBubbleSpeech)
	{
		base.SkillProcess(ref _cSkillInfo, ref _listTarget, _bUsedBubbleSpeech);
		// Special skill motions go to the exception functions, and no active effect is created
		// here.
		if (m_bSpecialSkillMotion_Ing)
		{
			m_cExceptionFunctions.ActiveSkillMotion(ref _cSkillInfo, ref _listTarget);
			return;
		}
		createActiveEff(ref _cSkillInfo, ref _listTarget);
		// A skill that reuses Attack_001 makes the next attack event play its animation only.
		if (m_eCurrAnimeClip == eANIMATIONCLIP.Attack_001)
		{
			OnlyAnimation = true;
		}
	}

	public override void createActiveEff(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget)
	{
		base.createActiveEff(ref _cSkillInfo, ref _listTarget);
	}

	protected override void animeEndEvent()
	{
		// Records that the clip which just ended carried a skill.
		bool flag = false;
		if (m_bIsUseSkill)
		{
			// A skill that ends on Dead hides the actor at once.
			if (m_eCurrAnimeClip == eANIMATIONCLIP.Dead)
			{
				base.gameObject.SetActive(value: false);
				return;
			}
			m_bIsUseSkill = false;
			flag = true;
		}
		switch (m_eCurrAnimeClip)
		{
		// Idle_001 and KnockBack return without choosing a next clip.
		case eANIMATIONCLIP.Idle_001:
			return;
		case eANIMATIONCLIP.Back_Jump_Arrow:
			if (m_cSpecialMovingController != null)
			{
				m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.NONE);
			}
			break;
		case eANIMATIONCLIP.Attack_001:
			// Attack_001 ends a special skill motion only when the clip carried a skill.
			if (flag)
			{
				m_bSpecialSkillMotion_Ing = false;
				m_cExceptionFunctions.SpecialSkillMotionEnd();
			}
			break;
		case eANIMATIONCLIP.Skill_Attack_001:
		case eANIMATIONCLIP.Skill_Attack_002:
			m_bSpecialSkillMotion_Ing = false;
			m_cExceptionFunctions.SpecialSkillMotionEnd();
			// During the special direction timing the actor returns to idle and skips the usual
			// next-clip choice.
			if (GlobalVariables.g_bSpecialDirectionTiming)
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
				return;
			}
			break;
		case eANIMATIONCLIP.Dead:
			if (!m_bIsRaidBoss)
			{
				base.gameObject.SetActive(value: false);
			}
			else
			{
				StartDeadDirection();
			}
			break;
		case eANIMATIONCLIP.KnockBack:
			return;
		}
		// Outside an attack motion the actor walks, unless it is the rising actor. That actor
		// idles, and its attack-motion flag stays true because the return skips the reset below.
		if (!m_bIsAttackMotion)
		{
			if (isRising != null && isRising.Equals(this))
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
				m_bIsAttackMotion = true;
				return;
			}
			playAnimation(eANIMATIONCLIP.Move);
		}
		else
		{
			playAnimation(eANIMATIONCLIP.Idle_001);
		}
		m_bIsAttackMotion = false;
	}

	public override void animeAttackEventHandler()
	{
		// Skill attack clips only report the end of the motion; they fire nothing.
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
		// No projectile is fired while changed or damage-changed.
		if (isChange || isDamageChange)
		{
			return;
		}
		// The attack effect is created before any branch below, including the skill branch that
		// fires nothing.
		bool flag = createAttackEffectObject();
		if (!m_bIsUseSkill)
		{
			if (!isChangeToMelee)
			{
				// Order of precedence: special passive projectile, then nothing during the special
				// direction timing, then fast shot or target-projectile volley, then a normal
				// shot.
				if (SkillMgr.CheckSpecialPassive(eSPECIAL_PASSIVE_TYPE.SPECIAL_PROJECTILE))
				{
					ObjectProjectile objectProjectile = ShotProjectile();
					return;
				}
				if (GlobalVariables.g_bSpecialDirectionTiming)
				{
					return;
				}
				if (RangeFastShot && m_cConsecutivelySkillInfo != null)
				{
					ConsecutivelySkillProjectile();
					sAudioManager.getInstance().BattleSoundPlay("Skill_Crossbow");
					return;
				}
				if (isTargetProjectile && m_cConsecutivelySkillInfo != null)
				{
					ConsecutivelySkillProjectile();
					sAudioManager.getInstance().BattleSoundPlay("Skill_Crossbow");
					return;
				}
				ObjectProjectile objectProjectile2 = ShotProjectile();
			}
		}
		else
		{
			// An attack event that arrives during a skill clears isUseSkill and fires nothing.
			isUseSkill = false;
			UnityEngine.Debug.Log("isUseSkill false");
		}
	}

	public ObjectProjectile ShotProjectile()
	{
		ObjectProjectile objectProjectile = null;
		// Returns null when the pool hands back no projectile effect.
		GameObject prjEffect = m_cGameObjectPool.GetPrjEffect();
		if (prjEffect == null)
		{
			return null;
		}
		// Reparenting keeps the world position, so the saved local position is put back to hold
		// the same offset under projectileNode.
		Vector3 localPosition = prjEffect.transform.localPosition;
		if (projectileNode != null)
		{
			prjEffect.transform.parent = projectileNode.transform;
		}
		prjEffect.transform.localPosition = localPosition;
		InGameLoader.Inverse(prjEffect.transform, isInverse);
		objectProjectile = prjEffect.GetComponent<ObjectProjectile>();
		prjEffect.transform.position = new Vector3(m_tmObjectTransform.position.x, m_fProjectilePosY + m_fProjectileAddPosY, prjEffect.transform.position.z);
		if (isProjectileBackAttack)
		{
			// A back-attack shot aims at the active, living actor farthest from this one on the
			// opposing side. Ties keep the first found. When no such actor exists, a normal
			// straight shot is fired instead.
			System.Collections.Generic.List<ObjectActor> list = ((!m_bIsAlly) ? InGameLoader.m_cInGameMain.NowAllyList : InGameLoader.m_cInGameMain.NowEnemyList);
			ObjectActor objectActor = null;
			float num = 0f;
			for (int i = 0; i < list.Count; i++)
			{
				if (!(list[i].gameObject.activeSelf) || !(list[i].getStats != eOBJECTACTORSTATS.DEAD))
				{
					continue;
				}
				float magnitude = (Position - list[i].Position).magnitude;
				if (magnitude > num)
				{
					objectActor = list[i];
					num = magnitude;
				}
			}
			if (objectActor != null)
			{
				objectProjectile.init(this, ePROJTYPE.PROJTYPE_CURVE_TARGET, objectActor);
				objectProjectile.m_strDmgPath = m_cCharInfo.getResPath(ObjectStats.IDX_RES_DMG_EFFECT);
				Util.setLayerRecursively(prjEffect, base.gameObject.layer, _bLayer: true);
				return objectProjectile;
			}
		}
		objectProjectile.init(this, ePROJTYPE.PROJTYPE_NORMAL, null);
		objectProjectile.m_strDmgPath = m_cCharInfo.getResPath(ObjectStats.IDX_RES_DMG_EFFECT);
		Util.setLayerRecursively(prjEffect, base.gameObject.layer, _bLayer: true);
		return objectProjectile;
	}

	private void ConsecutivelySkillProjectile()
	{
		ObjectProjectile objectProjectile = null;
		if (projectileNode != null)
		{
			GameObject gameObject = null;
			// The projectile comes from resource index 10; a null or "NONE" path stops the shot.
			string resPath = m_cConsecutivelySkillInfo.getResPath(10);
			if (resPath == null || resPath.Equals("NONE"))
			{
				UnityEngine.Debug.Log("[ObjectRangedActor::ConsecutivelySkillProjectile] please check res path : " + m_cConsecutivelySkillInfo.m_strName);
				return;
			}
			// Fast shot fires one straight projectile at the skill's speed, with a minimum of 1.
			if (RangeFastShot)
			{
				gameObject = InGameLoader.LoadPreLoadEffect(resPath, isInverse, false);
				if (gameObject != null)
				{
					Transform transform = gameObject.transform;
					transform.parent = projectileNode.transform;
					InGameLoader.Inverse(transform, isInverse);
					objectProjectile = gameObject.GetComponent<ObjectProjectile>();
					gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, m_fProjectilePosY + m_fProjectileAddPosY, gameObject.transform.position.z);
				}
				if (objectProjectile != null)
				{
					objectProjectile.init(this, ePROJTYPE.PROJTYPE_NORMAL, null);
					objectProjectile.ProjectileSpd = Mathf.Max(1f, m_cConsecutivelySkillInfo.m_fProjMoveSpeed);
				}
				Util.setLayerRecursively(gameObject, base.gameObject.layer, _bLayer: true);
				// The index-1 effect is tagged "Dead" and attached to the projectile with its
				// local offset kept, so it travels with the shot.
				GameObject gameObject2 = InGameLoader.LoadPreLoadEffect(m_cConsecutivelySkillInfo.getResPath(1), isInverse, false);
				if (gameObject2 != null)
				{
					gameObject2.tag = "Dead";
					gameObject2.transform.SetParent(gameObject.transform, worldPositionStays: false);
				}
				return;
			}
			int nIdx = 0;
			// The shot count is m_fDamageActionValue truncated, so 3.7 gives 3 shots.
			int num = (int)m_cConsecutivelySkillInfo.m_fDamageActionValue;
			System.Collections.Generic.List<ObjectActor> enemyActorList = InGameLoader.m_cInGameMain.GetEnemyActorList(this);
			sAudioManager.getInstance().BattleSoundPlay("Skill_Crossbow");
			for (nIdx = 0; nIdx < num; nIdx++)
			{
				// Living targets are gathered again for each shot, and the volley stops early once
				// none remain.
				System.Collections.Generic.List<ObjectActor> list = new System.Collections.Generic.List<ObjectActor>();
				for (int i = 0; i < enemyActorList.Count; i++)
				{
					if (!(enemyActorList[i].gameObject.activeSelf) || !(enemyActorList[i].getStats != eOBJECTACTORSTATS.DEAD))
					{
						continue;
					}
					list.Add(enemyActorList[i]);
				}
				if (list.Count <= 0)
				{
					break;
				}
				// Each shot aims at the first actor of a shuffled list, so the same target can be
				// hit more than once.
				System.Collections.Generic.List<ObjectActor> list2 = Util.ShuffleList(list);
				gameObject = InGameLoader.LoadPreLoadEffect(resPath, isInverse, false);
				if (gameObject != null)
				{
					Transform transform2 = gameObject.transform;
					transform2.parent = projectileNode.transform;
					InGameLoader.Inverse(transform2, isInverse);
					objectProjectile = gameObject.GetComponent<ObjectProjectile>();
					gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, m_fProjectilePosY + m_fProjectileAddPosY, gameObject.transform.position.z);
				}
				if (objectProjectile != null)
				{
					// The shot's index within the volley is passed on to the projectile.
					objectProjectile.init(this, ePROJTYPE.PROJTYPE_CURVE_TARGET_SKILL, list2[0], nIdx);
					objectProjectile.ProjectileSpd = Mathf.Max(1f, m_cConsecutivelySkillInfo.m_fProjMoveSpeed);
				}
				Util.setLayerRecursively(gameObject, base.gameObject.layer, _bLayer: true);
				GameObject gameObject3 = InGameLoader.LoadPreLoadEffect(m_cConsecutivelySkillInfo.getResPath(1), isInverse, false);
				if (gameObject3 != null)
				{
					gameObject3.tag = "Dead";
					gameObject3.transform.SetParent(gameObject.transform, worldPositionStays: false);
				}
			}
		}
	}

	protected override void animeSetEvent()
	{
		base.animeSetEvent();
	}
}
