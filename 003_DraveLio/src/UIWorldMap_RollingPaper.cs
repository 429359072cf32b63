/*
 * Animates a world-map chapter list that unrolls like a scroll and rolls back up. Open starts the
 * unroll and Update eases the middle section's y scale from 0 to 1 over about 0.67 seconds. At the
 * end of the unroll, Show builds or reuses one slot per chapter of the current world map. Close
 * starts a 0.5-second roll-up, and when it ends Update applies the chosen value. A value of 1000
 * or more selects a world map, and anything below selects a chapter. m_bShow and m_bClose drive
 * the two animations, and setting one clears the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWorldMap_RollingPaper : MonoBehaviour
{
	public Transform m_tmRollingMid;
	public Transform m_tmRollingBottom;

	public GameObject m_gObjOriginSlot;
	public GameObject m_gObjEasySlot;
	public GameObject m_gObjHardSlot;
	public GameObject m_gObjOriginBtn;

	[HideInInspector]
	public UIDungeon_WorldMap m_cUIDungeonWorldmap;

	/// <summary>
	/// True while the unroll animation runs.
	/// </summary>
	private bool m_bShow;
	/// <summary>
	/// True while the roll-up animation runs.
	/// </summary>
	private bool m_bClose;

	private float m_fElapseTime;

	private int m_nChapter;
	/// <summary>
	/// When false, the roll-up only hides the paper and changes neither the chapter nor the map.
	/// </summary>
	private bool m_bSetting;

	public UIScrollView m_cScrollView;
	public UITable m_cTable;
	public BoxCollider m_coScrollArea;

	public UISprite m_sprLineBottom;
	public UISprite m_sprCheck;

	public List<UIRollingWorldMapBtn> m_listWorldMapBtn = new List<UIRollingWorldMapBtn>();

	private List<UIRollingSlot> m_listSlot = new List<UIRollingSlot>();
	private Dictionary<int, ChapterInfo> m_dicChapter = new Dictionary<int, ChapterInfo>();

	private void Awake()
	{
		m_bShow = false;
		m_bClose = false;

		m_fElapseTime = 0f;
	}

	public void Open()
	{
		// Calls made during either animation are ignored. When the paper is already visible, Open
		// closes it without changing the selection, so Open works as a toggle.
		if(m_bShow == true || m_bClose == true) return;

		if(this.gameObject.activeSelf == true)
		{
			Close(m_nChapter, false);
		}
		else
		{
			this.gameObject.SetActive(true);

			// Starts fully rolled up: no height and the bottom bar at the top.
			m_tmRollingMid.localScale = new Vector3(1f, 0f, 1f);
			m_tmRollingBottom.localPosition = new Vector3(0f, 0f, 1f);

			m_fElapseTime = 0f;

			m_bShow = true;

			AudioSource as1 = sAudioManager.getInstance().EffectSoundPlay("SND_UI_WORLD_MAP_ROLLING_OPEN_H_01", true);

			SetWorldMapButton();
		}
	}

	/// <summary>
	/// _nChapter holds either a chapter number, or 1000 plus a world-map value; for example, 1002
	/// selects world map 2 when the roll-up ends. Only values below 1000 are written to
	/// g_nCurrentChapter here.
	/// </summary>
	public void Close( int _nChapter, bool _bSetting = true )
	{
		m_bShow = false;
		m_bClose = true;

		m_fElapseTime = 0f;

		// Starts from fully unrolled; Update then shrinks the scale to 0.
		m_tmRollingMid.localScale = new Vector3(1f, 1f, 1f);
		m_tmRollingBottom.localPosition = new Vector3(0f, -500f, 1f);

		if(_bSetting == true)
		{
			m_nChapter = _nChapter;

			if(_nChapter < 1000)
			{
				GlobalVariables.g_nCurrentChapter = m_nChapter;
			}
		}
		
		m_bSetting = _bSetting;

		for (int i= 0; i < m_listSlot.Count ;i++)
		{
			m_listSlot[i].gameObject.SetActive(false);
		}

		this.m_gObjEasySlot.SetActive(false);
		this.m_gObjHardSlot.SetActive(false);

		AudioSource as1 = sAudioManager.getInstance().EffectSoundPlay("SND_UI_WORLD_MAP_ROLLING_OPEN_H_01", true);

	}

	/// <summary>
	/// Hides the paper with no animation and clears both animation flags, so Update does nothing
	/// afterwards.
	/// </summary>
	public void CloseImmediately()
	{
		m_tmRollingMid.localScale = new Vector3(1f, 0f, 1f);
		m_tmRollingBottom.localPosition = new Vector3(0f, 0f, 1f);

		m_bShow = false;
		m_bClose = false;

		this.gameObject.SetActive(false);

		for (int i= 0; i < m_listSlot.Count ;i++)
		{
			m_listSlot[i].gameObject.SetActive(false);
		}

		this.m_gObjEasySlot.SetActive(false);
		this.m_gObjHardSlot.SetActive(false);
	}

	private void Update()
	{
		if(m_bShow == false && m_bClose == false) return;

		if(m_bShow == true)
		{
			// Elapsed time is scaled by 1.5, so the unroll passes 1 after about 0.67 seconds; it
			// is then held at 1 so the last frame ends fully open.
			m_fElapseTime += Time.deltaTime * 1.5f;

			if(m_fElapseTime > 1f)
			{
				Show();

				m_fElapseTime = 1f;

				m_bShow = false;
			}

			Vector3 v3 = m_tmRollingMid.localScale;
			v3.y = Ease.easeOutBounce(0f, 1f, m_fElapseTime);

			m_tmRollingMid.localScale = v3;
			// The bottom bar follows the middle scale; at scale 1 it sits at -500.
			m_tmRollingBottom.localPosition = new Vector3(0f, -500f * v3.y, 0f);
		}
		else if(m_bClose == true)
		{
			// The roll-up is scaled by 2, so it lasts about 0.5 seconds.
			m_fElapseTime += Time.deltaTime * 2f;

			if(m_fElapseTime > 1f)
			{
				this.gameObject.SetActive(false);

				m_fElapseTime = 1f;

				m_bClose = false;

				if(m_bSetting == true)
				{
					if(m_nChapter >= 1000)
					{
						// The world-map value is stored as 1000 plus the value, so subtracting
						// 1000 recovers it.
						ChapterInfo.eWorldMapType eWorldMap = (ChapterInfo.eWorldMapType)(m_nChapter - 1000);

						if(eWorldMap != GlobalVariables.g_eCurrentWorldMap)
						{
							m_cUIDungeonWorldmap.ChangeWorldMap();
						}
						
						// 지금 클릭한 월드맵을 활성화된 맵으로 변경
						SetWorldMapButton();

						// 일반 경쟁 던전 시 탈것 줌 시작
						if(m_cUIDungeonWorldmap.m_cWorldmap.m_camMain.m_bZoomInitializePlay == true)
						{
							m_cUIDungeonWorldmap.m_cWorldmap.Zoom(false);
						}
						else
						{
							// 탈것은 던전 최초시 줌하지 않고 자리만 잡아 주기 때문에 줌하지 않고 바로 세팅
							m_cUIDungeonWorldmap.m_cWorldmap.SetWorldMap();
						}
					}
					else
					{
						// Chapters come in blocks of six, and the block index alternates the
						// difficulty. Chapter 1 gives 0/6 = 0 and difficulty value 1; chapter 7
						// gives 6/6 = 1 and difficulty value 2. Chapter 0 is clamped to block 0.
						UIDungeon_WorldMap.m_nChapterDividedValue = Mathf.Max(0, m_nChapter - 1) / 6;
						
						GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)(UIDungeon_WorldMap.m_nChapterDividedValue % 2 + 1);

						int nChapterIdx = m_cUIDungeonWorldmap.GetChapterIdx(m_nChapter);
						m_cUIDungeonWorldmap.m_cWorldmap.OnChapter(nChapterIdx, false);
						m_cUIDungeonWorldmap.SetChapterText(m_nChapter);

						m_cUIDungeonWorldmap.m_cWorldmap.Zoom(true, m_nChapter);
					}
				}
			}

			// While the animation is still running, easing from 1 to 0 shrinks the paper; at
			// elapsed time 1 it reaches zero height.
			Vector3 v3 = m_tmRollingMid.localScale;
			v3.y = Ease.easeInBack(1f, 0f, m_fElapseTime);

			m_tmRollingMid.localScale = v3;
			m_tmRollingBottom.localPosition = new Vector3(0f, -500f * v3.y, 0f);
		}
	}

	/// <summary>
	/// Called once the unroll finishes. The chapter table is fetched only when the cached
	/// dictionary is empty. Chapters above OPEN_LIMIT_CHAPTER, from other world maps, or with UID 0
	/// or less are skipped. Slots and the two bottom headers are found by name under the table and
	/// reused, and are cloned from the templates only when missing.
	/// </summary>
	public void Show()
	{
		m_listSlot.Clear();

		bool bFoundHard = false;

		if(m_dicChapter == null || m_dicChapter.Count <= 0)
		{
			m_dicChapter = ManagerBase<StageManager>.getInstance().getItemsAll<int, ChapterInfo>(3); //전체 ChapterInfo 목록 수신
		}

		if(m_dicChapter == null) return;

		Dictionary<int, ChapterInfo>.Enumerator it = m_dicChapter.GetEnumerator();

		GameObject gObj = null;
		UIRollingSlot uiSlot = null;

		bool bFoundNormal = false;

		string _s = string.Empty;

		while(it.MoveNext()) 
		{
			KeyValuePair<int, ChapterInfo> kvp = it.Current;

			if (kvp.Value.m_nUID > GlobalVariables.OPEN_LIMIT_CHAPTER) continue;		// 현재 출시 제한 챕터 이상은 표시하지 않음
			if(GlobalVariables.g_eCurrentWorldMap != kvp.Value.m_eWorldMapType) continue;

			if(kvp.Value.m_nUID > 0)
			{
				if(kvp.Value.m_eLevelOfDifficulty == COMMONTYPE.eDifficultyOfStage.HARD)
				{
					if(bFoundHard == false)
					{
						_s = "HardBottom";

						gObj = Common.Util.getFindChild(m_cTable.gameObject, _s, true);
						if(gObj == null)
						{
							// The field now points at the clone instead of the template.
							m_gObjHardSlot = NGUITools.AddChild(m_cTable.gameObject, m_gObjHardSlot);
							m_gObjHardSlot.name = _s;
						}

						m_gObjHardSlot.SetActive(true);

						bFoundHard = true;
					}

					// The chapter UID goes into the slot name, and the loop below reads it back
					// from that name.
					_s = string.Format("Slot_Chapter_{0}", kvp.Value.m_nUID);
					gObj = Common.Util.getFindChild(m_cTable.gameObject, _s, true);
					if(gObj == null)
					{
						gObj = NGUITools.AddChild(m_cTable.gameObject, m_gObjOriginSlot);
						gObj.name = _s;
					}

					uiSlot = gObj.GetComponent<UIRollingSlot>();
					gObj.SetActive(true);
				}
				else
				{
					if(bFoundNormal == false)
					{
						_s = "EasyBottom";

						gObj = Common.Util.getFindChild(m_cTable.gameObject, _s, true);
						if(gObj == null)
						{
							m_gObjEasySlot = NGUITools.AddChild(m_cTable.gameObject, m_gObjEasySlot);
							m_gObjEasySlot.name = _s;
						}

						m_gObjEasySlot.SetActive(true);

						bFoundNormal= true;
					}

					_s = string.Format("Slot_Chapter_{0}", kvp.Value.m_nUID);
					gObj = Common.Util.getFindChild(m_cTable.gameObject, _s, true);
					if(gObj == null)
					{
						gObj = NGUITools.AddChild(m_cTable.gameObject, m_gObjOriginSlot);
						gObj.name = _s;
					}

					uiSlot = gObj.GetComponent<UIRollingSlot>();
					gObj.SetActive(true);
				}

				if(uiSlot != null)
				{
					// A chapter counts as open up to and including the user's highest open chapter
					// ID.
					bool bOpen = kvp.Value.m_nUID <= UserInfo.getInstance().m_nOpenChapterID;
					uiSlot.SetRollingSlotChapterInfo(kvp.Value, bOpen);

					m_listSlot.Add(uiSlot);
				}
			}
			
			// 추가된 항목들을 스크롤리셋 하기위함
			m_cTable.repositionNow = true;
			
		}

		// 현제 진행중인 시나리오 챕터 표시
		for (int i = 0; i < m_listSlot.Count; i++)
		{
			// Strips everything but digits from a name such as Slot_Chapter_12 to get 12, then
			// marks the slot matching the current chapter.
			int nChapter = int.Parse(Common.Util.getRegexReplace(UNITYg_VALUES.REGEX_NUMBER_PATTERN, m_listSlot[i].gameObject.name, string.Empty));
			m_listSlot[i].IsNowChapter(GlobalVariables.g_nCurrentChapter == nChapter);

			m_listSlot[i].gameObject.SetActive(true);
		}

		// With more than six slots, the hard header is shown even when no hard chapter was found.
		if(m_listSlot.Count > 6)		// 6개 초과면 반대쪽 항목 표시
		{
			bFoundHard = true;
		}

		this.m_gObjEasySlot.SetActive(true);
		this.m_gObjHardSlot.SetActive(bFoundHard);

		m_cTable.Reposition();
		m_cScrollView.ResetPosition();

		SetScrollView();
	}

	/// <summary>
	/// Makes one button for each open world map, cloning the template only for indexes the list
	/// does not yet have, so repeated calls reuse the buttons. Button i sits at y = -65 - 53i, so
	/// the third button is at -171. World-map values start at 1, so button i is selected when the
	/// current map equals i+1.
	/// </summary>
	public void SetWorldMapButton()
	{
		UIRollingWorldMapBtn cObjBtn = null;

		for (int i = 0; i < (int)UserInfo.getInstance().m_eOpenWorldMapType; i++)
		{
			if((i+1) > m_listWorldMapBtn.Count)
			{
				GameObject gObj = UnityEngine.Object.Instantiate(m_gObjOriginBtn) as GameObject;

				if(gObj != null)
				{
					gObj.transform.parent = m_gObjOriginBtn.transform.parent;
					gObj.transform.localScale = Vector3.one;


					gObj.transform.localPosition = new Vector3(0f, -65f - 53*(i), 0f);
					gObj.name = string.Format("Btn_WorldMap_{0}", (i+1));

					cObjBtn = gObj.GetComponent<UIRollingWorldMapBtn>();

					if(cObjBtn != null)
					{
						cObjBtn.SetWorldMapBtn(i+1);
						
						m_listWorldMapBtn.Add(cObjBtn);
					}
				}
			}

			m_listWorldMapBtn[i].SetSelect( (int)GlobalVariables.g_eCurrentWorldMap == (i+1) );
		}

		m_sprCheck.gameObject.SetActive((int)UserInfo.getInstance().m_eOpenWorldMapType > 1);
		// The bottom line moves down 51 units for each extra open map; with three maps it sits at
		// -100 - 102 = -202.
		m_sprLineBottom.transform.localPosition = new Vector3(0f, -100 -51*((int)UserInfo.getInstance().m_eOpenWorldMapType -1), 0f);

		if(m_sprCheck.gameObject.activeSelf == true)
		{
			// The check mark is placed 10 units above the selected button; it is only shown when
			// more than one map is open.
			m_sprCheck.transform.localPosition = new Vector3(m_sprCheck.transform.localPosition.x, m_listWorldMapBtn[(int)GlobalVariables.g_eCurrentWorldMap-1].transform.localPosition.y + 10, m_sprCheck.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Shrinks and lowers the scroll area as the button count grows. With 2 buttons, the collider
	/// is centered at -318 with height 320, the clip region has y 58 and height 760, and the view
	/// sits at -791.
	/// </summary>
	private void SetScrollView()
	{
		m_coScrollArea.center = new Vector3(m_coScrollArea.center.x, -280 - 38*(m_listWorldMapBtn.Count-1), m_coScrollArea.center.z);
		m_coScrollArea.size = new Vector3(m_coScrollArea.size.x, 380f - 60f*(m_listWorldMapBtn.Count - 1), m_coScrollArea.size.z);

		m_cScrollView.panel.baseClipRegion = new Vector4(m_cScrollView.panel.baseClipRegion.x, 0f + 58f * (m_listWorldMapBtn.Count-1), m_cScrollView.panel.baseClipRegion.z, 880f - 120f * (m_listWorldMapBtn.Count - 1));
		m_cScrollView.transform.localPosition = new Vector3(0f, -670f - 121f * (m_listWorldMapBtn.Count - 1), 0f);
	}

	/// <summary>
	/// Passes chapter clicks from the slots on to the owning world map UI.
	/// </summary>
	public void OnChapterBtn(GameObject _gObjsender)
	{
		if(m_cUIDungeonWorldmap != null)
		{
			m_cUIDungeonWorldmap.OnChapterBtn(_gObjsender);
		}
	}

	private void OnDestroy()
	{
		Common.Util.Del<Transform>(ref m_tmRollingBottom);
		Common.Util.Del<Transform>(ref m_tmRollingMid);

		Common.Util.Del<GameObject>(ref m_gObjOriginSlot);
		Common.Util.Del<GameObject>(ref m_gObjEasySlot);
		Common.Util.Del<GameObject>(ref m_gObjHardSlot);
		Common.Util.Del<GameObject>(ref m_gObjOriginBtn);

		Common.Util.Del<UIScrollView>(ref m_cScrollView);
		Common.Util.Del<UITable>(ref m_cTable);
		Common.Util.Del<BoxCollider>(ref m_coScrollArea);

		Common.Util.Del<UISprite>(ref m_sprLineBottom);
		Common.Util.Del<UISprite>(ref m_sprCheck);

		Common.Util.Del<UIDungeon_WorldMap>(ref m_cUIDungeonWorldmap);

		if(m_listSlot != null)
		{
			m_listSlot.Clear();
			m_listSlot = null;
		}

		if(m_listWorldMapBtn != null)
		{
			m_listWorldMapBtn.Clear();
			m_listWorldMapBtn = null;
		}

		if(m_dicChapter != null)
		{
			m_dicChapter.Clear();
			m_dicChapter = null;
		}
	}
}
