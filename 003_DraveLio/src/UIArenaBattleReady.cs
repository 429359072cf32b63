/*
 * Runs the arena battle-ready screen. Init builds five hero slots and three opponent slots once,
 * and Open shows the screen, fills in the player's score and level, and lays out the stored
 * opponents. SetAccountList splits the server's matching lists per user into
 * ArenaMatchingInfoManager, and SetOtherHero() reads that manager back into the opponent slots.
 * Refresh handles the reply to the request OnRefresh sends: it rebuilds both and starts a
 * 15-second cooldown that the CoolTime coroutine counts down on the refresh button. m_fCoolSec and
 * m_fLastTime carry that cooldown across disable and enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

public class UIArenaBattleReady : MonoBehaviour
{
	/// <summary>
	/// Caps both the opponent slots built in Init and how many accounts SetAccountList turns into
	/// matching entries.
	/// </summary>
	const int								MAX_OTHER_COUNT	= 3;

	public UILabel							m_localNoMatchList;

	// My Info
	public UILabel							m_lbItemScore;
	public UILabel							m_lbTeamLevel;

	public UILabel							m_lblRefreshTime;
		
	public UIGrid							m_MyHeroGrid;
	public GameObject						m_gObjMyHeroSlot;
	/// <summary>
	/// Five slots under m_MyHeroGrid; SetOtherHero(ArenaMatchingInfo) also writes opponent heroes
	/// into these same slots.
	/// </summary>
	ArenaHeroSlot[]							arrHeroSloInfos;

	public UIGrid							m_OtherHeroGrid;
	public GameObject						m_gObjOtherHeroSlot;	
	ArenaOtherHeroSlot[]					otherHeroSloInfos;
    
	public UIOneButtonInstance				m_BtnRefresh;

	public UISprite							m_sprBtnRefresh;

	UserInfo								m_cUserInfo		= UserInfo.getInstance ();
	GameObject								m_cachedGameObject;

	/// <summary>
	/// Seconds of refresh cooldown still left; SetAccountList sets it to 15 and CoolTime lowers it.
	/// </summary>
	float									m_fCoolSec;
	/// <summary>
	/// Real time when m_fCoolSec was last reduced or the screen was disabled, so each reduction
	/// subtracts only the time since then.
	/// </summary>
	float									m_fLastTime;

	/// <summary>
	/// Highlighted opponent slot, 0 to MAX_OTHER_COUNT - 1; Open and Refresh reset it to 0.
	/// </summary>
	int										m_nSelectedIdx;
	
	public bool IsOpen
	{
		// m_cachedGameObject is only assigned in Init, so this property, Open and Close all need
		// Init to have run first.
		get { return m_cachedGameObject.activeSelf; }
	}


	public bool m_bIsShowOtherDetailInfo = false;

	/**********************************************	
		Init
	**********************************************/
	public void				Init()
	{
		if( m_cachedGameObject == null)
			m_cachedGameObject		= gameObject;
				
		// My Hero
		arrHeroSloInfos				= new ArenaHeroSlot[ 5 ];
		// Prefabs are cloned here, while Open and Refresh only refill the slots; calling Init
		// again adds another set of clones under each grid.
		for( int i = 0; i < 5; i++ )
		{
			GameObject				cObjHeroSlot		= NGUITools.AddChild(m_MyHeroGrid.gameObject, m_gObjMyHeroSlot);
			arrHeroSloInfos[i]		= cObjHeroSlot.GetComponent<ArenaHeroSlot>();
			cObjHeroSlot.name		= i.ToString();
			cObjHeroSlot.SetActive( true );
			arrHeroSloInfos[i].Init();
		}
		// Asks the NGUI grid to lay out the new children on its next update.
		m_MyHeroGrid.repositionNow	= true;
		
		// Other Hero
		otherHeroSloInfos			= new ArenaOtherHeroSlot[ MAX_OTHER_COUNT ];
		for( int i = 0; i < MAX_OTHER_COUNT; i++ )
		{
			GameObject		cObjHeroSlot = NGUITools.AddChild( m_OtherHeroGrid.gameObject, m_gObjOtherHeroSlot );
			otherHeroSloInfos[i]		= cObjHeroSlot.GetComponent<ArenaOtherHeroSlot>();
			cObjHeroSlot.name			= i.ToString();
			cObjHeroSlot.SetActive( true );
			otherHeroSloInfos[i].Init();
		}		
		m_OtherHeroGrid.repositionNow	= true;	
	}

	/**********************************************	
		Opem / Close
	**********************************************/
	public void	Open()
	{
		// The highlight is cleared before the slots are refilled, and SetOtherHero() then
		// highlights slot 0.
		m_nSelectedIdx	= 0;
		for( int i = 0; i < MAX_OTHER_COUNT; i++ )
			otherHeroSloInfos[i].OffItemSelect();

		m_cachedGameObject.SetActive( true );

		// My hero
		SetMyHero();

		// Other hero
		SetOtherHero();

		//구글애널리틱스 사용자화면파악
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Arena_Battle_Ready");
	}

	public void Close()
	{
		m_cachedGameObject.SetActive( false );
	}

	/**********************************************	
		On/Off Hero Grid
	**********************************************/
	void	SetMyHero()
	{
		// Get Score
		int		nMyScore	= 0;
		// The score shown is the sum of GetBattlePower(true) over every inventory hero, e.g. 1200,
		// 900 and 750 show 2850; a null list leaves both labels unchanged.
		Dictionary<long, InvenHeroInfo>		_HeroList	= BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
		if( _HeroList == null )
			return;
		
		foreach( KeyValuePair<long, InvenHeroInfo> item in _HeroList )
		{
			nMyScore += item.Value.GetBattlePower( true );
		}
		
		m_lbItemScore.text		= string.Format( "{0}", nMyScore );


		m_lbTeamLevel.text		= string.Format( "{0}", UserInfo.getInstance().m_cAccountInfo.level );
	}
	
	void	OtherHeroDetailInfo()
	{
		m_bIsShowOtherDetailInfo	= true;
		// Flags that details are showing, then opens them for whichever opponent slot is selected.
		otherHeroSloInfos[m_nSelectedIdx].DetailInfo();	
	}

	/// <summary>
	/// Loads one opponent's heroes and items into the OtherHero managers and shows up to five of
	/// those heroes.
	/// </summary>
	public void SetOtherHero( ArenaMatchingInfo _info )
	{
		// 캐릭터 데이터
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer( ref _info.m_cCharList, _info.m_cAccount.nickName, false );
		// Opponent heroes and items go into the OtherHero managers before getList reads them back.
		// The opponent's lists are kept: its slot reads them again (SetData, OpenTeamManage).
		BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer( ref _info.m_cItemList, false );
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetMatchingInfo( _info );
			
		Dictionary<long, InvenHeroInfo>			_HeroList	= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList();
		if( _HeroList == null )
			return;
		
		int				nIdx = 0;
		foreach ( KeyValuePair<long, InvenHeroInfo>	item in _HeroList )
		{
			if( nIdx >= arrHeroSloInfos.Length )
				break;

			// Each slot is reset before use; a null hero leaves it reset without advancing nIdx,
			// so the next hero lands in the same slot.
			arrHeroSloInfos[nIdx].Init();
			if( item.Value == null)
				continue;

			arrHeroSloInfos[nIdx].SetData( item.Value );
			nIdx++;
		}

		// Slots past the last hero are reset, e.g. three heroes leave slots 3 and 4 empty.
		for( ; nIdx < arrHeroSloInfos.Length; nIdx++ )
			arrHeroSloInfos[nIdx].Init();
	}

	void	SetOtherHero()
	{
		// Reads what SetAccountList stored; only entries flagged IsArenaUser fill slots, in the
		// dictionary's enumeration order.
		Dictionary<long, ArenaMatchingInfo>		_MatchingList = ArenaMatchingInfoManager.getInstance().getList();

		ArenaMatchingInfo		cArenaMathcingInfo	= null;

		int nCnt = 0;
		foreach( KeyValuePair<long, ArenaMatchingInfo> item in _MatchingList )
		{
			if( true == item.Value.IsArenaUser )
			{
				// An entry with userSeq 0 or less still takes a slot but is passed null info.
				if( item.Value.userSeq > 0 )
					cArenaMathcingInfo	= item.Value;
				else
					cArenaMathcingInfo	= null;

				// The index is read before the increment, so slot i receives i, and nCnt ends as
				// the number of slots filled.
				otherHeroSloInfos[ nCnt ].SetData( this, cArenaMathcingInfo, nCnt++ );
				
				if( nCnt >= MAX_OTHER_COUNT )
					break;
			}
		}
		
		// Highlights the selected slot even if it was given null info.
		otherHeroSloInfos[m_nSelectedIdx].OnItemSelect();

		// Leftover slots get null info, each passed the filled count as its index.
		for( int i = nCnt; i < MAX_OTHER_COUNT; i++ )
			otherHeroSloInfos[i].SetData( this, null, nCnt );
	}
	
	public void		OnHeroSlotSelect( int nIdx )
    {
        m_nSelectedIdx		= nIdx;

        // Only the slot equal to nIdx is highlighted; an index outside 0 to 2 leaves all three
        // unhighlighted.
        for( int i = 0; i < (int)MAX_OTHER_COUNT; i++ )
        {
            if( i == m_nSelectedIdx )
                otherHeroSloInfos[i].OnItemSelect();

            else            
                otherHeroSloInfos[i].OffItemSelect();
        }        
    }

	/// <summary>
	/// Expects the matching reply as at least five positional lists: accounts, characters, items,
	/// scores, arena info; 'as' turns a wrong type into null.
	/// </summary>
	public void SetAccountList( params object[] _arglist)
	{
		// The cooldown restarts on every reply, null or not, before anything else is checked.
		m_fCoolSec					= 15f;

		m_localNoMatchList.enabled	= false;

		// 자료 형변환
		if ( _arglist == null)
			return;

		// A null reply has already returned without clearing, so earlier matchings stay; from here
		// the manager is rebuilt from scratch.
		ArenaMatchingInfoManager.getInstance().Clear();

		List<Account>			accountList	= _arglist[0] as List<Account>;
		List<Character>			characList	= _arglist[1] as List<Character>;
		List<Item>				itemList	= _arglist[2] as List<Item>;
		List<ArenaScore>		scoreList	= _arglist[3] as List<ArenaScore>;
		List<ArenaInfo>			infoList	= _arglist[4] as List<ArenaInfo>;

		// Without both accounts and characters nothing is added, the manager stays empty and the
		// no-match label is shown.
		if( accountList != null && characList != null )
		{
			ArenaMatchingInfo	cMatchingInfo	= null;

			for( int i = 0; i < MAX_OTHER_COUNT; i++ )
			{
				cMatchingInfo		= new ArenaMatchingInfo();
				cMatchingInfo.IsArenaUser	= true;

				// Only the first three accounts are used and a missing or null one is skipped,
				// e.g. two accounts give two entries.
				if( i >= accountList.Count || accountList[i] == null )
					continue;
			
				long	lUserSeq		= accountList[i].userSeq;

				int		nScore			= 0;
				if( scoreList != null )
				{
					// No break here, so if a user has several scores the last one wins; with none
					// the score stays 0.
					for( int j = 0; j < scoreList.Count; j++ )
					{
						if( scoreList[j].userSeq == lUserSeq )
						{
							nScore	= scoreList[j].score;
						}
					}
				}

				// 캐릭터
				List<Character>		chars		= new List<Character>();
				// Characters and items are matched by userSeq, so each opponent gets only its own.
				for( int j = 0; j < characList.Count; j++ )
				{
					if( characList[j].userSeq == lUserSeq )
						chars.Add( characList[j] );
				}

				// 아이템
				List<Item>		items		= new List<Item>();
				if( itemList != null )
				{
					for( int j = 0; j < itemList.Count; j++ )
					{
						if( itemList[j].userSeq == lUserSeq )
							items.Add( itemList[j] );
					}
				}
				
				cMatchingInfo.SetAccount( accountList[i] );
				cMatchingInfo.nScore		= nScore;
				cMatchingInfo.SetCharacterList( chars );
				cMatchingInfo.SetItemList( items );
				
				if( infoList != null )
				{
					for( int j = 0; j < infoList.Count; j++ )
					{
						// Only the first arena info found for the user is applied.
						if( infoList[j].userSeq == lUserSeq )
						{
							cMatchingInfo.SetArenaInfo( infoList[j] );
							break;
						}
					}
				}
				// Entries are keyed by userSeq.
				ArenaMatchingInfoManager.getInstance().Add( lUserSeq, cMatchingInfo );
			}
		}

		if( ArenaMatchingInfoManager.getInstance().getList().Count == 0 )
			m_localNoMatchList.enabled	= true;
	}

	void	OnRefresh()
	{
		// The delegate is registered before the send so the reply reaches Refresh.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "get_arena_matchings", Refresh );

		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "get_arena_matchings" );
	}




	void OnAdvice()
	{
		ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup ( AdviceManager.eAdviceContentsType.ARENA_RANKING ,AdviceManager.eAdviceSubType.MACHING_LIST );
	}

	void	Refresh( params object[] _argList )
	{
		// Clears the highlight, rebuilds matchings (which sets m_fCoolSec to 15), refills the
		// slots, then restarts the countdown.
		m_nSelectedIdx	= 0;
		for( int i = 0; i < MAX_OTHER_COUNT; i++ )
			otherHeroSloInfos[i].OffItemSelect();
		
		SetAccountList( _argList );

		SetOtherHero();

		// Stamped just before CoolTime starts so its first frame deducts only time since the
		// reply; stopping by name first keeps a single countdown running.
		m_fLastTime		= RealTime.time;
		StopCoroutine( "CoolTime" );
		Coroutine		coroutine	=  StartCoroutine( "CoolTime" );
	}

	IEnumerator				CoolTime()
	{
		// Locks the button and shows whole seconds, truncated: 14.3 left shows (14).
		m_BtnRefresh.EventActive	= false;		
		m_lblRefreshTime.text	= string.Format( "({0})" , (int)m_fCoolSec );
		m_sprBtnRefresh.spriteName	= "btn_search_02";

		while( m_fCoolSec > 0)
		{
			// Subtracts the real time elapsed since m_fLastTime; after a re-enable this includes
			// the disabled period, e.g. 8 s left when disabled and 5 s away leaves about 3 s.
			m_fCoolSec	-= RealTime.time - m_fLastTime;
			m_fLastTime	= RealTime.time;
			m_lblRefreshTime.text	= string.Format( "({0})" , (int)m_fCoolSec );
			yield return null;
		}
		// At zero or below the button and sprite return to their ready state and the label is
		// cleared.
		m_sprBtnRefresh.spriteName	= "btn_search_01";
		m_BtnRefresh.EventActive	= true;
		m_lblRefreshTime.text	= string.Empty;
	}


	public bool	CanReresh()
	{
		// Computes the remaining time without changing state, relying on CoolTime and OnDisable
		// keeping m_fLastTime current.
		float		fCoolSec	= m_fCoolSec - ( RealTime.time - m_fLastTime );
		if( fCoolSec <= 0 )
			return true;

		return false;
	}

	/**********************************************	
		OnEnable / OnDisable
	**********************************************/
	void	OnEnable()
	{
		// Resumes a countdown interrupted by disabling; CoolTime deducts the time spent disabled.
		if( m_fCoolSec > 0 )
		{
			Coroutine		coroutine	=  StartCoroutine( "CoolTime" );
		}
	}

	void OnDisable()
	{
		// The stamp lets CanReresh and a later CoolTime count the disabled period toward the
		// cooldown.
		m_fLastTime = RealTime.time;
		StopCoroutine( "CoolTime" );
	}	
	

	// Clear
	public void OnDestroy()
	{
		// Passes each serialized reference and both slot arrays to Util.Del on destroy.
		Util.Del( ref m_localNoMatchList );
		Util.Del( ref m_lbItemScore );
		Util.Del( ref m_lblRefreshTime );
		Util.Del( ref m_MyHeroGrid );
		Util.Del( ref m_gObjMyHeroSlot );
		Util.Del( ref arrHeroSloInfos );
		Util.Del( ref m_OtherHeroGrid );
		Util.Del( ref m_gObjOtherHeroSlot );
		Util.Del( ref otherHeroSloInfos );
		Util.Del( ref m_BtnRefresh );
		Util.Del( ref m_sprBtnRefresh );
		Util.Del( ref m_cachedGameObject );
	}
}
