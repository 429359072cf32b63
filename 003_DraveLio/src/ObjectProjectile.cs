/*
 * Moves a pooled projectile each frame, either in a straight line or along an arc toward a target
 * actor, and hands collision checks to the actor that fired it. init must run before any movement.
 * It caches the transform, start position, direction and speed from the parent, adds the
 * projectile once to the shared InGameLoader.m_listProjectiles list, and picks the movement
 * delegate for the projectile type. Update holds movement while the game or the parent is paused,
 * while the parent's frame-rate manager skips the frame, or while a forced skill tutorial runs;
 * otherwise it calls move. Start turns the sphere collider into a plain center offset and radius,
 * then removes the collider, so the parent's collision code works from these numbers.
 */
using System;
using Common;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObjectProjectile : MonoBehaviour
{
	/// <summary>
	/// Per-frame movement routine; init or SetProjectileSkill assigns it, and move skips the call
	/// while it is null.
	/// </summary>
	public delegate void MovingProcess();

	public MovingProcess m_delMoving;

	protected ObjectActor m_pParent;

	protected ePROJTYPE m_eProjType;

	[HideInInspector]
	public string m_strDmgPath;

	[HideInInspector]
	public bool m_bIsSkill;

	protected SkillInfo m_cSkillInfo;

	/// <summary>
	/// Copied from the parent in init; Start negates the collider center when this flag is set.
	/// </summary>
	private bool m_bIsInverse;

	private Transform m_tmObject;

	private float m_fProjectileSpd;

	private bool m_bIsProjectileAlive;

	private ObjectActor m_cTarget;

	private Vector2 m_vRangeTargetPos;

	private Vector3 m_vTargetOriginPos;

	private float m_fColliderCenter;

	private float m_fColliderRadius;

	private Vector3 m_vOriginPos;

	/// <summary>
	/// In the curve modes this is the share of the horizontal launch-to-target distance already
	/// covered: 0 at launch and about 1 on arrival. OnEnable and init reset it.
	/// </summary>
	public float m_fElapseTime;

	private Vector3 m_vDirection;

	private int m_nProjIdx;

	private Vector2 m_vOriginProjPos;

	public ObjectProjectile()
	{
		m_pParent = null;
		m_eProjType = ePROJTYPE.PROJTYPE_UNKNOWN;
		m_strDmgPath = string.Empty;
		m_bIsSkill = false;
		m_bIsInverse = false;
		m_bIsProjectileAlive = true;
	}

	public float ProjectileSpd
	{
		get
		{
			return m_fProjectileSpd;
		}
		set
		{
			m_fProjectileSpd = value;
		}
	}

	public bool IsProjectileAlive
	{
		get
		{
			return m_bIsProjectileAlive;
		}
		set
		{
			m_bIsProjectileAlive = value;
		}
	}

	public ePROJTYPE ProjectileType => m_eProjType;

	public ObjectActor parentActor
	{
		get
		{
			return m_pParent;
		}
		set
		{
			m_pParent = value;
		}
	}

	public bool isInverse => m_bIsInverse;

	public SkillInfo SkillInfo => m_cSkillInfo;

	public Transform ProjectileTM => m_tmObject;

	public float ColliderCenter()
	{
		return m_fColliderCenter;
	}

	public float ColliderRadius()
	{
		return m_fColliderRadius;
	}

	/// <summary>
	/// m_cTarget is assigned only when init runs with one of the curve types.
	/// </summary>
	public bool IsTarget(ObjectActor _cActor)
	{
		return m_cTarget.Equals(_cActor);
	}

	private void Start()
	{
		// The collider's x center is mirrored when the projectile faces left. The collider is then
		// destroyed, so hits come from the parent's checks and not from physics.
		SphereCollider component = base.gameObject.GetComponent<SphereCollider>();
		if (component != null)
		{
			if (m_bIsInverse)
			{
				m_fColliderCenter = 0f - component.center.x;
				m_fColliderRadius = component.radius;
			}
			else
			{
				m_fColliderCenter = component.center.x;
				m_fColliderRadius = component.radius;
			}
			UnityEngine.Object.Destroy(component);
		}
	}

	private void Update()
	{
		// Movement waits while the parent or the game is paused, and whenever the parent's
		// frame-rate manager does not release this frame.
		if (!(m_pParent == null) && m_pParent.isPause())
		{
			return;
		}
		if (GlobalVariables.g_bIsPause)
		{
			return;
		}
		if (!m_pParent.getFrameRateManager.update(Time.deltaTime))
		{
			return;
		}
		if (!(m_tmObject == null))
		{
			// During the special direction timing, and while the tutorial requires a skill, the
			// projectile stays frozen in place.
			if (!GlobalVariables.g_bSpecialDirectionTiming)
			{
				if (TutorialManager.Instance.ON_TUTORIAL)
				{
					global::InGameMain inGameMain = InGameLoader.m_cInGameMain as global::InGameMain;
					if (inGameMain != null && inGameMain.m_bMustSkillTutorial)
					{
						return;
					}
				}
				move();
			}
		}
	}

	public void init(ObjectActor _objActor, ePROJTYPE _type, ObjectActor _cTarget, int _nIdx = 0)
	{
		// During the special direction timing the projectile is hidden and none of its state is
		// set.
		if (GlobalVariables.g_bSpecialDirectionTiming)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		m_tmObject = base.gameObject.transform;
		m_vOriginPos = m_tmObject.transform.position;
		parentActor = _objActor;
		m_bIsInverse = m_pParent.isInverse;
		ProjectileSpd = _objActor.ProjMoveSpd;
		m_bIsProjectileAlive = true;
		m_fElapseTime = 0f;
		m_vDirection = (parentActor.isInverse ? Vector3.left : Vector3.right);
		if (InGameLoader.m_listProjectiles == null)
		{
			InGameLoader.m_listProjectiles = new System.Collections.Generic.List<ObjectProjectile>();
		}
		// Pooled projectiles are init'ed again on reuse, so the projectile is added to the shared
		// list only when it is not already there.
		ObjectProjectile objectProjectile = InGameLoader.m_listProjectiles.Find((ObjectProjectile _prj) => _prj.Equals(this));
		if (objectProjectile == null)
		{
			InGameLoader.m_listProjectiles.Add(this);
		}
		m_eProjType = _type;
		switch (_type)
		{
		case ePROJTYPE.PROJTYPE_NORMAL:
			m_delMoving = Normal;
			break;
		case ePROJTYPE.PROJTYPE_CURVE_TARGET:
		case ePROJTYPE.PROJTYPE_CURVE_TARGET_SKILL:
			if (_cTarget == null)
			{
				UnityEngine.Debug.LogError("Taget is Null");
			}
			if (_type == ePROJTYPE.PROJTYPE_CURVE_TARGET)
			{
				m_delMoving = CurveTarget;
			}
			else
			{
				m_delMoving = CurveTargetSkill;
				m_nProjIdx = _nIdx;
			}
			m_cTarget = _cTarget;
			// The target's start x is pushed out by its collider radius, toward the left when it
			// faces left. y is zeroed, so the curve progress uses horizontal distance only.
			m_vTargetOriginPos = new Vector2(m_cTarget.ActorTransform.position.x, 0f);
			if (m_cTarget.isInverse)
			{
				m_vTargetOriginPos.x -= m_cTarget.ColliderRadius();
			}
			else
			{
				m_vTargetOriginPos.x += m_cTarget.ColliderRadius();
			}
			m_vOriginProjPos = new Vector2(m_tmObject.position.x, 0f);
			m_tmObject.eulerAngles = new Vector3(0f, 0f, 45f);
			break;
		}
	}

	public void SetRangeTargetPos(Vector3 _vRangeTargetPos)
	{
		m_vRangeTargetPos = new Vector2(_vRangeTargetPos.x, _vRangeTargetPos.y);
	}

	/// <summary>
	/// A skill projectile always flies straight and takes its damage effect path from the skill's
	/// damage-effect resource.
	/// </summary>
	public void SetProjectileSkill(SkillInfo _cSkillInfo)
	{
		m_cSkillInfo = _cSkillInfo;
		m_bIsSkill = true;
		m_strDmgPath = m_cSkillInfo.getResPath(SkillInfo.IDX_RES_DAMAGE_EFF);
		m_eProjType = ePROJTYPE.PROJTYPE_NORMAL;
		m_delMoving = Normal;
	}

	public void move()
	{
		if (m_delMoving != null)
		{
			m_delMoving();
		}
	}

	private void OnEnable()
	{
		m_fElapseTime = 0f;
	}

	public void Normal()
	{
		// Speed is capped at 500. deltaTime is cut to whole milliseconds before timeScale is
		// applied: 0.0167 s becomes 16, then 0.016.
		Vector3 b = m_vDirection * Mathf.Min(500f, ProjectileSpd);
		b *= (float)(int)(Time.deltaTime * 1000f) / 1000f * Time.timeScale;
		m_tmObject.Translate(b, Space.World);
		if (GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
		{
			m_pParent.UpdateCollision(this, true);
		}
		else
		{
			m_pParent.UpdateWorldBossCollision(this);
		}
		// The projectile is hidden once |x| passes DIST_BLOCK + 0.5, or once its parent is dead.
		if (InGameMainBase.DIST_BLOCK + 0.5f < Mathf.Abs(m_tmObject.position.x) || m_pParent.getStats == eOBJECTACTORSTATS.DEAD)
		{
			base.gameObject.SetActive(value: false);
		}
	}

	public void CurveTarget()
	{
		if (m_cTarget.healthPoint <= 0f)
		{
			IsProjectileAlive = false;
			base.gameObject.SetActive(value: false);
			return;
		}
		// The curve advances horizontally at 30% of the projectile speed.
		Vector3 b = m_vDirection * Mathf.Min(500f, ProjectileSpd * 0.3f);
		b *= (float)(int)(Time.deltaTime * 1000f) / 1000f * Time.timeScale;
		m_tmObject.Translate(b, Space.World);
		Vector2 vector = new Vector2(m_tmObject.position.x, 0f);
		// The projectile's x is shifted by the parent's collider radius, the same way the target's
		// start x was shifted in init.
		vector.x = ((!m_pParent.isInverse) ? (vector.x + m_pParent.ColliderRadius()) : (vector.x - m_pParent.ColliderRadius()));
		float num = Vector2.Distance(m_vTargetOriginPos, m_vOriginProjPos);
		float num2 = Vector2.Distance(m_vOriginProjPos, vector);
		// Example: the launch is 4 units from the target and 1 unit has been covered, so the
		// progress is 0.25.
		m_fElapseTime = num2 / num;
		// Height above the launch y is sin(t·0.9π)·2. At t=0.5 that is about 1.98; at t=1 it is
		// about 0.62.
		float num3 = Mathf.Sin(m_fElapseTime * (float)Math.PI * 0.9f) * 2f;
		// Tilt runs from 45° down to -45° when the target faces left. Otherwise it runs from 145°
		// up to 235°.
		float z = 45f - 90f * m_fElapseTime;
		if (!m_cTarget.isInverse)
		{
			z = 145f + 90f * m_fElapseTime;
		}
		m_tmObject.eulerAngles = new Vector3(0f, 0f, z);
		// x gains b.x here on top of the Translate above, so each frame moves x by twice the step.
		Vector3 position = new Vector3(m_tmObject.position.x + b.x, m_vOriginPos.y + num3, m_tmObject.position.z);
		// After the halfway point y may only fall, so the descent never turns back upward.
		if (m_fElapseTime > 0.5f && position.y > m_tmObject.position.y)
		{
			position.y = m_tmObject.position.y;
		}
		m_tmObject.position = position;
		if (GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
		{
			m_pParent.UpdateCollision(this, false);
		}
		else
		{
			m_pParent.UpdateWorldBossCollision(this);
		}
	}

	/// <summary>
	/// Uses the same arc math as CurveTarget; only the delegate and the stored index set by init
	/// differ.
	/// </summary>
	public void CurveTargetSkill()
	{
		if (m_cTarget.healthPoint <= 0f)
		{
			IsProjectileAlive = false;
			base.gameObject.SetActive(value: false);
			return;
		}
		Vector3 b = m_vDirection * Mathf.Min(500f, ProjectileSpd * 0.3f);
		b *= (float)(int)(Time.deltaTime * 1000f) / 1000f * Time.timeScale;
		m_tmObject.Translate(b, Space.World);
		Vector2 vector = new Vector2(m_tmObject.position.x, 0f);
		vector.x = ((!m_pParent.isInverse) ? (vector.x + m_pParent.ColliderRadius()) : (vector.x - m_pParent.ColliderRadius()));
		float num = Vector2.Distance(m_vTargetOriginPos, m_vOriginProjPos);
		float num2 = Vector2.Distance(m_vOriginProjPos, vector);
		m_fElapseTime = num2 / num;
		float num3 = Mathf.Sin(m_fElapseTime * (float)Math.PI * 0.9f) * 2f;
		float z = 45f - 90f * m_fElapseTime;
		if (!m_cTarget.isInverse)
		{
			z = 145f + 90f * m_fElapseTime;
		}
		m_tmObject.eulerAngles = new Vector3(0f, 0f, z);
		Vector3 position = new Vector3(m_tmObject.position.x + b.x, m_vOriginPos.y + num3, m_tmObject.position.z);
		if (m_fElapseTime > 0.5f && position.y > m_tmObject.position.y)
		{
			position.y = m_tmObject.position.y;
		}
		m_tmObject.position = position;
		if (GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
		{
			m_pParent.UpdateCollision(this, false);
		}
		else
		{
			m_pParent.UpdateWorldBossCollision(this);
		}
	}
}
