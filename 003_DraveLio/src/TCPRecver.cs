/*
 * Turns queued network results into changes to world-boss room state and in-game state. Update
 * drains TCPInstance's received-packet queue into packetProcess, which switches on the
 * acknowledgement type. It also drains TCPInstance's handler queue into handlerProcess, which
 * reacts to connection outcomes by sending a room create or join request or by showing an error
 * popup. Room state lives in TCPInstance.m_cRoomState and joined players live in GlobalGameObject,
 * while UI panels registered in m_dicWorldBossContents are refreshed when present. AddUser
 * rebuilds a player's heroes, jewels and equipment from a user acknowledgement and registers the
 * representative hero as that player's TCP user.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Charts;
using packet;

public class TCPRecver : SingletonTemplate<TCPRecver>
{
	/// <summary>
	/// Registry of world-boss UI panels keyed by content type. It is null until Init runs, so Set,
	/// Remove and Get throw NullReferenceException if called earlier.
	/// </summary>
	public Dictionary<eWORLD_BOSS_CONTENTS, IWorldBossContents> m_dicWorldBossContents = null;

	/// <summary>
	/// Cached in-game world-boss main, filled on the first GAME_START, MOVE or ATTACK by casting
	/// InGameLoader.m_cInGameMain with as. It stays cached afterwards, and a failed cast leaves it
	/// null.
	/// </summary>
	InGameMainWorldBoss m_cIngameWorldBossMain = null;

	public TCPRecver()
	{
	}

	/// <summary>
	/// Creates a fresh, empty registry; calling Init again drops every registered panel.
	/// </summary>
	public void Init()
	{
		m_dicWorldBossContents = new Dictionary<eWORLD_BOSS_CONTENTS, IWorldBossContents>();
	}

	/// <summary>
	/// Adds the panel or replaces the one already stored under the same key, so at most one panel
	/// per content type is kept.
	/// </summary>
	public void SetWorldBossContents( eWORLD_BOSS_CONTENTS _eContents, IWorldBossContents _iContents )
	{
		if(false == m_dicWorldBossContents.ContainsKey(_eContents))
		{
			m_dicWorldBossContents.Add(_eContents, _iContents);
			return;
		}
		m_dicWorldBossContents[_eContents] = _iContents;
	}

	public void RemoveWorldBossContents(eWORLD_BOSS_CONTENTS _eContents)
	{
		if(true == m_dicWorldBossContents.ContainsKey(_eContents))
		{
			bool isRemoved = m_dicWorldBossContents.Remove(_eContents);
		}
	}

	/// <summary>
	/// Casts the stored panel to T, which throws InvalidCastException if it is another type. A
	/// missing key logs an error and returns default(T), which is null for the panel classes, so
	/// callers null-check the result.
	/// </summary>
	public T GetWorldBossContents<T>(eWORLD_BOSS_CONTENTS _eContents)
	{
		if(true == m_dicWorldBossContents.ContainsKey(_eContents))
		{
			return (T)m_dicWorldBossContents[_eContents];
		}
		Debug.LogError(@"WorldBoss Contents 가 없습니다.");
		return default(T);
    }
    
	/// <summary>
	/// Handles one acknowledgement on whatever thread calls Update. Chunks that are null, carry
	/// protocol 0 or have no message body are dropped. Protocol values that match no case fall
	/// through the switch unhandled.
	/// </summary>
	void packetProcess(PacketChunk _cPacketChunk)
	{
		if( _cPacketChunk == null )
			return;

		if (_cPacketChunk.m_packetProcol == 0)
			return;

		if (_cPacketChunk.m_msgRecv == null)
			return;

		switch ((packet.header.eACK)_cPacketChunk.m_packetProcol)
		{
		// Only when MsgResult accepts the result is the local player marked as owner, and this
		// happens before the room view opens.
		case packet.header.eACK.ROOM_CREATE:
			{
				packet.ack_msgInt32 msgInt = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt32>();

				if (ReferenceEquals(msgInt, null))
					break;

				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(msgInt.result))
				{
					SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_bIsRoomOwner = true;
					UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_WORLD_BOSS_ROOM, false);
				}
			}
			break;
		// The list may hold one newcomer or several users. Each user is rebuilt through AddUser,
		// and if the room view is already current, it refreshes its ready and start buttons and
		// shows a toast with that user's nickname.
		case packet.header.eACK.ROOM_JOIN:
			{
				packet.ack_user_list userList = _cPacketChunk.m_msgRecv.get<packet.ack_user_list>();

				if (ReferenceEquals(userList, null))
					break;

				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(userList.result))
				{
					for (int i = 0; i < userList.users.Count; i++ )
					{
						Debug.Log("userCount " + (i + 1));
						Debug.Log("userUserSeq " + userList.users[i].accInfo.sequence);

						AddUser(userList.users[i]);
						
						if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_WORLD_BOSS_ROOM)
						{
							UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);

							if (_cUIWorldBossRoom != null)
							{
								_cUIWorldBossRoom.SetReady_N_StartBtn();
								_cUIWorldBossRoom.m_cToastMsg.JoinText(userList.users[i].accInfo.nickname);
							}
						}
					}

					// When the view is opened here, no per-user toasts were shown for this packet.
					// The chat popup is then closed.
					if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_WORLD_BOSS_ROOM)
					{
						UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_WORLD_BOSS_ROOM, false);

						SingletonTemplate<ChatManager>.Instance.m_cChatGroup.ClosePopup();
					}
				}
			}
			break;
		// value is the sequence of the user who left. The code handles three cases: the local
		// user, the room owner, or another member.
		case packet.header.eACK.ROOM_LEAVE:
			{	
				packet.ack_msgInt32 cArgNum = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt32>();

				if (ReferenceEquals(cArgNum, null))
					break;

				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(cArgNum.result))
				{
					if (cArgNum.value == (int)UserInfo.getInstance().m_cAccountInfo.userSeq)
					{
						UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);
						
						if (_cUIWorldBossRoom != null)
						{
							_cUIWorldBossRoom.CloseWorldBoss();
						}

						// The one-button popup appears only when MsgResult accepted the result and
						// the result code equals 6.
						if (6 == cArgNum.result)
						{
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN
								, @"방장님께서 월드보스방을 \n해체하였습니다."
								, true, string.Empty, true, true, false);
						}
					}
					else
					{
						//해당 UID의 방장과 cArgNum.value 값이 같으면 연결 해제 처리
						if (SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomOwnerSeq == cArgNum.value)
						{
							// When the owner leaves, this client sends its own leave request
							// instead of removing the owner locally.
							SingletonTemplate<TCPInstance>.Instance.sendRoomLeave();
						}
						else
						{
							// The account is read before RemoveTCP_User so its nickname can still
							// appear in the leave toast. An unknown sequence skips the UI update,
							// but the remove is still called.
							TCP_UserInfo cTCPUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(cArgNum.value);
							
							if (ReferenceEquals(cTCPUserInfo, null) == false)
							{
								UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);
								
								if (_cUIWorldBossRoom != null)
								{
									_cUIWorldBossRoom.SetReady_N_StartBtn();
									_cUIWorldBossRoom.m_cToastMsg.OutText(cTCPUserInfo.m_cAck_Account.nickname);									
                                }
							}

							SingletonTemplate<GlobalGameObject>.Instance.RemoveTCP_User(cArgNum.value);
						}
					}
				}
			}
			break;
		// Copies owner, room UID and room number without a MsgResult check. The owner flag is
		// recomputed by comparing the owner sequence with the local user's: owner 42 and local 42
		// gives true. CONNECT_INVITE_JOINROOM later sends the stored UID and number.
		case packet.header.eACK.ROOM_INFO:
			{
				packet.ack_room user = _cPacketChunk.m_msgRecv.get<packet.ack_room>();

				if (ReferenceEquals(user, null))
					break;

				SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomOwnerSeq = (int)user.owner;
				SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomUID = user.uid;
				SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomNo = user.roomNo;
				SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_bIsRoomOwner = SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomOwnerSeq == UserInfo.getInstance().userSequnce() ? true : false;
			}
			break;
		case packet.header.eACK.ROOM_OPEN:
			{
				packet.ack_msgInt32 msgInt = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt32>();
				
				if (ReferenceEquals(msgInt, null))
					break;
				
				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(msgInt.result))
				{
					// Any nonzero value marks the room open.
					SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_bIsRoomOpen = (0 != msgInt.value) ? true : false;

					UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);

					if (_cUIWorldBossRoom != null)
					{
						_cUIWorldBossRoom.SetRoomOpen(true);
					}
				}
			}
			break;
		// A user whose representative character changed is removed and rebuilt through AddUser, so
		// the registered hero matches the new one. Users not found are logged and skipped, and
		// unchanged users are left as they are.
		case packet.header.eACK.ROOM_CHARCHANGE:
			{
				packet.ack_user_list userList = _cPacketChunk.m_msgRecv.get<packet.ack_user_list>();

				if (ReferenceEquals(userList, null))
					break;

				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(userList.result))
				{
					for (int i = 0; i < userList.users.Count; i++)
					{
						Debug.Log("userCount " + (i + 1));
						Debug.Log("userUserSeq " + userList.users[i].accInfo.sequence);

						TCP_UserInfo _cTCPUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account((int)userList.users[i].accInfo.sequence);

						if (ReferenceEquals(_cTCPUserInfo, null))
						{
							Debug.LogError(@"범위를 벗어났습니다.");
							continue;
						}

						if (_cTCPUserInfo.m_cAck_Account.representChar != userList.users[i].accInfo.representChar)
						{
							SingletonTemplate<GlobalGameObject>.Instance.RemoveTCP_User(_cTCPUserInfo.m_cAck_Account.sequence);

							AddUser(userList.users[i]);
                        }
					}
				}
			}
			break;
		// value is the sequence of the user whose ready state changed. The stored flag is flipped
		// rather than set from the packet, so each acknowledgement toggles it. Users missing from
		// m_dicUserReady are ignored, and no MsgResult check is made.
		case packet.header.eACK.ROOM_READY:
			packet.ack_msgInt64 cMsg64 = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt64>();
			{
				if (ReferenceEquals(cMsg64, null))
					break;

				if(true == SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.ContainsKey(cMsg64.value))
				{
					bool isReady = SingletonTemplate<TCPInstance>.Instance.m_dicUserReady[cMsg64.value];

					SingletonTemplate<TCPInstance>.Instance.m_dicUserReady[cMsg64.value] = !isReady;

					UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);

					if (_cUIWorldBossRoom != null)
					{
						_cUIWorldBossRoom.SetReady_N_StartBtn();
						
						TCP_UserInfo cTCPUserInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(cMsg64.value);
				
						if (ReferenceEquals(cTCPUserInfo, null) == false)
						{
							_cUIWorldBossRoom.SetReadyUI(cTCPUserInfo.m_cAck_Account.nickname, SingletonTemplate<TCPInstance>.Instance.m_dicUserReady[cMsg64.value]);
						}
					}
				}
			}
			break;
		// On success, resets GlobalGameObject's TCP objects and closes the current view, then
		// loads the world-boss level.
		case packet.header.eACK.ROOM_START:
			{
				packet.ack_msgInt64 msg64 = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt64>();
				
				if (ReferenceEquals(msg64, null))
					break;

				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(msg64.result))
				{
					SingletonTemplate<GlobalGameObject>.Instance.ResetTCP_GameObject();

					UI_Manager.Instance.CloseView(UI_Manager.Instance.UI_CurInstanceType);

					SingletonTemplate<SceneManager>.Instance.LoadLevelInGame(eGAMEMODE.WORLD_BOSS, 1);
				}
			}
			break;
		case packet.header.eACK.LOAD_FINISH:
			{
				packet.ack_msgInt64 msg64 = _cPacketChunk.m_msgRecv.get<packet.ack_msgInt64>();

				if (ReferenceEquals(msg64, null))
					break;

				// value is only logged; a successful result ends the loading wait identified by
				// Const.LOADING_CUSTOM_INIT_IGM_WAIT.
				if (SingletonTemplate<TCPInstance>.Instance.MsgResult(msg64.result))
				{
					Debug.ColorLog(@"load end. cnt - " + msg64.value.ToString(),Def.colorLoading);
					
					SingletonTemplate<LoadingInstance>.Instance.EndLoading(Const.LOADING_CUSTOM_INIT_IGM_WAIT);
				}
			}
			break;
		case packet.header.eACK.GAME_START:
			{
				Debug.ColorLog(@"월드보스 게임 start!!!!", Def.colorLoading);

				// Lazily caches the in-game main. MOVE and ATTACK repeat the same check, so
				// whichever of these packets arrives first fills the cache.
				if (m_cIngameWorldBossMain == null)
				{
					m_cIngameWorldBossMain = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
				}

				m_cIngameWorldBossMain.TCP_GameStart();
			}
			break;
		case packet.header.eACK.MOVE:
			{
				// Movement and attack packets are ignored unless the current game mode is
				// WORLD_BOSS.
				if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
				{
					packet.ack_point msgPoint = _cPacketChunk.m_msgRecv.get<packet.ack_point>();

					if (ReferenceEquals(msgPoint, null))
						break;

					if (m_cIngameWorldBossMain == null)
					{
						m_cIngameWorldBossMain = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
					}
					
					m_cIngameWorldBossMain.TCP_Move(msgPoint);
                }
			}
			break;
		case packet.header.eACK.ATTACK:
			{
				if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
				{
					packet.ack_attack msgActor = _cPacketChunk.m_msgRecv.get<packet.ack_attack>();

					if (ReferenceEquals(msgActor, null))
						break;

					if (m_cIngameWorldBossMain == null)
					{
						m_cIngameWorldBossMain = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
					}

					m_cIngameWorldBossMain.TCP_Attack(msgActor);
				}
			}
			break;
		case packet.header.eACK.GAME_END:
			{
				// Game end is only logged; no state changes here.
				Debug.ColorLog(@"월드보스 게임 end...", Def.colorWhiteRed);
			}
			break;
		}

	}

	/// <summary>
	/// Rebuilds one user's heroes from the packet. The local user's heroes are built with
	/// isOtherCharacter false, and receiving any other user marks the room open. Each hero is
	/// registered with OtherHeroManager, but only the hero whose code equals representChar is added
	/// as the user's TCP user. For example, chars 101 and 205 with representChar 205 builds both
	/// heroes and registers 205; if no code matches, nothing is registered.
	/// </summary>
	void AddUser(packet.ack_user _user)
	{
		bool isOtherCharacter = true;
		if (UserInfo.getInstance().m_cAccountInfo.userSeq == _user.accInfo.sequence)
			isOtherCharacter = false;
		else if (false == SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_bIsRoomOpen)
			SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_bIsRoomOpen = true;

		int itemIndex = 0;
		for (int heroIndex = 0; heroIndex < _user.chars.Count; ++heroIndex)
		{
			packet.ack_character hero = _user.chars[heroIndex];

			InvenHeroInfo Hero = new InvenHeroInfo();
			Hero.code = hero.code;
			Hero.level = hero.level;
			Hero.exp = hero.exp;
			Hero.m_strUserNickName = _user.accInfo.nickname;
			// Looks up this nickname and hero code with Slot and SlotSort fixed at 0. Single
			// quotes in the nickname are doubled so they stay inside the quoted SQL literal.
			string query = @"SELECT * FROM PlayOtherHeroList WHERE UserNickName = '{0}' AND code = {1} AND Slot={2} AND SlotSort= {3}";

			string safeNickName = (_user.accInfo.nickname == null) ? null : _user.accInfo.nickname.Replace("'", "''");
			string queryCheckCheck = string.Format(query, safeNickName, Hero.code, 0, 0);
			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetPlayOtherHero(queryCheckCheck, Hero);


			// Jewel data arrives as bytes and is read as ASCII text for SetJewelInfo.
			string jewelList = System.Text.Encoding.ASCII.GetString(hero.jewel);
			Hero.SetJewelInfo(jewelList);

			// Every item in the packet is scanned for each hero and kept only when its
			// characterCode matches that hero. Item codes unknown to ItemManager are skipped.
			for (itemIndex = 0; itemIndex < _user.items.Count; ++itemIndex)
			{
				if (Hero.code != _user.items[itemIndex].characterCode)
					continue;

				packet.ack_item item = _user.items[itemIndex];

				ItemBase _ItemBase = ItemManager.getInstance().getItem<ItemBase>(item.code);

				if (_ItemBase == null)
					continue;

				InvenItemInfo cInfo = new InvenItemInfo();
				cInfo.SetTCP_Info(ref item);
				// Tags the item with the owner's game database taken from the account info.
				cInfo.cItem.gameDb = _user.accInfo.gamedb;

                // Equipment is attached in the slot given by its equip type.
                if (_ItemBase.IsEquipmentType() == true)
				{
					EquipmentInfo _EquipmentInfo = _ItemBase as EquipmentInfo;
					if (_EquipmentInfo != null)
					{
						Hero.setAnotherHeroEquipItem(_EquipmentInfo.m_eEquipType, ref cInfo, true);
					}
                }
               else if( _ItemBase.IsStackableType() == true)
				{
					StackableItemInfo _StackableItemInfo = _ItemBase as StackableItemInfo;
					if (_StackableItemInfo != null && _StackableItemInfo.m_eBaseType == ITEMTYPE.eBASE.MEDAL)
					{
					}
				}

			}

			// The HeroInfo is fetched with the own/other flag and given its level and nickname
			// before setResPathFromItem, after the item loop has run.
			HeroInfo _HeroInfo = Hero.getHeroInfo(Hero.code ,isOtherCharacter);
			_HeroInfo.m_nLevel = Hero.level;
			_HeroInfo.m_strUserNickName = Hero.m_strUserNickName;
			_HeroInfo.setResPathFromItem();

			if (_user.accInfo.representChar == _user.chars[heroIndex].code)
			{
				// Registers the user with GlobalGameObject and, if the room view is current,
				// rebuilds its hero list.
				TCP_UserInfo add = SingletonTemplate<GlobalGameObject>.Instance.addTCP_User(_user.accInfo, Hero, null);

				if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_WORLD_BOSS_ROOM)
				{
					UIWorldBossRoom _cUIWorldBossRoom = GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);

					if (_cUIWorldBossRoom != null)
					{
						_cUIWorldBossRoom.SetHeroCharacterList();
					}
				}
            }
		}
	}

	/// <summary>
	/// Empties both queues on each call, packets first and handler results second, in first-in
	/// first-out order within each queue. Null entries are skipped.
	/// </summary>
	void Update()
	{
        if (ReferenceEquals(SingletonTemplate<TCPInstance>.Instance.m_queRecvPacket, null) == false)
		{
			PacketChunk chunk = null;
			while (SingletonTemplate<TCPInstance>.Instance.m_queRecvPacket.Count != 0)
			{
				chunk = SingletonTemplate<TCPInstance>.Instance.m_queRecvPacket.Dequeue();
				if (chunk == null)
					continue;

				packetProcess(chunk);

				chunk = null;
			}
		}
		
		if (ReferenceEquals(SingletonTemplate<TCPInstance>.Instance.m_queRecvHandler, null) == false)
		{
			HandlerInfo chunk = null;
			while (SingletonTemplate<TCPInstance>.Instance.m_queRecvHandler.Count != 0)
			{
				chunk = SingletonTemplate<TCPInstance>.Instance.m_queRecvHandler.Dequeue();
				if (chunk == null)
					continue;
				
				handlerProcess(chunk);
				
				chunk = null;
			}
		}
	}
	
	void handlerProcess( HandlerInfo _Handler )
	{
		UI_Manager.Instance.ClosePopup();
		
		if (!((System.Net.Sockets.SocketError)0).ToString().Equals(_Handler.m_strValue))
		{
			UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
			                                                                 "원활하지 못한 필드서버 접속입니다.",
			                                                                 true,
			                                                                 "접속오류", true, true, false);
			return;
		}
		
		switch( _Handler.m_eTODO )
		{
		default:
			{
				int err = -1;
				bool isResult = int.TryParse(_Handler.m_strValue, out err);
				ErrorProcess(err);
			}
			break;
		// Create and plain join pass 8 and 0 as their last two arguments, while invite join passes
		// the room UID and number held in m_cRoomState.
		case eTODO_TYPE.CONNECT_CREATEROOM:
			//생성
			SingletonTemplate<TCPInstance>.Instance.sendRoomCreate(UserInfo.getInstance().m_cAccountInfo.userSeq, UserInfo.getInstance().m_cAccountInfo.gameDb, 8, 0);
			break;
		case eTODO_TYPE.CONNECT_JOINROOM:
			SingletonTemplate<TCPInstance>.Instance.sendRoomJoin(UserInfo.getInstance().m_cAccountInfo.userSeq, UserInfo.getInstance().m_cAccountInfo.gameDb, 8, 0);
			break;
		case eTODO_TYPE.CONNECT_INVITE_JOINROOM:
			SingletonTemplate<TCPInstance>.Instance.sendRoomJoin(UserInfo.getInstance().m_cAccountInfo.userSeq, UserInfo.getInstance().m_cAccountInfo.gameDb, SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomUID, SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomNo);
			break;
		}
	}

	/// <summary>
	/// Acts only on positive codes, and only while the world-boss room view or join-info view is
	/// current: it reopens the previous UI and shows an error popup. Zero, negative codes and other
	/// views do nothing.
	/// </summary>
	public void ErrorProcess(int _err)
	{
		if (0 < _err)
		{
			switch (UI_Manager.Instance.UI_CurInstanceType)
			{
			case eUI_InstanceType.EUI_WORLD_BOSS_ROOM:
				{
					UI_Manager.Instance.OpenPreUI();
					UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
					                                                                 "월드보스 오류 발생",
					                                                                 false, string.Empty, true, true, false);
				}
				break;
            case eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO:
				{
					UI_Manager.Instance.OpenPreUI();
					UIPopup_Default _popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
					                                                                 "월드보스 오류 발생",
					                                                                 false, string.Empty, true, true, false);
				}
				break;
			}
		}
	}
}
