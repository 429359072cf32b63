/*
 * Plays a revival sequence: an ambulance drives in from the left, brakes, opens its door, kicks
 * the revived actor out behind the allies and drives away. StartRevivalDirection seeds positions,
 * clips and the forced camera, then Update advances one eDIRECTION_STEP at a time on
 * m_fElapseTime, which each step resets as it hands over. While on screen, the car periodically
 * knocks back enemies it has overtaken. Animation events call InvokeEndEvent, which branches on
 * the last tagged clip to either knock back enemies or revive the actor.
 */
using UnityEngine;

public partial class Revival_Ambulance : Revival_Base
{
	// Clips of the ambulance and of the kick prefab.
	private const string ANIMATION_NAME = "Ambulance";
	private const string APPEAR_ANIMATION_NAME = "Ambulance_Appear";
	private const string OPEN_ANIMATION_NAME = "Ambulance_Open";
	private const string STOP_ANIMATION_NAME = "Ambulance_Stop";
	private const string KICK_ANIMATION_NAME = "revival_kick_a";

	public enum eDIRECTION_STEP
	{
		NONE = -1,
		STEP_1_APPEAR = 0,		// 등장
		STEP_2_STOP,			// 정지
		STEP_3_DOOR_OPEN,		// 문 열기
		STEP_4_ACTOR_KICK,		// 캐릭터 밀기
		STEP_5_DISAPPEAR_READY,	// 사라질 준비
		STEP_6_DISAPPEAR,		// 사라짐
	};

	private Transform	m_tmParentPF;

	private eDIRECTION_STEP m_eStep;

	private float AMBULANCE_ROT_ANGLE = -20f;

	public Transform m_tmRightPivot;
	public Transform m_tmTirePivot;
	public Transform m_tmAmbulance;

	private ActorRevival m_cRevival;
	public Transform	m_tmDoorRoot;

	private float		m_fBackPosition;
	private Vector3		m_vActorDeadOriginPos;
	private Vector3		m_vDoorRootPos;

	private float		m_fElapseRotTime;
	private bool		m_bRotReverse;

	/// <summary>
	/// Distance from the ambulance's local origin to its front edge, taken from the sphere
	/// collider; it feeds both the stop point and the collision line.
	/// </summary>
	private float		m_fMaxRadiusX;
	public Vector3 m_vCenterPos = new Vector3(0, -0.48f, -6.1f);

	// 등장
	private bool		m_bPlayStop;

	// 정지
	private float m_fWheelSpeed;
	public Transform m_tmFrontWheel;
	public Transform m_tmBackWheel;

	public Transform m_tmKickPrefabParent;
	public GameObject m_gObjKickPrefab;
	private float m_fAmbulanceLocalX;

	private bool m_bCrossFade;

	private float		m_fCollisionElapseTime;

	public GameObject m_gObjChangeEffect;

	private eEFFECT_ANIMATION_TYPE m_eAnimationType;

	private AudioSource m_cAudioSourceVoice;

	protected override void Awake()
	{
		m_eStep = eDIRECTION_STEP.NONE;
	}

	public override void StartRevivalDirection(ActorRevival _cRevival)
	{
		m_tmParentPF	= transform;

		// The stop x is the camera x moved right by half the collider radius plus the ambulance's
		// absolute local x.
		m_vCenterPos.x = Camera.main.transform.position.x;
		m_fAmbulanceLocalX = Mathf.Abs(m_tmAmbulance.localPosition.x);

		SphereCollider spCollider = m_tmAmbulance.gameObject.GetComponent<SphereCollider>();

		if (spCollider != null)
		{
			m_fMaxRadiusX = spCollider.center.x + spCollider.radius * 0.5f;
			m_vCenterPos.x += spCollider.radius * 0.5f + m_fAmbulanceLocalX;
		}

		m_tmParentPF.position = new Vector3(-10f, m_vCenterPos.y, m_vCenterPos.z);
			
		m_eStep = eDIRECTION_STEP.STEP_1_APPEAR;

		m_cRevival = _cRevival;
		// 999 is a high seed that the minimum over ally x values replaces; with no allies it stays
		// and ends as 998.8.
		m_fBackPosition = 999f;
		m_vActorDeadOriginPos = m_cRevival.Actor.Position;

		m_fElapseRotTime = 0f;
		m_bRotReverse = false;

		m_tmAmbulance.animation[ANIMATION_NAME].weight = 1.0f;
		m_tmAmbulance.animation[APPEAR_ANIMATION_NAME].weight = 2.0f;
		m_tmAmbulance.animation[OPEN_ANIMATION_NAME].weight = 2.0f;
		
		m_tmAmbulance.animation[APPEAR_ANIMATION_NAME].blendMode = AnimationBlendMode.Blend;
		m_tmAmbulance.animation[OPEN_ANIMATION_NAME].blendMode = AnimationBlendMode.Blend;
		m_tmAmbulance.animation.Blend(APPEAR_ANIMATION_NAME);

		if (InGameLoader.m_cInGameMain != null)
		{
			InGameLoader.m_cInGameMain.IS_FORCE_CAMERA = true;
		}

		if (InGameLoader.m_sprZoomCamUI != null)
		{
			InGameLoader.m_sprZoomCamUI.spriteName = InGameLoader.ZOOM_CANCEL_SPRITE_NAME;
		}

		m_bPlayStop = false;

		m_bCrossFade = false;

		// 3 degrees per Update call, independent of frame time.
		m_fWheelSpeed = 90.0f / 30.0f;

		m_fCollisionElapseTime = 0.0f;

		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("revival_ambulance", true);
	}

