/*
 * Holds the fields and small accessors the other ObjectActor parts work on: placement transforms
 * that fall back to the component's own transform, effect and renderer handles, helpers made on
 * first use, the three ability sets, battle flags and per-element damage totals. Condition states
 * live in one object array indexed by eCONDITION_TOKEN. The typed properties read it through
 * GetBool, GetFloat and GetInt, which answer false, 0 or -1 when the array is null or the slot
 * holds another type, while every setter writes straight into it. The gate queries combine those
 * flags with getStats and healthPoint, and the coroutines delay skill effects or drop the current
 * skill after its buff.
 */
using UnityEngine;
using System;
using COMMONTYPE;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The state the other ObjectActor parts share: transforms and effect nodes, the ability sets,
/// the battle flags, the per-token condition values (m_arrConditionValue, typed by
/// IsIntType/IsNullType/IsFloatType_ConditionValue) and the small queries built on them.
/// </summary>
public partial class ObjectActor : BaseObject
{
	/// <summary>Resource key of the spark ball's destroy effect.</summary>
	public static string strSparkBallDestroyPreKey = "SparkBall_Destroy";

	#region Identity and placement
	private static int s_nNextActorID = 0;
	/// <summary>
	/// The pre-increment makes the first actor 1, so 0 never names an actor; the counter is static
	/// and only grows.
	/// </summary>
	private int m_nActorID = ++s_nNextActorID;

	/// <summary>Unique per actor instance; keys the per-actor dictionaries.</summary>
	public int ActorID { get { return m_nActorID; } }

	public eACTOR_INGAME_TYPE m_eHeroType = eACTOR_INGAME_TYPE.HERO;
	public int m_nFormation = 0;
	public int m_nUIIconIndex = -1;
	public bool m_bIsEmployed = false;
	public bool m_bIsEmployedOut = false;
	public InvenItemInfo[] m_cInvenItemInfo = null;
	public eGRADE m_eAvatarGrade = eGRADE.UNKNOWN;
	public int m_nAvatarEnchant = 0;
	public long m_lSequence = -1;
	/// <summary>UID of the equipment skill shown on the actor's skill button.</summary>
	public int m_nEquipmentSkillUID = 0;

	/// <summary>
	/// Null means the model has no separate transform; Position and ActorTransform then use the
	/// component's own transform.
	/// </summary>
	protected Transform m_tmObjectTransform = null;
	protected Transform m_tmObjectEyeNode = null;
	protected Transform m_tmObjectBodyNode = null;
	protected Transform m_tmHPNode = null;
	protected Transform m_tmSkillMsg = null;

	public Vector3 Position
	{
		get { return m_tmObjectTransform != null ? m_tmObjectTransform.position : transform.position; }
		set
		{
			// Setting Position before a model transform exists adopts the component's transform,
			// so later reads and writes go to the same object.
			if (m_tmObjectTransform == null)
				m_tmObjectTransform = transform;
			m_tmObjectTransform.position = value;
		}
	}

	public Transform ActorTransform { get { return m_tmObjectTransform != null ? m_tmObjectTransform : transform; } }
	public Transform HPNode { get { return m_tmHPNode; } }
	/// <summary>The y the actor stands on (before knock-up or levitation).</summary>
	public float OriginPosY { get { return m_fCharacterOriginY; } }
	public float m_fCharacterOriginY = 0f;
	public float m_fProjectilePosY = 0.5f;
	/// <summary>Extra height of each further projectile of a volley.</summary>
	protected float m_fProjectileAddPosY = 0.1f;

	public Transform BubbleSpeech()
	{
		// Takes the first present of the skill message node, the HP node and ActorTransform, so a
		// speech bubble always gets an anchor.
		return m_tmSkillMsg != null ? m_tmSkillMsg : (m_tmHPNode != null ? m_tmHPNode : ActorTransform);
	}
	#endregion

