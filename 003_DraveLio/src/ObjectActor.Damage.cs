/******************************************************************************
 * 액터 오브젝트
 *
 * PC씬, 적씬 모두 사용
*/

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using COMMONTYPE;
using ITEMTYPE;
using HashTable = System.Collections.Hashtable;

public partial class ObjectActor : BaseObject
{
	// 데미지량에 따른 몬스터의 처리!!
	public bool updateDamage(float _fTotDmg, float _fAttrDmg = 0f, ObjectActor _cAtkActor = null, ObjectProjectile _cProjectile = null, bool _bIsTickDmg = false, SkillInfo _cSkillInfo = null, bool _bShowDamage = true, 
		bool _bKnockbackMotion = true, bool _bDoKnockback = true, bool _bCheckShareHP = true)
	{
		//현재 일시정지 상태다.
		if( GlobalVariables.g_bIsPause )
		{
			// Each guard below returns false before any HP change, so the caller sees "not
			// killed": paused game, inactive object, already at zero HP, no character info, or
			// invincible or stealthed.
			return false;
		}
			
		//현재 온오프가 불가능한 상태입니다.
		if( !gameObject.activeSelf )
		{			
			return false;
		}

		if( healthPoint <= 0.0f )
			return false;

		// 캐릭터 정보가 설정되어 있지 않을 때..
		if (m_cCharInfo == null)
		{
			return false;
		}

		if( isInvincible || isStealth )
		{
			return false;
		}

		// Team skills still deal damage below, but with bDamage false they are not added to the
		// attacker's per-element damage tallies.
		bool bDamage = (_cSkillInfo == null || _cSkillInfo.m_bIsTeamSkill == false);

		if( GlobalVariables.g_eGameMode == eGAMEMODE.PVP )
		{
			// In PVP both damage parts are halved before anything else uses them, e.g. 100 normal
			// plus 40 attribute becomes 50 plus 20.
			_fTotDmg = _fTotDmg * 0.5f;
			_fAttrDmg = _fAttrDmg * 0.5f;
		}

		if (m_bSpecialSkillMotion_Ing)
		{
			// While the special skill motion runs, the hit does not touch HP; both parts are added
			// to totals held in m_cExceptionFunctions and the call ends here.
			m_cExceptionFunctions.m_fSpecialSkillMotionDmg += _fTotDmg;
			m_cExceptionFunctions.m_fSpecialSkillMotionAttrDmg += _fAttrDmg;
			return false;
		}

		// 체력 공유 기능이 있는 경우 처리
		if (_bCheckShareHP)
		{
			// When the actor's side shares HP, the damage is split over the side's actor list and
			// each other member takes its share through a nested call.
			List<ObjectActor> cActorList = null;

			if (m_bIsAlly && InGameLoader.m_cInGameMain.m_bAllyShareHP) {
				cActorList = InGameLoader.m_cInGameMain.GetMyActorList(this);
			}
			else if (!m_bIsAlly && InGameLoader.m_cInGameMain.m_bEnemyShareHP) {
				cActorList = InGameLoader.m_cInGameMain.GetMyActorList(this);
			}   
			
			if (cActorList != null) 
			{
				if (cActorList.Count > 1) 
				{
					// A part is divided only when it is at least the member count, so with 3
					// members 90 becomes 30, while 2 stays 2 and every member takes the full 2.
					if(_fTotDmg >= cActorList.Count){
						_fTotDmg /= cActorList.Count;
					}
					
					if(_fAttrDmg >= cActorList.Count){
						_fAttrDmg /= cActorList.Count;
					}
					
					for (int i = 0; i < cActorList.Count; i++)
					{
						if (cActorList[i].Equals(this))
							continue;

						// 공유를 통한 데미지 처리인경우 _bCheckShareHP 를 false, _bDoKnockback를 false 처리하여, 
						// 넉백처리 및 재귀 호출 처리 하지 않도록 한다.
						// 재귀 호출에서도 PVP 반감이 적용되므로 미리 보정한다.
						float fShareScale = GlobalVariables.g_eGameMode == eGAMEMODE.PVP ? 2.0f : 1.0f;
						// The nested call passes false for knockback motion, knockback and HP
						// sharing, so the other members do not recurse or get knocked back. The
						// doubled scale undoes the PVP halving that the nested call applies again,
						// e.g. 50 in PVP is sent as 100 and halved back to 50.
						bool bShareResult = cActorList[i].updateDamage(_fTotDmg * fShareScale, _fAttrDmg * fShareScale, _cAtkActor, _cProjectile, _bIsTickDmg, _cSkillInfo, _bShowDamage, false, false, false); ;
					}
				}
			}
		}


		// 데미지 처리
		m_cTotalAbilityInfo.addStatValue(eOPTION.HEALTH_POINT, -(_fTotDmg + _fAttrDmg));
		// HP is clamped so it never stays below zero after subtracting the normal and attribute
		// parts together.
		if (m_cTotalAbilityInfo.getStatValue(eOPTION.HEALTH_POINT) < 0) {
			m_cTotalAbilityInfo.setStatValue(eOPTION.HEALTH_POINT, 0);					
		}

		// 데미지 계산
		ObjectActor cTargetActor;

		// With Settings.INVERSE_DMG_OBJ on and a known attacker, the damage fonts are placed at
		// the attacker instead of the hit actor.
		if (Settings.INVERSE_DMG_OBJ && _cAtkActor != null)
			cTargetActor = _cAtkActor;
		else
			cTargetActor = this;

		// The casts truncate toward zero, so 12.9 shows and is recorded as 12, and anything under
		// 1 becomes 0.
		int nTotDmg = (int) ( _fTotDmg * 1.0f );
		int nAttrDmg = (int) ( _fAttrDmg * 1.0f );
		// Only hero attackers record damage. The normal part goes under Normal and the attribute
		// part under the element stored in m_eDmgTimingAttr.
		if( _cAtkActor != null && bDamage && _cAtkActor.m_eHeroType == eACTOR_INGAME_TYPE.HERO ) {
			_cAtkActor.SetElementDamage( eELEMENTTYPE.Normal, nTotDmg );
			_cAtkActor.SetElementDamage( m_eDmgTimingAttr, nAttrDmg );
			
			if(GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
			{
				if(InGameLoader.m_cInGameMain.m_cDamageInfo != null)
					InGameLoader.m_cInGameMain.m_cDamageInfo.UpdateDamageInfo();
			}
			else
			{
				// In world boss mode the scene is cast to InGameMainWorldBoss and its own damage
				// panel is refreshed instead of the common one.
				InGameMainWorldBoss cWorldBoss = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
				if(cWorldBoss.m_cWorldBossDamageInfo != null)
					cWorldBoss.m_cWorldBossDamageInfo.UpdateDamageInfo();
			}
		}

		// Damage Font!!
		if( !isDodge && _bShowDamage )
		{
			// Fonts come from a pool; setting m_bUse marks the font as taken so GetUseableFont
			// does not return it again.
			ActorDamageFont cDamageFont = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableFont();
			if( cDamageFont != null )
			{				
				if( nTotDmg > 0 )
				{						
					// Tick damage uses a magenta number one unit above the actor at a fixed depth
					// of -1, at 70% of the normal 3.6 x/y scale.
					if( _bIsTickDmg ) {
						cDamageFont.m_cScript.init( nTotDmg, Color.magenta );
						Vector3 tmPosition = cTargetActor.Position - (Vector3.up * -1.0f);
						tmPosition.z = -1.0f;
						cDamageFont.m_cScript.setScale( 2.52f, 2.52f, 3.6f );	
						
						tmPosition.y += 0.4f;

						cDamageFont.m_gObj.transform.position = tmPosition;
						cDamageFont.m_cScript.SetOriginPos(tmPosition);
					}
					else {
						// Direct hits sit at the HP node when one exists, otherwise one unit above
						// the actor, and towers get an extra 0.2 of height.
						Vector3 tmPosition = cTargetActor.HPNode != null ? cTargetActor.HPNode.position : cTargetActor.Position + (Vector3.up * 1.0f);

						if (cTargetActor.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
							tmPosition.y += 0.2f;

						cDamageFont.m_cScript.initDamageFont( nTotDmg, tmPosition, eELEMENTTYPE.Normal, m_bIsAlly, false );		
						cDamageFont.m_cScript.m_cActor = cTargetActor;
						cDamageFont.m_cScript.setScale( 3.6f, 3.6f, 3.6f );					
						if(isCritical)
							cDamageFont.m_cScript.SetCritical();
					}
				}
				cDamageFont.m_bUse = true;
				UIBattleGauge.m_bUpdateGauge = true;
				
				//상성타입 속성추가
				if( nAttrDmg != 0 )
				{
					// The attribute number takes a second pooled font. For direct hits it starts
					// at the first font's position and uses the attribute element and a smaller
					// 2.88 scale.
					ActorDamageFont cSecondDmgFont = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableFont();
					if( cSecondDmgFont != null )
					{		
						if( _bIsTickDmg ) 
						{
							cSecondDmgFont.m_cScript.init( nAttrDmg, Color.magenta );
							Vector3 tmPosition = cTargetActor.Position - (Vector3.up * -1.0f);
							tmPosition.z = -1.0f;
							tmPosition.x += 1.0f;
							tmPosition.y += 1.0f;
														
							if( _bIsTickDmg ) {
								cSecondDmgFont.m_cScript.setScale( 2.52f, 2.52f, 3.6f );
								
								tmPosition.y += 0.4f;
							}
							cSecondDmgFont.m_gObj.transform.position = tmPosition;
							cSecondDmgFont.m_cScript.SetOriginPos(tmPosition);
						}
						else
						{
							Vector3 tmPosition = cDamageFont.m_gObj.transform.position;
							
							if (cTargetActor.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
								tmPosition.y += 0.2f;

							cSecondDmgFont.m_cScript.initDamageFont( nAttrDmg, tmPosition, m_eDmgTimingAttr, m_bIsAlly, true );		
							cSecondDmgFont.m_cScript.m_cActor = cTargetActor;
							cSecondDmgFont.m_cScript.setScale( 2.88f, 2.88f, 3.6f );	
							if(isCritical)
								cSecondDmgFont.m_cScript.SetCritical();
						}
						cSecondDmgFont.m_bUse = true;
					}
				}
			}

			// The attribute flags are reset only on this path, so a dodged or hidden-damage hit
			// leaves m_eDmgTimingAttr as it was for the next hit.
			m_bIsSuperiorityAttr = false;
			m_eDmgTimingAttr = eELEMENTTYPE.UNKNOWN;
			InGameLoader.m_cInGameMain.DamageFontManager().SortDamageUI();		
			
			// 쉴드 상성면역 텍스트 출력
			if( m_bIsShieldRate &&
				m_eHeroType != eACTOR_INGAME_TYPE.TOWER )
			{
				Texture_Plane cShieldTFont = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
				if( cShieldTFont != null )
				{
					cShieldTFont.SetPosition( HPNode.position ); 
					cShieldTFont.SetTexture( "StaticClientText/SKILL_GUARD_MESSAGE", ePLANE_TYPE.eINGAME_FONT, true );
				}
				m_bIsShieldRate = false;
			}
		}



		// Character info is checked again because the calls above can leave the actor without it.
		if(m_cCharInfo == null) // 버프 등으로 인해 사망한 경우에 심심찮게 발생하는 문제...
			return false;

		// Towers are never put into the dead state here, even at zero HP.
		if (m_cTotalAbilityInfo.getStatValue(eOPTION.HEALTH_POINT) <= 0.0f && m_eHeroType != eACTOR_INGAME_TYPE.TOWER )
		{
			#region		//Dead 처리

			// 데드 처리
			m_bIsDeadPlayAni = true;		//이애니메이션이 재생되면 다른 애니메이션이있어서	
			m_bIsDead = true;				//죽음처리가 됨	
			m_fDeadPlayAniElapsedTime = 0;	

			setStats(eOBJECTACTORSTATS.DEAD);

			if (m_asMoveSound != null) 
			{
				m_asMoveSound.enabled = false;
			}

			// The kill passive is checked only for direct attackers; projectile kills do not
			// trigger it on this path.
			if (_cAtkActor != null && _cProjectile == null)
			{
				_cAtkActor.SkillMgr.CheckSpecialPassive(eSPECIAL_PASSIVE_TYPE.KILL_SUCCESS);
			}

			SkillMgr.DebuffDeadProcess();            
			#endregion
		}
		else
		{
			SkillMgr.CheckSpecialPassive( eSPECIAL_PASSIVE_TYPE.CHECK_HP );
			
			// Projectile hits credit the projectile's parentActor rather than _cAtkActor. Non-boss
			// monsters also trigger the NORMAL_MONSTER_HIT passive.
			if (_cProjectile != null)
			{	
				_cProjectile.parentActor.SkillMgr.CheckSpecialPassive( eSPECIAL_PASSIVE_TYPE.HP_LOW_SUCCESS_BY_ATTACK, this );
				if (m_cCharInfo is MonsterInfo)
				{
					MonsterInfo cMonsterInfo = m_cCharInfo as MonsterInfo;

					if (cMonsterInfo.m_bIsBoss == false)
					{
						_cProjectile.parentActor.SkillMgr.CheckSpecialPassive( eSPECIAL_PASSIVE_TYPE.NORMAL_MONSTER_HIT );
					}
				}
			}
			else if (_cAtkActor != null)
			{
				_cAtkActor.SkillMgr.CheckSpecialPassive( eSPECIAL_PASSIVE_TYPE.HP_LOW_SUCCESS_BY_ATTACK, this );
				if (m_cCharInfo is MonsterInfo)
				{
					MonsterInfo cMonsterInfo = m_cCharInfo as MonsterInfo;

					if (cMonsterInfo.m_bIsBoss == false)
					{
						_cAtkActor.SkillMgr.CheckSpecialPassive( eSPECIAL_PASSIVE_TYPE.NORMAL_MONSTER_HIT );
					}
				}
			}
		}


		#region		// 넉백 처리

		// Towers skip hit reaction, knockback and ActorDead entirely.
		if ( m_eHeroType != eACTOR_INGAME_TYPE.TOWER ) 
		{
			if (_cSkillInfo == null)
			{
				ActorDamageDirection(_cAtkActor, _cProjectile, _bKnockbackMotion);
			}
			else
			{
				if (_cSkillInfo.m_cBuffInfo == null)
				{
					ActorDamageDirection(_cAtkActor, _cProjectile, _bKnockbackMotion);
				}
				else
				{
					// Buff-driven damage plays the hit reaction only when the hit was not dodged,
					// the actor is not dying, and the buff token is not DAMAGE_CHANGE.
					if (isDodge == false && m_bIsDeadPlayAni == false && _cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.DAMAGE_CHANGE)
					{
						ActorDamageDirection(_cAtkActor, _cProjectile, _bKnockbackMotion);
					}
				}
			}

			if (GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
			{
				if (m_cExceptionFunctions.m_bKnockBackToEnd)
				{
					if (_cProjectile == null)
					{
						m_cExceptionFunctions.ResetProgressAnimation();
					}
				}

				// Shared-HP nested calls arrive with _bDoKnockback false, so only the actor that
				// was actually hit is pushed.
				if (_bDoKnockback)
				{
					// A head-butting actor still gets knocked back by direct hits; only projectile
					// hits are ignored for it.
					if (isHeadButt == false || _cProjectile == null)
						DoKnockBack();
				}
			}

			//사망해라!!
			if (m_bIsDeadPlayAni == true) 
			{
				// The flag is cleared before ActorDead so this branch runs once per death.
				m_bIsDeadPlayAni = false;
				ActorDead();
			}
		}
		#endregion

		// In the defense scene every hit on an enemy tower drops gold half a unit above it, not
		// only the killing hit.
		if ( m_eHeroType == eACTOR_INGAME_TYPE.TOWER && m_bIsAlly == false ) 
		{
			InGameMainDefense cDefenseScene = InGameLoader.m_cInGameMain as InGameMainDefense;
			if (cDefenseScene != null) 
			{
				Vector3 vecDropOffSet = Position;
				vecDropOffSet.y += 0.5f;
				cDefenseScene.DefenseDropGoldInGame(ref vecDropOffSet);
			}
		}

		// Returns whether the actor is dead after this hit; the early exits above return false
		// instead.
		return m_bIsDead;
	}
	
	/// <summary>
	/// Knockback runs only when IsActorKnockbackAble allows it, and then uses the stat-based
	/// distance.
	/// </summary>
	public void DoKnockBack()
	{
		if( IsActorKnockbackAble() ) 
		{
			{
				UpdateKnockBack();
			}
		}
	}
		
	/// <summary>
	/// The blink always plays. Hit effects and the knockback state and animation follow only for an
	/// undodged hit on a living actor, and melee attackers never put the target into the knockback
	/// animation.
	/// </summary>
	public void ActorDamageDirection( ObjectActor _cAtkActor, ObjectProjectile _cProjectile, bool _bKnockbackMotion ) 
	{	
		//데미지를 받으면 블링크 효과를 냅니다.
		playActorBlink( new Color( 1, 1, 1, 1 ));

		if (isDodge == false)
		{
			if ( m_bIsDeadPlayAni == false) 
			{
				//마지막 타격 효과 생성
				ObjectActor cTargetActor = _cAtkActor == null? this : _cAtkActor;

				createDamageEffect(ref cTargetActor, ref _cProjectile);
	
				if (_bKnockbackMotion)
				{
					if (_cAtkActor != null && _cAtkActor.m_cCharInfo.m_eAttackType == eATTACK.MELEED)
					{
						return;
					}

					//넉백 처리 및 애니메이션을 수행하자.
					m_cStateMachine.SetState(eSTATE.KNOCKBACK);
					bool bret = playAnimation( eANIMATIONCLIP.KnockBack );
				}
			}
		}
	}

	public void UpdateKnockBack( float _fKnockBack = 0.0f )
	{
		// Knock Back position
		m_vFinalPos = Vector3.zero;

		// The scale is 1 + (increase - decrease) / 1000; e.g. 200 and 50 give 1.15, so a distance
		// of 2 becomes 2.3. Mathf.Max keeps the distance from going negative when the decrease is
		// larger.
		float fActorValue = m_cTotalAbilityInfo.getStatValue(eOPTION.KNOCKBACK_INCREASE_PER) - m_cTotalAbilityInfo.getStatValue(eOPTION.KNOCKBACK_DECREASE_PER);
		float fValue = 1 + fActorValue / 1000f;

		{
			/// 무브 가능한 오브젝트는 넉백이 씹힐 수 있으니 넉백 걸이 방식으로 변경해 놨는데
			/// 넉백 중 다른 넉백 패턴이 들어오게 되면 넉백이 씹히는 현상이 있었다.
			bMoveableFreeFront = true;
		}
		
		// Horror reverses the push direction: without inverse a horrored actor moves left and a
		// normal one moves right, and m_bIsInverse flips both. A non-zero _fKnockBack replaces the
		// stat-scaled distance.
		if( isHorror )
		{
			if( _fKnockBack == 0.0f )
			{
				// 넉백 처리
				m_vFinalPos = Vector3.right * ( m_bIsInverse == true ? 1.0f : -1.0f ) * Mathf.Max(0.0f, m_fKnockbackDistance * 1.0f * fValue);
			}
			else
				m_vFinalPos = Vector3.right * ( m_bIsInverse == true ? 1.0f : -1.0f ) * _fKnockBack;
		}
		else
		{
			if( _fKnockBack == 0.0f )
			{
				// 넉백 처리
				m_vFinalPos = Vector3.left * ( m_bIsInverse == true ? 1.0f : -1.0f ) * Mathf.Max(0.0f, m_fKnockbackDistance * 1.0f * fValue);
			}
			else
				m_vFinalPos = Vector3.left * ( m_bIsInverse == true ? 1.0f : -1.0f ) * _fKnockBack;
		}

		// In world boss mode no tween is started; the origin, goal and a zeroed timer are stored
		// with the KNOCKBACK state, to be used by the code that reads them.
		if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
		{
			// World Boss 에서는 Knock back 처리
			m_vOriginPosition = Position;
			if (isHorror)
				m_vGoalPosition = m_vOriginPosition + m_vFinalPos;
			else
				m_vGoalPosition = m_vOriginPosition + m_vFinalPos;
			if (getStats != eOBJECTACTORSTATS.KNOCKBACK)
				setStats(eOBJECTACTORSTATS.KNOCKBACK);

			m_fElapseKnockTime = 0.0f;
		}
		else
		{
			m_knockBackHash[HashKey.MOVEBY_AMOUNT] = m_vFinalPos;

			// The first knockback starts a MoveBy tween, linear when dying. A hit during an
			// existing knockback uses MoveAdd, which adds to the running movement.
			if(getStats != eOBJECTACTORSTATS.KNOCKBACK)
			{
				if( m_bIsDeadPlayAni )
					m_knockBackHash[HashKey.EASE_TYPE] = iTween.EaseType.linear;
				else
					m_knockBackHash[HashKey.EASE_TYPE] = iTween.EaseType.easeOutCubic;

				iTween.MoveBy( gameObject, m_knockBackHash );
			
				setStats(eOBJECTACTORSTATS.KNOCKBACK);
			}
			else
			{
				m_knockBackHash[HashKey.EASE_TYPE] = iTween.EaseType.easeOutCubic;

				iTween.MoveAdd( gameObject, m_knockBackHash );
			}
		}
	}
	
	/// <summary>
	/// Runs once a death is confirmed: dead effects, scene notification, HP bar, avatar, animation,
	/// buffs and sound, in that order. It does nothing when the object is inactive.
	/// </summary>
	void ActorDead()
	{		
		// 최종 사망 처리 함수...
		if( !gameObject.activeSelf )
			return;
		
		if( isHorror )
			objectInverse( isInverse, true );

		if (m_gObjEffectParent != null)
		{					
			//죽음 이펙트 처리.
			
			/////////////////////////////////
			/// 승리파 보스 처리 추가
			if (GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL &&
			    m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
			{
				// When a chapter boss dies in normal mode, every other living enemy takes damage
				// equal to its full health, which kills it.
				foreach(ObjectActor cActor in InGameLoader.m_cInGameMain.NowEnemyList)
				{
					if(this.Equals(cActor)) continue;
					if(cActor.getStats == eOBJECTACTORSTATS.DEAD) continue;
					if(cActor.healthPoint <= 0) continue;
						
					bool bie = cActor.updateDamage(cActor.fullHealthPoint, 0f);
				}
			}
			if( GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL &&
			    m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS &&
			    (m_eElementType == eELEMENTTYPE.Dark || m_eElementType == eELEMENTTYPE.Light))
			{
				
				// A dark or light world raid boss in normal mode starts StartCoroutineDeadAlpha
				// instead of the pooled dead effect and ghost text.
				Coroutine ci = StartCoroutine ( StartCoroutineDeadAlpha () );
			}
			else // 돋움 실패 시 돋움 이펙트도 깨지고 사망 이펙트가 발동한다.
			{	
				// An employed ally that has a dead effect path hides its child "Dead Effect
				// Prefab" and stops being employed, so the ghost text below sees the new value.
				if (m_bIsAlly && m_bIsEmployed)
				{
					if (m_cCharInfo.getDeadEffectPath().Length > 0)
					{
						GameObject deadAvatar = m_gObjEffectParent.transform.Find("Dead Effect Prefab").gameObject;

						if (deadAvatar)
						{
							m_bIsEmployed = false;
							deadAvatar.SetActive(false);
						}
					}
				}

				// The pooled dead effect is moved to the actor's world position.
				GameObject gDeadEffect = m_cGameObjectPool.GetDeadEffect();
				if( gDeadEffect != null )
				{
					Transform cTransform = gDeadEffect.transform;
					Vector3 tm_position = cTransform.localPosition;
					Quaternion q_rotation = cTransform.localRotation;
					Vector3 tm_scale = cTransform.localScale;					
					cTransform.position = ActorTransform.position;	
					Debug.ColorLog("[DeadAnimation Effect] arg return :" + ActorTransform.position.ToString() , "magenta");
				}
			
				// In normal mode a dead ally shows a ghost text plane at the HP node; an ally
				// still employed here also hides the helper icon.
				if (GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL && m_bIsAlly)
				{
					Texture_Plane ghost = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
					if( ghost != null )
					{
						ghost.SetPosition( HPNode.position ); 
						if (m_bIsEmployed)
						{
							ghost.SetTexture( "StaticClientText/PVP_DOLUM_SUCCESS", ePLANE_TYPE.eINGAME_UI_GHOST, !m_bIsEmployed);
							InGameLoader.m_cInGameMain.m_cHelperIcon.gameObject.SetActive(false);
						}
						else
						{
							ghost.SetTexture( "StaticClientText/PVP_DOLUM_SUCCESS", ePLANE_TYPE.eINGAME_UI_GHOST, true);
						}
					}
				}
			
			}
		}

		#region		// 체력 매니저 리스닝 처리	
		if (m_tmObjectTransform != null)
		{
			if( InGameLoader.m_cInGameMain != null )
			{
				ObjectActor cThis = this;
				// The main scene is told about the death before the actor's own state is torn
				// down.
				InGameLoader.m_cInGameMain.updateDead(ref cThis, m_tmObjectTransform.position, m_bIsAlly);
			}

      // Only non-employed allies get a dead skill icon, and in world boss mode only when the actor
      // is the player's own actor.
      if (m_bIsAlly && !m_bIsEmployed)
      {

        if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
        {
          InGameMainWorldBoss cScene = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
          if (cScene != null)
          {
            if (cScene.m_cMyActor.Equals(this))
            {
              InGameLoader.m_cInGameMain.SetDeadSkillIcon(m_nFormation, true);
            }
          }
        }
        else
        {
          InGameLoader.m_cInGameMain.SetDeadSkillIcon(m_nFormation, true);
        }
      }
		}
		#endregion
		

		#region		// HP Plane 관련 처리.
		if (m_cHPPlane != null)
			m_cHPPlane.gameObject.SetActive(false);
		#endregion

        TerminateObjectAvatar();

        ResetSkillAnimationSpeed();

		//play Dead Animation
		bool bret = playAnimation( eANIMATIONCLIP.Dead );

		m_bIsDeadPlayAni = false;
		
		if (m_cStayActor != null)
		{
			m_cStayActor.TriggerStay = false;
			m_cStayActor = null;
		}

		SkillMgr.DestroyWaveTiming();

		ObjectRangedActor cRanged = this as ObjectRangedActor;

		if (cRanged != null)
		{
			cRanged.ExtensionActorManager.SetDisappearAll();
		}

		// 라이징 버프 파괴
		if (isRising != null)
		{
			if (isRising.Equals(this))
			{
				SkillBuffDeBuffPassive cBuff = SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.RISING);
				if (cBuff != null)
					cBuff.Terminate();
			}
			else
			{
				SkillBuffDeBuffPassive cBuff = isRising.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.RISING);
				if (cBuff != null)
					cBuff.Terminate();
			}
		}

		//버프, 디버프 초기화
		SkillMgr.BuffClear();
		// Buffs and debuffs are cleared only after the rising link has been handled through
		// SkillMgr.
		SkillMgr.DeBuffClear();

		if (InGameLoader.m_cInGameMain != null)
		{
			//스킬 순서을 재정렬 시켜준다.
			InGameLoader.m_cInGameMain.getNextSkillIndex( m_bIsAlly );
		}
		// The death sound is sound path index 1 of the character info.
		sAudioManager.getInstance().BattleSoundPlay( m_cCharInfo.getSoundPath(1) );
	}

	/// <summary>
	/// Only changed or damage-changed actors have an avatar, found by ActorID in the ally or enemy
	/// dictionary for the actor's side.
	/// </summary>
	public void TerminateObjectAvatar()
	{
		if (isChange || isDamageChange)
		{
			ObjectAvatar cAvatar = null;
			if (m_bIsAlly)
			{
				if(InGameLoader.m_cInGameMain.m_cAvatarAllyList.ContainsKey(ActorID))
					cAvatar = InGameLoader.m_cInGameMain.m_cAvatarAllyList[ActorID];
			}
			else if( InGameLoader.m_cInGameMain.m_cAvatarEnemyList.ContainsKey(ActorID) )
				cAvatar = InGameLoader.m_cInGameMain.m_cAvatarEnemyList[ActorID];

			if (cAvatar != null)
			{
				cAvatar.Terminate();
			}
		}
	}

	IEnumerator StartCoroutineDeadAlpha()
	{
		yield break;
	}

	protected virtual IEnumerator DeadProcess()
	{
		yield break;
	}
	
	//-----------------------------------------------------------------------------
	// 타이밍 발동 스킬 이펙트 생성 -> 스킬 사용 및 인게임 내에서 실시간
	public virtual void createActiveEff( ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget )
	{
		if( effectParent == null )
			return;
				
		// Projectile skills build a projectile, consecutive-damage skills create no start prefab,
		// and all others create the prefab directly.
		bool bIsProjectile = _cSkillInfo.IsProjectileDamage();		
		// 투사체 여부에 따라 발동 이팩트 생성...		
		if( bIsProjectile == true )
		{
			createProjectileSkill( ref _cSkillInfo );
		}
		else if( _cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_CONSECUTIVELY )
		{
			if (m_cCharInfo.m_eClassType == eCLASS.ROGUE)
			{
				string strStartPath = _cSkillInfo.getResPath(6);
				string strEndPath = _cSkillInfo.getResPath(10);
				// A rogue buff skill whose end path contains the potion effect creates its prefab
				// through SkillResDelay with a 1 second delay.
				if (strStartPath.Equals("StaticEffectPrefab/SKL_Rogue_Buff"))
				{
					if (strEndPath.Contains("PVE_Effect_Class_Potion"))
					{
						StartCoroutine(SkillResDelay(1.0f, _cSkillInfo, _listTarget));
					}
					else
						createPrefabSkill(ref _cSkillInfo, ref _listTarget);
				}
				else
					createPrefabSkill(ref _cSkillInfo, ref _listTarget);
			}
			else
				createPrefabSkill(ref _cSkillInfo, ref _listTarget);
		}

		// 도착 이팩트 생성
		_cSkillInfo.m_listSkillTarget = _listTarget;
		// Targets are stored on the skill info before DelaySkill starts, so the arrival effects
		// use this call's target list.
		StartCoroutine( DelaySkill( _cSkillInfo ) );
	}
}