	protected override void Update()
	{
		if (m_eStep == eDIRECTION_STEP.NONE)
			return;

		// At a time scale of 1 this advances by Time.deltaTime.
		m_fElapseTime += Time.deltaTime * Time.timeScale;

		switch(m_eStep)
		{
		case eDIRECTION_STEP.STEP_1_APPEAR:
			{
				float fHome = m_fElapseTime * 0.5f;
				
				Vector3 vPos = m_tmParentPF.position;
				
				// SmoothStep starts from the current x rather than the spawn x, with t = elapsed ×
				// 0.1, so each frame closes part of the remaining gap and t reaches 1 at 10 s.
				vPos.x = Mathf.SmoothStep(vPos.x, m_vCenterPos.x, fHome * 0.4f * 0.5f);
				
				float fDist = Vector2.Distance(new Vector2(vPos.x, 0f), new Vector2(m_vCenterPos.x, 0f));

				bool bNextStep = false;

				// Braking starts within 3 units of the stop point; 999 marks the tilt as finished.
				if (fDist <= 3f && m_fElapseRotTime < 999f)
				{
					m_fElapseRotTime += Time.deltaTime * Time.timeScale;

					if (m_bPlayStop == false)
					{
						m_tmAmbulance.animation.Blend(STOP_ANIMATION_NAME);
						m_bPlayStop = true;
					}

					if (m_bRotReverse == false)
					{
						// The forward tilt reaches -20 degrees at 1/3 s and holds until 0.8 s; the
						// bounce back to 0 then runs for 1 s before the step advances. The wheels
						// stay stopped throughout.
						float fRot = m_fElapseRotTime * 3f;

						if (fRot > 1f)
						{
							fRot = 1f;
						}

						m_tmTirePivot.localEulerAngles = new Vector3(0f, 0f, Ease.easeOutQuart(0f, AMBULANCE_ROT_ANGLE, fRot));
					}
					else
					{
						float fRot = m_fElapseRotTime;

						if (fRot > 1f)
						{
							fRot = 1f;
						}

						m_tmTirePivot.localEulerAngles = new Vector3(0f, 0f, Ease.easeOutBounce(AMBULANCE_ROT_ANGLE, 0f, fRot));
					}

					if (m_bRotReverse == false)
					{
						if (m_fElapseRotTime > 0.8f)
						{
							m_bRotReverse = true;
							m_fElapseRotTime = 0f;
						}
					}
					else
					{
						if(m_fElapseRotTime > 1f)
						{
							m_fElapseRotTime = 999f;
							bNextStep = true;
						}
					}

					m_fWheelSpeed = 0f;
				}

				if (bNextStep)
				{
					m_fElapseTime = 0f;
					m_tmParentPF.position = m_vCenterPos;
					m_tmAmbulance.parent = m_tmParentPF;
					m_tmAmbulance.localPosition = Vector3.zero;
					m_eStep = eDIRECTION_STEP.STEP_2_STOP;
				}
				else
				{
					m_tmParentPF.position = vPos;
				}
			}
			break;

		case eDIRECTION_STEP.STEP_2_STOP:
			{
				float fTime = m_fElapseTime * 10.0f;

				if (fTime > 1.0f)
				{
					m_fElapseTime = 0.0f;
					m_eStep = eDIRECTION_STEP.STEP_3_DOOR_OPEN;
				}
			}

			break;
		case eDIRECTION_STEP.STEP_3_DOOR_OPEN:
			{
				if (m_fElapseTime > 0.1f)
				{
					AudioSource source = sAudioManager.getInstance().EffectSoundPlay("revival_door", true);

					m_fElapseTime = 0f;
					m_eStep = eDIRECTION_STEP.STEP_4_ACTOR_KICK;
					m_tmAmbulance.animation.Blend(OPEN_ANIMATION_NAME);

					m_vDoorRootPos = m_tmDoorRoot.position;

					// The kicked actor starts at the door's x but at the dead actor's height and
					// depth.
					m_tmKickPrefabParent.position = new Vector3(m_vDoorRootPos.x, m_vActorDeadOriginPos.y, m_vActorDeadOriginPos.z);

					bool bResult = m_gObjKickPrefab.animation.Play(KICK_ANIMATION_NAME);

					for(int i =0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; i++)
					{
						// Keeps the smallest ally x, then steps 0.2 further left; this is where
						// the revived actor lands.
						m_fBackPosition = (InGameLoader.m_cInGameMain.NowAllyList[i].Position.x < m_fBackPosition) ? InGameLoader.m_cInGameMain.NowAllyList[i].Position.x : m_fBackPosition;
					}

					m_fBackPosition -= 0.2f;
				}
			}

			break;
		case eDIRECTION_STEP.STEP_4_ACTOR_KICK:
			{
				// 쫒겨나게 만들어준다.
				float fTime = m_fElapseTime * 0.5f;

				Vector3 vPos = m_tmKickPrefabParent.position;
				// fTime = elapsed × 0.5, so the ease from the door to the back position lasts 2 s.
				vPos.x = Ease.easeOutQuart(m_vDoorRootPos.x, m_fBackPosition, fTime);

				if (fTime >= 1f)
				{
					m_fElapseTime = 0f;
					m_eStep = eDIRECTION_STEP.STEP_5_DISAPPEAR_READY;
				}
				else
				{
					// At the halfway mark the kick clip crossfades to its second part once, and
					// its events are tagged AMBULANCE_DROP so InvokeEndEvent knocks enemies back.
					if (fTime >= 0.5f && !m_bCrossFade)
					{
						m_bCrossFade = true;
						m_gObjKickPrefab.animation.CrossFade("revival_kick_b", 0.2f);

						AnimationTiming timing = m_gObjKickPrefab.GetComponent<AnimationTiming>();

						if (timing != null)
						{
							timing.Init();
							timing.CallEvents(this, "revival_kick_b");
							m_eAnimationType = eEFFECT_ANIMATION_TYPE.AMBULANCE_DROP;
						}
					}
					m_tmKickPrefabParent.position = vPos;
				}
			}
			break;
		case eDIRECTION_STEP.STEP_5_DISAPPEAR_READY:
			{	
				if(m_fElapseTime > 0.1f)
				{
					m_cRevival.Actor.PlayUnusualConditionAnimation(false, true);

					m_eStep = eDIRECTION_STEP.STEP_6_DISAPPEAR;
					m_tmAmbulance.animation.Play("Ambulance");
					m_tmAmbulance.animation.wrapMode = WrapMode.Once;

					// The drive-off clip's events are tagged AMBULANCE, so InvokeEndEvent revives
					// the actor instead.
					AnimationTiming timing = m_tmAmbulance.GetComponent<AnimationTiming>();

					if (timing != null)
					{
						timing.Init();
						timing.CallEvents(this, "Ambulance");
						m_eAnimationType = eEFFECT_ANIMATION_TYPE.AMBULANCE;
					}
				}
			}

			break;
		case eDIRECTION_STEP.STEP_6_DISAPPEAR:
			{
				// Ends after about 3.33 s, when elapsed × 0.3 passes 1; the camera lock taken at
				// start is released here.
				float fTime = m_fElapseTime * 0.3f;
				
				if(fTime > 1f)
				{
					m_eStep = eDIRECTION_STEP.NONE;
					Destroy(gameObject);

					if (InGameLoader.m_cInGameMain != null)
					{
						InGameLoader.m_cInGameMain.IS_FORCE_CAMERA = false;
					}

					InGameLoader.SetZoomCamUI();
				}
			}

			break;
		}

		// During steps 1 to 4, every 0.4 s, each enemy that is alive, active, knockback-able and
		// not already knocked back is pushed once the car front x reaches its x plus front bound.
		if (m_eStep >= eDIRECTION_STEP.STEP_1_APPEAR && m_eStep < eDIRECTION_STEP.STEP_5_DISAPPEAR_READY)
		{
			float fCarPos = m_tmParentPF.position.x + m_fMaxRadiusX + m_fAmbulanceLocalX;

			m_fCollisionElapseTime += Time.deltaTime * Time.timeScale;

			if (m_fCollisionElapseTime > 0.4f)
			{
				for (int i = 0; i < InGameLoader.m_cInGameMain.NowEnemyList.Count; ++i)
				{
					ObjectActor cActor = InGameLoader.m_cInGameMain.NowEnemyList[i];

					if (cActor == null
						|| cActor.gameObject.activeSelf == false
						|| cActor.healthPoint <= 0f
						|| cActor.getStats == eOBJECTACTORSTATS.KNOCKBACK
						|| cActor.m_bIsKnockBackAble == false)
						continue;

					float fPAGBound = cActor.FrontBoundSize();

					if (fCarPos >= cActor.Position.x + fPAGBound)
					{
						cActor.UpdateKnockBack(3f);
					}
				}

				m_fCollisionElapseTime = 0f;
			}
		}
		// Runs every frame; after braking the speed stays 0 until EnemyKnockBack restores it to 3.
		m_tmFrontWheel.Rotate(new Vector3(0, 0, m_fWheelSpeed));
		m_tmBackWheel.Rotate(new Vector3(0, 0, m_fWheelSpeed));
	}

