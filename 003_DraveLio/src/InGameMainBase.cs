using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every in-game mode (InGameMain, InGameMainPVP, InGameMainWeekRaid, ...). It holds the
/// actor lists per wave, the shared UI that the attach dummies register, and the in-order start
/// flow: Awake queues First_Load, InitUI, StartGame, InitializeSkill and InGameStart on the IN_GAME
/// in-order list, and every step calls CallNext when it is done. First_Load runs
/// InGameLoader.LoadInGameObjects, which publishes the mode as InGameLoader.m_cInGameMain.
/// </summary>
public class InGameMainBase : MonoBehaviour
{
	public delegate void SetSkillInvokeCount();

	/// <summary>Half width of the battle field; actors never pass +-DIST_BLOCK.</summary>
	public static float DIST_BLOCK = 5.9f;
	/// <summary>Per-slot y and z offsets of the line-up, indexed by formation.</summary>
	public static float[] POS_Y = new float[] { 0.0f, 0.15f, -0.15f, 0.3f, -0.3f };
	public static float[] POS_Z = new float[] { 0.0f, -0.15f, 0.15f, -0.3f, 0.3f };
	/// <summary>While true, drop objects skip their per-frame update.</summary>
	public static bool SKIP_TICK = false;
	/// <summary>Orthographic size per game mode, indexed by (int)eGAMEMODE - 1.</summary>
	public static float[] INGAME_CAM_FOV = new float[] { 2.4f, 2.4f, 2.4f, 2.4f, 2.4f, 2.4f, 2.4f, 2.4f };
	/// <summary>Orthographic size per Settings.eFIELD_INDEX.</summary>
	public static float[] FIELD_FOV = new float[] { 2.0f, 2.4f, 2.8f };
	public const string START_TIME_ZOOM_KEY = "START_TIME_ZOOM_KEY";
	public const int eFORMATION_MAX = 4;
	/// <summary>Seconds given back by one AddPlayTime.</summary>
	public const float ADD_PLAY_TIME = 10.0f;
	/// <summary>Gold of one field gold drop.</summary>
	public const int DROP_GOLD_VALUE = 10;

	#region Actors
	public List<List<ObjectActor>> m_cActorAllyList = null;
	public List<List<ObjectActor>> m_cActorEnemyList = null;
	public Dictionary<int, ObjectAvatar> m_cAvatarAllyList = null;
	public Dictionary<int, ObjectAvatar> m_cAvatarEnemyList = null;
	public int m_nCurAllyWaveStats = 0;
	public int m_nCurEnemyWaveStats = 0;
	public int m_nTotalWave = 0;
	public int m_nAllyLiveCount = 0;
	public int m_nEnemyLiveCount = 0;
	[HideInInspector]
	public ObjectActor m_cLastAllyActor = null;
	[HideInInspector]
	public ObjectActor m_cLastEnemyActor = null;
	[HideInInspector]
	public bool m_bAllyShareHP = false;
	[HideInInspector]
	public bool m_bEnemyShareHP = false;
	#endregion

	#region Scene objects
	public GameObject m_gObjNGUIObj = null;
	public GameObject m_gObjNGUIBubbleSpeechObj = null;
	public GameObject m_gObjProjectile = null;
	public GameObject m_gObjProjectileNode = null;
	public GameObject m_gObjPlayers = null;
	public GameObject m_gObjEnemies = null;
	public GameObject m_gObjResultUI = null;
	public GameObject m_gObjPauseUI = null;
	public GameObject m_gObjTopInfo = null;
	public GameObject m_gObjHeroIconDummy = null;
	public GameObject m_gObjWarning = null;
	public GameObject m_gObjWarningDummy = null;
	public GameObject m_gObjAnchorCenter = null;
	public GameObject m_objAutoSkillOnBtn = null;
	public GameObject m_objAutoSkillOffBtn = null;
	/// <summary>The pause button; its sprite is greyed while the pause is blocked.</summary>
	public GameObject m_goPauseBtnUI = null;
	public UILabel m_lblTeamSkillMsg = null;
	public UITweener m_cBottomUITween = null;
	#endregion

	#region UI registered by the attach dummies
	[HideInInspector]
	public UIInGameResult m_cResultUI = null;
	[HideInInspector]
	public UIInGamePause m_cPauseUI = null;
	[HideInInspector]
	public TopStageTitle m_cTopInfo = null;
	[HideInInspector]
	public HeroIconList m_cHeroIconList = null;
	[HideInInspector]
	public UIHelperIcon m_cHelperIcon = null;
	[HideInInspector]
	public UIDamageInfo m_cDamageInfo = null;
	[HideInInspector]
	public UIBattleGauge m_cBattleGauge = null;
	public UIInGameSkillIconList[] m_cSkillIconList = new UIInGameSkillIconList[eFORMATION_MAX + 1];
	public UIBattleStartDirection m_cWaveViewer = null;
	public InGameWaveTweenPosition m_cWaveTweenPosition = new InGameWaveTweenPosition();
	public InGameUIRoot m_cUIRoot = null;
	public InGameUIManager m_cUImanager = null;
	public InGameSubtitle m_cDialog = null;
	public SkillCutIn m_cMyCutIn = null;
	public SkillCutIn m_cMonsterCutIn = null;
	public ScriptBackGround m_cBackGround = null;
	public WaveBright m_cWaveBright = null;
	public TeamSkillDirectionMachine m_cTeamSkillDirection = null;
	public NormalSkillDirectionMachine m_cNormalSkillDirection = null;
	public PerformMeetHandler m_cPerformMeetHandler = null;
	#endregion

