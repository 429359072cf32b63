using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drives the slow-motion phase of a normal skill. While it runs, Time.timeScale is lowered and
/// each acting actor sits just in front of the pause mesh on Z. Everything is restored once the
/// cast time has passed on the unscaled clock.
/// </summary>
public class NormalSkillDirectionMachine : MonoBehaviour {

	// Mesh Pause용 객체
	public GameObject m_gObjPauseMesh = null;
	private Transform m_tmPauseMesh = null;
	// Mesh Pause용 보이지 않는 곳으로 보낼 위치
	Vector3 POSITION_INVISIBLE = new Vector3(0.0f, 999.0f, 0.0f);
	private Vector3 m_vPauseOriginPos;

	// 연출 시간 체크
	private float m_fElapseTime = 0.0f;
	private bool m_bStart = false;

	// 스킬 연출 시간
	private float m_fCastTime = 0.0f;
	// 연출 대상 객체들의 목록
    private List<DirectionSkillActorInfo> m_listDirectionSkillActor = null;

    // 메인 카메라
	private ZoomOrthoCamera m_camMain = null;

    void Awake()
    {
        // 스킬 연출 종료
        GlobalVariables.g_bNormalSkillDirection_Slow = false;

        // 메쉬 Pause용 객체의 초기 위치 설정.
        m_gObjPauseMesh.SetActive(true);
		m_tmPauseMesh = m_gObjPauseMesh.transform;
		m_vPauseOriginPos = m_tmPauseMesh.position;
		// The mesh stays active but is parked far off screen. Its original position is saved first
		// because it is both where the mesh returns to and the Z reference for the actors.
		m_tmPauseMesh.position = POSITION_INVISIBLE;

		// Orthographic 카메라에서 기본 Orhto 줌 기본 값을 가져오도록 함.
        GameObject objCamera = GameObject.Find(GlobalDefine.g_strGameCamera);
		if (objCamera != null) {
			m_camMain = objCamera.GetComponent<ZoomOrthoCamera>();
		}
    }

