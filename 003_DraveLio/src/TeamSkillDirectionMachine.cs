/*
 * Drives the team skill button and the short staged sequence that plays when it is pressed. Awake
 * and ApplyTeamSkill load the combo skill's graphic object and pick a direction type. If the
 * object carries TeamSkillValues it plays in place; otherwise a coroutine loads a cut-scene
 * object. SkillInvokeCountCheck, registered as InGameMain's invoke delegate, compares
 * InGameMain.SkillInvokeCount with the cooldown and either lowers the cooldown overlay or calls
 * ReadySkillAble. A valid press runs StartTeamSkillDirection, which idles both sides, sets the
 * shared GlobalVariables.g_bSpecialDirectionTiming flag and starts the step machine that Update
 * advances until the skill fires and the object is destroyed and reloaded.
 */
using UnityEngine;
using System.Collections;

public partial class TeamSkillDirectionMachine : MonoBehaviour
{
	/// <summary>
	/// CUT_SCENE is used when the loaded skill object has no TeamSkillValues and a separate
	/// cut-scene object is loaded; NONE_DIRECTION is used when it has one. Being 0, CUT_SCENE is
	/// also the field's value before either is assigned.
	/// </summary>
	public enum eDIRECTION_TYPE : int
	{
		CUT_SCENE = 0,
		NONE_DIRECTION = 1
	}

	/// <summary>
	/// Update advances these steps. The cut-scene path runs JOIN, ANI, VIEW, TEXT_VIEW,
	/// TEXT_VIEW_END and then LEAVE, which is declared last. The in-place path runs STEP_VIEW_DESC
	/// and then STEP_FINISH. NONE means no direction is playing, and Update returns before the step
	/// machines.
	/// </summary>
	public enum eTEAMSKILL_DIRECTION_STEP : int
	{
		NONE = -1,

		STEP_CUT_SCENE_JOIN_UNGROUP_ACTOR = 0,
		STEP_CUT_SCENE_UNGROUP_ACTOR_ANI,

		STEP_CUT_SCENE_VIEW,
		STEP_CUT_SCENE_VIEW_TEXT_VIEW,
		STEP_CUT_SCENE_VIEW_TEXT_VIEW_END,

		STEP_VIEW_DESC,
		STEP_FINISH,
		STEP_CUT_SCENE_LEAVE_UNGROUP_ACTOR,
	}
	[HideInInspector]
	public GameObject m_gObjTeamSkillBG;

	public UILabel m_lblCutSceneText;

	/// <summary>
	/// ShowToolTip sets these tooltip fields. ToolTipUpdate uses the timer to close the tip.
	/// </summary>
	private bool m_bToolTipIsOn;
	private CommonTooltip m_cToolTip;
	private float m_fToolTipTimer;

	private GameObject m_gObjCutSceneTextPos;
	private eDIRECTION_TYPE m_eDirectionType;

	private eTEAMSKILL_DIRECTION_STEP m_eStep;

	public UIOneButtonInstance m_cTeamSkillEventInfo;

	/// <summary>
	/// DisableBtn and EnableBtn set this to whether a skill is loaded. ShowToolTip reads it to
	/// choose the TS_PICK_NOT_HERO message.
	/// </summary>
	private bool m_bIsDeadActorExist = false;

	/// <summary>
	/// ReadySkillAble sets this to true and StartTeamSkillDirection clears it. OnTeamSkillBtn
	/// ignores presses while it is false. SkillInvokeCountCheck holds the invoke count at 0 while
	/// it is true.
	/// </summary>
	private bool m_bAbleSkillState;

	/// <summary>
	/// After each cut-scene reload, WaitSkillObjectDestroyCutScene places and turns these
	/// transforms through InverseObject.
	/// </summary>
	public System.Collections.Generic.List<Transform> m_listUnGroupActorTm; 
	public System.Collections.Generic.List<ObjectActor> m_listTeamActor = null;
	public System.Collections.Generic.List<ObjectActor> m_listTarget = null;
	private ObjectActor m_cSkillLeaderActor = null;
	public Vector3[] m_arrOriginPos = null;

	/// <summary>
	/// The loaded skill graphic object is destroyed and reloaded after every use. The loading
	/// coroutines wait for the reference to become null before they load the replacement.
	/// </summary>
	private GameObject m_gObjTeamSkillObject = null;
	/// <summary>
	/// While this is nonzero, Update counts it down in unscaled time and releases the forced camera
	/// when it reaches zero.
	/// </summary>
	private float m_fCameraFixElapseTime = 0.0f;

	/// <summary>
	/// Seconds since the current direction began. Both TEXT_VIEW_TIME and TEXT_VIEW_END_TIME are
	/// compared against this one clock.
	/// </summary>
	private float m_fElapseTime = 0.0f;
	private TeamSkillValues m_cSkillValues = null;
	private SkillInfo m_cSkillInfo = null;

	private TeamSkillUIProxy m_cTeamSkillUIProxy;

