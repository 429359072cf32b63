/*
 * Applies one buff, debuff or passive from a SkillInfo to the actor on the same GameObject and
 * undoes it when it ends. SetSkillBuffDeBuff stores the skill and calls SetConditionToken(true).
 * That call pushes the buff's stat values through SetBuffValue, turns on the effect chosen by the
 * buff's condition token, and registers this component in the actor's
 * SkillMgr.m_listBuffTableSkill. SetSkillPassive only stores the skill and applies its stats.
 * While m_bStart is true, Update advances two timers, runs periodic ticks through UpdateTick and
 * per-token movement or barrier checks, and calls Terminate once the buff's duration passes.
 * Terminate clears icons, calls SetConditionToken(false) to reverse the token effect and the
 * stats, removes the list entry and destroys the component; TerminateImmediately only removes this
 * instance and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBuffDeBuffPassive : MonoBehaviour
{
	//. 소리
	private static AudioSource source = null;

	/// <summary>
	/// Skill whose BuffInfo drives everything here. Its m_cActor is the caster, while the m_cActor
	/// field below is the actor that carries this component and receives the effect.
	/// </summary>
	public SkillInfo m_cSkillInfo;
	/// <summary>
	/// Fetched from the same GameObject in Awake; SetSkillBuffDeBuff returns at once when it is
	/// null.
	/// </summary>
	private ObjectActor m_cActor;
	/// <summary>
	/// Chosen by the TELEPORT_ATTACK branch as the opposing side's last actor. Update ends PULL and
	/// TELEPORT_ATTACK buffs once this actor is dead.
	/// </summary>
	[HideInInspector]public ObjectActor m_cTargetActor;

	/// <summary>
	/// Gates both Update and Terminate: while false, Update does nothing and Terminate is a no-op.
	/// HEAD_BUTT and IL_SEOM clear it so the buff waits; SetIlseomSkill sets it again.
	/// </summary>
	public bool m_bStart;
	/// <summary>
	/// Time since the last tick, reset to 0 after each tick. MOVE_CONTROL and LEVITATION also use
	/// it as the elapsed time of their slide.
	/// </summary>
	private float m_fElapseTime;
	
	/// <summary>
	/// Time since the effect was last set, compared with BuffInfo.m_fDurationTime to decide when
	/// the buff ends.
	/// </summary>
	public float m_fDurationTime;
	
	/// <summary>
	/// Most recently spawned effect object; each new load overwrites the reference, so only the
	/// latest one is destroyed by the cleanup paths.
	/// </summary>
	private GameObject m_gObjEffect;

	/// <summary>
	/// Created in Awake and reset with init(true) each time SetSkillBuffDeBuff applies a skill.
	/// </summary>
	public AbillityInfo m_cOriginAbillity;
	
	/// <summary>
	/// Set by the tick-based tokens in SetConditionToken. Update calls UpdateTick only while it is
	/// true.
	/// </summary>
	private bool m_bIsTickType;
	
	public delegate void statsDelegate(AbillityInfo _cAbillityInfo);
	
	private statsDelegate m_funcSetBuffDelegate;

	
	/// <summary>
	/// Created lazily by the MODIFICATION and DAMAGE_CHANGE branches to load the transformed body
	/// prefab. On removal its Terminate runs unless the actor is already dead.
	/// </summary>
	private ObjectAvatar m_cAvatar;
	
	/// <summary>
	/// Copied from BuffInfo.m_eToken when the token is applied; Update, UpdateTick and AttachEffect
	/// switch on it.
	/// </summary>
	public eCONDITION_TOKEN m_eToken;
	
	/// <summary>
	/// When true, SetConditionToken and Update skip all token handling, leaving only stats,
	/// registration, the progress bar and the duration timeout.
	/// </summary>
	public bool m_bIsNoneCondition;
	
	/// <summary>
	/// Created once by SpoilProcess and reused by DropDirectionDelay and SpoilEarn, which need it
	/// to exist.
	/// </summary>
	private InGameMonsterDropItem m_cSpoilDrop;
	
	/// <summary>
	/// X position recorded when a knock-back style movement starts. Update interpolates from this X
	/// each frame, not from the current position.
	/// </summary>
	private float m_fOriginPosX;
	
	/// <summary>
	/// Summoned helper claimed by ATTACK_SUMMON or a wall or DEFENCE_SUMMON token, kept so removal
	/// can make it disappear.
	/// </summary>
	private ExtensionActorInterface m_iExtensionActor;
	
	/// <summary>
	/// True only for SKILL_BUFFTYPE_BUFF. SetConditionToken uses this to choose a timed body effect
	/// for buffs.
	/// </summary>
	public bool IsBuffType()
	{
		if(m_cSkillInfo.m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_BUFF)
			return true;

		return false;
	}

	/// <summary>
	/// CONDITION counts as a debuff here as well as DEBUFF, so a condition buff fails IsBuffType
	/// and passes this test.
	/// </summary>
	public bool IsDeBuffType()
	{
		if(m_cSkillInfo.m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_DEBUFF
			|| m_cSkillInfo.m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_CONDITION)
			return true;
		
		return false;
	}

	/// <summary>
	/// The key is the BuffInfo UID copied in when the skill is applied. Terminate matches list
	/// entries by this key.
	/// </summary>
	public int GetUniqueKey()
	{
		return m_cSkillInfo.m_nUniqueKey;
	}

	public eCONDITION_TOKEN Token()
	{
		return m_eToken;
	}
	
	/// <summary>
	/// Runs before any setter can be called, so the actor component must already be on this
	/// GameObject when this component is added.
	/// </summary>
	void Awake()
	{
		m_cActor = gameObject.GetComponent<ObjectActor>();
		m_fElapseTime = 0;
		m_bStart = false;

		m_cOriginAbillity = new AbillityInfo();
		
		m_bIsTickType = false;
		m_bIsNoneCondition = false;
	}
	
	/// <summary>
	/// Builds a fresh AbillityInfo delta and hands it to the actor through setBuffComplete. With
	/// _bSet false, every slot value is negated, so one call with true and one with false cancel
	/// out. For example, a slot value of 20 adds +20 on set and -20 on removal.
	/// </summary>
	private void SetBuffValue(ref BuffInfo _cBuffInfo, bool _bSet)
	{
		if(_cBuffInfo == null)
			return;
		
		AbillityInfo cAbillity = new AbillityInfo();
		
		// Reads up to DEF_MAX_BUFFTYPEVALUE typed slots. A slot whose type is 0 is empty and
		// skipped.
		for(int i =0 ; i<BuffInfo.DEF_MAX_BUFFTYPEVALUE; ++i)
		{
			if(_cBuffInfo.getBuffType(i) != 0)
			{
				float fValue = _cBuffInfo.getBuffValue(i);
				cAbillity.addOptionAbillity((ITEMTYPE.eOPTION)_cBuffInfo.getBuffType(i), fValue * (_bSet == false ? -1 : 1));
			}
		}
		// 일시적인 능력치 버프 추가
		if(m_cActor.m_bIsAlly)
		{
			// Temporary stat buffs from the hero inventory manager come from the ally dictionary
			// or the enemy dictionary, by the actor's side. They are added without the sign, so
			// they count at full value on both set and removal.
			foreach(var temp in BaseListManager<InvenHeroManager, InvenHeroInfo, System.Int64>.getInstance().m_dicDisposableBuff)
			{
				cAbillity.addOptionAbillity(temp.Key, temp.Value);
			}
		}
		else
		{
			foreach(var temp in BaseListManager<InvenHeroManager, InvenHeroInfo, System.Int64>.getInstance().m_dicDisposableBuff_Emeny)
			{
				cAbillity.addOptionAbillity(temp.Key, temp.Value);
			}
		}
		
		if(m_cActor != null)
		{
			m_cActor.setBuffComplete(cAbillity, false);
		}
	}
	
	/// <summary>
	/// Passive path: it stores the skill and applies only the stat values. It does not start the
	/// timer, set a condition token or register in the buff list. m_bStart stays false, so Update
	/// and Terminate leave this component alone.
	/// </summary>
	public void SetSkillPassive(ref SkillInfo _cSkillInfo)
	{
		m_cSkillInfo = _cSkillInfo;
		if(_cSkillInfo.m_cBuffInfo != null)
		{
			// Gives the skill the buff UID as its unique key before the stats are applied.
			m_cSkillInfo.m_nUniqueKey = _cSkillInfo.m_cBuffInfo.m_nUID;
			this.SetBuffValue(ref _cSkillInfo.m_cBuffInfo, true);
		}
	}
	
	/// <summary>
	/// Entry point for timed buffs and debuffs. It returns before changing anything when the actor
	/// or skill is missing, when the actor is a tower whose skill manager refuses the skill, or
	/// when a plain DEBUFF reaches a debuff-immune actor. The CONDITION type still passes that last
	/// check.
	/// </summary>
	public void SetSkillBuffDeBuff(ref ObjectActor _SkillActor, ref SkillInfo _cSkillInfo)
	{
		if(m_cActor == null || _cSkillInfo == null)
			return;
		
		if(m_cActor.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
		{
			if(!m_cActor.SkillMgr.IsTowerAbleBuffDebuff(ref _cSkillInfo))
				return;
		}
		
		if(m_cActor.isDebuffImmune
		   && _cSkillInfo.m_cBuffInfo != null && _cSkillInfo.m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_DEBUFF)
		{
			return;
		}
		
		if(m_cOriginAbillity == null)
			m_cOriginAbillity = new AbillityInfo();
		
		m_cOriginAbillity.init(true);
		
		// The skill must be stored before RefreshState and SetConditionToken run, because both
		// read m_cSkillInfo.
		m_cSkillInfo = _cSkillInfo;
		
		// Records the start X so a movement token applied later has an origin.
		m_fOriginPosX = m_cActor.Position.x;
		
		// Starts the timer without token work. The token is applied below, once the unique key is
		// set.
		RefreshState(false);
		
		// Terminate later looks up the list entry by this key.
		m_cSkillInfo.m_nUniqueKey = m_cSkillInfo.m_cBuffInfo.m_nUID;
		
		// A head-butt is parked instead of set: its duration becomes float.MaxValue and m_bStart
		// is false, so Update neither ticks nor times it out. Only the list registration happens
		// here; the token flag itself is not set by this path.
		if(m_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.HEAD_BUTT) // 박치기이면
		{
			m_eToken = m_cSkillInfo.m_cBuffInfo.m_eToken;
			m_cSkillInfo.m_cBuffInfo.m_fDurationTime = float.MaxValue;
			m_bStart = false;
			
			// Registration avoids duplicates by SkillInfo.Equals. The same check is made in
			// SetConditionToken.
			SkillBuffDeBuffPassive c = (m_cActor.SkillMgr).m_listBuffTableSkill.Find(_skill =>
			                                                                         _skill.m_cSkillInfo.Equals(m_cSkillInfo));
			
			if(c == (SkillBuffDeBuffPassive)null)
			{
				(m_cActor.SkillMgr).m_listBuffTableSkill.Add(this);
			}
		}
		else
		{
			// Every other token goes through the full set path: stats, token effect, registration
			// and effect attachment.
			SetConditionToken(true, false);
		}
		
		// DeBuffIcon 요기서는 디버프만 붙여준다. 버프는 데미지 표시 부분에서
		if(m_cSkillInfo.m_cBuffInfo.m_fDurationTime > 0f
		   && _cSkillInfo.m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_DEBUFF)
		{
			// Only DEBUFF types with a positive duration get a debuff icon from this method.
			InGameLoader.m_cInGameMain.SetDeBuffIcon(ref m_cActor, ref _cSkillInfo, true);
		}
	}
	
	/// <summary>
	/// Restarts the timer. With the default true it reapplies the token in refresh mode: stats are
	/// not added again, and both timers restart from zero at the end of SetConditionToken.
	/// </summary>
	public void RefreshState(bool _bSetToken = true)
	{
		m_bStart = true;
		
		if(_bSetToken)
		{
			SetConditionToken(true, true);
		}
	}
	
	/// <summary>
	/// Applies (_bSet true) or reverses (_bSet false) this buff's stats and its condition-token
	/// effect on the actor. It returns without change when the GameObject is inactive, or when the
	/// actor, skill, buff info, caster or in-game main is missing. A refresh (_bRefresh true) skips
	/// the stat step.
	/// </summary>
	public void SetConditionToken(bool _bSet, bool _bRefresh = false)
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		
		if(m_cActor == null)
			return;

		if(m_cSkillInfo == null)
			return;

		if(m_cSkillInfo.m_cBuffInfo == null)
			return;
		
		if(m_cSkillInfo.m_cActor == null)
			return;
		
		if(InGameLoader.m_cInGameMain == null)
			return;
		
		if(_bRefresh == false) // 새로 고침 상황이 아니면 FullHP 적용한다. (FullHP  버프가 <Refresh> True 일수 있기 때문)
			SetBuffValue(ref m_cSkillInfo.m_cBuffInfo, _bSet);
		
		// Decides whether a body effect is attached after the switch. Branches that draw their own
		// visuals, or that have none, clear it.
		bool bIsSet = true;
		m_eToken = m_cSkillInfo.m_cBuffInfo.m_eToken;
		
		bool bShowEff = _bSet;
		if(_bRefresh)
			bShowEff = false;
		
		// Token work is skipped when m_bIsNoneCondition is set or the token is NONE. Stats,
		// registration and the timer reset below still run.
		if(m_bIsNoneCondition == false && m_eToken != eCONDITION_TOKEN.NONE)
		{
			// A condition the actor is immune to is dropped at once when set. TerminateImmediately does
			// not call SetConditionToken(false), so no unset branch runs.
			if(_bSet && (m_cActor.InGameAblillity != null) && (m_cActor.InGameAblillity.m_bConditionImmune[(int)m_eToken]))
			{
				TerminateImmediately();
				return;
			}
			
			switch(m_eToken)
			{
			// Besides the actor flag, this raises a side-wide flag in the in-game main for the
			// actor's team.
			case eCONDITION_TOKEN.SHARE_HP: // 체력 공유
				m_cActor.isShareHP = _bSet;
				if(m_cActor.m_bIsAlly)
					InGameLoader.m_cInGameMain.m_bAllyShareHP = _bSet;
				else
					InGameLoader.m_cInGameMain.m_bEnemyShareHP = _bSet;
				break;
				
			case eCONDITION_TOKEN.DOT_HEAL_PER:
				m_cActor.isDotHealPer = _bSet;
				m_bIsTickType = true;
				break;
			// Deals damage equal to full HP once on set. Nothing is restored on removal.
			case eCONDITION_TOKEN.HP_0:
				if(_bSet)
				{
					bool bDamageResult = m_cActor.updateDamage(m_cActor.fullHealthPoint, 0f, null, null, false, null, true, true, true, true);
				}
				break;
				
			// This and the next two tokens set their flag on the caster, not on the actor carrying
			// the buff.
			case eCONDITION_TOKEN.PROJECTILE_BACK_ATTACK:
				m_cSkillInfo.m_cActor.isProjectileBackAttack = _bSet;
				break;
				
			case eCONDITION_TOKEN.CHANGE_TO_RANGE:
				m_cSkillInfo.m_cActor.isChangeToRange = _bSet;
				if(!_bSet)
				{
					bool bIsPlaying = m_cSkillInfo.m_cActor.playAnimation(eANIMATIONCLIP.Move);
				}
				break;
				
			case eCONDITION_TOKEN.CHANGE_TO_MELEE:
				m_cSkillInfo.m_cActor.isChangeToMelee = _bSet;
				break;
				
			// Revives one dead teammate of the caster. If the side list is missing or no one
			// qualifies, the buff is dropped at once.
			case eCONDITION_TOKEN.REVIVAL:	// @임팩트 레이저 부활 처리
				if(_bSet)
				{
					List<ObjectActor> arrNowActorList;
					if(m_cSkillInfo.m_cActor.m_bIsAlly)
						arrNowActorList = InGameLoader.m_cInGameMain.NowAllyList;
					else
						arrNowActorList = InGameLoader.m_cInGameMain.NowEnemyList;
					
					List<ObjectActor> RevivalActors = arrNowActorList;
					
					List<ObjectActor> RevivalActorList = new List<ObjectActor>();   //base actor list
					
					if(RevivalActors==null)
					{
						TerminateImmediately();
						return;
					}
					
					// Towers and employed actors are never revived. Only dead actors become
					// candidates.
					for(int i = 0; i < RevivalActors.Count; i++)
					{
						if(RevivalActors[i].m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
							continue;
						
						if(RevivalActors[i].m_bIsEmployed)     //용병일때
							continue;
						
						if(RevivalActors[i].IsDead)
							RevivalActorList.Add(RevivalActors[i]);  // 부활 target 리스트 추가
					}
					
					if(RevivalActorList.Count > 0)
					{
						
						// Sorting by class type makes the lowest class type the actor that is
						// revived. If either actor lacks char info, the pair compares equal.
						RevivalActorList.Sort((ObjectActor a, ObjectActor b) =>
						                      {
							if(a.m_cCharInfo == null || b.m_cCharInfo == null) return 0;
							return a.m_cCharInfo.m_eClassType.CompareTo(b.m_cCharInfo.m_eClassType);
						});   //직업순으로 정리
						
						RevivalActorList[0].RevivalActorValue();      //능력치 되돌림
						RevivalActorList[0].RevivalActorState();      //상태 되돌림
						// 체력을 부활루 장전자의 보조 계수 만큼 떼어주고
						
						float fStackHp = (m_cSkillInfo.m_cActor.healthPoint* m_cSkillInfo.m_cBuffInfo.m_fBuffTick);
						m_cSkillInfo.m_cActor.healthPoint -= fStackHp; 
						if(RevivalActorList[0].InGameAblillity != null)
						{
							RevivalActorList[0].InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, fStackHp);                     
						}
						
						// 장전자의 위치로 부활 받는 캐릭터 워프 시키고
						RevivalActorList[0].Position = m_cSkillInfo.m_cActor.Position; 
						// 부활 받은 캐릭터의 스킬 아이콘에 붙은 부활 연출을 꺼줌
						if(GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL)
						{
							// The skill icon list is indexed by the revived actor's formation
							// slot. It is only touched in NORMAL game mode.
							if(InGameLoader.m_cInGameMain.SkillIconList[RevivalActorList[0].m_nFormation] != null)
							{
								if(InGameLoader.m_cInGameMain.SkillIconList[RevivalActorList[0].m_nFormation].m_gObjRevivalUI != null)
								{
									InGameLoader.m_cInGameMain.SkillIconList[RevivalActorList[0].m_nFormation].m_gObjRevivalUI.SetActive(false);
								}
							}
						}
						RevivalActorList.Clear();
						RevivalActorList = null;
					}
					else
					{
						// 부활 캐릭터가 없으면 중단
						TerminateImmediately();
						return;
					}
				}
				break;
				
			case eCONDITION_TOKEN.CHAOS:
				// objectInverse gets the opposite side on set and the actor's own side on removal.
				// m_bIsAlly itself is never changed here.
				m_cActor.isChaos = _bSet;
				if(_bSet)
				{
					// 아군, 적군 체인지 시켜줌. 혼란 스킬이 풀릴 때는 원래대로 시켜줌
					m_cActor.objectInverse(!m_cActor.m_bIsAlly, true);
					bool bResult = m_cActor.playAnimation(eANIMATIONCLIP.Idle_001);
				}
				else
				{
					// 아군, 적군 체인지 시켜줌. 혼란 스킬이 풀릴 때는 원래대로 시켜줌
					m_cActor.objectInverse(m_cActor.m_bIsAlly, true);
					// Collision is re-evaluated after the actor flips back to its own side.
					bool bIsCross = m_cActor.UpdateCollision(null, false);
				}
				break;
				
			// Makes the actor stealthy, flips it and moves it behind the enemy line. The opposing
			// side's last actor becomes the target, and Attack_001 plays at 1.5x speed, clamped on
			// its last frame. The alpha drop waits 0.3 s in StartStealth.
			case eCONDITION_TOKEN.TELEPORT_ATTACK:
				
				m_cActor.isTeleportAttack = _bSet;
				m_cActor.isStealth = _bSet;
				
				if(_bSet)
				{
					// Both last actors must exist; otherwise the buff is dropped before anything
					// is moved.
					if((InGameLoader.m_cInGameMain.m_cLastEnemyActor == null)
					   || (InGameLoader.m_cInGameMain.m_cLastAllyActor == null))
					{
						TerminateImmediately();
						return;
					}
					
					m_cActor.objectInverse(!m_cActor.m_bIsAlly, true);
					
					InGameLoader.m_cInGameMain.SetActorEnemyBackPos(ref m_cActor);
					
					if(m_cActor.m_bIsAlly)
						m_cTargetActor = InGameLoader.m_cInGameMain.m_cLastEnemyActor;
					else
						m_cTargetActor = InGameLoader.m_cInGameMain.m_cLastAllyActor;
					
					m_cTargetActor.isTeleportAttack = _bSet; // <-- " 타겟 선정 AI시에 참고 되어야 함"
					
					m_cActor.CurrAnimeClip = eANIMATIONCLIP.Attack_001;
					string strAnimationName = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001);
					
					m_cActor.gameObject.animation[ strAnimationName ].speed = 1.5f;;
					m_cActor.gameObject.animation[ strAnimationName ].wrapMode = WrapMode.ClampForever;
					bool bIsPlaying= gameObject.animation.Play(strAnimationName, PlayMode.StopAll);
					
					Coroutine AI2 = StartCoroutine(StartStealth());
				}
				else
				{
					// Removal flips the actor back, returns it to its own back position, clears
					// the target's flag, restores full alpha and attack animation speed, and
					// resumes Move.
					m_cActor.objectInverse( m_cActor.m_bIsAlly, true );
					
					InGameLoader.m_cInGameMain.SetActorBackPos(ref m_cActor);
					
					if(m_cTargetActor != null)
					{
						m_cTargetActor.isTeleportAttack = _bSet;
					}
					
					SetStealth(_bSet);
					
					string strAnimationName = StringsManager.GetAnimationString( eANIMATIONCLIP.Attack_001 );
					m_cActor.gameObject.animation[ strAnimationName ].speed = 1;
					
					bool bIsPlaying = m_cActor.playAnimation(eANIMATIONCLIP.Move);
				}
				break;
				
			// Loads the body effect, using a _mirror variant when the caster is inverted. If the
			// effect carries a ToyCrain, it is aimed from the caster team's back X toward this
			// actor. With no body effect name, the whole method returns here, which skips
			// registration and the timer reset below.
			case eCONDITION_TOKEN.PULL:
				m_cActor.isPull = _bSet;
				if(_bSet)
				{
					if(m_cSkillInfo.m_cBuffInfo.m_strBodyEff == null)
						return;
					
					bShowEff = false;
					
					string strPreLoadKey = string.Format("Prefab/effect_prefab/{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(
						(int)FILEDOWN_LIST.RESOURCE_EFFECT, m_cSkillInfo.m_cBuffInfo.m_strBodyEff));
					if(m_cSkillInfo.m_cActor.isInverse)
						strPreLoadKey = strPreLoadKey + "_mirror";
					
					m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strPreLoadKey, "Effect", true);
					if(m_gObjEffect != null)
					{
						ToyCrain cToyCrain = Common.Util.GetComponentInGameObject<ToyCrain>(m_gObjEffect);
						if(cToyCrain != null)
						{
							Vector3 vPos = new Vector3(
								InGameLoader.m_cInGameMain.GetMyTeamBackPosX(m_cSkillInfo.m_cActor), 
								m_cSkillInfo.m_cActor.Position.y,
								m_cSkillInfo.m_cActor.Position.z);
							cToyCrain.SetToyCrain(vPos, m_cActor);
						}
					}
				}
				break;
				
			// Both the caster and the target store the caster in isRising, and a ChainLine effect
			// links them. Update then ticks damage and ends the buff when either side dies.
			case eCONDITION_TOKEN.RISING:
				if(_bSet)
				{
					m_cSkillInfo.m_cActor.isRising = m_cSkillInfo.m_cActor;
					m_cActor.isRising = m_cSkillInfo.m_cActor;
					m_bIsTickType = true;
					
					if(m_cActor.m_cSpecialMovingController != null)
					{
						m_cActor.m_cSpecialMovingController.SetMovingType( ENUM_MOVING_TYPE.RISING );	
					}
					
					bShowEff = false;
					string strPreLoadKey = string.Format("Prefab/effect_prefab/{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(
						(int)FILEDOWN_LIST.RESOURCE_EFFECT, m_cSkillInfo.m_cBuffInfo.m_strBodyEff));
					if(m_cSkillInfo.m_cActor.isInverse)
						strPreLoadKey = strPreLoadKey + "_mirror";
					
					m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strPreLoadKey, "Effect", true);					
					if(m_gObjEffect != null)
					{
						ChainLine chainLine = m_gObjEffect.GetComponent<ChainLine>();
						if(chainLine != null)
						{
							chainLine.SetChainLine(m_cSkillInfo.m_cActor, m_cActor);
						}
						bool bIsPlaying= m_cActor.playAnimation(eANIMATIONCLIP.Idle_001);
					}
				}
				else
				{
					// Removal clears both links, ends the chain effect, resets the special moving
					// type and rechecks the animation.
					m_cSkillInfo.m_cActor.isRising = null;
					m_cActor.isRising = null;
					
					if(m_gObjEffect != null)
					{
						ChainLine chainLine = m_gObjEffect.GetComponent<ChainLine>();
						if(chainLine != null)
						{
							chainLine.EndStart();
						}
					}
					
					if(m_cActor.m_cSpecialMovingController != null)
					{
						m_cActor.m_cSpecialMovingController.SetMovingType( ENUM_MOVING_TYPE.RISINGRESET);	
					}
					m_cActor.UpdateAnimationCheck();
				}
				break;
				
			case eCONDITION_TOKEN.HEAD_BUTT: // 박치기
				m_cActor.isHeadButt = _bSet;
				break;
				
			// On set, the actor stores the skill's unique key in isIlseom and waits with m_bStart
			// false until SetIlseomSkill starts it. Every opposing actor's bMoveableFreeFront is
			// cleared on set and restored on removal.
			case eCONDITION_TOKEN.IL_SEOM: // 일섬
				
				m_bIsTickType = true;
				List<ObjectActor> arrActorList;
				if(m_cActor.m_bIsAlly)
					arrActorList = InGameLoader.m_cInGameMain.NowEnemyList;
				else
					arrActorList = InGameLoader.m_cInGameMain.NowAllyList;
				
				List<ObjectActor> InReverseActors = arrActorList;
				
				if(InReverseActors==null)
				{
					TerminateImmediately();
					return;
				}
				
				for(int i = 0; i < InReverseActors.Count; i++)
				{
					InReverseActors[i].bMoveableFreeFront = !_bSet;
				}
				
				if(_bSet)
				{
					m_cActor.isIlseom = m_cSkillInfo.m_nUniqueKey;
					m_bStart = false;
				}
				else
				{
					// On removal, a final damage pass runs, then the actor moves to the X of its
					// own side's last actor. Both last actors must exist for this.
					if((InGameLoader.m_cInGameMain.m_cLastEnemyActor == null)
					   || (InGameLoader.m_cInGameMain.m_cLastAllyActor == null))
					{
						TerminateImmediately();
						return;
					}
					m_cActor.isIlseom = -1;
					
					float fPosX = 0f;
					
					if(m_cActor.m_bIsAlly)
					{
						fPosX = InGameLoader.m_cInGameMain.m_cLastAllyActor.Position.x;
					}
					else
					{
						fPosX = InGameLoader.m_cInGameMain.m_cLastEnemyActor.Position.x;
					}
					
					UpdateIlSeomDamage();
					
					m_cActor.Position = new Vector3(fPosX, m_cActor.Position.y, m_cActor.Position.z);
					m_cActor.m_bSpecialSkillMotion_Ing = false;
					
					m_cActor.isUseSkill = false;
					m_cActor.UpdateAnimationCheck();
				}
				break;
			// Plays the unusual-condition animation and, on set, shows a stun texture one unit
			// above the actor if a free damage-font plane exists.
			case eCONDITION_TOKEN.STUN:
			{
				m_cActor.PlayUnusualConditionAnimation(_bSet, true);
				m_cActor.isStun = _bSet;
				m_cActor.isAttackMotion = false;
				if(_bSet)
				{
					if(InGameLoader.m_cInGameMain.DamageFontManager() != null)
					{
						Texture_Plane cTexturePlane = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
						if(cTexturePlane != null)
						{
							cTexturePlane.SetPosition(m_cActor.Position + Vector3.up);
							cTexturePlane.SetTexture("Texture/damage_font/IF_8_STUN", ePLANE_TYPE.eINGAME_FONT, true);
						}
					}
				}
				else
				{
					m_cActor.isUseSkill = false;
					m_cActor.UpdateAnimationCheck();
				}
			}
				break;
			// Both tokens only mark the buff as tick-based. The work happens in UpdateTick.
			case eCONDITION_TOKEN.DOT: // 잠식
			case eCONDITION_TOKEN.DOT_HEAL:// 간지럼
				m_bIsTickType = true;
				break;
				
			// These tokens are plain flags stored in the actor's bool table, indexed by token
			// value.
			case eCONDITION_TOKEN.SILENT:
			case eCONDITION_TOKEN.INVINCIBLE:
			case eCONDITION_TOKEN.IGNORE_NOCKBACK: // 넉백 무효 상태
			case eCONDITION_TOKEN.PHYSICAL_INVINCIBLE:
			case eCONDITION_TOKEN.MAGIC_INVINCIBLE:
			case eCONDITION_TOKEN.DAZE:
			case eCONDITION_TOKEN.DEBUFF_IMMUNE:
				m_cActor.SetBoolTypeValue((int)m_eToken, _bSet);
				break;
				
			// m_shTickValue is in thousandths of full HP. With full HP 1000 and a tick value of
			// 1500, full HP becomes 1500 and the actor heals to it, while 1000 is kept in
			// HealthPointAdd. Removal restores 1000 and clamps current HP to it.
			case eCONDITION_TOKEN.HEALTHPOINT_ADD:
				if(_bSet)
				{
					float fTempHealthPoint = m_cActor.fullHealthPoint * (m_cSkillInfo.m_cBuffInfo.m_shTickValue / 1000.0f);
					m_cActor.HealthPointAdd = m_cActor.fullHealthPoint;
					m_cActor.fullHealthPoint = (fTempHealthPoint);
					m_cActor.healthPoint = m_cActor.fullHealthPoint; 
				}
				else
				{
					m_cActor.fullHealthPoint = m_cActor.HealthPointAdd;
					m_cActor.HealthPointAdd = 0f;
					m_cActor.healthPoint = (Mathf.Min(m_cActor.healthPoint, m_cActor.fullHealthPoint));
				}
				break;
				
			// The barrier amount comes from m_shTickValue. No body effect is attached, and Update
			// ends the buff when the points run out. The two barrier tokens below work the same
			// way.
			case eCONDITION_TOKEN.BARRIER:
				if(_bSet)
				{
					m_cActor.BarrierPoint = m_cSkillInfo.m_cBuffInfo.m_shTickValue;
					bIsSet = false;
				}
				else
				{
					m_cActor.BarrierPoint = 0f;
				}
				break;
			case eCONDITION_TOKEN.PHYSICAL_BARRIER:
				if(_bSet)
				{
					m_cActor.PhysicalBarrierPoint = m_cSkillInfo.m_cBuffInfo.m_shTickValue;
					bIsSet = false;
				}
				else
				{
					m_cActor.PhysicalBarrierPoint = 0f;
				}
				break;
			case eCONDITION_TOKEN.MAGIC_BARRIER:
				if(_bSet)
				{
					m_cActor.MagicBarrierPoint = m_cSkillInfo.m_cBuffInfo.m_shTickValue;
					bIsSet = false;
				}
				else
				{
					m_cActor.MagicBarrierPoint = 0f;
				}
				break;
			// Fixes the actor in place. Removal also clears the skill and attack flags so the
			// actor can act again.
			case eCONDITION_TOKEN.FIXED_POSITION:
				m_cActor.PlayUnusualConditionAnimation(false, _bSet);
				m_cActor.isFixedPosition = _bSet;
				
				if(_bSet)
				{
					
				}
				else
				{
					m_cActor.isUseSkill = false;
					m_cActor.isAttackMotion = false;
				}
				break;
				
			// Transformation. Unless this is a refresh or a special skill motion is already
			// playing, the avatar prefab is loaded from the body effect name; a failed load clears
			// isChange. The start sound plays only while the shared source is still null.
			case eCONDITION_TOKEN.MODIFICATION:
				
				if(_bSet)
				{
					m_cActor.isAttackMotion = false;
					
					m_cActor.isChange = _bSet;
					
					if(m_cAvatar == null)
						m_cAvatar = new ObjectAvatar();
					
					if(_bRefresh == false)
					{
						if(!m_cActor.m_bSpecialSkillMotion_Ing) // 변신 스킬이 발동 중이지 않으면
						{
							if(m_cSkillInfo.m_cBuffInfo.m_strBodyEff != null)
							{
								if(m_cAvatar.LoadPrefab(m_cSkillInfo.m_cBuffInfo.m_strBodyEff, m_cActor))
								{
									if(source == null)
									{
										source = sAudioManager.getInstance().audioSourceSub;
										if(source != null )
										{
											source.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Battle, "avatar_mode");
											source.volume = sAudioManager.getInstance().effectSoundVolume;
											source.Play();
										}
									}

									string strChangeEffKey = m_cSkillInfo.getResPath((int)eSKILL_RESOURCE_INDEX.BASE_ANIMATION_DESTROY_EFFECT);
									if(strChangeEffKey != null && strChangeEffKey.Length > 0)
									{
										m_cAvatar.LoadChangeEffect(strChangeEffKey);
									}
								}
								else
								{
									m_cActor.isChange = false;
								}
							}
							
							bIsSet = false;
						}
					}
				}
				else
				{
					// The cancel sound plays only when the shared source exists but has no clip.
					if(source != null )
					{
						if(source.clip == null)
						{
							source = sAudioManager.getInstance().audioSourceSub;
							if(source != null )
							{
								source.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Battle, "avatar_mode_cancel");
								source.volume = sAudioManager.getInstance().effectSoundVolume;
								source.Play();
							}
						}
					}

					
					m_cActor.isChange = false;
					m_cActor.isUseSkill = false;
					m_cActor.isAttackMotion = false;
					
					if(m_cAvatar != null)
					{
						if(m_cActor.getStats != eOBJECTACTORSTATS.DEAD)
							m_cAvatar.Terminate();
					}
					
					m_cActor.UpdateAnimationCheck();
				}
				
				break;
			// On set, every debuff in the actor's skill manager is cleared.
			case eCONDITION_TOKEN.ANTI_DEBUFF:
				m_cActor.isAntiDebuff = _bSet;
				
				if(_bSet)
				{
					m_cActor.SkillMgr.DeBuffClear();
				}
				break;
				
			case eCONDITION_TOKEN.WEAPON_SPOIL:
			case eCONDITION_TOKEN.ARMOR_SPOIL:
			case eCONDITION_TOKEN.JEWEL_SPOIL:
				
				// The offset from WEAPON_SPOIL becomes the drop type, so WEAPON_SPOIL itself gives
				// 0.
				int nType = (int)m_eToken - (int)eCONDITION_TOKEN.WEAPON_SPOIL;
				SpoilProcess(nType);
				bIsSet = false;
				break;
				
			// Only actors that can be knocked back are moved. The start X is stored, and Update
			// slides the actor from it.
			case eCONDITION_TOKEN.MOVE_CONTROL:
				
				if(m_cActor.m_bIsKnockBackAble)
				{
					m_cActor.isPushBack = _bSet;
					bIsSet = false;
					
					m_fOriginPosX = m_cActor.Position.x;
					
					if(!_bSet)
					{
						m_cActor.UpdateAnimationCheck();
					}
				}
				break;
			// Works like MOVE_CONTROL, but on set it also switches the special moving controller
			// to CRITICAL.
			case eCONDITION_TOKEN.LEVITATION:
				if(m_cActor.m_bIsKnockBackAble)
				{
					m_cActor.isLevitation = _bSet;
					bIsSet = false;
					if(_bSet)
					{
						m_fOriginPosX = m_cActor.Position.x;
						
						if(m_cActor.m_cSpecialMovingController != null)
						{
							m_cActor.m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.CRITICAL);	
						}
					}
					else
					{
						m_cActor.UpdateAnimationCheck();
					}
				}
				break;
			// Only actors that can be knocked back are affected. Horror flips the actor to the
			// other side, inverts its HP plane and collision, and shows a fear texture. Removal
			// flips it back and unblocks movement.
			case eCONDITION_TOKEN.HORROR:
				if(m_cActor.m_bIsKnockBackAble)
				{
					
					m_cActor.ActorWaveStart();
					
					m_cActor.isHorror = _bSet;
					m_cActor.HP_PlaneInverse(_bSet);
					m_cActor.CollisionInverse(_bSet);
					m_cActor.isAttackMotion = false;
					
					if(!_bSet)
					{
						m_cActor.objectInverse( m_cActor.m_bIsAlly, true );
						m_cActor.m_bBlockMoving = false;
					}
					else
					{
						m_cActor.objectInverse( !m_cActor.m_bIsAlly, true);
						
						bool bIsPlaying = m_cActor.playAnimation(eANIMATIONCLIP.Move);
						
						if( InGameLoader.m_cInGameMain.DamageFontManager() != null )
						{
                            Texture_Plane cTexturePlane = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
                            if(cTexturePlane != null)
                            {
                                cTexturePlane.SetPosition(m_cActor.Position + Vector3.up);
                                cTexturePlane.SetTexture("Texture/damage_font/IF_8_FEAR", ePLANE_TYPE.eINGAME_FONT, true);
                            }
						}
					}
				}
				break;
				
			// For projectile skills only, the first range-attack extension actor that accepts the
			// caster and skill is claimed. Removal makes it disappear.
			case eCONDITION_TOKEN.ATTACK_SUMMON:
			{
				if(_bSet)
				{
					List<ExtensionActorInterface> listActors = m_cSkillInfo.m_cActor.ExtensionActorManager.GetExtensionActorList(EXTENSION_TYPE.E_RANGE_ATTACK, m_cSkillInfo);
					if(m_cSkillInfo.m_eDamageActionType == eSKILLDAMAGEACTIONTYPE.SKILLDAMAGEACTIONTYPE_PROJECTILE &&
					   listActors != null)
					{
						for(int i = 0; i < listActors.Count; ++i)
						{
							ObjectSupportActor supportActor = listActors[i] as ObjectSupportActor;
							if(supportActor != null)
							{
								if(supportActor.SetAttackRange(m_cSkillInfo.m_cActor, m_cSkillInfo) == true)
								{
									m_iExtensionActor = listActors[i];
									break;
								}
							}
						}
					}
				}
				else
				{
					if(m_cSkillInfo.m_eDamageActionType == eSKILLDAMAGEACTIONTYPE.SKILLDAMAGEACTIONTYPE_PROJECTILE &&
					   m_iExtensionActor != null)
					{
						ObjectSupportActor supportActor = m_iExtensionActor as ObjectSupportActor;
						if(supportActor != null)
						{
							supportActor.SetDisappear();
						}
						m_iExtensionActor = null;
					}
				}
			}
				break;
				
			// Claims the first defense-only extension actor that accepts caster, target and skill.
			// Removal makes it disappear.
			case eCONDITION_TOKEN.WALL:
			case eCONDITION_TOKEN.PHYSICAL_WALL:
			case eCONDITION_TOKEN.MAGIC_WALL:
			case eCONDITION_TOKEN.DEFENCE_SUMMON:
			{
				if(_bSet)
				{
					List<ExtensionActorInterface> listActors = m_cSkillInfo.m_cActor.ExtensionActorManager.GetExtensionActorList(EXTENSION_TYPE.E_DEFENSE_ONLY, m_cSkillInfo);
					
					if(listActors != null)
					{
						for(int i = 0; i < listActors.Count; ++i)
						{
							ObjectDefenseOnlyActor pDefenseActor = listActors[i] as ObjectDefenseOnlyActor;
							if(pDefenseActor != null)
							{
								if(pDefenseActor.SetStartDefenseObject(m_cSkillInfo.m_cActor, m_cActor, m_cSkillInfo) == true)
								{
									m_iExtensionActor = listActors[i];
									break;
								}
							}
						}
					}
				}
				else
				{
					if(m_iExtensionActor != null)
					{
						ObjectDefenseOnlyActor pDefenseActor = m_iExtensionActor as ObjectDefenseOnlyActor;
						if(pDefenseActor != null)
						{
							pDefenseActor.SetDisappear();
						}
						m_iExtensionActor = null;
					}
				}
			}
				break;
				
			// The alpha drop waits 0.3 s in StartStealth. Removal restores full alpha at once.
			case eCONDITION_TOKEN.STEALTH:
				m_cActor.isStealth = _bSet;
				if(_bSet)
				{
					Coroutine AI2 = StartCoroutine(StartStealth());
				}
				else
				{
					SetStealth(_bSet);
				}
				break;
			// Besides the bool flag, a ranged actor keeps the skill as its consecutive-shot skill
			// while the token is set.
			case eCONDITION_TOKEN.RANGE_FAST_SHOT:
			case eCONDITION_TOKEN.TARGET_PROJECTILE:
			{
				m_cActor.SetBoolTypeValue((int)m_eToken, _bSet);
				if(_bSet)
				{
					ObjectRangedActor pRangedActor = m_cActor as ObjectRangedActor;
					if(pRangedActor != null)
					{
						pRangedActor.m_cConsecutivelySkillInfo = m_cSkillInfo;
					}
				}
				else
				{
					ObjectRangedActor pRangedActor = m_cActor as ObjectRangedActor;
					if(pRangedActor != null)
					{
						pRangedActor.m_cConsecutivelySkillInfo = null;
					}
				}
			}
				break;
			// The new element id comes from m_shTickValue. From an opposing caster it is blocked
			// by the actor's attribute immunity; from an allied caster it always applies.
			// ChangeElement then runs with whatever ChangeAttr holds, which may be an earlier
			// value when the change was blocked.
			case eCONDITION_TOKEN.ATTRIBUTE_CHANGE:
				if(_bSet)
				{
					int tempChangeAttr = m_cSkillInfo.m_cBuffInfo.m_shTickValue;
					
					if(m_cActor.m_bIsAlly != m_cSkillInfo.m_cActor.m_bIsAlly)
					{
						if(m_cActor.InGameAblillity != null)
						{
							if(m_cActor.InGameAblillity.m_bAttrImmune[tempChangeAttr] == false)
							{
								m_cActor.ChangeAttr = tempChangeAttr;
							}
						}
					}
					else
					{
						m_cActor.ChangeAttr = tempChangeAttr;
					}
					m_cActor.ChangeElement((eELEMENTTYPE)m_cActor.ChangeAttr);
				}
				else
				{
					m_cActor.ChangeAttr = -1;
					m_cActor.ResetElement(BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetLastAttributeNormalDamage(m_cActor));
				}
				break;
				
			// Mirrors MODIFICATION with its own sound. On removal the shared source is stopped
			// first, and Move plays only if the actor has that clip.
			case eCONDITION_TOKEN.DAMAGE_CHANGE:
				
				if(_bSet)
				{
					m_cActor.isAttackMotion = false;
					
					m_cActor.isDamageChange = _bSet;
					
					if(m_cAvatar == null)
						m_cAvatar = new ObjectAvatar();
					
					if(_bRefresh == false)
					{
						if(!m_cActor.m_bSpecialSkillMotion_Ing) 
						{
							if(m_cSkillInfo.m_cBuffInfo.m_strBodyEff != null)
							{
								if(m_cAvatar.LoadPrefab(m_cSkillInfo.m_cBuffInfo.m_strBodyEff, m_cActor))
								{
									if(source == null)
									{
										source = sAudioManager.getInstance().audioSourceSub;
										if(source != null )
										{
											source.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Battle, "result_berserker");
											source.volume = sAudioManager.getInstance().effectSoundVolume;
											source.Play();
										}
									}

									string strChangeEffKey = m_cSkillInfo.getResPath((int)eSKILL_RESOURCE_INDEX.BASE_ANIMATION_DESTROY_EFFECT);
									if(strChangeEffKey != null && strChangeEffKey.Length > 0)
									{
										m_cAvatar.LoadChangeEffect(strChangeEffKey);
									}
								}
								else
								{
									m_cActor.isDamageChange = false;
								}
							}
							
							bIsSet = false;
						}
					}
				}
				else
				{
					sAudioManager.getInstance().Stop(source);
					if(source != null )
					{
						if(source.clip == null)
						{
							source = sAudioManager.getInstance().audioSourceSub;
							if(source != null )
							{
								source.clip = sAudioManager.getInstance().GetAudioClip(eAudioCategory.Battle, "avatar_mode_cancel");
								source.volume = sAudioManager.getInstance().effectSoundVolume;
								source.Play();
							}
						}
					}

					m_cActor.isDamageChange = false;
					m_cActor.isUseSkill = false;
					m_cActor.isAttackMotion = false;
					
					if(m_cAvatar != null)
					{
						if(m_cActor.getStats != eOBJECTACTORSTATS.DEAD)
							m_cAvatar.Terminate();
					}
					
					if(m_cActor.gameObject.animation.GetClip(StringsManager.GetAnimationString(eANIMATIONCLIP.Move)) != null)
					{
						bool bIsPlaying = m_cActor.playAnimation(eANIMATIONCLIP.Move, 1, false, true);
					}
				}
				
				break;
			// m_fMagicDamageValue is a percent, so 25 is stored as 0.25. Removal stores 0.
			case eCONDITION_TOKEN.INCREASE_HEAL_DAMAGE_PER:
				if(_bSet)
				{
					m_cActor.SetFloatTypeValue((int)m_eToken, (m_cSkillInfo.m_fMagicDamageValue / 100.0f));
				}
				else
				{
					m_cActor.SetFloatTypeValue((int)m_eToken, 0f);
				}
				break;
			}
		}
		
		// 특정 상태 업데이트
		{
			// 스턴 중에는 쿨타임 바가 뜨지 않도록 함
			if(GlobalVariables.INGAME_SKILL_COOL_BAR)
			{
				// IL_SEOM is left out because SetIlseomSkill starts its progress bar with the real
				// duration.
				if(_bSet == true)
				{
					if(m_cActor.m_cConditionProgressPlane != null
					   && m_cSkillInfo.m_cBuffInfo != null && m_eToken != eCONDITION_TOKEN.IL_SEOM)
					{
						m_cActor.m_cConditionProgressPlane.ProgressStart(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
					}
				}
			}
		}
		
		// Only the set path registers the component. The same skill is registered once, matched by
		// SkillInfo.Equals.
		if(_bSet)
		{
			if(m_cActor.SkillMgr != null)
			{
				if(m_cActor.SkillMgr.m_listBuffTableSkill != null)
				{
					SkillBuffDeBuffPassive cFind = m_cActor.SkillMgr.m_listBuffTableSkill.Find(_skill => _skill.m_cSkillInfo.Equals(m_cSkillInfo));
					if(cFind == (SkillBuffDeBuffPassive)null)
					{
						m_cActor.SkillMgr.m_listBuffTableSkill.Add(this);
					}
					
					// Buffs keep the body effect for the buff duration. Debuffs pass 0, so their
					// effect is not destroyed on a timer here.
					if(bIsSet)
					{
						if(IsBuffType())
						{
							AttachEffect(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
						}
						else
						{
							AttachEffect(0);
						}
					}
				}
			}
		}
		
		// Set, removal and refresh all restart both timers from zero.
		m_fElapseTime = 0;
		m_fDurationTime = 0;
		
		// 애니메이션 스피드
		if(_bSet == false)
		{
			if(m_cActor != null)
			{
				// 진행 중이지 않을 경우
				float fFaster = 0f;
				// After removal, skill animation speed is restored. A speed factor above 1 resets
				// the skill speed; otherwise the actor's animation speed is refreshed.
				fFaster = SkillAnimationCategorization.SetSkillAnimationSpeed(ref m_cSkillInfo);
				
				if(fFaster > 1f)
				{
					m_cActor.ResetSkillAnimationSpeed();
				}
				else
				{
					if(m_cActor != null)
					{
						m_cActor.RefreshAnimationSpd();
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Each call grows x and y by 0.04 with z kept at 1. The call that passes 1.4 clamps the scale
	/// to 1.4 and cancels any repeating Invoke of this method by name.
	/// </summary>
	private void ActorScaleUp()
	{
		float fScale = gameObject.transform.localScale.x + (0.04f);
		gameObject.transform.localScale = new Vector3(fScale,  fScale, 1f);
		if(fScale > 1.4f)
		{
			gameObject.transform.localScale = new Vector3(1.4f,  1.4f, 1f);
			CancelInvoke("ActorScaleUp");
		}
	}
	
	/// <summary>
	/// Each call shrinks the scale by 0.04. The call that goes below 1.0 snaps it to one and
	/// cancels the repeating Invoke.
	/// </summary>
	private void ActorScaleDown()
	{
		float fScale = gameObject.transform.localScale.x - 0.04f;
		gameObject.transform.localScale = new Vector3(fScale,  fScale, 1f);
		if(fScale < 1.0f)
		{
			gameObject.transform.localScale = Vector3.one;
			CancelInvoke("ActorScaleDown");
		}
	}
	
	/// <summary>
	/// Starts a waiting IL_SEOM buff, but only while the actor is playing the skill's progress
	/// animation. It stops that animation, sets the duration to 2 s, sets m_bStart, shifts the
	/// actor 0.5 from the enemy team's back X (+0.5 for allies, -0.5 for enemies), deals one damage
	/// pass and spawns the body effect at the new X. Otherwise it returns false and changes
	/// nothing.
	/// </summary>
	public bool SetIlseomSkill()
	{
		if(gameObject.animation.IsPlaying(m_cSkillInfo.m_strProgressAni)) // 스킬과 일섬의 애니메이션 중에서 낮은 애니메이션 쪽을 기준으로 시간을 잡는다.
		{
			// 스킬과 일섬의 애니메이션 중에서 낮은 애니메이션 쪽을 기준으로 시간을 잡는다.
			gameObject.animation.Stop(); // 이 스킬을 지연 시킴
			m_fDurationTime = 0f;
			m_cSkillInfo.m_cBuffInfo.m_fDurationTime = 2f;
			m_bStart = true;        // 일섬 편법
			
			
			float fPosX = InGameLoader.m_cInGameMain.GetEnemyTeamBackPosX(m_cActor);
			
			if(m_cActor.m_bIsAlly)
			{
				fPosX += 0.5f;
			}
			else
			{
				fPosX -= 0.5f;
			}
			
			m_cActor.Position = new Vector3 (fPosX, m_cActor.Position.y, m_cActor.Position.z);
			
			// 일점사에 쓰인다.
			if(m_cActor.m_cConditionProgressPlane != null)
			{
				m_cActor.m_cConditionProgressPlane.ProgressStart(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
			}
			
			UpdateIlSeomDamage();
			
			// 이펙트 처리
			// InGameLoader 참고
			if(m_cSkillInfo.m_cBuffInfo.m_strBodyEff != null)
			{
				string strPreLoadKey = string.Format("Prefab/effect_prefab/{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(
					(int)FILEDOWN_LIST.RESOURCE_EFFECT, m_cSkillInfo.m_cBuffInfo.m_strBodyEff));
				m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strPreLoadKey, "Effect", true);
				if(m_gObjEffect != null)
				{
					m_gObjEffect.transform.position = new Vector3(m_cActor.Position.x, m_gObjEffect.transform.position.y, m_gObjEffect.transform.position.z);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hits every actor on the opposing side once with tick damage calculated from the caster and
	/// skill. It runs once from SetIlseomSkill and once more when the IL_SEOM token is removed.
	/// </summary>
	public void UpdateIlSeomDamage()
	{
		
		List<ObjectActor> arrActorList;
		if(m_cActor.m_bIsAlly)
			arrActorList = InGameLoader.m_cInGameMain.NowEnemyList;
		else
			arrActorList = InGameLoader.m_cInGameMain.NowAllyList;
		
		List<ObjectActor> AttackIlSeomActors = arrActorList;
		
		
		for(int i = 0; i < AttackIlSeomActors.Count; i++)
		{
			float fDamage = AttackIlSeomActors[i].UpdateBuffTickDamageCalculate(m_cSkillInfo.m_cActor, m_cSkillInfo, true);
			
			bool bDamageResult = AttackIlSeomActors[i].updateDamage(fDamage, 0, m_cSkillInfo.m_cActor, null, false, m_cSkillInfo, true, false, false, true);
		}
		
	}
	
	
	/// <summary>
	/// Does nothing while the game is paused, while the skill or buff info is missing, or before
	/// m_bStart is set.
	/// </summary>
	private void Update()
	{
		if(GlobalVariables.g_bIsPause)
		{
			return;
		}
		
		if(m_cSkillInfo == null || m_cSkillInfo.m_cBuffInfo == null)
			return;
		
		if(m_bStart == false)
		{
			return;
		}
		
		// Both timers advance by unscaled delta times timeScale, so they follow game speed and
		// stop at timeScale 0.
		m_fElapseTime += Time.unscaledDeltaTime * Time.timeScale;		
		m_fDurationTime += Time.unscaledDeltaTime * Time.timeScale;
		
		// Tick 타입 업데이트(잠식)
		if(m_bIsNoneCondition == false && m_cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.NONE)
		{
			switch(m_eToken)
			{
			case eCONDITION_TOKEN.IGNORE_NOCKBACK:
			case eCONDITION_TOKEN.FIXED_POSITION:
			case eCONDITION_TOKEN.MODIFICATION:
			case eCONDITION_TOKEN.ANTI_DEBUFF: // 상대편 정보를 알아야 함으로 여기서 실제적인 처리는 하지 않는다.
				break;
			case eCONDITION_TOKEN.DOT_HEAL_PER:
				// With m_fBuffTick 1 and a 4 s duration, UpdateTick runs about four times before
				// the duration check ends the buff. Leftover time past each tick is dropped when
				// the timer resets to 0.
				if(m_bIsTickType && m_fElapseTime >= m_cSkillInfo.m_cBuffInfo.m_fBuffTick)
				{
					UpdateTick();
					m_fElapseTime = 0f;
				}
				break;
			case eCONDITION_TOKEN.CHAOS:
				break;
			case eCONDITION_TOKEN.RISING:
				if(m_bIsTickType && m_fElapseTime >= m_cSkillInfo.m_cBuffInfo.m_fBuffTick)
				{
					UpdateTick();
					m_fElapseTime = 0f;
				}
				
				// RISING ends as soon as either the caster or the target has no HP or is dead or
				// dying.
				if(m_cSkillInfo.m_cActor != null)
				{
					if(m_cSkillInfo.m_cActor.healthPoint <= 0)
					{
						Terminate();
					}
					
					if(m_cSkillInfo.m_cActor.IsDead || m_cSkillInfo.m_cActor.m_bIsDeadPlayAni)
					{
						Terminate();
					}
				}
				
				if(m_cActor != null)
				{
					if(m_cActor.healthPoint <= 0)
					{
						Terminate();
					}
					
					if(m_cActor.IsDead || m_cActor.m_bIsDeadPlayAni)
					{
						Terminate();
					}
				}
				
				break;
			case eCONDITION_TOKEN.PULL:
			case eCONDITION_TOKEN.TELEPORT_ATTACK:
				if(m_cTargetActor != null)
				{
					if(m_cTargetActor.IsDead)
					{
						Terminate();
					}
				}
				break;
			// At the end of its duration the invincibility breaks through DestroySparkBall, which
			// also terminates the buff.
			case eCONDITION_TOKEN.INVINCIBLE:
				if(m_fDurationTime >= m_cSkillInfo.m_cBuffInfo.m_fDurationTime)
				{
					DestroySparkBall();
				}
				break;
			// The barrier ends when its points are used up. The return skips the duration check,
			// so barriers last until broken.
			case eCONDITION_TOKEN.BARRIER:
				if(m_cActor.BarrierPoint <= 0)
				{
					m_cActor.BarrierPoint = 0f;
					DestroySparkBall();
				}
				return;
			case eCONDITION_TOKEN.PHYSICAL_BARRIER:
				if(m_cActor.PhysicalBarrierPoint <= 0)
				{
					m_cActor.PhysicalBarrierPoint = 0f;
					DestroySparkBall();
				}
				return;
			case eCONDITION_TOKEN.MAGIC_BARRIER:
				if(m_cActor.MagicBarrierPoint <= 0)
				{
					m_cActor.MagicBarrierPoint = 0f;
					DestroySparkBall();
				}
				return;
			case eCONDITION_TOKEN.DOT:
			case eCONDITION_TOKEN.DOT_HEAL:
				if(m_bIsTickType && m_fElapseTime >= m_cSkillInfo.m_cBuffInfo.m_fBuffTick)
				{
					UpdateTick();
					m_fElapseTime = 0f;
				}
				break;
				
			case eCONDITION_TOKEN.MOVE_CONTROL:
				
				// The target X is the origin plus m_fBuffTick, with the direction set by isInverse
				// and reversed under horror, clamped to ±5.9. Progress is t = 0.7 * sqrt(2.5 *
				// elapsed), so t reaches 1 after about 0.82 s. Lerp clamps t, and the buff ends on
				// the first frame where t exceeds 1.
				if(m_cActor.isPushBack)
				{
					// 강제 이동 시킴
					// 현재 위치를 저장 시키면 이상하게 움직임. 때문에 처음에 부여되었을 때는 X값을 받아 울 때 처럼 하게 처리
					Vector3 vStartPos = new Vector3(m_cActor.Position.x, m_cActor.Position.y, m_cActor.Position.z);
						vStartPos.x = m_fOriginPosX;
					Vector3 vEndPos = vStartPos;
					
					if(m_cActor.isHorror)
					{
						vEndPos.x = vStartPos.x + (m_cSkillInfo.m_cBuffInfo.m_fBuffTick * (m_cActor.isInverse == true ? -1 : 1));
					}
					else
					{
						vEndPos.x = vStartPos.x + (m_cSkillInfo.m_cBuffInfo.m_fBuffTick * (m_cActor.isInverse == false ? -1 : 1));
					}
					
					if(m_cActor.isInverse)
					{
						vEndPos.x = Mathf.Min(vEndPos.x, 5.9f);
					}
					else
					{
						vEndPos.x = Mathf.Max(vEndPos.x, -5.9f);
					}
					
					float fTimeValue = Mathf.Sqrt((m_fElapseTime * 2.5f)) * 0.7f;
					m_cActor.Position = Vector3.Lerp(vStartPos, vEndPos, fTimeValue); // 부드럽게 이동 시킴
					
					if(fTimeValue > 1f)
					{
						Terminate();
					}
				}
				break;
			// Same slide as MOVE_CONTROL, driven by the levitation flag.
			case eCONDITION_TOKEN.LEVITATION:
				
				if(m_cActor.isLevitation)
				{
					// 강제 이동 시킴
					// 현재 위치를 저장 시키면 이상하게 움직임. 때문에 처음에 부여되었을 때는 X값을 받아 울 때 처럼 하게 처리
					Vector3 vStartPos = new Vector3(m_cActor.Position.x, m_cActor.Position.y, m_cActor.Position.z);
						vStartPos.x = m_fOriginPosX;
					Vector3 vEndPos = vStartPos;
					
					if(m_cActor.isHorror)
					{
						vEndPos.x = vStartPos.x + (m_cSkillInfo.m_cBuffInfo.m_fBuffTick * (m_cActor.isInverse == true ? -1 : 1));
					}
					else
					{
						vEndPos.x = vStartPos.x + (m_cSkillInfo.m_cBuffInfo.m_fBuffTick * (m_cActor.isInverse == false ? -1 : 1));
					}
					
					if(m_cActor.isInverse)
					{
						vEndPos.x = Mathf.Min(vEndPos.x, 5.9f);
					}
					else
					{
						vEndPos.x = Mathf.Max(vEndPos.x, -5.9f);
					}
					
					float fTimeValue = Mathf.Sqrt((m_fElapseTime * 2.5f)) * 0.7f;
					m_cActor.Position = Vector3.Lerp(vStartPos, vEndPos, fTimeValue); // 부드럽게 이동 시킴
					
					if(fTimeValue > 1f)
					{
						Terminate();
					}
				}
				break;
			// Returns early, like the barriers, so this token never times out by duration here.
			case eCONDITION_TOKEN.DEFENCE_SUMMON:
				return;
			case eCONDITION_TOKEN.DAZE:
			case eCONDITION_TOKEN.HORROR:
				break;
			case eCONDITION_TOKEN.STEALTH:
				break;
			case eCONDITION_TOKEN.MAGIC_WALL:
			case eCONDITION_TOKEN.PHYSICAL_WALL:
			case eCONDITION_TOKEN.WALL:
				break;
			}
		}
		
		// A zero or negative duration never times out here.
		if(m_cSkillInfo.m_cBuffInfo.m_fDurationTime > 0f && m_fDurationTime >= m_cSkillInfo.m_cBuffInfo.m_fDurationTime)  // 일점사에 쓰연다.
		{
			m_fDurationTime = 0f;
			Terminate();
		}
	}
	
	/// <summary>
	/// Destroys the first child of the actor whose lower-cased name contains "sparkball", then the
	/// stored effect.
	/// </summary>
	public void DestroySlashRunEffect()
	{
		Transform[] transformChildList = m_cActor.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i = 0;i < transformChildList.Length;i++)
		{
			if(transformChildList[i].name.ToLower().Contains("sparkball"))
			{
				GameObject.Destroy(transformChildList[i].gameObject);
				break;
			}
		}
		
		if(m_gObjEffect != null)
		{
			UnityEngine.Object.Destroy(m_gObjEffect);
		}
	}
	
	/// <summary>
	/// Acts only while m_bStart is true, so passives and parked HEAD_BUTT or IL_SEOM buffs are left
	/// alone. The order is: icons, then token and stat reversal, then removal from the list, then
	/// hiding the progress bar, then destroying this component.
	/// </summary>
	public void Terminate()
	{
		if(m_bStart == true)
		{
			if(m_cActor.m_bIsAlly)
			{
				// Buff icons are cleared only for allies. The debuff icon is cleared for both
				// sides.
				InGameLoader.m_cInGameMain.SetBuffIcon(ref m_cActor, ref m_cSkillInfo, false);
			}
			
			InGameLoader.m_cInGameMain.SetDeBuffIcon(ref m_cActor, ref m_cSkillInfo, false);
			
			SetConditionToken(false, false);
			
			// Find returns the first entry with the same unique key, which is the one removed.
			SkillBuffDeBuffPassive cFind = (m_cActor.SkillMgr).m_listBuffTableSkill.Find(_find => _find.m_cSkillInfo.m_nUniqueKey.Equals(m_cSkillInfo.m_nUniqueKey));
			if(cFind != (SkillBuffDeBuffPassive)null)
			{
				bool bFind = (m_cActor.SkillMgr).m_listBuffTableSkill.Remove(cFind);
			}
			
			if(m_cActor.m_cConditionProgressPlane != null)
			{
				m_cActor.m_cConditionProgressPlane.HideCoolDownBar();
			}
			
			m_bStart = false;
			UnityEngine.Object.Destroy(this);
		}
	}
	
	public void TerminateImmediately() // 버프/디버프 초기화 중에 부여되면 안되는 버프/디버프의 경우는 즉시 보여주도록 처리
	{
		// Removes this instance itself rather than matching by key, and skips icon, stat and token
		// reversal.
		bool bFind = (m_cActor.SkillMgr).m_listBuffTableSkill.Remove(this);
		m_bStart = false;
		UnityEngine.Object.Destroy(this);
	}
	
	/// <summary>
	/// DOT deals m_shTickValue as flat damage each tick; the caster is passed as the damage source
	/// only when Settings.INVERSE_DMG_OBJ is set. DOT_HEAL heals a flat amount. DOT_HEAL_PER heals
	/// m_shTickValue thousandths of full HP, so full HP 2000 with 50 heals 100, truncated to an
	/// int.
	/// </summary>
	private void UpdateTick()
	{
		// 공격
		switch(m_eToken)
		{
		case eCONDITION_TOKEN.DOT:// 잠식
		{
			if(Settings.INVERSE_DMG_OBJ)
			{
				bool bDamageResult = m_cActor.updateDamage(m_cSkillInfo.m_cBuffInfo.m_shTickValue, 0f, m_cSkillInfo.m_cActor, null, true, m_cSkillInfo, true, true, true, true);
			}
			else
			{
				bool bDamageResult = m_cActor.updateDamage(m_cSkillInfo.m_cBuffInfo.m_shTickValue, 0f, null, null, true, m_cSkillInfo, true, true, true, true);
			}
			
			// 틱 데미지용 이펙트 붙이기
			AttachEffect(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
		}
			break;
		case eCONDITION_TOKEN.DOT_HEAL: // 간지럼
		{
			m_cActor.DamageHealNumber(m_cSkillInfo.m_cBuffInfo.m_shTickValue);
			m_cActor.healthPoint += m_cSkillInfo.m_cBuffInfo.m_shTickValue;
			
			AttachEffect(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
		}
			break;
		case eCONDITION_TOKEN.RISING:
		{
			// RISING damage is recalculated each tick from the caster and skill rather than read
			// from the buff.
			float fDamage = m_cActor.UpdateBuffTickDamageCalculate(m_cSkillInfo.m_cActor, m_cSkillInfo, true);
			bool bDamageResult = m_cActor.updateDamage(fDamage, 0f, null, null, false, m_cSkillInfo, true, false, false, true);
		}
			break;
		case eCONDITION_TOKEN.DOT_HEAL_PER:
		{
			float fDamage = m_cActor.fullHealthPoint * (m_cSkillInfo.m_cBuffInfo.m_shTickValue / 1000.0f); // 힐 계수 체크 필요
			m_cActor.DamageHealNumber((int)fDamage);
			m_cActor.healthPoint += (int)fDamage;
			
			AttachEffect(m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
		}
			break;
		}
	}
	
	/// <summary>
	/// Compares this running effect with an incoming skill; true means the current one is kept, by
	/// the rule for m_eToken. The long control tokens keep it while elapsed time is below the new
	/// duration. DOT totals compare duration / tick * value: 6 / 2 * 15 = 45 beats 4 / 1 * 10 = 40.
	/// Barriers compare duration * value. Any other token keeps it once elapsed time exceeds the
	/// new duration.
	/// </summary>
	public bool IsCheckUpdateConditionToken(ref SkillInfo _cSkillInfo)
	{
		switch(m_eToken)
		{
		// 지속시간이 비교적 긴 것으로 체크
		case eCONDITION_TOKEN.STUN:
		case eCONDITION_TOKEN.SILENT:
		case eCONDITION_TOKEN.INVINCIBLE:
		case eCONDITION_TOKEN.IGNORE_NOCKBACK:
		case eCONDITION_TOKEN.FIXED_POSITION:
		case eCONDITION_TOKEN.MODIFICATION:
			if(m_fDurationTime < _cSkillInfo.m_cBuffInfo.m_fDurationTime)
				return true;
			break;
			
		case eCONDITION_TOKEN.DOT:
		case eCONDITION_TOKEN.DOT_HEAL:
		{
			// 중첩되는 상황이면
			float fCurTotalDamage = m_cSkillInfo.m_cBuffInfo.m_fDurationTime / m_cSkillInfo.m_cBuffInfo.m_fBuffTick * m_cSkillInfo.m_cBuffInfo.m_shTickValue; // 4.0 / 1 * 10
			float fWillApplieTotalDamage = _cSkillInfo.m_cBuffInfo.m_fDurationTime / _cSkillInfo.m_cBuffInfo.m_fBuffTick * _cSkillInfo.m_cBuffInfo.m_shTickValue;
			
			if(fCurTotalDamage > fWillApplieTotalDamage)
			{
				return true; // 걸지 말고 넘어감
			}
		}
			break;
		case eCONDITION_TOKEN.BARRIER:
		case eCONDITION_TOKEN.PHYSICAL_BARRIER:
		case eCONDITION_TOKEN.MAGIC_BARRIER:
		{
			// 쉴드 기믹 중첩용
			float fCurTotalDamage = m_cSkillInfo.m_cBuffInfo.m_fDurationTime * m_cSkillInfo.m_cBuffInfo.m_shTickValue;
			float fWillApplieTotalDamage = _cSkillInfo.m_cBuffInfo.m_fDurationTime	* _cSkillInfo.m_cBuffInfo.m_shTickValue;
			
			if(fCurTotalDamage > fWillApplieTotalDamage)
			{
				return true;
			}
		}
			break;
		default:
			if(m_fDurationTime > _cSkillInfo.m_cBuffInfo.m_fDurationTime)
				return true;
			break;
		}
		
		return false;
	}
	
	/// <summary>
	/// Attaches the body effect named in the buff. It returns without change when the name is null
	/// or empty or the actor has no effectBody. A positive fDestroyTime schedules the effect's
	/// destruction.
	/// </summary>
	private void AttachEffect(float fDestroyTime)
	{
		// 효과 지속시간 바디 이펙트(continue) attachehefect 메소드 호출
		// 효과 지속시간 취득, 스킬 데이터 변경 있을 수 있음. (ex.부가옵션)
		// 체력바에 버프 이펙트 복제해 오기__ NGUI에 붙이기
		
		string strBodyEffect = string.Empty;
		strBodyEffect = m_cSkillInfo.m_cBuffInfo.m_strBodyEff;
		
		if(strBodyEffect == null)
			return;
		
		if(strBodyEffect.Length <= 0)
			return;
		
		if(m_cActor.effectBody == null)
			return;
		
		// STUN, SILENT and HORROR attach to the HP node when there is one, so they show near the
		// health bar. All other tokens attach to effectBody.
		if(m_eToken == eCONDITION_TOKEN.STUN ||  m_eToken == eCONDITION_TOKEN.SILENT
		   || m_eToken == eCONDITION_TOKEN.HORROR)
		{
			if(m_cActor.HPNode != null)
			{
				m_gObjEffect = InGameLoader.LoadToActorFromKey(strBodyEffect, m_cActor, m_cActor.HPNode.gameObject);
				
				// Heroes get a flipped rotation that depends on side, a -1 x scale, and an offset
				// 0.15 below the node. Other actor types sit 0.15 above it.
				if(m_cActor.m_eHeroType == eACTOR_INGAME_TYPE.HERO)
				{
					if(m_cActor.m_bIsAlly)
					{
						m_gObjEffect.transform.eulerAngles = new Vector3(180f, 0f, 0f);
					}
					else
					{
						m_gObjEffect.transform.eulerAngles = new Vector3(180f, -180f, -180f);
					}
					
					m_gObjEffect.transform.localScale = new Vector3(-1f, 1f, 1f);
					m_gObjEffect.transform.localPosition = new Vector3(0f, -0.15f, 0f);
				}
				else
				{
					m_gObjEffect.transform.localPosition = new Vector3(0f, 0.15f, 0f);
				}
			}
			else
			{
				m_gObjEffect = InGameLoader.LoadToActorFromKey
										(strBodyEffect, m_cActor, m_cActor.effectBody.gameObject);
			}
		}
		else
		{
			m_gObjEffect = InGameLoader.LoadToActorFromKey
									(strBodyEffect, m_cActor, m_cActor.effectBody.gameObject);
		}
		
		if(m_gObjEffect == null)
			return;
		
		if(fDestroyTime > 0f)
			Destroy(m_gObjEffect, fDestroyTime);
	}
	
	/// <summary>
	/// After the delay, stops every legacy ParticleEmitter in the effect so no new particles spawn,
	/// then destroys the effect one second later through DestroyEffect.
	/// </summary>
	IEnumerator InvisibleEffectEmit(float _fDestroyTime)
	{
		yield return new WaitForSeconds(_fDestroyTime);
		if(m_gObjEffect != null)
		{
			ParticleEmitter[] arrPE = m_gObjEffect.GetComponentsInChildren<ParticleEmitter>();
			if(arrPE != null)
			{
				for(int i = 0 ; i < arrPE.Length ; i++)
				{
					arrPE[i].enabled = false;
				}
			}
			Coroutine AIC = StartCoroutine(DestroyEffect());
		}
	}
	
	IEnumerator DestroyEffect()
	{
		yield return new WaitForSeconds(1f);
		if(m_gObjEffect != null)
		{
			UnityEngine.Object.Destroy(m_gObjEffect);
		}
	}
	
	/// <summary>
	/// Plays a break effect on the actor's effectBody and removes matching invincibility objects.
	/// Every exit path ends the buff through Terminate.
	/// </summary>
	void DestroySparkBall()
	{
		// 파괴 이펙트 생성
		string strEffectKey = "Prefab/effect_prefab/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)FILEDOWN_LIST.RESOURCE_EFFECT, ObjectActor.strSparkBallDestroyPreKey);
		
		if(string.IsNullOrEmpty(strEffectKey))
		{
			UnityEngine.Object.Destroy(m_gObjEffect);
			Terminate();
			return;
		}
		
		// A key equal to the bare prefix means the resource lookup added no name.
		if(strEffectKey.Equals("Prefab/effect_prefab/"))
		{
			UnityEngine.Object.Destroy(m_gObjEffect);
			Terminate();
			return;
		}
		
		GameObject pPreLoadEffect = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strEffectKey);
		if(pPreLoadEffect == null)
		{
			Terminate();
			return;
		}
		
		// SetParent keeps world position by default, so the prefab's local position, rotation and
		// scale are reapplied after parenting.
		GameObject pEffect = Instantiate(pPreLoadEffect) as GameObject;
		
		if(pEffect != null)
		{
			Vector3 vLocalPosition = pEffect.transform.localPosition;
			Quaternion vLocalRotation = pEffect.transform.localRotation;
			Vector3 vLocalScale = pEffect.transform.localScale;
			
			pEffect.transform.SetParent(m_cActor.effectBody.transform);
			pEffect.transform.localPosition = vLocalPosition;
			pEffect.transform.localRotation = vLocalRotation;
			pEffect.transform.localScale = vLocalScale;
		}
		
		string strSparkBallDestroyPreKey = m_cSkillInfo.getResPath((int)eSKILL_RESOURCE_INDEX.INVINCIBLE_DESTROY_EFFECT);
		if(strSparkBallDestroyPreKey == null || strSparkBallDestroyPreKey.Length <= 0)
		{
			UnityEngine.Object.Destroy(m_gObjEffect);
			Terminate();
			return;
		}
		
		// 액터와 Effect 파괴
		Component[] components = m_cActor.effectBody.gameObject.GetComponentsInChildren<Component>();
		for(int i = 0;i < components.Length;i++)
		{
			if(components[i] == null || components[i].gameObject == null)
			{
				continue;
			}
			
			string strGameObjectName = components[i].gameObject.name.Replace("(Clone)", string.Empty);
			if(strGameObjectName == null || strGameObjectName.Length <= 0)
			{
				continue;
			}
			
			if(strSparkBallDestroyPreKey.Contains(strGameObjectName))
			{
				DestroyImmediate(components[i].gameObject);
			}
		}
		
		UnityEngine.Object.Destroy(m_gObjEffect);
		Terminate();
	}
	
	/// <summary>
	/// Creates the drop helper once, asks it to drop a spoil item of the given type at the actor's
	/// X and base Y using the in-game random generator, then starts the spoil effect.
	/// </summary>
	void SpoilProcess(int _nType)
	{
		if(m_cSpoilDrop == null)
			m_cSpoilDrop = new InGameMonsterDropItem();
		
		m_cSpoilDrop.DropSpoilItem(InGameLoader.m_cInGameMain, m_cActor.m_cCharInfo.m_nUID,
		                           new Vector3(m_cActor.Position.x, m_cActor.OriginPosY, m_cActor.Position.z), InGameLoader.m_cInGameMain.RandomGenerator().getRandom(), _nType);
		
		Coroutine AC = StartCoroutine(SpoilEffect());
	}
	
	/// <summary>
	/// After one second, loads the effect and parents it to the HP node with its local transform
	/// kept, then raises it 0.1 in world Y. With a positive buff duration it is destroyed after
	/// that time.
	/// </summary>
	IEnumerator SpoilEffect()
	{
		yield return new WaitForSeconds(1f);
		
		string strSpoilKey = m_cSkillInfo.getResPath((int)eSKILL_RESOURCE_INDEX.INVINCIBLE_DESTROY_EFFECT);
		
		if(string.IsNullOrEmpty(strSpoilKey)) yield break;
		
		m_gObjEffect = InGameLoader.LoadPreLoadEffect(strSpoilKey, m_cActor.isInverse);
		
		if(m_gObjEffect == null)
			yield break;
		
		Vector3 vOriginPosition = m_gObjEffect.transform.localPosition;
		Vector3 vOriginScale = m_gObjEffect.transform.localScale;
		Quaternion vOriginRotation = m_gObjEffect.transform.localRotation;
		
		m_gObjEffect.transform.parent = m_cActor.HPNode.gameObject.transform;
		m_gObjEffect.transform.localPosition = vOriginPosition;
		m_gObjEffect.transform.localScale = vOriginScale;
		m_gObjEffect.transform.localRotation = vOriginRotation;
		
		vOriginPosition = m_gObjEffect.transform.position;
		vOriginPosition.y += 0.1f;
		m_gObjEffect.transform.position = vOriginPosition;
		
		
		if(m_cSkillInfo.m_cBuffInfo != null && m_cSkillInfo.m_cBuffInfo.m_fDurationTime > 0f)
		{
			Destroy(m_gObjEffect, m_cSkillInfo.m_cBuffInfo.m_fDurationTime);
		}
	}
	
	/// <summary>
	/// Waits m_fBuffTick seconds, or one frame when that is zero or negative, then plays the drop
	/// direction for the stored spoil drop.
	/// </summary>
	IEnumerator DropDirectionDelay()
	{
		if(m_cSkillInfo.m_cBuffInfo == null)
			yield break;
		
		if(m_cSkillInfo.m_cBuffInfo.m_fBuffTick <= 0f)
			yield return null;
		else
			yield return new WaitForSeconds(m_cSkillInfo.m_cBuffInfo.m_fBuffTick);
		
		Vector3 vActorPosition = m_cActor.Position;
		vActorPosition.y = m_cActor.OriginPosY;
		// Each call increments the shared z counter so drops stack toward the camera: count 0
		// gives z -7, count 3 gives z -7.3.
		vActorPosition.z = -7f - (InGameLoader.m_cInGameMain.DROP_SPOIL_ITEM_Z_COUNT++ * 0.1f);
		
		InGameLoader.m_cInGameMain.m_listDropInfo.Add(m_cSpoilDrop);
		m_cSpoilDrop.DropItemDirection(InGameLoader.m_cInGameMain, vActorPosition, true);
	}
	
	/// <summary>
	/// Same placement as DropDirectionDelay without the wait. SpoilProcess must have run first to
	/// create m_cSpoilDrop.
	/// </summary>
	public void SpoilEarn()
	{
		Vector3 vActorPosition = m_cActor.Position;
		vActorPosition.y = m_cActor.OriginPosY;
		vActorPosition.z = -7f - (InGameLoader.m_cInGameMain.DROP_SPOIL_ITEM_Z_COUNT++ * 0.1f);
		
		InGameLoader.m_cInGameMain.m_listDropInfo.Add(m_cSpoilDrop);
		m_cSpoilDrop.DropItemDirection(InGameLoader.m_cInGameMain, vActorPosition, true);
	}
	
	
	/// <summary>
	/// Sets alpha to 0.4 when stealthed and 1 otherwise, only on materials that have a _Color
	/// property. Reading Renderer.material gives each renderer its own material instance.
	/// </summary>
	public void SetStealth(bool _bSet)
	{
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		if(renderers != null) // 현재 알파값이 몸,머리,무기가 각각 달라서 변경시에 문제가 발생
		{
			for(int i = 0; i < renderers.Length; i++)
			{
				if(renderers[i].material.HasProperty("_Color"))
				{
					Color tempColor = renderers[i].material.color;
					tempColor.a = (_bSet == true ? 0.4f : 1f);
					renderers[i].material.color = tempColor;
				}
			}
		}
	}
	
	/// <summary>
	/// The alpha drop is delayed by 0.3 s so it follows the teleport or stealth start.
	/// </summary>
	IEnumerator StartStealth()
	{
		yield return new WaitForSeconds(0.3f);
		SetStealth(true);
	}
	
	// onApplicationpause에 등록
	public void LateChange()
	{
		if(m_cSkillInfo == null)
			return;
		
		if(m_cSkillInfo.m_cBuffInfo == null)
			return;
		
		if(m_cAvatar != null)
		{
			if(m_cActor != null)
			{
				if(m_cSkillInfo.m_cBuffInfo.m_strBodyEff != null)
				{
					if(m_cActor.isChange == false) // 검을 변경 안되는 이펙트(변경 외의 등의 이펙트)
					{
						m_cAvatar.LoadPrefab(m_cSkillInfo.m_cBuffInfo.m_strBodyEff, m_cActor);
					}
				}
			}
		}

		string strChangeEffKey = m_cSkillInfo.getResPath((int)eSKILL_RESOURCE_INDEX.BASE_ANIMATION_DESTROY_EFFECT);
		if(strChangeEffKey != null && m_cAvatar != null
		   && strChangeEffKey.Length > 0)
		{
			m_cAvatar.LoadChangeEffect(strChangeEffKey);
		}
	}
	
	public void OnDestroy()
	{
	}
}
