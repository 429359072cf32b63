/*
 * Builds requests for a family of ordeal and sea packets and applies their JSON replies to shared
 * game state. sendPacket takes the packet name first and, for some names, an object array of
 * parameters second; it sets the URL and fills m_dicSendValues, then hands off to base.sendPacket.
 * The coroutine Process later reads m_strResponseString and stops on a nonzero response code or a
 * message other than the success string. It then routes each remaining reply key by
 * m_strPacketName into UserInfo, table managers or local lists. A second switch does per-packet
 * follow-up and reports success with packet-specific arguments; COUNT is read back from
 * m_dicSendValues here, so that dictionary must still hold the request's values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PacketOrdealSea : PacketBase
{
	public PacketOrdealSea() : base()
	{
	}

	/// <summary>
	/// Returns without sending when no arguments are given or the first is null. Parameters are
	/// converted with int.Parse, so a non-numeric value throws instead of being skipped.
	/// </summary>
	public override void sendPacket(params object[] _arglist)
	{
		if( _arglist.Length <= 0 )
			return;
		
		// NULL
		if( _arglist[0] == null )
			return;

		// Cleared first so values from the previous request cannot mix in, and so the Add calls
		// below never meet an existing key.
		m_dicSendValues.Clear();


		/////////////////////////////////////
		// URL
		string strURL = string.Empty;
		string strTemp = string.Empty;



		strURL = _arglist[0].ToString();


		// NULL 
		if ( strURL == null || strURL.Length <= 0 )
			return;

		// The packet name doubles as the request path appended to the server base URL.
		m_strPacketURL = Settings.GAME_SERVER_URL + strURL;




		
		/////////////////////////////////////
		// policy
		switch( strURL )
		{
		// These names send no parameters; so does any name not listed in this switch.
		case PACKETNAME.OPEN_ORDEAL_DATA:		// 명예의전당 메인 오픈 ( 코스 정보 )
		case PACKETNAME.OPEN_ORDEAL_SEA:		// 명예의 바다 메인 화면 오픈
			break;
		

		case PACKETNAME.BUY_ORDEAL_SEA_SAIL:	// 명예의 바다 출항력 구매
		{
			if( _arglist[1] == null )
				return;

			// The second argument must be an object array; its first element is the count.
			// Example: passing new object[]{ 3 } sends COUNT = 3.
			object[] argList = (object[])_arglist[1];

			strTemp = argList[0].ToString();

			if( strTemp != null && strTemp.Length  > 0 )
			{
				m_dicSendValues.Add( PACKETDATANAME.COUNT, int.Parse(strTemp) );
			}
		}
		break;

		// Both names send a single COUNT taken the same way as the purchase case.
		case PACKETNAME.ORDEAL_SEA_CHANGE_USER:
		case PACKETNAME.OPEN_ORDEAL_HERO:		// 명예의 투기장
		{
			if( _arglist[1] == null )
				return;

			object[] argList = (object[])_arglist[1];

			strTemp = argList[0].ToString();

			if( strTemp != null && strTemp.Length  > 0 )
			{
				m_dicSendValues.Add( PACKETDATANAME.COUNT, int.Parse(strTemp) );
			}
		}
		break;

		case PACKETNAME.ORDEAL_SEA_BOSS_SWEEP:	// 명예의 바다 보스 방벽 최초 1회 소탕
		{
			if( _arglist[1] == null )
				return;

			object[] argList = (object[])_arglist[1];

			strTemp = argList[0].ToString();

			if( strTemp != null && strTemp.Length  > 0 )
			{
				m_dicSendValues.Add( PACKETDATANAME.COUNT, int.Parse(strTemp) );
			}


			// The second element is read as the mode, so this packet needs at least two
			// parameters.
			strTemp = argList[1].ToString();

			if( strTemp != null && strTemp.Length  > 0 )
			{
				m_dicSendValues.Add( PACKETDATANAME.ORDEAL_MODE, int.Parse(strTemp) );
			}
		}
		break;

		case PACKETNAME.CHANGE_ORDEAL_SEA_SHIP:	// 명예의 바다 함선 교체
		{
			if( _arglist[1] == null )
				return;

			object[] argList = (object[])_arglist[1];

			strTemp = argList[0].ToString();

			if( strTemp != null && strTemp.Length  > 0 )
			{
				m_dicSendValues.Add( PACKETDATANAME.SHIP_ID, int.Parse(strTemp) );
			}
		}
		break;
		}




        
        // 패킷 요청
        base.sendPacket();
	}

	
	/// <summary>
	/// Adds nothing of its own; receiving is left entirely to the base class.
	/// </summary>
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}
	
	
	protected override IEnumerator Process()
	{
		// ResponseString 을 파싱
		string strResponseString = m_strResponseString;

		Debug.ColorLog( strResponseString, "magenta" );
		
		
		// Cache Data
		string strKey = string.Empty;
		string strValue = string.Empty;
		// Stays -1 unless the reply carries a response code.
		int nResponseCode = -1;
		

		if( strResponseString != null && strResponseString.Length > 0 )
		{
			// A reply that parses to anything other than a JSON object yields null here and is
			// reported as a failure.
			m_dicObjects = Json.Deserialize(strResponseString) as Dictionary<string, object>;
			
			// NULL
			if( m_dicObjects == null )
			{
				StartCoroutine( StartFailFunc( new object[] { } ) );
				m_strPacketURL				= string.Empty;
				yield break;
			}
			
			
			// Cache Data
			int nTemp1 = -1;
			int nTemp2 = -1;


			List<OrdealGuildMember> _listOrdealMemberServerData = null;
			List<Character> _listCharacterServerData = null;
			List<Item> _listItemServerData = null;


			// 응답
			foreach( KeyValuePair<string, object> pair in m_dicObjects )
			{
				// Null keys or values are skipped, and the next check also drops empty strings, so
				// empty fields never reach the routing below.
				if( pair.Key == null || pair.Value == null )
					continue;
				
				strKey = string.Empty;
				strValue = string.Empty;
				strKey = pair.Key.ToString();
				strValue = pair.Value.ToString();

				// 정보 담기 실패
				if( strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0 )
					continue;
				
				
				
				// Response code and message apply to every packet name, and continue keeps them
				// out of the per-packet routing.
				switch( strKey )
				{
					case PACKETBASEDATANAME.RESPONE_CODE:
					{
						nResponseCode = int.Parse(strValue);
						// Stopping here leaves any fields already applied earlier in the loop in
						// place; later fields and both callbacks are dropped.
						if( nResponseCode != 0 )
						{
							PacketFailCode( nResponseCode, eUI_InstanceType.EUI_NONE );
							m_strPacketURL = string.Empty;
							yield break;
						}
					}
					continue;


					// "메시지 창에 응답코드를 가진 스트링 테이블 텍스트를 출력하라"
					case PACKETBASEDATANAME.MESSAGE:
					{
						// Any message other than the success string is shown in a one-button popup
						// and ends processing without a success or fail callback.
						if( strValue != STRING_CONFIG.ORDEAL_SUCCESS )
						{
							UIPopup_Default cPopup;
							cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue, false, string.Empty, true, true, false, STRING_CONFIG.CONFIRM, true );
							m_strPacketURL = string.Empty;
							yield break;
						}
					}
					continue;
				}
				
				
				
				
				// Value값을 담을 Object
				object objTemp = pair.Value;
				
				
				
				
				switch( m_strPacketName )
				{
				case PACKETNAME.OPEN_ORDEAL_DATA:
					{
						switch( strKey )
						{
						case PACKETDATANAME.ORDEAL_SHIP:
							UserInfo.getInstance().m_cOrdealShip = PacketStructures.getObjectType<OrdealShip>( ref objTemp );
							break;


						case PACKETDATANAME.DATA:
							OrdealStage cOrdealStage;
							cOrdealStage = PacketStructures.getObjectType<OrdealStage>( ref objTemp );
							// Later replies update the existing stage object in place; a new one
							// is assigned only when none exists yet.
							if( UserInfo.getInstance().m_cCurrentOrdealStage != null )
							{
								UserInfo.getInstance().m_cCurrentOrdealStage.ReSetStageInfo( cOrdealStage );
							}
							else
							{
								UserInfo.getInstance().m_cCurrentOrdealStage = cOrdealStage;
							}
							break;

						case PACKETDATANAME.ORDEAL_REWARD_UID:
							ManagerBase<OrdealSeaTableManager>.getInstance().m_nSeasonRewardUID = int.Parse(strValue);
							break;
						}
					}
					break;
				
				
				case PACKETNAME.BUY_ORDEAL_SEA_SAIL:
					{
						switch( strKey )
						{
						case PACKETDATANAME.ACCOUNT:
						{
							AccountInfo _cAccountInfoServerData;
							_cAccountInfoServerData = PacketStructures.getObjectType<AccountInfo>( ref objTemp );
							UserInfo.getInstance().setAccountInfo( _cAccountInfoServerData );
							UserInfo.getInstance().RefreshUI();
							break;
						}
						
						case PACKETDATANAME.ORDEAL_SHIP:
							UserInfo.getInstance().m_cOrdealShip = PacketStructures.getObjectType<OrdealShip>( ref objTemp );
							break;

						case PACKETDATANAME.REWARD_UID:
							// Kept for the success callback after the loop.
							nTemp1 = int.Parse(strValue);
							break;
						}
					}
					break;
				
				
				case PACKETNAME.ORDEAL_SEA_BOSS_SWEEP:
					{
						if( strKey == PACKETDATANAME.ORDEAL_SPECIAL )
						{
							// Relies on m_cCurrentOrdealStage already being assigned, for example
							// by an earlier OPEN_ORDEAL_DATA reply.
							UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID = int.Parse(strValue);
						}
					}
					break;
				
				
				case PACKETNAME.OPEN_ORDEAL_SEA:
					{
						// Every non-control key is parsed as a member list, so if several keys are
						// present the last one enumerated wins.
						_listOrdealMemberServerData = PacketStructures.getObjectListType<OrdealGuildMember>( ref objTemp );
					}
					break;
				
				
				case PACKETNAME.CHANGE_ORDEAL_SEA_SHIP:
					{
						switch( strKey )
						{
						case PACKETDATANAME.ACCOUNT:
						{
							AccountInfo _cAccountInfoServerData;
							_cAccountInfoServerData = PacketStructures.getObjectType<AccountInfo>( ref objTemp );
							UserInfo.getInstance().setAccountInfo( _cAccountInfoServerData );
							UserInfo.getInstance().RefreshUI();
							break;
						}

						case PACKETDATANAME.SHIP_ID:
							// These keys update fields of the existing ship object one by one
							// instead of replacing it.
							UserInfo.getInstance().m_cOrdealShip.m_nShipId = int.Parse(strValue);
							break;
						
						case PACKETDATANAME.SAIL_REMAIN_SEC:
							UserInfo.getInstance().m_cOrdealShip.remainSailSec = int.Parse(strValue);
							break;
						
						case PACKETDATANAME.SAIL_POINT:
							UserInfo.getInstance().m_cOrdealShip.sailPoint = int.Parse(strValue);
							break;
						}
					}
					break;
				
				
				case PACKETNAME.ORDEAL_SEA_CHANGE_USER:
					{
						switch( strKey )
						{
							case PACKETDATANAME.ORDEAL_SHIP:
								UserInfo.getInstance().m_cOrdealShip = PacketStructures.getObjectType<OrdealShip>( ref objTemp );
								break;

							case PACKETDATANAME.CASH:
								UserInfo.getInstance().m_cAccountInfo.cash = int.Parse(strValue);
								UserInfo.getInstance().RefreshUI();
								break;

							case PACKETDATANAME.SPECIAL_REWARD_UID:
								UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID = int.Parse(strValue);
								break;

							case PACKETDATANAME.ORDEAL_SAIL_POINT:
								// Kept for the success callback after the loop.
								nTemp2 = int.Parse(strValue);
								break;
						}
					}
					break;
				
				
				case PACKETNAME.OPEN_ORDEAL_HERO:
					{
						switch( strKey )
						{
						case PACKETDATANAME.HEROLIST:
							_listCharacterServerData = PacketStructures.getObjectListType<Character>( ref objTemp );
							break;

						case PACKETDATANAME.HEROITEMLIST:
							_listItemServerData = PacketStructures.getObjectListType<Item>( ref objTemp );
							break;
						}
					}
					break;
				}
			}


			// Follow-up after all keys are applied; sail time is copied only after the ship has
			// been updated.
			switch( m_strPacketName )
			{
			case PACKETNAME.OPEN_ORDEAL_DATA:
				// Only the data-open reply creates the sail-point timer; the other cases
				// reinitialise it just when it already exists.
				if( SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint == null )
				{
					SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint = new UITimer( UITimer.eTimerType.SAIL_POINT );
				}
				SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint.Init();
				GlobalVariables.g_nSailRemainSec		= UserInfo.getInstance().m_cOrdealShip.remainSailSec;
				break;



			case PACKETNAME.BUY_ORDEAL_SEA_SAIL:
			{
				if( SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint != null )
				{
					SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint.Init();
				}
				GlobalVariables.g_nSailRemainSec		= UserInfo.getInstance().m_cOrdealShip.remainSailSec;



				// Stays -1 when the request carried no COUNT. Example: buying 2 with reward 15
				// reports success with { 2, 15 }.
				int nSailCount = -1;
				if( m_dicSendValues.ContainsKey( PACKETDATANAME.COUNT ) == true )
				{
					nSailCount = (int)m_dicSendValues[PACKETDATANAME.COUNT];
				}

				// These cases report success and exit themselves, so the generic success call at
				// the end is not reached and no second callback fires.
				StartCoroutine( StartSuccessFunc( new object[] { nSailCount, nTemp1 } ) );
				m_strPacketURL				= string.Empty;
				
				yield break;
			}



			case PACKETNAME.ORDEAL_SEA_BOSS_SWEEP:
				break;



			case PACKETNAME.OPEN_ORDEAL_SEA:
			{
				StartCoroutine( StartSuccessFunc( new object[] { _listOrdealMemberServerData } ) );
				m_strPacketURL				= string.Empty;

				yield break;
			}



			case PACKETNAME.CHANGE_ORDEAL_SEA_SHIP:
			{
				GlobalVariables.g_nSailRemainSec		= UserInfo.getInstance().m_cOrdealShip.remainSailSec;
				break;
			}
			
			
			
			case PACKETNAME.ORDEAL_SEA_CHANGE_USER:
			{
				if( SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint != null )
				{
					SingletonTemplate<NetworkInstance>.Instance.m_cTimer_SailPoint.Init();
				}
				GlobalVariables.g_nSailRemainSec		= UserInfo.getInstance().m_cOrdealShip.remainSailSec;
			
				int nSailCount = -1;
				if( m_dicSendValues.ContainsKey( PACKETDATANAME.COUNT ) == true )
				{
					nSailCount = (int)m_dicSendValues[PACKETDATANAME.COUNT];
				}
				
				StartCoroutine( StartSuccessFunc( new object[] { nSailCount, nTemp2 } ) );
				m_strPacketURL				= string.Empty;

				yield break;
			}
			
			case PACKETNAME.OPEN_ORDEAL_HERO:
			{
				// Both other-hero managers are emptied first; items are loaded only when a hero
				// list was also received.
				BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().Clear();
				BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().clearValues();
				
				if( _listCharacterServerData != null )
				{
					BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer( ref _listCharacterServerData, PACKETNAME.ORDEAL_HERO_LIST, true );
					
					if( _listItemServerData != null )
					{
						BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer( ref _listItemServerData, true );
					}
				}
				break;
			}
			}
			
			
			// Cases that only break end up here and report success with no arguments.
			StartCoroutine( StartSuccessFunc( new object[] { } ) );
		}
		else
		{
			// An empty reply is reported as a failure. A reply that does not parse to an object
			// exits earlier, also as a failure.
			StartCoroutine( StartFailFunc( new object[] { } ) );
		}

		// Reached on the normal path and after an empty reply; every early exit above clears the
		// URL itself.
		m_strPacketURL				= string.Empty;
	}
}
