/*
 * Builds guild requests to the game server and handles their JSON replies. sendPacket takes a
 * packet code string as its first argument and, for most codes, an object[] of values as its
 * second. It fills m_dicSendValues with keyed parameters for that code, sets m_strPacketURL to the
 * server URL plus the code, and passes control to the base class. Process runs as a coroutine over
 * m_strResponseString. It deserializes the reply, stops on a failing result or message, and routes
 * the other keys by m_strPacketName into CommunityInstance, UserInfo, the guild UI or local
 * collections. On most paths it then starts the success or fail callback. m_dicSendValues stays
 * filled from send to reply, so Process can read request values back.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;


using LitJson; 





public class PacketGuild : PacketBase
{
	/// <summary>
	/// The first argument is the packet code, compared against the ePacketType_Guild constants.
	/// Codes that need values expect _arglist[1] to be an object[] holding at least as many
	/// elements as that case reads, each non-null unless checked, because ToString is called on
	/// them directly.
	/// </summary>
	public override void sendPacket( params object[] _arglist )
	{
		if( _arglist.Length <= 0 )
			return;
		if(_arglist[0] == null)
			return;
		// Cleared on every send so keys from an earlier request never reach this one; Process
		// reads the same dictionary later, so it must reflect only the current request.
		m_dicSendValues.Clear();

		string strSendParam = string.Empty;
		string strPacketParam = string.Empty;
		strSendParam = _arglist[0].ToString();
		if(strSendParam == null)
			return;
		if(strSendParam.Length <= 0)
			return;
		// The code string doubles as the URL suffix, so each request goes to the server URL with
		// the packet code appended.
		m_strPacketURL = Settings.GAME_SERVER_URL + strSendParam;
		
		
		switch(strSendParam)
		{
		// Three elements: name and intro, each added only if non-empty, then a request type that
		// is always added.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1901:
			if(_arglist[1] == null)
				return;
			object[] Itemdata = (object[])_arglist[1];
			strPacketParam = Itemdata[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_NAME, strPacketParam);
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eINTRO, strPacketParam);
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata[2].ToString();
			// int.Parse runs with no length check, so this element must be a numeric string; "2"
			// becomes 2, while an empty string throws FormatException.
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eREQUEST_TYPE, int.Parse(strPacketParam));
			break;
			
		// Three elements: target guild seq and user seq as ints when non-empty, then a comment
		// that is added even when it is an empty string.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1902:
			if(_arglist[1] == null)
				return;
			object[] Itemdata2 = (object[])_arglist[1];
			
			strPacketParam = Itemdata2[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eTARGET_GUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata2[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					// The user seq key comes from the shared ePacketValue set, not the guild set.
					m_dicSendValues.Add(PacketStructures.ePacketValue.eUSER_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata2[2].ToString();
			
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eCOMMENT, strPacketParam);
			break;
			
		// Two elements: a message string and the guild seq parsed as int, each skipped when empty.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1904:
			if(_arglist[1] == null)
				return;
			object[] Itemdata3 = (object[])_arglist[1];
			
			strPacketParam = Itemdata3[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue.eMSG, strPacketParam);
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata3[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			break;
			
		// These five codes all send a single guild seq taken from the first element.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1903:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1905:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1908:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1915:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1916:
			if(_arglist[1] == null)
				return;
			object[] Itemdata4 = (object[])_arglist[1];
			
			strPacketParam = Itemdata4[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			break;
			
		// Four elements: request seq, guild seq and auth as ints, target user seq as long; each is
		// skipped when its text is empty.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1906:
			if(_arglist[1] == null)
				return;
			object[] Itemdata5 = (object[])_arglist[1];
			
			strPacketParam = Itemdata5[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eREQUEST_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata5[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata5[2].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					// Parsed as long rather than int, so values above int.MaxValue are accepted
					// here.
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eTARGET_USER_SEQ, long.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata5[3].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_AUTH, int.Parse(strPacketParam));
				}
			}
			break;
			
		// This code sends no values, only the URL.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1907:
			break;
			
		case PacketStructures.ePacketType_Guild.ePACKET_C_1909:
			// Clears the stored guild info before the request goes out; the eMY_GUILD_INFO branch
			// in Process then fills it from the reply.
			CommunityInstance.m_cMyGuild_Info_All = null;
			
			break;
			
		case PacketStructures.ePacketType_Guild.ePACKET_C_1912:
			
			if(_arglist[1] == null)
				return;
			object[] Itemdata6 = (object[])_arglist[1];
			
			strPacketParam = Itemdata6[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			// A null second element becomes an empty string, so eDATA is always present in the
			// request, possibly empty.
			if(Itemdata6[1] != null)
			{
				strPacketParam = Itemdata6[1].ToString();
			}
			
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eDATA, strPacketParam);
			
			break;
			
		case PacketStructures.ePacketType_Guild.ePACKET_C_1913:
			
			if(_arglist[1] == null)
				return;
			object[] Itemdata7 = (object[])_arglist[1];
			
			strPacketParam = Itemdata7[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			if(Itemdata7[1] != null)
			{
				strPacketParam = Itemdata7[1].ToString();
			}
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eDATA, strPacketParam);
			
			break;
			
		// Three elements: guild seq, member seq as long and a flag as int.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1914:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1921:
			
			if(_arglist[1] == null)
				return;
			
			
			object[] Itemdata8 = (object[])_arglist[1];
			
			strPacketParam = Itemdata8[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			// If element 1 or 2 is null, strPacketParam stays empty and the following Parse throws
			// FormatException, so both must be present and numeric.
			if(Itemdata8[1] != null)
			{
				strPacketParam = Itemdata8[1].ToString();
			}
			
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eMEMBER_SEQ, long.Parse(strPacketParam));
			strPacketParam = string.Empty;
			if(Itemdata8[2] != null)
			{
				strPacketParam = Itemdata8[2].ToString();
			}
			
			m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eCM_FLAG, int.Parse(strPacketParam));
			
			
			break;
			
		// These codes send no values.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1917:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1918:
		case PacketStructures.ePacketType_Guild.ePACKET_C_1920:
			
			break;
			
		// Four elements: guild seq is skipped when empty; the other three are parsed with no
		// length check, so they must be numeric.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1919:
			if(_arglist[1] == null)
				return;
			object[] Itemdata9 = (object[])_arglist[1];
			
			strPacketParam = Itemdata9[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata9[1].ToString();
			// The passwd value is parsed as long, not int.
			m_dicSendValues.Add(PacketStructures.ePacketValue.ePASSWD, long.Parse(strPacketParam));
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata9[2].ToString();
			m_dicSendValues.Add(PacketStructures.ePacketValue.eTYPE, int.Parse(strPacketParam));
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata9[3].ToString();
			m_dicSendValues.Add(PacketStructures.ePacketValue.eSTEP, int.Parse(strPacketParam));
			
			break;
			
		// Only a guild name, skipped when empty.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1922:
			
			if(_arglist[1] == null)
				return;
			object[] Itemdata10 = (object[])_arglist[1];
			
			strPacketParam = Itemdata10[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_NAME, strPacketParam);
				}
			}
			break;
			
		// Only a message string, skipped when empty.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1923:
			if(_arglist[1] == null)
				return;
			object[] Itemdata11 = (object[])_arglist[1];
			
			strPacketParam = Itemdata11[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue.eMSG, strPacketParam);
				}
			}
			break;
			
		// Three elements: guild seq as int, charge as long, exchange type as a raw string; each is
		// skipped when empty.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1924:
			
			if(_arglist[1] == null)
				return;
			object[] Itemdata14 = (object[])_arglist[1];
			
			strPacketParam = Itemdata14[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata14[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eREG_CHARGE, long.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata14[2].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eExchange_type, strPacketParam);
				}
			}
			
			
			
			break;
			
		// Two elements: guild seq as int and charge as long.
		case PacketStructures.ePacketType_Guild.ePACKET_C_1925:
			
			if(_arglist[1] == null)
				return;
			object[] Itemdata15 = (object[])_arglist[1];
			
			strPacketParam = Itemdata15[0].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eGUILD_SEQ, int.Parse(strPacketParam));
				}
			}
			
			strPacketParam = string.Empty;
			strPacketParam = Itemdata15[1].ToString();
			if(strPacketParam != null)
			{
				if(strPacketParam.Length > 0)
				{
					m_dicSendValues.Add(PacketStructures.ePacketValue_Guild.eREG_CHARGE, long.Parse(strPacketParam));
				}
			}
			break;
			
		// An unmatched code still reaches base.sendPacket with the URL set and no values.
		default:
			break;
		}
		
		
		// m_strPacketURL and m_dicSendValues must be filled before this call; every early return
		// above skips it, so no request is made.
		base.sendPacket();
	}
	
	
	/// <summary>
	/// Adds nothing; reply handling happens in Process.
	/// </summary>
	public override void recvPacket( params object[] _arglist )
	{
		base.recvPacket( _arglist );
	}

	/// <summary>
	/// Coroutine run on the reply. Several branches end with yield break, and those paths skip the
	/// shared cleanup at the bottom, leaving m_strPacketName set.
	/// </summary>
	protected override IEnumerator Process()
	{
		
		string strResponse = m_strResponseString;
		Debug.ColorLog(strResponse, Color.blue);
		
		string strKey = string.Empty;
		string strValue = string.Empty;		// [value]
		int iResult = -1;
		GuildObject _Info;
		long _inviteCode;
		List<GuildObject> _GuildList;
		Dictionary<long, GuildMember> _MemberInfoAll;
		Dictionary<int, CharacterShape> _NewUserHeroList;
		if(strResponse != null)
		{
			if(strResponse.Length > 0)
			{
				// A reply that parses but is not a JSON object gives null here and goes to the
				// fail callback.
				m_dicObjects = Json.Deserialize(strResponse) as Dictionary<string, object>;
				if(m_dicObjects != null)
				{
					_Info = null;
					_inviteCode = 0;
					_GuildList = null;
					_MemberInfoAll = null;
					// Created up front rather than left null, so code 1911 hands its callback a
					// non-null dictionary even when the reply holds no hero keys.
					_NewUserHeroList = new Dictionary<int, CharacterShape>();
					object _deserialized_data = null;
					
					// Keys are handled in the order the dictionary enumerates them. A failing
					// result stops only the keys not yet reached; any earlier keys are already
					// applied.
					foreach( KeyValuePair<string,object> _obj in m_dicObjects )
					{
						strKey = string.Empty;
						strValue = string.Empty;
						if(_obj.Key == null)
							continue;
						
						strKey = _obj.Key.ToString();
						// A null value leaves strValue empty; for the result key, int.Parse then
						// throws.
						if(_obj.Value != null)
						{
							strValue = _obj.Value.ToString();
						}
						
						if(strKey == null || strKey.Length <=0)
							continue;
						switch(strKey)
						{
						case PacketStructures.ePacketValue.eRESULT:
							// Any result other than eSUCCESS ends processing here, and no success
							// callback runs.
							iResult = int.Parse(strValue);
							//--------------------------------------------------------
							// packet 성공/실패 체크
							//--------------------------------------------------------
							if(iResult != PacketStructures.ePacketResultCode.eSUCCESS) // Fail
							{
								// This result, when the reply also carries eDATA, gets a dedicated
								// popup instead of the generic failure handling.
								if(iResult == ePacketResultCode_Guild.eRESULT_008 && m_dicObjects.ContainsKey(PacketStructures.ePacketValue_Guild.eDATA)) 
								{
									_deserialized_data = m_dicObjects[PacketStructures.ePacketValue_Guild.eDATA] as object;
									
									GuildInfoAll _resend = PacketStructures.getObjectType<GuildInfoAll>(ref _deserialized_data);
									if(_resend != null)
									{
										// The code reads the negated guildSeq as seconds. For
										// guildSeq -7380, 7380 % 3600 = 180, giving 3 minutes, and
										// 7380 / 3600 = 2 hours, so the string gets (2, 3). A zero
										// minute count is shown as 1, so -7200 gives (2, 1).
										int _minute = (int)((-_resend.guildSeq%3600)/60);
										
										strValue = StringsManager.getInstance().getStrings(eActionExp.GUILD_ERR_NOT_JOINABLE_FROM_BEING_KICKED);
										strValue = string.Format(strValue, (int)(-_resend.guildSeq/3600) , _minute==0? 1:_minute); 
										
										UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
										                                                                eActionExp.STRING_1732, true,
										                                                                strValue, false, true, false, PacketStructures.ePacketValue_Guild.eCONFIRM);
										// Clearing the URL before yield break; the generic
										// PacketFailCode path is skipped.
										m_strPacketURL = string.Empty;
										yield break;
									}
								}
								// All other failures, and 008 without usable eDATA, go to the
								// shared fail handler.
								PacketFailCode(iResult);
								m_strPacketURL = string.Empty;
								yield break;
							}
							//--------------------------------------------------------
							continue;
							
						// Any message other than the success message is shown in a one-button
						// popup and stops processing, so keys after it are ignored and no callback
						// runs.
						case PacketStructures.ePacketValue_Guild.eMSG:
							if(strValue != PacketStructures.ePacketValue.eSUCCESS_MSG)
							{
								UIPopup_Default msgPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
								                                                                   strValue, false,
								                                                                   string.Empty, true, true, false, PacketStructures.ePacketValue_Guild.eCONFIRM);
								m_strPacketURL = string.Empty;
								yield break;
							}
							continue;
						}
						
						// Keys other than result and message are routed first by the packet code
						// and then by the key.
						_deserialized_data = _obj.Value;
						switch(m_strPacketName)
						{
						// For 1901, popup data refreshes the account info and UI, and eDATA
						// becomes the stored guild info, whose guildSeq is copied into both the
						// account info and the cached seq.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1901:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Dummy.eKEY_POPUP_DATA :
								UserInfo _user = UserInfo.getInstance();
								if(_user == null)
									break;
								
								AccountInfo _account = PacketStructures.getObjectType<AccountInfo>(ref _deserialized_data);
								_user.setAccountInfo(_account);
								
								_user.RefreshUI ();
								break;
								
							case PacketStructures.ePacketValue_Guild.eDATA :
								
								CommunityInstance.m_cMyGuild_Info_All = PacketStructures.getObjectType<GuildInfoAll>(ref _deserialized_data); 
								UserInfo.getInstance().m_cAccountInfo.guildSeq = CommunityInstance.m_cMyGuild_Info_All.guildSeq;
								UserInfo.getInstance().m_nCachedGuildSeq = CommunityInstance.m_cMyGuild_Info_All.guildSeq;
								
								break;
							}
							break;
						// For 1902 and 1922, the recommended search list is cleared before
						// parsing, so a null or empty reply leaves it empty. Entries are keyed by
						// guildSeq, so a duplicate guildSeq makes Dictionary.Add throw.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1902:
						case PacketStructures.ePacketType_Guild.ePACKET_C_1922:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eGUILD_ALL :
								
								UIGuild_Main guildui = UI_Manager.Instance.GetUI_Script<UIGuild_Main> (eUI_InstanceType.EUI_GUILD_MAIN);
								if(guildui != null)
								{
									guildui.m_cGuild_Manage.m_cGuild_Recommend_Search.m_dicGuildList.Clear();
									
									_GuildList = PacketStructures.getObjectListType<GuildObject>(ref _deserialized_data);
									
									if (_GuildList != null)
									{
										if (_GuildList.Count > 0)
										{
											
											foreach (GuildObject _GuildInfo in _GuildList)
											{
												
												guildui.m_cGuild_Manage.m_cGuild_Recommend_Search.m_dicGuildList.Add(_GuildInfo.guildSeq, _GuildInfo);
												
											}
										}
									}
								}
								
								break;
							}
							break;
							
						// For 1923, the list is only kept locally and passed to the success
						// callback at the end.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1923:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eGUILD_ALL:
								_GuildList = PacketStructures.getObjectListType<GuildObject>(ref _deserialized_data);
								break;
							}
							break;
							
						// For 1903, members are collected by userSeq and null entries are skipped;
						// a duplicate userSeq makes Add throw.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1903:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eGUILD_USER_LIST:
								
								_MemberInfoAll = new Dictionary<long, GuildMember>(); 
								List< GuildMember> userList = PacketStructures.getObjectListType<GuildMember>(ref _deserialized_data);
								if (userList != null)
								{
									if (userList.Count > 0)
									{
										
										foreach (GuildMember MemberInfo in userList)
										{
											if (MemberInfo == null)
												continue;
											
											_MemberInfoAll.Add(MemberInfo.userSeq, MemberInfo);
										}
									}
								}
								
								break;
							}
							break;
							
						// For 1904, a stored guild with a positive guildSeq records the
						// guild-involvement achievement.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1904:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eDATA:
								
								CommunityInstance.m_cMyGuild_Info_All = PacketStructures.getObjectType<GuildInfoAll>(ref _deserialized_data); 
								
								if(CommunityInstance.m_cMyGuild_Info_All != null)
								{
									if(CommunityInstance.m_cMyGuild_Info_All.guildSeq > 0)
									{
										//Guild
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.BE_INVOLVED_GUILD, 1, 1);
										ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
									}
								}
								break;
							}
							break;
							
						// For 1905, the join request list on the guild UI is replaced, and a null
						// parse becomes an empty list so the UI never sees null.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1905:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eJOIN_LIST:
								UIGuild_Main guildui = UI_Manager.Instance.GetUI_Script<UIGuild_Main> (eUI_InstanceType.EUI_GUILD_MAIN);
								if(guildui != null)
								{
									guildui.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList = PacketStructures.getObjectListType<GuildRequest>(ref _deserialized_data);
									
									if(guildui.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList == null)
										guildui.m_cGuild_Manage.m_cGuild_Info.m_cGuildJoinRequestList = new List<GuildRequest>();
								}
								break;
							}
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1906:
							break;
							
						// For 1907, the list is rebuilt in the same way as for 1902, but into
						// m_dicJoinMineRequestList.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1907:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eGUILD_ALL:
								
								UIGuild_Main guildui = UI_Manager.Instance.GetUI_Script<UIGuild_Main> (eUI_InstanceType.EUI_GUILD_MAIN);
								if(guildui != null)
								{
									guildui.m_cGuild_Manage.m_cGuild_Recommend_Search.m_dicJoinMineRequestList.Clear();
									
									_GuildList = PacketStructures.getObjectListType<GuildObject>(ref _deserialized_data);
									
									if (_GuildList != null)
									{
										if (_GuildList.Count > 0)
										{
											
											foreach (GuildObject _GuildInfo in _GuildList)
											{
												
												guildui.m_cGuild_Manage.m_cGuild_Recommend_Search.m_dicJoinMineRequestList.Add(_GuildInfo.guildSeq, _GuildInfo);
												
											}
										}
									}
								}
								
								break;
							}
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1908:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1909:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue_Guild.eMY_GUILD_INFO:
								// The previous value is kept so that a reply without guild info
								// can be told apart from one where the guild info is removed. Only
								// in the second case is the cached guild seq reset to 0.
								GuildInfoAll _beforeInfo = CommunityInstance.m_cMyGuild_Info_All;
								CommunityInstance.m_cMyGuild_Info_All= PacketStructures.getObjectType<GuildInfoAll>(ref _deserialized_data); 
								if(_beforeInfo != null)
								{
									if(CommunityInstance.m_cMyGuild_Info_All == null)
									{
										UserInfo.getInstance().m_nCachedGuildSeq = 0;
									}
								}
								// A positive guildSeq syncs the account info and cached seq and
								// records the guild achievement; a zero or negative seq leaves
								// both untouched.
								if(CommunityInstance.m_cMyGuild_Info_All != null)
								{
									if(CommunityInstance.m_cMyGuild_Info_All.guildSeq > 0)
									{
										UserInfo.getInstance().m_cAccountInfo.guildSeq = CommunityInstance.m_cMyGuild_Info_All.guildSeq;
										UserInfo.getInstance().m_nCachedGuildSeq = CommunityInstance.m_cMyGuild_Info_All.guildSeq;
										
										//Guild
										ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.BE_INVOLVED_GUILD, 1, 1);
										ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
									}
								}
								break;
							}
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1910:
							break;
							
						// For 1911, each of the four hero keys becomes a CharacterShape in
						// _NewUserHeroList.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1911:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue.eHERO_DATA_1:
							case PacketStructures.ePacketValue.eHERO_DATA_2:
							case PacketStructures.ePacketValue.eHERO_DATA_3:
							case PacketStructures.ePacketValue.eHERO_DATA_4:
								
								CharacterShape _HeroInfo = PacketStructures.getObjectType<CharacterShape>(ref _deserialized_data);
								
								if(_HeroInfo == null)
									continue;
								
								// The channel is copied onto the hero only when the request that
								// was sent carried a channel value, read back from
								// m_dicSendValues.
								if( m_dicSendValues.ContainsKey( PacketStructures.ePacketValue_Guild.eCHANNEL) == true )
								{
									if(_HeroInfo.m_cInvenHeroInfo != null)
										_HeroInfo.m_cInvenHeroInfo.cn = m_dicSendValues[ PacketStructures.ePacketValue_Guild.eCHANNEL].ToString();
								}
								
								// The dictionary key is the hero key text after its fifth
								// character, parsed as int. That text must be numeric, and two
								// keys that give the same number make Add throw.
								_NewUserHeroList.Add(int.Parse(strKey.Substring(5)), _HeroInfo);
								
								break;
							}
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1912:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1913:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1914:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1915:
							break;
							
						// For 1916, the guild object is kept in _Info and handed to the success
						// callback.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1916:
							switch(strKey) 
							{
							case PacketStructures.ePacketValue.eGUILD:
								
								_Info = PacketStructures.getObjectType<GuildObject>(ref _deserialized_data); 
								
								break;
							}
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1917:
						case PacketStructures.ePacketType_Guild.ePACKET_C_1918:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1919:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1920:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1921:
							break;
							
						case PacketStructures.ePacketType_Guild.ePACKET_C_1924:
							break;
							
						// For 1925, the log parse runs for every remaining key without checking
						// its name. A non-null list is logged line by line and passed to the chat
						// manager's guild history.
						case PacketStructures.ePacketType_Guild.ePACKET_C_1925:
							List<LogChat> logs = PacketStructures.getObjectListType<LogChat>(ref _deserialized_data);
							if(logs != null)
							{
								for(int i = 0; i < logs.Count; i++)
									Debug.Log("eLOG [" + i + "] : " + logs[i]);
								
								SingletonTemplate<ChatManager>.Instance.AddGuildHistoryFromServer(logs);
							}
							
							break;
						}
					}
					//--------------------------------------------------------
					// 구현
					//--------------------------------------------------------
					switch( m_strPacketName ) 
					{
					// Codes that collect data pass it to StartSuccessFunc, then clear the URL and
					// end the coroutine. 1901 and the default case call StartSuccessFunc with no
					// arguments and fall through to the shared cleanup below.
					case PacketStructures.ePacketType_Guild.ePACKET_C_1903:
						StartCoroutine(StartSuccessFunc(_MemberInfoAll));
						m_strPacketURL = string.Empty;
						yield break;
					case PacketStructures.ePacketType_Guild.ePACKET_C_1911:
						StartCoroutine(StartSuccessFunc(_NewUserHeroList));
						m_strPacketURL = string.Empty;
						yield break;
					case PacketStructures.ePacketType_Guild.ePACKET_C_1916:
						StartCoroutine(StartSuccessFunc(_Info));
						m_strPacketURL = string.Empty;
						yield break;
					case PacketStructures.ePacketType_Guild.ePACKET_C_1901:
						// 1901 records the guild-involvement achievement every time its reply
						// succeeds, whatever guildSeq it carried.
						ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.BE_INVOLVED_GUILD, 1, 1);
						ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
						StartCoroutine(StartSuccessFunc());
						break;
					case PacketStructures.ePacketType_Guild.ePACKET_C_1923:
						StartCoroutine(StartSuccessFunc(_GuildList, _inviteCode));
						m_strPacketURL = string.Empty;
						yield break;
					default:
						StartCoroutine(StartSuccessFunc());
						break;
					}
				}
				else
				{
					// A reply that is not a JSON object starts the fail callback.
					StartCoroutine(StartFailFunc());
				}
			}
			else
			{
				StartCoroutine(StartFailFunc());
			}
			// Reached only by paths that did not end with yield break; both the URL and the packet
			// name are reset here.
			m_strPacketURL = string.Empty;
			m_strPacketName = string.Empty;
		}
		else
		{
			// A null reply string also starts the fail callback.
			StartCoroutine(StartFailFunc());
			m_strPacketURL = string.Empty;
			m_strPacketName = string.Empty;
		}
		
		
	}
}
