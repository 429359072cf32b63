using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using COMMONTYPE;

public partial class ObjectActor : BaseObject 
{
	#region createSkill Effect function
	// 원거리 캐릭터 스킬 이펙트 생성
	private void createProjectileSkill(ref SkillInfo _cSkillInfo)
	{
		if(_cSkillInfo == null) return;

		ObjectProjectile _objProjectileScript	= null;

		// 원거리 캐릭터 투사체(Projectile)와 시전 이펙트를 분리해서 생성해주는 함수
		GameObject _objProjectileObject	= null;
		GameObject _objSkillEffectObject = null;

		// 투사체 오브젝트 생성
		string _strProjectilePath	= _cSkillInfo.getResPath((int)COMMONTYPE.eRESOURCE.PROJ);
		
		// "-" in the table means no projectile. Such skills create nothing here, not even the
		// skill effect.
		if(_strProjectilePath == null || _strProjectilePath.Equals("-"))	
		{
			return;
		}
		
		_objProjectileObject		= InGameLoader.LoadPreLoadEffect(_strProjectilePath, isInverse);

		if(_objProjectileObject == null)	return;

		_objProjectileScript			= _objProjectileObject.GetComponent<ObjectProjectile>();
		
		Transform tmProjectileTransform	= _objProjectileObject.transform;
		tmProjectileTransform.parent	= projectileNode.transform;
		
		InGameLoader.Inverse(tmProjectileTransform, base.isInverse);
		
		// 투사체 시작 위치 정의
		tmProjectileTransform.position	= new Vector3(m_tmObjectTransform.position.x, m_fProjectilePosY, (tmProjectileTransform.position.z));
		
		if(_objProjectileScript != null)
		{
			_objProjectileScript.init(this, ePROJTYPE.PROJTYPE_NORMAL, null, 0);
			_objProjectileScript.SetProjectileSkill(_cSkillInfo);
			// Speed is clamped to at least 1, so a table value of 0.3 becomes 1 and 4 stays 4.
			_objProjectileScript.ProjectileSpd		= Mathf.Max(1, _cSkillInfo.m_fProjMoveSpeed);
		}
		
		// Layer 지정
		Common.Util.setLayerRecursively(_objProjectileObject, gameObject.layer);
		
		// 스킬 이펙트 생성
		_objSkillEffectObject		= InGameLoader.LoadPreLoadEffect(_cSkillInfo.getResPath((int)COMMONTYPE.eRESOURCE.SKILL), isInverse);

		// 스킬 이펙트 생성에 실패했을 경우 강제 리턴
		if(_objSkillEffectObject == null)	return;

		// The tag is the enum name as text and must exist in the project's tag list.
		_objSkillEffectObject.tag	= System.Convert.ToString(eTAG.DamageCollider);

		Vector3 vecOldSkillPosition		= _objSkillEffectObject.transform.localPosition;
		Vector3 vecOldScale				= _objSkillEffectObject.transform.localScale;
		Quaternion qOldRotation			= _objSkillEffectObject.transform.localRotation;

		// Local position, scale and rotation are saved before reparenting and restored after it.
		// Unity's parent setter keeps the world transform, so without this the effect would lose
		// its prefab offsets relative to the projectile.
		_objSkillEffectObject.transform.parent			= _objProjectileObject.transform;
		_objSkillEffectObject.transform.localPosition	= vecOldSkillPosition;
		_objSkillEffectObject.transform.localScale		= vecOldScale;
		_objSkillEffectObject.transform.localRotation	= qOldRotation;
	}

