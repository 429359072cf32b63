/*
 * Drives one skill button's display and input. Update advances a cooldown timer that fills the
 * cool-time sprites and label, pulses a "ready" sprite and flashes a bright sprite for one second,
 * and opens a skill tooltip after a press is held past half a second. Callers set the button up
 * with SetSkill and SetSkillObject, start timers with startCoolDownTime, and mark the slot's hero
 * as down with SetDeadUI. A press asks the in-game main to cast the skill and blocks repeat
 * presses for half a second. In NORMAL mode, when IsClearStage(1, 8) is false, an indicator is
 * loaded and shown once the ready sprite has sat unpressed for a random 5 to 7 seconds.
 */
using UnityEngine;

/*
 * 클래스 : UISkillButton
 * 하는 일 : 스킬 버튼 제어
 * */
public class UISkillButton : MonoBehaviour 
{
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public UISprite m_sprCoolTime = null; //쿨타임 스프라이트
	public UISprite m_sprGlobalCoolTime = null; //전역 쿨타임 스프라이트
	public UISprite m_sprSkillIcon = null; //스킬 아이콘 스프라이트
	
	//Ready
	private float m_fCoolDownTime = 0.0f; //쿨다운 시간
	private float m_fElapsedTime = 0.0f; //경과 시간
	private bool m_bIsCoolTime = false; //쿨타임이냐
	
	public UISprite m_sprReady = null;	//발동가능
	public UISprite m_sprReadyBright = null;	//발동가능 빛
	/// <summary>
	/// When a cooldown ends with this set, Update skips the bright flash.
	/// </summary>
	private bool m_bIsGlobalCoolTiming = false; //전역쿨 해제까지 코루틴 탈감
	private bool m_bIsInvokeCoolTiming = false; //쿨타임 해제까지 코루틴 탈감
	private float m_fReadyElapseTime = 0.0f; // 발동가능 뿌옇 경과 시간
	private float m_fReadyBrightElapseTime = 0.0f; //발동예정시 빛 경과 시간
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public int m_nSkillUID;								//스킬 UID
	public UISprite m_sprElement = null;				//속성 스프라이트

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public InGameMainBase m_cInGameMain = null;			//인게임
	private SkillObject m_cSkillObject = null;			//스킬 오브젝트
	public UIOneButtonInstance m_btn = null;			//버튼 스크립트

	public UISprite m_sprDeadUI = null;					//실드UI
	/// <summary>
	/// Zero means no press is pending; OnPress starts it at 0.01 so that Update's greater-than-zero
	/// test begins counting it up.
	/// </summary>
	private float m_fTipElapsedTime = 0.0f;				//툴팁 시간
	/// <summary>
	/// While true, Update freezes the cooldown timer; only SetSkill and SetDeadUI change it.
	/// </summary>
	private bool m_bDead = false;
	/// <summary>
	/// Passed to OnSkill with the UID when the skill is cast.
	/// </summary>
	private int m_nFormation = 0;
	/// <summary>
	/// Blocks OnSkillBtn for 0.5 s after a cast, until DelayEnd clears it.
	/// </summary>
	private bool m_bSkillDelay = false;
	public UILabel m_lblCoolTime = null;
	/// <summary>
	/// Bounds for the random idle time that Awake draws into INDICATOR_TIME.
	/// </summary>
	private readonly float MIN_INDICATOR_TIME = 5.0f;
	private readonly float MAX_INDICATOR_TIME = 7.0f;
	private bool m_bSkillUseIndicator = false;
	private InGameSkillIndicator m_cIndicator = null;
	
