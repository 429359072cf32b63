/*
 * Stages a scripted encounter in which a thief hero walks in alongside entering enemies and
 * speaks. The thief then uses a team skill that the player triggers through an on-screen
 * indicator, and the scene closes with a second dialog and a camera zoom. Progress runs every
 * frame and dispatches on m_eStep; each step method, coroutine or dialog callback moves m_eStep on
 * to the next step. Initialize builds the thief, saves the current skill combo and finds the
 * camera, and AssignInGameMainBase supplies the team-skill machine that BeginSkillUsage needs.
 * m_lData is consumed front-first, one dialog group per speaking step, so it needs three entries;
 * Terminate restores the saved combo, hands control back through the handler and destroys the
 * object.
 */
using UnityEngine;
using Common;
using System.Collections;
using System.Collections.Generic;

public class PerformMeetThief : PerformMeetBase
{
	// Folder of the thief's model and its part materials.
	private const string INGAME_MATERIAL_PATH = "Materials/";

	#region Declaration eNum
	
	/// <summary>
	/// Progress runs the handler that matches the current value. NONE and END have no handler, so
	/// the scene idles in them until a coroutine or dialog callback moves the step on.
	/// </summary>
	public enum eMeetStep
	{
		NONE = 0,
		BEGIN_MOVE_IN,
		ON_MOVE_IN,			
		BEGIN_DIALOG_A,	
		BEGIN_SKIL_USAGE,
		ON_SKILL_USAGE,		
		BEGIN_DIALOG_B,		
		CAM_ZOOM_IN,		
		END
	}
	#endregion
	
	#region Field
	/// <summary>
	/// Skill id looked up in BeginSkillUsage and set as the hero skill combo for the scripted skill
	/// use.
	/// </summary>
	private static int TEAM_SKILL_UID = 999999;
	private static int THIEF_UID = 400608;	
		
	private static float MOVING_DISTANCE = -2;
	/// <summary>
	/// The ON_MOVE_IN camera zoom waits MOVING_TIME plus a third of a second, that is 1.33 s,
	/// before it starts.
	/// </summary>
	private static float MOVING_TIME = 1;	
	
	private static float DIALOG_TIME = 3;
	/// <summary>
	/// Orthographic size the camera zooms toward, both after the move-in and in CamZoomInFinal.
	/// </summary>
	private static float CAM_SIZE = 2.6f;

	public eMeetStep m_eStep;
	/// <summary>
	/// A touch after the move-in sets this to 100, so a running CamZoomInFinal passes its 0.5 s
	/// limit at once and snaps to CAM_SIZE.
	/// </summary>
	private float m_fStepTime;							// 각 StepTime 에서 쓰는 시간.
	/// <summary>
	/// Lerp parameter for the camera blocks in Progress; it is reset to 0 when ON_MOVE_IN and
	/// ON_SKILL_USAGE begin.
	/// </summary>
	private float m_fCamStepTime;
	/// <summary>
	/// Time accumulated while in ON_MOVE_IN, used only to delay the zoom-out.
	/// </summary>
	private float m_fCamWaitTime;
	
	public Transform m_trIndicator = null;
	public Transform m_trIndicatorEffect = null;
	
	private TeamSkillDirectionMachine m_cTeamSkillMachine = null;
	
	
	private ObjectActor m_cThief;		// thief object	
	/// <summary>
	/// Set when the thief's walk ends; it makes OnMoveIn return early and lets a touch cut the
	/// voice and the speech bubble.
	/// </summary>
	private bool m_bMoveInDone = false;
	/// <summary>
	/// Elapsed time of the thief's slide from m_fOriginSortPosX to x = -1, which takes 2 seconds.
	/// </summary>
	private float m_fSortElapsedTime = 0;
	/// <summary>
	/// Thief's x after the 7-unit right offset, used as the start of the slide.
	/// </summary>
	private float m_fOriginSortPosX;
	private bool m_bRunDialogUsage = false;		// 다이알로그  한번만 나오도록.
	/// <summary>
	/// Makes SetThiefCloseEye(false) run once across both dialog steps.
	/// </summary>
	private bool m_bDialogAEntered = false;
	private bool m_bBeginWinPose = false;
	private AudioSource m_cAudioSourceVoice = null;	// 음성.
	
