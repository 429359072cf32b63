/*
 * Lets the player choose between free and ranking arena modes. Opening the popup locks the ranking
 * button when the account is below the level set for the ARENA_RANK lobby entry. Each mode sends a
 * request; on success it records the mode in GlobalVariables, opens the arena view and closes this
 * popup. Ranking mode can first go through a matching request, and its failure path shows a notice
 * for one return code.
 */
using UnityEngine;
using Common;

public class UIArenaModeSelect : UIPopupBase
{
	public UIButton		m_rankingModeBtn;

	public GameObject	m_gObjLock;
	public UILabel		m_lbLimitLevel;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OpenPopup()
	{
		base.OpenPopup();

		int nMainRobbyID = ( int )UIMainLobby.eLobbyMenuType.ARENA_RANK;
		// E.g. a needed level of 20 against account level 18 disables the button and writes 20 to
		// the label; the lock object shows exactly when the button is disabled.
		MainRobbyUnlockInfo cUnlocl = ManagerBase<MainRobbyUnlockManager>.getInstance().getItem<MainRobbyUnlockInfo>( nMainRobbyID );

		if( UserInfo.getInstance().m_cAccountInfo.level >= cUnlocl.m_nNeedLevel )
			m_rankingModeBtn.isEnabled = true;
		
		else
		{
			m_rankingModeBtn.isEnabled	= false;
			m_lbLimitLevel.text			= cUnlocl.m_nNeedLevel.ToString();
		}
		m_gObjLock.SetActive( !m_rankingModeBtn.isEnabled );

		// Util.SetArenaFormation runs on every open, whatever the lock state.
		Util.SetArenaFormation();
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup();
	}


	// 프리매치
	public void OpenUIArenaFreeMatch()
	{
        AudioSource btn_sound = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_confirm",true);

		// The success delegate is registered before sending; this request sets no fail delegate.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "get_arena_free_join_cnt_info", SuccessArenaFreeJoinCountInfo );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "get_arena_free_join_cnt_info" );
	}
	
	void	SuccessArenaFreeJoinCountInfo( params object[] args )
	{
		GlobalVariables.g_eArenaMode	= UIArena.eMode.FREE;
		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_ARENA, false );

		// 팝업창 닫고 타입 UI 닫고
		ClosePopup();
		Deactivate();
	}

	// 랭킹매치
	public void OpenUIArenaRankingMatch( params object[] args )
	{
		AudioSource btn_sound = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_confirm",true);

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "get_arena_ranking_join_info", SuccessArenaRankinInfo );
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate( "get_arena_ranking_join_info", FailArenaRankinInfo );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "get_arena_ranking_join_info" );
	}

	
	void	SuccessArenaRankinInfo( params object[] args )
	{
		GlobalVariables.g_eArenaMode	= UIArena.eMode.RANKING;
		
		if( UserInfo.getInstance().m_cArenaInfo != null )
		{
			// A myRank of -1 triggers a matchings request whose reply re-enters
			// OpenUIArenaRankingMatch and asks for join info again, so the view opens only once
			// arena info is null or myRank is not -1.
			if( UserInfo.getInstance().m_cArenaInfo.myRank == -1 )
			{
				SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "get_arena_matchings", OpenUIArenaRankingMatch );
				SingletonTemplate<NetworkInstance>.Instance.sendPacket( "get_arena_matchings" );		
				return;
			}
		}
		RankingUIOpen();
	}
	
	/// <summary>
	/// Opens the arena view, then closes and deactivates this popup, the same steps the free-match
	/// path takes.
	/// </summary>
	void	RankingUIOpen( params object[] args )
	{
		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_ARENA, false );

		// 팝업창 닫고 타입 UI 닫고
		ClosePopup();
		Deactivate();
	}

	void FailArenaRankinInfo( params object[] args )
	{
		Debug.LogError( args );
		if( args != null )
		{
			if( args[0] != null)
			{
				// args[0] must be numeric text or int.Parse throws; only code 3501 shows a popup,
				// other codes are just logged.
				int	nReturnCode	= int.Parse( args[0].ToString() );
				if( nReturnCode == 3501 )	// 정비중 에러 팝업
				{
					UIPopup_Default	result	= UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN ,PopupStringTable.GetString("NOTICE_TITLE","alert_title"),true,"Content_Arena_Repair_Descript", true
					                                                                   , true, false, PopupStringTable.GetString( "AlertPopup", "Alert_Del_Add_Btn_OK" ), true );
				}
			}
		}
	}

	// Clear
	public override void OnDestroy()
	{
		// Releases this popup's references before the base cleanup.
		Util.Del( ref m_rankingModeBtn );
		Util.Del( ref m_gObjLock );

		base.OnDestroy();
	}
}
