/*
 * Builds and handles two kinds of tutorial reward requests, and also defines a small structure
 * filled from a dictionary. sendPacket takes a message name as its first argument and builds the
 * request URL from it. For either of two known names it adds one integer taken from a nested
 * object array, then hands off to the base class. Process later parses m_strResponseString as JSON
 * and stops early on a nonzero result code or a popup message. Otherwise it applies account, item
 * and character data to shared singletons, choosing by m_strPacketName, and reports the outcome
 * through the StartSuccessFunc or StartFailFunc coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.StaticHolders;

/// <summary>
/// Holds a sequence number and a count read from a string-keyed dictionary; keys it does not
/// recognise are ignored.
/// </summary>
public class ShopPackage : StructureBase
{
	public long sequence;
	public int count;
	
	//func
	public ShopPackage()
	{
	 
	}

	/// <summary>
	/// Each value is turned into text with ToString and then parsed, so a boxed 5 becomes "5" and
	/// then 5; text that is not numeric makes long.Parse or int.Parse throw.
	/// </summary>
	public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
	{
		foreach (var kvp in _dic)
		{
			if( kvp.Key != null && kvp.Value != null )
			{
				strKey = kvp.Key;
				strValue = kvp.Value.ToString();

				// Entries whose key or value text is empty leave the fields at their previous
				// values.
				if( strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0 )
				{
					continue;
				}

				if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 48763 ) )
				{
					sequence = long.Parse( strValue );
				}
				else if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 46077 ) )
				{
					count = int.Parse( strValue );
				}
			}
		}

		return;
	}
}


/// <summary>
/// NOTE : 튜토리얼 보상.
/// </summary>
public class PacketTutorialReward : PacketBase
{
	//func

	#region public
	public override void sendPacket( params object[] _arglist )
	{
		Debug.Log( StringTable.c946e30c7549013d032ba06267fd54ac2( 55804 ) );

		//arg list msg-enum, send body value
		if( _arglist.Length < 1 )
		{
			return;
		}
		if( _arglist[0] == null )
		{
			return;
		}

		// Clearing first matters because Add throws on a duplicate key, so values left from an
		// earlier call on the same object would break the next send.
		m_dicSendValues.Clear();
		
		var strValue = StringStore.Text;
		
		var strMsg = StringStore.Text;
		// The first argument's text is the message name; it chooses both the URL suffix and which
		// body is built.
		strMsg = _arglist[0].ToString();
		
		//invalid
		if( strMsg == null || strMsg.Length <= 0 )
		{
			return;
		}
		
		// The name is appended with no separator, so base "B" and name "N" give "BN".
		m_strPacketURL = Settings.GAME_SERVER_URL + strMsg;
		
		if( strMsg == StringTable.c946e30c7549013d032ba06267fd54ac2( 43296 ) )
		{
			if( _arglist[1] == null )
			{
				Debug.Log( StringTable.c946e30c7549013d032ba06267fd54ac2( 55841 ) );
				return;
			}
			// The second argument must be an object array, or the cast throws; only its first
			// element is read. Its text is parsed as an int, so 3 or "3" both send 3.
			object[] listObj = (object[])_arglist[1];
			if( listObj[0] == null )
			{
				return;
			}
			strValue = listObj[0].ToString();
			m_dicSendValues.Add( StringTable.c946e30c7549013d032ba06267fd54ac2( 45788 ), int.Parse(strValue) );
		}
		else if( strMsg == StringTable.c946e30c7549013d032ba06267fd54ac2( 43327 ) )
		{
			if( _arglist[1] == null )
			{
				Debug.Log( StringTable.c946e30c7549013d032ba06267fd54ac2( 55841 ) );
				return;
			}
			object[] listObj = (object[])_arglist[1];
			if( listObj[0] == null )
			{
				return;
			}
			strValue = listObj[0].ToString();
			m_dicSendValues.Add( StringTable.c946e30c7549013d032ba06267fd54ac2( 45788 ), int.Parse(strValue) );
		}

		// Called with no arguments, after m_strPacketURL and m_dicSendValues have been prepared
		// here.
		base.sendPacket();
	}

	public override void recvPacket( params object[] _arglist )
	{
		Debug.Log( StringTable.c946e30c7549013d032ba06267fd54ac2( 55860 ) );
		base.recvPacket( _arglist );

	}
	#endregion //public


	#region protected
	protected override IEnumerator Process()
	{
		Debug.Log( StringTable.c946e30c7549013d032ba06267fd54ac2( 271764 ) );

		//ref
		string	_bundleResponseText	= m_strResponseString;
		
		Debug.ColorLog( _bundleResponseText, StringTable.c946e30c7549013d032ba06267fd54ac2( 136427 ) );
		
		//parse
		string strKey = StringStore.Text;
		string strValue = StringStore.Text;
		
		//result value
		int nResult = -1;
		
		if (_bundleResponseText != null)
		{
			if (_bundleResponseText.Length > 0)
			{
				//parse json to dic
				m_dicObjects = Json.Deserialize(_bundleResponseText) as System.Collections.Generic.Dictionary<string, object>;
				if (m_dicObjects != null)
				{
					//var
					InvenItemManager		itemMgr	= null;
					itemMgr = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
					//foreach
					foreach( KeyValuePair<string, object> kvp in m_dicObjects )
					{
						//value
						strKey	= StringStore.Text;
						// Reset for each entry, so a skipped entry never reuses the previous key.
						strValue = StringStore.Text;

						//invalid
						if( kvp.Key == null || kvp.Value == null )
						{
							continue;
						}
						
						strKey	= kvp.Key.ToString();
						strValue = kvp.Value.ToString();
						
						if ( strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0 )
						{	
							continue;
						}

						//결과
						if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 11480 ) )
						{
							// A nonzero code stops processing. Entries enumerated before the
							// result key have already been applied.
							nResult = int.Parse( strValue );
							if ( nResult != 0 )
							{
								PacketFailCode( nResult );
								m_strPacketURL = string.Empty;
								yield break;
							}
						}
						//결과 팝업
						else if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 11501 ) )
						{
							// Any popup text other than one fixed value shows a one-button popup
							// and ends without a success callback.
							if( strValue != StringTable.c946e30c7549013d032ba06267fd54ac2( 48539 ) )
							{
								var detgroupPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
																			strValue, false, string.Empty, true, true, false, StringTable.c946e30c7549013d032ba06267fd54ac2( 47438 ) );
								m_strPacketURL = string.Empty;
								yield break;
							}
						}
						//그외 결과.
						else
						{
							//value에 대한 obj
							object obj = kvp.Value;

							if( m_strPacketName == StringTable.c946e30c7549013d032ba06267fd54ac2( 43296 ) )
							{
								if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 47044 ) )// account
								{
									// userinfo refresh
									UserInfo kUserInventory = UserInfo.getInstance();
									if( kUserInventory != null )
									{
										// RefreshUI runs and the remaining action seconds are
										// copied only when the account data converted to a
										// non-null object.
										kUserInventory.m_cAccountInfo = PacketStructures.getObjectType<AccountDetail>( ref obj );
										if( kUserInventory.m_cAccountInfo != null )
										{
											kUserInventory.RefreshUI();
											//액션포인트.
											GlobalVariables.g_nActionPointSec = kUserInventory.m_cAccountInfo.actionRemainSec;
										}
									}
								}
								else if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 49928 ) )
								{
									List<Item> getItemList = PacketStructures.getObjectListType<Item>( ref obj );
									if( getItemList != null )
									{
										if(getItemList.Count > 0 )
										{
											itemMgr.setItemList_FromServer( ref getItemList, false );

											//[v1.0.6] CollectionBook 데이타 화면에 출력하기 위해 Key를 추가함!
											for (int i = 0; i < getItemList.Count; ++i)
											{
												// Items of type 2, 8 or 1 are added to the
												// collection book; items of other types only go into
												// the inventory.
												if ( getItemList[i].type == 2 )	// 장비만 .
												{
													CollectionBookManager.getInstance().AddBook(getItemList[i]);
												}
												else if ( getItemList[i].type == 8 || getItemList[i].type == 1 ) // 캐릭터, 스킬
												{
													CollectionBookManager.getInstance().AddBook(getItemList[i]);
												}
											}
										}
									}
								}
								else if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 269485 ) )
								{
									List<Character> getItemList = PacketStructures.getObjectListType<Character>( ref obj );
                        
									for(var heroCount = 0; heroCount < getItemList.Count; ++heroCount)
									{
										if(getItemList[heroCount] != null)
										{
											InvenHeroInfo setHero = new InvenHeroInfo();
											setHero.SetCharacter(getItemList[heroCount]);
											// Each non-null character is wrapped in an
											// InvenHeroInfo and stored in the hero manager under
											// its code.
											BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().setValue(setHero.code, setHero);
										}
									}
								}
							}
							else if( m_strPacketName == StringTable.c946e30c7549013d032ba06267fd54ac2( 43327 ) )
							{
								if( strKey == StringTable.c946e30c7549013d032ba06267fd54ac2( 49928 ) )
								{
									List<Item> getItemList = PacketStructures.getObjectListType<Item>( ref obj );
									if( getItemList != null )
									{
										if(getItemList.Count > 0 )
										{
											itemMgr.setItemList_FromServer( ref getItemList, false );

											//[v1.0.6] CollectionBook 데이타 화면에 출력하기 위해 Key를 추가함!
											for (int i = 0; i < getItemList.Count; ++i)
											{
												if ( getItemList[i].type == 2 )	// 장비만 .
												{
													CollectionBookManager.getInstance().AddBook(getItemList[i]);
												}
												else if ( getItemList[i].type == 8 || getItemList[i].type == 1 ) // 캐릭터, 스킬
												{
													CollectionBookManager.getInstance().AddBook(getItemList[i]);
												}
											}

											// For this name, the first non-empty item list is
											// passed to StartSuccessFunc and the coroutine exits.
											// The plain StartSuccessFunc below is skipped, and
											// m_strPacketURL is left unchanged.
											StartCoroutine(StartSuccessFunc( getItemList ));
											yield break;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					StartCoroutine(StartFailFunc());
					m_strPacketURL = string.Empty;
					yield break;
				}
				
				// Reached only when the loop finishes without an early exit.
				StartCoroutine(StartSuccessFunc());
			}
			else
			{
				// An empty response counts as failure and still falls through to clear the URL.
				StartCoroutine(StartFailFunc());
			}
		}
		else
		{
			// A null response is handled the same way as an empty one.
			StartCoroutine(StartFailFunc());
		}

		m_strPacketURL = string.Empty;
	}
	#endregion //protected
	
}