	#region Play state
	public StageInfo m_cStageInfo = null;
	public StageDetailInfo m_cStageDetailInfo = null;
	public UpdateCamera m_cUpdateCamera = null;
	public RandomGenerator m_cRandGenerator = null;
	public eCAMERAWALKSTATS m_eCameraWalkStats = eCAMERAWALKSTATS.UNKNOWN;

	public List<InGameMonsterDropItem> m_listDropInfo = new List<InGameMonsterDropItem>();
	public List<GameObject> m_listDropItemGameObject = new List<GameObject>();
	public List<DropGoldObject> m_listGolds = new List<DropGoldObject>();
	public int DROP_ITEM_Z_COUNT = 0;
	public int DROP_SPOIL_ITEM_Z_COUNT = 0;
	public int DropItemCount = 0;
	public int m_nEarnGold = 0;

	public float m_fTotalFriendsHP = 0f;
	public float m_fCurrFriendsHP = 0f;
	public float m_fTotalFoeHP = 0f;
	public float m_fCurrFoeHP = 0f;
	public float m_fElaspedTime = 0f;
	public float m_fPlayElaspedTime = 0f;

	public bool m_bInGameStart = false;
	public bool m_bIsWin = false;
	public bool m_bIsGameOver = false;
	public bool m_bIsIdle = false;
	public bool m_bIsEvent = false;
	public bool m_bIsBossStage = false;
	public bool m_bFoeAllDie = false;
	public bool m_bEnableDialog = true;
	public bool m_bAutoSkillUIEnable = false;
	public bool IS_FORCE_CAMERA = false;
	public bool EnableMeetThief = true;

	public int m_nRank = 0;
	public int m_nInGameStartAccountLevel = 0;
	public int m_nInGameStartAccountExp = 0;
	public int m_nTeamSkillUseCount = 0;
	public int m_nNormalSkillUseCount = 0;
	public int SkillInvokeCount = 0;

	private SetSkillInvokeCount m_dgSkillInvokeCount = null;
	private InGameDamageFontManager m_cDamageFontManager = null;
	private ObjectActor m_cTouchTarget = null;
	#endregion

	#region Properties
	/// <summary>The current ally wave; an empty list before setStart.</summary>
	public List<ObjectActor> NowAllyList
	{
		get
		{
			if (m_cActorAllyList == null || m_cActorAllyList.Count <= m_nCurAllyWaveStats)
				return new List<ObjectActor>();
			return m_cActorAllyList[m_nCurAllyWaveStats];
		}
	}

	/// <summary>The current enemy wave; an empty list before setStart.</summary>
	public List<ObjectActor> NowEnemyList
	{
		get
		{
			if (m_cActorEnemyList == null || m_cActorEnemyList.Count <= m_nCurEnemyWaveStats)
				return new List<ObjectActor>();
			return m_cActorEnemyList[m_nCurEnemyWaveStats];
		}
	}

	public UIInGameSkillIconList[] SkillIconList { get { return m_cSkillIconList; } }
	public HeroIconList HeroIconList { get { return m_cHeroIconList; } }
	public UIBattleStartDirection WaveViewer { get { return m_cWaveViewer; } }
	public float ElapsedPlayTime { get { return m_fPlayElaspedTime; } }
	public bool IsWin { get { return m_bIsWin; } }
	#endregion

