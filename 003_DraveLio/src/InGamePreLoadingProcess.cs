/*
 * Prepares a battle before it starts. Each game mode has its own loading routine, which either
 * asks the server for the stage's data or finishes on the device. On success it builds the ally
 * list and, for PVP, the enemy list, then runs the completion callback stored by SetLoading. On
 * failure it clears the delay flag on the pending packet and loads the main scene, with the screen
 * to open chosen by game mode. Awake must run before SetLoading, because SetLoading reads the
 * routine table without a null check.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using Common;

//6.5.2(보석 장착 기능추가)

public class InGamePreLoadingProcess:MonoBehaviour
{
	/// <summary>
	/// Table of loading routines indexed by the integer value of eGAMEMODE. Awake fills all ten
	/// slots with empty delegates and gives routines only to the seven modes it lists.
	/// </summary>
	private BaseDelegate[]        m_delLoading = null;
	/// <summary>
	/// Completion callback stored by SetLoading. EndLoadingSuccess, LoadingEnd,
	/// ExcutionLoadingEndDelegate and LoadingWorldRaid run it once the mode's data is ready.
	/// </summary>
	private BaseDelegate          m_delLoadingEnd = null;

	/// <summary>
	/// Filled by SetHeroPlayList with clones of the player's heroes and with the employed mercenary
	/// entries, which are not cloned. Cleared when returning to the main scene.
	/// </summary>
	public List< InvenHeroInfo >	m_listPlayAllyList = null;	// 전투 아군
	/// <summary>
	/// Filled only in PVP, with the opponent's stored hero objects that hold a formation slot.
	/// </summary>
	public List< InvenHeroInfo >	m_listPlayEnemyList = null;    // 전투 적군
	public List< InvenHeroInfo >	m_listPlayMercenaryList = null;    //용병 리스트.

	public List< Dictionary<string,object> >	m_listFriendPacket = null;    // DB에서 로드 했을 때 한번에 읽기 위해서 인벤 영웅 패킷 마냥 한번에 보내기 위한 카드 리스트
	/// <summary>
	/// Rebuilt on every normal-mode load, with one parameter dictionary for each key of
	/// m_dicPlayOtherHeroList.
	/// </summary>
	public List< Dictionary<string,object> >	m_listMercenaryPacket = null;

	/// <summary>
	/// Each collection is created only if it is null, so a list that is already assigned before
	/// Awake is kept.
	/// </summary>
	void Awake()
	{
		if( m_listPlayAllyList == null )
		{
			m_listPlayAllyList = new List< InvenHeroInfo >();
		}
		if( m_listPlayEnemyList == null )
		{
			m_listPlayEnemyList = new List< InvenHeroInfo >();
		}
		if( m_listPlayMercenaryList == null )
		{
			m_listPlayMercenaryList = new List< InvenHeroInfo >();
		}

		if( m_listFriendPacket == null )
		{
			m_listFriendPacket = new List< Dictionary<string,object> >();
		}

		if( m_listMercenaryPacket == null )
		{
			m_listMercenaryPacket = new List< Dictionary<string,object> >();
		}

		if( m_delLoadingEnd == null )
		{
			m_delLoadingEnd = new BaseDelegate();
		}

		if( m_delLoading == null )
		{
			// The current eGAMEMODE value must be below 10, or the lookup in SetLoading goes out
			// of range.
			m_delLoading = new BaseDelegate[ 10 ];
			for( int i = 0 ; i < 10 ; i++ )
			{
				m_delLoading[ i ] = new BaseDelegate();
			}

			// Modes with no routine keep an empty delegate, so SetLoading calls their callback
			// straight away.
			m_delLoading[ (int)eGAMEMODE.NORMAL ].setDelegate( LoadingNormal		);	//◆● 보통.
			m_delLoading[ (int)eGAMEMODE.WEEK_RAID ].setDelegate( LoadingWeekRaid	);	//◆● 주간레이드.
			m_delLoading[ (int)eGAMEMODE.WORLD_BOSS ].setDelegate( LoadingWorldRaid );	//◆● 월드레이드.
			m_delLoading[ (int)eGAMEMODE.ORDEAL_SEA ].setDelegate( LoadingOrdealSea );	//◆● 시련의 바다.
			m_delLoading[ (int)eGAMEMODE.INFINITY_TOWER ].setDelegate( LoadingInfinityTower );	//◆● 무한의탑.
			m_delLoading[ (int)eGAMEMODE.DEFENCE ].setDelegate( LoadingDefence );	//◆● 디펜스.
			m_delLoading[ (int)eGAMEMODE.PVP ].setDelegate( LoadingPVP );	//◆● 아쿠아리움.

		}
	}

	/// <summary>
	/// When the mode has a routine, _func becomes the completion callback and the routine starts.
	/// The routine calls _func later, after a server reply, after a coroutine delay or at once.
	/// Without a routine, _func runs now and m_delLoadingEnd is left unchanged.
	/// </summary>
	public void SetLoading( BaseDelegate.delegateFunc _func )
	{
		if( m_delLoading[ (int)GlobalVariables.g_eGameMode ].Delegate() != null )
		{
			m_delLoadingEnd.setDelegate( _func );
			m_delLoading[ (int)GlobalVariables.g_eGameMode ].executionDelegate();
		}
		else
		{
			_func();
		}
	}

	/// <summary>
	/// Registers the reply handlers for this protocol before its packet is sent, so the server's
	/// answer reaches EndLoadingSuccess or FailProcess. Each server-based routine calls this first.
	/// </summary>
	void SetResultDelegate(string _url)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( _url, EndLoadingSuccess );
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate( _url, FailProcess );
	}

	void LoadingNormal( params object[] _list )
	{
		// Clears both lists so that packet entries from an earlier load don't carry over.
		m_listFriendPacket.Clear();
		m_listMercenaryPacket.Clear();

		Dictionary<string ,object> dicParam;
		foreach(KeyValuePair<string,InvenHeroInfo> playOtherHero in BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().m_dicPlayOtherHeroList)
		{
			// Keys have four comma-separated fields; the first three go into the packet. For
			// example, "name,12,0,0" gives "name", 12 and 0. A key with fewer than three fields,
			// or with a non-numeric second or third field, throws here.
			string[] keys = playOtherHero.Key.ToString().Split(',');
			dicParam = new Dictionary<string,object>();
			dicParam.Add( ProtocolParam.FriendCash.getName(), keys[0] );
			dicParam.Add( ProtocolParam.RepCharUid.getName(), int.Parse(keys[1].ToString()) );
			dicParam.Add( ProtocolParam.LeaderBSkillIndex.getName(), int.Parse(keys[2].ToString()) );	//[6.4.1(Contents.R.1486)] F2P 고용이 되지 않게 변경.
			m_listMercenaryPacket.Add( dicParam );
		}

		// The handlers are registered even when g_cStageInfo is null; in that case FailProcess is
		// called directly below.
		SetResultDelegate( ResultCommand.STAGE_DATA_LOADING );
		if( GlobalVariables.g_cStageInfo != null )
		{
			int nSkillCount = 0;
			// On a retry of the same stage, the count of held disposable buffs is mapped down: 2
			// becomes 1, 3 becomes 2, and any other count passes unchanged. On a different stage
			// the buffs are reset and the count stays 0.
			if( GlobalVariables.g_cStageInfo.Equals( GlobalVariables.g_cRetryStageInfo ) )
			{
				nSkillCount = BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().m_dicDisposableBuff.Count;
				if( nSkillCount == 2 )
				{
					nSkillCount = 1;
				}
				else if( nSkillCount == 3 )
				{
					nSkillCount = 2;
				}
			}
			else
			{
				BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().ResetDisposableBuff( true );
			}

			//용병 정보 서버에 보내기
			HelperMemberUIInfo cHerlperInfo = BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().m_cHerlperInfo;
			// With a helper, the packet also carries the helper's user seq, game DB and
			// representative character, and a mercenary-use event is logged. This happens only
			// when m_bNeedHelper is false; otherwise the short packet is sent, as in the case with
			// no helper.
			if( cHerlperInfo != null )
			{
                //0702 튜토리얼 모드 예외처리 - 용병없이 플레이
                if (!TutorialManager.Instance.m_bNeedHelper)
                {
                 SingletonTemplate<NetworkInstance>.Instance.sendPacket(  ResultCommand.STAGE_DATA_LOADING
				                                      			, GlobalVariables.g_cStageInfo.m_nUID
				                                      			, BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().m_nRetryBuffCount
				                                      			, nSkillCount
				                                      			, (int)GlobalVariables.g_eAdmissionType
				                                      			, cHerlperInfo.m_lUserSeq
				                                      			, cHerlperInfo.m_nGameDb
				                                      			,cHerlperInfo.m_nRepresentChar);

				SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent( string.Format(GACategory.Event.STAGE_PLAY_ID, GlobalVariables.g_cStageInfo.m_nUID)
				                                                              ,GACategory.Action.ALLY_CharacterMercenaryUse
				                                                              ,BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().GetSkillCombo().m_nUID +""
				                                                              ,1
				                                                              ,false
				                                                              );
                }
                else
                {
                    SingletonTemplate<NetworkInstance>.Instance.sendPacket(  ResultCommand.STAGE_DATA_LOADING, GlobalVariables.g_cStageInfo.m_nUID,
                                                                                          BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().m_nRetryBuffCount,
                                                                                          nSkillCount,
                                                                                          (int)GlobalVariables.g_eAdmissionType);
                }
              
                 // An NPC helper is fetched by nickname, marked as employed and registered under a
                 // "nick,char,0,0" key. Because it is marked employed, SetHeroPlayList adds it to
                 // the allies.
                 if( cHerlperInfo.IsNPC() )
				{
					InvenHeroInfo helperInfo;
					BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().m_dicPlayNPCHeroList.TryGetValue( cHerlperInfo.m_strNickName, out helperInfo );
					helperInfo.m_strUserNickName = cHerlperInfo.m_strNickName;
                    helperInfo.m_bIsEmployed = true;
                    string key = string.Format("{0},{1},{2},{3}", cHerlperInfo.m_strNickName, cHerlperInfo.m_nRepresentChar, 0, 0);
                    BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().SetPlayOtherHero( key , helperInfo );

                   
				}
			}
			else
			{
                SingletonTemplate<NetworkInstance>.Instance.sendPacket(ResultCommand.STAGE_DATA_LOADING, GlobalVariables.g_cStageInfo.m_nUID,
                                                                                      BaseListManager< InvenHeroManager, InvenHeroInfo, Int64 >.getInstance().m_nRetryBuffCount,
                                                                                      nSkillCount,
                                                                                      (int)GlobalVariables.g_eAdmissionType);
			}
				
			// The combo-skill and cash events are logged for every known stage, with or without a
			// helper.
			SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent_GameStart_ComboSkill();
			
			if( GlobalVariables.g_eAdmissionType == COMMONTYPE.eCOSTTYPE.CASH )
			{
				SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent_GameStart_UseCash();
			}
			
			// The buff event records the mapped count, so a retry holding 3 buffs logs "2".
			if( nSkillCount > 0 )
			{
				SingletonTemplate< GoogleAnalyticsManager >.Instance.LogEvent( string.Format(GACategory.Event.STAGE_PLAY_ID, GlobalVariables.g_cStageInfo.m_nUID)
				                                                              ,GACategory.Action.BUFF_SelectUse
				                                                              ,nSkillCount.ToString()
				                                                              ,1
				                                                              ,false
				                                                              );
			}
		}
		else
		{
			// An unknown stage cannot load, so it takes the failure path back to the menu.
			FailProcess();
		}
	}

	/// <summary>
	/// Sends no request and builds no hero lists. It sets the stage info from StageManager with the
	/// fixed arguments 1 and 101, then runs the callback at once.
	/// </summary>
	void LoadingWorldRaid( params object[] _list )
	{
		GlobalVariables.g_cStageInfo = ManagerBase< StageManager >.getInstance().getItem<StageInfo>( 1, 101 );

		if( m_delLoadingEnd != null )
		{
			m_delLoadingEnd.executionDelegate();
		}
	}

	/// <summary>
	/// Sends no request. It builds the ally and enemy lists at once, then runs the callback after
	/// LoadingEnd's one-second wait. Event buffs are not refreshed on this path.
	/// </summary>
	void LoadingPVP( params object[] _list )
	{
		SetHeroPlayList();
		StartCoroutine( LoadingEnd() );
	}

	void LoadingWeekRaid( params object[] _list )
	{
		SetResultDelegate( ResultCommand.WEEK_RAID_DATA_LOADING );

		// The request carries the active week day, the raid level and the admission type. The
		// reply goes to EndLoadingSuccess or FailProcess.
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( ResultCommand.WEEK_RAID_DATA_LOADING, UserInfo.getInstance().m_nActiveWeekDay, (int)GlobalVariables.g_eRaidStageLevel ,(int)GlobalVariables.g_eAdmissionType );
	}

	void LoadingOrdealSea( params object[] _list )
	{
		// A missing stage fails at once and returns to the menu.
		if( GlobalVariables.g_cOrdealSeaStageInfo == null )
		{
			FailProcess();
			return;
		}
		// A positive arena rank needs a server ready call. A rank of 0 or less finishes on the
		// device through EndLoadingSuccess.
		if( GlobalVariables.g_cOrdealSeaStageInfo.m_nUserArenaRank > 0 )
		{
			SetResultDelegate( ResultCommand.ORDEAL_SEA_PLAY_READY );
			SingletonTemplate<NetworkInstance>.Instance.sendPacket( ResultCommand.ORDEAL_SEA_PLAY_READY, GlobalVariables.g_cOrdealSeaStageInfo.m_nUID );
		}
		else
		{
			EndLoadingSuccess();
		}
	}

	/// <summary>
	/// Same pattern as the defence routine: a missing stage fails at once, otherwise a ready
	/// request goes out for the stage UID.
	/// </summary>
	void LoadingInfinityTower( params object[] _list )
	{
		if( GlobalVariables.g_cInfinityTowerStageInfo == null )
		{
			FailProcess();
			return;
		}
		
		SetResultDelegate( ResultCommand.INFINITY_TOWER_READY_GAME );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( ResultCommand.INFINITY_TOWER_READY_GAME, GlobalVariables.g_cInfinityTowerStageInfo.m_nUID );
	}

	void LoadingDefence( params object[] _list )
	{
		if( GlobalVariables.g_cDefenceStageInfo == null )
		{
			FailProcess();
			return;
		}

		SetResultDelegate( ResultCommand.DEFENCE_RAID_READY_GAME );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( ResultCommand.DEFENCE_RAID_READY_GAME, GlobalVariables.g_cDefenceStageInfo.m_nUID );
	}

	/// <summary>
	/// Success handler for every server-based mode, and the direct finish for an ordeal-sea rank of
	/// 0 or less. It builds the play lists, refreshes event buff values for in-game events, then
	/// runs the stored callback.
	/// </summary>
	public void EndLoadingSuccess( params object[] _list )
	{
		SetHeroPlayList();

		BaseListManager< EventBuffManager, EventBuffTableInfo, int >.getInstance().RefreshBuffValues( eEVENT_PACKETTYPE.EVENT_GAME );

		if( m_delLoadingEnd != null )
		{
			m_delLoadingEnd.executionDelegate();
		}
	}

	public IEnumerator LoadingEnd()
	{
		// WaitForSeconds counts scaled time, so a time scale of 0 holds the callback back.
		yield return new WaitForSeconds(1.0f);

		if( m_delLoadingEnd != null )
		{
			m_delLoadingEnd.executionDelegate();
		}
	}

	/// <summary>
	/// Runs the stored callback without rebuilding any list.
	/// </summary>
	public void ExcutionLoadingEndDelegate()
	{
		if( m_delLoadingEnd != null )
		{
			m_delLoadingEnd.executionDelegate();
		}
	}

	/// <summary>
	/// Finds the pending packet for the current mode's protocol and clears its m_bDelayTiming flag.
	/// It then returns to the main scene through ReturnUIMain, passing along the same arguments.
	/// Every mode not listed uses the STAGE_DATA_LOADING packet.
	/// </summary>
	public void FailProcess( params object[] _arglist )
	{
		PacketBase cPacket = null;
		switch( GlobalVariables.g_eGameMode )
		{
			case eGAMEMODE.WEEK_RAID:
				cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.WEEK_RAID_DATA_LOADING );
				if( cPacket != null )
				{
					cPacket.m_bDelayTiming = false;
				}
				break;

			case eGAMEMODE.PVP:
				// The FREE arena mode uses ARENA_PLAY_READY; any other arena mode uses
				// ARENA_RANKING_READY_GAME.
				if( GlobalVariables.g_eArenaMode == UIArena.eMode.FREE )
				{
					cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.ARENA_PLAY_READY );
					if( cPacket != null )
					{
						cPacket.m_bDelayTiming = false;
					}
				}
				else
				{
					cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.ARENA_RANKING_READY_GAME );
					if( cPacket != null )
					{
						cPacket.m_bDelayTiming = false;
					}
				}
				break;

			case eGAMEMODE.ORDEAL_SEA:
				cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.ORDEAL_SEA_PLAY_READY );
				if( cPacket != null )
				{
					cPacket.m_bDelayTiming = false;
				}
				break;
				
			case eGAMEMODE.INFINITY_TOWER:
				cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.INFINITY_TOWER_READY_GAME );
				if( cPacket != null )
				{
					cPacket.m_bDelayTiming = false;
				}
				break;
				
			default:
				cPacket = SingletonTemplate<NetworkInstance>.Instance.getPacketBase( ResultCommand.STAGE_DATA_LOADING );
				if( cPacket != null )
				{
					cPacket.m_bDelayTiming = false;
				}
				break;
		}

		ReturnUIMain( _arglist );
	}

	/// <summary>
	/// _arglist[0] holds the ID passed to LoadLevel. _arglist[1], when present, is parsed as a
	/// number choosing lobby or shop. A null or empty array loads ReturnMainLobbyID.LOBBY instead.
	/// </summary>
	public void ReturnUIMain( params object[] _arglist )
	{
			// Starts the scene manager's last-task coroutine with 1.2 before the target screen is
			// chosen.
			StartCoroutine(SingletonTemplate<SceneManager>.Instance.LastTaskCompleted(1.2f));
			// Each case sets g_eOpenUIType, the screen the main scene opens. Some cases overwrite
			// _arglist[0] with ARENA_MAIN, which then becomes the LoadLevel id.
			switch (GlobalVariables.g_eGameMode)
			{
				default:
					_arglist[0] = (int)eReturnMainID.ARENA_MAIN;
					break;

				case eGAMEMODE.NORMAL:
					bool bIsMainLobby	= false;
					bool bIsShop		= false;


					// The second argument picks the screen: DUNGEON_MAIN opens the main lobby and
					// REQ_PLAY_SHOP_MAIN opens the shop. Without a second entry, the adventure
					// stage screen opens.
					if( _arglist.Length > 1 )
					{
						int nNumber	= 0;
						int.TryParse( _arglist[ 1 ].ToString() , out nNumber );

						bIsMainLobby	= ( nNumber == (int)eReturnMainID.DUNGEON_MAIN ) ? true : false;
						bIsShop			= ( nNumber == (int)ResultCommand.REQ_PLAY_SHOP_MAIN ) ? true : false;
					}

					if( bIsMainLobby )
					{
						//넘어가는 씬 고정
						GlobalVariables.g_eOpenUIType	= eUI_InstanceType.EUI_MAIN_LOBBY;
					}
					else if( bIsShop )
					{
						GlobalVariables.g_eOpenUIType	= eUI_InstanceType.EUI_SHOP;
					}
					else
					{
						GlobalVariables.g_eOpenUIType	= eUI_InstanceType.EUI_ADVENTURE_STAGE;
					}
					break;

				case eGAMEMODE.WEEK_RAID:
					// Pops at most one entry, and only when the full-UI stack holds more than one
					// and its top is not the main lobby. The popped value is not used.
					if( GlobalVariables.g_FullUIOpenList.Count > 1 )
					{
						if( GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_MAIN_LOBBY )
						{
							eUI_InstanceType eType = GlobalVariables.g_FullUIOpenList.Pop();
						}
					}

					bool bIsShopMain	= false;
					if( _arglist.Length > 1 )
					{
						int nNumber	= 0;
						int.TryParse( _arglist[ 1 ].ToString() , out nNumber );

						bIsShopMain	= ( nNumber == (int)ResultCommand.REQ_PLAY_SHOP_MAIN ) ? true : false;
					}

					if( bIsShopMain )
					{
						GlobalVariables.g_eOpenUIType	= eUI_InstanceType.EUI_SHOP;
						// AUTO_OPEN_UI flags the chosen screen to open on its own after loading. A
						// return that is not to the shop also sets the world map's raid flag.
						InGameLoader.AUTO_OPEN_UI[ (int)eUI_InstanceType.EUI_SHOP ] = true;
					}
					else
					{
						GlobalVariables.g_eOpenUIType				= eUI_InstanceType.EUI_MAIN_LOBBY;
						InGameLoader.AUTO_OPEN_UI[ (int)eUI_InstanceType.EUI_MAIN_LOBBY ]				= true;
						UIDungeon_WorldMap.m_bIsRaid = true;
					}
					break;

				case eGAMEMODE.PVP:
					// Pops up to two entries when the stack holds more than two; the second check
					// reads the new top. For example, a stack of three whose top two are not the
					// lobby drops to one.
					if( GlobalVariables.g_FullUIOpenList.Count > 2 )
					{
						if( GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_MAIN_LOBBY )
						{
							eUI_InstanceType eType = GlobalVariables.g_FullUIOpenList.Pop();
						}
						if( GlobalVariables.g_FullUIOpenList.Peek() != eUI_InstanceType.EUI_MAIN_LOBBY )
						{
							eUI_InstanceType eType = GlobalVariables.g_FullUIOpenList.Pop();
						}
					}
					
					bool bIsPVPShopMain	= false;
					if( _arglist.Length > 1 )
					{
						int nNumber	= 0;
						int.TryParse( _arglist[ 1 ].ToString() , out nNumber );						
						bIsPVPShopMain	= ( nNumber == (int)ResultCommand.REQ_PLAY_SHOP_MAIN ) ? true : false;
					}					
					if( bIsPVPShopMain )
					{
						GlobalVariables.g_eOpenUIType	= eUI_InstanceType.EUI_SHOP;
						InGameLoader.AUTO_OPEN_UI[ (int)eUI_InstanceType.EUI_SHOP ] = true;
					}
					else
					{
						GlobalVariables.g_eOpenUIType		= eUI_InstanceType.EUI_ARENA;
						// A return to the arena that is not to the shop loads with the ARENA_MAIN
						// id.
						_arglist[ 0 ]						= (int)eReturnMainID.ARENA_MAIN;
					}
					break;
				case eGAMEMODE.ORDEAL_SEA:
					GlobalVariables.g_eOpenUIType		= eUI_InstanceType.EUI_ORDEAL_SEA_WORLD;
					break;
				case eGAMEMODE.WORLD_BOSS:
					GlobalVariables.g_eOpenUIType		= eUI_InstanceType.EUI_WORLD_BOSS_ROOM;
					break;
				case eGAMEMODE.INFINITY_TOWER:
					GlobalVariables.g_eOpenUIType		= eUI_InstanceType.EUI_INFINITY_TOWER;
					break;
				case eGAMEMODE.DEFENCE:
					GlobalVariables.g_eOpenUIType		= eUI_InstanceType.EUI_DEFENCE_MODE;
					break;
			}

			// Only the ally and enemy lists are cleared; the packet lists keep their entries.
			if( m_listPlayAllyList != null )
			{
				m_listPlayAllyList.Clear();
			}

			if( m_listPlayEnemyList != null )
			{
				m_listPlayEnemyList.Clear();
			}

			// The id is read from _arglist[0] through ToString and int.Parse. A null first element
			// loads no scene.
			if(_arglist == null || _arglist.Length == 0)
				SingletonTemplate<SceneManager>.Instance.LoadLevel( SceneInfo.IN_GAME_MAIN , ReturnMainLobbyID.LOBBY );
			else if(_arglist[0] != null)
				SingletonTemplate<SceneManager>.Instance.LoadLevel( SceneInfo.IN_GAME_MAIN , int.Parse(_arglist[ 0 ].ToString()) );

	}

	/// <summary>
	/// Player heroes are cloned so that formation slot and m_bIsEmployed can be set without
	/// changing the inventory entries. Mercenaries and opponents go in as the stored objects.
	/// </summary>
	private void SetHeroPlayList()
	{
		m_listPlayAllyList.Clear();
		InvenHeroInfo cInfo = null;
		UserInfo cUserInfo = UserInfo.getInstance();

		if( cUserInfo == null )
		{
			ReturnUIMain();
			return ;
		}

		switch( GlobalVariables.g_eGameMode )
		{
	        case eGAMEMODE.NORMAL:
	        case eGAMEMODE.WEEK_RAID:
	        case eGAMEMODE.WORLD_BOSS:
			case eGAMEMODE.INFINITY_TOWER:
			case eGAMEMODE.DEFENCE:
		
				//1. 아군 목록 추가
				for( int j = 0; j < cUserInfo.m_cStageFormation.lFormations.Length ; j++ )
				{
					// Slot values of 0 or less are empty. The array index becomes m_nFormation, so
					// gaps keep their positions: a formation {5,0,7} places heroes in slots 0 and
					// 2.
					if( cUserInfo.m_cStageFormation.lFormations[j] > 0 )
					{
						cInfo = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().getValueWithKey( cUserInfo.m_cStageFormation.lFormations[j] ) as InvenHeroInfo;
						//인벤토리에 없는 영웅이 편성에 남아있을 수 있으므로 예외처리 진행
						if( cInfo != null )
						{
							InvenHeroInfo copyInfo = cInfo.Clone() as InvenHeroInfo;
							if( copyInfo != null )
							{
								copyInfo.m_nFormation = j;
								copyInfo.m_bIsEmployed = false;
								m_listPlayAllyList.Add( copyInfo );
							}
						}
					}
				}

				//2.  용병 목록 추가
				foreach( KeyValuePair< string, InvenHeroInfo > list in BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().m_dicPlayOtherHeroList )
				{
					// Only employed entries, such as the NPC helper registered in LoadingNormal,
					// join the allies.
					if( !list.Value.m_bIsEmployed )
					{
						continue;
					}
					m_listPlayAllyList.Add( list.Value );
				}
				break;

			case eGAMEMODE.ORDEAL_SEA:
				// Every inventory hero joins, in dictionary enumeration order, with slots numbered
				// from 0 one after another.
				Dictionary<Int64,InvenHeroInfo>.KeyCollection keys = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().getList().Keys;
				
				int nOrdealFormation = 0;
				foreach( Int64 a_nCharUID in keys )
				{
					InvenHeroInfo copyInfo = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().getValueWithKey( a_nCharUID ).Clone() as InvenHeroInfo;
					if( copyInfo != null )
					{
						copyInfo.m_nFormation = nOrdealFormation++;
						copyInfo.m_bIsEmployed = false;
						m_listPlayAllyList.Add( copyInfo );
					}
				}
				break;

			case eGAMEMODE.PVP:
				// The ranking arena takes every inventory hero with consecutive slots. The other
				// arena mode uses the account formation array, with each index as its slot.
				int i = 0;
                //0717 수정
				if( GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING )
				{
					Dictionary<long, InvenHeroInfo> dicList = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().getList();
					foreach( KeyValuePair< Int64, InvenHeroInfo > LIST in dicList )
					{
						InvenHeroInfo copyInfo = LIST.Value.Clone() as InvenHeroInfo;
						if( copyInfo != null )
						{
							copyInfo.m_bIsEmployed = false;
							copyInfo.m_nFormation = i++;
							m_listPlayAllyList.Add( copyInfo );
						}
					}
				}
				else
				{
					for( i = 0 ; i < cUserInfo.m_cAccountInfo.formation.Length ; i++ )
					{
						if( cUserInfo.m_cAccountInfo.formation[ i ] > 0 )
						{
							cInfo = new InvenHeroInfo();
							cInfo = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().getValueWithKey( cUserInfo.m_cAccountInfo.formation[ i ] ) as InvenHeroInfo;
							InvenHeroInfo copyInfo = ( cInfo != null ) ? cInfo.Clone() as InvenHeroInfo : null;
							if( copyInfo != null )
							{
								copyInfo.m_bIsEmployed = false;
								copyInfo.m_nFormation = i;
								m_listPlayAllyList.Add( copyInfo );
							}
						}
					}
				}
				
				m_listPlayEnemyList.Clear();
				Dictionary<long, InvenHeroInfo> cOpponentInfo = BaseListManager< OtherHeroManager,	InvenHeroInfo, Int64 >.getInstance().getList();
				
				ArenaMatchingInfo cOpponentMatchingInfo = BaseListManager< OtherHeroManager,	InvenHeroInfo, Int64 >.getInstance().GetMatchingInfo();
				
				// Without matching info the enemy list stays empty and the PVP loading animation
				// does not start.
				if( cOpponentMatchingInfo == null  )
				{
					return ;
				}

				Account cOpponentAcc = cOpponentMatchingInfo.m_cAccount;
				BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().m_nOtherUserRepresentUID = cOpponentMatchingInfo.m_cAccount.representChar;
				bool bActive = false;
				i=0;
				// In ranking mode every opponent hero joins with consecutive slots. Otherwise a
				// hero's code is checked against formation1 to formation4, in that order, for
				// slots 0 to 3, and a hero with no match is dropped. Each hero kept is registered
				// under "nick,code,0,0" and added to the enemies.
				foreach( KeyValuePair< Int64, InvenHeroInfo > LIST in cOpponentInfo )
				{
					cInfo = new InvenHeroInfo();
					cInfo = LIST.Value;
					bActive = false;
					if( GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING )
					{
						//0830 pvp 랭킹 편성 고정.
						bActive = true;
						cInfo.m_nFormation = i++;	
					}
					else
					{
						
						if( cOpponentAcc.formation1 == LIST.Value.code )
						{
							cInfo.m_nFormation = 0;
							bActive = true;
						}
						else if( cOpponentAcc.formation2 == LIST.Value.code )
						{
							cInfo.m_nFormation = 1;
							bActive = true;
						}
						else if( cOpponentAcc.formation3 == LIST.Value.code )
						{
							cInfo.m_nFormation = 2;
							bActive = true;
						}
						else if( cOpponentAcc.formation4 == LIST.Value.code )
						{
							cInfo.m_nFormation = 3;
							bActive = true;
						}
					}
					
					//0923 bActive가 참이면 넣어주는 방식
					if( true == bActive )
					{
						//0812 딕셔너리 찾으면서 저장
						string strKey	= string.Format( "{0},{1},{2},{3}" , cInfo.m_strUserNickName , cInfo.code , 0 , 0 );
						BaseListManager< OtherHeroManager, InvenHeroInfo, Int64 >.getInstance().SetPlayOtherHero( strKey , cInfo );
						m_listPlayEnemyList.Add( cInfo );
					}
				}
			
			// Reached only when matching info was found.
			SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_c3dHero.StartPVPLoading();
			break;
		}
	}

	/// <summary>
	/// Releases the delegates and lists through Common.Util.Del when the component is destroyed.
	/// </summary>
	public void OnDestroy()
	{
		Common.Util.Del<BaseDelegate>(ref m_delLoading);
		Common.Util.Del<BaseDelegate>(ref m_delLoadingEnd);

		Common.Util.Del<InvenHeroInfo>(ref m_listPlayAllyList);
		Common.Util.Del<InvenHeroInfo>(ref m_listPlayEnemyList);

		Common.Util.Del<Dictionary<string ,object>>(ref m_listFriendPacket);
		Common.Util.Del<Dictionary<string ,object>>(ref m_listMercenaryPacket);

	}
}
