/*
 * Sends friend requests to the game server and handles their replies. sendPacket resets
 * m_dicSendValues, sets m_strPacketURL from the request path and, for each path, copies elements
 * of the second argument into the values: the three named friend actions send function_idx, and
 * further paths matched through StringTable.Get send one to four values. Process reads the JSON
 * reply and stops on a nonzero failcode or an unexpected status string. For one request it loads
 * hero and equipment lists, then opens a popup and starts a success coroutine chosen by
 * m_strPacketName. m_strPacketURL is cleared on every exit from Process.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.StaticHolders;

public class PacketFriend : PacketBase
{
	
	public PacketFriend()
	{
	}
	
	public override void sendPacket(params object[] _arglist)
	{
		// This return happens before anything is reset. Later early returns come after the clear
		// and the URL change, and then nothing is sent.
		if( 0 >= _arglist.Length )
		{
			return;
		}
		
		if( null == _arglist[0] )
		{
		    return;
		}

        m_dicSendValues.Clear();
	        
        string strRequest = string.Empty;
		string strTemp    = string.Empty;
		
		strRequest = _arglist[0].ToString();
		
		if( null == strRequest )
		{
			return;
		}
		
		if( 0 >= strRequest.Length )
		{
			return;
		}
		
		m_strPacketURL = Settings.GAME_SERVER_URL + strRequest;
		switch( strRequest )
		{
		// friend/list is sent with no values.
		case "friend/list":
			break;
		case "friend/helper":
		case "friend/decline":
		case "friend/accept":
			{
				if( null == _arglist[1] )
				{
					return;
				}
				
				object[] objAttr = (object[]) _arglist[ 1 ];
				
				strTemp = objAttr[0].ToString();
				// An empty first element cancels the send rather than sending the action without
				// function_idx.
				if( null == strTemp || 0 >= strTemp.Length )
				{
					return;
				}
				else
				{
					m_dicSendValues.Add("function_idx", strTemp );
				}
			}
			break;
		default:
			if( strRequest == StringTable.Get( 41337 ) )
			{
				if( null == _arglist[1] )
				{
					return;
				}
				
				object[] objAttr = (object[]) _arglist[ 1 ];
				
				strTemp = objAttr[0].ToString();
				if( null == strTemp || 0 >= strTemp.Length )
				{
					return;
				}
				else
				{
					// This path sends the first element under a key looked up from the string
					// table instead of under function_idx.
					m_dicSendValues.Add( StringTable.Get( 45579 ), strTemp );
				}
			}
			else if( strRequest == StringTable.Get( 41218 ) || strRequest == StringTable.Get( 41360 ) )
			{
				if( null == _arglist[1] )
				{
					return;
				}
				
				object[] objAttr = (object[]) _arglist[ 1 ];
				
				strTemp = objAttr[0].ToString();
				if( null == strTemp || 0 >= strTemp.Length )
				{
					return;
				}
                
                Debug.Log("function_idx : " + strTemp);
                m_dicSendValues.Add("function_idx", strTemp );
                
                strTemp = objAttr[1].ToString();
                // If the second element is empty the request is not sent, even though function_idx
                // was already added; the next sendPacket clears it.
                if( null == strTemp || 0 >= strTemp.Length )
                {
                    return;
                }
                else
                {
                    m_dicSendValues.Add( StringTable.Get( 45630 ), strTemp );
                }
			}
			else if( strRequest == StringTable.Get( 41383 ) )
			{
				if( null == _arglist[1] )
				{
					return;
				}
				
				object[] objAttr = (object[]) _arglist[ 1 ];
				
				strTemp = objAttr[0].ToString();
				// This path needs four elements. Each is added only when it is not empty, so empty
				// values are left out of the request, and the last three must parse as integers or
				// int.Parse throws.
				if( null != strTemp && 0 < strTemp.Length )
				{
					m_dicSendValues.Add("function_idx", strTemp );
				}
				
				strTemp = objAttr[1].ToString();
				if( null != strTemp && 0 < strTemp.Length )
				{
					m_dicSendValues.Add( StringTable.Get( 45630 ), int.Parse( strTemp ) );
				}
				
				strTemp = objAttr[2].ToString();
				if( null != strTemp && 0 < strTemp.Length )
				{
					m_dicSendValues.Add( StringTable.Get( 46668 ), int.Parse( strTemp ) );
				}
				
				strTemp = objAttr[3].ToString();
				if( null != strTemp && 0 < strTemp.Length )
				{
					m_dicSendValues.Add( StringTable.Get( 46077 ), int.Parse( strTemp ) );
				}
			}
			break;
		}

		base.sendPacket();
	}
	
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket( _arglist );
	}
	
	protected override IEnumerator Process()
	{
		string strTemp = string.Empty;
		
		strTemp = m_strResponseString;
		
		Debug.ColorLog( strTemp, "cyan" );

		string strKey =string.Empty;
		string strValue =string.Empty;
		int nErrCode =-1;

		if( null != strTemp )
		{
			if( 0 < strTemp.Length )
			{
				m_dicObjects = Json.Deserialize( strTemp ) as Dictionary<string, object>;

				if( null == m_dicObjects )
				{
					StartCoroutine( StartFailFunc() );
					m_strPacketURL = string.Empty;
					yield break;
				}

				foreach( KeyValuePair<string, object> kvp in m_dicObjects )
				{
					strKey = string.Empty;
					strValue = string.Empty;
					
					if( null == kvp.Key || null == kvp.Value )
					{
						continue;
					}
					
					strKey = kvp.Key.ToString();
					strValue = kvp.Value.ToString();
					if( null == strKey || 0 >= strKey.Length || null == strValue || 0 >= strValue.Length )
					{
						continue;
					}
					
					switch( strKey )
					{
					case "failcode":
						// A failcode of 0 moves on to the next key. Any other value reports the
						// code and ends before any popup or success coroutine.
						nErrCode = int.Parse( strValue );
						
						if( 0 != nErrCode )
						{
							PacketFailCode( nErrCode );
							m_strPacketURL = string.Empty;
							yield break;
						}
						continue;
					}

					if( strKey == StringTable.Get( 11501 ) )
					{
						// The value of this key must equal a fixed string-table entry. Any other
						// value is shown as the message of a one-button popup, and processing
						// stops there.
						if( strValue != StringTable.Get( 48539 ) )
						{
							UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue, false, string.Empty, true, true, false, StringTable.Get( 47438 ), true );
							m_strPacketURL = string.Empty;
							yield break;
						}
						continue;
					}

					object objValue = kvp.Value;
					// Only for this request are the heroes and equips lists converted and passed
					// to OtherHeroManager and OtherHeroItemManager; other keys are ignored.
					if( m_strPacketName == StringTable.Get( 41360 ) )
					{
						switch( strKey )
						{
						case "heroes":
							List<Character> tempCharacter = new List<Character>();
							tempCharacter = PacketStructures.getObjectListType<Character>( ref objValue );
							BaseListManager< OtherHeroManager, InvenHeroInfo, long >.getInstance().setCharacterList_FromServer( ref tempCharacter, string.Empty, true );

							break;
						case "equips":
							List<Item> tempItem = new List<Item>();
							tempItem = PacketStructures.getObjectListType<Item>( ref objValue );
							BaseListManager< OtherHeroItemManager, InvenItemInfo, long >.getInstance().setItemList_FromServer( ref tempItem, true );

							break;
						}
					}
                }

				switch( m_strPacketName )
				{
				case "friend/helper":
					UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringTable.Get( 269733 ), true, string.Empty, true, true, false, StringTable.Get( 47438 ), true );
					
					// The success coroutine receives the function_idx string that was sent. If the
					// request carried none, only the popup is shown.
					if( true == m_dicSendValues.ContainsKey( "function_idx" ) )
					{
	                    Coroutine CR_StartSuccess = StartCoroutine( StartSuccessFunc( m_dicSendValues[ "function_idx" ] ) );
					}
					m_strPacketURL = string.Empty;
					yield break;
				case "friend/decline":
					UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringTable.Get( 269793 ), true, string.Empty, true, true, false, StringTable.Get( 47438 ), true );
					// After its popup, friend/decline leaves the switch and reaches the success
					// coroutine without arguments below.
					break;
				case "friend/accept":
					UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringTable.Get( 269818 ), true, string.Empty, true, true, false, StringTable.Get( 47438 ), true );
					
					if( true == m_dicSendValues.ContainsKey( "function_idx" ) )
					{
	                    Coroutine CR_StartSuccess = StartCoroutine( StartSuccessFunc( m_dicSendValues[ "function_idx" ] ) );
					}
	                m_strPacketURL = string.Empty;
	                yield break;
				default:
					if( m_strPacketName == StringTable.Get( 41218 ) )
					{
						UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringTable.Get( 269768 ), true, string.Empty, true, true, false, StringTable.Get( 47438 ), true );
					}
					break;
				}

				// Reached by friend/decline, friend/list and every other path. Unlike the
				// formation packet, success starts here whether or not the reply carried a
				// failcode.
				Coroutine CR_StartFinish = StartCoroutine( StartSuccessFunc() );
				m_strPacketURL = string.Empty;
				yield break;
            }
        }

		// Reached only when the response is null or empty; a body that is not a JSON object starts
		// the fail callback earlier.
		Coroutine CR_StartFail = StartCoroutine( StartFailFunc() );
		m_strPacketURL = string.Empty;
	}
}