	private float m_fElapseCoolDown;
	/// <summary>
	/// The fillAmount the cooldown overlay moves toward while m_bNeedTeamSkillUpdate is set.
	/// </summary>
	private float m_fDestFillAmount;
	private bool m_bNeedTeamSkillUpdate;

	void Awake()
	{
		m_gObjTeamSkillBG = this.gameObject;

		GlobalVariables.g_bSpecialDirectionTiming = false;
		m_eStep = eTEAMSKILL_DIRECTION_STEP.NONE;

		if( m_gObjTeamSkillBG != null )
		{
			UIOneButtonInstance cEventButton;
			cEventButton = m_gObjTeamSkillBG.GetComponent<UIOneButtonInstance>();
			m_cTeamSkillEventInfo = cEventButton;
			if( cEventButton != null )
			{
				cEventButton.m_gObjEventTarget = this.gameObject;
			}

			m_cTeamSkillUIProxy = gameObject.GetComponent<TeamSkillUIProxy>();
			// Without the proxy, Awake returns here and skips ApplyTeamSkill and the tooltip and
			// fill resets.
			if( m_cTeamSkillUIProxy == null )
			{
				Debug.LogError( Protocol.NO_OPERATION );	
				return;
			}

			{
				TweenPosition cTweenPosition = gameObject.transform.parent.parent.GetComponent<TweenPosition>();
				if( cTweenPosition != null )
				{
					var cEventDelegate = new EventDelegate();
					cEventDelegate.Set(this, Protocol.NO_OPERATION);
					cTweenPosition.SetOnFinished(cEventDelegate);
				}
			}

			// Adds a message-event component at runtime and routes its event to this object.
			UIMessageEventFunc cUIMessageEvent = m_gObjTeamSkillBG.AddComponent<UIMessageEventFunc>();
			cUIMessageEvent.m_strEvent = Protocol.NO_OPERATION;
			cUIMessageEvent.m_gObjEventTarget = this.gameObject;
		}

		ApplyTeamSkill();
		m_bToolTipIsOn = false;
		m_fToolTipTimer = 0.0f;
		m_fDestFillAmount = 0.0f;
		m_bNeedTeamSkillUpdate = false;
	}

	/// <summary>
	/// Only NORMAL, BATTLE_STORY, INFINITY_TOWER and DEFENCE load a skill; in other modes no object
	/// is loaded. A failed load hides the button and returns before the flags at the end are reset.
	/// </summary>
	public void ApplyTeamSkill()
	{
		m_cTeamSkillUIProxy.Init();

		if( GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL || GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY
			|| GlobalVariables.g_eGameMode == eGAMEMODE.INFINITY_TOWER || GlobalVariables.g_eGameMode == eGAMEMODE.DEFENCE )
		{
			m_cSkillInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetSkillCombo();

			if( null != m_cSkillInfo )
			{
				m_cTeamSkillUIProxy.EnableImage( true );
				m_cTeamSkillUIProxy.DisableImage( false );

				m_cSkillInfo.m_bIsTeamSkill = true;
				// From here on, InGameMain advances the cooldown by calling SkillInvokeCountCheck.
				InGameLoader.m_cInGameMain.SetSkillInvokeDelegate( new InGameMainBase.SetSkillInvokeCount( SkillInvokeCountCheck ) );

				Common.Util.SetAtlasImg( ref m_cTeamSkillUIProxy.m_sprTeamSkill, m_cSkillInfo.getResPath( 8 ), m_cSkillInfo.getResPath( 9 ), true );

				m_gObjTeamSkillObject = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, m_cSkillInfo.getResPath( 1 ), Protocol.GRAPHIC_OBJECT_NAME );

				if( m_gObjTeamSkillObject == null )
				{
					Debug.LogError( Protocol.NO_OPERATION );
					if( m_gObjTeamSkillBG != null )
					{
						m_gObjTeamSkillBG.SetActive( false );
					}
					return;
				}

				// The object stays hidden until StartTeamSkillDirection or the first cut-scene
				// step shows it.
				m_gObjTeamSkillObject.SetActive( false );

				if( null == m_listTeamActor )
					m_listTeamActor = new System.Collections.Generic.List<ObjectActor>();

				if( null == m_listUnGroupActorTm )
					m_listUnGroupActorTm = new System.Collections.Generic.List<Transform>();

				m_cSkillValues = m_gObjTeamSkillObject.GetComponent<TeamSkillValues>();

				// DestroyImmediate makes the reference compare equal to null at once, so the wait
				// loop in LoadCutSceneSkill ends on its first pass.
				if( m_cSkillValues == null )
				{
					Object.DestroyImmediate( m_gObjTeamSkillObject );
					Coroutine cCoroutine = StartCoroutine( LoadCutSceneSkill() );
				}
				else
				{
					m_eDirectionType = eDIRECTION_TYPE.NONE_DIRECTION;
				}
			}
		}

		m_bIsDeadActorExist = false;