	#region Effects and rendering
	protected GameObject m_gObjEffectBody = null;
	protected GameObject m_gObjEffectParent = null;
	protected GameObject m_gObjEffectWeapon = null;
	public GameObject m_gObjAvatar = null;
	protected GameObject m_gObjCH_BodyOriginEffect = null;
	protected GameObject m_gObjCH_BodyChangeEffect = null;
	protected GameObject[] m_gObjMoveDust = null;
	public GameObject projectileNode = null;

	public GameObject effectBody { get { return m_gObjEffectBody; } set { m_gObjEffectBody = value; } }
	public GameObject effectParent { get { return m_gObjEffectParent; } set { m_gObjEffectParent = value; } }
	public GameObject bodyOriginEffect { get { return m_gObjCH_BodyOriginEffect; } set { m_gObjCH_BodyOriginEffect = value; } }

	protected Renderer[] m_mrs = null;
	protected Material m_material = null;
	protected Color m_colOrigin = Color.white;
	protected Color m_colBlinkColor = Color.white;
	protected bool m_bIsBlink = false;
	protected int m_nBlinkCount = 0;
	protected float m_fBlinkElapseTime = 0f;
	/// <summary>Flashes per blink.</summary>
	protected int CNT_BLINK = 2;

	protected AudioSource m_asMoveSound = null;
	public HP_Plane m_cHPPlane = null;
	protected UpdateHealthPoint m_cUpdateHPBar = null;
	public ConditionProgress_Plane m_cConditionProgressPlane = null;
	protected SkillActMsg m_cSkillActMsg = null;
	protected ObjectChangeFacial m_cFacial = null;
	public bool[] m_bDamageUICount = new bool[5];
	#endregion

	#region Components
	public ObjectActorSkillManager SkillMgr
	{
		get
		{
			// Made on first read with this actor as owner, so the property never returns null.
			if (m_cObjectActorSkillMgr == null)
				m_cObjectActorSkillMgr = new ObjectActorSkillManager(this);
			return m_cObjectActorSkillMgr;
		}
	}

	public ActorSpecialMovingCotroller m_cSpecialMovingController = null;
	protected ObjectExceptionFunctions m_cExceptionFunctions = null;
	protected ObjectActorGameObjectPool m_cGameObjectPool = null;
	public AIProcessManager m_cAIProcessManager = null;
	protected ActorStateMachine m_cStateMachine = null;

	private ExtensionActorManager m_cExtensionActorManager = null;
	public ExtensionActorManager ExtensionActorManager
	{
		get
		{
			// Same first-use pattern as SkillMgr; the manager is made without an owner.
			if (m_cExtensionActorManager == null)
				m_cExtensionActorManager = new ExtensionActorManager();
			return m_cExtensionActorManager;
		}
	}
	#endregion

	#region Abilities and damage
	public AbillityInfo m_cAbillityInfo = new AbillityInfo();
	public AbillityInfo m_cBuffAbillityInfo = new AbillityInfo();
	/// <summary>
	/// The total set holds the figures battle code reads; for example, MeleeActorCollisionTimer
	/// waits 100 / ATTACK_SPEED seconds, so a speed of 50 frees a melee pair after 2 s.
	/// </summary>
	public AbillityInfo m_cTotalAbilityInfo = new AbillityInfo();
	/// <summary>The buffed total ability the battle reads stats from.</summary>
	public AbillityInfo InGameAblillity { get { return m_cTotalAbilityInfo; } }

	/// <summary>
	/// A full HP of zero or less gives 0 instead of dividing; 300 of 1200 gives 0.25.
	/// </summary>
	public float CurrentHPProb { get { return fullHealthPoint <= 0f ? 0f : healthPoint / fullHealthPoint; } }

	protected float m_fFinalDmg = 0f;
	protected float m_fFinalMagicDmg = 0f;
	protected float m_fFinalAttrDmg = 0f;
	public eELEMENTTYPE m_eDmgTimingAttr = eELEMENTTYPE.Normal;
	public bool m_bIsSuperiorityAttr = false;
	protected int[] m_arrElementDamage = null;
	protected SkillInfo m_cSkillInfo = null;

