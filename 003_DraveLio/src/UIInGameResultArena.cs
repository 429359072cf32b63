/*
 * Plays the arena result screen once a match ends. StartArenaResult fills in both players' names
 * and levels, sorts both sides' actor lists by damage, fills the two hero panels, and starts the
 * crush and drop tweens. Update then runs a timed step machine. The loser's flag is crushed, the
 * winner's flag hops back to its own place and bounces, and then both panels light their damage
 * bars. CrushEnd must be called to leave the first step, and the bar step waits for both
 * UIInGameResultArenaHeroInfo panels to raise m_bEndBarBright. The two looping sound handles are
 * kept so OnDestroy can stop them.
 */
using UnityEngine;

using App.StaticHolders;

public class UIInGameResultArena : MonoBehaviour
{
	/// <summary>
	/// Steps of the Update state machine in the order they run; NONE means no step is active, and
	/// Update falls through its switch without acting.
	/// </summary>
	public enum eSTEP
	{
		NONE = 0,
		STEP_1_CRUSH,
		STEP_1_CRUSH_WAITING,
		STEP_2_MOVE_FLAG_1,
		STEP_2_MOVE_FLAG_2,
		STEP_3_BRIGHT_BAR,
		STEP_4_INFO_ADD_NUMBER
	}

	/// <summary>
	/// Local position of the winner's flag holder before it is moved over the loser; both flag-move
	/// steps use it as the landing point.
	/// </summary>
	private Vector3 m_vOriginFlagPos = new Vector3();
	public UISprite m_sprMyFlag;
	public UISprite m_sprEnemyFlag;

	public UILabel m_lblMyName;
	public UILabel m_lblEnemyName;

	public UILabel m_lblMyAccountLevel;
	public UILabel m_lblEnemyAccountLevel;

	public UIInGameResultArenaHeroInfo m_cMyInfo;
	public UIInGameResultArenaHeroInfo m_cEnemyInfo;

	private bool m_bDropStart = false;
	private float m_fElapseTime = 0.0f;

	/// <summary>
	/// m_tmDrop is the winner's flag holder, which drops and hops, and m_tmCrush is the loser's,
	/// which is squashed; StartArenaResult sets both by the result.
	/// </summary>
	private Transform m_tmDrop;
	private Transform m_tmCrush;

	private eSTEP m_eStep = eSTEP.NONE;

	private bool m_bIsMyWin = false;
	public GameObject m_gObjFreeInfo;
	public GameObject m_gObjRankingInfo;
	public UISprite m_sprTopTitle;
	public UILabel m_lblFreeArenaPoint;

	private AudioSource m_cAudioSourceFlag = null;
	private AudioSource m_cAudioSourceWin = null;
	private UISprite m_sprBrightAlpha = null;

	public UISprite	m_sprMyShadow;
	public UISprite m_sprEnemyShadow;

	public Transform m_tmRetryBtn;

	private void Awake()
	{
		m_eStep = eSTEP.NONE;
		m_bDropStart = false;
	}

