using System;
using System.Collections.Generic;
using UnityEngine;

public class UIArena : UIBaseInstance
{
	/// <summary>
	/// Number of pooled slot objects. It is also the usual window size when the MyRank tab pages up
	/// or down and the threshold above which wrap-content culling is switched on.
	/// </summary>
	static int PRELOAD_PREFAB_COUNT		= 9;
	/// <summary>
	/// Upper bound on the season progress bar width that Update applies.
	/// </summary>
	static float MAX_GAUGE_WIDTH		= 334;
	/// <summary>
	/// Caps m_nCrnRankCount in SetContentLimit and stops further paging in UpdateItem and
	/// DragFinished once reached.
	/// </summary>
	static int MAX_RANK_LIST			= 100;			// 최대 순위
	static int REQUEST_MAX_COUNT		= 9;			// 한번에 요청하는 최대 리스트 갯수

	/// <summary>
	/// With g_eArenaMode set to FREE, Open closes this screen and opens team management instead.
	/// Any other value is treated as ranking mode.
	/// </summary>
	public enum eMode
	{
		NONE,
		FREE,
		RANKING
	}

	public UILabel m_localBtnRewardReceive = null;
	public UIArenaRewardListPopup m_cUIArenaRecordPopup = null;

	// 하단에 내가 장착한 히어로 표시부분
	public UIGrid m_MyHeroGrid					= null;			// grid
	public GameObject m_gObjMyHeroSlot			= null;			// hero slot
	private ArenaHeroSlot[] myHeroSloInfos;

	// 하단에 상대방이 장착힌 히어로 표시부분
	public UIGrid m_OtherHeroGrid				= null;			// grid
	public GameObject m_gObjOtherHeroSlot		= null;			// hero slot

	public UILabel			m_lbItemScore	= null;

	public UIOneButtonInstance 	m_BtnRefresh 	= null;

	//------------------------------------------
	public UILabel	m_lblMyRank			= null;
	public UILabel	m_lblMyRankPercent	= null;
	public UILabel	m_lblBattleScore	= null;
	public UILabel	m_lblBattlRecord	= null;
	public UILabel	m_lblWinningRate	= null;
	public UILabel	m_lblWinningStreak	= null;
	public UILabel	m_PVPInitTime		= null;
	//------------------------------------------
	public GameObject m_gObjrankSlotDummty;
	public UIScrollView m_cUIScrollView;
	public UIWrapContent				m_cUIWrapContent			= null;
	/// <summary>
	/// Slots are created once in Open. The index in this list is the wrapIndex that UIWrapContent
	/// passes to UpdateItem.
	/// </summary>
	private List<ArenaRankingSlot> slotList = new List<ArenaRankingSlot>(PRELOAD_PREFAB_COUNT);

	public UIArenaBattleReady 			m_cUIArenaBattleReady;
	public GameObject 					m_gObjArenaRankingUI;
	public UISprite  m_btnReceiveReward;
	public UIOneButtonInstance          m_cUIOneButtonInstance;

	public UIToggle						m_myRankTabBtn;
	public UIToggle						m_SeasonTabBtn;
	/// <summary>
	/// None means no tab has been chosen yet. Open and the reward callbacks only force the MyRank
	/// tab while the value is still None.
	/// </summary>
	private enum eTabUI
	{
		None,
		BattleRank,
		MyRank,
		HallOfFame
	}

	/// <summary>
	/// dtStart and dtEnd are parsed from the season dates in OnCurrentSeasonInfo and read every
	/// frame by Update for the countdown.
	/// </summary>
	DateTime dtStart;
	DateTime dtEnd;

	public UISprite m_sprProgressbar;

	/// <summary>
	/// Overall ranking cache, keyed by userSeq so repeated responses do not add duplicates.
	/// UpdateItem maps row n to the n-th key in enumeration order.
	/// </summary>
	private Dictionary<long,ArenaRankInfo> m_dicTotalRank			= new Dictionary<long, ArenaRankInfo>();
	/// <summary>
	/// MyRank cache keyed by userSeq. m_MyRankList is a copy of it sorted by rank and rebuilt after
	/// each response.
	/// </summary>
	private Dictionary<long, ArenaRankInfo> m_dicMyRank				= new Dictionary<long, ArenaRankInfo>();
	private List<ArenaRankInfo>				m_MyRankList			= null;

	/// <summary>
	/// Reward table row for the previous season. It is looked up once and reused on later opens.
	/// </summary>
	private ArenaRewardData					m_PrevcSeasonRewardData	= null;

	public 	UIPopupRankingSeasonReward		m_cUIPopupRankingSeasonReward = null;
	//------------------------------------------
	private	int								m_nCrnRankCount;	// 현재 랭킹컨텐츠
	private int 							m_nOffset;			// 서버 request 시 보내주는 offset 값
	private int 							m_nNextRequestCount;// 다음 서버 request 시 보내주는 다음 요청 갯수
	/// <summary>
	/// False while a ranking request is in flight. SuccessArenaRankingList sets it back to true,
	/// which re-enables paging.
	/// </summary>
	private bool							listUpdate;
	private bool							m_IsCurrentSeasonInfo;
	/// <summary>
	/// Index of the player's own entry in m_MyRankList. It is used to scroll to the player and to
	/// limit paging to about 50 rows on each side.
	/// </summary>
	private int 							m_nMyRankIdx;
	/// <summary>
	/// Copied from entryCount on Open. It is decremented once per score received on the BattleRank
	/// tab, and UpdateItem stops requesting pages when it reaches zero.
	/// </summary>
	private int 							m_nEntryCount;

	/// <summary>
	/// Children of the wrap content as they exist when Start runs. ContentUpdate lays these out
	/// directly.
	/// </summary>
	private List<Transform>		childItems = new List<Transform>();

	/// <summary>
	/// True when the last MyRank request fetched ranks above the loaded block (the list was dragged
	/// past its top). SuccessArenaRankingList uses it to choose how to lay out the new rows.
	/// </summary>
	private bool 						isDownScroll;
	/// <summary>
	/// Zero-based rank offset of the topmost loaded MyRank row. Once it reaches 0, DragFinished
	/// stops fetching upward.
	/// </summary>
	private int 						myRankTabTopRank;

