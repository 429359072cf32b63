/*
 * Runs the actor's per-frame tint blink and timed horizontal slides, and routes animation requests
 * through guards that set the clip's speed, layer and dust effect from the actor type and move
 * speed. It also flips the actor and its effect body to face a side, and rebuilds total stats from
 * base, equipment and buff layers. Skills are added to a lazily created skill manager and started
 * by UID. Skill animations are chosen by matching a resource name against the clip enum, and they
 * may set a one-shot flag that the next playAnimation call consumes.
 */
using System;
using UnityEngine;
using TORRALOR;

public partial class ObjectActor : BaseObject
{
	/// <summary>
	/// Tints every mesh renderer with a sine pulse. The timer goes up by deltaTime × timeScale × 5
	/// and wraps at 1, so the sine only covers 0 to about 0.84. At time 0.5 with a blink red of 1,
	/// red = 0.5 + 0.5 × 0.479 ≈ 0.74. After CNT_BLINK × 2 wraps, the blink stops and the original
	/// colour is restored.
	/// </summary>
	protected virtual void updateActorColorBlink()
	{
		// All three guards leave the timer and count unchanged, so an interrupted blink picks up
		// where it stopped.
		if(!m_bIsBlink) return;
		
		if(m_material == null)
			return;
		
		if(m_mrs == null)
			return;
		
		Color vct = Color.white;
		Color color = m_material.color;
		
		m_fBlinkElapseTime += Time.deltaTime * Time.timeScale * 5.0f;
		float fSin = Mathf.Sin(m_fBlinkElapseTime);
		
		vct.r = 0.5f + (m_colBlinkColor.r - 0.5f) * fSin;
		vct.g = 0.5f + (m_colBlinkColor.g - 0.5f) * fSin;
		vct.b = 0.5f + (m_colBlinkColor.b - 0.5f) * fSin;
		
		if(m_fBlinkElapseTime >= 1.0f) {
			m_fBlinkElapseTime = 0.0f;
			// The count rises once per wrap. Both the count and the flag reset here, so the next
			// blink starts from zero.
			if(++m_nBlinkCount >= CNT_BLINK * 2) {
				m_bIsBlink = false;
				m_nBlinkCount = 0;
				vct = m_colOrigin;
			}
		}
		
		color = vct;
		
		for(int n1Loop = 0; n1Loop < m_mrs.Length; n1Loop++) {
			if(m_mrs[n1Loop] == null) continue;
			if(m_mrs[n1Loop].material == null) continue;
			// Renderer.material gives each renderer its own material instance, so the tint stays
			// on this actor only.
			m_mrs[n1Loop].material.color = color;
		}
	}

//======================================================================================================
	public void startSortMove(float _fMovingTime, float _fFinalPosX)
	{
		// Faces the actor toward its side and hides the dust before the slide begins;
		// updateSortMove moves it each frame from here.
		objectInverse(m_bIsAlly);
		showMoveDust(false);
		
		m_fSortTime = _fMovingTime;
		m_fDefualtSortPosX = _fFinalPosX;
		
		m_bIsSort = true;
		m_fSortElapsedTime = 0.0f;
		
		// The start x is captured now, so a slide started mid-move runs from the current spot and
		// not from an earlier target.
		m_fOriginSortPosX = m_tmObjectTransform.position.x;
	}

	public void startWaveMove(float _fMovingTime, float _fFinalPosX, bool _bMoveAni = true)
	{
		objectInverse(m_bIsAlly);
		
		Vector3 pos = m_tmObjectTransform.position;
		// The float comparison is exact, so an actor off the target by any amount takes the move
		// branch.
		if(pos.x.Equals(_fFinalPosX)) {
			playAnimation(eANIMATIONCLIP.Idle_001);
		}
		else if(_bMoveAni) {
			// The Move clip is forced to restart at fixed speed 1.3, marked as a Unity speed so
			// the move-speed scaling in playAnimation is skipped.
			playAnimation(eANIMATIONCLIP.Move, 1.3f, true, true);
			showMoveDust(true);
		}
		else {
			playAnimation(eANIMATIONCLIP.Idle_001);
		}
		
		
		if(!pos.x.Equals(_fFinalPosX) && _bMoveAni)
			playAnimation(eANIMATIONCLIP.Move);
		// Clears the remembered overlapping actor so a stale contact does not stall the new move.
		m_bIsTriggerStay = false;
		m_cStayActor = null;
		
		m_fSortTime = _fMovingTime;
		m_fDefualtSortPosX = _fFinalPosX;
		
		m_fOriginSortPosX = m_tmObjectTransform.position.x;
		
		m_bIsSort = true;
		m_fSortElapsedTime = 0.0f;
	}
	