	private UpdateCamera m_cUpdateCamera;
	
	/// <summary>
	/// Skill combo in effect before the scene; BeginSkillUsage overwrites it and Terminate restores
	/// it.
	/// </summary>
	private SkillInfo m_cPrevSkillInfo = null;
	/// <summary>
	/// Captured when ON_MOVE_IN begins, as the target of the ON_SKILL_USAGE zoom-back, and again in
	/// BeginDialogB, as the start of the final zoom.
	/// </summary>
	private float m_fOriginOrthorSize;
	private GameObject m_gObjBubbleSpeech = null;
	#endregion
			
	#region Framework
	/// <summary>
	/// Keeps its own references, because BeginSkillUsage positions these transforms and
	/// OnTouchEvent hides them.
	/// </summary>
	public override void SetIndicator(Transform _trIndicator, Transform _trIndicatorEffect)
	{
		m_trIndicator = _trIndicator;
		m_trIndicatorEffect = _trIndicatorEffect;	
		
		base.SetIndicator(_trIndicator, _trIndicatorEffect);
	}	
	
	/// <summary>
	/// CreateThiefObject reads m_cInGameMainBase, so that field must already be set here. The flags
	/// are reset before the first step runs. The current combo is stored so Terminate can undo the
	/// swap, and UpdateCamera is fetched because every zoom in Progress goes through it.
	/// </summary>
	public override void Initialize(int _nGroupUID)
	{
		base.Initialize(_nGroupUID);		
		
		CreateThiefObject();	
		
		m_fStepTime = 0;
		
		m_bMoveInDone = false;
		m_bRunDialogUsage = false;
		m_bDialogAEntered = false;
		m_bBeginWinPose = false;
		
		m_cPrevSkillInfo = InvenHeroManager.getInstance().GetSkillCombo();
		
		Camera cUpdateCamera =  Common.Util.getCamera(SharedGlobals.MAIN_CAMERA);
		m_cUpdateCamera = cUpdateCamera.GetComponent<UpdateCamera>();
	}
	
	public override void SetAllies(List<ObjectActor> _lAllies)
	{
		base.SetAllies(_lAllies);	
	}
	
	/// <summary>
	/// Enemies stay hidden until BeginMoveIn shifts them off to the right, reactivates them and
	/// walks them in.
	/// </summary>
	public override void SetEnemies(List<ObjectActor> _lEnemies)
	{
		base.SetEnemies(_lEnemies);
					
		foreach(ObjectActor element in m_lEnemies)
		{			
			element.gameObject.SetActive(false);
		}		
	}
	
	#endregion
	
	#region Framework Event
	
	public override void BeginPerform()
	{
		// The step is set before the base call so the first Progress already runs BeginMoveIn.
		m_eStep = eMeetStep.BEGIN_MOVE_IN;
		base.BeginPerform();		
	}
	
	//---------------------------------------------------------
	// Allies 와 Enemies 에서 일부 주어진 포메이션이 없는것은 
	// 빈 껍데기로 들어오기에, 마지막 존재하는 객체를 리턴 시켜주자.
	//---------------------------------------------------------	
	private ObjectActor GetAllyObject(int _nFormation)
	{
		// A formation past the end of the list falls back to the last entry; with 3 allies,
		// formation 5 returns index 2.
		if( _nFormation < m_lAllies.Count)
		{
			return m_lAllies[_nFormation];	
		}
		
		return m_lAllies[m_lAllies.Count - 1];
	}
	
	private ObjectActor GetEnemyObject(int _nFormation)
	{
		if( _nFormation < m_lEnemies.Count) 
		{
			return m_lEnemies[_nFormation];
		}	
		
		return m_lEnemies[m_lEnemies.Count - 1];
	}
	
	//----------------------------------
	// inGameBase 연결
	//----------------------------------		
	public override void AssignInGameMainBase(InGameMainBase _cInGameMainBase)
	{
		base.AssignInGameMainBase(_cInGameMainBase);		
		
		//------------------------------------
		// Skill 설정해주자.
		m_cTeamSkillMachine = m_cInGameMainBase.m_cTeamSkillDirection;
		
		// On a null machine this only logs, and the field stays null for BeginSkillUsage.
		if( null == m_cTeamSkillMachine)
		{
			Debug.LogError("m_cTeamSkillMachine is null");
			return;
		}
		
	}	
	
