/*
 * Handles per-frame contact between lane actors along the x axis only, with y forced to zero, and
 * turns contacts into damage, movement limits and animation changes. UpdateCollision scans the
 * opposing list, clamps MAX_MOVEABLE_X to the nearest opposing actor and tests the attack range.
 * It passes each contact to CollisionProcess, which calls CollisionObject to work out and apply
 * damage. Melee contacts are tracked per target ActorID in m_dicEnemyMeleeActor through
 * CollisionStay, CheckStayCollision and UpdateMeleeActorCollisionTimer, and the shared
 * m_bIsTriggerStay flag blocks further melee hits while a stay timer runs.
 * UpdateWorldBossCollision mirrors the scan but reports contacts through InGameMainWorldBoss
 * instead of applying damage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ObjectActor : BaseObject
{
    /// <summary>
    /// 충돌 체크가 Stay 상태가 아닐때 지속 충돌 컨트롤
    /// </summary>
    public void CollisionStay(bool _bCol, int _nActorID)
    {
        // An ActorID with no entry is ignored. CollisionProcess and UpdateWorldBossCollision add
        // the entry before they call this with true, so a first contact always finds one.
        if (m_dicEnemyMeleeActor.ContainsKey(_nActorID))
        {
            MeleeActorCollisionTimer Collision = m_dicEnemyMeleeActor[_nActorID];
            // A contact takes two calls to start the timer. The first call only sets
            // m_bCollisionStart. A later call with contact runs CollisionTimer(true) and raises
            // m_bIsTriggerStay, but only if no stay is already active on this actor.
            if (_bCol)
            {
                if (!Collision.m_bCollisionStart)
                {
                    Collision.m_bCollisionStart = true;
                }
                else if (!m_bIsTriggerStay)
                {
                    // Setting m_bIsTriggerStay here makes CollisionObject drop melee hits on this
                    // actor until CheckStayCollision clears the flag.
                    Collision.CollisionTimer(true);
                    m_bIsTriggerStay = true;
                }
            }
            else if (Collision.m_bCollisionStart)
            {
                // Losing contact with an entry that has already started passes false to that
                // target's timer. Entries that never started are left alone.
                Collision.CollisionTimer(false);
            }
        }
    }

    /// <summary>
    /// 충돌 종료시 지속타이머 종료처리
    /// </summary>
    public void CheckStayCollision()
    {
        // Clears the shared stay flag only when no entry has m_bCollisionStart set. One started
        // timer keeps the flag up, and an empty dictionary clears it at once.
        if (m_bIsTriggerStay)
        {
            foreach (KeyValuePair<int, MeleeActorCollisionTimer> kvp in m_dicEnemyMeleeActor)
            {
                MeleeActorCollisionTimer tTimer = kvp.Value;
                if (tTimer.m_bCollisionStart)
                {
                    return;
                }
            }

            m_bIsTriggerStay = false;
        }
    }
    
	#region 충돌체크 및 이동 체크 매커니즘 처리부분
	/// <summary>
	/// 충돌체크
	/// </summary>
	public bool UpdateCollision (ObjectProjectile _projectile = null, bool _bCheckFrame = true)
	{
        //일정시간이 지나지 않았다면 업데이트 수행을 하지 않는다.
        if (_bCheckFrame == true)
        {
            // The frame-rate manager throttles the scan. When it declines, the method returns
            // false, which callers read as "not in attack range" for this frame.
            if (m_cFrameRateMgr.update(Time.deltaTime) == false)
                return false;
        }

        //기본정보가 없다면 충돌체크 수행을 하지 않는다.
        if (m_cTotalAbilityInfo == null)
            return false;

        //캐릭터 생존상태 체크
        if (m_bIsDead == true)
            return false;
        //소팅중이라면 한프레임 넘게 처리하지 않는다.
        if (m_bIsSort == true)
            return false;
        //특별하게 강제로 이동시켜야하는 처리라면 체크하지 않는다.
        if (GlobalVariables.g_bSpecialDirectionTiming == true)
            return false;

        // The actor's own scan pauses during knockback, but projectile scans run on, so shots
        // already fired can still hit.
        if (_projectile == null)
        {
            if (getStats == eOBJECTACTORSTATS.KNOCKBACK)
                return false;
        }

		Vector2 vctMyPoint = Vector2.zero;
        float fMyRadius = ColliderRadius();
		float fAttackArea = 0;

        // The attack range is the distance at which the actor stops to attack. Example for normal
        // melee: ATTACK_DISTANCE 2 and m_fCalcMoveSpd 5 give 2 × 5 × 0.4 = 4. Berserk melee uses a
        // fixed 5, and ranged actors use ATTACK_DISTANCE as it is.
        if (m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
        {
            if (isChangeToRange)
            {   // 광폭화 상태라면 원거리 처럼 멀리서 시작 한다
                fAttackArea = 5.0f;
            }
            else
            {
                fAttackArea = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE) * (m_fCalcMoveSpd * 0.4f);  //근접의 경우 자신 이동속도에 따라서 공격 위치 변경
            }
        }else
        {
            fAttackArea = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE);
        }

        // A zero range means the later range test (range >= distance) passes only when the two
        // points sit at exactly the same x.
        if (GlobalVariables.g_bSpecialDirectionTiming == true || isChangeToMelee)
            fAttackArea = 0f;
                
        // For a projectile, both the test point and the radius come from the projectile, so every
        // distance below is measured from the shot and not from its owner.
        if (_projectile == null)
            vctMyPoint.x = m_tmObjectTransform.position.x + m_fColliderCenter;
        else
        {
            vctMyPoint.x = _projectile.ProjectileTM.position.x + _projectile.ColliderCenter();
            fMyRadius = _projectile.ColliderRadius();
        }

        List<ObjectActor> cGetEnemyList;

        // Allies test against the enemy list and enemies against the ally list. The chaos block
        // further down uses the actor's own side instead.
        if (m_bIsAlly == true)
            cGetEnemyList = InGameLoader.m_cInGameMain.NowEnemyList;
        else
            cGetEnemyList = InGameLoader.m_cInGameMain.NowAllyList;
        
        bool bCheckAttackRegion = false;
        bool bIsCharFreeFront = true;
        Vector2 vctEnemyPoint = Vector2.zero;
        // The limit is reset on each call to DIST_BLOCK, negated when isInverse, and the loop then
        // tightens it toward the nearest opposing actor.
        MAX_MOVEABLE_X = isInverse ? -InGameMainBase.DIST_BLOCK : InGameMainBase.DIST_BLOCK; //이동 거리 제한을 무한대로 함
        bool bIsCurveTarget = false;

        for (int i = 0; i < cGetEnemyList.Count; i++)
	    {
            // Nulls and actors that fail IsCollisionDamageCheck are skipped before they can clamp
            // movement or count as being in front.
            if (cGetEnemyList[i] == null) continue;
            if (!cGetEnemyList[i].IsCollisionDamageCheck()) continue;  // 무적상태라면 체크 하지 않는다 = 광폭화 

            ObjectActor Target = cGetEnemyList[i];
            if (!Target.gameObject.activeSelf || Target.healthPoint <= 0f) continue;

            // Only actors facing the other way clamp movement. Example facing right with opposing
            // actors at x 4 and 7: the limit drops from DIST_BLOCK to 4. When facing left, the
            // larger x is kept instead.
            if (IsCollisionMoveableCheck())
            {
                if (isInverse == false)
                {//우리편이 오른쪽으로 움직인다면
                    if (isInverse != Target.isInverse)
                    {//상대편은 왼쪽에 존재
                        MAX_MOVEABLE_X = MAX_MOVEABLE_X > Target.Position.x ? Target.Position.x : MAX_MOVEABLE_X;
                    }
                }
                else
                {//우리편이 왼쪽으로 움직인다면
                    if (isInverse != Target.isInverse)
                    {//상대편은 오른쪽에 존재
                        MAX_MOVEABLE_X = MAX_MOVEABLE_X < Target.Position.x ? Target.Position.x : MAX_MOVEABLE_X;
                    }
                }
            }

            if (_projectile != null)
            {
                // Curve-target projectiles consider only their assigned target. Every other actor
                // is skipped before it can affect the in-front or range results.
                if (_projectile.ProjectileType == ePROJTYPE.PROJTYPE_CURVE_TARGET || _projectile.ProjectileType == ePROJTYPE.PROJTYPE_CURVE_TARGET_SKILL)
                {
                    if (!_projectile.IsTarget(Target))
                    {
                        continue;
                    }
                    else
                    {
                        bIsCurveTarget = true;
                    }
                }
            }

            //캐릭터 연달아 공격을 막기 위해(공격타이밍 동안에는 공격을 할 수 없게 한다.)
            bIsCharFreeFront = false;

            // y is zeroed, so the distance is just the gap in x. Example: my point at 1 with
            // radius 0.5 and a target point at 2 with radius 0.6 give a distance of 1, and 1.1 >=
            // 1 counts as contact.
            Vector3 vctEnemyPosition = Target.m_tmObjectTransform.position;
            vctEnemyPoint.y = 0;
            vctEnemyPoint.x = vctEnemyPosition.x + Target.ColliderCenter();
            float fDist = Vector2.Distance(vctMyPoint, vctEnemyPoint);

            bool bCollision = false; 

            // A curve-target shot hits once it has dropped to or below the target's y. Failing
            // that, it hits once it passes the target in its direction of travel: at or beyond the
            // target for an ally shooter moving right, at or before it otherwise.
            if (bIsCurveTarget)
            {
                bCollision = _projectile.ProjectileTM.position.y <= Target.Position.y;

                if(bCollision == false)
                {
                    if (_projectile.parentActor.m_bIsAlly)
                    {
                        bCollision = vctMyPoint.x >= vctEnemyPoint.x;
                    }
                    else
                    {
                        bCollision = vctMyPoint.x <= vctEnemyPoint.x;
                    }
                }
            }
            else
            {
                bCollision = (fMyRadius + Target.ColliderRadius()) >= fDist && true;
            }

            // The range flag latches. Once any target is within fAttackArea it stays true for the
            // rest of the scan.
            if (bCheckAttackRegion == false)
            {
                bCheckAttackRegion = fAttackArea >= fDist && true;
            }

            if (Target.IsCollisionDamageCheck())
            {
                // Contact is handled only while isIlseom equals -1. The first successful
                // CollisionProcess ends the scan at once, so later targets are not checked and the
                // movement and animation block below is skipped for this frame.
                if (isIlseom == -1)
                {
                    bool success = CollisionProcess(_projectile, bCollision, Target);
                    if (success == true)
                        return bCheckAttackRegion;
                }
            }
        }

        //혼동 맞추기에 대한 처리
        if (isChaos)
        {
            // Chaos lets the actor hit its own side, skipping itself. These actors never clamp
            // movement, and the damage gate checks this actor rather than the target.
            if (m_bIsAlly)
                cGetEnemyList = InGameLoader.m_cInGameMain.NowAllyList;
            else
                cGetEnemyList = InGameLoader.m_cInGameMain.NowEnemyList;

            for (int i = 0; i < cGetEnemyList.Count; i++)
            {
                if (cGetEnemyList[i] == null) continue;
                if (cGetEnemyList[i].Equals(this)) continue;  // 자신은 혼동에 안걸린다 

                ObjectActor Target = cGetEnemyList[i];
                if (!Target.gameObject.activeSelf || Target.healthPoint <= 0f) continue;

                Vector3 vctEnemyPosition = Target.m_tmObjectTransform.position;
                vctEnemyPoint.y = 0;
                vctEnemyPoint.x = vctEnemyPosition.x + Target.ColliderCenter();
                float fDist = Vector2.Distance(vctMyPoint, vctEnemyPoint);

                bool bCollision = (fMyRadius + Target.ColliderRadius()) >= fDist && true;

                if (IsCollisionDamageCheck())
                {
                    bool success = CollisionProcess(_projectile, bCollision, Target);
                    if (success == true)
                        return bCheckAttackRegion;
                }
            }
        }

        //투사체 일 경우에는 이동 처리나 하는 일이 없다
        if (_projectile != null) 
            return bCheckAttackRegion;

        if (bCheckAttackRegion == true)
        {
            // When an attack event is not allowed, the actor keeps its current animation and
            // m_bIsAttackMotion stays unchanged.
            if (IsAtkEventAble() == false)
            {
                return bCheckAttackRegion;
            }

			// In range, normal melee plays its attack unless knocked back. Berserk melee and
			// ranged actors idle in place instead, unless already in an attack motion or clip.
			// Setting m_bIsAttackMotion afterward stops that idle from replaying every frame.
			if (m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED){
                if (isChangeToRange == false)
                {
                    if (m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                    {
                        playAnimation(eANIMATIONCLIP.Attack_001);
                    }
                }
                else
                {
                    if (!m_bIsAttackMotion && m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                    {
                        playAnimation(eANIMATIONCLIP.Idle_001);
                    }
                } 
			}else{
                if (!m_bIsAttackMotion && m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                {
					playAnimation(eANIMATIONCLIP.Idle_001);
				}
			}
            m_bIsAttackMotion = true;
		}
		else
        {
            // With no valid opposing actor reached in the scan, the actor idles. Otherwise it
            // starts moving toward them, provided it is not already moving, can move, is not
            // mid-attack and is not knocked back.
            if (bIsCharFreeFront == true) 
			{
				playAnimation(eANIMATIONCLIP.Idle_001);
			}
			else
			{
                if (m_eCurrAnimeClip != eANIMATIONCLIP.Move)
                {
                    if (IsMoveAble() && !m_bIsAttackMotion && m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                    {
                        playAnimation(eANIMATIONCLIP.Move);
                    }
                }
			}
        }
        return bCheckAttackRegion;
	}

    /// <summary>
    /// Returns true only on a contact, which tells UpdateCollision to stop scanning. For melee,
    /// CollisionObject runs on this actor with the enemy as the colliding actor. For a projectile,
    /// it runs on the enemy with the projectile's parent as the colliding actor.
    /// </summary>
    public bool CollisionProcess(ObjectProjectile _projectile, bool _bCollision, ObjectActor _cEnemy)
    {
        if (_projectile == null)
        {// 근력일 때
            

            if (_bCollision)
            {
                #region 지속
                // The per-target stay entry is created on first contact and is keyed by the
                // enemy's ActorID, so actors with the same ID share one entry.
                if (!m_dicEnemyMeleeActor.ContainsKey(_cEnemy.ActorID))
                {
                    MeleeActorCollisionTimer Col = new MeleeActorCollisionTimer();
                    Col.m_cParentActor = this;
                    m_dicEnemyMeleeActor.Add(_cEnemy.ActorID, Col);
                }

                // Damage is applied only while the entry has not started. CollisionObject must run
                // before CollisionStay(true), because that call sets m_bCollisionStart and would
                // skip the hit. Later frames of the same contact only feed the stay timer.
                if (!m_dicEnemyMeleeActor[_cEnemy.ActorID].m_bCollisionStart)
                {
                    CollisionObject(_cEnemy, null);
                    // Knights and rogues query the MELEE_COLLISION special passive on first
                    // contact with a non-tower enemy.
                    if (m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.KNIGHT || m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.ROGUE)
                    {
                        //적에게 넉백 또는 순보 적용 - 기사, 도적
                        if (_cEnemy.m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
                        {
                            bool bIsApllyKnockback = SkillMgr.CheckSpecialPassive(eSPECIAL_PASSIVE_TYPE.MELEE_COLLISION);
                        }
                    }
                    // Under chaos, the enemy also processes the hit against this actor, so both
                    // sides run CollisionObject.
                    if (isChaos)
                    {
                        _cEnemy.CollisionObject(this, null);
                    }
                }
                CollisionStay(true, _cEnemy.ActorID);
                #endregion 
                    
                // Melee attackers switch to the attack clip on contact, but only if an attack
                // event is allowed and the clip is not already playing.
                if (IsAtkEventAble() == true && m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
                {
                    playAnimation(eANIMATIONCLIP.Attack_001);
                }

                return true;
            }
            else
            {
                #region 지속
                // No contact passes false, which ends a stay timer that has already started for
                // this enemy.
                CollisionStay(false, _cEnemy.ActorID);

                #endregion
            }
        }
        else
        {// 발사체 일 때
            // CollisionObject marks the projectile as spent and deactivates it, so later reports
            // for the same projectile return early there.
            if (_bCollision)
            {
                _cEnemy.CollisionObject(_projectile.parentActor, _projectile);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 월드보스전용입니다.
    /// </summary>
    public void UpdateWorldBossCollision(ObjectProjectile _projectile = null)
    {
        //일정시간이 지나지 않았다면 업데이트 수행을 하지 않는다.
        if (m_cFrameRateMgr.update(Time.deltaTime) == false)
            return;

        //기본정보가 없다면 충돌체크 수행을 하지 않는다.
        if (m_cTotalAbilityInfo == null)
            return;

        //캐릭터 생존상태 체크
        if (m_bIsDead == true)
            return;
        //소팅중이라면 한프레임 넘게 처리하지 않는다.
        if (m_bIsSort == true)
            return;

        if (_projectile == null)
        {
            if (getStats == eOBJECTACTORSTATS.KNOCKBACK)
                return;
        }

        // Runs only when the current game main is an InGameMainWorldBoss. Contacts are not damaged
        // here: the local actor sends ACT_COLLISION_STAY over TCP, and other actors call
        // HitProjectile for shots.
        InGameMainWorldBoss cWorldBoss = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
        if (cWorldBoss == null) return;

        Vector2 vctMyPoint = Vector2.zero;
        float fMyRadius = ColliderRadius();
        float fAttackArea = 0;

        // The melee factor here is 0.3 and there is no berserk branch. Example: ATTACK_DISTANCE 2
        // and speed 5 give 3.
        if (m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
            fAttackArea = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE) * (m_fCalcMoveSpd * 0.3f);  //근접의 경우 자신 이동속도에 따라서 공격 위치 변경
        else
            fAttackArea = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE);

        if (GlobalVariables.g_bSpecialDirectionTiming == true)
            fAttackArea = 0f;
        
        if (_projectile == null)
            vctMyPoint.x = m_tmObjectTransform.position.x + m_fColliderCenter;
        else
        {
            vctMyPoint.x = _projectile.ProjectileTM.position.x + _projectile.ColliderCenter();
            fMyRadius = _projectile.ColliderRadius();
        }

        List<ObjectActor> cGetEnemyList;

        if (m_bIsAlly == true)
            cGetEnemyList = InGameLoader.m_cInGameMain.NowEnemyList;
        else
            cGetEnemyList = InGameLoader.m_cInGameMain.NowAllyList;
        
        bool bCheckAttackRegion = false;
        bool bIsCharFreeFront = true;
        Vector2 vctEnemyPoint = Vector2.zero;
        // The limit is reset as in UpdateCollision. Here every active, living opposing actor can
        // clamp it, with no damage or movement gate.
        MAX_MOVEABLE_X = isInverse ? -InGameMainBase.DIST_BLOCK : InGameMainBase.DIST_BLOCK; //이동 거리 제한을 무한대로 함

        // Unlike UpdateCollision, targets are not filtered by IsCollisionDamageCheck.
        for (int i = 0; i < cGetEnemyList.Count; i++)
        {
            if (cGetEnemyList[i] == null) continue;

            ObjectActor Target = cGetEnemyList[i];
            if (!Target.gameObject.activeSelf || Target.healthPoint <= 0f) continue;

            //캐릭터 연달아 공격을 막기 위해(공격타이밍 동안에는 공격을 할 수 없게 한다.)
            bIsCharFreeFront = false;

            Vector3 vctEnemyPosition = Target.m_tmObjectTransform.position;
            vctEnemyPoint.y = 0;
            vctEnemyPoint.x = vctEnemyPosition.x + Target.ColliderCenter();
            float fDist = Vector2.Distance(vctMyPoint, vctEnemyPoint);

            // Contact means the two radii overlap along x. The looser fAttackArea test below only
            // decides whether the actor stops and attacks.
            bool bCheckAttackRegionStay = (fMyRadius + Target.ColliderRadius()) >= fDist && true;

            if (bCheckAttackRegion == false)
            {
                bCheckAttackRegion = fAttackArea >= fDist && true;
            }

            //세자매 반대방향으로 움직이면 멈추게 하기 위해 처리부분
            float fEnemyRadius = Target.ColliderRadius()*0.5f;
            if (isInverse == false)
            {//우리편이 오른쪽으로 움직인다면
                if (isInverse != Target.isInverse)
                {//상대편은 왼쪽에 존재
                    // Each enemy's x is pushed half its radius away from zero before the nearest is
                    // taken. Example: x 3 with radius 1 gives 3.5, and x -3 gives -3.5.
                    float fEnemyX = Target.m_tmObjectTransform.position.x + ((Target.m_tmObjectTransform.position.x < 0) ? -fEnemyRadius : fEnemyRadius);
                    // Keeps the smallest padded x, which is the nearest opposing actor ahead when
                    // moving right.
                    MAX_MOVEABLE_X = MAX_MOVEABLE_X > fEnemyX ? fEnemyX : MAX_MOVEABLE_X;
                }
                // The first melee contact ends the scan with the attack clip. A miss only forwards
                // false to the stay logic and the loop moves on.
                if (_projectile == null)
                {//근거리 일 때
                    if (bCheckAttackRegionStay)
                    {
                        #region 지속
                        // The target's timer entry is made on the first contact, as CollisionProcess makes it.
                        if (!m_dicEnemyMeleeActor.ContainsKey(Target.ActorID))
                            m_dicEnemyMeleeActor.Add(Target.ActorID, new MeleeActorCollisionTimer { m_cParentActor = this });
                        if(!m_dicEnemyMeleeActor[Target.ActorID].m_bCollisionStart)
                        {
                            // Only the locally controlled actor reports the contact over TCP, and
                            // only before its stay timer starts. Other actors just track stay
                            // state.
                            if (cWorldBoss.m_cMyActor.Equals(this))
                            {
                                //충돌 정보 체크
                                cWorldBoss.TCP_InGameSend(packet.header.Status.ACT_COLLISION_STAY, this, Target, _projectile == null);
                            }
                        }

                        CollisionStay(true, Target.ActorID);
                        #endregion

                        if (m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
                        {
                            playAnimation(eANIMATIONCLIP.Attack_001);
                        }

                        return;
                    }
                    else
                    {
                        #region 지속
                        CollisionStay(false, Target.ActorID);
                        #endregion
                    }
                }else
                {//총알 일 때
                    // A shot touching any opposing actor is reported or counted once, then
                    // deactivated, and the scan ends.
                    if (bCheckAttackRegionStay)
                    {
                        if (cWorldBoss.m_cMyActor.Equals(this))
                        {
                            //충돌 정보 체크
                            cWorldBoss.TCP_InGameSend(packet.header.Status.ACT_COLLISION_STAY, this, Target, _projectile == null);
                        }else
                        {
                            cWorldBoss.HitProjectile();
                        }

                        _projectile.gameObject.SetActive(false);
                        _projectile = null;
                        return;
                    }
                }

            }else
            {//우리편이 왼쪽으로 움직인다면
                // Mirror of the right-moving branch: the largest padded x is kept, since opposing
                // actors lie to the left.
                if (isInverse != Target.isInverse)
                {//상대편은 오른쪽에 존재
                    float fEnemyX = Target.m_tmObjectTransform.position.x + ((Target.m_tmObjectTransform.position.x < 0) ? -fEnemyRadius : fEnemyRadius);
                    // Keeps the largest padded x, which is the nearest opposing actor ahead when
                    // moving left.
                    MAX_MOVEABLE_X = MAX_MOVEABLE_X < fEnemyX ? fEnemyX : MAX_MOVEABLE_X;
                }
                if (_projectile == null)
                {//근거리 일 때
                    if (bCheckAttackRegionStay)
                    {
                        #region 지속
                        if (!m_dicEnemyMeleeActor.ContainsKey(Target.ActorID))
                            m_dicEnemyMeleeActor.Add(Target.ActorID, new MeleeActorCollisionTimer { m_cParentActor = this });
                        if (!m_dicEnemyMeleeActor[Target.ActorID].m_bCollisionStart)
                        {
                            if (cWorldBoss.m_cMyActor.Equals(this))
                            {
                                //충돌 정보 체크
                                cWorldBoss.TCP_InGameSend(packet.header.Status.ACT_COLLISION_STAY, this, Target, _projectile == null);
                            }
                        }

                        CollisionStay(true, Target.ActorID);
                        #endregion

                        if (m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
                        {
                            playAnimation(eANIMATIONCLIP.Attack_001);
                        }
                        return;
                    }
                    else
                    {
                        #region 지속
                        CollisionStay(false, Target.ActorID);

                        #endregion
                    }
                }else
                {//총알 일 때
                    if (bCheckAttackRegionStay)
                    {
                        if (cWorldBoss.m_cMyActor.Equals(this))
                        {
                            //충돌 정보 체크
                            cWorldBoss.TCP_InGameSend(packet.header.Status.ACT_COLLISION_STAY, this, Target, _projectile == null);
                        }else
                        {
                            cWorldBoss.HitProjectile();
                        }
                        _projectile.gameObject.SetActive(false);
                        _projectile = null;
                        return;
                    }
                }

            }
        }
        

        //투사체 일 경우에는 이동 처리나 하는 일이 없다
        if (_projectile != null) 
            return;

        // In range, stun, transformation, damage change, critical special moving, horror, or a
        // blocked front each return early. In those cases m_bIsAttackMotion is left untouched and
        // no clip changes.
        if (bCheckAttackRegion == true)
        {
            if (isStun)    // 상태 이상일때 정지함
                return;
            if (isChange)   // 변신일때 정지함
                return;
            if (isDamageChange) // 데미지 변경 스킬일때 정지함
                return;
            if (m_cSpecialMovingController != null)
                if (m_cSpecialMovingController.MovingType() == ENUM_MOVING_TYPE.CRITICAL)     // 크리티컬 방어 특수 이동일때 정지
                    return;
            if (isHorror)  // 혼란 상태일때 정지함
                return;
            if(m_bMoveableFreeFront == false) // 이동 가능 유무 체크
                return;

			// Melee plays its attack unless knocked back. Ranged actors idle in place unless they
			// are already attacking.
			if (m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED)
            {
                if (m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                {
                    playAnimation(eANIMATIONCLIP.Attack_001);
                }
			}
			else
            {
                if (!m_bIsAttackMotion && m_eCurrAnimeClip != eANIMATIONCLIP.Attack_001 && m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                {
					playAnimation(eANIMATIONCLIP.Idle_001);
				}
			}
            m_bIsAttackMotion = true;
		}
		else
        {
            // With no active, living opposing actor, the actor idles. Otherwise it moves forward
            // under the same conditions as in UpdateCollision.
            if (bIsCharFreeFront == true)
            {
				playAnimation(eANIMATIONCLIP.Idle_001);
            }
			else
			{
                if (m_eCurrAnimeClip != eANIMATIONCLIP.Move)
                {
                    if (IsMoveAble() && !m_bIsAttackMotion && m_eCurrAnimeClip != eANIMATIONCLIP.KnockBack)
                    {
                        playAnimation(eANIMATIONCLIP.Move);
                    }
                }
			}
        }
    }

    #endregion

	#region 충돌 체크
	/// <summary>
	/// 충돌체크 후 충돌된 결과를 사용
	/// </summary>
	/// <param name="_cColActor"></param>
	public void CollisionObject (ObjectActor _cColActor, ObjectProjectile _cProjectile)
	{
		// This actor takes the hit. _cColActor is the attacker, and for projectiles it is the
		// projectile's parent.
		if (m_bIsSort)  //보트가 초기화 되고 있다면 체크 하지 않는다
		{
			return;
		}

        // While a stay timer is active, melee hits on this actor are dropped. Projectile hits
        // still pass.
        if(_cProjectile == null && m_bIsTriggerStay) // 지속 타이머가 동작중이라면 근접 공격 충돌 하지 않는다
        {
            return;
        }

        // Damage fields are reset on each call so values from the previous hit cannot carry into
        // this one.
        m_fFinalDmg = 0f;
        m_fFinalMagicDmg = 0f;
		m_bIsBehindAttack = false;
		bool bIsCritical = false;
		
        if (_cColActor == null)  //충돌이 없다면 리턴(근접공격이 명중한 경우)
        {
            if (_cProjectile == null)  //발사체와의 충돌이 아니라면
            {
                return;
            }
        }

        // A projectile whose attacker is missing or dead is deactivated without dealing damage. A
        // melee call with no attacker already returned above.
        if (_cColActor == null || _cColActor.getStats == eOBJECTACTORSTATS.DEAD)
        {
            if (_cProjectile != null)
            {
                _cProjectile.gameObject.SetActive(false);
            }

            return;
        }

		if (_cProjectile == null)  // 리턴결과가 없다면
		{
			// When IsDamageAble declines, both damage values stay zero, and the dodge,
			// invincibility and updateDamage steps below still run.
			if (IsDamageAble (ref   _cColActor)) 
			{//회피일 경우는 이쪽으로 들어온다
                UpdateDamageCalculate(out bIsCritical, _cColActor);
            }
            else
            {
                m_fFinalDmg = 0f;
                m_fFinalMagicDmg = 0f;
            }
		}else
		{
            // A projectile with no parent returns before it is marked spent or deactivated.
            if (_cProjectile.parentActor == null) {                
                return;
            }

            // IsProjectileAlive makes each projectile single-use. The first hit flips it to false,
            // and any later call for the same projectile returns here.
            if (_cProjectile.IsProjectileAlive == false)   // 이미 발사체가 충돌한 상태면 다시 처리하지 않는다.
            {
                return;
            }else
            {
                // 충돌한 상태로 변경
                _cProjectile.IsProjectileAlive = false;
            }

            // Invincible or stealthed actors take zero base damage from projectiles.
            if (isInvincible == true || isStealth)  
            {   // 스킬 발사체는 앞에 정보 가져오는 함수를 해제하지 않았기 떄문에 데미지는 들어가지 않는다, 혹시 몰라 한번 더 체크한다.
                m_fFinalDmg = 0f;
                m_fFinalMagicDmg = 0f;
            }else
            {   //일반 공격 처리에 대한 데미지 처리
                UpdateDamageCalculate(out bIsCritical, _cColActor);
            }

            // 스킬 발사체 일 때
            if (_cProjectile.m_bIsSkill == true)
            {
                // Skill damage is added only when the hit is neither dodged nor critical. Buff and
                // debuff handling below still runs on a critical hit, but is skipped on a dodge.
                if (m_bIsDodge == false) // 공격 대상이 회피상태일 덴는 발사체 자신이 사라지는 처리만 하고 넘어간다
                {
                    if (!bIsCritical)
                    {
                        if (!isInvincible && !isStealth)
                        {   // 스킬 발사체는 앞에 정보 가져오는 함수를 해제하지 않았기 떄문에 데미지는 들어가지 않는다, 혹시 몰라 한번 더 체크한다.
                            //스킬에 대한 데미지 처리
                            float fSkillDamage = UpdateSkillDamageCalculate(_cColActor, _cProjectile.SkillInfo);
                        }
                        else
                        {
                            m_fFinalDmg = 0f;
                            m_fFinalMagicDmg = 0f;
                        }


                    }

                    if (_cProjectile.SkillInfo.isBuff_Debuff_PassiveSkill()) //디버프 활성
                    {
                        // The roll is a random integer reduced modulo 1000, which IsPassedProperty
                        // compares against the skill's property.
                        float fBuffDebuffChance = InGameLoader.m_cInGameMain.RandomGenerator().GetIntValue() % 1000f;
                        if (SkillInfo.IsPassedProperty(_cProjectile.SkillInfo, fBuffDebuffChance))
                        {
                            if (_cColActor != null && m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
                            {
                                // Each passing roll adds a new SkillBuffDeBuffPassive component,
                                // seeded with the shooter and the skill. Towers never receive one.
                                SkillBuffDeBuffPassive cBuffDeBuffSkill = gameObject.AddComponent<SkillBuffDeBuffPassive>();
                                if (cBuffDeBuffSkill != null)
                                {
                                    // 스킬 버프 디버프 될때는 데이터를 넘김
                                    ObjectActor cParentActor = _cProjectile.parentActor;
                                    SkillInfo cSkillInfo = _cProjectile.SkillInfo;
                                    cBuffDeBuffSkill.SetSkillBuffDeBuff(ref cParentActor, ref cSkillInfo);
                                }
                            }
                        }
                    }
                    else if (_cProjectile.SkillInfo.isSpecialPassive())
                    {
                        // Special-passive skills attach the component without a roll, with the
                        // same tower exclusion.
                        if (_cColActor != null && m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
                        {
                            SkillBuffDeBuffPassive cBuffDeBuffSkill = gameObject.AddComponent<SkillBuffDeBuffPassive>();
                            if (cBuffDeBuffSkill != null)
                            {
                                // 스킬 버프 디버프 될때는 데이터를 넘김
                                ObjectActor cParentActor = _cProjectile.parentActor;
                                SkillInfo cSkillInfo = _cProjectile.SkillInfo;
                                cBuffDeBuffSkill.SetSkillBuffDeBuff(ref cParentActor, ref cSkillInfo);
                            }
                        }
                    }
                }
            }

            // Deactivation happens here for every hit that gets this far, dodged or not.
            _cProjectile.gameObject.SetActive(false);
		}

		// A dodge clears physical damage and the critical flag but leaves magic damage as
		// computed.
		if (m_bIsDodge == true)
        {   	
            //회피한 경우 대미지 무시
            processDodge();
            m_bIsCritical = false;
            m_fFinalDmg = 0f;
		}
		
		// Physical and magic invincibility each zero only their own damage type.
		if (m_fFinalDmg > 0) 
		{
			if (isPhysicalInvincible == true) //무적값이 있으면 데미지 무시
			{
				m_fFinalDmg = 0f;
			} 
		}
		
		if (m_fFinalMagicDmg > 0) 
		{
			if (isMagicInvincible == true) //무적값이 있으면 데미지 무시
			{
				m_fFinalMagicDmg = 0f;
			} 
		}

        // The total is clamped at zero. Example: physical 30 and magic -5 give 25. The flag passed
        // last to updateDamage is false only for a tower hit that deals no damage.
        float fFinalDegree = Mathf.Max(0f, m_fFinalDmg + m_fFinalMagicDmg);        
        bool bIsDo = updateDamage(fFinalDegree,                                
                                        Mathf.Max(0f,m_fFinalAttrDmg),                                
                                        _cColActor, _cProjectile, false, null, 
                                            (fFinalDegree > 0) || (m_eHeroType != eACTOR_INGAME_TYPE.TOWER), true);
        
        //타워에 대한 예외 처리
        if (m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
		{//타워일 경우에만 데미지 없는 공격에 맞췄다고 깜빡거림 효과가 생김 
            // A tower blinks white on any hit with a known attacker. A non-ranged attacker also
            // gets a zero-damage updateDamage call on itself.
            if (_cColActor != null)
			{
				playActorBlink(Color.white);

                if(_cColActor.m_cCharInfo.m_eAttackType != COMMONTYPE.eATTACK.RANGED)
                    bIsDo = _cColActor.updateDamage(0f, 0f, null, null, false, null, false, false);
			}
        }

        // A ranged actor that is not using a skill and takes a melee-path hit plays its attack
        // clip with OnlyAnimation set. World raid bosses are excluded.
        if (m_bIsUseSkill == false)
        {   // 스킬 사용중이 아니면서 발사체가 아닌, 즉 발사체 맞을 때 무조건 원거리 유닛 공격 모션 ( 원거리 유닛 공격시 2타로 들어오는 것에 대한 처리)
            if (m_cCharInfo.m_eAttackType == COMMONTYPE.eATTACK.RANGED)
            {
                if (_cProjectile == null)
                {
                    if (m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
                    {
                        OnlyAnimation = true;
                        playAnimation(eANIMATIONCLIP.Attack_001);
                    }
                }
            }
        }


    }
    #endregion

    /// <summary>
    /// 지속 타이머 업데이트
    /// </summary>
    public void UpdateMeleeActorCollisionTimer()
    {
        // Only timers that have started are ticked. CheckStayCollision clears m_bIsTriggerStay
        // once no timer remains started.
        foreach (KeyValuePair<int, MeleeActorCollisionTimer> kvp in m_dicEnemyMeleeActor)
        {
            MeleeActorCollisionTimer tTimer = kvp.Value;
            if (tTimer.m_bCollisionStart)
            {
                tTimer.Update();
            }
        }
    }

    public void ChangeElement(eELEMENTTYPE _eType)
    {
        // Requesting the current element does nothing. Otherwise the base body effect is hidden,
        // the HP icon is updated, and any previous change effect is destroyed before
        // ChangeElementEffect starts.
        if (m_eElementType == _eType) return;

        if (m_gObjCH_BodyOriginEffect != null)
            m_gObjCH_BodyOriginEffect.SetActive(false);

        if (m_cHPPlane != null)
            m_cHPPlane.SetElementIcon(_eType);

        if(m_gObjCH_BodyChangeEffect != null)
        {
           Destroy(m_gObjCH_BodyChangeEffect);
        }

        StartCoroutine(ChangeElementEffect(_eType));
    }



    /// <summary>
    /// Reverses ChangeElement whatever the current element is: it shows the base body effect again,
    /// sets the icon, and destroys the change effect immediately.
    /// </summary>
    public void ResetElement(eELEMENTTYPE _eType)
    {
        if (m_gObjCH_BodyOriginEffect != null)
            m_gObjCH_BodyOriginEffect.SetActive(true);

        if (m_cHPPlane != null)
            m_cHPPlane.SetElementIcon(_eType);

        if (m_gObjCH_BodyChangeEffect != null)
        {
            DestroyImmediate(m_gObjCH_BodyChangeEffect);
        }
    }
}
