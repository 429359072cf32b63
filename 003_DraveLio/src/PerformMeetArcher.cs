/*
 * Plays a scripted cutscene as a queue of parameterless steps: Initialize fills m_lProcess, and
 * BeginPerform pops the next step into m_cCurrent. Progress runs that step once per frame after
 * the delay gate. Each step advances by calling BeginPerform itself, except the dialog waits,
 * which do nothing until the subtitle's FinishDialogue callback advances. The sequence damages the
 * allies with an arrow, walks the archer in, moves both sides toward the center, plays a hit
 * effect, and then moves the archer from the enemy list into the ally list. When the queue is
 * empty, DonePerform puts the game back into the PLAY state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PerformMeetArcher : PerformMeetBase {
	
	/// <summary>
	/// One cutscene step; it is invoked every frame while it is current.
	/// </summary>
	private delegate void Process();

	private List< Process > m_lProcess = new List< Process >();
	private Process m_cCurrent;
	/// <summary>
	/// Shared timer for several wait steps; each step resets it to zero before advancing so the
	/// next timed step starts from zero.
	/// </summary>
	private float m_fStepTime;
	
	private float m_fDistArcher;
	private float m_fDistAlly;
	private float m_fDistArcherOut;

	private int ARCHER_SKILL_UID = 999989;

	public float m_fAppearDist = -4.0f;
	public float m_fAppearSpeed = 1.5f;
	public float m_fInitialXPos = 5.8f;
	public float m_fMoveSpeedToFight = 1.5f;

	private float ARCHER_MOVE_OFFSET = 2.0f;
	private float ALLy_X_DEST = -0.17f;
	private float ENEMY_X_DEST = 1.0f;
	private float OUT_X_DEST = -7.5f;

	private UpdateCamera m_cUpdateCamera;
	private ObjectActor m_cMainUnit;
	private ObjectActor m_cFirstUnit;

	public InGameSubtitle m_cDialog;

	/// <summary>
	/// Holds one dialog group per m_lData entry, in data order; BeginDialogA, B and C each dequeue
	/// the next group.
	/// </summary>
	private Queue< List< StageDialogInfo >> m_lDialog = new Queue< List < StageDialogInfo > >();

	/// <summary>
	/// While m_fDelayTimeChecker is below m_fDelayTime, Progress returns before running the step.
	/// Both start at zero, so the first frame already passes.
	/// </summary>
	private float m_fDelayTime;
	private float m_fDelayTimeChecker;

	private bool bTest = false;
	private float m_fArrowHitTimer = 0.0f; //화살 타격 딜레이. 

	private int m_nHitCount = 0; //히트 카운터

	public override void Initialize (int _nGroupUID)
	{
		// The base call fills m_lData, which the dialog loop below reads, so it must come first.
		base.Initialize (_nGroupUID);
		
		// 대사
		for (int i = 0 ; i < m_lData.Count; ++i)
		{
			m_lDialog.Enqueue(ManagerBase<StageDialogManager>.getInstance().GetGroupWithID(m_lData[i].DIALOG_GROUP_ID));
		}
		
		// prefab의 형식이 달라서 2 단계로 Assign
		GameObject objDialog = Common.Util.LoadGameObject (AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, "UI_InGame_Subtitle", "UI_InGame_Subtitle");
		m_cDialog = objDialog.GetComponent<InGameSubtitle> ();
		
		m_cDialog.gameObject.SetActive (false);
		
		m_fStepTime = 0.0f;
		
		// The order of this list is the order of the cutscene; a Begin step only starts its
		// action, and the Wait step after it decides when to move on.
		m_lProcess.Add (BeginArrowShot);
		m_lProcess.Add (WaitForArrowShot); //화살 맞는 시간;
		m_lProcess.Add (WaitForArrowShotException); //화살 맞는 모션;
		m_lProcess.Add (BeginDialogA);
		m_lProcess.Add (WaitForDialogA);

		m_lProcess.Add (BeginArcherIn);
		m_lProcess.Add (WaitForArcherIn);
		
		m_lProcess.Add (BeginDialogB);
		m_lProcess.Add (WaitForDialogB);
		
		m_lProcess.Add (BeginMoveToCenter);
		m_lProcess.Add (WaitForBeginMoveToCenter);
		
		m_lProcess.Add (BeginFightEffect);
		m_lProcess.Add (WaitForFightEffect);
		
		m_lProcess.Add (BeginDialogC);
		m_lProcess.Add (WaitForDialogC);
		
		Camera cam = Common.Util.getCamera (GlobalDefine.g_strGameCamera);
		
		// Used later by WaitForBeginMoveToCenter to zoom the orthographic camera.
		m_cUpdateCamera = cam.GetComponent< UpdateCamera >();
	}

	public override void SetEnemies (List<ObjectActor> _lEnemies)
	{
		base.SetEnemies (_lEnemies);
		
		GameObject objActor = _lEnemies[0].gameObject;
		
		// 활로 무기 변경
		InvenHeroInfo cHeroInfo = new InvenHeroInfo ();
		
		// Re-equips the first enemy with a bow through the ARCHER class and a fresh InvenHeroInfo.
		ChangeItemLook.changeWeapon (ref objActor, COMMONTYPE.eCLASS.ARCHER, cHeroInfo, -1);
		Common.Util.setSortingOrder(objActor, 0);

		for (int i = 0 ; i < m_lEnemies.Count; ++i)
		{
			// After the loop, m_cMainUnit holds the last element the loop visits; that unit
			// becomes the archer for the rest of the cutscene.
			m_cMainUnit = _lEnemies[i];
		}
		//어차피 두번 실행 안됨.
		m_cMainUnit.m_cCharInfo.m_nUID = -1;

		if (m_cMainUnit != null)
		{
			// The archer stays hidden until BeginDialogA places and shows it; its HP node is
			// turned 180 degrees around Y.
			m_cMainUnit.gameObject.SetActive(false);
            m_cMainUnit.HPNode.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		}
	}

	private void CreateMainUnitObject ()
	{
		float x = 5.89f;
		float y = 0.29167f;
		float z = 0.0f;
	
		m_cMainUnit.ActorTransform.localPosition = new Vector3 (x, y, z);
		m_cMainUnit.gameObject.SetActive (false);
	}

	public override void Progress ()
	{
		// Pressing S toggles bTest; while it is set, Progress returns before the delay gate and
		// before the current step runs.
		if (Input.GetKeyDown(KeyCode.S))
		{
			bTest = !bTest;
		}

		// Pressing E rebuilds the same step list and dialog queue as Initialize and restarts the
		// sequence from its first step.
		if (Input.GetKeyDown(KeyCode.E))
		{
			m_lProcess.Clear();
			
			m_lProcess.Add (BeginArrowShot);
			m_lProcess.Add (WaitForArrowShot); //화살 맞는 시간;
			m_lProcess.Add (WaitForArrowShotException); //화살 맞는 모션;
			
			m_lProcess.Add (BeginDialogA);
			m_lProcess.Add (WaitForDialogA);
			
			m_lProcess.Add (BeginArcherIn);
			m_lProcess.Add (WaitForArcherIn);
			
			m_lProcess.Add (BeginDialogB);
			m_lProcess.Add (WaitForDialogB);
			
			m_lProcess.Add (BeginMoveToCenter);
			m_lProcess.Add (WaitForBeginMoveToCenter);
			
			m_lProcess.Add (BeginFightEffect);
			m_lProcess.Add (WaitForFightEffect);
			
			m_lProcess.Add (BeginDialogC);
			m_lProcess.Add (WaitForDialogC);
			
			// 대사
			m_lDialog.Clear();
			for (int i = 0 ; i < m_lData.Count; ++i)
			{
				m_lDialog.Enqueue(ManagerBase<StageDialogManager>.getInstance().GetGroupWithID(m_lData[i].DIALOG_GROUP_ID));
			}

			this.BeginPerform();
		}

		if (bTest == true)
		{
			return;
		}

		// The checker grows by scaled frame time. For example, after FinishDialogue sets a 0.5 s
		// delay, steps resume about 0.5 s later.
		if ((m_fDelayTimeChecker += Time.deltaTime) < m_fDelayTime)
		{
			return;
		}
		
		if (m_cCurrent != null)
		{
			m_cCurrent();
		}
		
		base.Progress ();
	}
	
	public override void BeginPerform ()
	{
		if (m_lProcess.Count > 0)
		{
			// Taking the head of the list and removing it means each step runs as current exactly
			// once per pass.
			m_cCurrent = m_lProcess[0];
			
			m_lProcess.RemoveAt(0);
		}
		else
		{
			m_cCurrent = null;
			
			// An empty queue ends the cutscene; the current step is cleared so Progress calls
			// nothing further.
			DonePerform();
		}
		
		base.BeginPerform ();
	}
	
	public void DonePerform ()
	{
		m_cInGameMainBase.SetInGameState(eINGAMESTATS.PLAY);
	}
	
	public void OnFinishDelegate ()
	{
	}

	void DelayProgress ()
	{

	}

	/* 시작 부분 - 좌측에서 화살이 날라 옴. */
	private void BeginArrowShot ()
	{
		SkillInfo cSkillInfo = ManagerBase< SkillManager >.getInstance().getItem< SkillInfo >(ARCHER_SKILL_UID, null);
		
		sAudioManager.getInstance().LoadSkillSoundWithKey(cSkillInfo.m_strSkillSoundKey);
		
		string strPath = cSkillInfo.getResPath((int)eRESOURCEINFO.RES_SUB_LEFT_SKILL_EFFECT);
		
		// Loads the mirrored version of the skill's left-side effect by appending "_inverse" to
		// its resource path.
		strPath += "_inverse";
		
		GameObject objEffect = Common.Util.getObject< GameObject >(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strPath);
		
		GameObject objEffectInstance = MonoBehaviour.Instantiate(objEffect) as GameObject;

		// Resets the counters that WaitForArrowShot uses to time the hit.
		m_nHitCount = 0;
		m_fArrowHitTimer = 0.0f;

		sAudioManager.getInstance().SkillSoundPlay(cSkillInfo.m_strSkillSoundKey);

		this.BeginPerform ();
	}

	//이펙트가 타격 타이밍 발생할때까지 대기.
	private void WaitForArrowShot()
	{
		m_fArrowHitTimer += Time.deltaTime;

		// After 0.5 s of accumulated frame time, each ally takes 10 damage once, and the step
		// advances in the same frame.
		if (m_fArrowHitTimer >= 0.5f)
		{
			for (int i = 0; i < m_lAllies.Count; ++i )
			{
				bool bret = m_lAllies[i].updateDamage(10.0f, 0f, null,  null, false, null);    			
			}
			this.BeginPerform();
		}
	}

	private void WaitForArrowShotException()
	{
		// For 2 s, every ally that is not in KnockBack is forced back to Idle_001 each frame; then
		// the timer is reset and the next step starts.
		if ((m_fStepTime += Time.deltaTime) < 2.0f)
		{ //타격 텀이 너무 짧으면 hit상태일때 Idle로 돌아옴.
			for (int i = 0; i < m_lAllies.Count; ++i )
			{
				if (m_lAllies[i].CurrAnimeClip != eANIMATIONCLIP.KnockBack)
				{
					m_lAllies[i].playAnimation(eANIMATIONCLIP.Idle_001);
				}				
			}	
		}
		else
		{
			m_fStepTime = 0.0f; //리셋
			this.BeginPerform (); //다시 begin
		}
	}
	
	private void FinishDialogue (params object [] _argList)
	{
		// Each finished dialog adds a 0.5 s pause before the following step runs.
		m_fDelayTime = 0.5f;
		m_fDelayTimeChecker = 0.0f;
		
		m_cDialog.gameObject.SetActive (false);
		
		this.BeginPerform ();
	}
	
	private void BeginDialogA ()
	{
		// FinishDialogue is the only thing that advances past WaitForDialogA, because that wait
		// step itself does nothing.
		bool bRes = m_cDialog.TriggerDialog(m_lDialog.Dequeue(), FinishDialogue);

		m_cDialog.gameObject.SetActive (true);

		//궁수 생성
		m_cMainUnit.ActorTransform.localPosition = new Vector3(m_fInitialXPos, 0.29167f, 0.0f);
		m_cMainUnit.gameObject.SetActive(true);
	
		this.BeginPerform ();
	}
	
	private void WaitForDialogA ()
	{
		return;
	}
	
	private void BeginArcherIn ()
	{
		m_fStepTime = 0.0f;
		
		bool bRes = m_cMainUnit.animation.Play(eANIMATIONCLIP.Appear.ToString());
		// Queues Idle_001 to play after the Appear animation ends.
		AnimationState playQueId = m_cMainUnit.animation.PlayQueued(eANIMATIONCLIP.Idle_001.ToString());

		this.BeginPerform ();
		
		// Hit 사운드 - 활 발사 (궁수 3차 조각 획득 전 오프닝)
		AudioSource pAudioSource = sAudioManager.getInstance().EffectSoundPlay(GlobalDefine.g_strGamePreArcherOpeningEffectSoundKey, true);

		// Picks one of two voice keys depending on whether CLIENT_LANGUAGE contains
		// g_strDefCheckStrEn.
		if (Settings.CLIENT_LANGUAGE.Contains(GlobalDefine.g_strDefCheckStrEn))
		{
			pAudioSource = sAudioManager.getInstance().VoiceSoundPlay(GlobalDefine.g_strGamePreArcherHitSoundKeyKR, true);
		}
		else
		{
			pAudioSource = sAudioManager.getInstance().VoiceSoundPlay(GlobalDefine.g_strGamePreArcherHitSoundKey, true);
		}
	}
	
	private void WaitForArcherIn ()
	{
		// For 0.9 s the archer moves at m_fAppearDist / m_fAppearSpeed units per second. With the
		// defaults (-4, 1.5) that is about -2.67/s, about -2.4 in total, so from 5.8 it reaches
		// roughly 3.4. A 1.5 s delay follows.
		if ((m_fStepTime += Time.deltaTime) <= 0.9f)
		{
			m_cMainUnit.transform.localPosition += new Vector3(m_fAppearDist * Time.deltaTime / m_fAppearSpeed, 0.0f, 0.0f);
		}
		else
		{
			m_fStepTime = 0.0f;
			
			m_fDelayTime = 1.5f;
			m_fDelayTimeChecker = 0.0f;
			
			this.BeginPerform ();
		}
	}
	
	private void BeginDialogB ()
	{
		bool bRes = m_cDialog.TriggerDialog(m_lDialog.Dequeue(), FinishDialogue);
		
		m_cDialog.gameObject.SetActive (true);
		
		this.BeginPerform ();
	}
	
	private void WaitForDialogB ()
	{
		return;
	}
	
	private void BeginMoveToCenter ()
	{
		float minValue = -100.0f;
		
		for( int i = 0; i < m_lAllies.Count; ++i)
		{
			bool bRes = m_lAllies[i].playAnimation(eANIMATIONCLIP.Move);
			// 먼지 이펙트
			m_lAllies[i].showMoveDust( true );

			// Tracks the ally with the largest world x as m_cFirstUnit, starting the search from
			// -100.
			if (minValue <= m_lAllies[i].transform.position.x)
			{
				minValue = m_lAllies[i].transform.position.x;
				
				m_cFirstUnit = m_lAllies[i];
			}
		}
		
		// Both distances are computed once here. Each side then covers its distance in
		// m_fMoveSpeedToFight seconds: an archer at 3.4 gives 1.0 - 3.4 = -2.4, or -1.6 per second
		// over 1.5 s.
		m_fDistArcher = ENEMY_X_DEST - m_cMainUnit.transform.localPosition.x;
		m_fDistAlly = ALLy_X_DEST - m_cFirstUnit.transform.localPosition.x;
		
		bool bRes2 = m_cMainUnit.playAnimation(eANIMATIONCLIP.Move);
		// 먼지 이펙트
		m_cMainUnit.showMoveDust( true );

		this.BeginPerform ();
	}
	
	private void WaitForBeginMoveToCenter ()
	{
		m_fStepTime += Time.deltaTime;

		for( int i = 0; i < m_lAllies.Count; ++i)
		{
			// Every ally moves by the front ally's distance, so the formation shifts as one and
			// the front ally ends near ALLy_X_DEST.
			m_lAllies[i].transform.localPosition += new Vector3(m_fDistAlly * Time.deltaTime / m_fMoveSpeedToFight, 0.0f, 0.0f);
		}
		
		m_cMainUnit.transform.localPosition += new Vector3(m_fDistArcher * Time.deltaTime / m_fMoveSpeedToFight, 0.0f, 0.0f);

		// 보스 등장시 카메라 포지션 조정
		float fLerp = m_fStepTime;
		
		// The lerp factor is the elapsed time capped at 1, so the zoom toward 2.6 finishes within
		// the first second.
		if (fLerp >= 1.0f)
		{
			fLerp = 1.0f;
		}

		m_cUpdateCamera.camera.orthographicSize = Mathf.Lerp(m_cUpdateCamera.camera.orthographicSize, 	2.6f, fLerp);
		
		
		// Ends once elapsed time passes m_fMoveSpeedToFight; displacement can slightly overshoot
		// the target by the last frame's step.
		if (m_fStepTime > m_fMoveSpeedToFight)
		{
			m_fStepTime = 0.0f;
			
			this.BeginPerform ();
		}
	}
	
	private void BeginFightEffect ()
	{
		//HIT 텍스트
		Debug.Log(GlobalDefine.g_strGamePreHitEffect);
		GameObject obj = MonoBehaviour.Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_Particles_001, GlobalDefine.g_strGamePreMeetHITEffect)) as GameObject;
		obj.transform.position = Vector3.zero;
		
		//all 대기중
		for(int i = 0 ; i< m_lAllies.Count ;++i)
		{
			// Hides both sides while the hit effect plays; the 2 s delay set below keeps them
			// hidden until WaitForFightEffect runs.
			m_lAllies[i].gameObject.SetActive(false);
		}
		
		//boss 대기중
		m_cMainUnit.gameObject.SetActive(false);

		m_fDelayTimeChecker = 0.0f;
		m_fDelayTime = 2.0f;
		
		this.BeginPerform ();
		
		sAudioManager.getInstance().EffectSoundPlay(GlobalDefine.g_strGamePreSwordHitEffectSoundKey, true);
		
	}
	
	private void WaitForFightEffect ()
	{
		for( int i = 0; i < m_lAllies.Count; ++i)
		{
			m_lAllies[i].gameObject.SetActive(true);
			m_lAllies[i].playAnimation(eANIMATIONCLIP.Idle_001);
			// 먼지 이펙트
			m_lAllies[i].showMoveDust( false );
		}

		m_cMainUnit.gameObject.SetActive(true);
		m_cMainUnit.playAnimation(eANIMATIONCLIP.Idle_001);
		// 먼지 이펙트
		m_cMainUnit.showMoveDust( false );

		// 체력을 30 % 로 unit의 상태를 동기화 화도록 함.
		m_cMainUnit.InGameAblillity.setStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, m_cMainUnit.InGameAblillity.m_fTotalHealthPoint * 0.3f);
		m_cMainUnit.updateHPBar();
		
		m_fDelayTimeChecker = 0.0f;
		// Another 2 s delay before dialog C starts.
		m_fDelayTime = 2.0f;
		
		this.BeginPerform ();
	}
	
	private void BeginDialogC ()
	{	
		// 궁수 넣어준다.
		List<ObjectActor> NowAllyList = InGameLoader.m_cInGameMain.NowAllyList;
		int nMins = NowAllyList.Count;
		// The archer's formation index is the ally count before it is added, so it takes the next
		// slot.
		m_cMainUnit.m_nFormation = nMins;
		InGameLoader.m_cInGameMain.NowAllyList.Add(m_cMainUnit);
		m_cMainUnit.m_bIsAlly = true;
		List<ObjectActor> cEnemyList = InGameLoader.m_cInGameMain.NowEnemyList;
		for(int i=0; i<cEnemyList.Count; ++i)
		{
			// Only the first matching entry is removed from the enemy list.
			if(cEnemyList[i] == m_cMainUnit)
			{
				cEnemyList.RemoveAt(i);
				break;
			}
		}
		
		bool bRes = m_cDialog.TriggerDialog(m_lDialog.Dequeue(), FinishDialogue);
		
		m_cDialog.gameObject.SetActive (true);
		
		// After this dialog, FinishDialogue calls BeginPerform on an empty queue, which reaches
		// DonePerform.
		this.BeginPerform ();
	}
	
	private void WaitForDialogC ()
	{
		return;
	}
	
	private void BeginDialogD ()
	{	
		// Adds the archer to the ally list with the next formation index, then calls
		// FinishDialogue directly to advance after a 0.5 s delay.
		List<ObjectActor> NowAllyList = InGameLoader.m_cInGameMain.NowAllyList;
		int nMins = NowAllyList.Count;
		
		m_cMainUnit.m_nFormation = nMins;
		InGameLoader.m_cInGameMain.NowAllyList.Add(m_cMainUnit);
		
		FinishDialogue ();
	}
	
	private void WaitForDialogD ()
	{
		return;
	}
	
	private float DegreeToRadian (float _fDegree)
	{
		// Multiplies by π/180; for example, 90 becomes about 1.5708.
		return _fDegree * Mathf.PI / 180.0f;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();

		// Base references are released first, then this class's step list, camera, units, subtitle
		// and dialog queue.
		Common.Util.Del<Process>(ref m_lProcess);
		Common.Util.Del<UpdateCamera>(ref m_cUpdateCamera);
		Common.Util.Del<ObjectActor>(ref m_cMainUnit);
		Common.Util.Del<ObjectActor>(ref m_cFirstUnit);
		Common.Util.Del<InGameSubtitle>(ref m_cDialog);
		Common.Util.Del<Queue< List<StageDialogInfo> >>(ref m_lDialog);
	}
}
