/*
 * Draws a tug-of-war bar between the allies' and the foes' HP, with a hero face riding on its
 * edge. Each Update in which the static m_bUpdateGauge flag is set reads both HP ratios and turns
 * the ally share into a bar width. It tweens the bar and the face to that width, then clears the
 * flag, so each request gives one recalculation. The width picks one of three situation states; a
 * new state swaps the face sprite and starts a 5-second timer that then shows a random talk line
 * in a balloon. Start fills the static talk strings and Init tweens the bar back to the centre.
 * m_cTweenScale and m_cTweenScaleTalk are assigned in AddListToWaveTween and used in Update and
 * ViewBalloon without null checks, so that call has to come first.
 */
using UnityEngine;
using System;

public class UIBattleGauge : MonoBehaviour {
	public GameObject m_gObjFace;
	public UISprite m_sprBattleGauge;
	public UISprite m_sprHeroFace;
	public BoxCollider m_cStandardBox;
	private Transform m_tmBox;

	/// <summary>
	/// Half the full bar width: the bar spans twice this value, and a bar of exactly this width
	/// puts the face at local x 0, the centre.
	/// </summary>
	protected int SIZE_DEFAULT_BATTLE_BAR = 490;
	/// <summary>
	/// m_eState comes from the latest gauge update and m_eOldState is the state whose face is
	/// showing. Start seeds them differently, so a first update that lands on TIGHT or SUPERIORITY
	/// counts as a change and sets the face.
	/// </summary>
	private eBATTLE_SITUATION_STATE m_eState;
	private eBATTLE_SITUATION_STATE m_eOldState;

	/// <summary>
	/// Seconds since the balloon timer last fired; it only advances while m_bStartElapseTime is
	/// true.
	/// </summary>
	private float m_fStateElapseTime;
	private bool m_bStartElapseTime;

	private float m_fFrontPosX;
	private float m_fBackRatio;

	public UITalkBalloon m_cTalkBalloon;
	public UITalkBalloon m_cTalkBalloonInverse;

	private float m_fHalfBoxSize;

	//UIBalloonTweenScale 에서 nullrefexception 처리를 위해 public 으로 변경
	[HideInInspector]
	public TweenScale m_cTweenScale;
	[HideInInspector]
	public TweenScale m_cTweenScaleTalk;

	/// <summary>
	/// The face's x offset from the centre, nWidth minus SIZE_DEFAULT_BATTLE_BAR. After the clamp
	/// in Update it stays within -440..440.
	/// </summary>
	private float m_fHPWidth;

	public Texture_Plane m_cGaugeSprite;

	/// <summary>
	/// Static, so one request refreshes every gauge instance. Update recomputes only while this is
	/// true and sets it back to false, so other code must set it to ask for a refresh.
	/// </summary>
	public static bool m_bUpdateGauge = true;

	private static string SPRITE_NAME_CRY = "Bl_LuluObl03";
	private static string SPRITE_NAME_NORMAL = "Bl_LuluObl04";
	private static string SPRITE_NAME_ANGRY = "Bl_LuluObl05";

	//true : HP, false : exp
	private static bool USE_STANDARD_HP = true;

	// Balloon Visible Check
	private static float VIEW_BALLOON_CHECK_TIME = 5f;

	/// <summary>
	/// Ten lines per situation, shared by all instances and filled in Start.
	/// </summary>
	private static string[] STR_INFERIORITY = new string[10];
	private static string[] STR_TIGHT = new string[10];
	private static string[] STR_SUPERIORITY = new string[10];

	public static string[] STR_REVIVAL_MSG = new string[10];

	/// <summary>
	/// INFERIORITY is -1, so TIGHT is 0 and SUPERIORITY is 1.
	/// </summary>
	enum eBATTLE_SITUATION_STATE
	{
		INFERIORITY = -1,
		TIGHT,
		SUPERIORITY,
	}