	private eTabUI						m_eTabUI		= eTabUI.None;

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_ARENA;
		// The battle-ready sub-view is initialised before the base Awake runs.
		m_cUIArenaBattleReady.Init();
        base.Awake();
	}


	public override void Start()
	{
		// Caches the recycled row objects so ContentUpdate can position them without walking the
		// hierarchy again.
		for(int childCnt = 0; childCnt < m_cUIWrapContent.transform.childCount; ++childCnt)
			childItems.Add(m_cUIWrapContent.transform.GetChild(childCnt));

		// Hooks drag release so the MyRank tab can page when the list is pulled past either end.
		m_cUIScrollView.onDragFinished = new UIScrollView.OnDragNotification(DragFinished);
		base.Start();
	}

	/// <summary>
	/// Reads the shared arena info from UserInfo on every access. Callers check it for null only in
	/// some paths.
	/// </summary>
	private MyArenaInfo m_cArenaInfo
	{
		get{return UserInfo.getInstance().m_cArenaInfo;}
	}


	////////////////////////////////////////////////////////////////
	//---------------------------------
	public override void Open()
	{
		// FREE mode does not use this screen: it closes itself, clears the tab choice and opens
		// team management.
		if(GlobalVariables.g_eArenaMode == eMode.FREE)
		{
			Close();
			m_eTabUI = eTabUI.None;
			UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE, false);
		}
		else
		{
			// Positive starting value so the upward-paging guard in DragFinished does not stop.
			// OnTabMyRank replaces it with a real offset when the player is ranked.
			myRankTabTopRank = 0x3e7;
			if(m_cArenaInfo != null)
			{
				GlobalVariables.g_eArenaMode	= eMode.RANKING;

				m_nEntryCount = m_cArenaInfo.entryCount;

				base.Open();

				// Slots survive Close, so they are created only on the first Open. Each one is
				// named by its index so that SortAlphabetically keeps them in creation order.
				if(slotList.Count == 0)
				{
					// 처음에만 슬롯을 만들어준다.
					for(int nIdx=0; nIdx<PRELOAD_PREFAB_COUNT ; ++nIdx)
					{
						GameObject cSlotObj		= NGUITools.AddChild(m_cUIWrapContent.gameObject, m_gObjrankSlotDummty);
						cSlotObj.name			= nIdx.ToString();
						ArenaRankingSlot cRankSlot	= cSlotObj.GetComponent<ArenaRankingSlot>();
						cRankSlot.Init();
						
						slotList.Add(cRankSlot);
					}

					m_cUIWrapContent.onInitializeItem	= UpdateItem;
					m_cUIWrapContent.SortAlphabetically( false );
					
					m_cUIScrollView.ResetPosition();
				}

				// 최초는 시즌으로 설정
				m_IsCurrentSeasonInfo					= false;
				
				m_SeasonTabBtn.value					= true;
				
				OnCurrentSeasonInfo();

				// Starts the reward button in its inactive look. It switches to the active look
				// below only when ranking data exists.
				m_cUIOneButtonInstance.EventActive		= false;
				m_localBtnRewardReceive.color			= new Color32(42,34,24,255);

				m_localBtnRewardReceive.effectColor 	= new Color32(113,71,46,255);

				m_btnReceiveReward.spriteName 			= "allRed_btn_on";

				if(m_cArenaInfo.ranking != null)
				{
					//받아야할 보상이 있다.
					m_btnReceiveReward.spriteName 		= "Red_btn_on";

					m_cUIOneButtonInstance.EventActive 	= true;

					m_localBtnRewardReceive.color 		= new Color32(253,236,189,255);

					m_localBtnRewardReceive.effectColor = Color.black;

					//보상을 보여줘야한다.
					if(m_cArenaInfo.ranking.rewardFlag == 0)
					{
						//요청을 하나도 안했을 경우 바로 보여준다.
						RequestReward();
					}
					else
					{
						// The MyRank tab is forced only on first entry. A tab left selected from
						// an earlier visit is kept.
						if(m_eTabUI == eTabUI.None)
						{
							m_myRankTabBtn.value = true;
							OnTabMyRank();
						}
					}
				}
				else
				{
					//보상이 없었다.
					if(m_eTabUI == eTabUI.None)
					{
						m_myRankTabBtn.value = true;
						OnTabMyRank();
					}
				}

				// Logs a screen-view event for analytics.
				SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("ArenaSeasonOpen");
			}
		}
	}


	/// <summary>
	/// Blanks every pooled slot and hides the list while a fresh first page is requested. The list
	/// is shown again by the success callbacks.
	/// </summary>
	private void RankingListInit()
	{
		if(slotList.Count != 0)
		{
			m_cUIWrapContent.gameObject.SetActive(false);

			for(int nIdx=0; nIdx<PRELOAD_PREFAB_COUNT ; ++nIdx)
			{
				slotList[nIdx].Init();
			}
		}
	}

	/// <summary>
	/// Handles a ranking page. args[0] holds accounts and args[1] holds scores, and the two are
	/// matched by userSeq. Each new entry gets rank m_nOffset + 1, and the offset then advances:
	/// with offset 9 and three new users, the ranks are 10, 11 and 12 and the offset ends at 12. An
	/// entry already cached skips the offset increment. The MyRank result is re-sorted, and the
	/// offset is re-anchored to its lowest rank.
	/// </summary>
	private void SuccessArenaRankingList( params object[] args )
	{
	    if (args != null)
	    {
	        List<Account> accountList = null;
	        List<ArenaScore> arenaScoreList = null;
	        if (args[0] != null)
	        {
	            accountList = (List<Account>) args[0];
	        }
	        if (args[1] != null)
	        {
	            arenaScoreList = (List<ArenaScore>) args[1];
	        }
	        bool bMyUser = false;

            int nOldCrnRankCount = m_nCrnRankCount;
	        if (accountList != null && accountList.Count > 0)
	        {
	            if (arenaScoreList != null && arenaScoreList.Count > 0)
	            {
	                for (int idx = 0; idx < arenaScoreList.Count; idx++)
	                {
	                    // On the BattleRank tab, each received score lowers the remaining entry
	                    // count that UpdateItem checks before asking for another page.
	                    if (m_eTabUI == eTabUI.BattleRank)
	                        m_nEntryCount--;

	                    for (int i = 0; i < accountList.Count; i++)
	                    {
	                        if (accountList[i].userSeq == arenaScoreList[idx].userSeq)
	                        {
	                            bMyUser = (arenaScoreList[idx].userSeq == UserInfo.getInstance().m_cAccountInfo.userSeq)
	                                        ? true : false;

	                            if (m_eTabUI == eTabUI.BattleRank)
	                            {
	                                // A duplicate continues scanning the remaining accounts
	                                // without counting the entry, so m_nOffset and m_nCrnRankCount
	                                // are not advanced for it.
	                                if (m_dicTotalRank.ContainsKey(accountList[i].userSeq)) continue;

	                                m_dicTotalRank.Add(accountList[i].userSeq, new ArenaRankInfo(accountList[i], arenaScoreList[idx],
	                                                            m_nOffset + 1, bMyUser));
	                            }
	                            else if (m_eTabUI == eTabUI.MyRank)
	                            {
	                                if (m_dicMyRank.ContainsKey(accountList[i].userSeq)) continue;

	                                m_dicMyRank.Add(accountList[i].userSeq, new ArenaRankInfo(accountList[i], arenaScoreList[idx],
	                                                            m_nOffset + 1, bMyUser));
	                            }

	                            m_nOffset++;
	                            m_nCrnRankCount++;

	                            break;
	                        }
	                    }
	                }

	                if (m_eTabUI == eTabUI.MyRank)
	                {
	                    if (m_MyRankList != null)
	                    {
	                        if (m_MyRankList.Count > 0)
	                            m_MyRankList.Clear();
	                    }
						
	                    // Rebuilt from the whole dictionary so rows fetched above and below the
	                    // earlier block end up in one rank-ordered list.
	                    m_MyRankList = new List<ArenaRankInfo>();

	                    foreach (var rank in m_dicMyRank)
	                    {
	                        m_MyRankList.Add(rank.Value);
	                    }

	                    m_MyRankList.Sort((a, b) =>
	                    {
	                        if (a.rank < b.rank) return -1;
	                        else if (a.rank > b.rank) return 1;
	                        else return 0;
	                    });

	                    for (int idx = 0; idx < m_MyRankList.Count; idx++)
	                    {
	                        // The rank is 1-based, so rank minus one is the zero-based offset of
	                        // the topmost loaded row. DragFinished computes upward requests from
	                        // this value.
	                        if (idx == 0)
	                            m_nOffset = m_MyRankList[idx].rank - 1;

	                        // Stays unchanged if the player is not in the response.
	                        if (m_MyRankList[idx].isMyRank)
	                        {
	                            m_nMyRankIdx = idx;
	                            break;
	                        }
	                    }
	                }

	                // On the first page the slots are reset and filled from the top. On the MyRank
	                // tab the list is also scrolled to the player.
	                if (nOldCrnRankCount == 0)
	                {
	                    SlotListSortResetPosition();
	                    if (m_eTabUI == eTabUI.MyRank)
	                    {
	                        MyRankListUpdate();
	                    }
	                    else
	                    {
	                        ContentUpdate(0);
	                    }
	                }
	                else
	                {
	                    if (m_eTabUI == eTabUI.MyRank)
	                    {
	                        // After fetching rows above the block, the layout restarts at row 0,
	                        // which now holds the new top entries.
	                        if (isDownScroll)
	                        {
	                            ContentUpdate(0);
	                        }
	                        else
	                        {
	                            // After fetching rows below, the children are laid out from the
	                            // last nine rows: with 18 entries the gap is 9, so the children
	                            // take rows 9 to 17.
	                            int IdxGap = Mathf.Max(0, m_MyRankList.Count - PRELOAD_PREFAB_COUNT);

	                            ContentUpdate(IdxGap);
	                            m_cUIScrollView.ResetPosition();
	                        }
	                    }
	                    else
	                    {
	                        ContentUpdate(0);
	                    }
	                }

	                SetContentLimit();
	            }
	        }
	    }

	    // Reached even on an empty or null response, so the list is always shown again and paging
	    // is re-enabled.
	    m_cUIWrapContent.gameObject.SetActive(true);
	    listUpdate = true;

	    // One-shot request from the loader to jump straight into battle preparation. The flag is
	    // cleared before use so it fires only once.
	    if (InGameLoader.AUTO_OPEN_UI[(int) eUI_InstanceType.EUI_ARENA])
	    {
	        InGameLoader.AUTO_OPEN_UI[(int) eUI_InstanceType.EUI_ARENA] = false;
            OnBattleReady();
        }
    }

	/// <summary>
	/// Places each recycled child at row (child index + _nIdx) going downward and fills it for that
	/// row. For example, with itemSize 100 and _nIdx 9, child 0 sits at y -900, and RealIndex turns
	/// that into row -9.
	/// </summary>
	private void ContentUpdate(int _nIdx = 0)
	{
		for(int childCnt = 0, childTotalCnt = childItems.Count; childCnt < childTotalCnt; ++childCnt)
		{
			Transform childItem = childItems[childCnt];
			
			childItem.localPosition = new Vector3(0,-(childCnt + _nIdx) * m_cUIWrapContent.itemSize, 0);
			
			UpdateItem(childItem.gameObject, childCnt, RealIndex(childItem));
		}
	}

	/// <summary>
	/// Handles the hall-of-fame response. Entries are sorted by score, highest first, then appended
	/// to the list held on UserInfo, so they outlive this screen and OnTabHallOfFame reuses them.
	/// Unlike the ranking tabs, each entry takes its rank from the honor record itself.
	/// </summary>
	private void SuccessArenaHallOfFameList( params object[] args )
	{
		if(args != null)
		{
			List<Account>		accountList		= null;
			List<RankingHonor>	rankingHonorList= null;
			if(args[0] != null)
			{
				accountList = (List<Account>)args[0];
			}
			if(args[1] != null)
			{
				rankingHonorList = (List<RankingHonor>)args[1];
			}
			if(accountList != null && accountList.Count > 0)
			{
				if(rankingHonorList != null && rankingHonorList.Count > 0)
				{
					rankingHonorList.Sort((RankingHonor a, RankingHonor b) =>
					{
						if	(a.score > b.score) return -1;
						else if	(a.score < b.score) return 1;
						else return 0;
					});

					int nOldCrnRankCount = m_nCrnRankCount;
					for(int idx=0; idx<rankingHonorList.Count; ++idx)
					{
						for(int i=0; i<accountList.Count; ++i)
						{
							if(accountList[i].userSeq == rankingHonorList[idx].userSeq)
							{
								bool bMyUser = (rankingHonorList[idx].userSeq == UserInfo.getInstance().m_cAccountInfo.userSeq)
											   ? true : false;
								UserInfo.getInstance().m_HallOfFameList.Add(new ArenaRankInfo(accountList[i], rankingHonorList[idx], 
										                                                rankingHonorList[idx].rank, bMyUser));

								m_nOffset++;
								m_nCrnRankCount++;
								break;
							}
						}
					}

					if(nOldCrnRankCount == 0)
					{
						SlotListSortResetPosition();
					}

					SetContentLimit();
				}
			}
		}
		
		m_cUIWrapContent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clamps the loaded row count to MAX_RANK_LIST and sets how many rows the next request asks
	/// for. With 105 rows, the count becomes 100 and the next request is 5. Otherwise the next
	/// request is REQUEST_MAX_COUNT.
	/// </summary>
	private void SetContentLimit()
	{        
        // 최대 순위 이상일 경우 갯수 제한
		if(m_nCrnRankCount > MAX_RANK_LIST)
		{
			m_nNextRequestCount = m_nCrnRankCount - MAX_RANK_LIST;
			m_nCrnRankCount = MAX_RANK_LIST;
		}
        else
        {
            m_nNextRequestCount = REQUEST_MAX_COUNT;
        }
        
        // Rows run downward as negative indices, so 100 rows give minIndex -99 and the wrap
        // content cannot scroll past the last loaded row.
        m_cUIWrapContent.minIndex = -(m_nCrnRankCount - 1);
	}

	//---------------------------------
	public override void Close()
	{
		base.Close();

		// When the battle-ready view only closed its detail panel, the flag is cleared and the
		// battle-ready view stays as it is.
		if(m_cUIArenaBattleReady.m_bIsShowOtherDetailInfo)
		{
			m_cUIArenaBattleReady.m_bIsShowOtherDetailInfo = false;
			return;
		}

		if(m_cUIArenaBattleReady.IsOpen)
			return;

		m_cUIArenaBattleReady.Close();
		m_gObjArenaRankingUI.SetActive(true);
	}
	//---------------------------------
	public override void OpenPreUI()
	{
		if(m_cUIArenaBattleReady.IsOpen)
		{
			m_cUIArenaBattleReady.Close();
			m_gObjArenaRankingUI.SetActive(true);
			
			return;
		}

		m_eTabUI	= eTabUI.None;
		m_dicTotalRank.Clear();
		m_dicMyRank.Clear();

		SlotListSortResetPosition();

		UI_Manager.Instance.SerPrev();
	}

	//---------------------------------
	private void OnShop()
	{
		UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_ARENA);
	}

	//--------------------------
	private void SlotListSortResetPosition()
	{
		// Culling only matters when there are more rows than pooled slots.
		if(m_nCrnRankCount > PRELOAD_PREFAB_COUNT)
			m_cUIWrapContent.cullContent = true;
		else
			m_cUIWrapContent.cullContent = false;
        
        m_cUIWrapContent.gameObject.SetActive(true);
		
		m_cUIWrapContent.SortAlphabetically( false );
		m_cUIScrollView.ResetPosition();
	}

	//---------------------------------
	public void OnClickTabBattleRank()
	{
		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("EffSound133",true);
		OnTabBattleRank();
	}
	/// <summary>
	/// The ranking is resumed from its cache: the next request starts right after the cached rows.
	/// The first page is requested only when nothing is cached.
	/// </summary>
	public void OnTabBattleRank()
	{
		if(m_eTabUI == eTabUI.BattleRank)
			return;

		m_eTabUI = eTabUI.BattleRank;

		m_nCrnRankCount = m_nOffset = m_dicTotalRank.Count;

        SetContentLimit();

		SlotListSortResetPosition();

		if(m_nCrnRankCount == 0)
		{
			RankingListInit();

			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaRankingListReq",SuccessArenaRankingList);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaRankingListReq",m_nOffset,m_nNextRequestCount);
		}
	}

	//---------------------------------
	public void OnClickTabMyRank()
	{
		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("EffSound133",true);
		OnTabMyRank();
	}
	/// <summary>
	/// Chooses a window of ranks around the player. myRank is zero-based (it is shown as myRank +
	/// 1). Small ladders of up to 15 entries are fetched whole from the top, with 14 rows. Players
	/// in the top five start at 0. Everyone else starts five rows above, so myRank 40 fetches from
	/// offset 35 and the player lands on the sixth row. A cached window only needs to be scrolled
	/// to the player.
	/// </summary>
	public void OnTabMyRank()
	{
		if(m_eTabUI == eTabUI.MyRank)
			return;

		m_eTabUI = eTabUI.MyRank;

		// SetContentLimit runs before the window is chosen, so the request counts chosen below
		// overwrite the one it sets.
		m_nCrnRankCount = m_dicMyRank.Count;
		SetContentLimit();

		SlotListSortResetPosition();

		if(m_cArenaInfo.myRank != -1)
		{
			if(m_cArenaInfo.entryCount <= PRELOAD_PREFAB_COUNT + 6)
			{
				m_nOffset			= 0;
				m_nNextRequestCount	= REQUEST_MAX_COUNT + 5;

				myRankTabTopRank	= m_nOffset;
			}
			else if(m_cArenaInfo.myRank <= 4) // 자기 프로필이 4등 안에 드는 경우
			{
				m_nOffset			= 0;
				m_nNextRequestCount	= REQUEST_MAX_COUNT;

				myRankTabTopRank	= m_nOffset;
			}
			else if(m_cArenaInfo.myRank + 1 == m_cArenaInfo.entryCount) // 자기 프로필이 최하단일 경우
			{
				// The player is last. With entryCount 30 and myRank 29, the offset is 21.
				m_nOffset			= m_cArenaInfo.myRank - PRELOAD_PREFAB_COUNT + 1;
				m_nNextRequestCount	= REQUEST_MAX_COUNT;

				myRankTabTopRank	= m_nOffset;
			}
			else // 나머지 일반적인 경우
			{
				m_nOffset			= m_cArenaInfo.myRank - 5;
				m_nNextRequestCount	= REQUEST_MAX_COUNT;

				myRankTabTopRank	= m_nOffset;
			}

			if(m_nCrnRankCount == 0)
			{
				RankingListInit();

				SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaRankingListReq",SuccessArenaRankingList);
				SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaRankingListReq",m_nOffset,m_nNextRequestCount);
			}
			else
			{
				MyRankListUpdate();
			}
		}
		else
		{
			// An unranked player gets an empty list and no request is sent.
			RankingListInit();
		}
	}
	/// <summary>
	/// Scrolls so the player's row is visible. The movement is the panel's current clip y plus a
	/// number of rows and half a row. If the player is among the last four loaded rows, it scrolls
	/// by (rows - 4): with 9 rows and the player at index 8, it moves by 5.5 rows. Players in the
	/// first five rows need no scroll.
	/// </summary>
	void MyRankListUpdate()
	{
		int IdxGap = m_nMyRankIdx;
		int addRankSlotCnt = m_dicMyRank.Count;

		if(m_nMyRankIdx >= addRankSlotCnt - 4)
		{
			addRankSlotCnt -= 4;
			if(addRankSlotCnt > 0)
			{
				m_cUIWrapContent.gameObject.SetActive(true);
				Vector2 panelClipOffset = m_cUIScrollView.panel.clipOffset;
				panelClipOffset.y += (addRankSlotCnt * m_cUIWrapContent.itemSize) + (m_cUIWrapContent.itemSize * 0.5f);
				m_cUIScrollView.MoveRelative(new Vector3(0, panelClipOffset.y, 0));
			}
		}
		else if(m_nMyRankIdx >= 5)
		{
			m_cUIWrapContent.gameObject.SetActive(true);
			Vector2 panelClipOffset = m_cUIScrollView.panel.clipOffset;
			panelClipOffset.y += ((IdxGap - 1) * m_cUIWrapContent.itemSize) + (m_cUIWrapContent.itemSize * 0.5f);
			m_cUIScrollView.MoveRelative(new Vector3(0, panelClipOffset.y, 0));
			
			// Invoked by method name after 0.1 seconds, so renaming ResetPosition would silently
			// stop this delayed reset.
			Invoke("ResetPosition", 0.1f);
		}
	}

	//---------------------------------
	public void OnClickTabHallOfFame()
	{
		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("EffSound133",true);
		OnTabHallOfFame();
	}
	/// <summary>
	/// Hall-of-fame rows come from the list held on UserInfo. When cached, the pooled slots are
	/// filled directly from its first nine entries and the rest are blanked. Otherwise the list is
	/// requested once.
	/// </summary>
	public void OnTabHallOfFame()
	{
		if(m_eTabUI == eTabUI.HallOfFame)
			return;

		m_eTabUI = eTabUI.HallOfFame;

		m_nCrnRankCount = m_nOffset = UserInfo.getInstance().m_HallOfFameList.Count;
        SetContentLimit();

		SlotListSortResetPosition();

		if(m_nCrnRankCount == 0)
		{
			RankingListInit();

			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaHallOfFameListReq",SuccessArenaHallOfFameList);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaHallOfFameListReq",0);
		}
		else
		{
			m_cUIWrapContent.gameObject.SetActive(true);
			for(int j=0; j<PRELOAD_PREFAB_COUNT; ++j)
			{
				if(j < UserInfo.getInstance().m_HallOfFameList.Count)
				{
					ArenaRankingSlot cSlot = slotList[j];
					ArenaRankInfo cArenaRankInfo = UserInfo.getInstance().m_HallOfFameList[j];
					cSlot.SetDataHallOfFame(cArenaRankInfo.account, cArenaRankInfo.rankingHonor, cArenaRankInfo.rank, cArenaRankInfo.isMyRank);
				}
				else
				{
					slotList[j].Init();
				}
			}
		}
	}
	
	//---------------------------------
	void OnBattleReady()
	{
		// When the battle-ready view allows a refresh, a new opponent list is fetched and the view
		// opens from the response. Otherwise it opens with the data it already holds.
		if(m_cUIArenaBattleReady.CanReresh())
		{
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaPlayerListReq",OpenBattleReadyUI);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaPlayerListReq",0);
		}
		else
		{
			m_gObjArenaRankingUI.SetActive(false);
			m_cUIArenaBattleReady.Open();
		}
	}
	void OpenBattleReadyUI(params object[] _arglist)
	{
		m_gObjArenaRankingUI.SetActive(false);

		m_cUIArenaBattleReady.SetAccountList(_arglist);
		m_cUIArenaBattleReady.Open();
	}

	//---------------------------------
	void OpenRewardList()
	{
		m_cUIArenaRecordPopup.OpenPopup();
	}

	//---------------------------------
	void RequestReward()
	{
		if(m_cArenaInfo.ranking == null)
			return;

		//보상을 보여줘야한다.
		if(m_cArenaInfo.ranking.rewardFlag == 0)
		{
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaSasonRewardReq",SuccessReceiveReward);
			SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("ArenaSasonRewardReq",FailReceiveReward);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaSasonRewardReq",0);
		}
	}
	
	private void FailReceiveReward(params object[] _arglist)
	{
		if(m_eTabUI == eTabUI.None)
		{
			m_myRankTabBtn.value = true;
			OnTabMyRank();
		}
	}
	void SuccessReceiveReward(params object[] _arglist)
	{
		ShowPrevSeasonRewardInfo();
	}

	//----------------------------------
	void ShowPrevSeasonRewardInfo()
	{
		if(m_PrevcSeasonRewardData == null)
		{
			m_PrevcSeasonRewardData = GetPrevSeasonRewardInfo();
		}

		m_cUIPopupRankingSeasonReward.SetData(m_PrevcSeasonRewardData, m_cArenaInfo.ranking);
		m_cUIPopupRankingSeasonReward.OpenPopup();
		
		if(m_eTabUI == eTabUI.None)
		{
			m_myRankTabBtn.value = true;
			OnTabMyRank();
		}
	}
	//--------------------------------
	private ArenaRewardData GetPrevSeasonRewardInfo()
	{
		int nRankRate = UserInfo.getInstance().m_cArenaInfo.ranking.rankRate;

		Dictionary<int, List<ArenaRewardData>> dicRewardDataList = ManagerBase<ArenaRewardDataManager>.getInstance().getListItemsAll<int, ArenaRewardData>();
		Dictionary<int, List<ArenaRewardData>>.Enumerator iter = dicRewardDataList.GetEnumerator();
		ArenaRewardData cArenaRewardData = null;
		while(iter.MoveNext())
		{
			List<ArenaRewardData> cArenaRewardDataList = iter.Current.Value;
			ArenaRewardData cArenaRewardDataTemp = cArenaRewardDataList[0];

			if(cArenaRewardDataTemp.m_nUID == nRankRate)
			{
				cArenaRewardData = cArenaRewardDataTemp;
				break;
			}
		}
		return cArenaRewardData;
	}
	////////////////////////////////////////////////
	private void UpdateItem(GameObject go, int wrapIndex, int realIndex)
	{
		int absIndex = Mathf.Abs(realIndex);
		
		switch(m_eTabUI)
		{
		case eTabUI.BattleRank:
			if(m_dicTotalRank != null)
			{
				if(m_dicTotalRank.Count > 0)
				{
					// Pages ahead once the view reaches the last tenth of the loaded rows. With 9
					// rows loaded, the threshold is 8.1, so row 8 triggers the next request. That
					// slot returns unfilled and is refilled when the response lays the list out
					// again.
					if(listUpdate && m_nCrnRankCount > 0 && m_nCrnRankCount < MAX_RANK_LIST && m_nEntryCount > 0)
					{
						if(Mathf.Abs(realIndex) >= m_dicTotalRank.Count * 0.9f)
						{
							listUpdate = false;
                            SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaRankingListReq",SuccessArenaRankingList);
                            SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaRankingListReq",m_nOffset,m_nNextRequestCount);
							return;
						}
					}

					List<long> IndexKeyList = new List<long>(m_dicTotalRank.Keys);
					if(absIndex < m_dicTotalRank.Count)
					{
						ArenaRankingSlot cRankingSlot	= slotList[wrapIndex];
						ArenaRankInfo cArenaRankInfo	= m_dicTotalRank[IndexKeyList[absIndex]];
						GuildMarkInfo cGuildMarkInfo	= null;
						if(cArenaRankInfo.account.guildMark > 0)
						{
							cGuildMarkInfo	= ManagerBase<GuildManager>.getInstance().getItem<GuildMarkInfo>(cArenaRankInfo.account.guildMark);
						}

						cRankingSlot.SetDataRank(cArenaRankInfo.account, cGuildMarkInfo, 
						                         cArenaRankInfo.arenaScore,cArenaRankInfo.rank, cArenaRankInfo.isMyRank);
						return;
					}
				}
			}
			break;

		case eTabUI.MyRank:
			if(m_MyRankList != null)
			{
				if(m_MyRankList.Count > 0)
				{
					if(absIndex < m_MyRankList.Count)
					{
						ArenaRankingSlot cRankingSlot	= slotList[wrapIndex];
						ArenaRankInfo cArenaRankInfo	= m_MyRankList[absIndex];
						GuildMarkInfo cGuildMarkInfo	= null;
						if(cArenaRankInfo.account.guildMark > 0)
						{
							cGuildMarkInfo	= ManagerBase<GuildManager>.getInstance().getItem<GuildMarkInfo>(cArenaRankInfo.account.guildMark);
						}

						cRankingSlot.SetDataRank(cArenaRankInfo.account, cGuildMarkInfo, 
						                         cArenaRankInfo.arenaScore,cArenaRankInfo.rank, cArenaRankInfo.isMyRank);
						return;
					}
				}
			}
			break;

		case eTabUI.HallOfFame:
			if(UserInfo.getInstance().m_HallOfFameList != null && UserInfo.getInstance().m_HallOfFameList.Count > 0)
			{
				if(absIndex < UserInfo.getInstance().m_HallOfFameList.Count)
				{
					ArenaRankingSlot cRankingSlot	= slotList[wrapIndex];
					ArenaRankInfo cArenaRankInfo	= UserInfo.getInstance().m_HallOfFameList[absIndex];
					cRankingSlot.SetDataHallOfFame(cArenaRankInfo.account, cArenaRankInfo.rankingHonor, cArenaRankInfo.rank, cArenaRankInfo.isMyRank);
					return;
				}
			}
			break;
		}
		
		slotList[wrapIndex].Init();
	}

	////////////////////////////////////////////////////////////////
	// 시즌정보
	public void OnClickBeforeSeasonInfo()
	{
		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("EffSound133",true);
		OnBeforeSeasonInfo();
	}
	//---------------------------------
	public void OnBeforeSeasonInfo()
	{
		if(m_IsCurrentSeasonInfo==false)
		{
			return;
		}
		m_IsCurrentSeasonInfo = false;

		if(m_cArenaInfo!=null)
		{
			Ranking cRankSeason	= m_cArenaInfo.ranking;
			
			if(cRankSeason != null)
			{
				int nMyRank 		= cRankSeason.rank;
				m_lblMyRank.text	= nMyRank.ToString() + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("inthemiddlee");
				
				float fRankPercent 	= cRankSeason.rankPercent;
				// A percent divisible by 2, 3, 5 or 7 is shown unchanged. Any other value gets
				// 0.05 added: 12 stays "12%" and 13 is shown as 13.05.
				if(fRankPercent%2 == 0 || fRankPercent%3 == 0 || fRankPercent%5 == 0 || fRankPercent%7 == 0)
				{
					//intege가 되는경우
					m_lblMyRankPercent.text = fRankPercent+"%";
				}
				else
				{
					//float면 +0.05
					m_lblMyRankPercent.text = (fRankPercent + 0.05f)+"%";
				}

				m_lblBattleScore.text		= cRankSeason.score + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_mine");
				m_lblBattlRecord.text		= cRankSeason.rateWin + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("winning") + cRankSeason.rateLose + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("lose");

				// A zero total is replaced by 1, so a player with no games shows 0%. Seven wins
				// and three losses give "70%". Two wins and one loss give "66.7%" under the "0.#"
				// format.
				float nWin = cRankSeason.rateWin + cRankSeason.rateLose;
				if(nWin == 0f) nWin = 1f;
				float fwinningRate = (cRankSeason.rateWin / nWin)*100f;
				m_lblWinningRate.text 	 = fwinningRate.ToString("0.#") + "%";

				m_lblWinningStreak.text	 = cRankSeason.successive + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Consecutivewins");
			}
			else
			{
				m_lblMyRank.text 			= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non");
				m_lblMyRankPercent.text 	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non");
				m_lblBattleScore.text 		= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_mine");
				
				m_lblBattlRecord.text 		= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("winning")+ 
												  0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("lose");
				
				m_lblWinningRate.text 		= "0%";
				m_lblWinningStreak.text 	= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Consecutivewins");
			}
		}
	}
	
	public void OnClickCurrentSeasonInfo()
	{
		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("EffSound133",true);
		OnCurrentSeasonInfo();
	}
	//---------------------------------
	public void OnCurrentSeasonInfo()
	{
		if(m_IsCurrentSeasonInfo==true)
		{
			return;
		}
		m_IsCurrentSeasonInfo = true;

		if(m_cArenaInfo!=null)
		{
			if(m_cArenaInfo.myRank == -1)
			{
				m_lblMyRank.text 			= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non");
				m_lblMyRankPercent.text 	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non");
				m_lblBattleScore.text 		= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_mine");
				
				m_lblBattlRecord.text 		= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("winning")+ 
					                              0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("lose");
				
				m_lblWinningRate.text 		= "0%";
				m_lblWinningStreak.text 	= 0 + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Consecutivewins");
			}
			else
			{
				int nMyRank			= m_cArenaInfo.myRank + 1;
				float fRankPercent	= (nMyRank/(float)m_cArenaInfo.entryCount)*100;						// 나누기할때
				if(fRankPercent%2 == 0 || fRankPercent%3 == 0 || fRankPercent%5 == 0 || fRankPercent%7 == 0)
				{
					//intege가 되는경우
					m_lblMyRankPercent.text	= fRankPercent+"%";
				}
				else
				{
					//float면 +0.05
					m_lblMyRankPercent.text	= (fRankPercent + 0.05f)+"%";
				}
				m_lblMyRank.text 			= nMyRank + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("inthemiddlee");
				m_lblBattleScore.text 		= m_cArenaInfo.score + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_mine");
				
				//-1일경우 0으로 표시하겠다.
				if(m_cArenaInfo.rateWin == -1)
				{
					m_cArenaInfo.rateWin = 0;
				}
				if(m_cArenaInfo.rateLose == -1)
				{
					m_cArenaInfo.rateLose = 0;
				}

				m_lblBattlRecord.text		= m_cArenaInfo.rateWin + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("winning") + m_cArenaInfo.rateLose + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("lose");
				
				float nWin = m_cArenaInfo.rateWin + m_cArenaInfo.rateLose;
				if(nWin == 0f) nWin = 1f; 
				float fwinningRate = (m_cArenaInfo.rateWin / nWin)*100f;
				m_lblWinningRate.text 	 = fwinningRate.ToString("0.#") + "%";
				
				m_lblWinningStreak.text	 = m_cArenaInfo.successive + MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Consecutivewins");
			}
			
			
			// The season start and end are parsed only here, so the countdown in Update reflects
			// the season data as it was when this view was last entered.
			RankSeason cSeasonTime		= UserInfo.getInstance().m_cArenaInfo.season;
			if(cSeasonTime != null)
			{
				dtStart		= Common.Util.GetDateTime(cSeasonTime.startDate);
				dtEnd		= Common.Util.GetDateTime(cSeasonTime.endDate);
			}
			else
			{
				m_sprProgressbar.width	= 0;
				m_PVPInitTime.text		= string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_time"),MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non"));
			}
		}
	}

	////////////////////////////////////////////////////////////////
	//---------------------------------
	private void OnAdvice()
	{
		ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup(AdviceManager.eAdviceContentsType.ARENA_RANKING,AdviceManager.eAdviceSubType.RANKING);
	}

	/// <summary>
	/// Pages the MyRank tab when a drag ends past either end of the list. Above the top, it fetches
	/// the nine ranks before the first loaded one. Past the bottom threshold, it fetches ranks
	/// after the last loaded one. Paging stops at rank 1, at the end of the ladder, at
	/// MAX_RANK_LIST rows, or about 50 rows from the player.
	/// </summary>
	private void DragFinished()
	{
		if(!listUpdate)
			return;

		if(m_eTabUI == eTabUI.MyRank)
		{
			if(m_cUIScrollView.panel.clipOffset.y > 0)
			{
				isDownScroll = true;

				if(myRankTabTopRank <= 0)
					return;

				if(m_nCrnRankCount >= MAX_RANK_LIST)
					return;

				if(m_nMyRankIdx >= 50)
					return;

				// The zero-based start of nine rows above the first loaded rank: a first rank of
				// 36 gives offset 26, which fetches ranks 27 to 35.
				m_nOffset = (m_MyRankList[0].rank - PRELOAD_PREFAB_COUNT) - 1;
				if(m_nOffset < m_cArenaInfo.myRank - MAX_RANK_LIST)
				{
					m_nOffset = m_cArenaInfo.myRank - MAX_RANK_LIST;
				}
				// Near the top, the request shrinks rather than going below rank 1. A first rank
				// of 5 gives offset -5, so with 9 rows loaded it asks for 4 rows from offset 0.
				if(m_nOffset < 0)
				{
					m_nNextRequestCount = m_nCrnRankCount + m_nOffset;
					m_nOffset = 0;
				}
				myRankTabTopRank = m_nOffset;

				listUpdate = false;

				SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaRankingListReq",SuccessArenaRankingList);
				SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaRankingListReq",m_nOffset,m_nNextRequestCount);
			}
			else if(m_cUIScrollView.panel.clipOffset.y < -m_nCrnRankCount * m_cUIWrapContent.itemSize - 640 + 1236)
			{
				isDownScroll = false;
                
                if(m_nCrnRankCount >= m_cArenaInfo.entryCount)
					return;

                if(m_nCrnRankCount >= MAX_RANK_LIST)
					return;

				if(m_nCrnRankCount - m_nMyRankIdx >= 50)
					return;

				// The last loaded 1-based rank equals the zero-based offset of the next row, so no
				// adjustment is needed.
				m_nOffset = (m_MyRankList[m_MyRankList.Count - 1].rank);
				int nDiffCount = m_nOffset + PRELOAD_PREFAB_COUNT;
				// Near the end of the ladder, only the remaining entries are requested: last rank
				// 45 of 50 asks for 5.
				if(nDiffCount > m_cArenaInfo.entryCount)
				{
					nDiffCount = m_cArenaInfo.entryCount - m_nOffset;
					if(nDiffCount <= 0)
					{
						return;
					}

					m_nNextRequestCount = nDiffCount;
				}
				else if(nDiffCount > m_MyRankList[m_nMyRankIdx].rank + 49)
				{
					// Otherwise the request is trimmed to stay within 49 rows below the player.
					// With the player at rank 10 and the last rank at 55, the end would be 64,
					// which is beyond 59, so 5 rows are requested.
					m_nNextRequestCount = nDiffCount - (m_MyRankList[m_nMyRankIdx].rank + 49);
				}
				
				listUpdate = false;
                
                SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("ArenaRankingListReq",SuccessArenaRankingList);
                SingletonTemplate<NetworkInstance>.Instance.sendPacket("ArenaRankingListReq",m_nOffset,m_nNextRequestCount);
			}
		}
	}

	/// <summary>
	/// The wrap content is stepped here every frame while it is active. The countdown runs only
	/// while current-season stats are shown, season data exists and the season has not ended.
	/// </summary>
	void Update()
	{
		if(m_cUIWrapContent != null)
		{
			if(m_cUIWrapContent.gameObject.activeSelf)
				m_cUIWrapContent.WrapContent();
		}

		//-----------------------------
		if(m_IsCurrentSeasonInfo==false)
		{
			return;
		}

		RankSeason cSeasonTime		= UserInfo.getInstance().m_cArenaInfo.season;
		if(cSeasonTime==null)
		{
			return;
		}

		DateTime curTime = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
		if(DateTime.Compare(dtEnd,curTime) <= 0)
		{
			return;
		}

		TimeSpan  totalTs	= dtEnd - dtStart;
		TimeSpan ts			= dtEnd - curTime;

		if(ts.Ticks > 0)
		{
			// The bar width is the remaining share of the season times 100, capped at
			// MAX_GAUGE_WIDTH. With 4 of 10 days left, the width is 40.
			m_sprProgressbar.width = (int)Mathf.Min(((float)ts.TotalMilliseconds / (float)totalTs.TotalMilliseconds) * 100, MAX_GAUGE_WIDTH);

			m_PVPInitTime.text 		= string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_Timer"),ts.Days,ts.Hours,ts.Minutes);
		}
		else
		{
			m_PVPInitTime.text		= string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("season_time"),MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("non"));
		}
	}
    /// <summary>
    /// Each inspector reference is passed by ref to Common.Util.Del.
    /// </summary>
    public override void OnDestroy()
    {
		Common.Util.Del(ref m_localBtnRewardReceive);
		Common.Util.Del(ref m_cUIArenaRecordPopup);
		Common.Util.Del(ref m_MyHeroGrid);
		Common.Util.Del(ref m_gObjMyHeroSlot);
		Common.Util.Del(ref myHeroSloInfos);
		Common.Util.Del(ref m_OtherHeroGrid);
		Common.Util.Del(ref m_gObjOtherHeroSlot);
		Common.Util.Del(ref m_lbItemScore);
		Common.Util.Del(ref m_BtnRefresh);
		Common.Util.Del(ref m_lblMyRank);
		Common.Util.Del(ref m_lblMyRankPercent);
		Common.Util.Del(ref m_lblBattleScore);
		Common.Util.Del(ref m_lblBattlRecord);
		Common.Util.Del(ref m_lblWinningRate);
		Common.Util.Del(ref m_lblWinningStreak);
		Common.Util.Del(ref m_PVPInitTime);
		Common.Util.Del(ref m_gObjrankSlotDummty);
		Common.Util.Del(ref m_cUIScrollView);
		Common.Util.Del(ref m_cUIWrapContent);
		Common.Util.Del(ref m_cUIArenaBattleReady);
		Common.Util.Del(ref m_gObjArenaRankingUI);
		Common.Util.Del(ref m_btnReceiveReward);
		Common.Util.Del(ref m_cUIOneButtonInstance);
		Common.Util.Del(ref m_myRankTabBtn);
    }
    // 초기화 해준다.
	private void ResetPosition()
	{
		m_cUIScrollView.ResetPosition();
	}
	
	#region Private utility methods

	/// <summary>
	/// Turns a child's local position into a row index along the scroll axis by dividing by
	/// itemSize and rounding. A vertical list placing a child at y -300 with itemSize 100 gives row
	/// -3. Custom movement uses x when its x component is non-zero and y otherwise.
	/// </summary>
	int RealIndex(Transform item)
	{
		int realIndex = 0;
		if (m_cUIScrollView.movement == UIScrollView.Movement.Custom)
		{
			if (m_cUIScrollView.customMovement.x != 0f)
				realIndex = Mathf.RoundToInt(item.localPosition.x / m_cUIWrapContent.itemSize);
			else if (m_cUIScrollView.customMovement.y != 0f)
				realIndex = Mathf.RoundToInt(item.localPosition.y / m_cUIWrapContent.itemSize);
		}
		else realIndex = Mathf.RoundToInt(m_cUIScrollView.movement == UIScrollView.Movement.Vertical ? item.localPosition.y / m_cUIWrapContent.itemSize : item.localPosition.x / m_cUIWrapContent.itemSize);
		return realIndex;
	}
	//-------------------------------
	#endregion
}