	public bool finishedWaveMove()
	{
		return false;
	}
	
	/// <summary>
	/// Slides x linearly from the captured origin to the target over m_fSortTime and snaps to the
	/// target at the end. If m_fSortTime is 0, the first frame reaches the end branch, so no
	/// division by zero happens.
	/// </summary>
	public void updateSortMove()
	{
		if(!m_bIsSort)
			return;
			
		m_fSortElapsedTime += Time.deltaTime * Time.timeScale;
		if(m_fSortElapsedTime >= m_fSortTime) {
			m_fSortElapsedTime = m_fSortTime;
			
			m_tmObjectTransform.position = new Vector3(m_fDefualtSortPosX, m_tmObjectTransform.position.y, m_tmObjectTransform.position.z);
		
			m_bIsSort = false;
			
			// A gathering move ends in idle and reapplies the current facing.
			if(m_bStartCongregate) {
				m_bStartCongregate = false;
				playAnimation(eANIMATIONCLIP.Idle_001);
				if(isInverse) objectInverse(isInverse);
			}
		}//if(m_fSortElapsedTime >= m_fSortTime)
		else {
			//시간값을 pos로 계산하는것입니다. 일정 시간 비율로 위치 계산치를 돌릴 수 있습니다.--------
			float fResultPosX = Mathf.Lerp(m_fOriginSortPosX, m_fDefualtSortPosX, m_fSortElapsedTime / m_fSortTime);
			
			m_tmObjectTransform.position = new Vector3(fResultPosX, m_tmObjectTransform.position.y, m_tmObjectTransform.position.z);
		}//if(m_fSortElapsedTime >= m_fSortTime) else
		
		// Refreshed every frame of the slide so the HP plane follows the moving actor.
		updateHPBar();
	}
	