	/// <summary>Adds damage dealt with an element to that element's total.</summary>
	public void SetElementDamage(eELEMENTTYPE _eType, int _nDamage)
	{
		// The enum value is the array index; a null array or an index outside it (say 5 with three
		// slots) drops the damage silently.
		int nIdx = (int)_eType;
		if (m_arrElementDamage == null || nIdx < 0 || nIdx >= m_arrElementDamage.Length)
			return;
		m_arrElementDamage[nIdx] += _nDamage;
	}

	public int GetElementDamage(eELEMENTTYPE _eType)
	{
		int nIdx = (int)_eType;
		if (m_arrElementDamage == null || nIdx < 0 || nIdx >= m_arrElementDamage.Length)
			return 0;
		return m_arrElementDamage[nIdx];
	}

	public int GetElementTotalDamage()
	{
		// A null array yields 0; otherwise every element's total is summed.
		int nTotal = 0;
		if (m_arrElementDamage != null)
		{
			for (int i = 0; i < m_arrElementDamage.Length; ++i)
				nTotal += m_arrElementDamage[i];
		}
		return nTotal;
	}

	public void SetCurrentSkillInfo(ref SkillInfo _cSkillInfo)
	{
		// Only the reference is kept; EndBuffDuration later clears it, but only if it has not been
		// replaced in the meantime.
		m_cSkillInfo = _cSkillInfo;
	}
	#endregion

	#region Battle flags
	protected bool m_bIsUseSkill = false;
	protected bool m_bIsAttackMotion = false;
	protected bool m_bAtkStart = false;
	public bool m_bSpecialSkillMotion_Ing = false;
	protected bool m_bSkillFastMixAni = false;
	protected string m_strSkillFastAnim = string.Empty;
	protected float m_fSkillAnimationOffset = 1f;
	/// <summary>The clip the actor played last.</summary>
	protected AnimationClip m_cCurAniClip = null;
	public bool m_bIsKnockBackAble = true;
	public bool m_bStartCongregate = false;
	public bool m_bRangeSkillCenter = false;
	public bool m_bRevivalDirection = false;
	public bool m_bCollisionBlock = false;
	public bool m_bUseAnimationBlend = false;
	protected bool m_bIsPause = false;
	public bool m_bBlockMoving = false;
	protected bool m_bIsTriggerStay = false;
	protected bool m_bIsZoomInArea = false;
	protected bool m_bIsBehindAttack = false;
	protected bool m_bMoveableFreeFront = true;
	protected ObjectActor m_cStayActor = null;
	protected float AttackTimer = 0f;
	protected float m_fElapseGapTime = 0f;

	public bool isUseSkill { get { return m_bIsUseSkill; } set { m_bIsUseSkill = value; } }
	public bool isAttackMotion { get { return m_bIsAttackMotion; } set { m_bIsAttackMotion = value; } }
	public bool OnlyAnimation = false;
	public bool NowSkillDirection = false;
	/// <summary>False blocks moving forward past MAX_MOVEABLE_X.</summary>
	public bool bMoveableFreeFront { get { return m_bMoveableFreeFront; } set { m_bMoveableFreeFront = value; } }
	public bool TriggerStay { get { return m_bIsTriggerStay; } set { m_bIsTriggerStay = value; } }

	/// <summary>
	/// One MeleeActorCollisionTimer per melee contact; when a timer's contact ends it calls its
	/// m_cParentActor's CheckStayCollision.
	/// </summary>
	protected Dictionary<int, MeleeActorCollisionTimer> m_dicEnemyMeleeActor = new Dictionary<int, MeleeActorCollisionTimer>();
	#endregion