	//--------------------------------------------------
	// 도적을 등장시키기 위해, 가상의 ObjectActor 구성.	
	private void CreateThiefObject()
	{
		// Both lookups use the GET_HERO key; if either fails, the method logs and returns with
		// m_cThief left null.
		InvenHeroInfo cThiefInven = InvenHeroManager.getInstance().getValueWithKey(m_cHeroGetInfo.GET_HERO);
		if( null == cThiefInven)
		{
			Debug.LogError("Found no thief inven info");
			return;
		}
		
		// 도적의 성장에서 포메이션을 0 으로 만들어 준다, 고유 유니크 key 값도 넣어주자.
		InvenHeroInfo cThiefInvInfo = cThiefInven.Clone() as InvenHeroInfo;		
		// These changes are made on the clone: formation 0, code -1 and not employed.
		cThiefInvInfo.m_nFormation = 0;		
		cThiefInvInfo.code = -1;
		
		
		cThiefInvInfo.m_bIsEmployed = false;
		
		HeroInfo cThiefCharInfoOrigin = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(m_cHeroGetInfo.GET_HERO);
		if( null == cThiefCharInfoOrigin)
		{
			Debug.LogError("Found no thief character info");
			return;
		}
		
		HeroInfo cThiefCharInfo = cThiefCharInfoOrigin.Clone() as HeroInfo;
		cThiefCharInfo.setResPathFromItem();
		CharacterBase cThiefCharBase = cThiefCharInfo;
		
		cThiefCharInfo.m_bIsAnotherHero = cThiefInvInfo.m_bIsEmployed;
		
		GameObject gObjThief = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                  m_cInGameMainBase.m_gObjPlayers,
		                                                  (cThiefCharBase as HeroInfo).getResPath(0), INGAME_MATERIAL_PATH, false);		
	    
		ChangeItemLook.changeWeapon(ref gObjThief, cThiefCharInfo.m_eClassType, cThiefInvInfo, -1, true);
		
		//-----------------------------
		// 캐릭터 생성해서 주인공으로 만들어준다.		
		gObjThief.layer = LayerMask.NameToLayer( Common.Define.NAME_LAYER_FRIEND );		
		m_cThief = gObjThief.AddComponent<ObjectMeleeActor>() as ObjectMeleeActor;				// component 로 ObjectMeleeActor 넣어준다.
		m_cThief.m_cInvenHeroInfo  = cThiefInvInfo;
		
		m_cThief.m_eHeroType = eACTOR_INGAME_TYPE.HERO;
		m_cThief.m_cInvenHeroInfo = cThiefInvInfo;
		
	
		// 스테이지 바뀐것처럼 일정타임 후에 보내자. 		
		m_cThief.Position = new Vector3(0f, InGameMainBase.POS_Y[3] , -0.6f);
		// The actor is placed at the row height POS_Y[3] and then pushed 7 units right, off to the
		// side, so OnMoveIn can slide it in.
		m_cThief.ActorTransform.localPosition += new Vector3(7, 0, 0);
		m_fOriginSortPosX = m_cThief.ActorTransform.localPosition.x;		
		m_cThief.m_bIsAlly = true;			// 아군 이니까 true. 파업, 도적 다 true 로 해줘야 겠지. 
		
		
		m_cThief.m_cCharInfo = cThiefCharBase;		
		m_cThief.setCharacterAbility(ref cThiefCharBase);		
		m_cThief.refreshTotalAbillity(true);
		