    /**
	 * @brief	일반 스킬 연출 시작
	 * @param	_cActor	[in]	언급한 액터가 연출을 한다.
	 * @param	_fCastTime	[in]	스킬 연출 시간
	 * @param	_cSkillInfo	[in]	스킬 정보
	 * @return	None
	 */
	public void StartSkillDirection(ObjectActor _cActor, float _fCastTime, SkillInfo _cSkillInfo)
    {
        if(m_listDirectionSkillActor == null)
            m_listDirectionSkillActor = new List<DirectionSkillActorInfo>();

		// 일반 스킬 연출이 xx초 이하일 수 없음.
		m_fCastTime = Mathf.Clamp(_fCastTime, 1.5f, 99.0f);
		
	    // The timer restarts on every call, so a skill started during a running direction extends
	    // it to the new cast time, counted from now.
	    m_fElapseTime = 0.0f;
		m_bStart = true;
		// 넙죽 위치한 상태를 대기 상태로 돌린다.
		m_tmPauseMesh.position = m_vPauseOriginPos;

		//일반 스킬 연출 시작
		DirectionSkillActorInfo cInfo = m_listDirectionSkillActor.Find(delegate(DirectionSkillActorInfo _info) {
			// An actor already in the list keeps its first recorded origin, so a second skill does
			// not record the shifted Z as its origin.
			return _info.m_cActor.Equals(_cActor);
		});

		// 딕셔널 리에 없다면 새로 연출 객체를 생성함.
		if (cInfo == null) {
			cInfo = new DirectionSkillActorInfo();
			cInfo.m_cActor = _cActor;
			cInfo.m_vOriginPos = cInfo.m_cActor.Position;
			// 연출 대상 객체의 Z축 포지션을 조정함
			cInfo.m_cActor.Position = new Vector3(cInfo.m_cActor.Position.x, cInfo.m_cActor.Position.y, m_vPauseOriginPos.z - 0.5f - 0.01f * m_listDirectionSkillActor.Count);
			m_listDirectionSkillActor.Add(cInfo);
		}

		string strEffectPath = _cSkillInfo.getResPath((int)eRESOURCEINFO.RES_SUB_NORMAL_EFFECT);
		// The effect and the cast sound play only for paths under the preload prefix. The prefix
		// is stripped before loading.
		if (strEffectPath.Contains(GlobalDefine.g_strPreLoadPath)) {
			strEffectPath = strEffectPath.Replace(GlobalDefine.g_strPreLoadPath, string.Empty);
			GameObject objSkillEffect = InGameLoader.LoadPreLoadEffect(strEffectPath, _cActor.isInverse);
			if (objSkillEffect != null) {
				objSkillEffect.transform.SetParent(_cActor.effectBody.transform, false);
			}
			//오디오 매니저
			sAudioManager.getInstance().SkillCastSoundPlay((int)_cActor.m_cCharInfo.m_eClassType);
		}

		//일반 스킬 애니메이션 슬로우 재생
        Time.timeScale = Settings.SKILL_DIRECTION_TIME_SCALE;
        //일반 스킬 연출 진행 체크
		GlobalVariables.g_bNormalSkillDirection_Slow = true;
		
		// 스킬 사용 캐릭터 셋팅
		ObjectChangeFacial cahracterStatusFace = _cActor.gameObject.GetComponent<ObjectChangeFacial>();
		// The skill facial only applies to allies that have the component.
		if(cahracterStatusFace != null && _cActor.m_bIsAlly)
		{
			cahracterStatusFace.SetSkillFacial(_cActor.m_cCharInfo.getResPath((int)eRESOURCEINFO.RES_EACH_CHAR_HERO_PRIVATE_BIG),
			                                                       _cActor.m_cCharInfo.m_eClassType,  _cSkillInfo, 10.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
        // 스킬 연출 시작 시간이 true 여야 스킬 연출이다.
        if (m_bStart == false) {
			return;
		}
		// Unscaled time is used because timeScale is lowered during the direction. Scaled time
		// would stretch the duration.
		m_fElapseTime += Time.unscaledDeltaTime;

        // 스킬 연출 연산 처리
        Process();
	}

	/**
	 * @brief	스킬 연출 연산 처리
	 * @return	None 
	 */ 
	private void Process()
	{
		// 스킬 연출 처리
		if (m_fElapseTime > m_fCastTime) {
			// 스킬 연출 연산 종료
			// 이 부분이 처리되지 않으면 다음 스킬 연출 요청에서 여전히 true이라 갱신이 안됨
			m_fElapseTime = 0.0f;
			m_bStart = false;

			// Mesh Pause용 넙죽 위치로 이동
			m_tmPauseMesh.position = POSITION_INVISIBLE;

			//스킬 연출 주체들의 위치 값을 원상복귀 함.
			// listcontainer가 null 일경우 예외처리
			if (m_listDirectionSkillActor != null)
			{
				for (int i = 0; i < m_listDirectionSkillActor.Count; ++i)
				{
					// Only Z returns to the origin. X and Y keep any movement made during the
					// direction.
					m_listDirectionSkillActor [i].m_cActor.Position = new Vector3 (m_listDirectionSkillActor [i].m_cActor.Position.x, m_listDirectionSkillActor [i].m_cActor.Position.y, m_listDirectionSkillActor [i].m_vOriginPos.z);
					m_listDirectionSkillActor [i].m_cActor.NowSkillDirection = false;
					m_listDirectionSkillActor [i].m_cActor.isAttackMotion = false;
					m_listDirectionSkillActor [i].m_cActor.isUseSkill = false;
				}
				//처리가 끝난 객체 컨테이너 초기화
				m_listDirectionSkillActor.Clear ();
			}

			//일반 스킬 애니메이션 정상 속도 재생
			Time.timeScale = 1.0f;
			
			//일반 스킬 연출 진행 중단
			GlobalVariables.g_bNormalSkillDirection_Slow = false;

            // 보스전 연출이 끝났을 시.
            if (InGameLoader.m_bIsBossSkillDirectionTiming)
            {
                InGameLoader.m_bIsBossSkillDirectionTiming = false;
            }
		}
	}

	// Use this for finalization
	public virtual void OnDestroy () {	}
}
