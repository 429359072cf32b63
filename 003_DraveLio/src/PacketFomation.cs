/*
 * Builds formation requests for the game server and reads the reply. sendPacket takes a request
 * path and an optional object array, resets the shared m_dicSendValues, points m_strPacketURL at
 * the server path, fills values for the two known paths and then hands off to the base class.
 * Process later reads m_strResponseString as a JSON object, stops on a nonzero failcode and walks
 * any formation_list. It starts the success coroutine only if a failcode was read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PacketFomation : PacketBase
{
	public PacketFomation()
	{
	}
	
	public override void sendPacket(params object[] _arglist)
	{
		// An empty argument list or a null request returns before m_dicSendValues is cleared or
		// the URL changes, so nothing is sent.
		if( 0 >= _arglist.Length )
		{
			return;
		}
		
		if( null == _arglist[0] )
		{
		    return;
		}

        // Cleared first so values from the previous request on this instance are not sent again.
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
		// "formation/update" adds the formation id and "Hero.Formation" (UserInfo's stage formation) its four
		// slots, as the account's "formations" holds them; any other path is sent with no values.
		switch( strRequest )
		{
		case "Hero.Formation":
			{
				object[] objAttr = (object[]) _arglist[ 1 ];
				// Expects at least four elements in the second argument and sends them unchanged
				// under f1 to f4; a shorter array throws before anything is sent.
				for( int i = 0; i < 4; i++ )
					m_dicSendValues.Add( "f" + ( i + 1 ), objAttr[ i ] );
			}
			break;
		case "formation/update":
			{
				if( null == _arglist[1] )
				{
					return;
				}
				
				object[] objAttr = (object[]) _arglist[ 1 ];
				
				// An empty id still sends the request, only without formation_id; a non-numeric id
				// makes int.Parse throw before the send.
				strTemp = objAttr[0].ToString();
				
				if( null != strTemp )
				{
					if( 0 < strTemp.Length )
					{
						m_dicSendValues.Add("formation_id", int.Parse(strTemp) );
					}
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
		string strKey =string.Empty;
		string strValue =string.Empty;
		int nErrCode = -1;

        Debug.Log("wwww");
		
		strTemp = m_strResponseString;
		
		int nCurHeroCount =0;
		
		Debug.Log( strTemp );
		if( null != strTemp )
		{
			if( 0 < strTemp.Length )
			{
				// Any result that is not a dictionary, such as a top-level JSON array, is treated
				// as a failure.
				m_dicObjects = Json.Deserialize( strTemp ) as Dictionary<string, object>;
				
				if( null == m_dicObjects )
				{
					StartCoroutine( StartFailFunc() );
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
					// Entries whose value is null or prints as an empty string are skipped; list
					// and dictionary values still pass, because their ToString is not empty.
					if( null == strKey || 0 >= strKey.Length || null == strValue || 0 >= strValue.Length )
					{
						continue;
					}
					
					switch( strKey )
					{
					case "failcode":
						nErrCode = int.Parse( strValue );
						
						// A failcode of 0 only records that the reply carried one. Any other value
						// reports the code, clears the URL and ends without the success coroutine.
						// A non-numeric value makes int.Parse throw.
						if( 0 != nErrCode )
						{
							PacketFailCode( nErrCode );
							m_strPacketURL = string.Empty;
							yield break;
						}
						break;
					case "formation_list":
				    {
                        nCurHeroCount = 0;
				        List<object> objTemps = kvp.Value as List<object>;
                        if( null == objTemps )
                        {
                            // This continue moves on to the next top-level key when formation_list
                            // is not a list.
                            continue;
                        }

                        Dictionary<string, object> dicFormation = new Dictionary<string, object>();
                        foreach( object Temp in objTemps )
                        {
                            strKey = string.Empty;
                            if( null == Temp )
					        {
						        continue;
					        }
					        
					        dicFormation = Temp as Dictionary<string, object>;
		                    if( null == dicFormation )
                            {
                                continue;
                            }
                            
					        foreach( KeyValuePair<string, object> kvp_Temps in dicFormation )
					        {
						        strKey = string.Empty;
						        strValue = string.Empty;
						        
						        if( null == kvp_Temps.Key || null == kvp_Temps.Value )
						        {
							        continue;
						        }
						        
						        strKey = kvp_Temps.Key;
						        strValue = kvp_Temps.Value.ToString();
						        if( null == strKey || 0 >= strKey.Length || null == strValue || 0 >= strValue.Length )
						        {
							        continue;
						        }

					            switch( strKey )
					            {
						        case "pos":
							        // Keeps the highest zero-based slot. Positions 1, 3 and 2 give
							        // max(0, 0, 2) = 2, and a pos of 0 or less leaves the value at
							        // 0.
							        nCurHeroCount = Mathf.Max( nCurHeroCount, 0, int.Parse( strValue )-1 );
							        break;
						        case "hero_identity":
							        break;
					            }
					        }
                        }
                    }
                    break;
                    }
                }
                
				// nErrCode stays -1 unless a failcode of 0 was read, so a reply without failcode
				// starts neither the success nor the fail coroutine.
				if( -1 != nErrCode )
				{
				    Coroutine CR_StartSuccess = StartCoroutine( StartSuccessFunc() );
				}
				yield break;
			}
		}

        // Reached only when the response is null or empty; a body that is not a JSON object starts
        // the fail coroutine earlier.
        Coroutine CR_StartFail = StartCoroutine( StartFailFunc() );
	}
}