	public void StartArenaResult( bool _bIsMyWin )
	{
		// FREE mode hides the retry button and centres its parent at x 0, while other modes show
		// the button and shift the parent to x -480; the title's starting height differs as well.
		if (GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			m_sprTopTitle.transform.localPosition = new Vector3(0, -70, 0);
			m_tmRetryBtn.gameObject.SetActive(false);
			m_tmRetryBtn.parent.localPosition = new Vector3(0, m_tmRetryBtn.parent.localPosition.y, m_tmRetryBtn.parent.localPosition.z);
		}
		else
		{
			m_sprTopTitle.transform.localPosition = new Vector3(0, -60, 0);
			m_tmRetryBtn.gameObject.SetActive(true);
			m_tmRetryBtn.parent.localPosition = new Vector3(-480, m_tmRetryBtn.parent.localPosition.y, m_tmRetryBtn.parent.localPosition.z);
		}

		#region 플레이어 정보 설정
		if (UserInfo.getInstance().m_cAccountInfo != null)
		{
			m_lblMyName.text = UserInfo.getInstance().m_cAccountInfo.nickName;
			m_lblMyAccountLevel.text = UserInfo.getInstance().m_cAccountInfo.level.ToString();
		}
		#endregion
		
		#region 적정보 설정
		if( OtherHeroManager.getInstance().GetMatchingInfo() != null )
		{
			if( OtherHeroManager.getInstance().GetMatchingInfo().m_cAccount != null )
			{
				m_lblEnemyName.text = OtherHeroManager.getInstance().GetMatchingInfo().m_cAccount.nickName;
				m_lblEnemyAccountLevel.text = OtherHeroManager.getInstance().GetMatchingInfo().m_cAccount.level.ToString();
			}
		}
		#endregion
		
		m_sprMyFlag.transform.parent.gameObject.SetActive( true );
		m_sprEnemyFlag.transform.parent.gameObject.SetActive( true );
		// The winner's flag holder is moved to the loser's x so it lands on the loser; its own
		// position is saved first so STEP_2_MOVE_FLAG_1 can bring it back.
		if( _bIsMyWin == true )
		{
			m_vOriginFlagPos = m_sprMyFlag.transform.parent.gameObject.transform.localPosition;
			m_sprMyFlag.transform.parent.gameObject.transform.localPosition =
				new Vector3(	m_sprEnemyFlag.transform.parent.gameObject.transform.localPosition.x,
								m_sprMyFlag.transform.parent.gameObject.transform.localPosition.y,
								m_sprMyFlag.transform.parent.gameObject.transform.localPosition.z );

			m_tmDrop	= m_sprMyFlag.transform.parent.gameObject.transform;
			m_tmCrush	= m_sprEnemyFlag.transform.parent.gameObject.transform;

			// The loser's flag sprite is changed to a name built from a format string and the
			// sprite object's own name.
			m_sprEnemyFlag.spriteName	= string.Format(StringTable.Get(229749), m_sprEnemyFlag.gameObject.name );
		}
		else
		{
			m_vOriginFlagPos = m_sprEnemyFlag.transform.parent.gameObject.transform.localPosition;
			m_sprEnemyFlag.transform.parent.gameObject.transform.localPosition =
				new Vector3(	m_sprMyFlag.transform.parent.gameObject.transform.localPosition.x,
								m_sprEnemyFlag.transform.parent.gameObject.transform.localPosition.y,
								m_sprEnemyFlag.transform.parent.gameObject.transform.localPosition.z );

			m_tmDrop	= m_sprEnemyFlag.transform.parent.gameObject.transform;
			m_tmCrush	= m_sprMyFlag.transform.parent.gameObject.transform;

			m_sprMyFlag.spriteName	= string.Format(StringTable.Get(229749), m_sprMyFlag.gameObject.name );
		}

		m_bIsMyWin			= _bIsMyWin;


		// Clearing the timer and entering STEP_1_CRUSH starts the step machine; Update does
		// nothing while m_bDropStart is false.
		m_bDropStart		= true;
		m_fElapseTime		= 0.0f;
		m_eStep				= eSTEP.STEP_1_CRUSH;

		if( m_bIsMyWin == true )
		{
			m_cAudioSourceWin = sAudioManager.getInstance().EffectSoundPlay( StringTable.Get( 229770 ), true );
		}

		// This handle is kept so OnDestroy can stop it, as is the win sound handle.
		m_cAudioSourceFlag = sAudioManager.getInstance().EffectSoundPlay( StringTable.Get( 229793 ), true );

		if (GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			// FREE mode shows a fixed point gain, 30 for a win and 15 for a loss; other modes show
			// the ranking panel instead.
			m_lblFreeArenaPoint.text = (m_bIsMyWin ? 30.ToString() : 15.ToString());
			m_gObjFreeInfo.SetActive(true);
		}
		else
		{
			m_gObjRankingInfo.SetActive(true);
		}

		#region 피해량 큰 순으로 정렬
		// The comparison is reversed (second against first), so both lists end up in descending
		// damage order; SetHeroInfo reads these lists in order and depends on this sort running
		// first.
		InGameLoader.m_cInGameMain.NowEnemyList.Sort((_Actor1, _Actor2) =>
		{
			return _Actor2.GetElementTotalDamage().CompareTo(_Actor1.GetElementTotalDamage());
		});

		InGameLoader.m_cInGameMain.NowAllyList.Sort((_Actor1, _Actor2) =>
		{
			return _Actor2.GetElementTotalDamage().CompareTo(_Actor1.GetElementTotalDamage());
		});
		#endregion

		#region 배 UI에 적용
		// The largest single-actor damage across both sides, so in SetHeroInfo the top bar on the
		// stronger side gets full width and every other bar is scaled against it.
		int nBestDamage = Mathf.Max(InGameLoader.m_cInGameMain.NowAllyList[0].GetElementTotalDamage(), InGameLoader.m_cInGameMain.NowEnemyList[0].GetElementTotalDamage());

		m_cMyInfo.SetHeroInfo(true, m_bIsMyWin, nBestDamage);
		m_cEnemyInfo.SetHeroInfo(false, !m_bIsMyWin, nBestDamage);

		#endregion
		
		#region 찢어짐 UI
		if (!m_bIsMyWin)
		{
			m_sprTopTitle.spriteName = StringTable.Get(229818);
			m_sprTopTitle.height = 62;
		}
		else
		{
			m_sprTopTitle.spriteName = StringTable.Get(229865);
			m_sprTopTitle.height = 92;
		}
		#endregion

		#region 배 찌그러짐
		// Every position tween under the winner's holder parent and every scale tween under the
		// loser's holder parent is rewound and played, which gives the drop and the crush.
		TweenPosition[] TweenPositionArr = m_tmDrop.parent.gameObject.GetComponentsInChildren<TweenPosition>();
		if (TweenPositionArr != null)
		{
			for (int i = 0; i < TweenPositionArr.Length; ++i)
			{
				TweenPositionArr[i].ResetToBeginning();
				TweenPositionArr[i].PlayForward();
			}
		}
		TweenScale[] TweenScaleArr = m_tmCrush.parent.gameObject.GetComponentsInChildren<TweenScale>();
		if (TweenScaleArr != null)
		{
			for (int i = 0; i < TweenScaleArr.Length; ++i)
			{
				TweenScaleArr[i].ResetToBeginning();
				TweenScaleArr[i].PlayForward();
			}
		}
		#endregion

		#region 하얀색 번뜩임 UI
		// The bright flash child of the winner's flag is found and hidden here, and is shown again
		// only when STEP_2_MOVE_FLAG_2 ends.
		GameObject BrightAlpha = Common.Util.getFindChild( m_tmDrop.gameObject, StringTable.Get(229912), false );
		if( BrightAlpha != null )
		{
			m_sprBrightAlpha = BrightAlpha.GetComponent<UISprite>();
			if( m_sprBrightAlpha != null )
			{
				m_sprBrightAlpha.enabled = false;
			}
		}
		#endregion

        m_sprMyShadow.enabled = false;
        m_sprEnemyShadow.enabled = false;
	}
	