	// Animation Event에서 호출
	public void InvokeEndEvent()
	{
		if (m_eAnimationType == eEFFECT_ANIMATION_TYPE.AMBULANCE_DROP)
		{
			EnemyKnockBack();
		}
		else
		{
			ChangeActor();
		}
	}

	/// <summary>
	/// Restores the wheel speed and knocks back every eligible enemy regardless of position, using
	/// the same filter as the periodic collision test.
	/// </summary>
	private void EnemyKnockBack()
	{
		m_fWheelSpeed = 90.0f / 30.0f;

		for (int i = 0; i < InGameLoader.m_cInGameMain.NowEnemyList.Count; ++i)
		{
			ObjectActor cActor = InGameLoader.m_cInGameMain.NowEnemyList[i];
			
			if (cActor == null
				|| cActor.gameObject.activeSelf == false 
				|| cActor.healthPoint <= 0f
				|| cActor.getStats == eOBJECTACTORSTATS.KNOCKBACK
				|| cActor.m_bIsKnockBackAble == false)
				continue;

			cActor.UpdateKnockBack(3f);
		}
	}

	private void ChangeActor()
	{
		// Lifts the kick prefab 10 units up, out of the scene, before the real actor takes its
		// place.
		m_tmKickPrefabParent.position = m_tmKickPrefabParent.position + Vector3.up * 10.0f;

		m_cRevival.RevivalState();
		m_cRevival.Actor.Position = new Vector3(m_fBackPosition, m_vActorDeadOriginPos.y, m_vActorDeadOriginPos.z);

		// The integer overload excludes 10, so nIndex is 0 to 9 and STR_REVIVAL_MSG needs at least
		// 10 entries.
		int nIndex = Random.Range(0, 10);
		GameObject objSpeech = m_cRevival.Actor.ShowBubbleSpeech(UIBattleGauge.STR_REVIVAL_MSG[nIndex], true, 1f, false);

		m_gObjChangeEffect.SetActive(true);

		if (m_cRevival.Actor.m_cCharInfo != null)
		{
			// The name uses nIndex + 1 and the UID padded to four digits; nIndex 2 with UID 15
			// gives voice_revival_03_0015. The source is kept so OnDestroy can stop it.
			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(string.Format("voice_revival_0{0}_{1:D4}", nIndex + 1, m_cRevival.Actor.m_cCharInfo.m_nUID), false);
		}
	}

	private void OnDestroy()
	{
		// Stops the kept voice source on destroy, but only if the audio manager still exists.
		if (sAudioManager.getInstance() != null)
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
			m_cAudioSourceVoice = null;
		}
	}
}
