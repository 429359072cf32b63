/*
 * Runs one ranged actor's attacks and skills. A per-frame AI timer, paced by the attack-speed
 * stat, triggers normal attacks that spawn pooled projectiles. SkillProcess starts a skill
 * animation, a delayed active effect and delayed per-target damage effects. A companion
 * ActorGilgaMesh_Direction component, added in Start, holds the hand and mouth animations, the
 * effect dummies and the particle emitters, so most methods need Start to have run first. The
 * shared flags m_bIsUseSkill and m_bIsAttackMotion are set by the skill and attack paths and
 * cleared by animation end events, attack events or a 3-second fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gilga mesh.
/// </summary>
public class ActorGilgaMesh : ObjectRangedActor, IAI_Process {
	// Gilga Mesh 에게 필요한 정보 저장 용도
	private string				m_strSkillClipName;
	public float m_fAtkElapsedTime;
	// Direction을 담당하는 Component 입니다.
	private ActorGilgaMesh_Direction m_cDirection;

	/// <summary>
	/// Rotation and knockback are turned off for this actor here. AttackTimer is overwritten again
	/// in Start.
	/// </summary>
	public ActorGilgaMesh() {
		AttackTimer = 0f;
		m_fAtkElapsedTime = 0f;
		m_bNeedRotation = false;
		m_bIsKnockBackAble = false;
	}

	#region ++++++++++++ IAI_Process

	/// <summary>
	/// AI attack process
	/// </summary>
	void IAI_Process.UpdateAI_AtkProcess() {
		// Skill Check
		if (GlobalVariables.g_bSpecialDirectionTiming) {
			// While a special direction is playing, the timers do not advance at all, so attacks
			// and the skill fallback are paused.
			return;
		}
		// A normal attack is paced only when something has asked for an attack motion and no skill
		// is running.
		if (m_bIsAttackMotion && m_bIsUseSkill == false) {
			AttackTimer += Time.deltaTime;
			// The delay is 100 divided by the attack-speed stat. For example, a stat of 50 gives
			// one attack every 2 seconds.
			float fAtkDelayTime = 100 / this.m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
			if (AttackTimer >= fAtkDelayTime) {
				bool bPlayBool = playAnimation(eANIMATIONCLIP.Attack_001, 1f, false, true);
				// The timer restarts at a random value between 0 and 70% of the delay, so the next
				// attack comes after 30% to 100% of it. With a 2 s delay, the timer restarts
				// between 0 and 1.4, and the next attack comes 0.6 to 2 s later.
				AttackTimer = UnityEngine.Random.Range(0, fAtkDelayTime - fAtkDelayTime * 0.3f);
				// Clearing the flag stops the timer until a new attack motion is requested.
				m_bIsAttackMotion = false;
			}
		} else if (m_bIsUseSkill) {
			AttackTimer += Time.deltaTime;
			// This is a fallback: if the skill flag is still set 3 seconds after the skill began,
			// it is cleared so normal attacks can resume.
			if (AttackTimer > 3f) {
				m_bIsUseSkill = false;
				AttackTimer = 0.0f;
			}
		}
	}

	#endregion

	/// <summary>
	/// initialize
	/// </summary>
	void Start () {
		// Animation speed is refreshed before the first clip plays.
		this.RefreshAnimationSpd();
		this.playAnimation(eANIMATIONCLIP.Idle_001);
		// m_cDirection exists only from here on; AppearDirection and DeadDirection guard against
		// its absence.
		this.m_cDirection = base.gameObject.AddComponent<ActorGilgaMesh_Direction>();
		// Starting the timer above the delay lets the first attack fire at once. With a stat of
		// 50, the timer is 51 against a 2 s delay.
		AttackTimer = this.m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED) + 1;
		this.m_strSkillClipName = string.Empty;
		// This base height is used by CreateGilgaMeshProjectile to place projectiles.
		this.m_fProjectilePosY = 0.1f;
	}

	/// <summary>
	/// The attack, skill and dead clips play once, so they end and raise animeEndEvent. Idle loops
	/// on layer 1, below the layer 2 that PlayObjectAnimation gives every other clip, so those
	/// clips take precedence over idle.
	/// </summary>
	protected override void animeSetEvent() {
		// 공격하다가 멈춰서 Idle로 가군요...
		string strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Once;
		}
		
		//SkillCheck Animation
		strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_001);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Once;
		}
		strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_002);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Once;
		}
		strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_003);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Once;
		}

		strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Dead);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Once;
		}
		
		strAniClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);
		if (this.gameObject.animation[strAniClip] != null) {
			this.gameObject.animation[strAniClip].wrapMode = WrapMode.Loop;
			this.gameObject.animation[strAniClip].layer = 1;
		}
	}

	protected override void animeEndEvent() {
		// Ending a skill turns the particle emitter back on, clears the skill clip name that
		// DelaySkill checks, resets the flags and mouth, and returns to idle.
		if (this.m_bIsUseSkill) {
			this.m_cDirection.SetParticleEmmiter(true);
			this.m_strSkillClipName = string.Empty;
			this.m_bIsUseSkill					= false;
			this.m_bIsAttackMotion 	= false;
			this.PlayMouseAnimation(0);
			this.playAnimation(eANIMATIONCLIP.Idle_001);
			return;
		}
		// Die 말고 Attack에서 End면 이렇게한다.
		if (m_eCurrAnimeClip == eANIMATIONCLIP.Dead)
			return;
		
		// Only the end of a normal attack clears the attack flag and resets the mouth.
		if (m_eCurrAnimeClip == eANIMATIONCLIP.Attack_001) {
			this.m_bIsAttackMotion = false;
			this.PlayMouseAnimation(0);
		}
		playAnimation(eANIMATIONCLIP.Idle_001);
	}

	/// <summary>
	/// Play the object animation.
	/// </summary>
	/// <param name='_strClipName'>
	/// _str clip name.
	/// </param>
	/// <param name='_fAnimSpd'>
	/// _f animation spd.
	/// </param>
	/// <param name='_fCalcMoveSpd'>
	/// _f calculate move spd.
	/// </param>
	protected override void PlayObjectAnimation(string _strClipName, float _fAnimSpd, float _fCalcMoveSpd) {
		int nLayer;
		// Idle goes to layer 1 and every other clip to layer 2, matching the layers set in
		// animeSetEvent.
		if (_strClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001))) {
			nLayer = 1;
		} else {
			nLayer = 2;
		}

		//캐릭터 External 미리보기시 멤버 캐릭터 변수값이 Avata가 된다.
		if (m_gObjAvatar != null) {
			// The preview avatar mirrors the clip only when isChange is set and the avatar has
			// that clip.
			if (this.isChange) {
				if (this.m_gObjAvatar.animation[_strClipName] != null) {
					this.m_gObjAvatar.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
					this.m_gObjAvatar.animation[_strClipName].layer = 1;
					this.m_gObjAvatar.animation.CrossFade(_strClipName, 0.1f);
				}
			}
		}
		this.gameObject.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
		this.gameObject.animation[_strClipName].layer = nLayer;
		this.gameObject.animation.CrossFade(_strClipName, 0.1f);
		// The played clip is kept as the current clip.
		this.m_cCurAniClip = this.gameObject.animation.GetClip(_strClipName);
	}

	protected override void animeBlendTime() {}

	/// <summary>
	/// Mouth types used here: 2 when a skill starts, 1 on a normal attack event, and 0 when an
	/// attack or skill ends.
	/// </summary>
	private void PlayMouseAnimation(int _nType) {
		this.m_cDirection.PlayMouseAnimation(_nType);
	}

	/// <summary>
	/// Appears the direction.
	/// </summary>
	public override void AppearDirection() {
		if (this.m_cDirection != null) {
			this.m_cDirection.StartAppearDirection();
		}
	}

	/// <summary>
	/// Deads the direction.
	/// </summary>
	public override void DeadDirection() {
		if (this.m_cDirection != null) {
			this.m_cDirection.StartDeadDirection();
		}
	}

	/// <summary>
	/// Updates the HP bar.
	/// </summary>
	public override void updateHPBar() {
		base.updateHPBar();
		
		if (m_cUpdateHPBar != null) {
			// The HP bar sits 0.7 to the left of the actor at a fixed height of -0.525, whatever
			// the actor's own height.
			Vector3 v = m_tmObjectTransform.position;
			v.x -= 0.7f;
			v.y = -0.525f;
			m_cUpdateHPBar.ObjTransform.position = v;
		}
	}

	/// <summary>
	/// Skills the process.
	/// </summary>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	/// <param name='_listTarget'>
	/// _list target.
	/// </param>
	/// <param name='_bUsedBubbleSpeech'>
	/// _b used bubble speech.
	/// </param>
	public override void SkillProcess(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget, bool _bUsedBubbleSpeech) {
		// Only one skill runs at a time; calls made while the skill flag is set are ignored.
		if (m_bIsUseSkill) {
			return;
		}
		// SkillAnimation must run first, because it sets m_strSkillClipName, which DelaySkill
		// reads after its delay.
		this.SkillAnimation(ref _cSkillInfo);
		this.createActiveEff(ref _cSkillInfo, ref _listTarget);
		StartCoroutine(TargetDamageEffect(_cSkillInfo, _listTarget));
		this.PlayMouseAnimation(2);
		this.m_bIsUseSkill = true;
		// Resetting the timer makes the 3-second fallback in UpdateAI_AtkProcess count from the
		// start of the skill.
		this.AttackTimer = 0.0f;
		if (this.m_cSkillActMsg != null) {
			UnityEngine.Object.Destroy(this.m_cSkillActMsg.gameObject);
		}
	}

	/// <summary>
	/// Creates the active eff.
	/// </summary>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	/// <param name='_listTarget'>
	/// _list target.
	/// </param>
	public override void createActiveEff(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget) {
		// Without an effect parent, no active effect is shown, but SkillProcess still starts the
		// damage effects.
		if (this.effectParent == null) {
			return;
		}
		StartCoroutine(DelaySkill(_cSkillInfo));
	}

	/// <summary>
	/// Targets the damage effect.
	/// </summary>
	/// <returns>
	/// The damage effect.
	/// </returns>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	/// <param name='_listTarget'>
	/// _list target.
	/// </param>
	public override IEnumerator TargetDamageEffect(SkillInfo _cSkillInfo, List<ObjectActor> _listTarget) {
		//도트데미지는 스킬 시전자의 Effect를 파괴해야한다
		if (_cSkillInfo.m_fDamageEffDelay > 0.0f)
			yield return new WaitForSeconds(_cSkillInfo.m_fDamageEffDelay);
		else
			yield return null;

		// Each target gets its own copy of the damage effect. The local transform is saved before
		// reparenting and restored after, so the prefab's own offset applies relative to the
		// target's effectBody.
		foreach (ObjectActor cTarget in _listTarget) {
			string strResPath = _cSkillInfo.getResPath(SkillInfo.IDX_RES_DAMAGE_EFF);
			if (!string.IsNullOrEmpty(strResPath)) {
				GameObject goDamage_Eff = InGameLoader.LoadPreLoadEffect(strResPath, this.isInverse, false);
				if (goDamage_Eff != null) {
					Vector3 v3Pos = goDamage_Eff.transform.localPosition;
					Vector3 v3Scale = goDamage_Eff.transform.localScale;
					Quaternion qRot = goDamage_Eff.transform.localRotation;
					
					goDamage_Eff.transform.parent			  = cTarget.effectBody.transform;
					goDamage_Eff.transform.localPosition  = v3Pos;
					goDamage_Eff.transform.localScale		  = v3Scale;
					goDamage_Eff.transform.localRotation	= qRot;
					
					if (_cSkillInfo.m_eDamageActionType == eSKILLDAMAGEACTIONTYPE.SKILLDAMAGEACTIONTYPE_DOT)
					{
						// Damage-over-time effects are destroyed after m_fDamageActionValue
						// seconds; other damage effects are not destroyed here.
						Destroy(goDamage_Eff, _cSkillInfo.m_fDamageActionValue);
					}
				}
			}
		}
	}

	/// <summary>
	/// Delaies the skill.
	/// </summary>
	/// <returns>
	/// The skill.
	/// </returns>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	private IEnumerator DelaySkill(SkillInfo _cSkillInfo) {
		//액티브 이펙트 딜레이가 0.0f보다 크면
		if (_cSkillInfo.m_fActiveEffDelay > 0.0f)
			yield return new WaitForSeconds(_cSkillInfo.m_fActiveEffDelay);
		else
			yield return null;

		// If the skill has already ended (animeEndEvent cleared the name) or no clip name was set,
		// no active effect is spawned.
		if (string.IsNullOrEmpty(this.m_strSkillClipName)) {
			yield break;
		}
		string strEffectPath = _cSkillInfo.getResPath(SkillInfo.IDX_RES_ACTIVE_EFF);
		if (!string.IsNullOrEmpty(strEffectPath)) {
			GameObject goActive_Eff = InGameLoader.LoadPreLoadEffect(strEffectPath, this.isInverse, false);
			if (goActive_Eff == null) {
				yield break;
			}
			string strSkillEffect01 = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_001);
			string strSkillEffect02 = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_002);
			string strSkillEffect03 = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_003);
			if (!string.IsNullOrEmpty(strSkillEffect01) && !string.IsNullOrEmpty(strSkillEffect02) && !string.IsNullOrEmpty(strSkillEffect03)) {
				// The effect is attached to the dummy that matches the skill clip. Only the first
				// skill clip also spawns the delayed skill prefab.
				if (this.m_strSkillClipName.Equals(strSkillEffect01)) {
					goActive_Eff.transform.parent = this.m_cDirection.m_gObjPoisonEffectDummy.transform;
					Coroutine _cRoutine = StartCoroutine(createSkillPrefab(_cSkillInfo));
				} else if (this.m_strSkillClipName.Equals(strSkillEffect02)) {
					goActive_Eff.transform.parent = this.m_cDirection.m_gObjMarbleEffectDummy.transform;
				} else if (this.m_strSkillClipName.Equals(strSkillEffect03)) {
					goActive_Eff.transform.parent = this.m_cDirection.m_gObjHealEffectDummy.transform;
				}
				// The local transform is reset so the effect sits exactly on its dummy.
				goActive_Eff.transform.localScale		= Vector3.one;
				goActive_Eff.transform.localPosition	= Vector3.zero;
				goActive_Eff.transform.localRotation	= Quaternion.identity;
				
				// Particles stay off until animeEndEvent turns them back on at the end of the
				// skill.
				this.m_cDirection.SetParticleEmmiter(false);
			}
			// The skill sound plays whenever an active effect was loaded, even if the clip names
			// were not matched.
			sAudioManager.getInstance().SkillSoundPlay(_cSkillInfo.m_strSkillSoundKey);
		}
	}

	/// <summary>
	/// Createps the skill prefab.
	/// </summary>
	/// <returns>
	/// The skill prefab.
	/// </returns>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	private IEnumerator createSkillPrefab(SkillInfo _cSkillInfo) {
		// The skill prefab appears a fixed 1.8 s after the active effect.
		yield return new WaitForSeconds(1.8f);
		if (this.projectileNode != null) {
			GameObject goSkillPrefab = null;
			string strEffectPath = _cSkillInfo.getResPath(10);
			// The literal text "null" is treated the same as having no path.
			if (strEffectPath != null && !strEffectPath .Equals("null")) {
				goSkillPrefab = InGameLoader.LoadPreLoadEffect(strEffectPath, this.isInverse, false);
				if (goSkillPrefab != null) {
					goSkillPrefab.tag = "Don't Pause";
					Transform	v3fEffPosition	= goSkillPrefab.transform;
					Quaternion  qEffRotation    = v3fEffPosition.localRotation;
					Vector3     v3fEffPos       = v3fEffPosition.localPosition;
					Vector3     v3fEffScale     = v3fEffPosition.localScale;
					// The prefab's local transform is kept across reparenting, so its offset
					// applies under projectileNode.
					v3fEffPosition.parent   = this.projectileNode.transform;
					v3fEffPosition.localPosition = v3fEffPos;
					v3fEffPosition.localRotation = qEffRotation;
					v3fEffPosition.localScale    = v3fEffScale;
				}
				Common.Util.setLayerRecursively(goSkillPrefab, this.gameObject.layer, true);
			}
		}
	}

	/// <summary>
	/// Sklls the animation.
	/// </summary>
	/// <param name='_cSkillInfo'>
	/// _c skill info.
	/// </param>
	private void SkillAnimation(ref SkillInfo _cSkillInfo) {
		// The resource entry is trimmed before it is compared with the clip name strings.
		this.m_strSkillClipName = _cSkillInfo.getResPath(SkillInfo.IDX_RES_ACTIVE_ANI).Trim();
		Debug.Log("ClipName = " + this.m_strSkillClipName);
		// An empty name, a name containing "null" or the normal attack clip name all play the
		// normal attack animation instead.
		if (string.IsNullOrEmpty(this.m_strSkillClipName) || this.m_strSkillClipName.Contains("null") ||
		   this.m_strSkillClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001))) {
			playAnimation(eANIMATIONCLIP.Attack_001, 1f, false, true);
		}
		else {
				// Only the three skill clips play on the Direction component's hand; any other
				// name plays nothing here.
				if (this.m_strSkillClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_001)) ||
						this.m_strSkillClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_002)) ||
						this.m_strSkillClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_003))) {
				this.m_cDirection.PlayHandAnimation(this.m_strSkillClipName);
			}
		}

		//Monster 인 경우 몬스터 스킬 컷인을 뿌려준다
		if (GlobalVariables.g_eGameMode != eGAMEMODE.BATTLE_STORY) {
			if (this.m_eHeroType == eACTOR_INGAME_TYPE.MONSTER && _cSkillInfo.m_shMaxLevel >= 50) {
				InGameLoader.m_cInGameMain.m_cMonsterCutIn.StartSkillCutIn(this.m_cCharInfo);
			}
			sAudioManager.getInstance().SkillActiveSoundPlay((int)this.m_cCharInfo.m_eClassType, this.m_strSkillClipName, -1f);
		}
	}

	public override void animeAttackEventHandler() {
		// On a normal attack, the event plays the mouth animation, the attack effect and the
		// projectile. It then marks the current clip as Attack_001 so animeEndEvent clears the
		// attack flag.
		if (this.m_bIsUseSkill == false) {
			this.PlayMouseAnimation(1);
			this.createAttackEffectGilgaMesh();
			CreateGilgaMeshProjectile(2);
			this.m_eCurrAnimeClip = eANIMATIONCLIP.Attack_001;
		} else {
			Debug.Log("Skill Speed = ");
			// During a skill, the event clears the skill flag and defers to the base handler.
			this.m_bIsUseSkill = false;
			base.animeAttackEventHandler();
		}
	}

	private void CreateGilgaMeshProjectile(int _nCount) {
		// A projectile is spawned only when there is a projectile path, a projectileNode and a
		// pooled object carrying an ObjectProjectile.
		string strArrowResourcePath = this.m_cCharInfo.getResPath(ObjectStats.IDX_RES_PROJECTILE);
		if (!string.IsNullOrEmpty(strArrowResourcePath)) {
			ObjectProjectile cProjectileInfo = null;
			if (null != this.projectileNode) {
				GameObject goArrowComponent	= m_cGameObjectPool.GetPrjEffect();

				if (goArrowComponent != null) {
					goArrowComponent.transform.parent	= projectileNode.transform;
					goArrowComponent.tag				= "Don't Pause";
					cProjectileInfo 					= goArrowComponent.GetComponent<ObjectProjectile>();
				}
				if (goArrowComponent == null || cProjectileInfo == null) {
					return;
				}
				// The inverse flip is applied before the position is set.
				InGameLoader.Inverse(goArrowComponent.transform, isInverse);

				// The offset grows with the count: x is the actor's x plus 0.3 times count minus
				// 0.3, and y is the base height plus 0.2 times count. With a count of 2 and a base
				// of 0.1, this gives the actor's x plus 0.3 and y = 0.5. z is kept as it was.
				goArrowComponent.transform.position = new Vector3(this.gameObject.transform.position.x + _nCount * 0.3f - 0.3f, this.m_fProjectilePosY + (_nCount * 0.2f), goArrowComponent.transform.position.z);
				cProjectileInfo.init(this, ePROJTYPE.PROJTYPE_NORMAL, null, 0);
				Common.Util.setLayerRecursively(goArrowComponent, this.gameObject.layer, true);
			}
		}
	}

	private void createAttackEffectGilgaMesh() {
		if (this.m_cCharInfo == null) {
			Debug.LogError("Important Error Check!! : m_cCharInfo is null");
		}
		if (!string.IsNullOrEmpty(this.m_cCharInfo.getResPath(ObjectStats.IDX_RES_ATK_EFFECT)))
		{
			if (this.effectBody != null)
			{
				string strEffResPath = m_cCharInfo.getResPath(ObjectStats.IDX_RES_ATK_EFFECT);
				GameObject goEffectPrefab = InGameLoader.LoadPreLoadEffect(strEffResPath, isInverse, false);
				Transform  trEffect 		  = goEffectPrefab.transform;
				Vector3 vPos = trEffect.localPosition;
				Vector3 vScale  = trEffect.localScale;
				Quaternion qRot = trEffect.localRotation;
				// The attack effect is reparented to effectBody and keeps the local offset it was
				// loaded with.
				trEffect.parent = this.effectBody.gameObject.transform;
				trEffect.localPosition = vPos;
				trEffect.localScale = vScale;
				trEffect.localRotation = qRot;
			}
		}
	}
}