	#region 찌그러짐 완료되면 호출
	/// <summary>
	/// Moves the machine into STEP_1_CRUSH_WAITING and clears the timer; nothing in Update leaves
	/// STEP_1_CRUSH, so this call is the only way forward.
	/// </summary>
	public void CrushEnd()
	{
		m_eStep = eSTEP.STEP_1_CRUSH_WAITING;

		m_fElapseTime = 0.0f;
	}
	#endregion

	void Update()
	{
		// Pressing C puts the player's flag holder back at a fixed position and replays the result
		// as a win.
		if (Input.GetKeyDown(KeyCode.C))
		{
			m_sprMyFlag.transform.parent.gameObject.transform.localPosition = new Vector3(-425, -155, 0);
			StartArenaResult(true);
		}

		if (m_bDropStart == false)
			return;

		m_fElapseTime += Time.deltaTime;

		switch (m_eStep)
		{
		case eSTEP.STEP_1_CRUSH:
			{
				// Until one second passes, the title is held at y -70; after that its y comes from
				// the bounce ease driven by the elapsed time.
				float time = m_fElapseTime;
				if (time > 1.0f)
				{
					float y = Ease.easeOutBounce(90, -70, time);
					m_sprTopTitle.transform.localPosition = new Vector3(m_sprTopTitle.transform.localPosition.x, y, m_sprTopTitle.transform.localPosition.z);
				}
				else
				{
					m_sprTopTitle.transform.localPosition = new Vector3(m_sprTopTitle.transform.localPosition.x, -70, m_sprTopTitle.transform.localPosition.z);
				}
			}
			break;

		case eSTEP.STEP_1_CRUSH_WAITING:
			{
				// After half a second of waiting, the machine moves on and the rotation tweens
				// under the winner's holder parent are restarted.
				if (m_fElapseTime > 0.5f)
				{
					m_eStep = eSTEP.STEP_2_MOVE_FLAG_1;
					m_fElapseTime = 0.0f;

					#region 깃발 회전
					TweenRotation360[] TweenRotArr = m_tmDrop.parent.gameObject.GetComponentsInChildren<TweenRotation360>();
					if (TweenRotArr != null)
					{
						for (int i = 0; i < TweenRotArr.Length; ++i)
						{
							TweenRotArr[i].ResetToBeginning();
							TweenRotArr[i].PlayForward();
						}
					}
					#endregion
				}
			}
			break;

		case eSTEP.STEP_2_MOVE_FLAG_1:
			{
				// Elapsed time is doubled, so this hop lasts half a second; time runs from 0 to 1
				// over it.
				float time = m_fElapseTime * 2.0f;
				if (time > 1.0f)
				{
					m_eStep = eSTEP.STEP_2_MOVE_FLAG_2;
					m_fElapseTime = 0.0f;
				}
				else
				{
					Vector3 vPos = new Vector3();

					vPos = m_vOriginFlagPos;
					// x goes from the crushed flag's x back to the winner's original x, so the
					// flag travels home across the hop.
					vPos.x = Mathf.Lerp(m_tmCrush.localPosition.x, m_vOriginFlagPos.x, time);

					float resultTime = time * Mathf.PI;
					float resultHeight = time * 0.5f;
					float y = Mathf.Sin(resultTime);

					float gab = Mathf.Abs(y);
					gab *= 250f;

					// Height is an arc of 250 scaled down by 1 - time/2; at time 0.5, sin(pi/2)=1
					// gives 250 * 0.75 = 187.5 above the origin.
					vPos.y += (gab * (1 - resultHeight));

					m_tmDrop.localPosition = vPos;

					// During the hop the crushed flag's y scale eases from 0 back to 1.
					float sizeY = Ease.easeInOutElastic(0f, 1.0f, time);
					m_tmCrush.localScale = new Vector3(1, sizeY, 1);
				}
			}
			break;

		case eSTEP.STEP_2_MOVE_FLAG_2:
			{
				Vector3 vPos = new Vector3();
				vPos = m_vOriginFlagPos;

				// Small bounces: abs(sin(3·pi·t)) repeats every third of a second, the peak of 80
				// shrinks by 1 - 4t, and the step ends once 4t passes 1, about 0.25 s in; at t =
				// 0.1 the height is about 80 * 0.81 * 0.6 ≈ 38.8.
				float resultTime = m_fElapseTime * Mathf.PI * 3.0f;
				float resultHeight = m_fElapseTime * 4.0f;
				float fVal = Mathf.Sin(resultTime);
				float gab = Mathf.Abs(fVal);
				gab *= 80f * 1.0f;
				vPos.y += (gab * (1 - resultHeight));

				m_tmDrop.localPosition = vPos;

				// At the end of the bounce both panels begin their bar animation, the shadows
				// appear, and the flash sprite is enabled and its alpha tween played.
				if (resultHeight > 1.0f)
				{
					m_fElapseTime = 0.0f;

					m_cMyInfo.StartBarBright();
					m_cEnemyInfo.StartBarBright();
					m_eStep = eSTEP.STEP_3_BRIGHT_BAR;

                    m_sprMyShadow.enabled = true;
                    m_sprEnemyShadow.enabled = true;

					TweenAlpha AlphaScript = m_sprBrightAlpha.gameObject.GetComponent<TweenAlpha>();
					if( AlphaScript != null )
					{
						m_sprBrightAlpha.enabled = true;
						AlphaScript.ResetToBeginning();
						AlphaScript.PlayForward();
					}
				}
			}
			break;

		case eSTEP.STEP_3_BRIGHT_BAR:
			{
				// Waits until both panels report that their bars are done; each panel clears this
				// flag in SetHeroInfo and sets it again after its last row.
				if (m_cEnemyInfo.m_bEndBarBright && m_cMyInfo.m_bEndBarBright)
				{
					m_fElapseTime = 0.0f;
					m_eStep = eSTEP.STEP_4_INFO_ADD_NUMBER;
				}
			}
			break;

		case eSTEP.STEP_4_INFO_ADD_NUMBER:
			// The last step only returns the machine to NONE, where it stays until
			// StartArenaResult runs again.
			m_eStep = eSTEP.NONE;
			break;
		}
	}

	/// <summary>
	/// Stops the looping flag sound; the win sound is stopped only if a win started it.
	/// </summary>
	void OnDestroy()
	{
		sAudioManager.getInstance().Stop( m_cAudioSourceFlag );
		if( m_cAudioSourceWin != null )
			sAudioManager.getInstance().Stop( m_cAudioSourceWin );
	}
}
