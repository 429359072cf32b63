/*
 * Extends ObjectActor with teardown, attack range checks, HP bar visibility, helper skill
 * cooldowns, the helper's timed exit, back-jump handling and revival. Revival runs in two steps.
 * RevivalActorValue restores flags, full health and the hero icon, and raises m_bRevivalDirection.
 * RevivalActorState then reactivates the object, restarts the wave, heals, updates collision and
 * clears that flag. TimeOutHelper starts a coroutine that moves the actor off to the left and then
 * marks it dead and inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ObjectActor : BaseObject {

    /// <summary>
    /// Releases the pool, restores material colors, stops and clears the move sound, and drops the
    /// moving controller and exception function references.
    /// </summary>
    public override void OnDestroy() {
        
        if (m_cGameObjectPool != null) {
            m_cGameObjectPool.OnDestroy();
        }

        ResetMaterial();

  if (m_asMoveSound != null) {
			m_asMoveSound.Pause();
			m_asMoveSound.clip = null;
		}

		if (m_cSpecialMovingController != null) {
			m_cSpecialMovingController = null;
		}

		if (m_cExceptionFunctions != null) {
			m_cExceptionFunctions = null;
		}
	}
  

  /// <summary>
  /// 공격 거리에 있는지 확인합니다.
  /// </summary>
  public bool IsAttackDistance()
  {
    // Dead or sorting actors are never reported as in range.
    if( m_bIsDead ) {
      return false;
    }

    if (m_bIsSort)
    {
      return false;
    }

    Vector2 vObjPos = Vector2.zero;
    float fEnemyActorAttackDist = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE); // 이 몬스터의 사거리

    // Only X positions count, because both points keep Y at zero, so the distance is the
    // horizontal gap between collider centers. For example, a range of 3 with its own center at 5
    // and an enemy center at 7.5 gives a gap of 2.5, so the check returns true.
    vObjPos.x = (m_tmObjectTransform.position.x + m_fColliderCenter);

		List<ObjectActor> _cObjList = null;
		if( m_bIsAlly )
			_cObjList = InGameLoader.m_cInGameMain.NowEnemyList;
		else
			_cObjList = InGameLoader.m_cInGameMain.NowAllyList;

		// 서로 마주보고 있는 캐릭터가 서로에게 DIE 메세지를 보내 서로 공격하지 않는다는 버그 해결
		bool bIsCollision = false;
		Vector2 vObjColPos = Vector2.zero;
    // Allies scan the enemy list and enemies scan the ally list. Null, inactive or zero-health
    // actors are skipped, and the first one within range ends the search.
    for( int i = 0; i < _cObjList.Count; i++ ) {
      ObjectActor _cObj = _cObjList[i];

			if( _cObj == null ) {
        continue;
      }

      if( !_cObj.gameObject.activeSelf ) {
				continue;
			}

			if( _cObj.healthPoint <= 0 )
				continue;

      Vector3 vObj = _cObj.Position;
      vObjColPos.y = 0;
      vObjColPos.x = vObj.x + _cObj.ColliderCenter();


			float fDist_ObjColPos = Vector2.Distance(vObjPos, vObjColPos);

			// 조건 추가
			if ( !bIsCollision ) {
				bIsCollision = (fEnemyActorAttackDist >= fDist_ObjColPos) && true;
			}

      if( bIsCollision ) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// 액터의 HP, 조건 적용시 ProgressBar를 보여줍니다
  /// </summary>
  /// <param name="_bShow">ShowBar</param>
  public void SetShowBarObjects( bool _bShow ) {
    if( _bShow ) {
      if( m_cHPPlane != null ) {
        m_cHPPlane.gameObject.transform.localPosition = Vector3.zero;
      }

      if( m_cConditionProgressPlane != null ) {
        if( m_cConditionProgressPlane.IsStart )
          m_cConditionProgressPlane.gameObject.transform.localPosition = Vector3.zero;
      }
    }
    else {
      // Hiding moves the bars 1000 units up rather than deactivating them. The condition bar moves
      // only while its IsStart is set.
      if( m_cHPPlane != null ) {
        m_cHPPlane.gameObject.transform.localPosition = Vector3.up * 1000;
      }

      if( m_cConditionProgressPlane != null ) {
        if( m_cConditionProgressPlane.IsStart )
          m_cConditionProgressPlane.gameObject.transform.localPosition = Vector3.up * 1000;
      }
    }
  }

  public void ResetMaterial() {

    if( m_mrs == null ) {
      return;
    }

    for( int i = 0; i < m_mrs.Length; i++ ) {

      if( m_mrs[i] == null ) {
        continue;
      }

      if( m_mrs[i].material == null ) {
        continue;
      }
      // Each renderer's material color goes back to m_colOrigin, and null renderers or materials
      // are skipped.
      m_mrs[i].material.color = m_colOrigin;
    }
  }

  /// <summary>
  /// 헬퍼버프전용 스킬쿨타임시킴
  /// </summary>
  public bool MakeHelperSkillCoolTime() {

    if( m_cObjectActorSkillMgr == null ) {
      return false;
    }

    if( m_cObjectActorSkillMgr.m_listSkill == null) {
      return false;
    }

    // The first non-passive skill found resets the first cooldown of every skill in the list,
    // passive ones included, and returns true. A list holding only passive skills returns false.
    for( int i = 0; i < m_cObjectActorSkillMgr.m_listSkill.Count; i++ ) {
      if( m_cObjectActorSkillMgr.m_listSkill[i].m_cSkillInfo.isPassiveSkill() ) {
        continue;
      }

      for (int j = 0; j< m_cObjectActorSkillMgr.m_listSkill.Count; j++)
            {
                m_cObjectActorSkillMgr.m_listSkill[j].ResetFirstCoolTime();
            }

            return true;
    }

    return false;
  }

  public void TimeOutHelper() {
    
    m_bIsEmployedOut = true;
    // 이펙트 활성화
    GameObject _cBreakAwayEffect = null;
    _cBreakAwayEffect = Common.Util.getFindChild( this.gameObject, "STR_EFFECT_ASTRAL_BREAK_AWAY", false );
		if( _cBreakAwayEffect != null ) {
			_cBreakAwayEffect.SetActive( true );
		}
    StartCoroutine( ObjectActorOutLeft() );
  }

   IEnumerator ObjectActorOutLeft() {
    float endX = -20f;
    float speed = 10f;
    startWaveMove( speed, endX, true );
    objectInverse( false, true );

    // Each frame updateSortMove advances the actor, and the loop ends only when its X position
    // equals -20 exactly.
    while( !m_tmObjectTransform.position.x.Equals( endX ) ) {
      updateSortMove();
      yield return null;
    }

    // Once the exit move ends, the helper counts as dead and is hidden.
    m_bIsDead = true;
    gameObject.SetActive( false );
  }

  protected void animeBackJumpStart() {
    // 애니메이션 클립에서 SetBackJump_Type2이벤트 볼륨조절을 할만한 이벤트가 없어서 이곳에서 사운드 볼륨 조절을 합니다.
    sAudioManager.getInstance().SkillActiveSoundPlay((int)m_cCharInfo.m_eClassType, "STR_BACKJUMP");

	m_cSpecialMovingController.SetMovingType( ENUM_MOVING_TYPE.BACK_JUMP_SKILL );
    
    m_bAtkStart = false;
    m_bIsAttackMotion = false;

		// Only the Back_Jump_Arrow clip schedules MovingReset, which sets the moving type back to
		// NONE after two seconds if the controller still exists.
		if( m_eCurrAnimeClip == eANIMATIONCLIP.Back_Jump_Arrow ) {
			StartCoroutine( MovingReset() );
		}
	}

  IEnumerator MovingReset() {
		yield return new WaitForSeconds( 2.0f );
		if( m_cSpecialMovingController != null ) {
			m_cSpecialMovingController.SetMovingType( ENUM_MOVING_TYPE.NONE );
		}
	}

	public void RevivalActorValue() {

		
		// 값 되돌려줌
		m_bIsDeadPlayAni = false;
    IsDead = false;
    m_bSpecialSkillMotion_Ing = false;
    isAttackMotion = false;
    m_eStats = eOBJECTACTORSTATS.UNKNOWN;
    CurrAnimeClip = eANIMATIONCLIP.UNKNOWN;
    ResetMaterial();
    // Health is refilled to full, and the hero icon shows full HP out of full HP.
    InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, fullHealthPoint);

		m_bRevivalDirection = true;

    if ( m_cHPPlane != null )
    {
      m_cHPPlane.gameObject.SetActive(true);
    }

    InGameLoader.m_cInGameMain.m_cHeroIconList.SetHeroHP(m_nUIIconIndex, (int)fullHealthPoint, (int)fullHealthPoint);
    InGameLoader.m_cInGameMain.m_cHeroIconList.SetHeroSprite(m_nFormation, ref m_cInvenHeroInfo);
  }

  public void RevivalActorState()
  {
		
    this.gameObject.SetActive(true);
		CurrAnimeClip = eANIMATIONCLIP.UNKNOWN;

    PlayUnusualConditionAnimation(false, false);

    ActorWaveStart();
    ActorWaveHeal();

    bool _isCollision = UpdateCollision( null, false );
    InGameLoader.m_cInGameMain.SetDeadSkillIcon(m_nFormation, false);

		// m_bRevivalDirection, raised in RevivalActorValue, is cleared only after the actor is
		// active, healed and its collision updated.
		m_bRevivalDirection = false;
	}
}
