/*
 * Builds and parses the three achievement-guide requests (list, update, reward) on top of
 * PacketBase. sendPacket takes the command string as its first argument, sets m_strPacketURL to
 * the game server URL plus that command, fills m_dicSendValues through the matching helper and
 * hands off to the base send. Process deserializes the JSON response, stops on a nonzero error
 * code or a non-timeout error message, and otherwise routes each key by m_strPacketName. List data
 * goes to AchievementGuideManager, while an updated guide or a collected reward summary is handed
 * to StartSuccessFunc.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PacketAchieveGuide : PacketBase
{
	public PacketAchieveGuide() : base()
	{
	}

	/// <summary>
	/// Returns without sending when there are no arguments or the command is null or empty; the
	/// update and reward commands read _arglist[1] as an object[] of values.
	/// </summary>
	public override void sendPacket(params object[] _arglist)
	{
		if (_arglist.Length <= 0)
		{
			return;
		}
		
		if( _arglist[0] == null )
			return;
		
		// Cleared first so values from an earlier request on this instance are not sent again.
		m_dicSendValues.Clear();
		
		string strPacketType = NetCmd.EMPTY_STRING;
		
		strPacketType = _arglist[0].ToString();
		
		if ( strPacketType == null || strPacketType.Length <= 0 )
			return; 
		
		m_strPacketURL = Settings.GAME_SERVER_URL + strPacketType ;
		
		switch( strPacketType )
        {
		case NetCmd.CMD_STR_ACHIEVE_GUIDE_LIST:
			// The list request adds no values, so it goes out with an empty m_dicSendValues.
			SendList( _arglist.Length > 1 ? _arglist[1] : null );
			break;
		case NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE:
			SendUpdate( _arglist[1] );
			break;
		case NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD:
			SendReward( _arglist[1] );
			break;
		}
		
		// A command matching no case still reaches the base send, with an empty value set.
		base.sendPacket();
	}
	
	void SendList( object _param )
	{
	}
	
	void SendUpdate( object _param )
	{
        if (_param == null)
        {
            return;
        }

		// Expects exactly three values in the order type, group type, small id; each goes through
		// ToString and int.Parse, so both "3" and a boxed 3 give 3.
		object[] param = (object[])_param;
		
		if( param == null || param.Length != 3)
		{
		    Debug.LogError("PacketAchieveGuide.SendList : error - 파라미터가 잘못되었습니다");
		    return;
		}
		
		// All three parses run before any Add, so one bad value such as "x" leaves the dictionary
		// empty, and sendPacket still sends.
		try
		{
		    
            int type        = int.Parse(param[0].ToString());
            int groupType   = int.Parse(param[1].ToString());
            int smallId     = int.Parse(param[2].ToString());



            m_dicSendValues.Add(NetCmd.KEY_ACHIEVE_GUIDE_TYPE,      type);
            m_dicSendValues.Add(NetCmd.KEY_ACHIEVE_GUIDE_GROUPTYPE, groupType);
            m_dicSendValues.Add(NetCmd.KEY_ACHIEVE_GUIDE_SMALLID, smallId);

		}
		catch( Exception e )
		{
		    Debug.LogError("PacketAchieveGuide.SendList : error = " + e.ToString());
		}		
	}
	
	void SendReward( object _param )
	{
        if (_param == null)
        {
            return;
        }

		object[] param = (object[])_param;
		
		// Expects exactly two values: type, then guide index, parsed the same way as in
		// SendUpdate.
		if( param == null || param.Length != 2 )
		{
		    Debug.LogError("PacketAchieveGuide.SendList : error - 파라미터가 잘못되었습니다");
		    return;
		}
		
		try
		{
		    int type		= int.Parse( param[0].ToString() );
            int guideIndex = int.Parse(param[1].ToString());
		    
		    m_dicSendValues.Add( NetCmd.KEY_ACHIEVE_GUIDE_TYPE, type );
		    m_dicSendValues.Add( NetCmd.KEY_ACHIEVE_GUIDE_INDEX, guideIndex );
		}
		catch( Exception e )
		{
		    Debug.LogError("PacketAchieveGuide.SendList : error = " + e.ToString());
		}
	}
	
	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}
	
	protected override IEnumerator  Process()
	{
		string strResultValues = m_strResponseString;
		
		if(Debug.isDebugBuild)
		{
			Debug.ColorLog(strResultValues, "lime");
		}

		string key 	= NetCmd.EMPTY_STRING;
		string val	= NetCmd.EMPTY_STRING;
		
		// -1 marks that no error code has been read yet.
		int errorFlag = -1;

        if (strResultValues != null)
		{
			if( strResultValues.Length > 0 )
			{
				// A response that is not a JSON object gives null here and falls through to the
				// fail path below.
				m_dicObjects = Json.Deserialize( strResultValues ) as Dictionary<string,object>;

				if ( m_dicObjects != null )
				{
					List<AchieveGuide> loadedList = new List<AchieveGuide>();
					// Created only once a key reaches the reward branch; if none does, null is
					// passed to StartSuccessFunc.
					AchievementGuideInfo.RewardReceiveInfo tempInfo = null;
					
					foreach( KeyValuePair <string, object> kvPair in m_dicObjects )
					{					
						key = NetCmd.EMPTY_STRING;
						val = NetCmd.EMPTY_STRING;
						
						if( kvPair.Key == null || kvPair.Value == null )
							continue;
						
						key = kvPair.Key.ToString();
						val = kvPair.Value.ToString();
							
						if( key == null || key.Length <= 0 || val == null || val.Length <= 0 )
							continue;

						switch( key )
						{
						// Keys are handled in dictionary order, so data keys met before a nonzero
						// code may already have been applied. A code of 0 just moves on to the
						// next key.
						case NetCmd.KEY_ERROR_CODE:				errorFlag = int.Parse( val );
							if( errorFlag != 0)
							{
								PacketFailCode( errorFlag, eUI_InstanceType.EUI_MAIN_LOBBY );
								m_strPacketURL = string.Empty;
								yield break;
							}
							continue;
						// A message equal to the timeout constant is skipped; any other message
						// opens a one-button popup and ends processing.
						case NetCmd.KEY_ERROR_MESSAGE:			if( val != ConstString.RESPONSE_TIMEOUT_MESSAGE )
								{
									UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
										val,
										false);
								
									m_strPacketURL = string.Empty;
									yield break;
								}
								continue;
						}
						
						
						object value = kvPair.Value;
						
						switch( m_strPacketName )
						{
							case	NetCmd.CMD_STR_ACHIEVE_GUIDE_LIST :
								switch( key )
								{
									case NetCmd.KEY_ACHIEVE_GUIDE_LIST:			
										loadedList = PacketStructures.getObjectListType<AchieveGuide>(ref value);
										// Hands the whole parsed list to the manager.
										AchievementGuideManager.getInstance().UpdateList(loadedList);
									break;
								}
								break;

							case	NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE :
								switch( key )
								{
									case NetCmd.KEY_ACHIEVE_GUIDE_INFO:
                                        AchieveGuide guide = PacketStructures.getObjectType<AchieveGuide>(ref value);

                                        // Processing ends at the first guide-info key, so later
                                        // keys are not read and no plain success call follows.
                                        StartCoroutine(StartSuccessFunc(guide));
										yield break;
								}
							break;
							
							case	NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD :
								if( tempInfo == null )
									tempInfo = new AchievementGuideInfo.RewardReceiveInfo();
									
								switch( key )
								{
									// Updates the stored account, refreshes its UI and copies the
									// remaining action-point seconds into the global.
									case NetCmd.KEY_ACCOUNT:
                                        Account account = PacketStructures.getObjectType<Account>(ref value);
                                        UserInfo userInfo = UserInfo.getInstance();
                                        if (userInfo != null)
                                        {
                                            userInfo.setAccountInfo(account);
                                            userInfo.RefreshUI();
                                        }
										// 행동력 갱신
										GlobalVariables.g_nActionPointSec = account.actionRemainSec;
										
									break;
									case NetCmd.KEY_ACHIEVE_GUIDE_LIST:			tempInfo.achieveGuildeList = PacketStructures.getObjectListType<AchieveGuide>(ref value);
										break;
									case NetCmd.KEY_TYPE:						tempInfo.type  = int.Parse(value.ToString());
										break;
									case NetCmd.KEY_ACHIEVE_GUIDE_CODE:			tempInfo.code  = int.Parse(value.ToString());
										break;
									// The group-type key is stored in the count field.
									case NetCmd.KEY_ACHIEVE_GUIDE_GROUPTYPE:	tempInfo.count = int.Parse(value.ToString());
										break;
									case NetCmd.KEY_ITEM:
										List<Item> loadedItemList = PacketStructures.getObjectListType<Item>(ref value);
										
										if( loadedItemList == null )
											break;
											
										if( loadedItemList.Count <= 0 )
											break;
										
										// Merges the items into the inventory, then empties the
										// local list.
										BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref loadedItemList, false);
										loadedItemList.Clear();
										loadedItemList = null;
										break;
								}
							break;
						}
					}
					
					// A reward response passes the collected summary; other commands get a success
					// call with no argument.
					if( m_strPacketName == NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD )
					{
						StartCoroutine( StartSuccessFunc( tempInfo ) );
						
						yield break;
					}						
					
					StartCoroutine( StartSuccessFunc() );
					m_strPacketURL = string.Empty;
					yield break;
				}
				StartCoroutine( StartFailFunc() );
				m_strPacketURL = string.Empty;
				yield break;
			}
		}
		
		// A null or empty response string ends up here.
		StartCoroutine( StartFailFunc() );
		
		m_strPacketURL = string.Empty;
	}
}