	public virtual void updateHPBar()
	{
		if(m_cHPPlane != null) {
			// Passes the current-to-total HP ratio; 300 of 1200 gives 0.25.
			m_cHPPlane.SetHp( m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT) / m_cTotalAbilityInfo.m_fTotalHealthPoint );
		}
	}
	
	public virtual void UpdateDeadAlpha(){}
	public virtual void StartDeadDirection(){}

	public override bool playAnimation(eANIMATIONCLIP _eAnimeClip, float _fAnimeSpd, bool _bIsUnityAnimeSpd = false, bool _bIsOverlap = false)
	{
		// The guards run in order: blocked situations fail, then a repeat of the current clip
		// returns true without restarting unless overlap or the skill flag is set, then a Dead
		// clip locks out every later request.
		if(IsSpecialSituation(_eAnimeClip)) return false;
		
			if(m_eCurrAnimeClip == _eAnimeClip && !_bIsOverlap && !m_bSkillAnimation) {
				return true;
			}
	
		if(m_eCurrAnimeClip == eANIMATIONCLIP.Dead) {
			return true;
		}

//================================================================================
		
		if(base.playAnimation(_eAnimeClip, _fAnimeSpd, _bIsOverlap)) {
			//유니티 애니메이팅 출력용
			string strClipName = StringsManager.GetAnimationString(_eAnimeClip);
			AnimationClip cClip = gameObject.animation.GetClip(strClipName);
			
			if(cClip != null) {
				// The previous clip is recorded only when the clip being started loops, so
				// one-shot clips do not overwrite it.
				if(gameObject.animation[strClipName].wrapMode == WrapMode.Loop)
					m_ePrevAnimeClip = m_eCurrAnimeClip;
				m_eCurrAnimeClip = _eAnimeClip;
				
				if(m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS && !_bIsUnityAnimeSpd) {
					_fAnimeSpd *= 1.0f;
				}
				
					
				if(m_eCurrAnimeClip == eANIMATIONCLIP.Move && m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS && !_bIsUnityAnimeSpd) {
					// Walk playback follows stat speed: MOVE_SPEED 100 gives m_fCalcMoveSpd 1.0
					// and a factor of 0.5.
					_fAnimeSpd *= m_fCalcMoveSpd * 0.5f;
				}
				
				//먼지이펙트
				showMoveDust(m_eCurrAnimeClip == eANIMATIONCLIP.Move);
				
				PlayObjectAnimation(strClipName, _fAnimeSpd, m_fCalcMoveSpd);
				
				if(m_eHeroType == eACTOR_INGAME_TYPE.MONSTER && m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
					// For raid-boss monsters, skill clips go on layer 1 so they play over
					// base-layer loops.
					if(m_bSkillAnimation)
						gameObject.animation[strClipName].layer = 1;
					else
						gameObject.animation[strClipName].layer = 0;
				}
					
				// The skill flag is consumed here, so it affects only the first playAnimation call
				// after SetSkillAnimation sets it.
				m_bSkillAnimation = false;
				
				if(m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_001 || m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_002) {
					// Only heroes are marked as being in a special skill motion.
					if(m_eHeroType == eACTOR_INGAME_TYPE.HERO)
						m_bSpecialSkillMotion_Ing = true;
				}
					
				return true;
			}
		}
		
		return false;
	}
	
	public void RefreshAnimationSpd()
	{
		// Move speed is kept as a fraction: 150 becomes 1.5. A CRITICAL special move forces 0,
		// which the 0.02 floor turns into 0.0002.
		float fMoveSpd = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MOVE_SPEED);
		if(m_cSpecialMovingController != null) {
			if(m_cSpecialMovingController.MovingType() == ENUM_MOVING_TYPE.CRITICAL)
				fMoveSpd = 0;
		}
		m_fCalcMoveSpd = Mathf.Max(0.02f, fMoveSpd) * 0.01f;
		
		// The cached speed is always updated, but the clip's speed is rewritten only while
		// walking.
		if(m_eCurrAnimeClip != eANIMATIONCLIP.Move) return;
		
		float fSpd = 1.0f;
		if(m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS) {
			fSpd *= 0.4f;
		}
		
		if(m_eCurrAnimeClip == eANIMATIONCLIP.Move && m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
			fSpd *= m_fCalcMoveSpd * 0.5f;
		}
		// A normal actor at speed 100 with offset 1 gets 1 × 1.0 × 0.5 = 0.5. A chapter boss is
		// first scaled by 0.4.
		gameObject.animation[StringsManager.GetAnimationString(m_eCurrAnimeClip)].speed = fSpd * m_fSkillAnimationOffset;
	}
	
	protected virtual void PlayObjectAnimation(string _strClipName, float _fAnimSpd, float _fCalcMoveSpd) {}
	
	public void adjustHealthPoint(float _fAdjustHP)
	{
		// A negative value deals damage. The result is capped at total HP but has no lower bound
		// here.
		m_cTotalAbilityInfo.addStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, _fAdjustHP);
		
		float fMaxHP = m_cTotalAbilityInfo.m_fTotalHealthPoint;
		if(m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT) > fMaxHP) {
			m_cTotalAbilityInfo.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, fMaxHP);
		}
	}