	// Use this for initialization
	void Start ()
	{	
		// Week-raid mode shows no battle gauge, so the object removes itself before loading
		// anything.
		if(GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID)
		{
			Destroy(this.gameObject);
			return;
		}
		
		GameObject tmpObj = null;
		
		for(int i = 0; i < STR_INFERIORITY.Length; i++) {
			// The key is built as "0" followed by i + 1, so i = 0..8 gives suffixes 01..09 and i =
			// 9 gives 010.
			STR_INFERIORITY[i] = StringsManager.getInstance().getDescriptions(string.Format("InGame.IFG_TALK_01_0{0}",i + 1));
			STR_TIGHT[i] = StringsManager.getInstance().getDescriptions(string.Format("InGame.IFG_TALK_02_0{0}",i + 1));
			STR_SUPERIORITY[i] = StringsManager.getInstance().getDescriptions(string.Format("InGame.IFG_TALK_03_0{0}",i + 1));
			STR_REVIVAL_MSG[i] = StringsManager.getInstance().getDescriptions(string.Format("InGame.IFG_REVIVAL_TALK_0{0}",(i + 1)));
		}

		if(m_sprBattleGauge != null)
		{
			if(m_gObjFace != null)
			{
				// Starts the bar at the default width with the face at x 0, matching an even
				// fight.
				m_sprBattleGauge.width = SIZE_DEFAULT_BATTLE_BAR;
				m_gObjFace.transform.localPosition = new Vector3(0, m_gObjFace.transform.localPosition.y, m_gObjFace.transform.localPosition.z);
			}
		}

		if(m_sprBattleGauge == null || m_gObjFace == null)
			Debug.LogError("battle gauge parameter is null!!!!!!");

		//현재 맵에 캐릭터 얼굴 UI가있다면 지워주기
		tmpObj = GameObject.Find("CopyObject_0_FaceBg");
		
		if(tmpObj != null)
			GameObject.Destroy(tmpObj);
		
		m_eState = eBATTLE_SITUATION_STATE.TIGHT;
		m_eOldState = eBATTLE_SITUATION_STATE.INFERIORITY;	
	}

	public void AddListToWaveTween()
	{
		TweenPosition tweenPos = this.gameObject.GetComponent<TweenPosition>();				// 게이지바 움직임.
		
		// Registers the gauge's position tween so the wave tween moves the gauge as well.
		if(tweenPos != null)
			InGameLoader.m_cInGameMain.m_cWaveTweenPosition.AddTweenPos(tweenPos);
	
		TweenCopyObject tweenCopy = m_sprHeroFace.gameObject.GetComponent<TweenCopyObject>();			// 표정 바뀌는 거.
		
		if(tweenCopy != null)
		{
			// The tweeners are read after Init: index 0 scales the face and index 1 scales the
			// talk balloon.
			tweenCopy.Init();
			
			m_cTweenScale = tweenCopy.GetTweener(0) as TweenScale;
			m_cTweenScaleTalk = tweenCopy.GetTweener(1) as TweenScale;
			
			if(m_cTweenScale == null || m_cTweenScaleTalk == null)
			{
				Debug.LogError("LuluTween is Null");
				return;
			}
			
			// Rewinds both scale tweens and plays them with forward set to false.
			m_cTweenScale.ResetToBeginning();
			m_cTweenScale.Play(false);
			m_cTweenScaleTalk.ResetToBeginning();
			m_cTweenScaleTalk.Play(false);
		}
	}
	
	public void CalcBattleBar(float _fFrontPosX)
	{
	}
	
	//변경된 HP비율에 맞춰서 distance를 정한다.
	private void CalcBattleBar_HP()
	{
		// This equals nWidth / 490, about 0.1 to 1.9. Example: ally 0.3 and foe 0.7 give nWidth
		// 294, m_fHPWidth -196 and a ratio of 0.6, which is INFERIORITY. Equal HP gives 1.0,
		// TIGHT. An ally share of 0.7 gives 686 and 1.4, SUPERIORITY.
		float fRatio = (m_fHPWidth + (float)SIZE_DEFAULT_BATTLE_BAR) / (float)SIZE_DEFAULT_BATTLE_BAR;

		if(0.7f >= fRatio)
		{
			m_eState = eBATTLE_SITUATION_STATE.INFERIORITY;
		}
		else if(1.4f <= fRatio)
		{
			m_eState = eBATTLE_SITUATION_STATE.SUPERIORITY;
		}
		else
		{
			m_eState = eBATTLE_SITUATION_STATE.TIGHT;
		}
	}