	#region In-order start flow
	protected virtual void Awake()
	{
		m_cAvatarAllyList = new Dictionary<int, ObjectAvatar>();
		m_cAvatarEnemyList = new Dictionary<int, ObjectAvatar>();
		m_nInGameStartAccountLevel = UserInfo.getInstance().m_cAccountInfo.level;
		m_nInGameStartAccountExp = (int)UserInfo.getInstance().m_cAccountInfo.exp;
		m_bIsBossStage = false;

		// The blocking distance is 12.0 in DEFENCE mode and 5.9 in every other mode.
		DIST_BLOCK = GlobalVariables.g_eGameMode == eGAMEMODE.DEFENCE ? 12.0f : 5.9f;

		SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.IN_GAME, new InOrderDelegateBase.delegateFunc[] {
			First_Load,
			InitUI,
			StartGame,
			InitializeSkill,
			InGameStart
		});
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);

		ManagerBase<StageDialogManager>.getInstance().ON_DIALOG = false;
	}

	/// <summary>Loads the shared in-game objects and publishes this mode.</summary>
	protected virtual void First_Load(params object[] _arglist)
	{
		SingletonTemplate<GlobalGameObject>.Instance.SetInGameElements();
		InGameLoader.LoadInGameObjects();

		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME, _arglist);
	}

	/// <summary>Loads the attach dummies' UI and the damage fonts.</summary>
	protected virtual void InitUI(params object[] _arglist)
	{
		if (m_gObjProjectileNode == null)
		{
			m_gObjProjectileNode = GameObject.Find("ProjectileNode");
		}

		DamageFontManager().AddDamageFont();

		GameObject goUIManager = GameObject.Find("InGameUIManager");
		if (goUIManager != null)
		{
			m_cUImanager = goUIManager.GetComponent<InGameUIManager>();
		}
		if (m_cUImanager != null)
		{
			m_cUImanager.LoadAttachPrefab();
		}

		if (m_gObjWarning == null && m_gObjWarningDummy != null)
		{
			m_gObjWarning = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
				m_gObjWarningDummy, "Progress_Warning", "Graphic", true);
		}

		if (m_cBottomUITween != null)
		{
			m_cWaveTweenPosition.AddTweenPos(m_cBottomUITween);
		}

		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME, _arglist);
	}

	/// <summary>
	/// Common part of the start: the random generator, the camera and the per-game counters. The
	/// modes call it first and advance the flow themselves.
	/// </summary>
	protected virtual void StartGame(params object[] _arglist)
	{
		if (m_cRandGenerator == null)
		{
			m_cRandGenerator = new RandomGenerator();
		}
		m_cRandGenerator.setSeedRandom(0.0f, (int)DateTime.Now.Ticks);

		if (m_cUpdateCamera == null && Camera.main != null)
		{
			m_cUpdateCamera = Camera.main.GetComponent<UpdateCamera>();
		}

		m_bIsGameOver = false;
		m_bIsIdle = false;
		m_nTeamSkillUseCount = 0;
		m_nNormalSkillUseCount = 0;
		m_nEarnGold = 0;
		DropItemCount = 0;
		DROP_ITEM_Z_COUNT = 0;
		DROP_SPOIL_ITEM_Z_COUNT = 0;
	}

	protected virtual void InitializeSkill(params object[] _arglist)
	{
		m_bAutoSkillUIEnable = true;
		if (m_objAutoSkillOnBtn != null)
		{
			m_objAutoSkillOnBtn.SetActive(GlobalVariables.g_bAutoSkillPlay);
		}
		SetAutoSkill(GlobalVariables.g_bAutoSkillPlay, false);
		StartCoroutine(SceneManager.Instance.LastTaskCompleted(1.2f));

		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME, _arglist);
	}

	protected virtual void InGameStart(params object[] _arglist)
	{
		StartCoroutine(LoadingUIClose());
	}

	protected virtual void setInGameStageInfo()
	{
		m_cStageInfo = GlobalVariables.g_cStageInfo;
	}

	/// <summary>Resets the per-battle lists before a mode builds its actors.</summary>
	protected virtual void setStart()
	{
		m_listDropItemGameObject = new List<GameObject>();
		m_listGolds = new List<DropGoldObject>();
		m_bIsGameOver = false;
		m_bIsIdle = false;
		m_nCurAllyWaveStats = 0;
		m_nCurEnemyWaveStats = 0;
	}

	/// <summary>Initialises the attached in-game UI before the actors are built.</summary>
	protected void Init()
	{
		if (m_cUImanager != null)
			m_cUImanager.Init();
		if (m_cHeroIconList != null)
			m_cHeroIconList.Init();
		if (m_gObjWarning != null)
			m_gObjWarning.SetActive(false);
		if (m_cBattleGauge != null)
			m_cBattleGauge.Init();
	}

	public virtual void SetInGameStart()
	{
		m_fPlayElaspedTime = 0f;
		m_bInGameStart = true;
	}

	/// <summary>Waits for the scene load, then closes the loading UI and starts the battle.</summary>
	protected IEnumerator LoadingUIClose()
	{
		while (!SingletonTemplate<SceneManager>.Instance.IsDone)
		{
			yield return null;
		}

		if (m_cPauseUI != null)
		{
			m_cPauseUI.BattleStart();
		}

		Time.timeScale = GlobalVariables.g_fTimeScale;
		SetInGameStart();
	}

	protected IEnumerator StartBGM()
	{
		yield return null;
		BGMPlay();
	}

	/// <summary>(Re)starts the battle track: the stage's own BGM, or the default battle track.</summary>
	public void BGMPlay()
	{
		string strBGM = (m_cStageDetailInfo != null && string.IsNullOrEmpty(m_cStageDetailInfo.m_strBGM) == false)
			? m_cStageDetailInfo.m_strBGM : "A03_Bat_Battle4";
		sAudioManager.getInstance().BGMPlay(strBGM, true, true);
	}

	/// <summary>The hero exp the current stage gives.</summary>
	public int GetStageMonsterExp()
	{
		return m_cStageInfo != null ? m_cStageInfo.m_nCharExp : 0;
	}

	/// <summary>Sends the player back to the main UI.</summary>
	public void ReturnUIMain(params object[] _arglist)
	{
		Time.timeScale = 1f;
		GlobalVariables.g_bIsPause = false;
		SetInGameState(eINGAMESTATS.NONE);
		// The preloader picks the return screen of the mode and writes it into slot 0.
		if (_arglist == null || _arglist.Length == 0)
			_arglist = new object[] { null };
		SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.ReturnUIMain(_arglist);
	}
	#endregion

	#region State
	public void SetInGameState(eINGAMESTATS _eState)
	{
		GlobalVariables.g_eInGameState = _eState;
		m_fElaspedTime = 0f;
	}

	public bool IsAbleSkillState()
	{
		if (m_bIsGameOver || GlobalVariables.g_bIsPause)
			return false;
		return GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY;
	}

	public bool IsPauseAbleState()
	{
		if (m_bInGameStart == false || m_bIsGameOver)
			return false;
		return GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY || GlobalVariables.g_eInGameState == eINGAMESTATS.WAIT;
	}

	public bool IsGameOver()
	{
		return m_bIsGameOver;
	}

	public bool IsWaveDirectionEnd()
	{
		return GlobalVariables.g_bIsMovingWave == false && m_cWaveViewer == null;
	}

	public bool IsEnemyAllDead()
	{
		List<ObjectActor> listEnemy = NowEnemyList;
		for (int i = 0; i < listEnemy.Count; ++i)
		{
			if (listEnemy[i] != null && listEnemy[i].getStats != eOBJECTACTORSTATS.DEAD)
				return false;
		}
		return true;
	}

	public float MyHPRatio()
	{
		return m_fTotalFriendsHP <= 0f ? 0f : m_fCurrFriendsHP / m_fTotalFriendsHP;
	}

	public float FoeHPRatio()
	{
		return m_fTotalFoeHP <= 0f ? 0f : m_fCurrFoeHP / m_fTotalFoeHP;
	}

	/// <summary>Gives ADD_PLAY_TIME seconds back to the play timer.</summary>
	public void AddPlayTime()
	{
		m_fPlayElaspedTime -= ADD_PLAY_TIME;
	}

	public RandomGenerator RandomGenerator()
	{
		return m_cRandGenerator;
	}

	public InGameDamageFontManager DamageFontManager()
	{
		if (m_cDamageFontManager == null)
		{
			m_cDamageFontManager = new InGameDamageFontManager();
		}
		return m_cDamageFontManager;
	}

	public UpdateCamera GetUpdateCamera()
	{
		return m_cUpdateCamera;
	}
	#endregion

	#region Waves
	/// <summary>
	/// The first call shows wave 0 of both sides. Later calls move to the next enemy wave and hide
	/// the one just cleared.
	/// </summary>
	protected virtual void setWave(bool _bIsFirstWave = false)
	{
		GlobalVariables.g_bIsMovingWave = true;
		m_bFoeAllDie = false;
		m_eCameraWalkStats = eCAMERAWALKSTATS.WAVE_ZOOM_IN;

		if (m_cUpdateCamera != null)
		{
			m_cUpdateCamera.isPlayMoving = false;
			m_cUpdateCamera.setWaveInitCamera();
		}

		if (_bIsFirstWave)
		{
			if (m_cUpdateCamera != null)
			{
				m_cUpdateCamera.setPosition(UpdateCamera.POS_IN_GAME_WAVE_ZOOM_IN_CAMERA);
			}
			SetInGameState(eINGAMESTATS.WAVE_CAMERA_WALK_FOR_FIRST);
			SetWaveActive(NowAllyList, true);
			SetWaveActive(NowEnemyList, true);
		}
		else
		{
			SetInGameState(eINGAMESTATS.WAVE_START_BRIGHT_START);
			InGameLoader.DestroyWaveTiming();

			SetWaveActive(NowEnemyList, false);
			m_nCurEnemyWaveStats++;
			if (m_gObjWarning != null)
			{
				m_gObjWarning.SetActive(false);
			}

			m_fTotalFoeHP = 0;
			m_fCurrFoeHP = 0;
			for (int i = 0; i < NowEnemyList.Count; ++i)
			{
				if (NowEnemyList[i] != null)
				{
					m_fTotalFoeHP += NowEnemyList[i].fullHealthPoint;
					m_fCurrFoeHP += NowEnemyList[i].fullHealthPoint;
				}
			}
			SetWaveActive(NowEnemyList, true);

			if (m_cWaveTweenPosition != null)
			{
				m_cWaveTweenPosition.TweenPlay(false);
			}
			if (m_cBattleGauge != null)
			{
				m_cBattleGauge.Init();
			}
		}
	}

	private void SetWaveActive(List<ObjectActor> _listActor, bool _bActive)
	{
		for (int i = 0; i < _listActor.Count; ++i)
		{
			if (_listActor[i] != null)
			{
				_listActor[i].gameObject.SetActive(_bActive);
			}
		}
	}

	/// <summary>
	/// Runs the wave change while g_bIsMovingWave is set: the camera walks in, the new wave
	/// starts, and when the zoom is over the battle goes back to PLAY.
	/// </summary>
	protected void updateWave()
	{
		m_fElaspedTime += Time.deltaTime;

		switch (GlobalVariables.g_eInGameState)
		{
			case eINGAMESTATS.WAVE_CAMERA_WALK_FOR_FIRST:
			case eINGAMESTATS.WAVE_START_BRIGHT_START:
				if (m_cUpdateCamera != null)
				{
					m_cUpdateCamera.setZoom(1.0f, Settings.INGAME_MAX_FOV, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);
				}
				SetInGameState(eINGAMESTATS.WAVE_START_ACTOR_RUN);
				break;

			case eINGAMESTATS.WAVE_START_ACTOR_RUN:
				for (int i = 0; i < NowAllyList.Count; ++i)
				{
					if (NowAllyList[i] != null && NowAllyList[i].getStats != eOBJECTACTORSTATS.DEAD)
					{
						NowAllyList[i].updateObject();
					}
				}
				if (m_fElaspedTime >= 1.0f)
				{
					SetInGameState(eINGAMESTATS.WAVE_CAMERA_ZOOM_OUT);
				}
				break;

			case eINGAMESTATS.WAVE_CAMERA_ZOOM_OUT:
				if (m_cUpdateCamera == null || m_cUpdateCamera.isPlayZoom == false)
				{
					GlobalVariables.g_bIsMovingWave = false;
					if (m_cUpdateCamera != null)
					{
						m_cUpdateCamera.isPlayMoving = true;
					}
					if (m_cWaveTweenPosition != null)
					{
						m_cWaveTweenPosition.TweenPlay(true);
					}
					SetInGameState(eINGAMESTATS.PLAY);
				}
				break;

			default:
				GlobalVariables.g_bIsMovingWave = false;
				SetInGameState(eINGAMESTATS.PLAY);
				break;
		}
	}

	public virtual void ReadyForNextWave()
	{
		SetInGameState(eINGAMESTATS.WAVE_READY);
	}

	/// <summary>Moves the camera for the battle walk when the state changes.</summary>
	protected void startBattleCameraWalk(eCAMERAWALKSTATS _eState, bool _bMove = true)
	{
		if (IS_FORCE_CAMERA || m_eCameraWalkStats == _eState || m_cUpdateCamera == null)
			return;

		m_eCameraWalkStats = _eState;
		m_cUpdateCamera.isPlayMoving = _bMove;

		switch (_eState)
		{
			case eCAMERAWALKSTATS.BATTLE_ZOOM_IN:
			case eCAMERAWALKSTATS.WAVE_ZOOM_IN:
				m_cUpdateCamera.setZoom(1.0f, FIELD_FOV[Settings.FOV_ZOOM_IN_INDEX], UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);
				break;
			case eCAMERAWALKSTATS.BATTLE_ZOOM_OUT:
			case eCAMERAWALKSTATS.WAVE_ZOOM_OUT:
				m_cUpdateCamera.setZoom(1.0f, Settings.INGAME_MAX_FOV, UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA);
				break;
		}
	}

	protected void UpdateCameraFov(bool _bSaved)
	{
		if (_bSaved)
		{
			Settings.FOV_ZOOM_IN_INDEX = PlayerPrefs.GetInt(START_TIME_ZOOM_KEY, Settings.FOV_ZOOM_IN_INDEX);
		}

		if (Camera.main != null)
		{
			Camera.main.orthographicSize = FIELD_FOV[Settings.FOV_ZOOM_IN_INDEX];
		}
		if (m_cUpdateCamera != null)
		{
			m_cUpdateCamera.setFieldOfView(FIELD_FOV[Settings.FOV_ZOOM_IN_INDEX]);
		}
	}

	/// <summary>Steps the zoom index (narrow, normal, wide) and keeps it for the next battle.</summary>
	public void OnCameraSetIndex()
	{
		Settings.FOV_ZOOM_IN_INDEX = (Settings.FOV_ZOOM_IN_INDEX + 1) % FIELD_FOV.Length;
		PlayerPrefs.SetInt(START_TIME_ZOOM_KEY, Settings.FOV_ZOOM_IN_INDEX);
		UpdateCameraFov(false);
	}

	/// <summary>Shows the low-HP warning.</summary>
	protected void UpdateWarning()
	{
		if (m_gObjWarning != null && m_gObjWarning.activeSelf == false)
		{
			m_gObjWarning.SetActive(true);
		}
	}

	/// <summary>
	/// Lets every living actor of the current waves, of both sides, check its collision (an actor takes the hits of
	/// the enemies it touches); _bCheckFrame is the actors' own frame check. In the world boss (as its projectiles)
	/// the world boss's check: my hero's contacts go to the room, whose replies bring the hits.
	/// </summary>
	protected void UpdateActorCollision(bool _bCheckFrame = true)
	{
		bool bWorldBoss = GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS;
		List<ObjectActor> listAlly = NowAllyList;
		for (int i = 0; i < listAlly.Count; ++i)
		{
			if (listAlly[i] != null && listAlly[i].getStats != eOBJECTACTORSTATS.DEAD)
				if (bWorldBoss) listAlly[i].UpdateWorldBossCollision(); else listAlly[i].UpdateCollision(null, _bCheckFrame);
		}

		List<ObjectActor> listEnemy = NowEnemyList;
		for (int i = 0; i < listEnemy.Count; ++i)
		{
			if (listEnemy[i] != null && listEnemy[i].getStats != eOBJECTACTORSTATS.DEAD)
				if (bWorldBoss) listEnemy[i].UpdateWorldBossCollision(); else listEnemy[i].UpdateCollision(null, _bCheckFrame);
		}
	}
	#endregion

	#region Actors setup
	/// <summary>Builds the player's heroes from the preloaded party.</summary>
	protected void SetHeroList(ref List<ObjectActor> _listHero, int _nRepresentChar)
	{
		List<InvenHeroInfo> listPlay = SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList;
		for (int i = 0; i < listPlay.Count; ++i)
		{
			InvenHeroInfo cPlayHero = listPlay[i];
			HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(cPlayHero.code).Clone() as HeroInfo;
			if (cHeroInfo == null)
			{
				Debug.LogError(Common.Define.ERROR_MSG_NO_PLAYHERO_BASE + cPlayHero.code);
				continue;
			}
			cHeroInfo.setResPathFromItem();
			cHeroInfo.m_bIsAnotherHero = cPlayHero.m_bIsEmployed;
			CharacterBase cObjCharacter = cHeroInfo;

			GameObject cloneHeroObject = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(cPlayHero, m_gObjPlayers, Common.Define.INGAME_UIPIVOT_HERO);
			if (cloneHeroObject == null)
				continue;
			cloneHeroObject.tag = Common.Define.INGAME_TAGNAME_HERO;
			cloneHeroObject.name = cObjCharacter.m_eClassType.ToString();

			ObjectActor cActor = null;
			if (cObjCharacter.m_eAttackType == COMMONTYPE.eATTACK.RANGED)
				cActor = cloneHeroObject.AddComponent<ObjectRangedActor>();
			else
				cActor = cloneHeroObject.AddComponent<ObjectMeleeActor>();

			int nSlot = Mathf.Clamp(cPlayHero.m_nFormation, 0, POS_Y.Length - 1);
			cActor.Position = new Vector3(-5.25f + 0.75f * (3 - cPlayHero.m_nFormation),
				POS_Y[nSlot] + gameObject.transform.localPosition.y, POS_Z[nSlot]);
			cActor.m_bIsAlly = true;
			cActor.m_cCharInfo = cObjCharacter;
			cActor.m_cInvenHeroInfo = cPlayHero;
			cActor.m_nFormation = cPlayHero.m_nFormation;
			cActor.m_eHeroType = eACTOR_INGAME_TYPE.HERO;
			cActor.m_bIsEmployed = cPlayHero.m_bIsEmployed;
			cActor.m_nUIIconIndex = cPlayHero.m_nFormation;
			cActor.m_cInvenItemInfo = new InvenItemInfo[(int)EQUIPMENTTYPE.eEQUIP.MAX];
			for (int j = 0; j < (int)EQUIPMENTTYPE.eEQUIP.MAX; ++j)
			{
				cActor.m_cInvenItemInfo[j] = cPlayHero.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)j);
			}

			cActor.setCharacterAbility(ref cObjCharacter);
			cActor.refreshTotalAbillity(true);
			AddActorSkills(ref cActor, ref cPlayHero);

			m_fTotalFriendsHP += cActor.fullHealthPoint;
			m_fCurrFriendsHP += cActor.fullHealthPoint;

			cloneHeroObject.layer = LayerMask.NameToLayer(Common.Define.NAME_LAYER_FRIEND);
			cActor.init();
			createHealthPointBar(ref cActor, cPlayHero.level);
			cloneHeroObject.SetActive(false);

			if (cPlayHero.m_nFormation < eFORMATION_MAX && m_cSkillIconList[cPlayHero.m_nFormation] != null)
			{
				m_cSkillIconList[cPlayHero.m_nFormation].SetProfile(ref cObjCharacter);
			}
			_listHero.Add(cActor);
		}
		m_nAllyLiveCount = _listHero.Count;
	}

	/// <summary>Adds the soul skills of every equipped item, in equipment slot order.</summary>
	protected void AddActorSkills(ref ObjectActor _cActor, ref InvenHeroInfo _cInvenHeroInfo)
	{
		int nIdx = 0;
		for (int i = 0; i < (int)EQUIPMENTTYPE.eEQUIP.MAX; ++i)
		{
			InvenItemInfo cItem = _cInvenHeroInfo.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)i);
			if (cItem == null)
				continue;

			List<SkillInfo> listSkill = cItem.getSoulSkillList(true);
			if (listSkill == null)
				continue;

			for (int j = 0; j < listSkill.Count; ++j)
			{
				SkillInfo cSkillInfo = listSkill[j];
				if (cSkillInfo == null)
					continue;
				_cActor.AddSkill(ref cSkillInfo, nIdx++);
				sAudioManager.getInstance().LoadSkillSoundWithKey(cSkillInfo.m_strSkillSoundKey);
			}
		}
	}

	/// <summary>Hangs an HP bar on the actor (the boss bar for a boss).</summary>
	protected void createHealthPointBar(ref ObjectActor _cActor, int _nLevel, bool _bIsBoss = false)
	{
		_cActor.SetHpBarTransform();
		_cActor.CreateHP_Plane(_bIsBoss);
	}

	/// <summary>Lets the AI of every actor of all waves start from the battle start.</summary>
	protected void initAiPattern()
	{
		ForAllActors(_cActor =>
		{
			if (_cActor.m_cAIProcessManager != null)
				_cActor.m_cAIProcessManager.enabled = true;
		});
	}

	/// <summary>Attaches the extension behaviours (special moving, towers, ...) to every actor.</summary>
	protected void ActorExtensionSettings()
	{
		ForAllActors(_cActor => _cActor.ExtensionActorManager.Init(_cActor));
	}

	private void ForAllActors(Action<ObjectActor> _func)
	{
		List<List<ObjectActor>>[] arrLists = new List<List<ObjectActor>>[] { m_cActorAllyList, m_cActorEnemyList };
		for (int n = 0; n < arrLists.Length; ++n)
		{
			if (arrLists[n] == null)
				continue;
			for (int w = 0; w < arrLists[n].Count; ++w)
			{
				for (int i = 0; i < arrLists[n][w].Count; ++i)
				{
					if (arrLists[n][w][i] != null)
						_func(arrLists[n][w][i]);
				}
			}
		}
	}

	/// <summary>Loads the stage background prefab under the in-game root.</summary>
	protected void LoadStagePrefab(ref string _strPath)
	{
		GameObject gObjBG = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
			gameObject, _strPath, "Graphic", true);
		if (gObjBG == null)
		{
			Debug.LogError("Can't load stage " + _strPath);
			return;
		}
		InGameLoader.gObjBackground = gObjBG;
		m_cBackGround = gObjBG.GetComponent<ScriptBackGround>();
	}

	protected void SetAutoSkill(bool _bState, bool _bButtonEvent = true)
	{
		GlobalVariables.g_bAutoSkillPlay = _bState;
		if (m_objAutoSkillOnBtn != null)
			m_objAutoSkillOnBtn.SetActive(_bState);
		if (m_objAutoSkillOffBtn != null)
			m_objAutoSkillOffBtn.SetActive(!_bState);

		List<ObjectActor> listAlly = NowAllyList;
		for (int i = 0; i < listAlly.Count; ++i)
		{
			if (listAlly[i] != null)
				listAlly[i].SetAutoSkill(_bState, _bButtonEvent);
		}
	}
	#endregion

	#region Lists for actors and skills
	public List<ObjectActor> GetMyActorList(ObjectActor _cActor)
	{
		return _cActor.m_bIsAlly ? NowAllyList : NowEnemyList;
	}

	public List<ObjectActor> GetEnemyActorList(ObjectActor _cActor)
	{
		return _cActor.m_bIsAlly ? NowEnemyList : NowAllyList;
	}

	/// <summary>X of the rearmost living actor of the actor's own team.</summary>
	public float GetMyTeamBackPosX(ObjectActor _cActor)
	{
		return GetBackPosX(GetMyActorList(_cActor), _cActor.m_bIsAlly);
	}

	/// <summary>X of the rearmost living actor of the other team.</summary>
	public float GetEnemyTeamBackPosX(ObjectActor _cActor)
	{
		return GetBackPosX(GetEnemyActorList(_cActor), !_cActor.m_bIsAlly);
	}

	// Allies face right, so their back is the smallest x; enemies' back is the largest.
	private float GetBackPosX(List<ObjectActor> _list, bool _bAllySide)
	{
		float fBack = _bAllySide ? DIST_BLOCK : -DIST_BLOCK;
		for (int i = 0; i < _list.Count; ++i)
		{
			if (_list[i] == null || _list[i].getStats == eOBJECTACTORSTATS.DEAD)
				continue;
			float fX = _list[i].Position.x;
			fBack = _bAllySide ? Mathf.Min(fBack, fX) : Mathf.Max(fBack, fX);
		}
		return fBack;
	}

	/// <summary>Puts the actor behind the rearmost living actor of its own team.</summary>
	public void SetActorBackPos(ref ObjectActor _cActor)
	{
		float fX = GetMyTeamBackPosX(_cActor) + (_cActor.m_bIsAlly ? -0.75f : 0.75f);
		_cActor.Position = new Vector3(fX, _cActor.Position.y, _cActor.Position.z);
	}

	/// <summary>Puts the actor behind the rearmost living actor of the other team.</summary>
	public void SetActorEnemyBackPos(ref ObjectActor _cActor)
	{
		float fX = GetEnemyTeamBackPosX(_cActor) + (_cActor.m_bIsAlly ? 0.75f : -0.75f);
		_cActor.Position = new Vector3(fX, _cActor.Position.y, _cActor.Position.z);
	}

	/// <summary>Lets every living actor of the side pick its next skill.</summary>
	public void getNextSkillIndex(bool _bIsAlly)
	{
		List<ObjectActor> list = _bIsAlly ? NowAllyList : NowEnemyList;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].getStats != eOBJECTACTORSTATS.DEAD && list[i].SkillMgr != null)
			{
				list[i].SkillMgr.getNextSkillIndex();
			}
		}
	}

	/// <summary>Adds the skill's effect to every target.</summary>
	public void AddSkillComponentAll(ref ObjectActor _cActor, ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget, bool _bIsBuffDebuffPassive = false)
	{
		for (int i = 0; i < _listTarget.Count; ++i)
		{
			ObjectActor cTarget = _listTarget[i];
			if (cTarget == null || cTarget.getStats == eOBJECTACTORSTATS.DEAD || cTarget.SkillMgr == null)
				continue;
			cTarget.SkillMgr.AddSkillComponent(ref _cActor, ref _cSkillInfo, _bIsBuffDebuffPassive);
		}
	}

	/// <summary>Adds the skill's damage to every living actor of the other team.</summary>
	public void AddDamageSkillComponent(ref ObjectActor _cActor, ref SkillInfo _cSkillInfo)
	{
		List<ObjectActor> listTarget = new List<ObjectActor>(GetEnemyActorList(_cActor));
		AddSkillComponentAll(ref _cActor, ref _cSkillInfo, ref listTarget);
	}

	public void SetSkillInvokeDelegate(SetSkillInvokeCount _dgFunc)
	{
		m_dgSkillInvokeCount = _dgFunc;
	}

	/// <summary>Counts a used skill; the team skill machine is told through its delegate.</summary>
	public void AddSkillInvokeCount(SkillInfo _cSkillInfo)
	{
		m_nNormalSkillUseCount++;
		if (m_dgSkillInvokeCount != null)
		{
			m_dgSkillInvokeCount();
		}
	}

	public void SetViewSkillIcon(ref ObjectActor _cActor, ref SkillInfo _cSkillInfo)
	{
		if (_cActor.m_bIsAlly && m_cHeroIconList != null)
		{
			m_cHeroIconList.SetSkillIcon(_cActor.m_nUIIconIndex, _cSkillInfo);
		}
	}

	public void SetBuffIcon(ref ObjectActor _cActor, ref SkillInfo _cSkillInfo, bool _bAdd)
	{
		if (_cActor.m_bIsAlly && m_cHeroIconList != null)
		{
			m_cHeroIconList.SetBuffIcon(_cActor.m_nUIIconIndex, _cSkillInfo, _bAdd);
		}
	}

	public void SetDeBuffIcon(ref ObjectActor _cActor, ref SkillInfo _cSkillInfo, bool _bAdd)
	{
		if (_cActor.m_bIsAlly && m_cHeroIconList != null)
		{
			m_cHeroIconList.SetDeBuffIcon(_cActor.m_nUIIconIndex, _cSkillInfo, _bAdd);
		}
	}

	public void SetDeadSkillIcon(int _nFormation, bool _bDead)
	{
		if (_nFormation < 0 || _nFormation >= m_cSkillIconList.Length || m_cSkillIconList[_nFormation] == null)
			return;
		m_cSkillIconList[_nFormation].SetDead(_bDead);
	}
	#endregion

	#region Input
	public virtual void OnSkill(int _nIndex, int _nFormation)
	{
		List<ObjectActor> listAlly = NowAllyList;
		for (int i = 0; i < listAlly.Count; ++i)
		{
			if (listAlly[i] == null || listAlly[i].m_bIsEmployed)
				continue;
			if (listAlly[i].m_nFormation != _nFormation)
				continue;
			if (listAlly[i].OnSkill(_nIndex))
				return;
		}
	}

	public void OnAutoPlay(GameObject _gObjsender)
	{
		if (m_bAutoSkillUIEnable == false)
			return;
		SetAutoSkill(!GlobalVariables.g_bAutoSkillPlay, true);
	}

	public void OnHomeBtn(GameObject _gObjsender)
	{
		GlobalVariables.g_bIsPause = true;
		Time.timeScale = 0f;
		if (m_cPauseUI != null)
		{
			m_cPauseUI.gameObject.SetActive(true);
		}
	}

	public void OnChat()
	{
		ChatManager.Instance.SetChatViewEnable(true);
	}

	/// <summary>Starts the press zoom: the camera focuses on the actor nearest the touch.</summary>
	public void SetTouchTarget()
	{
		IS_FORCE_CAMERA = true;
		UpdateTouchNearPosition();
	}

	/// <summary>Follows the touch: the focus moves to the living actor nearest it.</summary>
	public void UpdateTouchNearPosition()
	{
		if (Camera.main == null || m_cUpdateCamera == null)
			return;
		Vector3 vTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float fNear = float.MaxValue;
		ObjectActor cNear = null;
		List<ObjectActor>[] arrList = new List<ObjectActor>[] { NowAllyList, NowEnemyList };
		for (int n = 0; n < arrList.Length; ++n)
		{
			for (int i = 0; i < arrList[n].Count; ++i)
			{
				if (arrList[n][i] == null || arrList[n][i].getStats == eOBJECTACTORSTATS.DEAD)
					continue;
				float fDist = Mathf.Abs(arrList[n][i].Position.x - vTouch.x);
				if (fDist < fNear)
				{
					fNear = fDist;
					cNear = arrList[n][i];
				}
			}
		}
		if (cNear != null && cNear != m_cTouchTarget)
		{
			m_cTouchTarget = cNear;
			m_cUpdateCamera.SetForceFocusTarget(cNear, true);
		}
	}

	/// <summary>Ends the press zoom and puts the camera back.</summary>
	public void ReSetTouchTarget()
	{
		m_cTouchTarget = null;
		IS_FORCE_CAMERA = false;
		if (m_cUpdateCamera != null)
			m_cUpdateCamera.ResetOrigin();
	}

	/// <summary>Brings the helper hero into the current ally wave.</summary>
	public void CallHelperHero()
	{
		List<ObjectActor> listAlly = NowAllyList;
		for (int i = 0; i < listAlly.Count; ++i)
		{
			if (listAlly[i] != null && listAlly[i].m_bIsEmployed && listAlly[i].gameObject.activeSelf == false)
			{
				listAlly[i].gameObject.SetActive(true);
				m_nAllyLiveCount++;
			}
		}
	}

	public void EndHelperTime()
	{
		List<ObjectActor> listAlly = NowAllyList;
		for (int i = 0; i < listAlly.Count; ++i)
		{
			if (listAlly[i] != null && listAlly[i].m_bIsEmployed && listAlly[i].gameObject.activeSelf)
			{
				listAlly[i].gameObject.SetActive(false);
				m_nAllyLiveCount--;
			}
		}
	}
	#endregion

	#region Dialog
	public void CreateDialog()
	{
		if (m_cDialog != null)
			return;
		GameObject cObjDialog = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
			m_gObjAnchorCenter != null ? m_gObjAnchorCenter : m_gObjNGUIObj, "Content_Sub_Title", "Graphic", false);
		if (cObjDialog != null)
		{
			m_cDialog = cObjDialog.GetComponent<InGameSubtitle>();
		}
	}

	public void DialogActiveOnOff(bool _bActive)
	{
		m_bEnableDialog = _bActive;
		if (m_cDialog != null)
		{
			m_cDialog.gameObject.SetActive(_bActive);
		}
	}
	#endregion

	#region Results
	/// <summary>Counts a dead actor out of its team's HP total.</summary>
	public virtual void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
	{
		if (_bAlly)
		{
			m_fTotalFriendsHP -= _cActor.fullHealthPoint;
			m_nAllyLiveCount--;
		}
		else
		{
			m_fTotalFoeHP -= _cActor.fullHealthPoint;
			m_nEnemyLiveCount--;
		}
	}

	/// <summary>Drops field gold at the position and counts it as earned.</summary>
	protected void DropGoldInGame(ref Vector3 _vPos)
	{
		_vPos.z = -6.5f + ((DROP_ITEM_Z_COUNT++) * 0.1f);
		GameObject gObjGold = InGameLoader.LoadPreLoadEffect(InGameLoader.PATH_DROP_ITEM, false);
		if (gObjGold != null)
		{
			gObjGold.transform.position = _vPos;
			m_listDropItemGameObject.Add(gObjGold);
		}
		m_nEarnGold += DROP_GOLD_VALUE;
	}

	/// <summary>Starts the win: slow motion first, then the win pose.</summary>
	public void InGameWin()
	{
		m_bIsWin = true;
		m_bIsGameOver = true;
		Time.timeScale = 0.25f;
		SetInGameState(eINGAMESTATS.RESULT_SLOW_PLAY);
	}

	protected void setResult(bool _bIsWin)
	{
		m_bIsWin = _bIsWin;
		Time.timeScale = 0.25f;
		SetInGameState(eINGAMESTATS.RESULT_SLOW_PLAY);
	}

	/// <summary>Stops the battle flow and the skills of every actor.</summary>
	protected void InGameFinish()
	{
		m_bInGameStart = false;
		GlobalVariables.g_bIsMovingWave = false;
		GlobalVariables.g_bAutoSkillPlay = GlobalVariables.g_bAutoSkillPlay && m_bIsWin;
		if (m_gObjWarning != null)
		{
			m_gObjWarning.SetActive(false);
		}
		InGameLoader.DestroyWaveTiming();
	}

	/// <summary>Stops every actor at the end of the game; living ones play idle.</summary>
	protected void GameEndActorProcess()
	{
		ForAllActors(_cActor =>
		{
			if (_cActor.getStats != eOBJECTACTORSTATS.DEAD)
			{
				_cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
			}
			_cActor.SetAutoSkill(false, false);
		});
	}

	protected void PlayInGameResultSound(bool _bIsWin, int _nType = 0)
	{
		sAudioManager.getInstance().BGMStop();
		// _nType picks the result jingle of the mode (0 normal, 1 raid, 3 ordeal sea).
		sAudioManager.getInstance().EffectSoundPlay(string.Format(_bIsWin ? "Result_Win_{0}" : "Result_Lose_{0}", _nType));
	}
	#endregion

	public virtual void OnDestroy()
	{
		InGameLoader.Terminate();
		if (InGameLoader.m_cInGameMain == this)
		{
			InGameLoader.m_cInGameMain = null;
		}
		m_dgSkillInvokeCount = null;
		m_cDamageFontManager = null;
		Time.timeScale = 1f;
	}
}
