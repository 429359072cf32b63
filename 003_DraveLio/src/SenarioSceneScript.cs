/*
 * Plays an intro scenario as a chain of timed cuts, one TimeSchedule per cut in m_TimeSchedules.
 * Start waits one second and calls Next, which stops the running Process coroutine, disables the
 * current cut and starts Process for the next index. Process shows the cut, plays its voice, fades
 * it out and calls Next again, so the chain runs itself until the array ends. m_StartIdx,
 * m_process and m_crnSchedule are shared state that Next and Prev update together. The end of the
 * array and the skip button both mark the scene as skipped and load the in-game scene.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SenarioSceneScript : MonoBehaviour {

	public Camera m_NarrationCamera;
	public Renderer m_RenSceneCover;

	public float m_TouchPlaySpeed = 4;
	public GameObject m_gObjSkip;

	[System.Serializable]
	public class TimeSchedule {
		public string m_strImageCutPrepabName;
		public float Duration;
		public List< GameObject > activate;

		#region Tween
		GameObject m_gObjImageCut;
		TweenAlpha m_tweenAlpha;
		TweenMaterialAlpha m_tweenMatAlpha;

		[HideInInspector]
		public CameraSizeController m_cCameraSizeController;
		#endregion

		/// <summary>
		/// Tears a cut down after its fade. It destroys the loaded prefab, unloads assets that are
		/// no longer referenced and hides every listed object. It then rewinds any cached tweens to
		/// factor 0 and plays them forward from the start.
		/// </summary>
		public void Disable() {
			if( m_gObjImageCut ) {
				GameObject.DestroyImmediate( m_gObjImageCut );
				m_gObjImageCut = null;
				AsyncOperation asyncOperation = Resources.UnloadUnusedAssets();
			}

			for( int idx = 0; idx < activate.Count; ++idx ) {
				activate[ idx ].SetActive( false );
			}

			if( m_tweenAlpha ) {
				m_tweenAlpha.tweenFactor = 0;
				m_tweenAlpha.enabled = true;
				m_tweenAlpha.callWhenFinished = null;
				m_tweenAlpha.duration = 1.0f;

				m_tweenAlpha.callWhenFinished = null;

				m_tweenAlpha.Reset_From();
				m_tweenAlpha.PlayForward();
			}
			if( m_tweenMatAlpha ) {
				m_tweenMatAlpha.tweenFactor = 0;
				m_tweenMatAlpha.enabled = true;
				m_tweenMatAlpha.callWhenFinished = null;

				m_tweenMatAlpha.Reset_From();
				m_tweenMatAlpha.PlayForward();
			}
		}

		/// <summary>
		/// The prefab is searched without using the cache. Listed objects go through the cache, so
		/// each cached tween comes from the first listed object that has that component and is
		/// reused after that.
		/// </summary>
		public void Deactivate() {
			SetDeactivateTween( m_gObjImageCut, false );
			for( int idx = 0; idx < activate.Count; ++idx ) {
				SetDeactivateTween( activate[ idx ], true );
			}
		}

		/// <summary>
		/// An empty prefab name skips loading, and only the listed objects are shown. The
		/// CameraSizeController kept here is driven from LateUpdate.
		/// </summary>
		public void Activate() {
			if( !string.IsNullOrEmpty( m_strImageCutPrepabName ) ) {
				Object source = Resources.Load( "Prefab/StartScene/" + m_strImageCutPrepabName, typeof( GameObject ) );
				m_gObjImageCut = Instantiate( source ) as GameObject;
				m_gObjImageCut.transform.position = new Vector3( 0, 0, 1 );

				m_cCameraSizeController = m_gObjImageCut.GetComponent< CameraSizeController >();
			}

			for( int idx = 0; idx < activate.Count; ++idx ) {
				activate[ idx ].SetActive( true );
			}
		}

		/// <summary>
		/// Sets the duration to 1.5 seconds and reverses the tween's direction. It returns false
		/// only when there is no tweener, so the caller knows whether a fade started.
		/// </summary>
		bool Toggle( UITweener _tweener ) {
			if( _tweener != null ) {
				_tweener.duration = 1.5f;
				_tweener.Toggle();
				return true;
			}

			return false;
		}

		/// <summary>
		/// When a material tween exists, its finish callback sends DeactivateAudio to the object.
		/// When neither tween exists nothing can fade, so the object is hidden at once.
		/// </summary>
		public void SetDeactivateTween( GameObject activate, bool _bCashed = true ) {
			//잘못 넣어준 데이터면 그냥 넘어간다.
			if( activate == null ) return;

			TweenAlpha tweenAlpha = null;
			TweenMaterialAlpha tweenMatAlpha = null;

			if( _bCashed ) {
				//캐쉬형태로 가져온다 - 매번 템플릿 메서드로 가져오니까 힘들다..
				if( m_tweenAlpha == null ) m_tweenAlpha = activate.GetComponent< TweenAlpha >();
				tweenAlpha = m_tweenAlpha;

				if( m_tweenMatAlpha == null ) m_tweenMatAlpha = activate.GetComponent< TweenMaterialAlpha >();
				tweenMatAlpha = m_tweenMatAlpha;
			} else {
				//내부적으로 한번 더 계산한다.
				tweenAlpha = activate.GetComponent< TweenAlpha >();
				tweenMatAlpha = activate.GetComponent< TweenMaterialAlpha >();
			}

			bool value = Toggle( tweenAlpha );

			if( Toggle( tweenMatAlpha ) ) {
				tweenMatAlpha.callWhenFinished = "DeactivateAudio";
				tweenMatAlpha.eventReceiver = activate;
			}

			//둘중하나라도 null이 아니고 그 결과가 0이 아니면 무언가 tween이 작동했다는것
			if( tweenAlpha == null ) {
				if( tweenMatAlpha == null ) activate.SetActive( false );
			}
		}
	}
	
	/// <summary>
	/// Starts at -1 so that the first Next moves to index 0.
	/// </summary>
	int m_StartIdx = -1;
	bool m_bIsSkiped;
	IEnumerator m_process;

	IEnumerator Start() {
		sAudioManager.getInstance().BGMPlay( "Startmusic", false, true );
		

        if (m_gObjSkip)
        {
            UIButtonMessage btnMsg = m_gObjSkip.GetComponentInChildren<UIButtonMessage>();
            btnMsg.target = gameObject;
        }

		if( m_RenSceneCover ) {
			m_MatCover = m_RenSceneCover.material;

			Util.setSortingOrder( m_RenSceneCover.gameObject, 1 );
		}

        //첫번째 이미지 로딩해야되니 이미지 로드 하는데 기다려주자
        yield return new WaitForSeconds(1f);

		Next();
	}

	/// <summary>
	/// Runs at most once because of m_bIsSkiped. It starts the intro tutorial, restores normal time
	/// scale, stops music and voice, and waits for the tutorial to finish before it loads the
	/// scene.
	/// </summary>
	public void skipScene() {
		if( !m_bIsSkiped ) {
			TutorialManager.Instance.ON_TUTORIAL = true;
			bool result = TutorialManager.Instance.TriggerTutorial( TutorialInfo.eIndex.INTRO, 1 );

			m_bIsSkiped = true;
			Time.timeScale = 1;

			SingletonTemplate< LoginInstance >.Instance.m_bShowSenario = false;

			sAudioManager.getInstance().BGMFadeOut();
			sAudioManager.getInstance().Stop( m_cAudioSourceVoice );
            Coroutine c =  StartCoroutine( WaitForTutorialDone() );
		}
	}
    /// <summary>
    /// Polls once per frame until ON_TUTORIAL turns false.
    /// </summary>
    IEnumerator WaitForTutorialDone()
    {
        while (TutorialManager.Instance.ON_TUTORIAL)
        {
            yield return null;
        }
        SingletonTemplate<SceneManager>.Instance.LoadLevel(WorldManager.STR_INGAME_SCENE_NAME, (int)eLOADING_INGAME_IMAGE.EVENT);
    }

	/// <summary>
	/// Unlike skipScene, this marks the intro tutorial done and loads the in-game scene right away.
	/// </summary>
	public void OnUserTouchSkipButton () {
		if( !m_bIsSkiped ) {
			TutorialManager.Instance.ForceDoneTutorial( TutorialInfo.eIndex.INTRO );

			m_bIsSkiped = true;
			Time.timeScale = 1;

			SingletonTemplate< LoginInstance >.Instance.m_bShowSenario = false;
			sAudioManager.getInstance().BGMFadeOut();
			sAudioManager.getInstance().Stop( m_cAudioSourceVoice );

			SingletonTemplate< SceneManager >.Instance.LoadLevel( WorldManager.STR_INGAME_SCENE_NAME, (int)eLOADING_INGAME_IMAGE.EVENT );

			SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent(
				"Startup",
				"Startup_1",
				string.Empty,
				1
				);
		}
	}

	public void Prev() {
		if( m_StartIdx > 0 ) {
			m_StartIdx--;
			if( m_process != null ) {
				StopCoroutine( m_process );
			}
			if( m_crnSchedule != null ) {
				m_crnSchedule.Disable();
			}
			m_crnSchedule = null;
			TimeSchedule next = m_TimeSchedules[ m_StartIdx ];
			m_process = Process( next );
			StartCoroutine( m_process );
		}
	}

	/// <summary>
	/// The old coroutine is stopped first, so its pending Next cannot fire later. Past the last
	/// index, the scenario ends through skipScene.
	/// </summary>
	public void Next() {
		if( m_StartIdx + 1 < m_TimeSchedules.Length ) {
			m_StartIdx++;
			if( m_process != null ) {
				StopCoroutine( m_process );
			}
			if( m_crnSchedule != null ) {
				m_crnSchedule.Disable();
			}

			m_crnSchedule = null;
			TimeSchedule next = m_TimeSchedules[ m_StartIdx ];
			m_process = Process( next );
			StartCoroutine( m_process );
		} else {
			skipScene();

			SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent(
				"Startup",
				"Startup_7",
				string.Empty,
				1
				);
		}
	}

	/// <summary>
	/// From the second cut on, the cover alpha is forced to 1. Each cut waits 0.5 s, then Duration,
	/// then 1.8 s for the 1.5 s fade. With Duration 4, one cut takes 6.3 s. activate must hold at
	/// least one entry, because entry 0 names the voice.
	/// </summary>
	IEnumerator Process( TimeSchedule _schedule ) {
		if( m_MatCover ) {
			if (m_StartIdx != 0)
			{
				Color c = m_MatCover.color;
				c.a = 1.0f;
				m_MatCover.color = c;
			}
		}

		m_crnSchedule = _schedule;

		_schedule.Activate();

		sAudioManager.getInstance().Stop( m_cAudioSourceVoice );
		yield return new WaitForSeconds( 0.5f );

		VoiceSoundPlay( _schedule.activate[0].name );
		yield return new WaitForSeconds( _schedule.Duration );
		
		_schedule.Deactivate();
		yield return new WaitForSeconds( 1.8f );

		_schedule.Disable();
		
		m_process = null;
		m_crnSchedule = null;

		Next();
	}

	public TimeSchedule[] m_TimeSchedules;
	
	void LateUpdate() {
		// Keeps the visible width fixed at about 8.53 units. At an aspect of 16:9, the size is
		// 4.267 / 1.778 = 2.4.
		m_NarrationCamera.orthographicSize = 640 / 150f / m_NarrationCamera.aspect;

		if( m_crnSchedule != null ) {
			if( m_crnSchedule.m_cCameraSizeController != null )
				m_crnSchedule.m_cCameraSizeController.CamUpdate();
		}
	}
	
#region Sound
	AudioSource m_cAudioSourceVoice;

	/// <summary>
	/// The returned AudioSource is kept so that Process and both skip paths can stop this voice.
	/// </summary>
	void VoiceSoundPlay( string _strVoiceKey ) {
		m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay( _strVoiceKey, false );
	}
#endregion Sound
	
	TimeSchedule m_crnSchedule;
	Material m_MatCover;
}