	private float INDICATOR_TIME;
	/// <summary>
	/// Seconds the ready sprite has shown without a press; IndicatorUpdate compares it with
	/// INDICATOR_TIME.
	/// </summary>
	private float m_fIndicatorTime;
	/// <summary>
	/// Level shown in the tooltip, set by SetSkillObject.
	/// </summary>
	private int m_nSkillLv;
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	void Awake () 
	{
		// Init dereferences m_sprReady and m_sprReadyBright, so both must be assigned before
		// Awake.
		Init();
		m_bDead = false;
		m_fIndicatorTime = 0.0f;
		// Stays 999 unless the indicator component is found; IndicatorUpdate returns early without
		// an indicator anyway.
		INDICATOR_TIME = 999.0f;

		if(GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL)
		{
			m_bSkillUseIndicator = !UserInfo.getInstance().IsClearStage(1, 8);
			if(m_bSkillUseIndicator)
			{
				//인디케이터 생성
				GameObject gOBJ = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, gameObject, "InGameSkillIndicator", "SkillCommonIndicator", true);

				if(gOBJ != null)
				{
					gOBJ.transform.position = transform.position;

					m_cIndicator = gOBJ.GetComponent<InGameSkillIndicator>();

					//타겟 스킬버튼 설정
					if(m_cIndicator != null)
					{
						m_cIndicator.SetTargetSkill(transform);

						// The indicator starts hidden; IndicatorUpdate activates it.
						m_cIndicator.gameObject.SetActive(false);


						INDICATOR_TIME = UnityEngine.Random.RandomRange(MIN_INDICATOR_TIME, MAX_INDICATOR_TIME);
					}
				}	
			}
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void Init()
	{
		m_fCoolDownTime = 0.0f;
		m_fElapsedTime = 0.0f;
		m_bIsCoolTime = false;
		m_fReadyElapseTime = 0.0f;
		m_fReadyBrightElapseTime = 0.0f;
		m_bIsGlobalCoolTiming = false;
		m_bIsInvokeCoolTiming = false;
		// A UID of 0 makes OnSkillBtn ignore presses until SetSkill stores a positive UID.
		m_nSkillUID = 0;
		m_nSkillLv = 0;
		if(m_sprSkillIcon != null)
			m_sprSkillIcon.spriteName = "DefaultIcon";
		m_sprReady.enabled = false;
		m_sprReadyBright.enabled = false;

		m_fTipElapsedTime = 0.0f;
		m_bSkillDelay = false;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//쿨타임 초기화
	public void CoolTimeReset()				
	{
		// Only the duration is zeroed; a running cooldown then ends on the next Update that adds
		// time, because 0 is less than any positive elapsed time.
		m_fCoolDownTime = 0.0f;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	void Update () 
	{
		{
			// Tooltip timer: it counts up from 0.01 while pressed, shows the tooltip once after
			// 0.5 s, then returns to 0, so the tooltip does not reopen until the next OnPress.
			if(m_fTipElapsedTime > 0.0f)
			{
				m_fTipElapsedTime+= Time.deltaTime;
				
				if(m_fTipElapsedTime > 0.5f)
				{
					// These returns end the whole Update for the frame, skipping the cooldown too,
					// and keep the tooltip timer running so the check repeats.
					if(m_cSkillObject == null) return;
					if(m_cSkillObject.m_cSkillInfo == null) return;

					string strGetTipDesc = string.Format(TEXT.TIPSUMMARIIZE,NGUIText.EncodeColor(new Color(1.0f,1.0f,0.0f)),m_nSkillLv,  m_cSkillObject.m_cSkillInfo.m_strName,  NGUIText.EncodeColor(new Color(0.0f,1.0f,0.0f)),  m_cSkillObject.m_cSkillInfo.m_shMaxLevel);

					GameTooltip.Show(eTooltipType.COMMON_TIP,strGetTipDesc, m_cSkillObject.m_cSkillInfo.GetSkillDescription((short)m_nSkillLv), transform.position);

					if(GameTooltip.mInstance != null)
					{
						CommonTooltip tip = GameTooltip.mInstance.GetToolTip(eTooltipType.COMMON_TIP) as CommonTooltip;
						if(tip != null)
							tip.PressingOpenKeep(true);
					}
					
					m_fTipElapsedTime = 0.0f;
				}
			}
			
			if(m_sprReadyBright.enabled)
			{
				m_fReadyBrightElapseTime += Time.deltaTime;
				
				// The upper bound drops as time passes, so alpha only falls: at 0.25 s it is
				// capped at 0.75.
				m_sprReadyBright.alpha = Mathf.Clamp(m_sprReadyBright.alpha,0.0f, 1.0f -m_fReadyBrightElapseTime);
				
				if(m_fReadyBrightElapseTime > 1.0f)
				{
					m_sprReadyBright.alpha = 0.0f;
					m_sprReadyBright.enabled = false;
					m_fReadyBrightElapseTime = 0.0f;
				}
			}

			// The tooltip and flash above keep running in these states, but the cooldown, ready
			// pulse and indicator freeze.
			if(GlobalVariables.g_bSpecialDirectionTiming) return;
			if(GlobalVariables.g_bIsPause) return;
			if(GlobalVariables.g_bIsMovingWave) return;
			if (TutorialManager.Instance != null 
				&& TutorialManager.Instance.ON_TUTORIAL)	return;
	
			//최초 쿨타임
			if (m_bIsCoolTime == true && m_bDead == false)	//쿨타임
			{
				m_fElapsedTime += Time.deltaTime;
				
				// The test is strict: with a 3 s cooldown, the cooldown ends on the first frame
				// whose elapsed time exceeds 3.
				if (m_fCoolDownTime < m_fElapsedTime)	//쿨다운시간이 경과 시간을 넘었다.
				{
					m_bIsCoolTime = false;
					
					m_sprCoolTime.fillAmount = 0.0f;			
					m_sprGlobalCoolTime.fillAmount = 0.0f;
					m_fElapsedTime = 0.0f;
					m_sprReady.enabled = true;
					m_sprReady.alpha = 1.0f;

					m_fReadyElapseTime = 0.0f;

					m_lblCoolTime.text = string.Empty;
					
					if(m_cSkillObject != null)
						m_cSkillObject.EndSkillCoolTime();
					
					// Clearing the invoke flag lets startCoolDownTime accept a new cooldown, since
					// it returns early while the flag is set.
					if(m_bIsInvokeCoolTiming)
					{
						m_bIsInvokeCoolTiming = false;
					}
					
					if(m_bIsGlobalCoolTiming)
					{
						m_bIsGlobalCoolTiming = false;
					}
					else
					{
						m_sprReadyBright.enabled = true;		//전역은 쿨은 영향 없다.
						m_sprReadyBright.alpha = 1.0f;
						m_fReadyBrightElapseTime = 0.0f;
					}

					InGameMain inGameMainObj = InGameLoader.m_cInGameMain as InGameMain;
					if(inGameMainObj != null)
					{
						// Setting the timer to 7, which is at least INDICATOR_TIME, lets
						// IndicatorUpdate at the end of this same Update show the indicator right
						// away if its other checks pass.
						m_fIndicatorTime = MAX_INDICATOR_TIME;
						inGameMainObj.SkillCoolDone(this);
					}
				}
				else
				{
					// Example: 1.5 s into a 6 s cooldown gives fRate 0.25, a fill of 0.75 and a
					// label of CeilToInt(4.5) = 5.
					float fRate = (m_fElapsedTime * (1.0f/m_fCoolDownTime));
					float fInverseRate =  1.0f - fRate;
					
					// Each sprite fills only for the kind of cooldown that startCoolDownTime
					// started.
					if(m_sprCoolTime != null && m_bIsInvokeCoolTiming) 
					{
						m_sprCoolTime.fillAmount = fInverseRate;

						if(m_lblCoolTime != null)
						{
							m_lblCoolTime.text = Mathf.CeilToInt(m_fCoolDownTime - m_fElapsedTime).ToString();
						}
					}
					
					if(m_sprGlobalCoolTime != null && m_bIsGlobalCoolTiming) 
					{
						m_sprGlobalCoolTime.fillAmount = fInverseRate;
					}
				}
			}

			// InGameLoader.m_cInGameMain is used here without a null check. The ready alpha
			// follows cos(0.8πt), which repeats every 2.5 s: 1 at 0 s and 0 at 0.625 s.
			if(InGameLoader.m_cInGameMain.IsAbleSkillState())
			{
				if(m_sprReady.enabled)
				{
					m_fReadyElapseTime += Time.deltaTime;
					
					float fRate = (m_fReadyElapseTime * Mathf.PI * 0.8f);
					m_sprReady.alpha = Mathf.Cos(fRate);
				}
			}
			
			else m_sprReady.alpha = 0.0f;

			// The indicator is updated only on frames that got past the pause, wave and tutorial
			// returns above.
			IndicatorUpdate();
		}
	}
	//////////////////////////////////////////////////////////////////////////
	void OnSkillBtn(GameObject _gObjsender)	//스킬버튼 눌렀을때 이벤트
	{
		if( InGameLoader.m_cInGameMain == null)
			return;

		// Presses within 0.5 s of the last cast are dropped.
		if(m_bSkillDelay) return;

		InGameMain inGameMain = InGameLoader.m_cInGameMain as InGameMain;
		// While a skill tutorial is required, presses are ignored at tutorial stage 0.
		if(inGameMain != null && inGameMain.m_bMustSkillTutorial)
		{
			if((int)inGameMain.GetTutorialStage() == 0)
			{
				return;
			}
		}
		
		if(0 >= m_nSkillUID)	//스킬이 할당되지 않았다.
			return;
		
		if(m_bIsCoolTime)		//쿨타임
			return;
			
		if(GlobalVariables.g_bSpecialDirectionTiming)	//특수연출
			return;
		
		if(InGameLoader.m_cInGameMain.IsAbleSkillState())
		{
			// The cast and its side effects happen only when IsAbleSkillState is true.
			InGameLoader.m_cInGameMain.OnSkill(m_nSkillUID, m_nFormation);
			
			// m_cSkillObject is dereferenced here, so SetSkillObject must have run before any
			// cast.
			m_sprCoolTime.fillAmount = 1.0f;
			m_cSkillObject.SetAllGlobalCool(true);

			m_bSkillDelay = true;
			// DelayEnd clears the repeat block 0.5 s later.
			Invoke("DelayEnd", 0.5f);

			// In BATTLE_STORY mode a cast logs an analytics event with the hero code and the skill
			// UID.
			if(GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY)
			{
				if(m_cSkillObject.SkillActor != null)
				{
					if(m_cSkillObject.SkillActor.m_cInvenHeroInfo != null)
						SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("스킬버튼",m_cSkillObject.SkillActor.m_cInvenHeroInfo.code.ToString() ,m_nSkillUID.ToString(),1, false);
				}
			}
		}

		// Any press that gets past the early returns hides the indicator and restarts the idle
		// count, even if the skill could not be cast.
		if(m_cIndicator != null)
		{
			m_cIndicator.gameObject.SetActive(false);
			m_fIndicatorTime = 0.0f;
		}
	}

	void DelayEnd()
	{
		m_bSkillDelay = false;
		// CancelInvoke also drops any other DelayEnd still pending.
		CancelInvoke("DelayEnd");
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void startCoolDownTime(float _fCoolDownTime, bool _bIsInvoke, bool _bIsGlobal)		//버튼 시작
	{
		// A running invoke cooldown cannot be replaced, while a global-only cooldown can be
		// restarted with a new duration.
		if(m_bIsInvokeCoolTiming) return;		//코루틴 애로 발견
		
		if(m_sprCoolTime == null){
			return;
		}
		if(m_sprGlobalCoolTime == null){
			return;
		}
		
		// Elapsed time restarts, so the full new duration runs from this call.
		m_bIsCoolTime = true;
		m_fElapsedTime = 0.0f;
		m_fCoolDownTime = _fCoolDownTime;
		
		if(_bIsInvoke)
		{
			m_sprCoolTime.fillAmount = 1.0f;					//인보크 쿨 적용
		}
		if(_bIsGlobal)
		{	
			m_sprGlobalCoolTime.fillAmount = 1.0f;				//글로벌 쿨 적용
		}
		
		// These flags decide which sprite Update fills and whether the bright flash plays when the
		// cooldown ends.
		m_bIsInvokeCoolTiming = _bIsInvoke;
		m_bIsGlobalCoolTiming = _bIsGlobal;
		
		// The ready sprite stays hidden until Update ends the cooldown.
		m_sprReady.enabled = false;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetSkill(SkillInfo _skillInfo, bool bIsLvDisplay = false)			//스킬 셋팅
	{
		// Without an icon sprite nothing is set and the UID keeps its old value.
		if( m_sprSkillIcon == null) return;
		
		if( _skillInfo == null )
		{
			m_sprSkillIcon.spriteName = "DefaultIcon";
			Debug.LogError("<color=red>Error!</color> : SkillInfo NULL...");
			return;
		}
		
		// Clears the down state: the overlay object is activated but its sprite is hidden.
		m_sprDeadUI.gameObject.SetActive(true);
		m_sprDeadUI.enabled = false;
		m_sprReady.enabled = true;
		
		m_bDead = false;
		
		Common.Util.SetAtlasImg(ref m_sprSkillIcon, _skillInfo.getResPath(SkillInfo.IDX_RES_ICON_NAME), _skillInfo.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), false);
		
		// Both branches hide the element sprite, so it ends up hidden for every element.
		switch(_skillInfo.m_eElement)
		{
			case eELEMENTTYPE.UNKNOWN:
				m_sprElement.enabled = false;
				break;
				
			default:
				m_sprElement.enabled = false;
				break;
		}
		
		// The UID is stored last; a positive UID is what lets OnSkillBtn cast.
		m_nSkillUID = _skillInfo.m_nUID;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetDeadUI(int _nFormation, bool _bSet)			//실드UI 설정
	{
		// 버튼 리로드
		if(m_sprCoolTime != null)
		{
			// Marking the hero down fills both cooldown sprites and hides the label and flash;
			// clearing the mark empties them and shows them again.
			m_sprCoolTime.fillAmount = _bSet ? 1.0f : 0.0f;
		}
		if(m_sprGlobalCoolTime != null)
		{
			m_sprGlobalCoolTime.fillAmount = _bSet ? 1.0f : 0.0f;
		}
		if(m_lblCoolTime != null)
		{
			m_lblCoolTime.enabled = !_bSet;
		}
		if(m_sprReadyBright != null)
		{
			m_sprReadyBright.enabled = !_bSet;
		}
		
		m_nFormation = _nFormation;
		// While marked down, the cooldown timer is frozen and the ready sprite is hidden.
		m_bDead = _bSet;
		m_sprReady.enabled = !_bSet;
		
		if(m_sprDeadUI != null)
		{
			// The overlay follows _bSet only when ActorRevival.IsRevivalAble is false; otherwise
			// it keeps its current state.
			if(!ActorRevival.IsRevivalAble)
			{
				m_sprDeadUI.gameObject.SetActive(_bSet);
				m_sprDeadUI.enabled = _bSet;
			}
		}	
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetSkillObject(SkillObject _cSkillObj)			//정보 세팅
	{
		m_cSkillObject = _cSkillObj;
		// Requires SkillActor and its m_cInvenHeroInfo to be non-null; the GameObject is renamed
		// to the formation number.
		gameObject.name = m_cSkillObject.SkillActor.m_cInvenHeroInfo.m_nFormation.ToString();
		m_nFormation = m_cSkillObject.SkillActor.m_cInvenHeroInfo.m_nFormation;
		// With no skill info, the level keeps its previous value; BATTLE_STORY shows the maximum
		// level, and other modes show the current level.
		if(m_cSkillObject.m_cSkillInfo != null)
		{
			if(GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY)
			{
				m_nSkillLv = m_cSkillObject.m_cSkillInfo.m_shMaxLevel;
			}
			else
			{
				m_nSkillLv = m_cSkillObject.m_cSkillInfo.m_shLevel;
			}
			
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void OnSelectSkill()			//스킬선택
	{
		return;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public int GetSkillUID()			//스킬 UID반환
	{
		return m_nSkillUID;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void ButtonDisable()			//버튼 할당 해제
	{
		m_btn.EventActive = false;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void OnPress()			//버튼 꾹 눌렀을때
	{
		// The timer starts only when idle, so repeated press events do not restart the half-second
		// wait.
		if(m_fTipElapsedTime == 0.0f)
		{
			m_fTipElapsedTime = 0.01f;
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void OnRelease()
	{
		// Cancels a pending tooltip and hides one already shown.
		m_fTipElapsedTime = 0.0f;
		GameTooltip.Hide();
		
		if(GameTooltip.mInstance != null)
		{
			CommonTooltip tip = GameTooltip.mInstance.GetToolTip(eTooltipType.COMMON_TIP) as CommonTooltip;
			if(tip != null)
				tip.PressingOpenKeep(false);
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	private void IndicatorUpdate()
	{
		if(m_cIndicator == null)
			return;

		// During auto skill play or outside PLAY, the idle count is neither advanced nor reset.
		if(GlobalVariables.g_bAutoSkillPlay)
			return;

		if(GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY)
			return;

		// A hidden ready sprite or an active tutorial restarts the idle count from zero.
		if(!m_sprReady.enabled || (TutorialManager.Instance != null && TutorialManager.Instance.ON_TUTORIAL))
		{
			m_fIndicatorTime = 0.0f;
			return;
		}
		m_fIndicatorTime += Time.deltaTime;

		// Once shown, the indicator stays active until a press hides it, and the count restarts.
		if(m_fIndicatorTime >= INDICATOR_TIME)
		{
			m_cIndicator.gameObject.SetActive(true);
			m_cIndicator.SetTargetSkill(transform);
			m_fIndicatorTime = 0.0f;
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void OnDestroy()
	{
		// Releases the held references through Common.Util.Del.
		Common.Util.Del<UISprite>(ref m_sprCoolTime);
		Common.Util.Del<UISprite>(ref m_sprGlobalCoolTime);
		Common.Util.Del<UISprite>(ref m_sprSkillIcon);
		Common.Util.Del<UISprite>(ref m_sprReady);
		Common.Util.Del<InGameMainBase>(ref m_cInGameMain);
		Common.Util.Del<SkillObject>(ref m_cSkillObject);
		Common.Util.Del<UIOneButtonInstance>(ref m_btn);
		Common.Util.Del<UISprite>(ref m_sprDeadUI);
		
		// Turns off the tooltip's keep-open state on destroy, as OnRelease does.
		if(GameTooltip.mInstance != null)
		{
			CommonTooltip tip = GameTooltip.mInstance.GetToolTip(eTooltipType.COMMON_TIP) as CommonTooltip;
			if(tip != null)
				tip.PressingOpenKeep(false);
		}
	}
}
