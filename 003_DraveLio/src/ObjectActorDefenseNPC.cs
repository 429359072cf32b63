/*
 * A companion NPC follows the allied line: a timer polls the last allied actor's x position and,
 * when it has moved, starts a one-second move that LateUpdate carries out by interpolation.
 * UpdateNpc sets facing and records the start x, the last seen ally x and a zeroed timer, then
 * raises m_bDoUpdate; LateUpdate moves the NPC while that flag is set and clears it on arrival.
 */
using UnityEngine;

/// <summary>
/// 
/// 동료 주인공을 따라다니는 NPC 스크립트
/// 
/// </summary>
public class ObjectActorDefenseNPC : ObjectActor
{
	float	m_fPrevLastActorPosX;
	float	m_fOrigionPosX;

	float	m_fElapseTime;

	bool	m_bDoUpdate;

	public	bool	m_bAllyLose;

	private void Start()
	{
		MonsterInfo	cCharInfo	= ManagerBase<MonsterManager>.getInstance().getItem<MonsterInfo>(0, 11510123, "CSV_koKR");
		m_cCharInfo		= cCharInfo;
		refreshTotalAbillity(true);

		bool	bInit = this.init();

		m_bIsAlly = true;

		m_bDoUpdate = false;

		m_bAllyLose = false;

		// MaxValue never matches a real position, so the first poll always runs the move check.
		m_fPrevLastActorPosX = float.MaxValue;

		m_fColliderRadius = 0.5f;

		InvokeRepeating("UpdateNpc", 0.1f, 0.2f);

		m_cStateMachine.SetState(COMMONTYPE.eSTATE.IDLE, "");

		Position = new Vector3(-5.25f, -0.5F, 0.0f);

		InGameLoader.m_tmNpc = transform;


		objectInverse(true, true);
	}

	void UpdateNpc()
	{
		if (m_bAllyLose)
		{
			LoseUpdate();
			return;
		}

		// 인게임 메인이 없으면 리턴
		if (InGameLoader.m_cInGameMain == null)
			return;

		// 마지막 아군이 없으면 리턴
		if (InGameLoader.m_cInGameMain.m_cLastAllyActor == null)
			return;

		// Polling stops here while the last ally has not moved since the last accepted move.
		if(m_fPrevLastActorPosX == InGameLoader.m_cInGameMain.m_cLastAllyActor.Position.x)
			return;

		// The NPC stops two collider radii behind the ally: with radius 0.5 and the ally at x 3,
		// target is 2, so an NPC at -5.25 faces right via objectInverse(true, true).
		var target = InGameLoader.m_cInGameMain.m_cLastAllyActor.Position.x - m_fColliderRadius * 2;
		
		if(target < Position.x) 
		{
			objectInverse(false, true);
			m_bDoUpdate = true;
		}
		else if (target > Position.x) 
		{
			objectInverse(true, true);
			m_bDoUpdate = true;
		}

		if (m_bDoUpdate)
		{
			m_fPrevLastActorPosX = InGameLoader.m_cInGameMain.m_cLastAllyActor.Position.x;
			m_fOrigionPosX = Position.x;

			m_fElapseTime = 0.0f;
			playAnimation(eANIMATIONCLIP.Move);
		}
	}

	public void LoseUpdate()
	{
	}

	#region - Override -

	protected override void PlayObjectAnimation(string _strClipName, float _fAnimSpd, float _fCalcMoveSpd)
	{
		gameObject.animation.Play(_strClipName);
	}

	#endregion - Override -

	void LateUpdate()
	{

		if(m_bDoUpdate == false) return;
		
		if(InGameLoader.m_cInGameMain.m_cLastAllyActor == null) return; 

		var target = InGameLoader.m_cInGameMain.GetMyTeamBackPosX(this);
		m_fElapseTime += Time.deltaTime * Time.timeScale;

		Vector3 vPos = Position;
		// The timer is the lerp factor, so the move lasts about one second; the end point comes
		// from GetMyTeamBackPosX, not from the ally x used for facing.
		vPos.x= Mathf.Lerp(m_fOrigionPosX, target - m_fColliderRadius * 2, m_fElapseTime);
		Position = vPos;

		if (m_fElapseTime >= 1.0f)
		{
			// 동료와 동기화가 되었으니 Idle로
			objectInverse(true, true);
			m_bDoUpdate = false;
			m_fElapseTime = 0.0f;

			playAnimation(eANIMATIONCLIP.Idle_001);
		}
	}
}