	// 각 스킬에 대한 개체 생성
	protected void createPrefabSkill(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget)
	{
		// 예외 처리
		if(_cSkillInfo.m_cBuffInfo != null)
		{
			if(ExtensionActorManager.IsExtensionType(_cSkillInfo.m_cBuffInfo.m_eToken))
			{
				return;
			}
		}
		
		// 스킬 타겟 상단에 생성되는 피해용량 미리 제작된 오브젝트를 사용하기때문에 리턴
		// 원거리에서 근거리타겟으로 투사체를 발사해 데미지를 줄 경우 스킬 타겟 상단에 생성되는 피해용량 미리 제작된 오브젝트를 사용하기때문에 리턴
		if(_cSkillInfo.IsProjectileDamage())
		{
			return;
		}

		// 원거리에서 원거리타겟으로 투사체를 발사해 데미지를 줄 경우 스킬 타겟 상단에 생성되는 피해용량 미리 제작된 오브젝트를 사용하기때문에 리턴
		if(_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_TARGET_PROJECTILE)
		{
			return;
		}
			
		// 스킬 생성 오브젝트 저장
		GameObject _objSkillEffectObject	= null;
		
		// 스킬 생성 오브젝트 부모 생성 오브젝트 저장
		GameObject _objParentEffectObject	= null;
		
		// 스킬 이펙트 오브젝트 임시 저장
		string	_strSkillResultEffect		= _cSkillInfo.getResPath((int)COMMONTYPE.eRESOURCE.SKILL); // 스킬 이펙트 받아게
		
		// 스킬 이펙트 오브젝트가 없을 경우 강제 리턴
		if(_strSkillResultEffect == null || _strSkillResultEffect.Equals("-")) return;
		else if(0 >= _strSkillResultEffect.Length) return;
		
		// 스킬 이펙트 오브젝트 생성 && 부모 오브젝트 생성
		_objParentEffectObject		= null;	
		
		// Only these four layers and NO_ATTACHED create anything. Any other value leaves the
		// method without an effect.
		switch(_cSkillInfo.m_nApplySkillLayer)
		{
		case (int)eRESOURCE_MODEL_TYPE.PROJECTILE_PARENT:
		case (int)eRESOURCE_MODEL_TYPE.PROJECTILE_CHILD:
		case (int)eRESOURCE_MODEL_TYPE.FRONT_TARGET:
		case (int)eRESOURCE_MODEL_TYPE.AREA_TAGRGET:
			// AREA_TAGRGET gets no parent here, so it is positioned in world space further down.
			bool _bIsInverse	= isInverse;
			
			if(_cSkillInfo.m_nApplySkillLayer == (int)eRESOURCE_MODEL_TYPE.PROJECTILE_PARENT) _objParentEffectObject = projectileNode;
			else if(_cSkillInfo.m_nApplySkillLayer == (int)eRESOURCE_MODEL_TYPE.PROJECTILE_CHILD) _objParentEffectObject = effectBody;
			else if(_cSkillInfo.m_nApplySkillLayer == (int)eRESOURCE_MODEL_TYPE.FRONT_TARGET) _objParentEffectObject = projectileNode;

			// Team skills load through the actor with the chosen parent. Others use
			// LoadPreLoadEffect and are reparented below.
			if(_cSkillInfo.m_bIsTeamSkill)
			{
				_objSkillEffectObject = InGameLoader.LoadToActorFromPath(_strSkillResultEffect, this, _objParentEffectObject, _bIsInverse);
			}
			else
			{
				_objSkillEffectObject = InGameLoader.LoadPreLoadEffect(_strSkillResultEffect, _bIsInverse);
			}
			
			// 스킬 이펙트 오브젝트 생성에 실패했을 경우 강제 리턴
			if(_objSkillEffectObject == null)
			{
				Debug.LogError("null effectObject  = " + _strSkillResultEffect);
				return;
			}
			
			if(_objParentEffectObject != null)
			{
				Transform tmParentEffectObject = _objSkillEffectObject.transform;
				
				Vector3 vecOldSkillPosition		= tmParentEffectObject.localPosition;
				Vector3 vecOldScale				= tmParentEffectObject.localScale;
				Quaternion qOldRotation			= tmParentEffectObject.localRotation;
				
				tmParentEffectObject.parent			= _objParentEffectObject.transform;
				tmParentEffectObject.localPosition	= vecOldSkillPosition;
				tmParentEffectObject.localScale		= vecOldScale;
				tmParentEffectObject.localRotation	= qOldRotation;
			}
			
			// 타겟 가운데 생성
			if((int)_cSkillInfo.m_eDamageType >(int)eSKILLDAMAGETYPE.SKILLDAMAGETYPE_AREA &&(int)_cSkillInfo.m_eDamageType <= (int)eSKILLDAMAGETYPE.SKILLDAMAGETYPE_ALL)
			{
				if(_listTarget.Count <= 0)
				{
					GameObject.Destroy(_objSkillEffectObject);
				}
				
				for(int i = 0; i < _listTarget.Count; i++)
				{
					if(_listTarget[i] == null)
						continue;
					if(_listTarget[i].m_bRangeSkillCenter)
					{
						// Clearing the flag consumes it, so a later skill does not reuse this
						// centre. If several targets are flagged, the last one in the list sets
						// the position.
						_listTarget[i].m_bRangeSkillCenter = false; //중심이면 체크

						if (_cSkillInfo.m_fDamageTick > 0.0f ) 
						{
							// With a positive tick the effect is destroyed after that many
							// seconds. Otherwise only the wave destroy list ends it.
							GameObject.Destroy(_objSkillEffectObject, _cSkillInfo.m_fDamageTick);
						}
						_objSkillEffectObject.transform.position = _listTarget[i].Position;
					}
				}
				
				// 가운데 생성은 확인해서 destory침
				InGameLoader.m_listWaveDestroy.Add(_objSkillEffectObject);
				// This returns before the team-skill, layer and knight handling below, so centred
				// effects get none of it.
				return;
			}
			
			if(_cSkillInfo.m_nApplySkillLayer == (int)eRESOURCE_MODEL_TYPE.PROJECTILE_PARENT)
			{
				// The effect takes the actor's X and keeps its loaded Y and Z.
				_objSkillEffectObject.transform.position	= new Vector3(Position.x, (float)_objSkillEffectObject.transform.position.y, (float)_objSkillEffectObject.transform.position.z);
			}
			
			if(_cSkillInfo.m_bIsTeamSkill)
			{
				Vector3 _vecPos = _objSkillEffectObject.transform.position;
				// Team skills are centred horizontally on the main camera. This overrides any X
				// set above.
				_vecPos.x = Camera.main.transform.position.x;
				_objSkillEffectObject.transform.position = _vecPos;
			}
			
			if(_cSkillInfo.m_nApplySkillLayer == (int)eRESOURCE_MODEL_TYPE.AREA_TAGRGET)
			{
				if(_listTarget.Count <= 0)
				{
					// With no targets the area effect is moved to (0, 1000, 0) instead of being
					// destroyed.
					_objSkillEffectObject.transform.position	= Vector3.up * 1000.0f;
				}
				else
				{
					// These sentinels hold only while every target X lies between -999 and 999.
					float minF						= 999.0f;
					float maxF						= -999.0f;
					
					for(int i = 0, nLoop = _listTarget.Count; i < nLoop; i++)
					{
						if(_listTarget[i] == null)
							continue;

						if(_listTarget[i].Position.x < minF)
						{
							minF					= _listTarget[i].Position.x;
						}
							
						if(_listTarget[i].Position.x > maxF)
						{
							maxF					= _listTarget[i].Position.x;
						}
					}
					
					Vector3 _vecMinPos				= new Vector3(minF, (float)_objSkillEffectObject.transform.localPosition.y, (float)_objSkillEffectObject.transform.localPosition.z);
					Vector3 _vecMaxPos				= new Vector3(maxF, (float)_objSkillEffectObject.transform.localPosition.y, (float)_objSkillEffectObject.transform.localPosition.z);
					
					// The vectors differ only in X, so this is half the target spread. Targets at
					// x = 2 and x = 8 give 3, which places the effect at 2 + 3 = 5.
					float	_fDistanceFactor		= Vector3.Distance(_vecMinPos, _vecMaxPos) * 0.5f;
					
					_objSkillEffectObject.transform.localPosition	= new Vector3(0.0f, (float)_objSkillEffectObject.transform.localPosition.y, (float)_objSkillEffectObject.transform.localPosition.z);
					_objSkillEffectObject.transform.position	= new Vector3(_vecMinPos.x + _fDistanceFactor, (float)_objSkillEffectObject.transform.position.y, (float)_objSkillEffectObject.transform.position.z);
				}
				EffectAnimationController _effectController = _objSkillEffectObject.GetComponent<EffectAnimationController>();
				if(_effectController != null)
				{
					if(_cSkillInfo.m_cBuffInfo != null)
					{
						if(_effectController.m_eType == eEFFECT_ANIMATION_TYPE.SKILL_SPECIALBOX_001)
						{
							// The special box effect sits at z = 0.2 and is stopped when the buff
							// duration ends.
							_objSkillEffectObject.transform.position = new Vector3(_objSkillEffectObject.transform.position.x, _objSkillEffectObject.transform.position.y, 0.2f);
							// 버프 유지시간이 지나면 애니메이션을 종료한다.
							InGameLoader.m_listWaveDestroy.Add(_objSkillEffectObject);
							StartCoroutine(EndEffectDuration(_effectController, _cSkillInfo.m_cBuffInfo.m_fDurationTime));
						}
					}
				}
			}
			
			Common.Util.setLayerRecursively(_objSkillEffectObject, LayerMask.NameToLayer(System.Convert.ToString(eTAG.DamageCollider)), false);

			// 스킬 Animation 시간 + 타격 Tick을 pooling 예약한다.
			if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.KNIGHT)
			{
				// A destroy timer is set only for knights, when the animation speed exceeds 1, the
				// skill is not projectile damage and the buff duration is positive.
				float _fSkillAnimaitonSpeed = SkillAnimationCategorization.SetSkillAnimationSpeed(ref _cSkillInfo);
				// AnimationLength
				if(_fSkillAnimaitonSpeed > 1.0f)
				{
					// 투사체이펙트는 Filed에 총알이 다 발사되면 사라짐
					// 여기에서 DestroyByTime을 하지 않음
					// 타격 데미지는 발동되어야하므로 여기에서 데미지에 대한 destroy를 함.
					if(_cSkillInfo.IsProjectileDamage() == false)
					{
						BuffInfo buffInfo = _cSkillInfo.m_cBuffInfo;
						// 시간이 있으면 그 시간 안에서만 존재
						if(buffInfo != null && buffInfo.m_fDurationTime > 0.0f)
						{
							GameObject.Destroy(_objSkillEffectObject, buffInfo.m_fDurationTime);
						}
					}
				}
			}

			break;
			
		case (int)eRESOURCE_MODEL_TYPE.NO_ATTACHED:
			// 예외처리. TEAM 뱀프 스킬은 WeaponSpoil로 들어옴. WeaponSpoilIcon은 Effect로 사용하지 않기 때문에 뺌
			// Effect아닌 스킬은 Projs가 null이다.. 버프에서 넘어왔다는 것은 버프라는 이펙트
			if(	_cSkillInfo.m_cBuffInfo != null)
			{
				// Spoil tokens show an icon on each target in place of an effect.
				if(_cSkillInfo.m_cBuffInfo.m_eToken.Equals(eCONDITION_TOKEN.WEAPON_SPOIL) || 
					_cSkillInfo.m_cBuffInfo.m_eToken.Equals(eCONDITION_TOKEN.ARMOR_SPOIL) ||
					_cSkillInfo.m_cBuffInfo.m_eToken.Equals(eCONDITION_TOKEN.JEWEL_SPOIL))
				{
					for(int i = 0; i<_listTarget.Count; ++i)
					{
						ObjectActor dummyActor = _listTarget[i];
						InGameLoader.m_cInGameMain.SetViewSkillIcon(ref dummyActor, ref _cSkillInfo);
					}
					return;
				}
			}
			
			for(int i = 0; i<_listTarget.Count; ++i)
			{
				// Each target gets its own effect on its effectBody. Only the last one stays in
				// the local variable.
				_objSkillEffectObject = InGameLoader.LoadToActorFromPath(_strSkillResultEffect, _listTarget[i], _listTarget[i].effectBody, false);
			}
				
			break;
		}
	}
	
	//BUFF 유지 시간에 대한 종료
	IEnumerator EndEffectDuration(EffectAnimationController controller, float fDuration)
	{
		yield return new WaitForSeconds(fDuration);
		// The controller may be destroyed during the wait. Unity's null comparison covers
		// destroyed objects.
		if(controller != null)
		{
			controller.StopEffect();
		}
		yield break;
	}

	// 스킬 데미지연출
	public virtual IEnumerator TargetDamageEffect(SkillInfo _cSkillInfo, List<ObjectActor> _listTarget)
	{
		// The base does nothing. Subclasses supply the per-tick damage presentation.
		yield break;
	}
	
	// Tick을 주는 스킬에 대한 처리
	
	IEnumerator DelaySkill(SkillInfo _cSkillInfo)
	{
		float _fSkillAnimationOffset = SkillAnimationCategorization.SetSkillAnimationSpeed(ref _cSkillInfo);
		
		yield return new WaitForSeconds(_fSkillAnimationOffset);
		
		// With no buff, or a tick of zero or less, the damage effect runs exactly once. Otherwise
		// it repeats every m_fBuffTick seconds after each effect finishes.
		while(_cSkillInfo != null) 
		{
			// 스킬 데미지연출
			yield return StartCoroutine(TargetDamageEffect(_cSkillInfo, _cSkillInfo.m_listSkillTarget));
			
			// 스킬 타입을 체크해서 다음 타입을 정해준다
			if(_cSkillInfo.m_cBuffInfo != null)
			{
			
				if(_cSkillInfo.m_cBuffInfo.m_fBuffTick <= 0.0f)
				{
					break;
				}
				
				// Tick 시간만큼 Delay
				yield return new WaitForSeconds(_cSkillInfo.m_cBuffInfo.m_fBuffTick);
			}
			else
			{
				break;
			}
		}
		
		yield break;
	}
	
	// 스킬 이펙트 생성
	public void createDamageEffect(ref ObjectActor _objActorScript, ref ObjectProjectile _objProjectileScript)
	{
		if(m_gObjEffectParent != null)
		{
			GameObject _objPrefabEffect = null;
		
			string _strTemp = null;
		
			// A projectile's damage path takes precedence over the attacker's character resource.
			if(_objProjectileScript != null)
			{
				_strTemp			= _objProjectileScript.m_strDmgPath;
			}
			
			else if(_objActorScript != null)
			{
				_strTemp			= _objActorScript.m_cCharInfo.getResPath((int)COMMONTYPE.eRESOURCE.DMG);
			}
		
			if(_strTemp == null)	return;
			else if(0 >= _strTemp.Length)	return;
		
			_objPrefabEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, _strTemp, InGameLoader.PREFIX_GRAPHIC_EFFECT_LAYER);

			if(_objPrefabEffect != null)
			{
				Transform tmDmgEffect = _objPrefabEffect.transform;
			
				Vector3 vecOldPosition		= tmDmgEffect.localPosition;
				Quaternion qOldRotation		= tmDmgEffect.localRotation;
				
				tmDmgEffect.parent				= m_gObjEffectParent.transform;
				// These values are applied as local coordinates under m_gObjEffectParent. X sits
				// at the actor's front bound, and Y is the actor's Y plus the prefab's Y offset.
				tmDmgEffect.localPosition		= new Vector3(((float)m_tmObjectTransform.position.x + m_fColliderFrontBound), ((float)m_tmObjectTransform.position.y + vecOldPosition.y), vecOldPosition.z);
				tmDmgEffect.localRotation		= qOldRotation;
			}
		}
	}
	#endregion createSkill Effect function

	#region timing control function(ease action, animation)
	// Ease action 이동 제한처리를 이곳에서 관리
	public void updateEase()
	{
		// 최대 이동 가능한 X거리 셋팅
		MAX_MOVEABLE_X		= (isInverse)? -InGameMainBase.DIST_BLOCK : InGameMainBase.DIST_BLOCK;


		// 이동 가능한지 확인 후 반환된 값을 memeber에서 체크한다.
		bool _bIsAvailable	= CheckMoveAble();
	}
	
	// 각각의 Animation이 Update()마다 돌면서 어떻게 Clip을 재생할 지 Pattern을 check한다.
	public void UpdateAnimationCheck()
	{
		// 이미 체력이 없으면 종료. Data가 날아간 것임
		if(healthPoint <= 0.0f)
			return;

		// 충돌 여부 확인
		// 충돌되었을 경우 더이상 진행시키지 않음.
		if(UpdateCollision(null) == false)
		{

			// 범위형 캐릭터면서 공격모션 중에만 공격모션을 계속재생.
			if( this.m_cCharInfo.m_eAttackType == eATTACK.RANGED || this.isChangeToRange == true)
			{
				// Ranged and switched-to-range units use Idle_001 as their attack motion while
				// attacking. Melee units always play Move.
				if(m_bIsAttackMotion)
				{
					playAnimation(eANIMATIONCLIP.Idle_001);	// 공격 Motion
				}
				else
				{
					playAnimation(eANIMATIONCLIP.Move);		// Move
				}
			}else
			{
				playAnimation(eANIMATIONCLIP.Move);		// Move
			}
		}
		else
		{
			// 범위형 캐릭터면서 공격모션 중에만 공격모션을 계속재생.
			if( this.m_cCharInfo.m_eAttackType == eATTACK.RANGED || this.isChangeToRange == true)
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
			}
			else
			{
				playAnimation(eANIMATIONCLIP.Move);
			}
		}


	}
	#endregion timing control function(ease action, animation)

	#region event handler
	// 이동 애니메이션이 끝났을 경우 Ease action이 끝났을 경우
	public virtual void onCompleteHandlerForEase()
	{
		// In defence mode outside PLAY, the state is left unchanged and only Idle_001 loops.
		if(!(GlobalVariables.g_eGameMode == eGAMEMODE.DEFENCE && GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY))
		{
			if(healthPoint <= 0.0f)
			{
				// The state is set before the animation check, and that check returns at once at
				// zero health.
				setStats(eOBJECTACTORSTATS.DEAD);
			}
			else
			{
				setStats(eOBJECTACTORSTATS.UNKNOWN);
			}
				
			UpdateAnimationCheck();
		}
		else
		{	
			// 카메라가 이동하기 전까지는 계속 Idle_001 Animation만 반복한다.
			playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
		}
	}
	#endregion event handler

	#region basic function(is pause, pause, resume, stop)
	// 현재 캐릭터가 Pause 상태인지 체크
	public bool isPause()
	{
		return m_bIsPause;
	}
	
	// 이동 캐릭터 Pause
	public void pause()
	{
		// Repeated pauses are ignored. stop() clears the flag either way, so a later resume does
		// nothing.
		if(m_bIsPause)	return;
		
		iTween.Pause(gameObject);
		m_bIsPause				= true;
	}
	
	// 이동 캐릭터 Resume
	public void resume()
	{
		if(!m_bIsPause)	return;
		
		iTween.Resume(gameObject);
		m_bIsPause				= false;
	}
	
	// 이동 캐릭터 Stop
	public void stop()
	{
		iTween.Stop(gameObject);
		
		m_bIsPause				= false;
	}
	#endregion basic function(is pause, pause, resume, stop)
	
	#region character attack and defence function(behind attack, behind damage)
	// 몬스터가 뒤에서 쳤을 경우
	private bool isBehindAttack(Collider _coTarget)
	{
		if(_coTarget == null)	return false;

		ObjectActor _objDamageActor = null;

		// For a projectile hit, the side test uses the firing actor's isInverse but the
		// projectile's position.
		if(_coTarget.CompareTag(System.Convert.ToString(eTAG.PROJECTILE)))
		{
			ObjectProjectile _objDamageProjectileScript = _coTarget.GetComponent<ObjectProjectile>();
			
			if(_objDamageProjectileScript == null || _objDamageProjectileScript.parentActor == null)	return false;
				
			_objDamageActor	= _objDamageProjectileScript.parentActor;
		}
		else
		{
			_objDamageActor	= _coTarget.GetComponent<ObjectActor>();
		}

		// 대미지 Actor 정보가 없을 경우 강제 리턴
		if(_objDamageActor == null)	return false;

		// 대미지 체크
		// Ally
		if(m_tmObjectTransform.position.x > _coTarget.transform.position.x)
		{
			// inside out
			if(isInverse)	// ally
			{	
				// This counts as behind when the actor is right of the hitter and both are
				// inverse, or left of or level with it and neither is inverse. The X compared is
				// the collider's own, which for a projectile is the projectile, not its owner.
				if(_objDamageActor.isInverse == true)	// world raid boss and enemy
				{
					return true;
				}
			}
		}
		// outside in
		else
		{
			if(!isInverse)	// enemy
			{
				if(!_objDamageActor.isInverse)	// ally
				{
					return true;
				}
			}
		}

		return false;
	}
	
	// 몬스터가 앞에서 쳤을 경우
	private bool isBehindDamage(Collider _coTarget)
	{
		if(_coTarget == null)	return false;
		
		ObjectActor _objDamageActor = null;
		
		if(_coTarget.CompareTag(System.Convert.ToString(eTAG.PROJECTILE)))
		{
			ObjectProjectile _objDamageProjectileScript = _coTarget.GetComponent<ObjectProjectile>();

			if(_objDamageProjectileScript == null || _objDamageProjectileScript.parentActor == null)	return false;

			_objDamageActor	= _objDamageProjectileScript.parentActor;
		}
		else
		{
			_objDamageActor	= _coTarget.GetComponent<ObjectActor>();
		}
		
		// 대미지 Actor 정보가 없을 경우 강제 리턴
		if(_objDamageActor == null)	return false;

		// 대미지 체크
		// Ally
		if(m_tmObjectTransform.position.x > _coTarget.transform.position.x)
		{
			// outside in
			if(!isInverse)	// enemy
			{
				// This mirrors isBehindAttack. The inverse tests are the same but the position
				// sides are swapped.
				if(!_objDamageActor.isInverse)	// ally
				{
					return true;
				}
			}
		}
		// inside out
		else
		{
			if(isInverse)	// ally
			{	
				if(_objDamageActor.isInverse)
				{
					return true;
				}
			}
		}

		return false;
	}
	#endregion character attack and defence function(behind attack, behind damage)
	
	#region move Dust function
	// 움직일 때 먼지가 피어 오르는 부분
	protected void createMoveDust(bool _bIsEnable)
	{
		// The array is allocated once. Index 0 holds the normal dust and index 1 the "_reverse"
		// variant.
		if(m_gObjMoveDust == null)	m_gObjMoveDust = new GameObject[2];
		
		string _strMoveDustPath = m_cCharInfo.getResPath((int)eRESOURCE.MOVING_DUST);
		
		m_gObjMoveDust[0] = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectBody, _strMoveDustPath, InGameLoader.PREFIX_GRAPHIC_EFFECT_LAYER);

		m_gObjMoveDust[1] = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectBody, _strMoveDustPath + "_reverse", InGameLoader.PREFIX_GRAPHIC_EFFECT_LAYER);
		
		showMoveDust(_bIsEnable);
	}
	
	// 움직일 때 먼지가 피어 오르는 부분
	public void showMoveDust(bool _bIsEnable)
	{
		if(m_gObjMoveDust == null || m_gObjMoveDust[0] == null || m_gObjMoveDust[1] == null)	return;
		
		// Only the variant that matches the facing may emit, and the other is forced off.
		if(m_bIsInverse == true)
		{
			m_gObjMoveDust[0].particleEmitter.emit	= false;
			m_gObjMoveDust[1].particleEmitter.emit	= _bIsEnable;
		}
		else
		{
			m_gObjMoveDust[1].particleEmitter.emit	= false;
			m_gObjMoveDust[0].particleEmitter.emit	= _bIsEnable;
		}
	}
	#endregion move Dust function
	
	#region animation event function
	// Animation 변경 이벤트 처리기
	protected virtual void animeSetEvent()
	{
		// 초기값 정보가 없을 경우 강제 리턴
		if(gameObject == null) 
			return;

		if(gameObject.animation == null)
		{
			return;
		}
		//**************************************************
		// 기초 Animation WarpMode 셋팅
		//**************************************************
		// 만약 Animation 정보가 없을 경우 지속처리
		string _strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			// Once lets the clip end so animeEndEvent can chain the next clip. Layer 2 lets a
			// world raid boss attack take priority over lower-layer clips.
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Once;
			
			if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
			{
				gameObject.animation[_strAnimationClip].layer	= 2;
			}
		}

		// Animation2
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_002);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Once;
		}



		// Action
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Dodge);
					
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Once;
		}
		
		// Dead
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Dead);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Once;
		}
		
		// Move
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Move);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Loop;
		}
		
		// Idle_001
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Loop;
		}
		
		// Idle_002
		_strAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_002);
		
		if(gameObject.animation[_strAnimationClip] != null)
		{
			gameObject.animation[_strAnimationClip].wrapMode = WrapMode.Loop;
		}
		
		// Enemy chapter bosses run every clip at 0.4 speed, so a 1 s clip lasts 2.5 s.
		if(m_bIsAlly == false && m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
		{
			AnimationState animateState;
	
			foreach (AnimationState state in gameObject.animation) {
				animateState = state;
				
				animateState.speed = 0.4f;
			}
		}

	}
	
	// 블랜딩 타임 처리
	protected virtual void animeBlendTime()
	{
	}
	
	// Animation 종료 이벤트 처리기
	protected virtual void animeEndEvent()
	{
		bool _bInitBasicPos = false;

		// During a skill, the Dead clip deactivates the actor at once. An exception animation
		// keeps the skill state.
		if(m_bIsUseSkill)
		{
			// 죽은 상태일때는 pool로 가지 않음
			if(m_eCurrAnimeClip == eANIMATIONCLIP.Dead)
			{
				this.gameObject.SetActive(false);
				
				return;
			}
			// 예외미션 animation인지 체크한다.
			if(m_cExceptionFunctions.SetProgressAnimation() == true)
			{
				return;
			}
			
			m_bIsUseSkill					= false;
			
			// 초기 위치(Ground위치)로 재설정
			_bInitBasicPos					= true;
			
			// isFixedPosition일 경우 기본 Animation을 재생시킨다.
			if(this.isFixedPosition)
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
			}
		}
		
		switch(m_eCurrAnimeClip)
		{
		// These clips end without queuing anything.
		case eANIMATIONCLIP.KnockBack:
		case eANIMATIONCLIP.Idle_001:
			// 어떠한 Action도 하지 않기 때문에 강제 리턴
			return;
		case eANIMATIONCLIP.Skill_Attack_001:
		case eANIMATIONCLIP.Skill_Attack_002:
			m_bSpecialSkillMotion_Ing				= false;
			m_cExceptionFunctions.SpecialSkillMotionEnd();
			
			if(GlobalVariables.g_bSpecialDirectionTiming)
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
				return;
			}
			break;
		case eANIMATIONCLIP.Back_Jump_Knife:
			if(m_cSpecialMovingController != null)
			{
				m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.NONE);
			}
			break;
			
		case eANIMATIONCLIP.Dead:
			// 여기서 바로 끄지 않음. Stage 정보 변경시 bool 을 받아서 처리함. 
			// 여기서 SetActive false하면 스킬도 같이 false 됨 + 죽은 몬스터 몸통이 스테이지 변경시 보일 수 있음
			this.gameObject.SetActive(false);

			break;
			
		case eANIMATIONCLIP.Attack_001:
			
			// 특수스킬공격 애니메이션이 끝났는지 체크
			if(_bInitBasicPos)
			{
				m_bSpecialSkillMotion_Ing			= false;
				m_cExceptionFunctions.SpecialSkillMotionEnd();
			}
				
			// skill animation인지 기본 my Animation인지 체크
			if(m_fSkillAnimationOffset < 3.0f)
			{
				// 공격형 몹이 공격 애니메이션이 끝난 후 _Idle001를 재생한다.
				m_bIsAttackMotion					= false;
				playAnimation(eANIMATIONCLIP.Idle_001);
				return;
			}
			break;
		case eANIMATIONCLIP.Ice_Attck_001:
			//다시 애니메이션을 출력
			playAnimation(eANIMATIONCLIP.Ice_Attck_001);
			return;
		}
		
		// Clips not handled above, and those that break out, resume Idle during special direction
		// timing and Move otherwise.
		if(GlobalVariables.g_bSpecialDirectionTiming)
		{
			playAnimation(eANIMATIONCLIP.Idle_001);
		}else
		{
			playAnimation(eANIMATIONCLIP.Move);
		}

	}
	
	// 이동 캐릭터 Animation Attack Event Handler
	public void animeAttackEvent()
	{	
		// Event Handler 등록 작업
		animeAttackEventHandler();
		
		// The subclass handler runs before any sound.
		string _strDefenceSoundPath		= System.String.Empty;
		
		switch(m_eCurrAnimeClip)
		{
		// Skill clips play no sound here.
		case eANIMATIONCLIP.Skill_Attack_001:
		case eANIMATIONCLIP.Skill_Attack_002:
			break;
		case eANIMATIONCLIP.Ice_Attck_001:
		case eANIMATIONCLIP.Ice_Broken:
		case eANIMATIONCLIP.Attack_001:
		case eANIMATIONCLIP.Dead:
			
			if(m_cCharInfo != null)
			{
				_strDefenceSoundPath	= System.String.Empty;
				
				switch(m_eCurrAnimeClip)
				{
				case eANIMATIONCLIP.Ice_Attck_001:
				case eANIMATIONCLIP.Ice_Broken:
				case eANIMATIONCLIP.Attack_001:
					// 방어자 정보 저장
					_strDefenceSoundPath	= m_cCharInfo.getSoundPath((int)COMMONTYPE.eRESOURCE_SOUND.ATK);
					break;
				}
				
				// Allies also play a class damage sound. Dead gets only this class sound, since
				// the ATK path is read only for attack and ice clips.
				if(m_bIsAlly)
				{
					// 클래스 별로 다른 타격음.
					if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.KNIGHT) {
						sAudioManager.getInstance().BattleSoundPlay("S063_Knight_Damage");
					} else if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.ROGUE) {
						sAudioManager.getInstance().BattleSoundPlay("S065_Rogue_Damage");
					} else if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.ARCHER) {
						sAudioManager.getInstance().BattleSoundPlay("S067_Archer_Damage");
					} else if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.PRIEST) {
						sAudioManager.getInstance().BattleSoundPlay("S069_Priest_Damage");
					} else if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.WIZARD) {
						sAudioManager.getInstance().BattleSoundPlay("S071_Wizard_Damage");
					}
				}
			
				if(string.IsNullOrEmpty(_strDefenceSoundPath) == false)
				{
					sAudioManager.getInstance().BattleSoundPlay(_strDefenceSoundPath);
				}
			}
			
			break;
		}
	}
	
	public virtual void animeAttackEventHandler()
	{
	}
	
	// 이동 캐릭터 충돌시 Animation Attack Event Handler(세부 조정 필요 단 출돌 체크 이후 공격 시점을 잡는 부분만!!)
	protected virtual void activeAttackEvent()
	{
	}
	
	// 실질적인 처리가 동작하는 함수하는 Animation Attack Event Handler
	protected virtual void activeAttackEventHandler(ref RaycastHit _rcHitInfo)
	{
		// By default a hit answers with Attack_001.
		playAnimation(eANIMATIONCLIP.Attack_001);
	}
	#endregion animation event function
	
	#region character blink function(player character only)
	public void playActorBlink(Color _col)
	{
		// A blink already in progress ignores new requests, including a new colour.
		if(!m_bIsBlink)
		{
			m_bIsBlink							= true;
			m_nBlinkCount						= 0;
			m_fBlinkElapseTime					= 0.0f;
			m_colBlinkColor						= _col;
		}
	}
	#endregion character blink function(player character only)
}