	#region Movement, sort and knock-back
	protected float MAX_MOVEABLE_X = 0f;
	protected float m_fCalcMoveSpd = 0.01f;
	public float CalcMoveSpd { get { return m_fCalcMoveSpd; } }
	/// <summary>
	/// MOVE_SPEED scaled by 0.05, so a stat of 100 moves projectiles at 5.
	/// </summary>
	public float ProjMoveSpd { get { return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MOVE_SPEED) * 0.05f; } }

	protected bool m_bIsSort = false;
	protected float m_fSortTime = 0f;
	protected float m_fSortElapsedTime = 0f;
	protected float m_fDefualtSortPosX = 0f;
	protected float m_fOriginSortPosX = 0f;
	/// <summary>
	/// True whenever no sort is running, including before the first one.
	/// </summary>
	public bool isSortComplete { get { return m_bIsSort == false; } }

	protected Hashtable m_knockBackHash = null;
	protected Vector3 m_vFinalPos = Vector3.zero;
	protected Vector3 m_vOriginPosition = Vector3.zero;
	protected Vector3 m_vGoalPosition = Vector3.zero;
	protected float m_fKnockbackDistance = 1f;
	protected float m_fElapseKnockTime = 0f;

	protected float m_fColliderRadius = 0.5f;
	protected float m_fColliderCenter = 0f;
	protected float m_fColliderFrontBound = 0.5f;
	protected float m_fColliderBackBound = -0.5f;

	public float ColliderRadius() { return m_fColliderRadius; }
	public float ColliderCenter() { return m_fColliderCenter; }
	/// <summary>
	/// The front bound may be stored negative; -0.7 reports 0.7.
	/// </summary>
	public float FrontBoundSize() { return Mathf.Abs(m_fColliderFrontBound); }

	/// <summary>Moving is blocked while stunned, fixed, transformed or told to stop.</summary>
	public bool IsMoveAble()
	{
		// Condition flags come first and read false while the condition array is null, so a fresh
		// actor is held back only by m_bBlockMoving, death or knock-back.
		if (m_bBlockMoving || isStun || isFixedPosition || isChange || isDamageChange)
			return false;
		return getStats != eOBJECTACTORSTATS.DEAD && getStats != eOBJECTACTORSTATS.KNOCKBACK;
	}

	/// <summary>Attack events are blocked while stunned, transformed or in horror.</summary>
	public bool IsAtkEventAble()
	{
		if (isStun || isChange || isDamageChange || isHorror)
			return false;
		// Requires HP above zero as well as a non-dead state, so an actor at 0 HP whose state has
		// not switched yet cannot fire attack events.
		return getStats != eOBJECTACTORSTATS.DEAD && healthPoint > 0;
	}

	/// <summary>
	/// A living, visible and not invincible actor can be hit. A chaos attacker hits as it is.
	/// </summary>
	public bool IsDamageAble(ref ObjectActor _cAtkActor)
	{
		// Checks run in order: missing attacker, own death or HP at or below zero, invincible or
		// stealth, then the attacker's own death; the ref parameter is only read.
		if (_cAtkActor == null || getStats == eOBJECTACTORSTATS.DEAD || healthPoint <= 0)
			return false;
		if (isInvincible || isStealth)
			return false;
		return _cAtkActor.getStats != eOBJECTACTORSTATS.DEAD;
	}

	public bool IsActorKnockbackAble()
	{
		// Towers are never knocked back, whatever their flags.
		return m_bIsKnockBackAble && isIgnoreNockback == false && isFixedPosition == false && m_eHeroType != eACTOR_INGAME_TYPE.TOWER;
	}
	#endregion

	#region Condition values
	/// <summary>
	/// One slot per eCONDITION_TOKEN; until it is assigned, the getters answer false, 0, -1 or
	/// null, but every setter indexes it and throws on null.
	/// </summary>
	protected object[] m_arrConditionValue = null;

	/// <summary>
	/// ATTRIBUTE_CHANGE and IL_SEOM slots hold ints, matching ChangeAttr and isIlseom below.
	/// </summary>
	protected bool IsIntType_ConditionValue(eCONDITION_TOKEN _eToken)
	{
		return _eToken == eCONDITION_TOKEN.ATTRIBUTE_CHANGE || _eToken == eCONDITION_TOKEN.IL_SEOM;
	}

	protected bool IsNullType_ConditionValue(eCONDITION_TOKEN _eToken)
	{
		// RISING holds an ObjectActor or null rather than a value type.
		return _eToken == eCONDITION_TOKEN.RISING;
	}

	protected bool IsFloatType_ConditionValue(eCONDITION_TOKEN _eToken)
	{
		// The five float tokens match the barrier, HP-add and heal properties; the tokens behind
		// the bool properties are in none of these lists.
		switch (_eToken)
		{
			case eCONDITION_TOKEN.BARRIER:
			case eCONDITION_TOKEN.PHYSICAL_BARRIER:
			case eCONDITION_TOKEN.MAGIC_BARRIER:
			case eCONDITION_TOKEN.HEALTHPOINT_ADD:
			case eCONDITION_TOKEN.INCREASE_HEAL_DAMAGE_PER:
				return true;
		}
		return false;
	}

	public void SetBoolTypeValue(int _nToken, bool _bSet)
	{
		// _nToken is the eCONDITION_TOKEN value as an int; an index outside the array throws
		// IndexOutOfRangeException.
		m_arrConditionValue[_nToken] = _bSet;
	}

	public void SetFloatTypeValue(int _nToken, float _fValue)
	{
		m_arrConditionValue[_nToken] = _fValue;
	}

	private bool GetBool(eCONDITION_TOKEN _eToken)
	{
		// The type test makes a slot holding a float, int or actor read as false instead of
		// throwing on the cast.
		return m_arrConditionValue != null && m_arrConditionValue[(int)_eToken] is bool && (bool)m_arrConditionValue[(int)_eToken];
	}

	private float GetFloat(eCONDITION_TOKEN _eToken)
	{
		return m_arrConditionValue != null && m_arrConditionValue[(int)_eToken] is float ? (float)m_arrConditionValue[(int)_eToken] : 0f;
	}

	private int GetInt(eCONDITION_TOKEN _eToken)
	{
		// -1 is the no-value answer, so 0 stays usable as a real attribute or step.
		return m_arrConditionValue != null && m_arrConditionValue[(int)_eToken] is int ? (int)m_arrConditionValue[(int)_eToken] : -1;
	}

	private void Set(eCONDITION_TOKEN _eToken, object _value)
	{
		m_arrConditionValue[(int)_eToken] = _value;
	}

	/// <summary>
	/// Each setter boxes the bool into its token's slot; the slot type then matches what GetBool
	/// expects.
	/// </summary>
	public bool isStun { get { return GetBool(eCONDITION_TOKEN.STUN); } set { Set(eCONDITION_TOKEN.STUN, value); } }
	public bool isInvincible { get { return GetBool(eCONDITION_TOKEN.INVINCIBLE); } set { Set(eCONDITION_TOKEN.INVINCIBLE, value); } }
	public bool isIgnoreNockback { get { return GetBool(eCONDITION_TOKEN.IGNORE_NOCKBACK); } set { Set(eCONDITION_TOKEN.IGNORE_NOCKBACK, value); } }
	public bool isFixedPosition { get { return GetBool(eCONDITION_TOKEN.FIXED_POSITION); } set { Set(eCONDITION_TOKEN.FIXED_POSITION, value); } }
	public bool isChange { get { return GetBool(eCONDITION_TOKEN.MODIFICATION); } set { Set(eCONDITION_TOKEN.MODIFICATION, value); } }
	public bool isAntiDebuff { get { return GetBool(eCONDITION_TOKEN.ANTI_DEBUFF); } set { Set(eCONDITION_TOKEN.ANTI_DEBUFF, value); } }
	public bool isPushBack { get { return GetBool(eCONDITION_TOKEN.MOVE_CONTROL); } set { Set(eCONDITION_TOKEN.MOVE_CONTROL, value); } }
	public bool isPhysicalInvincible { get { return GetBool(eCONDITION_TOKEN.PHYSICAL_INVINCIBLE); } set { Set(eCONDITION_TOKEN.PHYSICAL_INVINCIBLE, value); } }
	public bool isMagicInvincible { get { return GetBool(eCONDITION_TOKEN.MAGIC_INVINCIBLE); } set { Set(eCONDITION_TOKEN.MAGIC_INVINCIBLE, value); } }
	public bool isHorror { get { return GetBool(eCONDITION_TOKEN.HORROR); } set { Set(eCONDITION_TOKEN.HORROR, value); } }
	public bool isStealth { get { return GetBool(eCONDITION_TOKEN.STEALTH); } set { Set(eCONDITION_TOKEN.STEALTH, value); } }
	public bool isLevitation { get { return GetBool(eCONDITION_TOKEN.LEVITATION); } set { Set(eCONDITION_TOKEN.LEVITATION, value); } }
	public bool RangeFastShot { get { return GetBool(eCONDITION_TOKEN.RANGE_FAST_SHOT); } set { Set(eCONDITION_TOKEN.RANGE_FAST_SHOT, value); } }
	public bool isTargetProjectile { get { return GetBool(eCONDITION_TOKEN.TARGET_PROJECTILE); } set { Set(eCONDITION_TOKEN.TARGET_PROJECTILE, value); } }
	public bool isDamageChange { get { return GetBool(eCONDITION_TOKEN.DAMAGE_CHANGE); } set { Set(eCONDITION_TOKEN.DAMAGE_CHANGE, value); } }
	public bool isPull { get { return GetBool(eCONDITION_TOKEN.PULL); } set { Set(eCONDITION_TOKEN.PULL, value); } }
	public bool isTeleportAttack { get { return GetBool(eCONDITION_TOKEN.TELEPORT_ATTACK); } set { Set(eCONDITION_TOKEN.TELEPORT_ATTACK, value); } }
	public bool isChaos { get { return GetBool(eCONDITION_TOKEN.CHAOS); } set { Set(eCONDITION_TOKEN.CHAOS, value); } }
	public bool isShareHP { get { return GetBool(eCONDITION_TOKEN.SHARE_HP); } set { Set(eCONDITION_TOKEN.SHARE_HP, value); } }
	public bool isDebuffImmune { get { return GetBool(eCONDITION_TOKEN.DEBUFF_IMMUNE); } set { Set(eCONDITION_TOKEN.DEBUFF_IMMUNE, value); } }
	public bool isChangeToRange { get { return GetBool(eCONDITION_TOKEN.CHANGE_TO_RANGE); } set { Set(eCONDITION_TOKEN.CHANGE_TO_RANGE, value); } }
	public bool isChangeToMelee { get { return GetBool(eCONDITION_TOKEN.CHANGE_TO_MELEE); } set { Set(eCONDITION_TOKEN.CHANGE_TO_MELEE, value); } }
	public bool isHeadButt { get { return GetBool(eCONDITION_TOKEN.HEAD_BUTT); } set { Set(eCONDITION_TOKEN.HEAD_BUTT, value); } }
	public bool isProjectileBackAttack { get { return GetBool(eCONDITION_TOKEN.PROJECTILE_BACK_ATTACK); } set { Set(eCONDITION_TOKEN.PROJECTILE_BACK_ATTACK, value); } }
	public bool isDotHealPer { get { return GetBool(eCONDITION_TOKEN.DOT_HEAL_PER); } set { Set(eCONDITION_TOKEN.DOT_HEAL_PER, value); } }

	/// <summary>The attribute an ATTRIBUTE_CHANGE buff switched to, -1 when none.</summary>
	public int ChangeAttr { get { return GetInt(eCONDITION_TOKEN.ATTRIBUTE_CHANGE); } set { Set(eCONDITION_TOKEN.ATTRIBUTE_CHANGE, value); } }
	/// <summary>The flash-dash step, -1 when no flash-dash runs.</summary>
	public int isIlseom { get { return GetInt(eCONDITION_TOKEN.IL_SEOM); } set { Set(eCONDITION_TOKEN.IL_SEOM, value); } }
	/// <summary>The actor that knocked this one up, null when none.</summary>
	public ObjectActor isRising
	{
		// The as cast yields null for an empty slot or a slot holding anything but an actor.
		get { return m_arrConditionValue != null ? m_arrConditionValue[(int)eCONDITION_TOKEN.RISING] as ObjectActor : null; }
		set { Set(eCONDITION_TOKEN.RISING, value); }
	}

	public float BarrierPoint { get { return GetFloat(eCONDITION_TOKEN.BARRIER); } set { Set(eCONDITION_TOKEN.BARRIER, value); } }
	public float PhysicalBarrierPoint { get { return GetFloat(eCONDITION_TOKEN.PHYSICAL_BARRIER); } set { Set(eCONDITION_TOKEN.PHYSICAL_BARRIER, value); } }
	public float MagicBarrierPoint { get { return GetFloat(eCONDITION_TOKEN.MAGIC_BARRIER); } set { Set(eCONDITION_TOKEN.MAGIC_BARRIER, value); } }
	/// <summary>Full HP before a HEALTHPOINT_ADD buff raised it.</summary>
	public float HealthPointAdd { get { return GetFloat(eCONDITION_TOKEN.HEALTHPOINT_ADD); } set { Set(eCONDITION_TOKEN.HEALTHPOINT_ADD, value); } }
	public float isIncreaseHealDamagePer { get { return GetFloat(eCONDITION_TOKEN.INCREASE_HEAL_DAMAGE_PER); } set { Set(eCONDITION_TOKEN.INCREASE_HEAL_DAMAGE_PER, value); } }
	#endregion

	#region Coroutines and animation speed
	/// <summary>Plays the skill's start effect after _fDelay seconds.</summary>
	protected IEnumerator SkillResDelay(float _fDelay, SkillInfo _cSkillInfo, List<ObjectActor> _listTarget)
	{
		yield return new WaitForSeconds(_fDelay);
		// Targets and skill are captured when the coroutine starts, so changes to the caller's
		// list after the delay still reach the effect.
		createPrefabSkill(ref _cSkillInfo, ref _listTarget);
	}

	/// <summary>Ends the attack-effect buff after its duration.</summary>
	protected IEnumerator EndBuffDuration()
	{
		// The skill is captured before waiting; after m_fDurationTime it is cleared only if still
		// current, so a skill set meanwhile survives. Without a buff the coroutine ends at once.
		SkillInfo cSkillInfo = m_cSkillInfo;
		if (cSkillInfo == null || cSkillInfo.m_cBuffInfo == null)
			yield break;
		yield return new WaitForSeconds(cSkillInfo.m_cBuffInfo.m_fDurationTime);
		if (m_cSkillInfo == cSkillInfo)
			m_cSkillInfo = null;
	}

	/// <summary>Shows the body effect of the new element.</summary>
	protected IEnumerator ChangeElementEffect(eELEMENTTYPE _eType)
	{
		// Waits one frame, then loads the FIREEFFECT resource under the body effect node; an empty
		// path or a missing body node loads nothing.
		yield return null;
		string strPath = m_cCharInfo.getResPath((int)eRESOURCETYPE.RESOURCETYPE_FIREEFFECT);
		if (string.IsNullOrEmpty(strPath) == false && m_gObjEffectBody != null)
		{
			m_gObjCH_BodyChangeEffect = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectBody, strPath, InGameLoader.PREFIX_GRAPHIC_EFFECT_LAYER);
		}
	}

	public void ResetSkillAnimationSpeed()
	{
		// The offset goes back to 1 first; the clip speed is reset only when an Animation exists,
		// a clip is current and its state is found.
		m_fSkillAnimationOffset = 1f;
		if (gameObject.animation != null && m_eCurrAnimeClip != eANIMATIONCLIP.UNKNOWN)
		{
			AnimationState state = gameObject.animation[StringsManager.GetAnimationString(m_eCurrAnimeClip)];
			if (state != null)
				state.speed = 1f;
		}
	}
	#endregion
}