//======================================================================================================
	public override void objectInverse(bool _bIsInverse, bool _bIsCollisionInverse = true)
	{
		// The base class receives the negated flag.
		base.objectInverse(!_bIsInverse);
		
		//이펙트 반전을 시킨다.
		if(m_gObjEffectBody) {
			if(m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)  {
				if(m_cCharInfo != null && m_cCharInfo.m_eClassType != COMMONTYPE.eCLASS.GILGAMESH) {
					if(m_eActorType != eOBJECTACTOR_TYPE.eORDEAL_SEA_BOSS) {
						Transform tmTemp = m_gObjEffectBody.transform;
						// Rotation is reset first so repeated calls do not stack rotations.
						tmTemp.localRotation = Quaternion.identity;
						if(isInverse) {
							tmTemp.Rotate(0.0f, 0.0f, 180.0f);
							Vector3 immm = tmTemp.localScale;
							// When inverted, the body turns 180° on Z and every scale axis goes
							// negative. Otherwise it turns 180° on Y and every axis goes positive.
							tmTemp.localScale = new Vector3(-1.0f * Mathf.Abs(immm.x), -1.0f * Mathf.Abs(immm.y), -1.0f * Mathf.Abs(immm.z));
						}
						else {
							tmTemp.Rotate(0.0f, 180.0f, 0.0f);
							Vector3 immm = tmTemp.localScale;
							tmTemp.localScale = new Vector3(1.0f * Mathf.Abs(immm.x), 1.0f * Mathf.Abs(immm.y), 1.0f * Mathf.Abs(immm.z));
						}
					}//if(m_eActorType != eOBJECTACTOR_TYPE.eORDEAL_SEA_BOSS)
				}//if(m_cCharInfo != null && m_cCharInfo.m_eClassType != COMMONTYPE.eCLASS.GILGAMESH)
			}//if(m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
		}
		
		// The movement limit takes the sign of the facing.
		MAX_MOVEABLE_X = (isInverse) ? -InGameMainBase.DIST_BLOCK : InGameMainBase.DIST_BLOCK;

		// Dust is refreshed so it matches the new facing.
		showMoveDust(m_eCurrAnimeClip == eANIMATIONCLIP.Move );
	}
	
	public void CollisionInverse(bool _bSet)
	{
		// Both branches exchange the two bounds, so each call swaps them whatever _bSet is, and
		// two calls restore them.
		if(_bSet) {
			float fTemp = m_fColliderFrontBound;
			m_fColliderFrontBound = m_fColliderBackBound;
			m_fColliderBackBound = fTemp;
		}
		else {
			float fTemp = m_fColliderBackBound;
			m_fColliderBackBound = m_fColliderFrontBound;
			m_fColliderFrontBound = fTemp;
		}
	}
	
	public void HP_PlaneInverse(bool _bSet)
	{
		if(m_cHPPlane != null) m_cHPPlane.Inverse(_bSet);
	}
	
	public GameObject getGameObject()
	{
		return gameObject;
	}
	
	public void AddSkill(ref SkillInfo _cSkillInfo, int _nIdx = 0)
	{
		if(m_cObjectActorSkillMgr == null) m_cObjectActorSkillMgr = new ObjectActorSkillManager(this);
		// `this` cannot be passed by ref, so a local copy of the reference is passed.
		ObjectActor cActor = this;
		m_cObjectActorSkillMgr.AddSkill(ref cActor, ref _cSkillInfo, _nIdx);
	}
	
	public void BattleStoryAddSkill(ref SkillInfo _cSkillInfo, int _nIdx = 0)
	{
		if(m_cObjectActorSkillMgr == null) m_cObjectActorSkillMgr = new ObjectActorSkillManager(this);
		ObjectActor cActor = this;
		m_cObjectActorSkillMgr.AddSkill(ref cActor, ref _cSkillInfo, _nIdx);
	}
	
	public void AddMonsterSkillList(int _nUID, int _nLevel)
	{
		if(m_cObjectActorSkillMgr == null) m_cObjectActorSkillMgr = new ObjectActorSkillManager(this);
		
		SkillInfo sSkillInfo = new SkillInfo();
		// Works on the Clone() result, not the static table entry, before changing its buff,
		// cooldown and level.
		sSkillInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(eSTATICDATA_TYPE.eSTATICDATA_MONSTERSKILL, _nUID);
		sSkillInfo = sSkillInfo.Clone();
		
		// A monster buff is attached only when the skill names a buff UID and has none yet.
		if(sSkillInfo.m_nBuffUID > 0 && sSkillInfo.m_cBuffInfo == null) {
			BuffInfo sbuffinfo = ManagerBase<SkillManager>.getInstance().getItem<BuffInfo>(eSTATICDATA_TYPE.eSTATICDATA_MONSTERBUFF, sSkillInfo.m_nBuffUID);
			sSkillInfo.m_cBuffInfo = sbuffinfo.Clone();
		}
		
		sSkillInfo.m_fSkillCoolDown_Per = SkillInfo.GetSkillCoolPer(m_cTotalAbilityInfo);
		// A level of 0 or less becomes 1.
		sSkillInfo.SetSkillLevel((short)Mathf.Max(1, _nLevel));
		
		ObjectActor cActor = this;
		m_cObjectActorSkillMgr.AddSkill(ref cActor, ref sSkillInfo);
	}
	
	//어빌리티를 새로 갱신한다. 기본능력치랑 옵션능력치를 합친다.
	public void refreshTotalAbillity(bool _bInitTotalAbility = true)
	{
		// Order matters: init, then set base options, then add layers, then convert. Heroes alone
		// add equipment stats. m_cCharInfo must be set for the final conversion.
		m_cTotalAbilityInfo.init(_bInitTotalAbility);
		
		if(m_eHeroType == eACTOR_INGAME_TYPE.HERO) {
			m_cTotalAbilityInfo.setOptionAbillity(m_cAbillityInfo, _bInitTotalAbility);
			m_cTotalAbilityInfo.addHeroEquipItemAbillity(m_cInvenHeroInfo, _bInitTotalAbility);
			m_cTotalAbilityInfo.addOptionAbillity(m_cBuffAbillityInfo, _bInitTotalAbility, true);
		}
		else {
			m_cTotalAbilityInfo.setOptionAbillity(m_cAbillityInfo, _bInitTotalAbility);
			m_cTotalAbilityInfo.addOptionAbillity(m_cBuffAbillityInfo, _bInitTotalAbility, true);
		}

		m_cTotalAbilityInfo.ConvertInGameAbillity(m_cCharInfo.m_eClassType, _bInitTotalAbility);
	}
	
	public void setBuffComplete(AbillityInfo _cAbillityInfo, bool _bInitTotalAbility = true)
	{
		// When not reinitialising, a buff whose stats are all zero is skipped and causes no
		// refresh.
		bool bExecute = _bInitTotalAbility;
		if(!bExecute) {
			TorraLorFloat[] fStatTemp = _cAbillityInfo.m_arrStats;
			for(int i = 0; i < fStatTemp.Length; i++) {
				if(fStatTemp[i].get() != 0.0f) {
					bExecute = true;
					break;
				}
			}
		}
		
		if(bExecute) {
			m_cBuffAbillityInfo.addOptionAbillity(_cAbillityInfo, true, false);
			refreshTotalAbillity(_bInitTotalAbility);
		}
	}
	
	public float getInGameFinalPower()
	{
		// Random.Range on floats includes both ends, and the result is floored. With min 10 and
		// max 15 the result is 10 to 15, and 15 only when the roll hits max exactly.
		return Mathf.Floor(
			UnityEngine.Random.Range(
				m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN), 
				m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX)
				)
			);
	}
	
	public float getInGameFinalMagicPower()
	{
		return Mathf.Floor(
			UnityEngine.Random.Range(
				m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN), 
				m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX)
				)
			);
	}

	private float GetAttResist(eELEMENTTYPE _eAttribe) 
	{
		switch(_eAttribe)
		{
		case eELEMENTTYPE.Wind:
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.WIND_RESIST);
		case eELEMENTTYPE.Water: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.WATER_RESIST);
		case eELEMENTTYPE.Tree: 
			// Tree maps to the earth stats, here and below.
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.EARTH_RESIST);
		case eELEMENTTYPE.Fire: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.FIRE_RESIST);
		case eELEMENTTYPE.Light: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.LIGHT_RESIST);
		case eELEMENTTYPE.Dark: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.DARK_RESIST);
		default:
			return 0f;
		}
	}
	
	/// <summary>
	/// Returns the element power stats, not resistances.
	/// </summary>
	public float getAttResistPower(eELEMENTTYPE _cAttrType)
	{
		switch(_cAttrType)
		{
		case eELEMENTTYPE.Wind:
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.WIND_POWER);
		case eELEMENTTYPE.Water: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.WATER_POWER);
		case eELEMENTTYPE.Tree: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.EARTH_POWER);
		case eELEMENTTYPE.Fire: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.FIRE_POWER);
		case eELEMENTTYPE.Light: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.LIGHT_POWER);
		case eELEMENTTYPE.Dark: 
			return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.DARK_POWER);
		default:
			return 0f;
		}
	}

