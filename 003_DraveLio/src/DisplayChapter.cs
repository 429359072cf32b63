/*
 * Plays a timed chapter-title reveal. The frame fades in, then the chapter label, then the title;
 * the title is held on screen, and then the background fades out. After that the completion
 * callback runs and everything is reset. Each stage is one flag in a five-entry list that Update
 * advances every frame. A stage reaching 0.8 alpha starts the next one, so the fades overlap. Call
 * SetChapter and SetDelegate before SetBegin, which raises only the first flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayChapter : MonoBehaviour {

	/// <summary>
	/// Number of stage flags; TitleUpdate indexes entries 0 to 4, so it needs at least five.
	/// </summary>
	private static int PERFORM_COUNT = 5;		
	/// <summary>
	/// Alpha gained or lost per second; at 1.2, a fade from 0 to 1 takes about 0.83 seconds.
	/// </summary>
	private static float PERFORM_TIME_MOD = 1.2f;
	/// <summary>
	/// Seconds the fully shown title stays up before the background fades out.
	/// </summary>
	private static float PERFORM_SHOW_TIME = 1.0f;

	public delegate	void OnComplete();	
	
	public UISprite m_sprPerformBG;		
	public UISprite m_sprPerformFrame;
	public UILabel m_lblPerformChapter;	
	public UILabel m_lblPerformTitle;	

	private bool m_bTitleUpdate = false;
	private float m_fPerformCheckTime = 0.0f;			
	/// <summary>
	/// Stage flags: 0 frame fade-in, 1 chapter fade-in, 2 title fade-in, 3 hold, 4 background
	/// fade-out.
	/// </summary>
	private List<bool> m_lPerformUpdate = new List<bool>();
	private OnComplete m_dgComplete;

	void Awake()
	{
		m_lblPerformChapter.gameObject.SetActive(false);			
		m_lPerformUpdate.Clear();		
		for (int i = 0; i < PERFORM_COUNT; i++)
		{
			m_lPerformUpdate.Add(false);
		}
	}


	void Start () 	
	{					
	}

	// Update is called once per frame
	void Update ()
	{
		TitleUpdate();
	}


	//챕터 타이틀 컴포넌트 연출에 필요한 데이터 설정
	public void SetChapter(string _strChapter, string _strTitle)
	{
		m_lblPerformChapter.text = _strChapter;
		m_lblPerformTitle.text = _strTitle;
	}

	public void SetDelegate(OnComplete _dg)
	{
		m_dgComplete = _dg;
	}

	//챕터 타이틀 컴포넌트 연출 시작
	public void SetBegin() 
	{
		m_bTitleUpdate = true;
		// Frame, chapter and title alphas are not set here. The first run starts from the scene's
		// values, and later runs start from the zeros written by Reset.
		m_lPerformUpdate[0] = true;
		m_sprPerformBG.alpha = 1.0f;
		m_lblPerformChapter.gameObject.SetActive(true);
	}
	/// <summary>
	/// Background alpha is left alone here because SetBegin sets it back to 1.
	/// </summary>
	private void Reset()
	{
		for (int i = 0; i < m_lPerformUpdate.Count; i++)
		{
			m_lPerformUpdate[i] = false;
		}
		m_sprPerformFrame.alpha = 0.0f;
		m_lblPerformTitle.alpha = 0.0f;
		m_lblPerformChapter.alpha = 0.0f;
	}
	private void TitleUpdate()
	{
		if (!m_bTitleUpdate)
			return;

		if (m_lPerformUpdate.Count < PERFORM_COUNT)
			return;

		if (m_lPerformUpdate[0]) 
		{
			m_sprPerformFrame.alpha += Time.deltaTime * PERFORM_TIME_MOD;
			// At 60 fps each frame adds about 0.02, so the chapter fade starts near 0.67 s, while
			// the frame keeps rising to 1.
			if (m_sprPerformFrame.alpha >= 0.8f)
			{
				m_lPerformUpdate[1] = true;
			}
			if (m_sprPerformFrame.alpha >= 1.0f)
			{
				m_sprPerformFrame.alpha = 1.0f;
				m_lPerformUpdate[0] = false;
			}
		}

		if (m_lPerformUpdate[1]) 
		{
			m_lblPerformChapter.alpha += Time.deltaTime * PERFORM_TIME_MOD;
			if (m_lblPerformChapter.alpha >= 0.8f)
			{
				m_lPerformUpdate[2] = true;			
			}
			if (m_lblPerformChapter.alpha >= 1.0f)
			{
				m_lblPerformChapter.alpha = 1.0f;
				m_lPerformUpdate[1] = false;
			}
		}

		if (m_lPerformUpdate[2]) 
		{
			m_lblPerformTitle.alpha += Time.deltaTime * PERFORM_TIME_MOD;
			if (m_lblPerformTitle.alpha >= 1.0f) 
			{
				// Stage 2 ends itself and starts the hold with a fresh timer, rather than
				// overlapping the next stage at 0.8.
				m_lPerformUpdate[2] = false;
				m_lPerformUpdate[3] = true;
				m_fPerformCheckTime = 0.0f;
			}
		}	

		if (m_lPerformUpdate[3]) 
		{
			m_fPerformCheckTime += Time.deltaTime;
			if (m_fPerformCheckTime >= PERFORM_SHOW_TIME) 
			{
				m_lPerformUpdate[3] = false;
				m_lPerformUpdate[4] = true;
			}
		}

		if (m_lPerformUpdate[4]) 
		{			
			m_sprPerformBG.alpha -= Time.deltaTime * PERFORM_TIME_MOD;
			if (m_sprPerformBG.alpha <= 0.0f) 
			{
				m_lPerformUpdate[4] = false;		
				m_bTitleUpdate = false;
				// The callback runs before Reset. If the callback calls SetBegin, its first-stage
				// flag is cleared again straight away.
				if (m_dgComplete != null)
				{
					m_dgComplete();
				}
				Reset();
				
			}			
		}
	}

}