		// The thief enters with half its total health; a total of 1000 gives 500.
		m_cThief.InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, m_cThief.InGameAblillity.m_fTotalHealthPoint * 0.5f);
		m_cThief.SetHpBarTransform();
		m_cThief.CreateHP_Plane(false);
		
		bool bSuccess = m_cThief.init();							// 기초 데이터 생성.	
		
		
		m_cThief.objectInverse(false);
		
		
		m_cThief.m_cCharInfo.m_nUID = -1;		// Thief UID 와 Actor UID가 겹쳐서, 팀스킬 범위 안에 들어와버린다.
	}
	#endregion
	
	#region Progress
	
	private void TouchEndProgress()				// Free Touch 관련 작업	
	{
		// Acts only on a touch end. It ignores touches in END and, before the move-in finishes,
		// also ignores them.
		if ( false == Common.Util.TouchEnd()){ return; }		
		
		// 이미 스킬연출에 들어간 상태지? 개입하지 않겠다.
		if( m_eStep == eMeetStep.END) return;
		
		// 적이 등장 Action 을, 끝냅니다.
		if( m_bMoveInDone)
		{										
			// Voice 가 나오고 있을수도 있으니, 종료 해줍니다.
			if( null != m_gObjBubbleSpeech)
			{
				// The voice is stopped only while the bubble still exists, and the two are torn
				// down together.
				sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
				GameObject.DestroyObject(m_gObjBubbleSpeech);
			}
						
			m_fStepTime = 100;						
		}

	}
	
	public override void Progress()
	{
		// The touch is handled first, then the step handler. The camera blocks below read m_eStep
		// after the handler may already have changed it.
		TouchEndProgress();
		
		switch(m_eStep){			
			case eMeetStep.BEGIN_MOVE_IN:				BeginMoveIn();					break;
			case eMeetStep.ON_MOVE_IN:					OnMoveIn();						break;
			case eMeetStep.BEGIN_DIALOG_A:				BeginDialogA();					break;				
			case eMeetStep.BEGIN_SKIL_USAGE:			BeginSkillUsage();				break;
			case eMeetStep.ON_SKILL_USAGE:				OnSkillUsage();					break;
			case eMeetStep.BEGIN_DIALOG_B:				BeginDialogB();					break;
			case eMeetStep.CAM_ZOOM_IN:					CamZoomInFinal();				break;			
		}
		
		// 카메라 Zoom Out 후 Zoom In
		if ( m_eStep == eMeetStep.ON_MOVE_IN)
		{
			// After 1.33 s in ON_MOVE_IN the camera eases toward CAM_SIZE. Each frame lerps from
			// the current size, so every frame closes the fraction fLerp of the remaining gap.
			// fLerp grows by only 0.01 per second and is capped at 1.
			if(( m_fCamWaitTime += Time.deltaTime) >= ( MOVING_TIME + 1.0f / 3.0f))		// 연출이 완료된 0.33초 후부터 시작.
			{
				m_fCamStepTime += Time.deltaTime * 0.01f;
				float fLerp = m_fCamStepTime;
				if ( fLerp >= 1.0f) 
				{
					fLerp = 1.0f;
				}
				m_cUpdateCamera.camera.orthographicSize = Mathf.Lerp(m_cUpdateCamera.camera.orthographicSize, CAM_SIZE, fLerp);
			}
		}
		
		// 스킬 사용 전.
		else if ( m_eStep == eMeetStep.ON_SKILL_USAGE)
		{		
			// Once the size equals m_fOriginOrthorSize this block is skipped. Otherwise it blends
			// from 2.99 toward the original over one second of m_fCamStepTime; at 0.5 it is
			// midway. At 1 it sets the exact value and resets the counter.
			if(m_fOriginOrthorSize != m_cUpdateCamera.camera.orthographicSize)
			{
				m_fCamStepTime += Time.deltaTime;
				float fLerp = m_fCamStepTime;
				
				// 값이 1 보다 클때는 값을 완료로 만들어 준다.
				if ( fLerp >= 1.0f) 
				{
					fLerp = 1.0f;
					m_fCamStepTime = 0;
					m_cUpdateCamera.camera.orthographicSize = m_fOriginOrthorSize;					
				}
				
				else
				{
					m_cUpdateCamera.camera.orthographicSize = Mathf.Lerp(2.99f, m_fOriginOrthorSize, fLerp);				
				}		
			}
		}
				
		
		
		// 승리 포즈 애니메이션 였다면, 애니메이션 완료시 다시 재생하자.
		if(m_bBeginWinPose)
		{
			// When the flag is set, the thief switches to looping Idle_001 once Idle_001 is no
			// longer playing, and the flag is cleared.
			if( false == m_cThief.animation.IsPlaying(StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001)))
			{				
				bool bSuccess = m_cThief.playAnimation(eANIMATIONCLIP.Idle_001, 1.3f, true, true);
				m_bBeginWinPose = false;
			}
		}
		
		
		// HP Bar 관련 업데이트
		if( null != m_cThief)
		{
			m_cThief.updateHPBar();
		}
		
		base.Progress();
	}
	

	//---------------------------------------------------
	private void BeginMoveIn()
	{
		// The entry waits 0.5 s before the thief and enemies start moving.
		m_fStepTime += Time.deltaTime * Time.timeScale;
		
		// 스테이지가 바뀐것처럼 등장 해주자.
		if( m_fStepTime >= 0.5f)
		{
			m_fCamStepTime = 0;		
			m_fStepTime = 0;
			m_eStep = eMeetStep.ON_MOVE_IN;	
			// The camera size before any zoom, saved so ON_SKILL_USAGE can blend back to it.
			m_fOriginOrthorSize = m_cUpdateCamera.camera.orthographicSize;
			
			// 도적 눈을 감고 등장하도록, 눈만 처리해준다.
			SetThiefCloseEye(true);

			// Dust Effect 출력.
			m_cThief.playAnimation(eANIMATIONCLIP.Move, 1.3f, true, true);				
			m_cThief.showMoveDust(true);		
			
			m_fSortElapsedTime = 0.0f;
			
			
			// 적들의 정보 Update, 총 4명 정도.
			int nCount = m_lEnemies.Count;
			for(int i = 0 ; i < nCount; i++)
			{
				m_lEnemies[i].transform.localPosition += new Vector3(7, 0, 0);
				
				// 다시 연결해 준거 이니까, 다시 활성화 시켜주자.
				m_lEnemies[i].gameObject.SetActive(true);
				
				// 상대값 4. - (0.75f) * (몬스터 포메이션 - 1) - 1.0f(전체값)
				m_lEnemies[i].startWaveMove(2, 5.25f - 0.75f * (m_lEnemies[i].m_nFormation - 1) - 1.0f, false);
				m_lEnemies[i].m_bStartCongregate = false;
				
				// Dust Effect	
				m_lEnemies[i].showMoveDust(true);
				m_lEnemies[i].playAnimation(eANIMATIONCLIP.Move);							
			}
		}
	}
	
	
	private void SetThiefCloseEye(bool _bEnable)
	{
		// The eye part is found under the same folder as the materials, named by the Default part
		// type.
		string strPath = INGAME_MATERIAL_PATH + Util.eUnitUpdatePartType.Default.ToString();
		Transform trEyePart = m_cThief.transform.Find(strPath);
		if ( null == trEyePart) { Debug.LogError("Eye part doesn't exist."); return; }
		
		AnimationState tAnimState = m_cThief.gameObject.animation[StringsManager.GetAnimationString(eANIMATIONCLIP.Move)];
		if( null == tAnimState) { Debug.LogError("Move Anim doesn't exist."); return; }
		
		// Puts the Move state on layer 1 with Blend mode. With the eye part as a mixing transform,
		// the state is limited to that part's hierarchy; disabling removes the mixing transform
		// and turns the state off.
		tAnimState.wrapMode = WrapMode.Loop;
		tAnimState.weight = 1.0f;
		tAnimState.layer = 1;
		tAnimState.blendMode = AnimationBlendMode.Blend;
		
		if( _bEnable) tAnimState.AddMixingTransform(trEyePart);
		else tAnimState.RemoveMixingTransform(trEyePart);

		tAnimState.enabled = _bEnable;
	}
	

	private void OnMoveIn()
	{	
		if(m_bMoveInDone) return;
		
		// Sort 처리.
		m_fSortElapsedTime += Time.deltaTime * Time.timeScale;
		// Mathf.Lerp clamps its factor, so after 2 s the thief stays at x = -1.
		float fSortPosX = Mathf.Lerp(m_fOriginSortPosX, -1, m_fSortElapsedTime / 2);		
		m_cThief.ActorTransform.localPosition = new Vector3(fSortPosX, m_cThief.ActorTransform.localPosition.y, m_cThief.ActorTransform.localPosition.z);
		
		
		// 적들의 정보 Update, 총 4명 정도.
		int nCount = m_lEnemies.Count;
		for(int i = 0 ; i < nCount; i++)		
		{
			m_lEnemies[i].updateSortMove();						
		}	
		
		
		m_fStepTime += Time.deltaTime * Time.timeScale;
		// After 1.33 s, this shows the speech bubble and voice once, from the first line of the
		// first m_lData entry. That entry is then removed so BeginDialogA reads the next one.
		if( false == m_bRunDialogUsage  && m_fStepTime >= 1.3333334f)
		{
			// 다이알 로그 추가
			List<StageDialogInfo> listInfo = StageDialogManager.getInstance().GetGroupWithID(m_lData[0].DIALOG_GROUP_ID);			

			// Sound 
			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(listInfo[0].VoiceKey);

			// Dialog 
			string strMessage = listInfo[0].GetDialog(0);
			m_gObjBubbleSpeech = m_cThief.ShowBubbleSpeech(strMessage);
			
			m_bRunDialogUsage = true;
			
			m_lData.RemoveAt(0);
		}
		
		// 이동 완료.
		if(  m_fStepTime >= 2)
		{
			// 스탠딩 처리
			bool bSuccess = m_cThief.playAnimation(eANIMATIONCLIP.Idle_001);			
			
			int nCountFormation = m_lEnemies.Count;
			for(int i = 0 ; i < nCountFormation; i++)		// 포메이션 Count 만큼 순환.
			{
				bool bSuccess1 = m_lEnemies[i].playAnimation(eANIMATIONCLIP.Idle_001);
			}
			
			m_fStepTime = 0;
			m_fSortElapsedTime = 0;
			
			// 다음 단계로
			m_fStepTime = 0;
			m_bMoveInDone = true;
			   

			StartCoroutine(DelayDialogA());
		}				
	}
	
	
	IEnumerator DelayDialogA()
	{
		// Progress stays in ON_MOVE_IN during this second, and the zoom block keeps easing the
		// camera.
		yield return new WaitForSeconds(1);		
		
		
		// The camera is snapped to CAM_SIZE before the dialog begins.
		m_cUpdateCamera.camera.orthographicSize = CAM_SIZE;	
		m_eStep = eMeetStep.BEGIN_DIALOG_A;			
	}

	//---------------------------------------------------
	// 다이알로그가 끝나면, (시간 때문에 비활성화 함)
	private void BeginDialogA()
	{
		// Setting NONE at once makes this run a single frame; the scene then waits for the
		// EndDialogA callback.
		m_eStep = eMeetStep.NONE;
		
		if( false == m_bDialogAEntered)
		{
			// 눈 깜빡이지 않도록 하자.
			SetThiefCloseEye(false);
			m_bDialogAEntered = true;
		}
		
		
		List<StageDialogInfo> listInfo = StageDialogManager.getInstance().GetGroupWithID(m_lData[0].DIALOG_GROUP_ID);
		m_lData.RemoveAt(0);
		
		// 도적의 FixMesh 다이알로그 창 활성화		
		InGameLoader.m_cInGameMain.DialogActiveOnOff(true);

		// 다이알로그 출력
		bool bTrigger = InGameLoader.m_cInGameMain.m_cDialog.TriggerDialog( listInfo,
			new BaseDelegate.delegateFunc(EndDialogA));
		
		InGameLoader.m_cInGameMain.m_cDialog.EnableAutoSkip(true);
	}
	
	private void EndDialogA(params object[] _arglist)
	{
		// The callback ends dialog A and moves the scene into the skill step.
		m_eStep = eMeetStep.BEGIN_SKIL_USAGE;
		InGameLoader.m_cInGameMain.DialogActiveOnOff(false);
	}
	
	//----------------------------------------------------------
	// 스킬 연출, 꽤 복잡하다. ㅡㅡ; TEAM_SKILL_UID
	//----------------------------------------------------------
	private void BeginSkillUsage()
	{
		// Turns the thief around and sets its formation. It then swaps in the scripted skill
		// combo, applies and forces on the team skill, and removes one ground-effect object.
		m_cThief.objectInverse(true);
		m_cThief.m_nFormation = (int)ePerformerFormation.PERFORMER_2;
		
		//----------------------------------
		// 도적이 스킬을 사용할수 있도록, 닌자 스킬을 사용중으로 해준다.		
		SkillInfo cSkillInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, PerformMeetThief.TEAM_SKILL_UID);
		InvenHeroManager.getInstance().SetSkillCombo(cSkillInfo);
		
		//----------------------------------
		// 스킬을 적용해줌.
		m_cTeamSkillMachine.ApplyTeamSkill();
		m_cTeamSkillMachine.ForceOn(0);
		
		// 스킬사용 Step 에 들어갔으니, GroundEffect 제거.
		//---------------------------------
		List<Transform> lGroupActor = m_cTeamSkillMachine.m_listUnGroupActorTm;
		int nTotalCount = lGroupActor.Count;
		for( int i = 0 ; i < nTotalCount ; i++)
		{
			// Stops at the first name containing GroundEf, so the removal never disturbs the loop
			// index.
			if( lGroupActor[i].gameObject.name.Contains("GroundEf"))
			{
				GameObject.Destroy(lGroupActor[i].gameObject);
				lGroupActor.RemoveAt(i);
				
				break;
			}			
		}
		
		
		// 도적 객체를 넣어주자.
		InGameLoader.m_cInGameMain.NowAllyList.Add(m_cThief);
		
		//-----------------------------------
		// IndicatorBtn
		UIOneButtonInstance cUIOneButton = m_trIndicator.gameObject.AddComponent<UIOneButtonInstance>();		
		// The indicator button forwards its click to the same event target and event name as the
		// team-skill button it is placed over.
		cUIOneButton.m_gObjEventTarget = m_cTeamSkillMachine.m_cTeamSkillEventInfo.m_gObjEventTarget;
		cUIOneButton.m_strEvent = m_cTeamSkillMachine.m_cTeamSkillEventInfo.m_strEvent;
		
		
		// Indicator Effect		
		m_trIndicatorEffect.transform.position = m_cTeamSkillMachine.m_cTeamSkillEventInfo.transform.position;		
		m_trIndicatorEffect.gameObject.SetActive(true);
		
		
		m_trIndicator.transform.position = m_cTeamSkillMachine.m_cTeamSkillEventInfo.transform.position;
		m_trIndicator.gameObject.SetActive(true);
		
		// 방향 화살표의 핑퐁 TWeen 을 재생한다.
		TweenPosition cIndicatorTween = m_trIndicator.gameObject.AddComponent<TweenPosition>();
		cIndicatorTween.from = m_trIndicator.localPosition;
		// The ping-pong tween bobs the arrow between its position and 20 units above it.
		cIndicatorTween.to = new Vector3(m_trIndicator.localPosition.x, m_trIndicator.localPosition.y + 20.0f, 0);
		cIndicatorTween.style = UITweener.Style.PingPong;	// 평평!
				
				
		// This method runs for a single frame; ON_SKILL_USAGE then polls the enemies.
		m_eStep = eMeetStep.ON_SKILL_USAGE;
		m_fCamStepTime = 0;
	}
	
	private void OnSkillUsage()
	{		
		if( null != m_lEnemies)
		{			
			// Each frame it drops enemies that are null, destroyed or inactive; i-- keeps the
			// index on the element that shifted into the removed slot.
			for( int i = 0 ; i < m_lEnemies.Count ; i++)
			{				
				if( null == m_lEnemies[i]
					|| null == m_lEnemies[i].gameObject 
					|| false == m_lEnemies[i].gameObject.activeSelf)
				{
					// 적들의 리스트에서 삭제.
					m_lEnemies.RemoveAt(i);							
					i--;
				}
			}
			
			// 적이 모두 사망,
			if (m_lEnemies.Count == 0)
			{
				m_lEnemies.Clear();
				// Setting the list to null skips this block from then on, so DelayDialogB starts
				// only once.
				m_lEnemies = null;					
				
				StartCoroutine(DelayDialogB());
			}
		}
	}
	
	IEnumerator DelayDialogB()
	{		
		// During the 3 s wait the step stays ON_SKILL_USAGE, whose loop now does nothing because
		// the list is null.
		yield return new WaitForSeconds(3);	// 도적의 액션이 끝나고 카메라 on상태 약 1초정도를 기다린다.
		
		// 다음 Step 으로 넘어가자.
		m_eStep = eMeetStep.BEGIN_DIALOG_B;
		
		
		m_cThief.objectInverse(false);
	}
	
	//---------------------------------------------------
	// 다이알로그가 끝나면, (시간 때문에 비활성화 함)
	private void BeginDialogB()
	{
		// CAM_ZOOM_IN is set at once, so the final zoom runs while dialog B plays.
		m_eStep = eMeetStep.CAM_ZOOM_IN;		// 다이알 로그 끝난후 줌인 하자.
		
		
		// 눈 깜빡이지 않도록 하자.
		if( false == m_bDialogAEntered)
		{
			SetThiefCloseEye(false);
			m_bDialogAEntered = true;
		}
		
		
		List<StageDialogInfo> listInfo = StageDialogManager.getInstance().GetGroupWithID(m_lData[0].DIALOG_GROUP_ID);
		m_lData.RemoveAt(0);
		
		// 도적의 FixMesh 다이알로그 창 활성화		
		InGameLoader.m_cInGameMain.DialogActiveOnOff(true);

		// 다이알로그 출력		
		bool bTrigger = InGameLoader.m_cInGameMain.m_cDialog.TriggerDialog( listInfo,
			new BaseDelegate.delegateFunc(EndDialogB));
		
		InGameLoader.m_cInGameMain.m_cDialog.EnableAutoSkip(true );
		
		
		m_fStepTime = 0;
		// The current size becomes the start point of CamZoomInFinal.
		m_fOriginOrthorSize = m_cUpdateCamera.camera.orthographicSize;
	}
	
	// 카메라 줌인
	private void CamZoomInFinal()
	{
		// Uses unscaled time so the zoom still runs if the game is slowed or paused. The factor
		// equals seconds elapsed, so 0.25 s gives a quarter of the way; at 0.5 s it jumps to 1,
		// sets the size to CAM_SIZE and ends.
		m_fStepTime += Time.unscaledDeltaTime;
		if(m_fStepTime >= 0.5f)
		{
			m_fStepTime = 1.0f;
			m_eStep = eMeetStep.END;
		}
		
		m_cUpdateCamera.camera.orthographicSize = Mathf.Lerp(m_fOriginOrthorSize, CAM_SIZE, m_fStepTime);
	}
	private void EndDialogB(params object[] _arglist)
	{
		// Setting END stops any step handler from running again while Terminate tears the scene
		// down.
		m_eStep = eMeetStep.END;
		
		// 도적의 FixMesh 다이알로그 창 비활성화		
		InGameLoader.m_cInGameMain.DialogActiveOnOff(false);		
		

		// Game 본문 속도 지정해 준다.
		GlobalVariables.g_eInGameState = eINGAMESTATS.PLAY;			// Destroy 하기 전에 넣어줘야 한다. Update 에서 한번 걸러줘야함.
		Terminate();
	}	
	#endregion
	
	#region Virtual Method
	
	// override : Touch End 이벤트 발생시, 
	public override void OnTouchEvent()
	{
		// 터칭이 실행되면 보여지는 Indicator 들을 삭제 해준다.				
		m_trIndicator.gameObject.SetActive(false);
		m_trIndicatorEffect.gameObject.SetActive(false);
		
		base.OnTouchEvent();		
	}	
	
	private void Terminate()
	{										
		// Voice 가 나오고 있을수도 있으니, 종료 해줍니다.
		if( null != sAudioManager.getInstance())
		{
			// The voice is stopped whether or not the bubble is still shown.
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
		}
			
		// 스킬을 이전 스킬 상태로 원상 복귀 해준다:
		InvenHeroManager.getInstance().SetSkillCombo(m_cPrevSkillInfo);
		
		// The handler is told the performance is over before the GameObject is destroyed.
		m_cHandler.FinishPerformance();		
		Destroy(gameObject);
	}		
	
	protected override void OnDestroy()
	{		
		base.OnDestroy();
		
		// Del is called on each held reference when the object goes away, and a still-playing
		// voice is stopped.
		Common.Util.Del<Transform>(ref m_trIndicator);
		Common.Util.Del<Transform>(ref m_trIndicatorEffect);	
		
		Common.Util.Del<TeamSkillDirectionMachine>(ref m_cTeamSkillMachine);		
		
		Common.Util.Del<ObjectActor>(ref m_cThief);		
		
		Common.Util.Del<UpdateCamera>(ref m_cUpdateCamera);
		Common.Util.Del<SkillInfo>(ref m_cPrevSkillInfo);
		
		if( null != sAudioManager.getInstance())
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
			m_cAudioSourceVoice = null;
		}		
	}
	#endregion	
}
