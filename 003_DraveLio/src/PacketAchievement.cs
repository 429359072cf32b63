/*
 * Builds achievement requests (reward, complete, increase, list) and the hidden-piece info request
 * for the game server, then parses the JSON reply in a coroutine. sendPacket takes the packet name
 * as its first argument and an object array of parameters as its second, fills m_dicSendValues and
 * hands off to the base class. Process deserializes m_strResponseString, checks the error code and
 * message entries, and routes the other entries by packet name into the inventory, collection
 * book, achievement and account managers. It ends by starting a success coroutine with
 * packet-specific arguments or a fail coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using App.StaticHolders;

public class PacketAchievement : PacketBase
{
	public PacketAchievement()
	{
	}

	public override void sendPacket( params object[] _arglist )
	{
		if( _arglist.Length <= 0 )
		{
			return;
		}

		if( _arglist[0] == null )
		{
			return;
		}

		// Cleared so each send starts with no parameters left from an earlier request.
		m_dicSendValues.Clear();
		string strValue = string.Empty;
		
		string strPacketName = _arglist[0].ToString();
		if( strPacketName == null || strPacketName.Length <= 0 )
		{
			Debug.LogError( StringTable.GetString(46411) );
			return;
		}

		// The request URL is the game server base URL followed by the packet name.
		m_strPacketURL = Settings.GAME_SERVER_URL + strPacketName;
		
		switch( strPacketName )
		{
			case Achieve.PACKET_ACHIEVE_REWARD :
			case Achieve.PACKET_ACHIEVE_COMPLETE :
			{
				// Reward and complete read a second argument as an object array; its first element
				// is sent as an int under KEY_TYPE, and an empty string sends nothing.
				object[] objList = _arglist[1] as object[];
				strValue = objList[0].ToString();
				if( strValue != null && strValue.Length > 0 )
				{
					m_dicSendValues.Add( Achieve.KEY_TYPE, int.Parse( strValue ) );
				}
			}
			break;
			
			case Achieve.PACKET_ACHIEVE_INCREASE :
			{
				object[] objList = _arglist[1] as object[];
				int iType = 0;
				try
				{
					// A value that does not parse is logged, and code 0 is still sent together
					// with the data list from the second element.
					iType = int.Parse( objList[0].ToString() );
				}
				catch( System.Exception ex )
				{
					Debug.LogError( "Achieve.PACKET_ACHIEVE_INCREASE Exception : " + ex.ToString() );
				}
				m_dicSendValues.Add( Achieve.KEY_CODE, iType );
				List<Dictionary<string, object>> objList2 = objList[1] as List<Dictionary<string, object>>;
				m_dicSendValues.Add( Achieve.KEY_DATA, objList2 );
			}
			break;

			// The list request sends no parameters.
			case Achieve.PACKET_ACHIEVE_LIST :
			break;
			
			case Account.PACKET_ACCOUNT_HIDDENPIECE_INFO :
			{
				object[] objList = _arglist[1] as object[];
				strValue = objList[0].ToString();
				if( strValue != null && strValue.Length > 0 )
				{
					m_dicSendValues.Add( Account.KEY_REWARD_CODE, int.Parse( strValue ) );
				}
			}
			break;
		}

		// Called only after the URL and parameters are set.
		base.sendPacket();
	}
	
	private void sendPacketIncrease( object[] _objList )
	{
		// Sends the first two elements as strings under KEY_TYPE and KEY_PROGRESS, each only when
		// non-empty, whereas sendPacket stores parsed ints.
		string strValue = "";
		strValue = _objList[0].ToString();
		if( strValue != null && strValue.Length > 0 )
		{
			m_dicSendValues.Add( Achieve.KEY_TYPE, strValue );
		}

		strValue = _objList[1].ToString();
		if( strValue != null && strValue.Length > 0 )
		{
			m_dicSendValues.Add( Achieve.KEY_PROGRESS, strValue );
		}
	}

	private void sendPacketReward( object[] _objList )
	{
		string strValue = "";
		strValue = _objList[0].ToString();
		if( strValue != null && strValue.Length > 0 )
		{
			m_dicSendValues.Add( Achieve.KEY_TYPE, strValue );
		}
	}

	public override void recvPacket( params object[] _arglist )
	{
		base.recvPacket( _arglist );
	}

	protected override IEnumerator Process()
	{
		string strRecvDatas = m_strResponseString;
		// The raw reply is logged only in debug builds.
		if( Debug.isDebugBuild )
		{
			Debug.ColorLog( strRecvDatas, "white" );
		}

		string key = "";
		string value = "";
		// Starts at -1, so the success branch after the loop runs only if the reply carried an
		// error code entry equal to 0.
		int iErrorCode = -1;

		int nType = 0;
		int nOutcomeNum = 0;
		int nTopUserScore = 0;
		List<int> listPersonalRewardAchieveList = null;
		List<Item> listLoot = new List<Item>();

		if( strRecvDatas != null &&
			strRecvDatas.Length > 0 )
		{
			m_dicObjects = Json.Deserialize(strRecvDatas) as Dictionary<string, object>;
			if( m_dicObjects == null )
			{
				// A reply that is not a JSON object clears the URL and reports failure.
				m_strPacketURL = string.Empty;
				UnityEngine.Coroutine coHandle = StartCoroutine( StartFailFunc() );
				yield break;
			}
			
			foreach( KeyValuePair<string, object> kvp in m_dicObjects )
			{
				key = "";
				value = "";
				
				// Entries with a null or empty key or value are skipped.
				if( kvp.Key == null || kvp.Value == null )
				{
					continue;
				}
				
				key = kvp.Key.ToString();
				value = kvp.Value.ToString();
				
				if( key == null || key.Length <= 0 ||
					value == null || value.Length <= 0 )
				{
					continue;
				}

				switch( key )
				{
					case PacketBase.KEY_ERRORCODE :
					{
						// Processing stops at the first nonzero code; entries handled earlier in
						// the loop have already taken effect, and no success coroutine starts.
						iErrorCode = int.Parse( value );
						if( iErrorCode != 0 )
						{
							this.PacketFailCode( iErrorCode );
							m_strPacketURL = string.Empty;
							yield break;
						}
					}
					// The error code entry is not passed on to the packet-specific handling below.
					continue;
						
					case PacketBase.KEY_MESSAGE :
					{
						// Any message other than this string table entry is shown in a one-button
						// popup and ends processing without starting a success or fail coroutine.
						if( value != StringTable.GetString(48539) )
						{
							UIPopup_Default popupDefault = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, value );
							m_strPacketURL = string.Empty;
							yield break;
						}
						else
						{
							continue;
						}
					}
				}
					
				object objRecv = kvp.Value;
				switch( m_strPacketName )
				{
					case Achieve.PACKET_ACHIEVE_REWARD :
					{
						switch( key )
						{
							case Account.KEY_REWARD_CODE :
							{
								nType = int.Parse( value );
							}
							break;

							case PacketBase.KEY_MATCH_COUNT :
							{
								nOutcomeNum = int.Parse( value );
							}
							break;

							case Account.KEY_POINT :
							{
								nTopUserScore = int.Parse( value );
							}
							break;

							case PacketBase.KEY_LOOT :
							{
								listLoot = PacketStructures.getObjectListType< Item >( ref objRecv );
								// Loot is added to the inventory before collection book and log
								// handling.
								BaseListManager< InvenItemManager, InvenItemInfo, long >.getInstance().setItemList_FromServer( ref listLoot, false );

								List<int> equipCodes = new List<int>();

								// Collects distinct equipment codes so their definitions come from
								// one lookup; loot codes 5, 5, 7 give the list [5, 7].
								for( int i = 0; i < listLoot.Count; i++ )
								{
									if( listLoot[i].type == eITEM_TYPE.EQUIP )
									{
										if( !equipCodes.Contains( listLoot[i].code ) )
										{
											equipCodes.Add( listLoot[i].code );
										}
									}
								}

								Dictionary<int, ItemBase> dicComposeInfo = ItemManager.getInstance().getItems( equipCodes );
								equipCodes = new List<int>();

								for( int i = 0; i < listLoot.Count; i++ )
								{
									if( listLoot[i].type == eITEM_TYPE.EQUIP )
									{
										EquipmentInfo equipInfo = null;
										
										if( null != dicComposeInfo )
										{
											if( dicComposeInfo.ContainsKey( listLoot[i].code ) )
											{
												equipInfo = dicComposeInfo[ listLoot[i].code ] as EquipmentInfo;
											}
										}

										// Each equipment item is logged with its definition, or
										// with null when the lookup has none, and added to the
										// collection book; ships and buddies are only added to the
										// book.
										SendLog.SL_GetSoulArmor( (int)eSOURCE_TYPE.ACHIEVE, listLoot[i], equipInfo );
										CollectionBookManager.getInstance().AddBook( listLoot[i] );
									}
									else if( listLoot[i].type == eITEM_TYPE.SHIP || listLoot[i].type == eITEM_TYPE.BUDDY )
									{
										CollectionBookManager.getInstance().AddBook( listLoot[i] );
									}
								}
							}
							break;
						}
					}
					break;

					case Achieve.PACKET_ACHIEVE_INCREASE :
					{
						switch( key )
						{
							case Achieve.KEY_DATA :
							{
								List< Achieve > listAchieve = PacketStructures.getObjectListType< Achieve >( ref objRecv );
								if( !ManagerBase< AchievementManager >.getInstance().setAchieveList( listAchieve, true ) )
								{
									continue;
								}
							}
							break;
						}	
					}
					break;

					case Achieve.PACKET_ACHIEVE_LIST :
					{
						switch( key )
						{
							case Achieve.KEY_DATA :
							{
								// The refresh time is stamped from server time before the list is
								// applied.
								ManagerBase< AchievementManager >.getInstance().m_dtRefreshedDate = SingletonTemplate< DontDestroyInstance >.Instance.ServerTime;
								List< Achieve > listAchieve = PacketStructures.getObjectListType< Achieve >( ref objRecv );
								if( !ManagerBase< AchievementManager >.getInstance().setAchieveList( listAchieve, false ) )
								{
									continue;
								}
							}
							break;
						}	
					}
					break;
					
					case Account.PACKET_ACCOUNT_HIDDENPIECE_INFO :
					{
						switch( key )
						{
							case Achieve.KEY_DATA :
							{
								// String IDs become ints, so ["12", "40"] yields [12, 40]; the
								// list is created lazily and stays null when no IDs arrive.
								List<string> listID = PacketStructures.getObjectStringList( ref objRecv );
								if( null == listID ) break;
								
								if( listID.Count <= 0 ) break;
								
								for( int i = 0; i < listID.Count; ++i )
								{
									if( null == listPersonalRewardAchieveList )
									{
										listPersonalRewardAchieveList = new List<int>();
									}
									
									listPersonalRewardAchieveList.Add( int.Parse( listID[i] ) );
									
								}
							}
							break;

							case Account.KEY_USER_INFO :
							{
								Account tmpAccInfo = PacketStructures.getObjectType< Account >( ref objRecv );
								if( null == tmpAccInfo ) break;
								
								// Replaces the stored account info and refreshes the top bar to
								// show it.
								UserInfo.getInstance().setAccountInfo( tmpAccInfo );
								
								UI_Manager.Instance.cTopBar.Refresh();
							}
							break;
						}
					}
					break;
				}
			}

			if( iErrorCode == 0 )
			{
				switch( m_strPacketName )
				{
					case Achieve.PACKET_ACHIEVE_REWARD :
					{
						// Passes the reward code, match count, point value and loot collected from
						// the reply.
						UnityEngine.Coroutine coHandle = StartCoroutine( StartSuccessFunc( iErrorCode, nType, nOutcomeNum, nTopUserScore, listLoot ) );
					}
					break;

					case Achieve.PACKET_ACHIEVE_COMPLETE :
					{
						// Complete reports the type that was sent, read back from the request
						// parameters; without it, failure is reported.
						if( m_dicSendValues.ContainsKey( Achieve.KEY_TYPE ) )
						{
							UnityEngine.Coroutine coHandle = StartCoroutine( StartSuccessFunc( (int)m_dicSendValues[ Achieve.KEY_TYPE ]) );
						}
						else
						{
							UnityEngine.Coroutine coHandle = StartCoroutine( StartFailFunc() );
						}
					}
					break;

					case Account.PACKET_ACCOUNT_HIDDENPIECE_INFO :
					{
						// May pass null when the reply had no IDs.
						UnityEngine.Coroutine coHandle = StartCoroutine( StartSuccessFunc( listPersonalRewardAchieveList ) );
					}
					break;

					default :
					{
						UnityEngine.Coroutine coHandle = StartCoroutine( StartSuccessFunc() );
					}
					break;
				}
			}
		}
		else
		{
			// A null or empty reply reports failure.
			UnityEngine.Coroutine coHandle = StartCoroutine( StartFailFunc() );
		}

		// Cleared here as on every other exit path.
		m_strPacketURL = string.Empty;
	}
}