		m_bToolTipIsOn = false;
		m_fToolTipTimer = 0.0f;
		m_bAbleSkillState = false;
	}

	private System.Collections.Generic.Dictionary<long, InvenHeroInfo> m_dic = null;
    /// <summary>
    /// The first get fetches the hero list from InvenHeroManager and caches it. After null is
    /// assigned, the next get fetches the list again.
    /// </summary>
    public System.Collections.Generic.Dictionary<long,InvenHeroInfo> GetInvenDic
    {
        get
        {
            if(null == m_dic)
            {
                m_dic = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
            }
            return m_dic;
        }
        set
        {
            m_dic = value;
        }
    }

	private IEnumerator LoadCutSceneSkill()
	{
		while( m_gObjTeamSkillObject != null )
		{
			yield return null;
		}

		// The last two '_'-separated parts of m_strProjectileEffKey give an inclusive range. For a
		// key ending in _2_4, Random.Range(2, 5) returns 2, 3 or 4 because its int maximum is
		// exclusive. A roll of 3 gives eff_file_cut_scene_3.
		string[] arrSkillName = m_cSkillInfo.m_strProjectileEffKey.Split( '_' );
		int nArrLength = arrSkillName.Length - 1;

		int nMinNum = int.Parse( arrSkillName[ nArrLength - 1 ].ToString() );
		int nMaxNum = int.Parse( arrSkillName[ nArrLength ].ToString() );

		int nRandDirectionNum = UnityEngine.Random.Range( nMinNum, nMaxNum + 1 );

		string strDirectionSkillName = string.Format( "eff_file_cut_scene_{0}", nRandDirectionNum );
		string resPath = string.Format( MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( 1, strDirectionSkillName ) );

        // The game mode overrides the random cut scene. BATTLE_STORY always loads PerformMeet.
        // NORMAL switches to the thief scene during a thief meet, or to the knight scene while
        // ARCHER has not been obtained.
        if (GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY)
        {
            resPath = "PerformMeet";
        }
        else if (GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL)
        {
            InGameMain cIngameMain = InGameLoader.m_cInGameMain as InGameMain;
            if( cIngameMain != null )
            {
                if (cIngameMain.eNowMeetType() == ePerformType.THIEF)
                {
                    resPath = string.Format(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "eff_file_thief_cut_scene"));
                }
                else if (!PerformMeetHandler.HasObtainedClass(COMMONTYPE.eCLASS.ARCHER))
                {
                    resPath = string.Format(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "eff_file_knight_cut_scene"));
                }
            }
        }

		m_gObjTeamSkillObject = null;

        m_gObjTeamSkillObject = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, resPath, Protocol.GRAPHIC_OBJECT_NAME );

		if( m_gObjTeamSkillObject != null )
		{
			m_cSkillValues = m_gObjTeamSkillObject.GetComponent<TeamSkillValues>();
		}

		// CutScene Objects
		m_lblCutSceneText = InGameLoader.m_cInGameMain.m_lblTeamSkillMsg;
		// The label belongs to InGameMain and starts empty; UpdateCutSceneType later fills it with
		// the skill name.
		if( m_lblCutSceneText != null )
		{
			m_lblCutSceneText.text = string.Empty;
		}

		// The text-position child is optional; without it, the label keeps its own position.
		m_gObjCutSceneTextPos = Common.Util.getFindChild( m_gObjTeamSkillObject, Protocol.DIRECTION_CUTSCENE_POS_GROUP, false );

		if( m_gObjCutSceneTextPos == null )
		{
			Debug.ColorLog( Protocol.CUTSCENE_TEXT_POS_NULL_ERROR, Protocol.DEFAULT_COLOR );
		}

		m_gObjTeamSkillObject.SetActive( false );

		// The direction type is set last, after the object and the label are ready.
		m_eDirectionType = eDIRECTION_TYPE.CUT_SCENE;
	}

	public void StartTeamSkillDirection()
	{
		// Position 설정
		Vector3 vec3TempPos = m_gObjTeamSkillObject.transform.localPosition;
		// Only x follows the camera. The object's local y and z are reused as world coordinates.
		vec3TempPos.x = Camera.main.transform.position.x;
		m_gObjTeamSkillObject.transform.parent = InGameLoader.m_cInGameMain.m_gObjProjectileNode.transform;
		m_gObjTeamSkillObject.transform.position = vec3TempPos;

		// While this flag is set, ToolTipUpdate closes any open tip and OnTeamSkillBtn refuses
		// presses; the step machine clears it at the end.
		GlobalVariables.g_bSpecialDirectionTiming = true;

		m_listTeamActor = InGameLoader.m_cInGameMain.NowAllyList;

		// The leader is the active, non-employed ally with the lowest formation number. For
		// formations 3, 1 and 2, the sorted list starts with 1. At least one such ally must exist,
		// because listFormation[0] is read below.
		System.Collections.Generic.List<int> listFormation = new System.Collections.Generic.List<int>();

		for( int i = 0; i < m_listTeamActor.Count; ++i )
		{
			if( m_listTeamActor[i].m_bIsEmployed )
				continue;

			if( m_listTeamActor[i].gameObject.activeSelf )
			{
				listFormation.Add( m_listTeamActor[ i ].m_nFormation );
			}
		}

		listFormation.Sort();

		// Every ally, active or not, is returned to idle with its debuffs and wave timings
		// cleared.
		for( int i = 0; i < m_listTeamActor.Count; ++i )
		{
			if( m_listTeamActor[ i ].gameObject.activeSelf )
			{
				if( m_listTeamActor[ i ].m_nFormation == listFormation[ 0 ] )
				{
					m_cSkillLeaderActor = m_listTeamActor[ i ];
				}
			}

			m_listTeamActor[ i ].PlayUnusualConditionAnimation( false );
			m_listTeamActor[i].SkillMgr.DeBuffClear();
			m_listTeamActor[i].SkillMgr.DestroyWaveTiming();
			m_listTeamActor[ i ].isAttackMotion = false;
			m_listTeamActor[ i ].playAnimation( eANIMATIONCLIP.Idle_001 );
		}

		System.Collections.Generic.List<ObjectActor> listEnemy = InGameLoader.m_cInGameMain.NowEnemyList;
		// Enemies that are already idle or have isChange set are left alone.
		for( int i = 0; i < listEnemy.Count; ++i )
		{
			if( listEnemy[ i ].isChange )
				continue;

			if( listEnemy[i].CurrAnimeClip != eANIMATIONCLIP.Idle_001 )
			{
				listEnemy[i].SkillMgr.DestroyWaveTiming();
				listEnemy[i].isUseSkill = false;
				listEnemy[i].isAttackMotion = false;
				listEnemy[i].playAnimation( eANIMATIONCLIP.Idle_001 );
			}
		}

		if( m_eDirectionType == eDIRECTION_TYPE.CUT_SCENE )
		{
			m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_JOIN_UNGROUP_ACTOR;

			InGameLoader.m_cInGameMain.m_cWaveTweenPosition.TweenPlay( false );
		}

		else
		{
			m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_VIEW_DESC;

			m_gObjTeamSkillObject.SetActive( true );

			Debug.ColorLog( Protocol.FORCE_EDIT_STAGECLEAR_COL_1, Protocol.RED_COLOR );
		}

		RemoveProjectile();

		if( InGameLoader.m_cInGameMain != null )
		{
			InGameLoader.m_cInGameMain.IS_FORCE_CAMERA = true;
		}
		if( InGameLoader.m_sprZoomCamUI != null )
		{
			InGameLoader.m_sprZoomCamUI.spriteName = "img_k007";
		}
		// The camera focuses on the leader unless a thief meet is enabled or the InGame_ForceEdit
		// scene is loaded.
		if( InGameLoader.m_cInGameMain.EnableMeetThief == false )
		{
			if( Application.loadedLevelName.Equals( "InGame_ForceEdit" ) == false )
			{
				InGameLoader.m_cInGameMain.GetUpdateCamera().SetForceFocusTarget( m_cSkillLeaderActor, true );
			}
		}

		if( null == m_listTarget )
			m_listTarget = new System.Collections.Generic.List<ObjectActor>();

		// Targets are rebuilt on every use, and InvokeSkill later passes this same list to the
		// effects.
		m_listTarget.Clear();

		m_cSkillLeaderActor.SetCurrentSkillInfo( ref m_cSkillInfo );
		SkillTargetCategorization.SetApplyTarget( ref m_cSkillLeaderActor, ref m_listTarget, ref m_cSkillInfo );
		if( m_cSkillInfo != null )
		{
			sAudioManager.getInstance().LoadSkillSoundWithKey( m_cSkillInfo.m_strSkillSoundKey );
		}
		
		if( m_cSkillInfo.m_strName != null )
		{
			if( 0 < m_cSkillInfo.m_strName.Length )
			{
				var cSpeechBubble = m_cSkillLeaderActor.ShowBubbleSpeech( m_cSkillInfo.m_strName, true, 1.0f, false );		
			}
		}

		// Using the skill consumes the ready state, so the cooldown starts again through
		// SkillInvokeCountCheck.
		m_bAbleSkillState = false;
		m_cTeamSkillUIProxy.Reset();
		m_fCameraFixElapseTime = 0.0f;
	}

	/// <summary>
	/// Closes the open tip once it has been shown for more than 2 seconds, or at once when a
	/// direction starts.
	/// </summary>
	private void ToolTipUpdate()
	{
		if( m_cToolTip == null || m_bToolTipIsOn == false )
			return;

		m_fToolTipTimer += Time.deltaTime;

		if( m_fToolTipTimer > 2.0f || GlobalVariables.g_bSpecialDirectionTiming )
		{
			m_bToolTipIsOn = false;
			m_fToolTipTimer = 0.0f;
			m_cToolTip.EndTip();
		}
	}

	public void ForceOn( params object[] _argList )
	{
		if( InGameLoader.m_cInGameMain == null || m_cSkillInfo == null )
			return;

		// Sets the count one past cooldown×1000, which always reaches the rounded-up threshold.
		// For example, a cooldown of 3.5 gives 3501 against 3500, so the check calls
		// ReadySkillAble.
		InGameLoader.m_cInGameMain.SkillInvokeCount = (int)( m_cSkillInfo.m_fCoolTime * 1000.0f ) + 1;

		SkillInvokeCountCheck();

		// With the target at 0, resetting the fill to full makes the overlay sweep down over about
		// one second.
		m_cTeamSkillUIProxy.m_sprTeamSkillCoolDown.fillAmount = 1.0f;
		m_bNeedTeamSkillUpdate = true;
	}

	void Update()
	{
		if( m_bNeedTeamSkillUpdate )
		{
			// The fill drops by deltaTime each frame, so a full sweep takes about a second. It
			// only moves down: with current 0.2 and target 0.6, 0.2 - dt is at most 0.6, so the
			// fill snaps to 0.6.
			float fValue = m_cTeamSkillUIProxy.m_sprTeamSkillCoolDown.fillAmount - Time.deltaTime;

			if( fValue <= m_fDestFillAmount )
			{
				fValue = m_fDestFillAmount;
				m_bNeedTeamSkillUpdate = false;
			}

			m_cTeamSkillUIProxy.m_sprTeamSkillCoolDown.fillAmount = fValue;
		}

		ToolTipUpdate();

		if( m_fCameraFixElapseTime != 0.0f )
		{
			m_fCameraFixElapseTime -= Time.unscaledDeltaTime;
			
			if( m_fCameraFixElapseTime <= 0.0f )
			{
				m_fCameraFixElapseTime = 0.0f;
				InGameLoader.m_cInGameMain.IS_FORCE_CAMERA = false;
				InGameLoader.m_cInGameMain.GetUpdateCamera().ResetOrigin();
			}
		}

		if( m_eStep == eTEAMSKILL_DIRECTION_STEP.NONE )
			return;

		// Keeps the skill object horizontally aligned with the camera while a direction plays.
		if( m_gObjTeamSkillObject != null )
		{
			Vector3 vec3TempPos = m_gObjTeamSkillObject.transform.position;
			vec3TempPos.x = Camera.main.transform.position.x;

			m_gObjTeamSkillObject.transform.position = vec3TempPos;
		}

		if( m_eDirectionType == eDIRECTION_TYPE.CUT_SCENE )
			UpdateCutSceneType();

		else
			UpdateNoneDirectionType();
	}

	/// <summary>
	/// The cut-scene direction: the team skill object shows, the skill text appears at the cut
	/// scene's text position after TEXT_VIEW_TIME, the skill fires, and after TEXT_VIEW_END_TIME
	/// everything hides again.
	/// </summary>
	public void UpdateCutSceneType()
	{
		// Time is added before the switch, but the first step zeroes it, so both limits count from
		// the frame the object is shown.
		m_fElapseTime += Time.deltaTime;
		switch( m_eStep )
		{
			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_JOIN_UNGROUP_ACTOR:
				m_gObjTeamSkillObject.SetActive( true );
				m_fElapseTime = 0.0f;
				m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_UNGROUP_ACTOR_ANI;
				break;

			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_UNGROUP_ACTOR_ANI:
				RemoveProjectile();
				m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW;
				break;

			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW:
				if( m_fElapseTime >= m_cSkillValues.TEXT_VIEW_TIME )
				{
					if( m_lblCutSceneText != null )
					{
						m_lblCutSceneText.text = m_cSkillInfo.m_strName;
						if( m_gObjCutSceneTextPos != null )
							m_lblCutSceneText.transform.position = m_gObjCutSceneTextPos.transform.position;
						m_lblCutSceneText.gameObject.SetActive( true );
					}
					m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW_TEXT_VIEW;
				}
				break;

			// The skill fires one frame after the text appears.
			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW_TEXT_VIEW:
				InvokeSkill();
				m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW_TEXT_VIEW_END;
				break;

			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_VIEW_TEXT_VIEW_END:
				if( m_fElapseTime >= m_cSkillValues.TEXT_VIEW_END_TIME )
				{
					if( m_lblCutSceneText != null )
						m_lblCutSceneText.text = string.Empty;
					m_gObjTeamSkillObject.SetActive( false );
					m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_LEAVE_UNGROUP_ACTOR;
				}
				break;

			// Clearing the flag lets the button and tooltips work again. ReloadSkillObject then
			// replaces the object used in this run.
			case eTEAMSKILL_DIRECTION_STEP.STEP_CUT_SCENE_LEAVE_UNGROUP_ACTOR:
				GlobalVariables.g_bSpecialDirectionTiming = false;
				m_eStep = eTEAMSKILL_DIRECTION_STEP.NONE;
				m_fElapseTime = 0.0f;
				ReloadSkillObject();
				break;
		}
	}

	/// <summary>
	/// m_fElapseTime is not zeroed when this direction starts. It depends on the previous run
	/// having reset it at STEP_FINISH, or on its initial 0.
	/// </summary>
	public void UpdateNoneDirectionType()
	{
		switch( m_eStep )
		{
			case eTEAMSKILL_DIRECTION_STEP.STEP_VIEW_DESC:
				{
					m_fElapseTime += Time.deltaTime;

					// From 0.4 seconds onward, projectiles are cleared every frame until the skill
					// fires.
					if( m_fElapseTime >= 0.4f )
					{
						RemoveProjectile();
					}

					if( m_fElapseTime >= m_cSkillValues.TEXT_VIEW_TIME )
					{
						InvokeSkill();
						m_eStep = eTEAMSKILL_DIRECTION_STEP.STEP_FINISH;
					}
				}
				break;

			case eTEAMSKILL_DIRECTION_STEP.STEP_FINISH:
				{
					m_fElapseTime += Time.deltaTime;

					if( m_fElapseTime >= m_cSkillValues.TEXT_VIEW_END_TIME )
					{
						GlobalVariables.g_bSpecialDirectionTiming = false;
						m_eStep = eTEAMSKILL_DIRECTION_STEP.NONE;
						m_fElapseTime = 0.0f;

						ReloadSkillObject();
					}
				}
				break;
		}
	}

	/// <summary>
	/// Fires from the first active ally in m_listTeamActor, replacing the formation-based leader.
	/// With no active ally, nothing fires and the object is kept.
	/// </summary>
	public void InvokeSkill()
	{
		m_cSkillLeaderActor = null;

		for( int i = 0; i < m_listTeamActor.Count; ++i )
		{
			if( m_listTeamActor[ i ].gameObject.activeSelf )
			{
				m_cSkillLeaderActor = m_listTeamActor[ i ];
				break;
			}
		}

		if( m_cSkillLeaderActor != null )
		{
			m_cSkillLeaderActor.createActiveEff( ref m_cSkillInfo, ref m_listTarget );

			InGameLoader.m_cInGameMain.AddDamageSkillComponent( ref m_cSkillLeaderActor, ref m_cSkillInfo );

			InGameLoader.m_cInGameMain.AddSkillComponentAll( ref m_cSkillLeaderActor, ref m_cSkillInfo, ref m_listTarget , false );

			if( m_gObjTeamSkillObject != null )
			{
				// Destroy is deferred to the end of the frame, so LoadSkillObject yields until the
				// reference compares equal to null.
				Object.Destroy( m_gObjTeamSkillObject );

				Coroutine cCoroutine = StartCoroutine( LoadSkillObject() );
			}
		}
	}

	/// <summary>
	/// Reloads the getResPath(1) object hidden; if the load fails, the whole button is hidden.
	/// m_cSkillValues is not refreshed here.
	/// </summary>
	private IEnumerator LoadSkillObject()
	{
		while( m_gObjTeamSkillObject != null )
		{
			yield return null;
		}

		m_gObjTeamSkillObject = null;
		m_gObjTeamSkillObject = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, m_cSkillInfo.getResPath( 1 ), Protocol.GRAPHIC_OBJECT_NAME );

		if( m_gObjTeamSkillObject == null )
		{
			Debug.LogError( Protocol.NO_OPERATION );
			if( m_gObjTeamSkillBG != null )
			{
				m_gObjTeamSkillBG.SetActive( false );
			}
		}
		else
		{
			m_gObjTeamSkillObject.SetActive( false );
		}
	}

	void OnFinished()
	{
	}

	/// <summary>
	/// A press starts a direction only when a skill is loaded, no revival is playing, the cooldown
	/// is complete, no direction is running and InGameMain allows skills.
	/// </summary>
	void OnTeamSkillBtn( GameObject _gObjsender )
	{
		if( m_cSkillInfo == null )
			return;

		if( GlobalVariables.g_bRevivalDirection )
			return;

		// 스킬 사용 가능한 상태인지 검사
		if( m_bAbleSkillState == false )
		{			
			return;
		}

		if( GlobalVariables.g_bSpecialDirectionTiming )
			return;

		if( !InGameLoader.m_cInGameMain.IsAbleSkillState() )
			return;

		InGameLoader.m_cInGameMain.m_nTeamSkillUseCount++;

		StartTeamSkillDirection();
	}
	
	/// <summary>
	/// Greys out the button and zeroes InGameMain's invoke count, so the cooldown starts over. Does
	/// nothing when no skill object is loaded.
	/// </summary>
	public void DisableBtn()
	{
		if( m_gObjTeamSkillObject == null )
			return;

		InGameLoader.m_cInGameMain.SkillInvokeCount = 0;

		m_bIsDeadActorExist = ( m_cSkillInfo != null );

		m_cTeamSkillUIProxy.DisableImage( true );
	}

	public void EnableBtn()
	{
		if( m_gObjTeamSkillObject == null )
			return;

		// The count drops once for each dead or inactive ally, so any such ally leaves the button
		// disabled. With 4 allies and 1 dead, the count is -1 and the method returns.
		int nActorCount = 0;

		for( int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; i++ )
		{
			ObjectActor cObjectActor = InGameLoader.m_cInGameMain.NowAllyList[ i ];

			if( cObjectActor.getStats != eOBJECTACTORSTATS.DEAD && cObjectActor.gameObject.activeSelf )
				continue;

			nActorCount -= 1;
		}

		if( nActorCount < 0 )
			return;

		m_bIsDeadActorExist = ( m_cSkillInfo != null );

		m_cTeamSkillUIProxy.DisableImage( false );
	}

	public void IsCheckAbleState( int _nActorCount )
	{
	}

	public Transform GetTeamSkillBGTrs()
	{
		return m_gObjTeamSkillBG.transform;
	}

	public void ShowToolTip()
	{
		if( InGameLoader.m_cInGameMain.WaveViewer != null )
			return;

		if( InGameLoader.m_cInGameMain.IsEnemyAllDead() )
			return;

		string strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.ENABLE_TEAM_SKILL );

		// Only NORMAL and INFINITY_TOWER refine the message by state. They check, in order, for no
		// object, then m_bIsDeadActorExist, then not yet ready. BATTLE_STORY and DEFENCE fall
		// through to the default.
		switch( GlobalVariables.g_eGameMode )
		{
			case eGAMEMODE.NORMAL:
			case eGAMEMODE.INFINITY_TOWER:
				{
					if( m_gObjTeamSkillObject == null )
						strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.NO_DECK_TEAM_SKILL );
					else if( m_bIsDeadActorExist )
						strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.TS_PICK_NOT_HERO );
					else if( !m_bAbleSkillState )
						strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.ENABLE_TEAM_SKILL );
				}
				break;

			case eGAMEMODE.PVP:
				{
					strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.NO_TEAM_SKILL_PVP );
				}
				break;

			case eGAMEMODE.WEEK_RAID:
				{
					strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.WEEK_RAID_CANNOT_USE_SKILL );
				}
				break;

			default:
				{
					strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( Protocol.NO_DECK_TEAM_SKILL );
				}
				break;
		}

		// Restarting the timer gives this tip the full 2 seconds.
		m_bToolTipIsOn = true;
		m_fToolTipTimer = 0.0f;

		GameTooltip.Show( eTooltipType.COMMON_TIP, strMessage, string.Empty, m_gObjTeamSkillBG.transform.position );
		m_cToolTip = GameTooltip.mInstance.GetToolTip( eTooltipType.COMMON_TIP ) as CommonTooltip;
	}

	public virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Deactivates every live projectile rather than destroying it, then empties InGameLoader's
	/// shared list.
	/// </summary>
	private void RemoveProjectile()
	{
		if( InGameLoader.m_listProjectiles != null && InGameLoader.m_listProjectiles.Count > 0 )
		{
			for( int i = 0; i < InGameLoader.m_listProjectiles.Count; ++i )
			{
				if( InGameLoader.m_listProjectiles[i] != null )
					InGameLoader.m_listProjectiles[i].gameObject.SetActive( false );
			}

			InGameLoader.m_listProjectiles.Clear();
		}
	}

	/// <summary>
	/// Because the field is nulled here, the wait loop in WaitSkillObjectDestroy ends at once and
	/// the reload runs inside StartCoroutine.
	/// </summary>
	private void ReloadSkillObject()
	{
		if( m_gObjTeamSkillObject != null )
		{
			Destroy( m_gObjTeamSkillObject );
			m_gObjTeamSkillObject = null;
			m_cSkillValues = null;
		}

		Coroutine cCoroutine = StartCoroutine( WaitSkillObjectDestroy() );
	}

	/// <summary>
	/// If the reloaded object lacks TeamSkillValues, it is destroyed.
	/// WaitSkillObjectDestroyCutScene then loads a cut scene after the deferred Destroy takes
	/// effect.
	/// </summary>
	private IEnumerator WaitSkillObjectDestroy()
	{
		while( m_gObjTeamSkillObject != null )
		{
			yield return null;
		}

		m_gObjTeamSkillObject = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, m_cSkillInfo.getResPath( 1 ), Protocol.GRAPHIC_OBJECT_NAME );
		m_gObjTeamSkillObject.SetActive( false );
		m_cSkillValues = m_gObjTeamSkillObject.GetComponent<TeamSkillValues>();

		if( m_cSkillValues == null )
		{
			Object.Destroy( m_gObjTeamSkillObject );
			Coroutine cCoroutine = StartCoroutine( WaitSkillObjectDestroyCutScene() );
		}
	}
	
	/// <summary>
	/// Parses the range the same way as LoadCutSceneSkill. It always uses the resource-table path
	/// without mode overrides and does not set m_eDirectionType.
	/// </summary>
	private IEnumerator WaitSkillObjectDestroyCutScene()
	{
		while( m_gObjTeamSkillObject != null )
		{
			yield return null;
		}

		string[] arrSkillName = m_cSkillInfo.m_strProjectileEffKey.Split( '_' );
		int nArrLength = arrSkillName.Length - 1;

		int nMinNum = int.Parse( arrSkillName[ nArrLength - 1 ].ToString() );
		int nMaxNum = int.Parse( arrSkillName[ nArrLength ].ToString() );

		int nRandDirectionNum = UnityEngine.Random.Range( nMinNum, nMaxNum + 1 );

		string strDirectionSkillName = string.Format( "eff_file_cut_scene_{0}", nRandDirectionNum );

		m_gObjTeamSkillObject = null;

		m_gObjTeamSkillObject = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, string.Format( MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( 1, strDirectionSkillName ) ), Protocol.GRAPHIC_OBJECT_NAME );

		if( m_gObjTeamSkillObject != null )
		{
			m_cSkillValues = m_gObjTeamSkillObject.GetComponent<TeamSkillValues>();
			m_gObjTeamSkillObject.SetActive( false );
		}

		m_lblCutSceneText = InGameLoader.m_cInGameMain.m_lblTeamSkillMsg;
		if( m_lblCutSceneText != null )
		{
			m_lblCutSceneText.text = string.Empty;
		}

		m_gObjCutSceneTextPos = Common.Util.getFindChild( m_gObjTeamSkillObject, Protocol.DIRECTION_CUTSCENE_POS_GROUP, false );

		if( m_gObjCutSceneTextPos == null )
		{
			Debug.ColorLog( Protocol.CUTSCENE_TEXT_POS_NULL_ERROR, Protocol.DEFAULT_COLOR );
		}

		if( m_listUnGroupActorTm != null )
		{
			for( int i = 0; i < m_listUnGroupActorTm.Count; ++i )
			{
				InverseObject( m_listUnGroupActorTm[ i ], true );
			}
		}
	}

	/// <summary>
	/// Transforms with an ObjectActor are skipped. The rest move to (-10, 0, -4) and play Move.
	/// Left turns them 180° about Y with all scale axes positive; otherwise 180° about Z with all
	/// axes negative. The rotation is reset first, so repeated calls do not accumulate.
	/// </summary>
	private void InverseObject( Transform tm, bool _bLeftDirection )
	{
		if( tm.GetComponent<ObjectActor>() != null )
			return;

		tm.position = new Vector3( -10.0f, 0.0f, -4.0f );
		tm.gameObject.animation.Play( StringsManager.GetAnimationString( eANIMATIONCLIP.Move ) );

		tm.localRotation = Quaternion.identity;

		Vector3 vec3LocalScale = tm.localScale;

		if( _bLeftDirection )
		{
			tm.Rotate( 0.0f, 180.0f, 0.0f );
			tm.localScale = new Vector3( 1.0f * Mathf.Abs( vec3LocalScale.x ), 1.0f * Mathf.Abs( vec3LocalScale.y ), 1.0f * Mathf.Abs( vec3LocalScale.z ) );
		}
		else
		{
			tm.Rotate( 0.0f, 0.0f, 180.0f );
			tm.localScale = new Vector3( -1.0f * Mathf.Abs( vec3LocalScale.x ), -1.0f * Mathf.Abs( vec3LocalScale.y ), -1.0f * Mathf.Abs( vec3LocalScale.z ) );
		}
	}

	private void SkillInvokeCountCheck()
	{
		if( m_cSkillInfo == null )
			return;

		// While the skill is ready, the count is held at 0.
		if( m_bAbleSkillState )
		{
			InGameLoader.m_cInGameMain.SkillInvokeCount = 0;
			return;
		}

		// The threshold is cooldown×1000, rounded up. For a cooldown of 2.0 the threshold is 2000,
		// and a count of 500 targets a fill of 1 - 500/2000 = 0.75. A cooldown of 0 or less never
		// readies the skill here.
		int nSkillCountCheak = Mathf.CeilToInt( m_cSkillInfo.m_fCoolTime * 1000.0f );

		if( nSkillCountCheak <= 0 )
			return;

		if( InGameLoader.m_cInGameMain.SkillInvokeCount >= nSkillCountCheak )
		{
			ReadySkillAble();
		}
		else
		{
			m_bNeedTeamSkillUpdate = true;
			m_fDestFillAmount = 1.0f - ( (float)InGameLoader.m_cInGameMain.SkillInvokeCount / (float)nSkillCountCheak );
		}
	}

	/// <summary>
	/// Readies the skill once by zeroing the count, sending the overlay toward 0 and starting the
	/// glow tween. Calls made while the skill is already ready do nothing.
	/// </summary>
	public void ReadySkillAble()
	{
		if( m_cSkillInfo == null )
			return;

		if( m_bAbleSkillState )
			return;

		InGameLoader.m_cInGameMain.SkillInvokeCount = 0;
		m_bAbleSkillState = true;
		m_fElapseCoolDown = 0.0f;
		m_bNeedTeamSkillUpdate = true;
		m_fDestFillAmount = 0;

		m_cTeamSkillUIProxy.TweenStartFrontGlow();
	}
}
