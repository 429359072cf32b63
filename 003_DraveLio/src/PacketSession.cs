/*
 * Builds and queues the server requests for sign-in, user info, init and time sync, then reads
 * each JSON reply into game-wide state. sendPacket takes a packet name and an argument array and
 * sets m_strPacketURL. It fills m_dicSendValues and picks a plain or AES-encrypted body, with
 * matching headers, from Settings.USE_CIPHER_PACKET. It then hands the request to NetManager,
 * passing recvFucntion, and starts it synchronously. Process reads m_strResponseString and stops
 * at the first sign of failure; otherwise it routes each key by m_strPacketName into
 * ShopDataManager, UserInfo, Settings or the server time, and ends by starting a success
 * coroutine.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Sends the login-phase requests and parses their replies. Every reply goes through Process, which
/// clears m_strPacketURL on each path.
/// </summary>
public class PacketSession : PacketBase
{
	/// <summary>
	/// Expects _arglist[0] to be the packet name and, for sign-in and user info, _arglist[1] to be
	/// an object[] of parameters. A null or empty list, a null or empty name, or a name matching no
	/// case queues nothing, although m_strPacketURL is still set for any non-empty name.
	/// </summary>
	public override void sendPacket( params System.Object[] _arglist )
	{
		if( _arglist == null || ( _arglist.Length <= 0 ) )	return;

		if( _arglist[0] == null ) return;

		string strPacketName			= string.Empty;
		string jsonStringValues			= string.Empty;
		string argv						= string.Empty;

		// Cleared on every call so values from the previous packet never leak into this body; the
		// init case relies on this to send an empty JSON object.
		m_dicSendValues.Clear();

		Dictionary<string, string> dicRequestHeader = null;

		// ―――――――――――――  Set packet values  ―――――――――――――
		{
			strPacketName = _arglist[0].ToString();
			if( strPacketName == null || strPacketName.Length <= 0 ) return;

			// The URL is the server base plus the packet name; it is assigned before the switch,
			// so it keeps this value even when a later check returns early.
			m_strPacketURL = Settings.GAME_SERVER_URL + strPacketName;

			switch( strPacketName )
			{
			case ePACKET_API.PACKET_API_ACCOUNT_SIGNIN:
				{
					// obj must hold at least six entries. Each is checked in order, and the first
					// null or empty one returns before anything is sent, leaving m_dicSendValues
					// partly filled until the next call clears it.
					if( _arglist[1] == null ) return;

					System.Object[] obj = ( object[] )_arglist[1];

					if( obj[0] == null ) return;
					argv = obj[0].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_1 + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_1, argv );

					if( obj[1] == null ) return;
					argv = obj[1].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_2 + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_2, argv );

					if( obj[2] == null ) return;
					argv = obj[2].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_3 + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_3, argv );

					if( obj[3] == null ) return;
					argv = obj[3].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_4 + argv );
					// The fourth parameter is sent as a number, not a string: "3" becomes 3 in the
					// JSON, and text that is not an integer makes int.Parse throw.
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_4, int.Parse( argv ) );

					if( obj[4] == null ) return;
					argv = obj[4].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_5 + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_5, argv );

					if( obj[5] == null ) return;
					argv = obj[5].ToString();
					// Unlike the first five, the sixth parameter may be an empty string and is
					// still sent.
					if( argv == null ) return;

					Debug.Log( ePACKET_LOG.SIGNIN_PARAM_6 + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_6, argv );

					// Serialized only after all six keys are added, so a request never goes out
					// with just some of them.
					jsonStringValues = JsonMapper.ToJson( m_dicSendValues );

					dicRequestHeader = new Dictionary<string,string>();
					// The two format headers carry the cipher value or the plain value so the
					// server knows how to read the body; the token and PID headers follow in both
					// modes.
					if( true == Settings.USE_CIPHER_PACKET )
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_CIPHER );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_CIPHER );
					}
					else
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_PLAIN );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_PLAIN );
					}
					dicRequestHeader.Add( ePACKET_HEADER.GAME_TOKEN, SDKManager.GAME_TOKEN );
					dicRequestHeader.Add( ePACKET_HEADER.PID, SDKManager.PID );

					if( true == Settings.USE_CIPHER_PACKET )
					{
						Debug.Log( ePACKET_LOG.SEND_JSON + jsonStringValues );
						// In cipher mode the JSON is AES-encrypted first and the UTF-8 bytes of
						// the encrypted string are posted; the plain branch posts the UTF-8 bytes
						// of the JSON itself.
						string str = AES128.AES.Encrypt( jsonStringValues );
						byte[] bytes = Encoding.UTF8.GetBytes(str);
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,bytes, dicRequestHeader, this.recvFucntion, true );
						Debug.Log( ePACKET_LOG.SIGNIN_SENT );
					}
					else
					{
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,Encoding.UTF8.GetBytes( jsonStringValues ), dicRequestHeader, this.recvFucntion, true );
					}

					// Starts NetManager in synchronous mode after queueing; the reply comes back
					// through recvFucntion, which was passed with the request.
					NetManager.Instance.start( NetManager.eNETSYNCTYPE.SYNCHRONOUS );
				}break;
			case ePACKET_API.PACKET_API_USER_INFO:
				{
					if( _arglist[1] == null ) return;

					// User info needs one non-empty parameter in obj[0]; without it the method
					// returns with nothing queued.
					System.Object[] obj = ( object[] )_arglist[1];

					if( obj[0] == null ) return;
					argv = obj[0].ToString();
					if( argv == null || argv.Length <= 0 ) return;

					Debug.Log( ePACKET_LOG.USER_INFO_PARAM + argv );
					m_dicSendValues.Add( ePACKET_KEY.SEND_PARAM_1, argv );

					jsonStringValues = JsonMapper.ToJson( m_dicSendValues );

					dicRequestHeader = new Dictionary<string,string>();
					if( true == Settings.USE_CIPHER_PACKET )
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_CIPHER );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_CIPHER );
					}
					else
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_PLAIN );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_PLAIN );
					}
					dicRequestHeader.Add( ePACKET_HEADER.GAME_TOKEN, SDKManager.GAME_TOKEN );
					dicRequestHeader.Add( ePACKET_HEADER.PID, SDKManager.PID );

					if( true == Settings.USE_CIPHER_PACKET )
					{
						Debug.Log( ePACKET_LOG.SEND_JSON + jsonStringValues );
						string str = AES128.AES.Encrypt( jsonStringValues );
						byte[] bytes = Encoding.UTF8.GetBytes(str); // 패킷을 바이트 배열로변환;
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,bytes, dicRequestHeader, this.recvFucntion, true );
						Debug.Log( ePACKET_LOG.SENT_URL + m_strPacketURL );
					}
					else
					{
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,Encoding.UTF8.GetBytes( jsonStringValues ), dicRequestHeader, this.recvFucntion, true );
					}

					NetManager.Instance.start( NetManager.eNETSYNCTYPE.SYNCHRONOUS );
				}break;
			case ePACKET_API.PACKET_API_INIT:
				{
					// m_dicSendValues was just cleared, so init posts an empty JSON object with
					// the usual headers.
					jsonStringValues = JsonMapper.ToJson( m_dicSendValues );

					dicRequestHeader = new Dictionary<string,string>();
					if( true == Settings.USE_CIPHER_PACKET )
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_CIPHER );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_CIPHER );
					}
					else
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_PLAIN );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_PLAIN );
					}
					dicRequestHeader.Add( ePACKET_HEADER.GAME_TOKEN, SDKManager.GAME_TOKEN );
					dicRequestHeader.Add( ePACKET_HEADER.PID, SDKManager.PID );

					if( true == Settings.USE_CIPHER_PACKET )
					{
						Debug.Log( ePACKET_LOG.SEND_JSON + jsonStringValues );
						string str = AES128.AES.Encrypt( jsonStringValues );
						byte[] bytes = Encoding.UTF8.GetBytes(str); // 패킷을 바이트 배열로변환;
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,bytes, dicRequestHeader, this.recvFucntion, true );
						Debug.Log( ePACKET_LOG.INIT_SENT );
					}
					else
					{
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,Encoding.UTF8.GetBytes( jsonStringValues ), dicRequestHeader, this.recvFucntion, true );
					}

					NetManager.Instance.start( NetManager.eNETSYNCTYPE.SYNCHRONOUS );
				}break;
			case ePACKET_API.PACKET_API_SYNC_TIME:
				{
					// Time sync posts a fixed body string rather than serializing m_dicSendValues.
					jsonStringValues = ePACKET_KEY.SYNC_TIME_BODY;

					dicRequestHeader = new Dictionary<string,string>();
					if( true == Settings.USE_CIPHER_PACKET )
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_CIPHER );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_CIPHER );
					}
					else
					{
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_1, ePACKET_HEADER.VALUE_PLAIN );
						dicRequestHeader.Add( ePACKET_HEADER.HEADER_KEY_2, ePACKET_HEADER.VALUE_PLAIN );
					}
					dicRequestHeader.Add( ePACKET_HEADER.GAME_TOKEN, SDKManager.GAME_TOKEN );
					dicRequestHeader.Add( ePACKET_HEADER.PID, SDKManager.PID );
					// Only time sync adds this flag; true.ToString() gives "True", which is
					// lowered to "true".
					dicRequestHeader.Add( ePACKET_HEADER.SYNC_FLAG, true.ToString().ToLower() );

					if( true == Settings.USE_CIPHER_PACKET )
					{
						Debug.Log( ePACKET_LOG.SEND_JSON + jsonStringValues );
						string str = AES128.AES.Encrypt( jsonStringValues );
						byte[] bytes = Encoding.UTF8.GetBytes(str); // 패킷을 바이트 배열로변환;
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,bytes, dicRequestHeader, this.recvFucntion, true );
						Debug.Log( ePACKET_LOG.SENT_URL + m_strPacketURL );
					}
					else
					{
						NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL,Encoding.UTF8.GetBytes( jsonStringValues ), dicRequestHeader, this.recvFucntion, true );
					}

					NetManager.Instance.start( NetManager.eNETSYNCTYPE.SYNCHRONOUS );
				}break;
			}
		}
	}

	/// <summary>
	/// Adds nothing of its own and defers entirely to PacketBase.
	/// </summary>
	public override void recvPacket( params System.Object[] _arglist )
	{
		base.recvPacket(_arglist);
	}

	/// <summary>
	/// Reads the reply stored in m_strResponseString. Every exit is a yield break, and the outcome
	/// is reported by starting StartSuccessFunc or StartFailFunc as separate coroutines, or by
	/// calling the error handlers.
	/// </summary>
	protected override IEnumerator Process()
	{
		string responseText = m_strResponseString;
		Debug.ColorLog(responseText, ePACKET_LOG.RESPONSE_COLOR);

		string currentKey = string.Empty;
		string currentValue = string.Empty;

		// Starts empty, so the user-info success call gets an empty list when the reply has no
		// account list key.
		List<Account> AccountList = new List<Account>();

		// Stays -1 if the reply has no result code key; that case is not treated as failure and
		// can still reach the success routine.
		int ResultCode = -1;

		// 수신 패킷이 없을 경우
		if( null == responseText || responseText.Length <= 0 )
		{
			// 실패
			StartCoroutine( StartFailFunc() );
			m_strPacketURL = string.Empty;
			yield break;
		}

		// 받은 패킷 Object화
		m_dicObjects = Json.Deserialize(responseText) as Dictionary<string, object>;
		// A body that does not parse to a JSON object starts the fail routine.
		if( null == m_dicObjects )
		{
			StartCoroutine( StartFailFunc() );
			m_strPacketURL = string.Empty;
			yield break;
		}

		// Entries are handled one by one, so an entry that stops the loop (bad code or error
		// message) leaves any earlier entries already applied to game state.
		foreach(var CurrentEntry in m_dicObjects)
		{
			currentKey = string.Empty;
			currentValue = string.Empty;

			// Key, Value가 null 일경우 다음 걸로 넘기기
			if(( null == CurrentEntry.Key) || ( null == CurrentEntry.Value )) continue;

			// Key와 Value 받기
			currentKey = CurrentEntry.Key.ToString();
			// An entry whose key or value text is empty is skipped, so it affects neither the
			// failure checks nor the packet data.
			currentValue = CurrentEntry.Value.ToString();

			// Key와 Value len이 0 일 경우 다음 걸로 넘기기
			if( ( currentKey == null || currentKey.Length <= 0 ) || ( currentValue == null || currentValue.Length <= 0) ) continue;

			// The result code and error message are checked for every packet type and then
			// continue, so they never reach the per-packet switch below.
			switch(currentKey)
			{
			// Example: "0" passes and the loop moves on; "7" calls PacketFailCode(7, EUI_NONE) and
			// stops with no success routine; a non-integer value makes int.Parse throw.
			case ePACKET.RESPONSE_CODE:
				// 성공 실패값 불러오기
				ResultCode = int.Parse(currentValue);

				// 성공값이 아닌 경우
				if( ResultCode != 0 )
				{
					//!< 에러 처리하기
					this.PacketFailCode( ResultCode, eUI_InstanceType.EUI_NONE );
					m_strPacketURL = string.Empty;
					yield break;
				}
				continue;
			// Any message other than the no-error marker is shown in a one-button popup and ends
			// processing without the success routine.
			case ePACKET.RESPONSE_ERR_MSG:
				// 실패값일 경우 팝업을 띄운다
				if( currentValue != ePACKET.RESPONSE_NO_ERROR )
				{
					UIPopup_Default go = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, currentValue, false, string.Empty, true, true, false, ePACKET.ERR_MSG_POPUP_TAG, true );
					m_strPacketURL = string.Empty;
					yield break;
				}
				continue;
			}

			// The raw object, not its string form, is handed to PacketStructures so nested lists
			// and objects can be mapped to typed data.
			System.Object RawValue = CurrentEntry.Value;

			// Packet-specific keys are routed by m_strPacketName; keys not listed for that packet
			// are ignored.
			switch(m_strPacketName)
			{
			case ePACKET_API.PACKET_API_ACCOUNT_SIGNIN:
				{
					switch(currentKey)
					{
					case ePACKET_KEY.API_INIT_CASH_GOODS_INIT_DIC:
						{
							// Replaces the whole cash shop list held by ShopDataManager rather
							// than adding to it.
							ManagerBase<ShopDataManager>.getInstance().m_CashShopList = PacketStructures.getObjectListType<CashShop>(ref RawValue);
							Debug.Log(ePACKET_LOG.CASH_SHOP_COUNT + ManagerBase<ShopDataManager>.getInstance().m_CashShopList.Count);
						}
						break;
					case ePACKET_KEY.API_INIT_RECENTLY_DATA_INIT_DIC:
						{
							//이전에플레이했던 스테이지 컨텐츠 데이터 
							UserInfo.getInstance().recentlyData = PacketStructures.getObjectType<RecentlyData>(ref RawValue);
							Debug.Log(UserInfo.getInstance().recentlyData.recentlyStage);
						}
						break;
					// Copies server-side tuning values into static Settings fields, overwriting
					// the current arena, battle, dungeon, summon and boss entry counts and costs
					// and the intro flag.
					case ePACKET_KEY.API_INIT_SETTING_VALUE_INIT_DIC:
						{
							//게임 데이터 DB 값.
							SettingValueTable SettingTable = PacketStructures.getObjectType<SettingValueTable>(ref RawValue);
							Settings.DEFAULT_RANK_ARENA_JOIN_COUNT = SettingTable.baseArenaCount;
							Settings.NUM_OF_LIMIT_JOIN_CASH_RANK_ARENA = SettingTable.baseArenaCash;
							Settings.DEFAULT_FREE_ARENA_JOIN_COUNT = SettingTable.baseBattleCount;
							Settings.NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA = SettingTable.baseBattleCash;
							Settings.DEFAULT_WEEKRAID_JOIN_COUNT = SettingTable.baseDungeonCount;
							Settings.NUM_OF_LIMIT_JOIN_CASH_RAID_EASY = SettingTable.baseDungeonCash1;
							Settings.NUM_OF_LIMIT_JOIN_CASH_RAID_NORMAL = SettingTable.baseDungeonCash2;
							Settings.NUM_OF_LIMIT_JOIN_CASH_RAID_HARD = SettingTable.baseDungeonCash3;
							Settings.NUM_OF_LIMIT_JOIN_CASH_RAID_VERY_HARD = SettingTable.baseDungeonCash4;
							Settings.SOUL_CASH_JOIN_COST = SettingTable.baseSummonStageCash;
							Settings.MADON_CASH_JOIN_COST = SettingTable.baseBossStageCash;
							Settings.DEFAULT_DEFENCE_MODE_JOIN_COUNT = SettingTable.baseDefenseCount;
							Settings.NUM_OF_MAX_BATTLE_INCREASE_COUNT = SettingTable.maxBattleCashCount;
							Settings.NUM_OF_MAX_SUMMONSTAGE_INCREASE_COUNT = SettingTable.maxSummonStageCashCount;
							Settings.NUM_OF_MAX_BOSS_INCREASE_COUNT = SettingTable.maxBossStageCashCount;
							Settings.NUM_OF_MAX_ARENA_INCREASE_COUNT = SettingTable.maxArenaCashCount;
							Settings.NUM_OF_MAX_DUNGEON_INCREASE_COUNT = SettingTable.maxDungeonCashCount;
							Settings.INTRO_VIEW_FLAG = SettingTable.introView;
						}
						break;
					}
				}break;
			case ePACKET_API.PACKET_API_USER_INFO:
				{
					switch(currentKey)
					{
					// A no-account key is accepted but changes nothing, so AccountList stays
					// empty.
					case ePACKET_KEY.SIGNIN_NO_ACCOUNT:
						break;
					case ePACKET_KEY.SIGNIN_ACCOUNT_INFO_LIST_DIC:
						AccountList = PacketStructures.getObjectListType<Account>(ref RawValue);
						break;
					}
				}break;
			// Init replies are only logged; none of their keys is stored.
			case ePACKET_API.PACKET_API_INIT:
				{
					Debug.Log(ePACKET_LOG.INIT_RESPONSE);
				}break;
			case ePACKET_API.PACKET_API_SYNC_TIME:
				{
					switch(currentKey)
					{
					// The value is parsed as a long and turned into a DateTime by
					// Common.Util.GetDateTime, then stored on the DontDestroyInstance singleton; a
					// non-integer value makes long.Parse throw.
					case ePACKET_KEY.SIGNIN_SERVER_DATE_TICKET:
						// 서버 시간 받아오기
						SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = Common.Util.GetDateTime(long.Parse(RawValue.ToString()));
						break;
					}
				}break;
			}
		}

		// The success call is chosen by the URL, not by m_strPacketName. A URL containing the
		// user-info name passes the collected AccountList, and every other packet gets the
		// no-argument form.
		if(m_strPacketURL.Contains(ePACKET_API.PACKET_API_USER_INFO))
		{
			StartCoroutine( StartSuccessFunc( AccountList ) );
		}
		else
		{
			StartCoroutine( StartSuccessFunc() );
		}
		// Cleared after the success routine is started, matching the failure exits above.
		m_strPacketURL = string.Empty;

		yield break;
	}
}
