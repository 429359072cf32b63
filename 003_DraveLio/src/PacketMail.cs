/*
 * Builds mail requests and handles their responses. sendPacket takes a packet name and a payload,
 * sets the request URL, fills m_dicSendValues with the one value that packet kind needs, and hands
 * off to the base send. Process reads the JSON reply. It stops early on error fields. Otherwise it
 * routes each field by the packet name, updating the mail UI, the inventory and the reward popups.
 * It then starts the success coroutine, or the fail coroutine when the reply is empty or not a
 * JSON object. m_strPacketURL is cleared on every path that leaves Process.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using App.StaticHolders;

using UnityEngine;

public class PacketMail : PacketBase
{
	private static int RECEIPT_LIMITATIONS;

	/// <summary>
	/// Expects _arglist[0] to be the packet name and _arglist[1] to be an object[] whose first
	/// element is the payload. A missing or null name returns without sending. A name that matches
	/// no case is still sent, with no values.
	/// </summary>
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

        // The dictionary is a member reused across sends, so it is cleared here to keep values
        // from an earlier request out of this one.
        m_dicSendValues.Clear();

		string packetName = StringStore.Text;
		string json = StringStore.Text;

		packetName = _arglist[0].ToString();
		if( packetName == null || packetName.Length <= 0 )
		{
			return;
		}

		// 서버 주소를 packetName을 추가해서 설정함.
		m_strPacketURL = Settings.GAME_SERVER_URL + packetName;
        
		switch( packetName )
		{
		// 각각의 메일의 중복 체크 번호를 보냄 - mailSequence
		case ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0:
			{
				// Only a null payload returns early. An arglist with a single element throws
				// IndexOutOfRangeException on this read instead.
				if( _arglist[1] == null )
				{
					return;
				}
				object[] arg = (object[])_arglist[1];
				Mail mail = (Mail)arg[0];
				if( mail != null )
				{
					m_dicSendValues.Add( ETCData.ReplaceXorString.cca39a2a2734b4c2b2b7143021ca65066, mail.mailSequence );
				}
			}			
			break;
		// 다음 받을 것이 있는지
		case ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b:
			{
				if( _arglist[1] == null )
				{
					return;
				}
				object[] arg = (object[])_arglist[1];
				// int.Parse throws FormatException on non-numeric text; for example "3" is sent as
				// 3. An empty string adds no key, but the request still goes out.
				json = arg[0].ToString();
				if( json != null && json.Length > 0 )
				{
					m_dicSendValues.Add( ETCData.ReplaceXorString.c9ea62f53133afca9c5c9ac30c0a93496, int.Parse( json ) );
				}
			}
			break;
		// 우편 수령 - mailUID
		case ETCData.ReplaceXorString.c59b8cc5ed71de47a178cf98899bef4f7:
			{
				if( _arglist[1] == null )
				{
					return;
				}
				object[] arg = (object[])_arglist[1];
				// The id is parsed as a long, so "900000000001" is sent as 900000000001 without
				// overflow.
				json = arg[0].ToString();
				if( json != null && json.Length > 0 )
				{
					m_dicSendValues.Add( ETCData.ReplaceXorString.cca39a2a2734b4c2b2b7143021ca65066, long.Parse( json ) );
				}
			}
			break;
		// 우편 삭제 - mailUID
		case ETCData.ReplaceXorString.c0f377aa4e1e8a97cd1ac8ba22e0928ce:
			{
				if( _arglist[1] == null )
				{
					return;
				}
				object[] arg = (object[])_arglist[1];
				json = arg[0].ToString();
				if( json != null && json.Length > 0 )
				{
					m_dicSendValues.Add( ETCData.ReplaceXorString.cca39a2a2734b4c2b2b7143021ca65066, long.Parse( json ) );
				}
			}
			break;
		// 우편 일괄 삭제 - mailUIDs[]
		case ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e:
			{
				if( _arglist[1] == null )
				{
					return;
				}
				object[] arg = (object[])_arglist[1];
				json = arg[0].ToString();
				if( json != null && json.Length > 0 )
				{
					// Uses its own key and sends a single parsed long, not a list.
					m_dicSendValues.Add( ETCData.ReplaceXorString.cffa6f886b11292356639c1cf02440ce9, long.Parse( json ) );
				}
			}
			break;
		}

		// Every case that passes its null checks reaches this call, including cases that added no
		// value.
		base.sendPacket();
	}
	
	public override void recvPacket( params object[] _arglist )
	{
		base.recvPacket( _arglist );
	}

	//############ UI 호출시 override 하여 구혀할 것 ################
	protected override IEnumerator Process()
	{
		// json 데이터
		string ResponseText = m_strResponseString;
        Debug.ColorLog( ResponseText, ETCData.ReplaceXorString.cea746493849800241d971d2dc7de8aab );

		string currentKey = StringStore.Text;
		string currentValue = StringStore.Text;

		// -1 means the reply carried no fail-code field. Only 2506 changes behaviour after the
		// loop.
		int failCode = -1;
    	
		if( ResponseText != null && ResponseText.Length > 0 )
		{
			m_dicObjects = Json.Deserialize( ResponseText ) as Dictionary<string, object>;
			if( m_dicObjects != null )
			{
				COMMONTYPE.eREWARDTYPE rewardType = COMMONTYPE.eREWARDTYPE.UNKNOWN;
				int postCount	= 0;
				int rewardId	= 0;
				List< Item > items	= null;
				// Fields are handled in the dictionary's enumeration order. If an error field
				// stops the coroutine, fields enumerated before it have already updated the
				// inventory or UI.
				foreach( var currentPair in m_dicObjects )
				{
					currentKey = StringStore.Text;
					currentValue = StringStore.Text;
					
					if( currentPair.Key == null || currentPair.Value == null )
					{
						continue;
					}
					
					currentKey = currentPair.Key.ToString();
					currentValue = currentPair.Value.ToString();
					
					if( currentKey == null || currentKey.Length <= 0 || currentValue == null || currentValue.Length <= 0 )
					{
						continue;
					}
					
					switch( currentKey )
					{
					case ETCData.ReplaceXorString.c2df21b226f2dfd773541e7fd966554b5:
						// A fail code of 0 or 2506 falls through. 2506 then goes on to the success
						// path and sets the overflow flag below.
						failCode = int.Parse(currentValue);
						// A non-zero code other than the mailbox-overflow code aborts without starting
						// either the success or the fail coroutine.
						if( failCode != 0 && failCode != 2506 )
						{
							PacketFailCode( failCode );
							m_strPacketURL = string.Empty;
							
							yield break;
						}
						break;
					case ETCData.ReplaceXorString.c29c5500c730a70c11ffb0b46cf8c5ced:
						// Any value other than the expected constant is shown to the user as the
						// popup text, and processing stops with neither coroutine started.
						if( currentValue != ETCData.ReplaceXorString.c92c1cb6f987bab471dad77f59ca8b523 )
						{
							UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, currentValue );
							m_strPacketURL = string.Empty;
							yield break;
						}
						break;
					}

					// The raw object is kept because the PacketStructures list helpers take it by
					// ref.
					object rawValue = currentPair.Value;

					// Fields that aren't errors are interpreted according to the request that
					// produced this reply.
					switch( m_strPacketName )
					{
						case ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0:
						{
							switch( currentKey )
							{
							case ETCData.ReplaceXorString.c9ea62f53133afca9c5c9ac30c0a93496:
								rewardType	= ( COMMONTYPE.eREWARDTYPE )int.Parse( currentValue );
								break;
							case ETCData.ReplaceXorString.c650b81304ccec3e0068badbc63cd7d9c:
								rewardId	= int.Parse( currentValue );
								break;
							case ETCData.ReplaceXorString.cca9e528415bce8ce75d35059d353853c:
								postCount	= int.Parse( currentValue );
								break;
							case ETCData.ReplaceXorString.cffab7a980fe7c75372ba911b3e7998be:
								items = PacketStructures.getObjectListType< Item >( ref rawValue );
								if( items != null && items.Count > 0 )
								{
									// Collects distinct equipment codes so that getItems is called
									// once. For example, equipment codes 10, 10 and 20 plus one
									// non-equipment item give the lookup list [10, 20].
									List<int> itemCodes = new List<int>();
									int itemIndex = 0;
									for( itemIndex = 0; itemIndex < items.Count; itemIndex++ )
									{
										if( items[itemIndex].type == (int)ITEMTYPE.eBASE.EQUIPMENT )
										{
											if( !itemCodes.Contains(items[itemIndex].code) )
											{
												itemCodes.Add(items[itemIndex].code); // 장비 코드 저장
											}
										}
									}
									Dictionary< int, ItemBase > itemInfos =  ManagerBase< ItemManager >.getInstance().getItems( itemCodes );
									itemCodes = null;
									
									int equipIndex = 0;
									// Logs once per equipment item, not once per code, so the
									// example above produces three log calls. equipment stays null
									// when the lookup has no entry or the entry isn't an
									// EquipmentInfo.
									for( equipIndex = 0; equipIndex < items.Count; equipIndex++ )
									{
										if( (ITEMTYPE.eBASE)items[equipIndex].type != ITEMTYPE.eBASE.EQUIPMENT )
											continue;
										
										EquipmentInfo equipment = null;
										if( itemInfos != null )
										{
											if( itemInfos.ContainsKey(items[equipIndex].code) == true )
											{
												equipment = itemInfos[ items[equipIndex].code ] as EquipmentInfo;
											}
										}
										// 로그 함수 호출
										SendLog.SL_GetSoulArmor( (int)SendLog.getItem.MessageBox, items[equipIndex], equipment );											
									}
									
									// 획득한 물건 처리
									BaseListManager<InvenItemManager,InvenItemInfo,long>.getInstance().setItemList_FromServer( ref items, false );
								}
								break;
							}
						}
							break;
						case ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b:
						{
							switch( currentKey )
							{
							case ETCData.ReplaceXorString.c9ea62f53133afca9c5c9ac30c0a93496:
								rewardType	= ( COMMONTYPE.eREWARDTYPE )int.Parse( currentValue );
								break;
							case ETCData.ReplaceXorString.cca9e528415bce8ce75d35059d353853c:
								postCount		= int.Parse( currentValue );
								// 다음 페이지가 있는지에 대한 값 저장
								UIPost postUI = UI_Manager.Instance.GetUI_Script<UIPost>( eUI_InstanceType.EUI_MAIL );
								if( postUI != null )
								{
									// Stores the count on the open mail UI. It is skipped if that
									// UI isn't found.
									postUI.RECEIVED_POST_CNT = postCount;
								}
								break;
							case ETCData.ReplaceXorString.c4c957c50da1353039d9344e415039630:
								// Each non-null id is parsed as a long and queued for deletion on
								// the mail UI. A non-numeric id throws FormatException and ends
								// the coroutine.
								List< string > deletePostIds = PacketStructures.getObjectStringList(ref rawValue);
							
								if( deletePostIds == null )
									break;
								if( deletePostIds.Count <= 0 )
									break;
								UIPost deleteUI = UI_Manager.Instance.GetUI_Script<UIPost>( eUI_InstanceType.EUI_MAIL );
								if( deleteUI == null )
									break;
								int deleteCount = 0;
								foreach( string deleteId in deletePostIds )
								{
									if( deleteId == null )
										continue;
									Debug.Log("uid==> " + deleteId);
									deleteUI.AddItemToBeDeleted( long.Parse( deleteId ) );
									++deleteCount;
								}
								deletePostIds.Clear();

								break;
							}
						}
							break;
						// Replies to these two requests read no fields here beyond the shared
						// error checks.
						case ETCData.ReplaceXorString.c59b8cc5ed71de47a178cf98899bef4f7:
							break;
						case ETCData.ReplaceXorString.c0f377aa4e1e8a97cd1ac8ba22e0928ce:
							break;
						case ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e:
						{
							switch( currentKey )
							{
							case ETCData.ReplaceXorString.c1ee8e7e93bfbab6d9ec577e42081b4fc:
							{
								UIPost totalCountUI = UI_Manager.Instance.GetUI_Script<UIPost>( eUI_InstanceType.EUI_MAIL );
								if( totalCountUI != null )
								{
									// int.Parse on the value; the total is dropped if the mail UI
									// isn't open.
									totalCountUI.SetMailTotalCount( int.Parse( currentValue ) );
								}
							}
								break;
							case ETCData.ReplaceXorString.c4c957c50da1353039d9344e415039630:
							{
								List< Mail > mails = PacketStructures.getObjectListType< Mail >(ref rawValue);
								
								if( mails == null )
									break;
								if( mails.Count <= 0 )
									break;
								UIPost addPostUI = UI_Manager.Instance.GetUI_Script<UIPost>( eUI_InstanceType.EUI_MAIL );
								if( addPostUI == null )
									break;
								
								// Hands the parsed mails to the mail UI. The list is then cleared,
								// after AddPost has used it.
								addPostUI.AddPost( mails );
								// 메일 요소 추가.
								
								mails.Clear();
							}
								break;
							}
						}
							break;
					}
				}

				// 정성 보상 요소 추가
				switch( m_strPacketName )
				{
					case ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0:
					case ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b:
					{
						// In effect, only a reward type of SUMMON_TICKET opens the result popup.
						// The popup also adds the reward to the collection book and notifies chat,
						// using rewardId from the same reply.
						if( rewardType != COMMONTYPE.eREWARDTYPE.UNKNOWN && rewardType != COMMONTYPE.eREWARDTYPE.GACHAPON && rewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET )
						{
							UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON );
							UIPopup_Common commonPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );
							UIPopup_Gacha_Result gachaResultPopup = ( UIPopup_Gacha_Result )commonPopup.ShowPopup( UIPopup_Common.ePopupType.PT_GACHA_RESULT );
							if( gachaResultPopup != null )
							{
								gachaResultPopup.SetGachaResult( rewardId, false, string.Empty );
								// 컬렉션 북 추가
								CollectionBookManager.getInstance().AddBook( rewardId, ITEMTYPE.eBASE.AVATAR );
								// 소셜 메뉴 전달
								SingletonTemplate< ChatManager >.Instance.NotifyObtainItem( rewardId, ETCData.ReplaceXorString.cf335148160bbe731c17904b25205d63a );
							}
						}
						
						// 2506 gets here only because the error check above let it through. It
						// flags the mail UI as over its limit, and success still follows.
						if( failCode == 2506 )
						{
							// 오버 플로우 처리
							UIPost overLimitUI = UI_Manager.Instance.GetUI_Script<UIPost>( eUI_InstanceType.EUI_MAIL );
							if( overLimitUI != null )
							{
								overLimitUI.OVER_LIMIT = true;
							}
						}
					}
						break;
				}

				// 성공시
				StartCoroutine( StartSuccessFunc( items ) );
			}
			else
			{
				// The reply text was present but did not deserialize to a string-keyed dictionary.
				StartCoroutine( StartFailFunc() );
			}
		}
		else
		{
			// A null or empty response also starts the fail coroutine.
			StartCoroutine( StartFailFunc() );
		}

		// Cleared here as on the early exits, so the URL from this request isn't left set after
		// the response is handled.
		m_strPacketURL = string.Empty;
	}
}
