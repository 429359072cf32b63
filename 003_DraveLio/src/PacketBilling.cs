/*
 * Builds and sends two billing requests to the game server and handles their JSON replies.
 * sendPacket takes a packet name and a nested argument array. It fills m_dicSendValues with the
 * access token, store type and phone number, plus purchases, region and time zone for the market
 * sync. It then sets m_strPacketURL and hands off to the base class. Process later parses
 * m_strResponseString into m_dicObjects, walks its keys, stops with a popup or failure handler on
 * an error code or message, and otherwise copies fields into the IAPInstance singleton or UserInfo
 * before starting a success coroutine. The IAPInstance singleton links the two halves: its store
 * type and purchase list feed the request, and the reply writes its order number, IDs and server
 * response.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DraveLio.IAP;

public class PacketBilling : PacketBase
{
	/// <summary>
	/// Store type copied from the IAPInstance singleton when the packet is constructed; sendPacket
	/// reads the singleton again rather than this copy.
	/// </summary>
	private string m_strStore;

    public PacketBilling()
	{
		m_strStore = SingletonTemplate<IAPInstance>.Instance.m_strStoreType;
	}

    /// <summary>
    /// Maps Settings.BILLING_STORETYPE to its name; any store type not listed in the switch gives
    /// an empty string.
    /// </summary>
    string StoreString()
	{
		switch (Settings.BILLING_STORETYPE)
		{
		case StoreType.GooglePlay:	return "GooglePlay";
		case StoreType.NStore:		return "NStore";
		case StoreType.TStore:		return "TStore";
		case StoreType.Cayenne:		return "Cayenne";
		case StoreType.FET:			return "FET";
		case StoreType.MOLWallet:	return "MOLWallet";
		case StoreType.NMPay:		return "NMPay";
		case StoreType.OneTwoCall:	return "OneTwoCall";
		case StoreType.TDP:			return "TDP";
		case StoreType.TrueMoney:	return "TrueMoney";
		}

		return "";
	}

	/// <summary>
	/// Expects _arglist[0] to be the packet name and, for the two billing packets, _arglist[1] to
	/// be an object array whose first element is the access token.
	/// </summary>
	public override void sendPacket(params object[] _arglist)
	{
		if(_arglist.Length <= 0)
			return;

		if(_arglist[0] == null)
			return;
		
		// Cleared first so parameters from an earlier send on this instance do not carry into this
		// request.
		m_dicSendValues.Clear();
		
		string	strPacketName = "";
		string	strAccessToken = "";

		strPacketName = _arglist[0].ToString();

		if(strPacketName == null)
			return;
		if(strPacketName.Length <= 0)
			return;


		// The URL is set before the switch, so a return further down leaves it assigned even
		// though nothing is sent.
		m_strPacketURL = Settings.GAME_SERVER_URL + strPacketName;
		
		switch(strPacketName)
		{
		case NetDefineMacro.PACKET_LOGIN_USER_LIST:
		{
			if(_arglist[1] == null)
				return;

			// For this packet the access token is optional: an empty token is simply left out of
			// the parameters.
			object[] args = (object[])_arglist[1];
			strAccessToken = args[0].ToString();

			if(strAccessToken != null)
			{
				if(strAccessToken.Length > 0)
				{
					// Login 1-Depth
					m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_ACCESS_TOKEN, strAccessToken);
				}
			}

			// Without a store type the method returns before base.sendPacket, so the login user
			// list request is not sent at all.
			if(SingletonTemplate<IAPInstance>.Instance.m_strStoreType == null)
				return;
			if(SingletonTemplate<IAPInstance>.Instance.m_strStoreType.Length <= 0)
				return;

			// Login 1-Depth
			m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_STORE_TYPE, SingletonTemplate<IAPInstance>.Instance.m_strStoreType);
			
			// A missing phone number is sent as the literal text "NULL" rather than being omitted.
			if(SDKManager.MY_PHONE_NUM == null || SDKManager.MY_PHONE_NUM.Length <= 0)
			{
				// Login 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PHONE_NUMBER, "NULL");
			}
			else
			{
				// Login 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PHONE_NUMBER, SDKManager.MY_PHONE_NUM);
			}

			Debug.Log("===========[ONESTORE] [PACKET LOGIN USER LIST]");
		}
		break;
		
		case NetDefineMacro.PACKET_BILLING_MARKET_SYNC:
		{
			if(_arglist[1] == null)
				return;

			bool  bIsCancelled = false;
			object[] args = (object[])_arglist[1];
			strAccessToken = args[0].ToString();
			
			// Unlike the login packet, the market sync requires a token and sends nothing when it
			// is empty.
			if(strAccessToken == null)
				return;
			if(strAccessToken.Length <= 0)
				return;
			
			m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_ACCESS_TOKEN, strAccessToken);
			
			// A token containing the guest token marker is treated as a guest, and its purchases
			// parameter is sent as null instead of a list.
			if(strAccessToken.Contains(NetDefineMacro.GAME_GUEST_ACCESS_TOKEN))
			{
				bIsCancelled = true;
			}

			Debug.Log("===========[ONESTORE] [PACKET BILLING MARKET SYNC]");

			// Billing Market Sync 1-Depth
			m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_STORE_TYPE, SingletonTemplate<IAPInstance>.Instance.m_strStoreType);

			Debug.Log("===========[ONESTORE] [PACKET BILLING MARKET SYNC STORE]");
			Debug.Log("===========[ONESTORE] [PACKET BILLING MARKET SYNC PHONE]");
			
			if(SDKManager.MY_PHONE_NUM == null || SDKManager.MY_PHONE_NUM.Length <= 0)
			{
				// Billing Market Sync 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PHONE_NUMBER, "NULL");
			}
			else
			{
				// Billing Market Sync 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PHONE_NUMBER, SDKManager.MY_PHONE_NUM);
			}

			if(bIsCancelled)
			{
				// Billing Market Sync 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PURCHASES, null);
			}
			else
			{
				// Creating an empty list here also initializes the shared static purchase list, so
				// later readers see a list rather than null.
				if(IAPInstance.m_listPurchases == null)
				{
					IAPInstance.m_listPurchases = new List<Purchases>();
				}

				// Billing Market Sync 1-Depth
				m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_PURCHASES, IAPInstance.m_listPurchases);
			}
			
			// Region and time zone are added for every market sync, guest or not.
			m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_REGION, SDKManager.getInstance.getRegion());
			
			m_dicSendValues.Add(NetDefineMacro.PROTOCOL_PARAM_TIME_ZONE, NativeUtils.getTimeZone());
			
			Debug.Log("===========[ONESTORE] [PACKET BILLING MARKET SYNC END]");
			Debug.Log("===========[ONESTORE] [PACKET BILLING MARKET SYNC SEND]");
		}
		break;
		}
		
		// Packet names other than the two handled cases reach here with an empty parameter set and
		// are still sent.
		base.sendPacket();
	}
	
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}
	
	/// <summary>
	/// Handles the reply as a coroutine. Each response key is acted on as the enumeration reaches
	/// it, so data keys seen before a failing result code have already been applied.
	/// </summary>
	protected override IEnumerator Process()
	{
		Debug.ColorLog(m_strResponseString, "Olive");
		
		string strKey = "";
		string strValue = "";
		
		int iRespondCode = -1;
		List<ConsumeTransaction> ConsumeTransactionList = null;
		List<Mail> MailList = null;
		
		int iFreePayCheck = 0;
		int iExceptionCode = 0;
		
		UserInfo cUserInfo = null;
		
		if(m_strResponseString != null)
		{
			if(m_strResponseString.Length > 0)
			{
				m_dicObjects = Json.Deserialize(m_strResponseString) as Dictionary<string, object>;
				if(m_dicObjects != null)
				{
					cUserInfo = UserInfo.getInstance();
					
					if(cUserInfo != null)
					{
						object	oTempValues = null;
						
						using (var e = m_dicObjects.GetEnumerator())
						{
							while(e.MoveNext())
							{
								var item = e.Current;
								
								strKey = "";
								strValue = "";
								
								// Entries whose key or value is null, or whose text form is empty,
								// are skipped, so an empty value is never passed to a parse call.
								if(item.Key == null || item.Value == null)
									continue;
								
								strKey = item.Key.ToString();
								strValue = item.Value.ToString();
								
								if(strKey == null || strKey.Length <= 0)
									continue;
								if(strValue == null || strValue.Length <= 0)
									continue;
								
								switch(strKey)
								{
								case NetDefineMacro.PROTOCOL_PARAM_RESULT_CODE:
								{
									iRespondCode = int.Parse(strValue);
									
									// Any nonzero code first lifts the shop event block and then
									// ends processing; code 612 can show a remaining-time popup
									// instead of the generic failure.
									if(iRespondCode != 0)
									{
										SingletonTemplate<IAPInstance>.Instance.SetShopEventBlock(false);
										
										if(iRespondCode == 612)
										{
											switch(m_strPacketName)
											{
											case NetDefineMacro.PACKET_LOGIN_USER_LIST:
											{
												// When the remain-day field is present, the popup
												// replaces PacketFailCode and m_strPacketURL is not
												// cleared; without it, control falls through to the
												// generic failure below.
												if(m_dicObjects.ContainsKey(NetDefineMacro.PROTOCOL_PARAM_REMAIN_DAY) == true)
												{
													iExceptionCode = int.Parse(m_dicObjects[NetDefineMacro.PROTOCOL_PARAM_REMAIN_DAY].ToString());
													
													UIPopup_Default UI = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, string.Format(NetDefineMacro.STR_ERROR_REMAIN_DAY, iExceptionCode, true), true, string.Empty, true, true, false, NetDefineMacro.STR_COMMON_OK);
													
													yield break;
												}
											}
											break;
											
											case NetDefineMacro.PACKET_BILLING_MARKET_SYNC:
											{
												if(m_dicObjects.ContainsKey(NetDefineMacro.PROTOCOL_PARAM_REMAIN_HOUR) == true)
												{
													// The remaining-hour popup, which uses the same
													// STR_ERROR_REMAIN_DAY format, is shown only while
													// m_bIsRemainVerify is false; otherwise, or when the
													// field is absent, the generic failure path runs.
													if (!SingletonTemplate<IAPInstance>.Instance.m_bIsRemainVerify)
													{
														iExceptionCode = int.Parse(m_dicObjects[NetDefineMacro.PROTOCOL_PARAM_REMAIN_HOUR].ToString());
														
														UIPopup_Default UI = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, string.Format(NetDefineMacro.STR_ERROR_REMAIN_DAY, iExceptionCode, true), true, string.Empty, true, true, false, NetDefineMacro.STR_COMMON_OK);
														
														yield break;
													}
												}
											}
											break;
											}
										}
										
										PacketFailCode(iRespondCode);

										m_strPacketURL = string.Empty;

										yield break;
									}
								}
								break;
								
								case NetDefineMacro.PROTOCOL_PARAM_RESULT_MESSAGE:
								{
									// Any message other than the success constant is shown to the
									// user as is and ends processing without running the success
									// or fail coroutine.
									if(strValue != NetDefineMacro.DEFAULT_SUCCESS)
									{
										UIPopup_Default UI = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue, false, string.Empty, true, true, false, NetDefineMacro.STR_COMMON_OK);

										m_strPacketURL = string.Empty;
										
										yield break;
									}
								}
								break;
								
								default:
								{
									oTempValues = item.Value;
									
									Debug.Log("===========[" + m_strPacketName + "][RECV DATA]::[" + strKey);

									// Overwritten with the whole raw response for every data key,
									// so after the loop it holds the full reply whenever at least
									// one data key was present.
									SingletonTemplate<IAPInstance>.Instance.m_strServerResponse = m_strResponseString;

									switch(m_strPacketName)
									{
									case NetDefineMacro.PACKET_LOGIN_USER_LIST:
									{
										switch(strKey)
										{
										case NetDefineMacro.PROTOCOL_PARAM_ORDER_NUMBER:
										{
											// Parsed as a 64-bit integer; a value that is not
											// numeric makes long.Parse throw.
											SingletonTemplate<IAPInstance>.Instance.m_lTransactionID = long.Parse(strValue);
											Debug.Log("PROTOCOL_PARAM_ORDER_NUMBER             [" + SingletonTemplate<IAPInstance>.Instance.m_lTransactionID);
										}
										break;
										
										case NetDefineMacro.PROTOCOL_PARAM_SELLER_ID:
										{
											SingletonTemplate<IAPInstance>.Instance.m_strApplicationID = strValue.ToString();
											Debug.Log("PROTOCOL_PARAM_SELLER_ID                [" + strValue.ToString());
										}
										break;
										
										case NetDefineMacro.PROTOCOL_PARAM_PRODUCT_NAME:
										{
											SingletonTemplate<IAPInstance>.Instance.m_strProductName = strValue.ToString();
											Debug.Log("PROTOCOL_PARAM_PRODUCT_NAME             [" + strValue.ToString());
										}
										break;

                                        case NetDefineMacro.PROTOCOL_PARAM_PUBLIC_SELLER_KEY_RSA:
                                        {
                                            // The seller key value is stored in m_strMarketID.
                                            SingletonTemplate<IAPInstance>.Instance.m_strMarketID = strValue.ToString();
                                            Debug.Log("PROTOCOL_PARAM_PUBLIC_SELLER_KEY_RSA    [" + strValue.ToString());
                                        }
                                        break;
										}
									}
									break;

									case NetDefineMacro.PACKET_BILLING_MARKET_SYNC:
									{
										switch(strKey)
										{
										case NetDefineMacro.PROTOCOL_PARAM_ACCOUNT_DETAIL:
										{
											// Replaces the account info and refreshes the UI at
											// once, then copies the remaining action seconds into
											// the global counter.
											cUserInfo.m_cAccountInfo = PacketStructures.getObjectType<AccountDetail>(ref oTempValues);
											
											cUserInfo.RefreshUI();
											
											GlobalVariables.g_nActionPointSec = cUserInfo.m_cAccountInfo.actionRemainSec;
											
											Debug.Log("PROTOCOL_PARAM_ACCOUNT_DETAIL           Completed");
										}
										break;

										case NetDefineMacro.PROTOCOL_PARAM_CONSUME_TRANSACTIONS:
										{
											// The lists are only collected here and passed to
											// StartSuccessFunc after the loop; a missing key
											// leaves its list null.
											ConsumeTransactionList = PacketStructures.getObjectListType<ConsumeTransaction>(ref oTempValues);
										}
										break;
										
										case NetDefineMacro.PROTOCOL_PARAM_MAILS:
										{
											MailList = PacketStructures.getObjectListType<Mail>(ref oTempValues);
										}
										break;

										case NetDefineMacro.PROTOCOL_PARAM_FREE_PAY_CHECK:
										{
											// Stays 0 when the key is absent from the reply.
											iFreePayCheck = int.Parse(strValue);
										}
										break;
										}
									}
									break;
									}

								}
								break;
								}
							}//while( e.MoveNext() )
						}//using(var e = m_dicObjects.GetEnumerator() )
						
						// 성공
						switch(m_strPacketName)
						{
						// The login user list breaks out of the switch and uses the argument-less
						// StartSuccessFunc below.
						case NetDefineMacro.PACKET_LOGIN_USER_LIST:
						{
							// 로그인
							break;
						}
						
						case NetDefineMacro.PACKET_BILLING_MARKET_SYNC:
						{
							// 스토어 구매 동기화
							StartCoroutine(StartSuccessFunc(ConsumeTransactionList, MailList, iFreePayCheck));
							
							m_strPacketURL = string.Empty;
							
							yield break;
						}
						}

						// Reached for the login user list and for any packet name not handled in
						// the switch above.
						StartCoroutine(StartSuccessFunc());

						m_strPacketURL = string.Empty;

						yield break;
					}
					else
					{
						// A null UserInfo ends the coroutine without the success or fail handler
						// and without clearing m_strPacketURL.
						yield break;
					}
				}
				else
				{
					// A response that does not deserialize to a dictionary also ends here with no
					// handler run and the URL left set.
					yield break;
				}
			}
		}
		
		// Only a null or empty response string reaches the fail handler; every other path has
		// already returned.
		StartCoroutine(StartFailFunc());
		
		m_strPacketURL = string.Empty;
	}
}