	public void Init()
	{
		// Tweens the face to the centre and the bar to the default width over one second.
		TweenPosition cTweenPosition = TweenPosition.Begin(m_gObjFace, 1, new Vector3(0, m_gObjFace.transform.localPosition.y, m_gObjFace.transform.localPosition.z));
		TweenWidth cTweenWidth = TweenWidth.Begin(m_sprBattleGauge, 1, SIZE_DEFAULT_BATTLE_BAR);
		
		// Both states are set equal, so the next update changes the face only if the new state is
		// not TIGHT.
		m_eState = m_eOldState = eBATTLE_SITUATION_STATE.TIGHT;
		
		SetFacialSprite ();
		
		m_fStateElapseTime = 0;
		m_bStartElapseTime = false;
		if (m_cTweenScale != null) {
			m_cTweenScale.ResetToBeginning();
		}
		if(m_cTweenScaleTalk != null)
		{
			m_cTweenScaleTalk.ResetToBeginning();
		}
	}

	// Update is called once per frame
	void Update () {
		// The gauge and the balloons run only during play and the result phases.
		if(GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY && GlobalVariables.g_eInGameState != eINGAMESTATS.RESULT_SLOW_PLAY && GlobalVariables.g_eInGameState != eINGAMESTATS.RESULT)
			return;

		if(m_bStartElapseTime == true)
		{
			m_fStateElapseTime += Time.deltaTime;

			if(m_fStateElapseTime >= VIEW_BALLOON_CHECK_TIME)
			{
				m_fStateElapseTime = 0;
				// The timer keeps running only while the computed state still matches the shown
				// one, so a steady state gets a balloon every 5 seconds.
				m_bStartElapseTime = (m_eOldState == m_eState);

				ViewBalloon(m_eState);
			}
		}

		if(m_bUpdateGauge == false)
			return;

		if(m_sprBattleGauge != null)
		{
			if(m_gObjFace != null)
			{
				float fRatio = 1;
				float fMyAlly = InGameLoader.m_cInGameMain.MyHPRatio();
				float fEnemy = InGameLoader.m_cInGameMain.FoeHPRatio();
				
				float fTotalRatio = fEnemy + fMyAlly;
				
				// When both sides are at zero this avoids dividing by zero; fRatio becomes 0, and
				// the clamp then lifts the width to 50.
				if(fTotalRatio <= 0)
					fTotalRatio = 1;
				
				// 몬스터와 아군이 가진 HP 비율을 0 < Ratio < 1 비율로 계산.
				fRatio = fMyAlly / fTotalRatio;
				
				// StamdardSize * 2 : 전체 바의 크기.
				int nWidth = Mathf.RoundToInt(SIZE_DEFAULT_BATTLE_BAR * 2 * fRatio);
				
				// BattleBar 위치 Max-Min계산.
				int nMaxWidth = Mathf.RoundToInt(SIZE_DEFAULT_BATTLE_BAR * 2) - 50;
				int nMinWidth = 50;
				
				nWidth = Mathf.Clamp(nWidth, nMinWidth, nMaxWidth);
				
				// 얼굴 UI의 위치 이동
				m_fHPWidth = nWidth - SIZE_DEFAULT_BATTLE_BAR;	//SIZE_DEFAULT_BATTLE (중앙으로 변경)
				
				// Both tweens take one second, so the face and the bar edge move together.
				TweenPosition cTweenPosition = TweenPosition.Begin(m_gObjFace, 1, new Vector3(m_fHPWidth, m_gObjFace.transform.localPosition.y, m_gObjFace.transform.localPosition.z));
				TweenWidth cTweenWidth = TweenWidth.Begin(m_sprBattleGauge, 1, nWidth);
				
				CalcBattleBar_HP();
				
				if(m_cTalkBalloonInverse != null)
				{
					if(m_cTalkBalloon != null)
					{
						// When neither balloon is showing, the face scale tween is rewound and
						// played forward.
						if(m_cTalkBalloonInverse.gameObject.activeSelf == false && m_cTalkBalloon.gameObject.activeSelf == false)
						{
							m_cTweenScale.ResetToBeginning();
							m_cTweenScaleTalk.ResetToBeginning();
							
							m_cTweenScale.Play(true);
						}
					}
				}
				
				m_bUpdateGauge = false;
				
				// 얼굴 표정 바뀜.
				if(m_eOldState != m_eState)
				{
					m_eOldState = m_eState;
					m_fStateElapseTime = 0;
					m_bStartElapseTime = true;
					
					SetFacialSprite ();
				}
			}
		}
	}
	