//======================================================================================================
	public void AddAISkill(AIPatternInfo cAIPatternInfo)
	{
		// Only the first pattern installs an AI component; once it exists, later calls do nothing.
		if(cAIPatternInfo != null) {
			if(m_cAIProcessManager == null) {
				m_cAIProcessManager = gameObject.AddComponent<AIProcessManager>();
				m_cAIProcessManager.SetAI_UID(cAIPatternInfo);
			}
		}
	}
	
	public void SetAutoSkill(bool _bState, bool _bButtonEvent)
	{
		// Before any skill is added there is no manager, and the call does nothing.
		if(m_cObjectActorSkillMgr == null)
			return;
			
		m_cObjectActorSkillMgr.SetAutoSkill(_bState, _bButtonEvent);
	}
	
	public void OnSkillUID(int _nUID, short _shSkillLv)
	{
		SkillObject cSkillObject = GetSkill(_nUID, _shSkillLv);
		if(cSkillObject != null) {
			cSkillObject.SetActiveSkillStart();
		}
	}
	
	public void OnSkillUIDFromAI(int _nUID, short _shSkillLv)
	{
		SkillObject cSkillObject = GetSkill(_nUID, _shSkillLv);
		if(cSkillObject != null) {
			cSkillObject.AISkillStart();
		}
	}
	
	/// <summary>
	/// The first skill matching both UID and level is returned. Dead actors and actors without
	/// skills get null.
	/// </summary>
	public SkillObject GetSkill(int _nUID, short _shLevel = 1)
	{
		if( getStats == eOBJECTACTORSTATS.DEAD ) 	return null;
		if( m_cObjectActorSkillMgr == null ) 		return null;
		
		if(m_cObjectActorSkillMgr.m_listSkill == null)
			return null;
		
		for(int nIdx = 0; nIdx < m_cObjectActorSkillMgr.m_listSkill.Count; ++nIdx) {
			SkillObject sSkillObj = m_cObjectActorSkillMgr.m_listSkill[nIdx];
			if(sSkillObj.m_cSkillInfo.m_nUID == _nUID && sSkillObj.m_cSkillInfo.m_shLevel == _shLevel)
				return sSkillObj;
		}
		
		return null;
	}
	
	//액티브가 발동 될 스킬 인덱스
	public bool OnSkill(int _nIndex)
	{
		if( getStats == eOBJECTACTORSTATS.DEAD ) 	return false;
		if( m_cObjectActorSkillMgr == null ) 		return false;
		
		if(m_cObjectActorSkillMgr.m_listSkill == null)
			return false;
		
		for(int nIdx = 0; nIdx < m_cObjectActorSkillMgr.m_listSkill.Count; ++nIdx) {
			if(m_cObjectActorSkillMgr.m_listSkill[nIdx].m_cSkillInfo.m_nUID == _nIndex) {
				//인게임을 전장의 신으로 시작하면 지옥만큼 서버통신 하게생김 그래서 스킬들 전체 초기화후 스킬 액티브 해준다
				for(int u = 0; u < m_cObjectActorSkillMgr.m_listSkill.Count; ++u) {
					// Every skill is made ready and enabled before the chosen one starts.
					m_cObjectActorSkillMgr.m_listSkill[u].m_bFirstCoolTime = false;
					m_cObjectActorSkillMgr.m_listSkill[u].SkillEnable = true;
				}
				m_bEquipSkillPlaying = true;
				m_cObjectActorSkillMgr.m_listSkill[nIdx].SetActiveSkillStart();
				return true;
			}
		}
		
		return false;
	}
	
	public void SetCastAnimation(ref SkillInfo _cSkillInfo)
	{
		string strAni = "";
		strAni = _cSkillInfo.getResPath((int)eSKILLINFO_RES_PATH.eSKILLINFO_RES_PATH_OBJECT_ANI);
		if(strAni == null) return;
		
		// Scans the clip enum downward from Crash2_001, so the highest-valued clip whose name
		// matches wins. With no match, nothing plays.
		for(int i = (int)eANIMATIONCLIP.Crash2_001; i >= 0; --i)
		{
			if(strAni.Equals(StringsManager.GetAnimationString((eANIMATIONCLIP)i))) {
				playAnimation((eANIMATIONCLIP)i);
				this.NowSkillDirection = true;
				return;
			}
		}
	}

    public bool SetSkillAnimation(ref SkillInfo _cSkillInfo)
    {
		// While a facial animation plays, the skill animation is deferred by flag and false is
		// returned.
		if(m_cFacial != null) {
			if(m_cFacial.m_bPlayingAnimation) {
				m_cFacial.m_bMustPlaySkillAnimation = true;
				return false;
			}
		}
		
		string strAni = "";
		bool bSelect = false;
		//기초값 여기선 액션 셋
		strAni = _cSkillInfo.getResPath((int)eSKILLINFO_RES_PATH.eSKILLINFO_RES_PATH_ACT_ANI);
		
		float fSkillAniSpeed = SkillAnimationCategorization.SetSkillAnimationSpeed(ref _cSkillInfo);
		// A missing action clip falls back to Idle_002 for raid bosses and Attack_001 for others.
		// Names containing "Crash" or empty names fall back the same way.
		if(strAni == null) {
			if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
                playAnimation(eANIMATIONCLIP.Idle_002);
				bSelect = true;
			}
			else {
				playAnimation(eANIMATIONCLIP.Attack_001);
				bSelect = true;
			}
		}
		else {
			if(m_cExceptionFunctions != null) { m_cExceptionFunctions.HeroSkillActiveAnimationEffect(strAni, _cSkillInfo.m_strProgressAni); }
			if(strAni.Contains("Crash") || strAni.Length <= 0) {
				if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
					playAnimation(eANIMATIONCLIP.Idle_002);
					bSelect = true;
				}
				else {
					playAnimation(eANIMATIONCLIP.Attack_001);
					bSelect = true;
				}
			}
			else {
                for (int i = (int)eANIMATIONCLIP.Crash2_001; i >= 0; --i)
                {
                    string strClipName = StringsManager.GetAnimationString((eANIMATIONCLIP)i);
                    // Clips this object's Animation does not hold are skipped.
                    if (gameObject.animation[strClipName] == null) continue;
                    if (strAni.Equals(strClipName))
                    {
                        // Overlap is set so a repeat of the same skill restarts its clip.
                        playAnimation((eANIMATIONCLIP)i, 1.0f, false, true);
						bSelect = true;
                        break;
                    }
                }
				
				// Only during play and for non-raid actors, a skill sped above 1.0 that has its
				// own clip is layered with the fast mix.
				if(m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS && GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY)
				{
					if(gameObject.animation[strAni] != null && fSkillAniSpeed > 1.0f) {
						m_strSkillFastAnim = strAni;
						m_fSkillAnimationOffset = fSkillAniSpeed;
						SkillMixAnimation(true);
					}
				}
			}
		}
		
		if(!bSelect) {
			// The fallback name also picks the skill sound below.
			strAni = "Attack_001";
			playAnimation(eANIMATIONCLIP.Attack_001);
		}
		
        // Set after playing, so the next playAnimation call restarts even the same clip and uses
        // layer 1 for raid bosses.
        m_bSkillAnimation = true;
        
        // Monster skills whose max level is 50 or higher trigger the cut-in.
        if (m_eHeroType == eACTOR_INGAME_TYPE.MONSTER && _cSkillInfo.m_shMaxLevel >= 50)
        {
            InGameLoader.m_cInGameMain.m_cMonsterCutIn.StartSkillCutIn(m_cCharInfo);
        }
		sAudioManager.getInstance().SkillActiveSoundPlay((int)m_cCharInfo.m_eClassType, strAni);
        return true;
    }
	
	private void SkillMixAnimation(bool _bSet)
	{
		if(m_cCharInfo == null) 	return;
		if(m_strSkillFastAnim == null) return;
		if(m_strSkillFastAnim.Length <= 0) return;
		
		if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.KNIGHT) {
			// Knights mix only their "Bell" child. Rogues mix every object tagged "Roll" in the
			// scene.
			GameObject gMixTarget = Common.Util.getFindChild(gameObject, "Bell", false);
			if(gMixTarget != null) {
				// The mix flag guard keeps a transform from being added or removed twice.
				if(_bSet && !m_bSkillFastMixAni) {
					gameObject.animation[m_strSkillFastAnim].AddMixingTransform(gMixTarget.transform);
				}
				else if(!_bSet && m_bSkillFastMixAni) {
					gameObject.animation[m_strSkillFastAnim].RemoveMixingTransform(gMixTarget.transform);
				}
			}
		}
		else if(m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.ROGUE) {
			GameObject[] gMixTarget = GameObject.FindGameObjectsWithTag("Roll");
			for(int i = 0; i < gMixTarget.Length; ++i) {
				if(gMixTarget[i] != null) {
					if(_bSet && !m_bSkillFastMixAni) {
						gameObject.animation[m_strSkillFastAnim].AddMixingTransform(gMixTarget[i].transform);
					}
					else if(!_bSet && m_bSkillFastMixAni) {
						gameObject.animation[m_strSkillFastAnim].RemoveMixingTransform(gMixTarget[i].transform);
					}
				}
			}
		}
		
		
		if(_bSet && !m_bSkillFastMixAni) {
			m_bSkillFastMixAni = true;
		}
		else if(!_bSet && m_bSkillFastMixAni) {
			m_bSkillFastMixAni = false;
		}
		
		if(_bSet) {
			// Speed is multiplied, not assigned, so each enabling call compounds it.
			gameObject.animation[m_strSkillFastAnim].speed *= m_fSkillAnimationOffset;
			gameObject.animation[m_strSkillFastAnim].wrapMode = WrapMode.Loop;
			gameObject.animation[m_strSkillFastAnim].layer = 1;
			// A looped clip on layer 1 keeps the fast part playing over other clips until it is
			// unset.
			gameObject.animation.Play(m_strSkillFastAnim);
		}
		else {
			gameObject.animation[m_strSkillFastAnim].wrapMode = WrapMode.Default;
			gameObject.animation[m_strSkillFastAnim].layer = 0;
		}
	}
	
