/*
 * Builds and drives an achievement screen with three tabs: challenge assignments, achievements and
 * daily missions. Awake fills one list per category from AchievementManager, keeping entries that
 * exist, are enabled and whose account-level limit the user meets, and UpdateData rebuilds one
 * list the same way. CheckCanReward counts claimable entries into the tab badges and records in
 * m_eContainRewardTapType which tabs hold a claimable non-summon-ticket reward; Open uses that set
 * to pick the starting tab, and Sort uses it to show the claim-all button. Claiming everything
 * runs as a chain: OnAllRecvReward checks a cash ceiling, a server time reply leads to
 * RecvServerTime sending the claim, and RecvAchieveAllReward marks entries done, logs them, shows
 * the rewards and refreshes the lists, counts and slots.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIAchievement : UIBaseInstance
{
	public UIAchievementTab		m_cAchievementTab			= null;
	public UnityEngine.GameObject m_ObjAchievementSlot		= null;
	public UIScrollView			m_cScrollView				= null;
	/// <summary>
	/// Maps a scroll item's name to the item. Sort sets the name to the item's row index in its
	/// sorted list. DeleteSlotList destroys and clears these entries before each rebuild.
	/// </summary>
	Dictionary<string, GameObject> m_dicSlots				= null;
	/// <summary>
	/// Visible only while the current tab is in m_eContainRewardTapType.
	/// </summary>
	public GameObject			m_gObjAllRecvBtn			= null;

	/// <summary>
	/// Sort picks one of these lists by tab: weekly holds CHALLENGE_ASSIGNMENT entries, straight
	/// holds ACHIEVEMENT entries and daily holds DAILY_MISSION entries.
	/// </summary>
	List< AchievementData >		m_WeeklyList				= new List< AchievementData >();
	List< AchievementData >		m_StraightList				= new List< AchievementData >();
	List< AchievementData >		m_DailyList					= new List< AchievementData >();

	/// <summary>
	/// Counts of entries that are reward-ready but not completed. The Check methods recompute them
	/// and pass them to NewMarkCount for the tab badges.
	/// </summary>
	int							m_nCompleteCountDaily		= 0;
	int							m_nCompleteCountChallenge	= 0;
	int							m_nCompleteCountAchievement = 0;
	/// <summary>
	/// Tabs holding at least one claimable entry whose reward type is not SUMMON_TICKET.
	/// CheckCanReward(ALL) clears and rebuilds the whole set, while each Check method redoes only
	/// its own tab.
	/// </summary>
	[HideInInspector]
	public List< eACHIEVEMENT_TYPE > m_eContainRewardTapType = new List< eACHIEVEMENT_TYPE >();

	public override void Awake ()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_ACHIEVEMENT;
		m_dicSlots = new Dictionary<string, GameObject> ();


		AchievementManager achievementManager = ManagerBase< AchievementManager >.getInstance();
		AchievementData achievementData = null;
		UserInfo userInfo = UserInfo.getInstance();
		// Each category uses the same filter: a key whose current data is null, disabled or above
		// the user's account level is skipped. For example, an entry with m_nLimitAccountLv 10 is
		// left out for a level 9 account and kept at level 10.
		List< string > achievementList = achievementManager.getAchievementKeyList( eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT );
		if( achievementList != null )
		{
            foreach (string key in achievementList)
			{
				achievementData = achievementManager.getCurAchievementData( key );
				if( achievementData == null )
					continue;
	
				if( achievementData.m_bIsEnable == false )
				{
					continue;
				}
			
				if( userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv )
				{
					continue;
				}
				
				m_WeeklyList.Add( achievementData );
			}
		}
		
		achievementList = achievementManager.getAchievementKeyList( eACHIEVEMENT_TYPE.ACHIEVEMENT );
		if( achievementList != null )
		{
            foreach (string key in achievementList)
			{
				achievementData = achievementManager.getCurAchievementData( key );
				if( achievementData == null )
					continue;
	
				if( achievementData.m_bIsEnable == false )
				{
					continue;
				}
			
				if( userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv )
				{
					continue;
				}
				
				m_StraightList.Add( achievementData );
			}
		}
		
		achievementList = achievementManager.getAchievementKeyList( eACHIEVEMENT_TYPE.DAILY_MISSION );
		if( achievementList != null )
		{
            foreach (string key in achievementList)
			{
				achievementData = achievementManager.getCurAchievementData( key );
				if( achievementData == null )
					continue;
	
				if( achievementData.m_bIsEnable == false )
				{
					continue;
				}
			
				if( userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv )
				{
					continue;
				}
				
				m_DailyList.Add( achievementData );
			}
		}		
		
		base.Awake();
	}
	
	public override void Open ()
	{
		base.Open();
	
		// Read before the tab choice. A daily-mission tab with rewards is preferred only when the
		// tab reports daily missions as active.
		bool bDaily = m_cAchievementTab.m_bActiveDailyMission;
		
		// Rebuilds the reward tab set from scratch, so the tab choice below sees the current
		// claimable state.
		CheckCanReward(eACHIEVEMENT_TYPE.ALL);
		
		// Tab priority: tutorial linking forces the challenge tab. Otherwise the first of daily,
		// challenge and achievement that holds a claimable reward wins. With no claimable reward,
		// the challenge tab is used.
		if(ManagerBase< AchievementManager >.getInstance().m_bAchieveTutorialLinking == true)
		{
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT;
		}
		else if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.DAILY_MISSION) && bDaily == true)
		{			
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.DAILY_MISSION;
		}
		else if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT) )
		{
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT;
		}
		else if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.ACHIEVEMENT) )
		{
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.ACHIEVEMENT;
		}
		else
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT;
		
		// These override the choice above. An active tutorial forces daily missions. Otherwise a
		// pending completed type from GlobalVariables is used once and reset to UNKNOWN, so later
		// opens fall back to the priority order.
		if (TutorialManager.Instance.ON_TUTORIAL)
		{	
			m_cAchievementTab.m_eTab = eACHIEVEMENT_TYPE.DAILY_MISSION;
		}
		else if( GlobalVariables.g_CompletedAchievementType != eACHIEVEMENT_TYPE.UNKNOWN )
		{
			m_cAchievementTab.m_eTab = GlobalVariables.g_CompletedAchievementType;
			GlobalVariables.g_CompletedAchievementType = eACHIEVEMENT_TYPE.UNKNOWN;
		}
		
		Sort( m_cAchievementTab.m_eTab );
		// The tab enum value minus one indexes m_TabList, so each tab's enum value must equal its
		// list position plus one.
		m_cAchievementTab.m_TabList[ (int)m_cAchievementTab.m_eTab - 1].Active = true;
	
		AchievementLogScreen(m_cAchievementTab.m_eTab);	
	}
	
	public override void Close ()
	{
		base.Close();
	}
	
	public override void OpenPreUI ()
	{
		// Outside tutorial flows, the previous UI is restored. When the screen was reached through
		// tutorial linking or during a tutorial, the top entry of the full-UI stack is popped, the
		// lobby is opened and the linking flag is cleared, so the next back press takes the normal
		// path.
		if( ManagerBase< AchievementManager >.getInstance().m_bAchieveTutorialLinking == false && 
			TutorialManager.Instance.ON_TUTORIAL == false )
		{
			UI_Manager.Instance.SerPrev();
		}
		else
		{
			if( GlobalVariables.g_FullUIOpenList.Count > 0 )
			{
				eUI_InstanceType eSysTemUII = GlobalVariables.g_FullUIOpenList.Pop();
			}
			UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_MAIN_LOBBY, false );
			ManagerBase< AchievementManager >.getInstance().m_bAchieveTutorialLinking = false;
		}
	}

	/// <summary>
	/// Re-reads one tab's list with the same filter as Awake. The list is cleared only when the
	/// manager returns a key list, so a null key list keeps the old entries. Types other than the
	/// three tabs, such as ALL, change nothing.
	/// </summary>
	public void UpdateData( eACHIEVEMENT_TYPE _eType )
	{
		UserInfo userInfo = UserInfo.getInstance();
		AchievementManager achievementManager = ManagerBase<AchievementManager>.getInstance ();
		List<string> achievementList;
		AchievementData achievementData;
		switch (_eType) 
		{
			case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
			{
				achievementList = achievementManager.getAchievementKeyList (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT);
				if( achievementList != null )
				{
					m_WeeklyList.Clear();
                    foreach (string key in achievementList)
                    {
                        achievementData = achievementManager.getCurAchievementData(key);
						
                        if (achievementData == null)
                            continue;

                        if (achievementData.m_bIsEnable == false)
                        {
                            continue;
                        }
						
                        if (userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv)
                        {
                            continue;
                        }
						
                        m_WeeklyList.Add(achievementData);
                    }
				}
			}
			break;

			case eACHIEVEMENT_TYPE.ACHIEVEMENT:
			{
				achievementList = achievementManager.getAchievementKeyList(eACHIEVEMENT_TYPE.ACHIEVEMENT);
				if (achievementList != null)
				{
					m_StraightList.Clear();
                    foreach (string key in achievementList)
                    {
                        achievementData = achievementManager.getCurAchievementData(key);
						
                        if (achievementData == null)
                            continue;

                        if (achievementData.m_bIsEnable == false)
                        {
                            continue;
                        }
						
                        if (userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv)
                        {
                            continue;
                        }
						
                        m_StraightList.Add(achievementData);
                    }
				}
			}
			break;	
			
			case eACHIEVEMENT_TYPE.DAILY_MISSION:
			{
				achievementList = achievementManager.getAchievementKeyList(eACHIEVEMENT_TYPE.DAILY_MISSION);
				if (achievementList != null)
				{
					m_DailyList.Clear();
                    foreach (string key in achievementList)
                    {
                        achievementData = achievementManager.getCurAchievementData(key);
						
                        if (achievementData == null)
                            continue;

                        if (achievementData.m_bIsEnable == false)
                        {
                            continue;
                        }
						
                        if (userInfo.m_cAccountInfo.level < achievementData.m_nLimitAccountLv)
                        {
                            continue;
                        }
						
                        m_DailyList.Add(achievementData);
                    }
				}
			}
			break;					
		}
	}
	
	/// <summary>
	/// Destroys every tracked slot object immediately and empties the dictionary. If the dictionary
	/// is null, it is created instead and nothing is destroyed.
	/// </summary>
	void DeleteSlotList()
	{
		if( m_dicSlots == null )
		{
			m_dicSlots = new Dictionary<string, GameObject>();
			return;
		}

        foreach (KeyValuePair<string, GameObject> pair in m_dicSlots)
		{
			GameObject.DestroyImmediate( pair.Value );
		}
		
		m_dicSlots.Clear();
	}
	
	public void Sort( eACHIEVEMENT_TYPE _eTab )
	{
		List<AchievementData> AchieveList = new List<AchievementData>();
		List<AchievementData> AttachAchieveList = new List<AchievementData>();
		
		// The button shows only if the last CheckCanReward found a claimable, non-summon-ticket
		// reward in this tab.
		m_gObjAllRecvBtn.SetActive( m_eContainRewardTapType.Contains( _eTab ) );
		
		switch( ( eACHIEVEMENT_TYPE) _eTab )
		{
			case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
			{
				AchieveList = m_WeeklyList;
			}
			break;	
			
			case eACHIEVEMENT_TYPE.ACHIEVEMENT	:
			{
				AchieveList = m_StraightList;
			}
			break;	
			
			case eACHIEVEMENT_TYPE.DAILY_MISSION	:
			{
				AchieveList = m_DailyList;
			}
			break;

			// Returns before the slots are destroyed, so for other types only the button
			// visibility changes.
			default:
				return;
		}
		
		DeleteSlotList();
				
		// Three passes keep list order within each group: reward-ready entries first, then entries
		// neither ready nor completed, then completed ones. For example, A (ready), B (in
		// progress), C (completed) and D (ready) come out as A, D, B, C.
		for( int i = 0; i < AchieveList.Count; ++i )
		{
			if(AchieveList[i].m_bIsRewardEnable == true)
			{
				AttachAchieveList.Add(AchieveList[i]);
			}
		}
		
		for( int i = 0; i < AchieveList.Count; ++i )
		{
			if(AchieveList[i].m_bIsRewardEnable == false)
			{
				if(AchieveList[i].m_bIsCompleted == false)
				{
					AttachAchieveList.Add(AchieveList[i]);
				}
			}
		}
		
		for( int i = 0; i < AchieveList.Count; ++i )
		{
			if(AchieveList[i].m_bIsCompleted == true)
			{
				AttachAchieveList.Add(AchieveList[i]);
			}
		}
		
		// During a tutorial, the entry with UID 126 is moved to the front if it is found and not
		// completed. The loop stops at the first match either way.
		int replacementAchieve = 126;
		
		if( TutorialManager.Instance.ON_TUTORIAL == true )
		{
			for( int i = 0; i < AttachAchieveList.Count; ++i )
			{	
				AchievementData ad = AttachAchieveList[i];
				if( ad.m_nUID == replacementAchieve )
				{
					if( ad.m_bIsCompleted == false )
					{
						AttachAchieveList.RemoveAt( i );
						AttachAchieveList.Insert( 0, ad );
					}
					break;
				}
			}	
		}		
		
		// Items are filled only when the scroll view is a UIExScrollView. The callback receives an
		// item and its row index.
		UIExScrollView asdf = m_cScrollView as UIExScrollView;
		if (asdf != null)
		{
			asdf.Init (AttachAchieveList.Count, (item, index) => 
			          {
						// The loop walks the whole list and acts only where count equals index, so
						// the item gets AttachAchieveList[index]. Its name becomes the index
						// string and serves as its m_dicSlots key, replacing any earlier object
						// under that index.
						int count = 0;
						for (int i = 0; i < AttachAchieveList.Count; ++i)
						{
							if (count == index)
							{
								GameObject slotObj = item.Target;
								slotObj.name = i.ToString ();
								if (!m_dicSlots.ContainsKey (slotObj.name))
									m_dicSlots.Add (slotObj.name, item.Target);
								else
									m_dicSlots [slotObj.name] = item.Target;
								AchievementListSlot slot = slotObj.GetComponent<AchievementListSlot> ();
								slotObj.SetActive (true);
								slot.m_Data = AttachAchieveList [i];
								slot.Reset ();
							}
							++count;
						}
						
			});
		}
		
		// The scroll position resets and the tab is stored after filling. RecvServerTime and
		// RecvAchieveAllReward later read m_eTab back.
		m_cScrollView.ResetPosition();
		m_cAchievementTab.m_eTab = _eTab;
	}
	
	/// <summary>
	/// Drops the challenge tab from the reward set, then recounts. Each weekly entry that is
	/// reward-ready and not completed adds one to the badge, and the tab is re-added once if any
	/// such entry has a reward type other than SUMMON_TICKET. For example, two ready entries that
	/// both give summon tickets give a badge of 2 but leave the tab out, so Open won't prefer it
	/// and Sort hides claim-all.
	/// </summary>
	void CheckChallenge()
	{
		if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT) == true)
		{
			if (m_eContainRewardTapType.Remove (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT) == true)
			{
			}
		}
		
		m_nCompleteCountChallenge = 0;
		for (int i=0; i < m_WeeklyList.Count; ++i)
		{
			if (m_WeeklyList [i].m_bIsCompleted == false) 
			{
				if (m_WeeklyList [i].m_bIsRewardEnable == true)
				{
					m_nCompleteCountChallenge++;
					if (m_WeeklyList [i].m_eRewardType != COMMONTYPE.eREWARDTYPE.SUMMON_TICKET) 
					{
						if (!m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT)) {
							m_eContainRewardTapType.Add (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT);
						}
					}
				}
			}
		}		
		m_cAchievementTab.NewMarkCount( eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, m_nCompleteCountChallenge );
	}
	
	/// <summary>
	/// Same recount as CheckChallenge, over the achievement list.
	/// </summary>
	void CheckAchievement()
	{
		if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.ACHIEVEMENT) == true) 
		{
			if( m_eContainRewardTapType.Remove( eACHIEVEMENT_TYPE.ACHIEVEMENT ) == true )
			{
			}
		}

		m_nCompleteCountAchievement = 0;		
		for( int i = 0; i < m_StraightList.Count; ++i )
		{
			if( m_StraightList[ i ].m_bIsCompleted == false )
			{
				if( m_StraightList[ i ].m_bIsRewardEnable == true )
				{
					m_nCompleteCountAchievement++;
					if( m_StraightList[ i ].m_eRewardType != COMMONTYPE.eREWARDTYPE.SUMMON_TICKET )
					{
						if( !m_eContainRewardTapType.Contains( eACHIEVEMENT_TYPE.ACHIEVEMENT ) )
						{
							m_eContainRewardTapType.Add( eACHIEVEMENT_TYPE.ACHIEVEMENT );
						}
					}	
				}
			}
		}	
		m_cAchievementTab.NewMarkCount( eACHIEVEMENT_TYPE.ACHIEVEMENT, m_nCompleteCountAchievement );
	}
	
	/// <summary>
	/// Same recount as CheckChallenge, over the daily mission list.
	/// </summary>
	void CheckDaily()
	{
		if (m_eContainRewardTapType.Contains (eACHIEVEMENT_TYPE.DAILY_MISSION) == true) 
		{
			if( m_eContainRewardTapType.Remove( eACHIEVEMENT_TYPE.DAILY_MISSION ) == true )
			{
			}
		}

		m_nCompleteCountDaily = 0;
		for( int i = 0; i < m_DailyList.Count; ++i )
		{
			if( m_DailyList[ i ].m_bIsCompleted == false )
			{
				if( m_DailyList[ i ].m_bIsRewardEnable == true )
				{
					m_nCompleteCountDaily++;
					if( m_DailyList[ i ].m_eRewardType != COMMONTYPE.eREWARDTYPE.SUMMON_TICKET )
					{
						if( !m_eContainRewardTapType.Contains( eACHIEVEMENT_TYPE.DAILY_MISSION ) )
						{
							m_eContainRewardTapType.Add( eACHIEVEMENT_TYPE.DAILY_MISSION );
						}
					}
				}
			}
		}		
		m_cAchievementTab.NewMarkCount( eACHIEVEMENT_TYPE.DAILY_MISSION, m_nCompleteCountDaily );
	}
	
	/// <summary>
	/// Only ALL clears the whole set. A single type recomputes just its own set entry and badge,
	/// leaving the other tabs as they were. Types outside the four cases do nothing.
	/// </summary>
	public void CheckCanReward( eACHIEVEMENT_TYPE _eType = eACHIEVEMENT_TYPE.ALL )
	{
		if( m_eContainRewardTapType == null )
		{
			m_eContainRewardTapType = new List< eACHIEVEMENT_TYPE >();
		}
		
		if( _eType == eACHIEVEMENT_TYPE.ALL )
        {
            m_eContainRewardTapType.Clear();
        }
		
		switch( _eType )
		{
		case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
			{
				CheckChallenge();
			}
			break;
		
		case eACHIEVEMENT_TYPE.ACHIEVEMENT:
			{
				CheckAchievement();
			}
			break;
		
		case eACHIEVEMENT_TYPE.DAILY_MISSION:
			{
				CheckDaily();
			}
			break;
		case eACHIEVEMENT_TYPE.ALL:
			{
				CheckChallenge();	
				CheckAchievement();
				CheckDaily();
			}
			break;
		}
	}

	/// <summary>
	/// Opens the common popup. A _type of 7 shows a gacha result for _code. Any other _type shows a
	/// reward popup with the data's name and contents, _type cast to a reward type, and _count.
	/// Nothing is shown if the common popup script is missing.
	/// </summary>
	public void OpenRewardPopup (AchievementData _cAchievementData, int _type, int _code, int _count)
	{
		UI_Manager.Instance.OpenView (eUI_InstanceType.EUI_POPUP_COMMON, false);
		UIPopup_Common popup = UI_Manager.Instance.GetUI_Script<UIPopup_Common> (eUI_InstanceType.EUI_POPUP_COMMON);

		if (popup == null) {
			return;
		}

		if (_type == 7) 
		{
			UIPopup_Gacha_Result gachaResult = (UIPopup_Gacha_Result)popup.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
			if (gachaResult != null) {
				gachaResult.SetGachaResult(_code, false, string.Empty);
			}
		}
		else 
		{
			UIPopup_Reward reward = (UIPopup_Reward)popup.ShowPopup (UIPopup_Common.ePopupType.PT_REWARD);
			if (reward != null) {
				reward.SetRewardInfo (_cAchievementData.m_strName, _cAchievementData.m_strContents, (COMMONTYPE.eREWARDTYPE)_type, _count, false);
			}
		}
	}
	
	/// <summary>
	/// Before claiming, adds each claimable, enabled CASH reward in the current tab to the user's
	/// cash. If an addition would pass 9999999, the loop stops and a one-button warning is shown
	/// instead of a request. For example, with 9999000 cash and rewards of 500 and 600, the first
	/// reaches 9999500, the second would reach 10000100, and the claim is refused.
	/// </summary>
	void OnAllRecvReward( GameObject _gObjsender )
	{
		bool bExceed = false;
		
		List< string > achievementList = ManagerBase< AchievementManager >.getInstance().getAchievementKeyList( m_cAchievementTab.m_eTab );
		if( achievementList != null )
		{
			int iCash = UserInfo.getInstance().m_cAccountInfo.cash;
			AchievementData achievementData = null;
			
			for( int i = 0; i < achievementList.Count; ++i )
			{
				achievementData = ManagerBase< AchievementManager >.getInstance().getCurAchievementData( achievementList[i] );
				if( achievementData == null )
					continue;
				
				if( achievementData.m_eRewardType != COMMONTYPE.eREWARDTYPE.CASH )
					continue;
				
				if( achievementData.m_bIsEnable == false )
					continue;
				
				if( achievementData.m_bIsRewardEnable == true && achievementData.m_bIsCompleted == false )
				{
					if( iCash + achievementData.m_nRewardCount <= 9999999 )
					{
						iCash += achievementData.m_nRewardCount;
					}
					else
					{
						bExceed = true;
						break;
					}
				}
			}
		}
		
		if( bExceed == true )
		{
			UIPopup_Default defaultPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
				MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( 71146 ),
					true, "", true, true, false, "data = " + "0000000098003300", true );
		}
		else
		{
			// Otherwise the server time is requested first. RecvServerTime is registered as its
			// success handler before the send.
			SingletonTemplate< NetworkInstance >.Instance.setSuccessDelegate( 
			"SERVER_TIME_PACKET", new BaseDelegate.delegateFunc( RecvServerTime ) );
			SingletonTemplate< NetworkInstance >.Instance.sendPacket( "SERVER_TIME_PACKET", new object[ 0 ] );
		}
	}

	/// <summary>
	/// On the daily tab, if the manager reports that achievement info needs a refresh, the list is
	/// re-requested and the claim is not sent. Otherwise the claim request goes out with the
	/// current tab's enum value as its only argument, after RecvAchieveAllReward is registered for
	/// the reply.
	/// </summary>
	void RecvServerTime( params object[] _arglist )
	{
		if( m_cAchievementTab.m_eTab == eACHIEVEMENT_TYPE.DAILY_MISSION &&
			ManagerBase< AchievementManager >.getInstance().IsNeedRefreshAchievementInfo() )
		{
			ManagerBase< AchievementManager >.getInstance().RequestListAndRefresh( new object[ 0 ] );
			return;
		}

		SingletonTemplate< NetworkInstance >.Instance.setSuccessDelegate( 
		"IS_PacketHandler/RecvAchieveAllReward", new BaseDelegate.delegateFunc( RecvAchieveAllReward ) );

		object[] args = new object[ 1 ];
		args[ 0 ] = (int) m_cAchievementTab.m_eTab;
		SingletonTemplate< NetworkInstance >.Instance.sendPacket( "IS_PacketHandler/RecvAchieveAllReward", args );
	}
	
	void RecvAchieveAllReward( params object[] _arglist )
	{	
		// A null or empty reply returns early and re-requests the list on the daily tab. The first
		// argument must be a List<int> of UIDs; anything else returns with no change.
		if( _arglist == null || _arglist.Length <= 0 || _arglist[ 0 ] == null )
		{
			if( m_cAchievementTab.m_eTab == eACHIEVEMENT_TYPE.DAILY_MISSION )
			{
				ManagerBase< AchievementManager >.getInstance().RequestListAndRefresh( new object[ 0 ] );
			}
			return;
		}
		
		List< int > rewardList = _arglist[ 0 ] as List< int >;
		if( rewardList == null )
			return;
		
		StringBuilder sbGold		= new StringBuilder();
		StringBuilder sbCash		= new StringBuilder();
		StringBuilder sbAction		= new StringBuilder();
		
		int iLogGold 		= 0;
		int iLogCash 		= 0;
		int iLogAction	 	= 0;
		int rewardAction	= 0;
		
		Dictionary< COMMONTYPE.eREWARDTYPE, int > dicAllReward = new Dictionary< COMMONTYPE.eREWARDTYPE, int >();
		
		AchievementData achievementData = null;
		// Each UID found is marked completed and no longer reward-ready. Gold, cash and action
		// amounts are summed with their UIDs joined by commas for logging, and every reward type
		// is totalled for the popup. For example, UIDs 5 (gold 100) and 8 (gold 50) give iLogGold
		// 150 and sbGold "5,8,".
		for( int i = 0; i < rewardList.Count; ++i )
		{
			achievementData = ManagerBase< AchievementManager >.getInstance().getAchievementData( rewardList[i] );
			if( achievementData == null )
				continue;

			if( achievementData.m_eRewardType == COMMONTYPE.eREWARDTYPE.GOLD )
			{
				iLogGold 			+= achievementData.m_nRewardCount;
				
				sbGold.Append( achievementData.m_nUID ).Append( "," );
			}
			else if( achievementData.m_eRewardType == COMMONTYPE.eREWARDTYPE.CASH )
			{
				iLogCash 			+= achievementData.m_nRewardCount;
				
				sbCash.Append( achievementData.m_nUID ).Append( "," );
			}
			else if( achievementData.m_eRewardType == COMMONTYPE.eREWARDTYPE.ACTION )
			{
				iLogAction 			+= achievementData.m_nRewardCount;
				
				sbAction.Append( achievementData.m_nUID ).Append( "," );
			}

			achievementData.m_bIsCompleted = true;
			achievementData.m_bIsRewardEnable = false;
			
			// Each claimed daily mission counts once toward rewardAction.
			if( achievementData.m_eType == eACHIEVEMENT_TYPE.DAILY_MISSION )
				rewardAction ++;
			
			if( dicAllReward.ContainsKey( achievementData.m_eRewardType ) )
				dicAllReward[ achievementData.m_eRewardType ] += achievementData.m_nRewardCount;
			else
				dicAllReward.Add( achievementData.m_eRewardType, achievementData.m_nRewardCount );
			
			ManagerBase<AchievementManager>.getInstance().RefreshAfterReward (achievementData.m_nUID);
		}
		
		// A log is sent only when its total is positive, tagged 1, 2 and 3 for gold, cash and
		// action.
		if( iLogGold > 0 )
		{
			SendLog.SL_Mission( sbGold.ToString(), 1, 0, iLogGold, null);
		}
		
		if( iLogCash > 0 )
		{
			SendLog.SL_Mission( sbCash.ToString(), 2, 0, iLogCash, null);
		}
			
		if( iLogAction > 0 )
		{
			SendLog.SL_Mission( sbAction.ToString(), 3, 0, iLogAction , null);
		}
		
		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON, false );
		UIPopup_Common popup = UI_Manager.Instance.GetUI_Script< UIPopup_Common >( eUI_InstanceType.EUI_POPUP_COMMON );

		if( popup != null )
		{
			UIPopup_Reward reward = ( UIPopup_Reward )popup.ShowPopup( UIPopup_Common.ePopupType.PT_REWARD );
			if( reward != null )
			{
				reward.SetRewardInfo( MultiTypeBaseListManager< StringsManager >.getInstance().getStrings( 71003 ), 
					dicAllReward, true );
			}
		}
		
		// Order matters: the tab's list is rebuilt from the manager, then the badge and reward set
		// are recomputed from that list, then Sort rebuilds the slots and the claim-all button
		// from both.
		UpdateData( m_cAchievementTab.m_eTab );
		CheckCanReward( m_cAchievementTab.m_eTab );
		Sort( m_cAchievementTab.m_eTab );
		
		// The number of claimed daily missions feeds back into achievement tracking before
		// AchieveIncrease runs.
		if( rewardAction > 0 )
		{
			ManagerBase< AchievementManager >.getInstance().AddAchieveUpdateList( eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.ACHIEVEMENT_COUNT, 1, rewardAction );
		}
		ManagerBase< AchievementManager >.getInstance().AchieveIncrease( null );
	}
	
	/// <summary>
	/// Shows the help popup for the current tab. Other tab values show nothing.
	/// </summary>
	void OnAdvice()
	{
		switch( m_cAchievementTab.m_eTab )
		{
			case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
			{
				ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.ACHIEVEMENT, AdviceManager.eAdviceSubType.CHALLENGE_ASSIGNMENT );
			}
			break;

			case eACHIEVEMENT_TYPE.ACHIEVEMENT:
			{
				ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.ACHIEVEMENT, AdviceManager.eAdviceSubType.ACHIEVEMENT );
			}
			break;			
				
			case eACHIEVEMENT_TYPE.DAILY_MISSION:
			{
				ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.DAILY_MISSION, AdviceManager.eAdviceSubType.NONE );
			}
			break;						
        }
    }

    /// <summary>
    /// Logs a screen name that matches the tab. Other types log nothing.
    /// </summary>
    public void AchievementLogScreen ( eACHIEVEMENT_TYPE _eType )
    {
        switch (_eType)
        {
            case eACHIEVEMENT_TYPE.DAILY_MISSION:
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("DAILY_MISSION");
                break;
            case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("CHALLENGE_ASSIGNMENT");
                break;
            case eACHIEVEMENT_TYPE.ACHIEVEMENT:
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("ACHIEVEMENT");
                break;
        }
    }

	/// <summary>
	/// Releases the scene references, lists and slot dictionary through Util.Del before base
	/// cleanup. The reward tab list is cleared and nulled here, and CheckCanReward recreates it if
	/// called while it is null.
	/// </summary>
	public override void OnDestroy()
	{
		Util.Del< UIAchievementTab > ( ref m_cAchievementTab );
		Util.Del< GameObject >( ref m_ObjAchievementSlot );
		Util.Del< UIScrollView >( ref m_cScrollView );
		Util.Del< GameObject >( ref m_gObjAllRecvBtn );

		Util.Del<AchievementData> ( ref m_WeeklyList );
		Util.Del<AchievementData> ( ref m_StraightList );
		Util.Del<AchievementData> ( ref m_DailyList );

		Util.Del< string, GameObject >( ref m_dicSlots );

		m_eContainRewardTapType.Clear();
		m_eContainRewardTapType = null;
		
		base.OnDestroy();
	}
}