	private void ViewBalloon(eBATTLE_SITUATION_STATE _eState)
	{
		if(GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY) return;
		if(GlobalVariables.g_bIsPause == true)										return;
		
		// Range with ints excludes the maximum, so indices 1..9 are drawn and index 0 of each
		// array is never picked.
		int nRandomNum = UnityEngine.Random.Range(1, 10); // 1 ~ 9
		string str = null;

		switch(_eState)
		{
		case eBATTLE_SITUATION_STATE.INFERIORITY:
			str = STR_INFERIORITY[nRandomNum];
			break;
			
		case eBATTLE_SITUATION_STATE.TIGHT:
			str = STR_TIGHT[nRandomNum];
			break;
			
		case eBATTLE_SITUATION_STATE.SUPERIORITY:
			str = STR_SUPERIORITY[nRandomNum];
			break;
		}
		
		// str stays null if the state matches no case or the string lookup returned null.
		if(str == null)
		{
			Debug.Log("텍스트 못찾았어 : " + nRandomNum);
			return;
		}
		
		if(_eState == eBATTLE_SITUATION_STATE.SUPERIORITY)
		{
			// 이 상황에서는 풍선의 포인트가 반대로 적용되어 반대로 적용되는 목표물을 가지고 있는다. (월드 오브젝트 설정에서 Inversce만 Apply.)
			if(m_cTalkBalloonInverse != null)
			{
				// Scale초기화.
				m_cTweenScale.ResetToBeginning();
				
				// The talk scale tween goes to the balloon, which uses it while showing the text.
				m_cTalkBalloonInverse.SetBalloonText(str, m_cTweenScaleTalk);
			}
		}
		else
		{
			if(m_cTalkBalloon != null)
			{
				// Scale초기화.
				m_cTweenScale.ResetToBeginning();
				
				m_cTalkBalloon.SetBalloonText(str, m_cTweenScaleTalk);
			}
		}
		
	}

	/// <summary>
	/// Maps each state to a sprite in the "IngameUI" atlas.
	/// </summary>
	private void SetFacialSprite ()
	{
		switch(m_eState)
		{
		case eBATTLE_SITUATION_STATE.INFERIORITY:
			Common.Util.SetAtlasImg(ref m_sprHeroFace, "IngameUI", SPRITE_NAME_CRY);
			break;
			
		case eBATTLE_SITUATION_STATE.TIGHT:
			Common.Util.SetAtlasImg(ref m_sprHeroFace, "IngameUI", SPRITE_NAME_NORMAL);
			break;
			
		case eBATTLE_SITUATION_STATE.SUPERIORITY:
			Common.Util.SetAtlasImg(ref m_sprHeroFace, "IngameUI", SPRITE_NAME_ANGRY);
			break;
		}
	}

	#region Destroy
	/// <summary>
	/// Passes every referenced object and component to Common.Util.Del by ref.
	/// </summary>
	public void OnDestroy()
	{
		Common.Util.Del(ref m_gObjFace);
		
		Common.Util.Del(ref m_sprBattleGauge);					//게이지바.
		
		Common.Util.Del(ref m_sprHeroFace);						//게이지바 위에 위치한 얼굴 이미지.

		Common.Util.Del(ref m_cStandardBox);

		Common.Util.Del(ref m_tmBox);

		Common.Util.Del(ref m_cTalkBalloon);
		Common.Util.Del(ref m_cTalkBalloonInverse);

		Common.Util.Del(ref m_cTweenScale);
		Common.Util.Del(ref m_cTweenScaleTalk);
	}
	#endregion
}