//================================================================================================
//보스 등장 연출용
//================================================================================================
	public virtual void AppearDirection()
	{
		// By default, appearing just readies the next wave and dying wins the stage; subclasses
		// override these.
		InGameLoader.m_cInGameMain.ReadyForNextWave();
	}
	
	public virtual void DeadDirection()
	{
		InGameLoader.m_cInGameMain.InGameWin();
	}

	public GameObject ShowBubbleSpeech(string _strMsg, bool _bSkillType = false, float _fSpeechTime = 1.0f, bool _bFlexible = false)
	{
		if( m_cSkillActMsg != null ) 
		{
			// The old bubble is destroyed with its wrapper parent, so a null or empty message only
			// clears the bubble.
			if( m_cSkillActMsg.transform.parent != null ) 	GameObject.Destroy( m_cSkillActMsg.transform.parent.gameObject );
			else 										GameObject.Destroy( m_cSkillActMsg.gameObject );
		}

		if( _strMsg == null )			return null;
		if( 0 >= _strMsg.Length )		return null;
		
		string strBubbleName = ( isInverse ) ? "BubbleSpeechName" : "BubbleSpeechName";
		string strBubblePath = "BubbleSpeechPath";

		GameObject goSkillActMsg = Common.Util.LoadGameObjectWithScript<SkillActMsg>(AssetBundleManager.eASSETBUNDLE_KEY.eASSETBUNDLE_KEY_UI, out m_cSkillActMsg, m_gObjEffectBody, strBubbleName, strBubblePath, true);
		
		if( goSkillActMsg != null ) 
		{
			if(m_cSkillActMsg != null) {
				GameObject gTemp = new GameObject("SkillBubbleObject");
				m_tmSkillMsg = goSkillActMsg.transform;
				
				// The bubble is wrapped in a new object under the NGUI bubble root, at unit scale
				// and zero offset.
				gTemp.transform.parent = InGameLoader.m_cInGameMain.m_gObjNGUIBubbleSpeechObj.transform;
				gTemp.transform.localScale = Vector3.one;
				gTemp.transform.localPosition = Vector3.zero;
				
				m_tmSkillMsg.parent = gTemp.transform;
				
				m_cSkillActMsg.SetFlexibility(_bFlexible);
				
				// Bosses use fixed layout flags. Other actors choose the layout by the parity of
				// their icon index and by side.
				if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS || m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS) {
					m_cSkillActMsg.Init(false, false, _strMsg, _bSkillType, true, _fSpeechTime, true);
				}
				else {
					bool bEvenIcon = (m_nUIIconIndex % 2) == 0;
					m_cSkillActMsg.Init(bEvenIcon, m_bIsAlly, _strMsg, _bSkillType, true, _fSpeechTime, false);
				}
				
				m_cSkillActMsg.UpdateBubblePosition(this);
			}//if(m_cSkillActMsg != null)
		}
		
		return m_cSkillActMsg.gameObject;
	}
}
