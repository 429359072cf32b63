/*
 * Runs the world boss waiting room screen: it registers itself with TCPRecver as the room contents
 * handler, builds one info panel per entry in GlobalGameObject's TCP user list, and places each
 * user's character at a preset seat chosen by the room's maximum size. Ready flags and room-open
 * state are read from TCPInstance (m_dicUserReady, m_cRoomState). Button handlers send packets
 * through TCPInstance and then resync toggles and labels from that shared state. Open only
 * proceeds while the UI manager's current type is this room. CloseWorldBoss clears users, ready
 * data and pending invokes, disconnects, and returns to the previous UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake registers this instance with TCPRecver under WORLDBOSS_ROOM and OnDestroy removes it, so
/// the IWorldBossContents methods are reachable through that registration in between.
/// </summary>
public class UIWorldBossRoom : UIBaseInstance, IWorldBossContents
{
	//**************************************************
	// 인원에 따른 시작위치 설정
	//**************************************************
	private Vector2[] ROOM_LIMIT_FOUR_STARTPOS = new Vector2[4]
	{
		new Vector2(350f, -130f),
		new Vector2(120f, -130f),
		new Vector2(-110f, -130f),
		new Vector2(-340f, -130f)
	};
	
	/// <summary>
	/// Two rows for eight seats: even indices sit at y -20 and odd indices at y -198. Each pair
	/// steps 230 to the left, and the odd seat is 120 right of its even partner.
	/// </summary>
	private Vector2[] ROOM_LIMIT_EIGHT_STARTPOS = new Vector2[8]
	{
		new Vector2(300f, -20f),
		new Vector2(420f, -198f),
		new Vector2(70f, -20f),
		new Vector2(190f, -198f),
		new Vector2(-160f, -20f),
		new Vector2(-40f, -198f),
		new Vector2(-390f, -20f),
		new Vector2(-270f, -198f)
	};
	
	/// <summary>
	/// Two rows for twelve seats: even indices sit at y -2 and odd indices at y -202. Each pair
	/// steps 170 to the left, and the odd seat is 44 right of its even partner.
	/// </summary>
	private Vector2[] ROOM_LIMIT_TWELVE_STARTPOS = new Vector2[12]
	{
		new Vector2(430f, -2f),
		new Vector2(474f, -202f),
		new Vector2(260f, -2f),
		new Vector2(304f, -202f),
		new Vector2(90f, -2f),
		new Vector2(134f, -202f),
		new Vector2(-80f, -2f),
		new Vector2(-36f, -202f),
		new Vector2(-250f, -2f),
		new Vector2(-206f, -202f),
		new Vector2(-420f, -2f),
		new Vector2(-376f, -202f)
	};

	//**************************************************
	// 루트
	//**************************************************
	public UIToggle m_tgOpenClose;				// 방 열기/닫기
	/// <summary>
	/// Template panel that SetHeroCharacterList clones once per user and then hides; each clone is
	/// parented under this template's parent.
	/// </summary>
	public UIWorldBossRoomUserInfo m_cUserInfoUI;
	public Transform m_tmCharacterParent;		// 레이어 조정
	/// <summary>
	/// Cloned panels, each named after its user's character GameObject; SetReadyUI and RemoveUserUI
	/// find entries by that name.
	/// </summary>
	private List<UIWorldBossRoomUserInfo> m_listUserInfo;

	//**************************************************
	// 유저 정보
	//**************************************************
	public GameObject m_gObjInfoPop;			// 우측 팝업
	public UILabel m_lblReady_N_Start;			// 방장 여부에 따른 레디/스타트 텍스트 변경
	/// <summary>
	/// Active means blocked: for the owner while any other user is not ready, and for others once
	/// their own ready flag is true.
	/// </summary>
	public GameObject m_gObjDisableReady_N_Start;	// 방장의 상태에 따른 버튼 유효화

	/// <summary>
	/// Its StartStartCount(10) is called from SetReady_N_StartBtn once every other user is ready
	/// and the count reaches capacity.
	/// </summary>
	public UIWorldBossToastMessage m_cToastMsg;
	//**************************************************
	// 초대 딜레이 타이머
	//**************************************************
	public UITimerSecond m_cOpenDelayTimer;
	/// <summary>
	/// While this timer's GameObject is active, OnInviteGuildmember returns early and
	/// CheckLabelEnable keeps the invite label hidden.
	/// </summary>
	public UITimerSecond m_cInviteDelayTimer;
	public UILabel m_lblIviteGuild;
	/// <summary>
	/// Hidden for the room owner and shown for everyone else.
	/// </summary>
	public UISprite m_sprInviteInactive;

	//**************************************************
	// 툴팁
	//**************************************************
	public Transform m_tmToolTipPos;
	
	/// <summary>
	/// Null until AttachElementInfoPopup first loads it; Close checks it before deciding whether
	/// Esc closes a popup or the room.
	/// </summary>
	private GameObject m_gObjElementInfoPopup;
	public GameObject m_gObjElementInfoPopupRoot;
	/// <summary>
	/// Holds the name of the clicked object so the Ban callback can look up the user after the
	/// confirm popup closes.
	/// </summary>
	private string m_strBanUser;

	//**************************************************
	// 초기화
	//**************************************************
	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_WORLD_BOSS_ROOM;

		base.Awake();

		// The list is created here, so SetHeroCharacterList and the name lookups can rely on it
		// being non-null from Open onward.
		if (m_listUserInfo == null)
			m_listUserInfo = new List<UIWorldBossRoomUserInfo>();

		// 월드보스 로비에서 처리할 콜백 함수 호출.
		TCPRecver.Instance.SetWorldBossContents(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM, this);
	}

	public override void Start()
	{
		base.Start();
	}

	//**************************************************
	// Menu on/off
	//**************************************************
	public override void Open()
	{
		// When another UI is current, nothing is opened and the loading screen is left as it is.
		if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_WORLD_BOSS_ROOM)
			return;

		// 월드보스 방으로 진입하는 곳이 여러곳에서 가능하기에 여기서 한번 체크 후 로딩 제거.
		LoadingInstance.Instance.EndLoading(1);

		base.Open();

		// The toggle is first synced without the delay tooltip, then the panels and characters are
		// rebuilt, and then the button is set from the same ready dictionary.
		SetRoomOpen(false);
		SetHeroCharacterList();
		SetReady_N_StartBtn();

		// Bar
		UI_Manager.Instance.cTopBar.m_gObjTopMenuBtnDisable.SetActive(true);
	}

	/// <summary>
	/// With true (after a room-open packet), it shows the delay timer and a tooltip. The tooltip
	/// text is the close message if the room is open, otherwise the open message. In both cases the
	/// toggle is set from m_bIsRoomOpen, so it shows the stored state rather than the click.
	/// </summary>
	public void SetRoomOpen(bool _bRecvPacket)
	{
		if (_bRecvPacket)
		{
			// 방 여는중 비활성화
			m_cOpenDelayTimer.gameObject.SetActive(true);

			string strText;

			if (TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen) 
				strText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STRING_WORLDBOSS_DELAY_ROOM_CLOSE");
			else 
				strText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STRING_WORLDBOSS_DELAY_ROOM_OPEN");

			GameTooltip.Show(GameTooltip.eTooltipType.E_LOBBY_OPEN_ROOM_DELAY, strText, string.Empty, m_tmToolTipPos.position);
		}

		// 방열어주기
		m_tgOpenClose.value = TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen;
	}

	public void SetReady_N_StartBtn()
	{
		// Scans every ready entry except this user's own. bAllUserStandBy stays true only if every
		// other flag is true, and the loop breaks at the first false flag, so nReadyCount counts
		// only ready entries seen before it. For example {me:false, A:true, B:true} gives true
		// with count 2. With no other users, the result is true with count 0.
		long userSeq = UserInfo.getInstance().userSequnce();

		// 나를 제외한 플레이어의 준비 정보를 뒤져 모두 준비했다면 방장 비활성화는 풀어준다.
		bool bAllUserStandBy = true;
		int nReadyCount = 0;

		foreach (KeyValuePair<long, bool> _ReadyInfo in TCPInstance.Instance.m_dicUserReady)
		{
			if (_ReadyInfo.Key == userSeq)
				continue;

			if (!_ReadyInfo.Value)
			{
				bAllUserStandBy = false;
				break;
			}
			nReadyCount++;
		}

		// The label and overlay are only updated when this user's sequence is in the ready
		// dictionary; otherwise they keep their previous state.
		if (TCPInstance.Instance.m_cRoomState.m_bIsRoomOwner)
		{
			m_sprInviteInactive.gameObject.SetActive(false);

			// 방장일 경우
			if (TCPInstance.Instance.m_dicUserReady.ContainsKey(userSeq))
			{
				// 방장은 무조건 시작
				m_lblReady_N_Start.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STRING_WORLDBOSS_N_START_START");

				if (bAllUserStandBy)
				{
					// Also reached when the owner is alone, because bAllUserStandBy starts out
					// true.
					m_gObjDisableReady_N_Start.SetActive(false);
				}
				else
				{
					m_gObjDisableReady_N_Start.SetActive(true);
				}
			}
		}
		else
		{
			// For a non-owner, the overlay switches on once their own flag is true, so the ready
			// button cannot be pressed again.
			m_sprInviteInactive.gameObject.SetActive(true);

			// 방장이 아닐 경우
			if (TCPInstance.Instance.m_dicUserReady.ContainsKey(userSeq))
			{
				// 방장이 아니면 무조건 준비
				m_lblReady_N_Start.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STRING_WORLDBOSS_N_START_READY");

				// 준비버튼 누른 시점을 체크
				bool kValue = TCPInstance.Instance.m_dicUserReady[userSeq];

				if (kValue)
				{
					m_gObjDisableReady_N_Start.SetActive(true);
				}
				else
				{
					m_gObjDisableReady_N_Start.SetActive(false);
				}
			}
		}

		// Counts only other users. For example, with m_nMaxPeople 4, three users besides this one
		// must be ready before the 10 second start count begins.
		if (bAllUserStandBy && GlobalVariables.g_cWorldBossInfo.m_nMaxPeople - 1 <= nReadyCount)
		{
			// Fires on every call that meets the condition. With m_nMaxPeople 4 and three other
			// users ready, 4 - 1 <= 3 holds.
			m_cToastMsg.StartStartCount(10);
		}
	}

	public override void Close()
	{
		// If the element popup is showing, Esc hides the front of m_queCloseEscUI and returns,
		// leaving the room open.
		if (m_gObjElementInfoPopup != null)
		{
			if (m_gObjElementInfoPopup.activeSelf)
			{
				GameObject obj = m_queCloseEscUI.Dequeue();
				obj.SetActive(false);
				return;
			}
		}

		base.Close();
	}

	public override void OpenPreUI()
	{
		// This does not close the UI itself; it closes the chat popup and sends the leave request.
		if (IsAlreadyPopup())
			return;

		ChatManager.Instance.m_cChatGroup.ClosePopup();

		TCPInstance.Instance.sendRoomLeave();
	}

	public void CloseWorldBoss()
	{
		ChatManager.Instance.m_cChatGroup.ClosePopup();

		GlobalVariables.g_bOtherStringInven = false;

		// 씬 넘어갈때 캐릭터 삭제
		GlobalGameObject.Instance.ClearTCP_User();

		TCPInstance.Instance.ClearReadyUser();

		CloseInfoPop();

		CancelInvoke();

		m_cOpenDelayTimer.gameObject.SetActive(false);
		m_cInviteDelayTimer.gameObject.SetActive(false);

		UI_Manager.Instance.cTopBar.m_gObjTopMenuBtnDisable.SetActive(false);

		TCPInstance.Instance.Disconnect();

		UI_Manager.Instance.SerPrev();
	}

	//**************************************************
	// IWorldBossContents 인터페이스에 구현할것들.
	//**************************************************
	public void Init() { }

	public void SetReadyUI(string _strName, bool _bSet)
	{
		// An unknown name leaves every panel unchanged.
		UIWorldBossRoomUserInfo info = m_listUserInfo.Find(_info => _info.gameObject.name.Equals(_strName));

		if (info != null)
			info.m_sprReady.enabled = _bSet;
	}

	/// <summary>
	/// Maps m_nMaxPeople to a seat layout: up to 4 gives 0, 5 to 8 gives 1, anything above gives 2.
	/// For example, 6 selects the eight-seat array, and 0 or less falls into type 0.
	/// </summary>
	private int GetRoomLimitType()
	{
		int nLimitType = 0;
		if (GlobalVariables.g_cWorldBossInfo.m_nMaxPeople <= 4)
		{
			nLimitType = 0;
		}
		else if (GlobalVariables.g_cWorldBossInfo.m_nMaxPeople <= 8)
		{
			nLimitType = 1;
		}
		else
		{
			nLimitType = 2;
		}
		return nLimitType;
	}

	/// <summary>
	/// Reparents a single character and then re-seats every user, since sorting by class can move
	/// existing users to other seats.
	/// </summary>
	public void RefreshCharacter(TCP_UserInfo _cUser)
	{
		Transform tmChar = _cUser.m_gObj.transform;
		tmChar.parent = m_tmCharacterParent;
		RepositionHeroList(GetRoomLimitType());
	}

	public void SetHeroCharacterList()
	{
		Transform tmParent = m_cUserInfoUI.transform.parent;

		for (int i = 0; i < m_listUserInfo.Count; i++)
		{
			// DestroyImmediate removes the old panels at once, before new clones with the same
			// names are created under the same parent.
			DestroyImmediate(m_listUserInfo[i].gameObject);
		}

		m_listUserInfo.Clear();

		for (int i = 0; i < SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER.Count; ++i)
		{
			if (SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i] == null)
				continue;

			TCP_UserInfo tcpUserInfo = SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i];
			bool playerReadyState = false;
			// A user missing from the ready dictionary is shown as not ready.
			if (TCPInstance.Instance.m_dicUserReady.ContainsKey(tcpUserInfo.m_cAck_Account.sequence))
				playerReadyState = TCPInstance.Instance.m_dicUserReady[tcpUserInfo.m_cAck_Account.sequence];

			Transform tmChar = tcpUserInfo.m_gObj.transform;
			tmChar.parent = m_tmCharacterParent;

			GameObject gObjUserCloneInfo = Instantiate(m_cUserInfoUI.gameObject) as GameObject;
			if (gObjUserCloneInfo != null)
			{
				gObjUserCloneInfo.SetActive(true);
				gObjUserCloneInfo.transform.parent = tmParent;
				gObjUserCloneInfo.transform.localPosition = Vector3.zero;
				gObjUserCloneInfo.transform.localScale = Vector3.one;

				// The clone takes the character object's name, which is the key used later by
				// SetReadyUI and RemoveUserUI.
				gObjUserCloneInfo.name = tcpUserInfo.m_gObj.name;
				UIWorldBossRoomUserInfo cUserInfo = gObjUserCloneInfo.GetComponent<UIWorldBossRoomUserInfo>();
				bool isMe = (tcpUserInfo.m_cAck_Account.sequence == UserInfo.getInstance().userSequnce());
				cUserInfo.SetUI_Info(tmChar, isMe, tcpUserInfo.m_cRepresentCharInven.level, tcpUserInfo.m_gObj.name, tcpUserInfo.m_cRepresentCharInven.getEquipAvatarAttr(), playerReadyState);
				cUserInfo.SetOwner(TCPInstance.Instance.m_cRoomState.m_nRoomOwnerSeq == tcpUserInfo.m_cAck_Account.sequence);
				cUserInfo.SetNetworkState(true, 2);
				m_listUserInfo.Add(cUserInfo);
			}

			// Puts the character on the parent's layer, including its children (last argument
			// true).
			Common.Util.setLayerRecursively(SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj, m_tmCharacterParent.gameObject.layer, true);
		}

		int nLimitType = GetRoomLimitType();
		for (int n = 0; n < m_listUserInfo.Count; ++n)
		{
			m_listUserInfo[n].SetRoomLimitType(nLimitType);
		}

		// The template is hidden only after all clones are made; each clone was activated
		// explicitly.
		m_cUserInfoUI.gameObject.SetActive(false);

		RepositionHeroList(nLimitType);
	}

	public void RepositionHeroList(int _nRoomLimitType)
	{
		// Sorts the shared user list by class type in descending order, which reorders it for
		// every other reader. List.Sort is not stable, so users of the same class may swap seats
		// between calls.
		SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER.Sort
		(
			delegate (TCP_UserInfo _Info1, TCP_UserInfo _Info2)
			{
				return _Info2.m_cRepresentCharInven.getHeroInfo().m_eClassType.CompareTo
				(
					_Info1.m_cRepresentCharInven.getHeroInfo().m_eClassType
				);
			}
		);

		// Entry i takes seat i of the array for the layout type. For type 1 with sorted users A,
		// B, C, the seats are (300,-20), (420,-198) and (70,-20). The list length must not exceed
		// 4, 8 or 12 for the chosen array.
		for (int i = 0; i < SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER.Count; ++i)
		{
			if (_nRoomLimitType == 0)
			{
				SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj.transform.localPosition = ROOM_LIMIT_FOUR_STARTPOS[i];
			}
			else if (_nRoomLimitType == 1)
			{
				SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj.transform.localPosition = ROOM_LIMIT_EIGHT_STARTPOS[i];
			}
			else
			{
				SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj.transform.localPosition = ROOM_LIMIT_TWELVE_STARTPOS[i];
			}

			SingletonTemplate<GlobalGameObject>.Instance.LIST_TCP_USER[i].m_gObj.SetActive(true);

		}
	}

	/// <summary>
	/// Removes only the panel; character positions are left as they are.
	/// </summary>
	public void RemoveUserUI(string _strName)
	{
		UIWorldBossRoomUserInfo info = m_listUserInfo.Find(_info => _info.gameObject.name.Equals(_strName));

		if (info != null)
		{
			DestroyImmediate(info.gameObject);

			bool returnVal = m_listUserInfo.Remove(info);
		}
	}

	//**************************************************
	// 방열기
	//**************************************************
	public void OnOpenRoom(GameObject _gObjsender)
	{
		// A click during the delay is undone by restoring the toggle from the stored room state.
		if (m_cOpenDelayTimer.gameObject.activeSelf)
		{
			m_tgOpenClose.value = TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen;
			return;
		}

		// Sends 0 to close an open room and 1 to open a closed one. The toggle is then set back to
		// m_bIsRoomOpen, so the click itself does not flip it.
		TCPInstance.Instance.sendRoomOpen(TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen ? 0 : 1);

		m_tgOpenClose.value = TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen; 

		// The IsInvoking guard keeps a single repeating CheckOpenToggle, first after 13 s and then
		// every 0.5 s.
		m_cOpenDelayTimer.StartCooltime(1f, false);

		// 딜레이 연산
		if (!IsInvoking("CheckOpenToggle"))
			InvokeRepeating("CheckOpenToggle", 13f, 0.5f);

		// The toggle stays disabled until CheckOpenToggle re-enables it.
		m_tgOpenClose.enabled = false;
	}

	
	/// <summary>
	/// Keeps polling while the delay timer's object is active. Once it is inactive, it re-enables
	/// and resyncs the toggle and then cancels itself.
	/// </summary>
	public void CheckOpenToggle()
	{
		if (m_cOpenDelayTimer.gameObject.activeSelf)
		{
			Debug.Log("Stop");
			return;
		}

		Debug.Log("Go");
		m_tgOpenClose.enabled = true;
		m_tgOpenClose.value = TCPInstance.Instance.m_cRoomState.m_bIsRoomOpen;

		CancelInvoke("CheckOpenToggle");
	}

	//**************************************************
	// 방장 유저 버튼 이벤트
	//**************************************************
	public void OnStart(GameObject _gObjsender)
	{
		// 방장 여부에 따라 보내는 패킷 다름
		if (!TCPInstance.Instance.m_cRoomState.m_bIsRoomOwner)
		{
			TCPInstance.Instance.sendRoomReady();
		}
		else
		{
			// 시작한다 이벤트 알리기
			TCPInstance.Instance.sendRoomStart();
		}
	}

	//**************************************************
	// 유저 눌렀을 때
	//**************************************************
	public void OnUserClick(GameObject _gObjsender)
	{
		// The sender's name is looked up as a TCP account. Clicking yourself opens the invite
		// popup and queues it for Esc. Clicking anyone else places the info popup 120 units to the
		// right of the sender.
		TCP_UserInfo tcp_user = GlobalGameObject.Instance.getTCP_Account(_gObjsender.name);
		if (tcp_user == null)
		{
			Debug.Log("Tcp_user is null");
			return;
		}

		if (tcp_user.m_cAck_Account.sequence == UserInfo.getInstance().userSequnce())
		{
			UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP, false);

			UIBaseInstance cInstance = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP);

			m_queCloseEscUI.Enqueue(cInstance.gameObject);
		}
		else
		{
			Vector3 vecPosition = _gObjsender.transform.localPosition;
			vecPosition.x += 120f;

			m_gObjInfoPop.name = _gObjsender.name;
			m_gObjInfoPop.transform.localPosition = vecPosition;
			m_gObjInfoPop.SetActive(true);

			// A second click within 2 s moves the popup without restarting the timer, so it still
			// closes 2 s after the first click.
			if (!IsInvoking("CloseInfoPop"))
				Invoke("CloseInfoPop", 2f);
		}
	}

	public void OnInfo(GameObject _gObjsender)
	{
		TCP_UserInfo _userInfo = GlobalGameObject.Instance.getTCP_Account(_gObjsender.name);
		if (_userInfo == null)
			return;

		// Clears both OtherHero lists, stores the hero under representChar, and adds each non-null
		// item from equip slots 0 to 9 keyed by its item sequence. Only then does it open the
		// other-hero view.
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList().Clear();
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setValue(_userInfo.m_cAck_Account.representChar, _userInfo.m_cRepresentCharInven);

		BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().getList().Clear();

		for (int i = 0; i < 10; ++i)
		{
			InvenItemInfo eqInfo = _userInfo.m_cRepresentCharInven.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)i);

			if (eqInfo != null)
			{
				BaseListManager<OtherHeroItemManager, InvenItemInfo, long>.getInstance().setValue(eqInfo.m_lSequence, eqInfo);	
			}
		}

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ANOTHER_HEROINFO, false);

		UIAnotherHeroInfo cUI = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);

		if (cUI != null)
		{
			cUI.m_strNickName = _userInfo.m_cAck_Account.nickname;
			cUI.CloseAllWindow();
			cUI.IsGuildOtherUserInfo = false;
			cUI.m_cHeroInfoPop.SetArenaInfo(null, 0);
		}
	}

	public void OnBan(GameObject _gObjsender)
	{
		// Only the owner gets the confirm popup; BanCancel and Ban are passed to it as the two
		// button events.
		if (!TCPInstance.Instance.m_cRoomState.m_bIsRoomOwner)
			return;
		
		m_strBanUser = _gObjsender.name;

		UIPopup_Default cPopUp = UI_Manager.Instance.GetOpenDefaultPopup
		(
			UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
			"STRING_WORLDBOSS_GUILD_SKIP_2",
			true,
			string.Empty,
			true,
			true,
			false,
			"STRING_CLOSE",
			true
		);

		cPopUp.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BanCancel, Ban);
	}

	public void BanCancel(params object[] _arglist)
	{
		UI_Manager.Instance.ClosePopup();
	}

	public void Ban(params object[] _arglist)
	{
		// If the stored name no longer matches an account, nothing is sent.
		TCP_UserInfo tcp_user = GlobalGameObject.Instance.getTCP_Account(m_strBanUser);
		if (tcp_user != null)
			TCPInstance.Instance.sendBanUser((int)tcp_user.m_cAck_Account.sequence);
	}

	public void OnInviteGuildmember(GameObject _gObjsender)
	{
		// Blocked during the invite cooldown and for non-owners. Otherwise it hides the label and
		// polls CheckLabelEnable, first after 13 s and then every 0.5 s.
		if (m_cInviteDelayTimer.gameObject.activeSelf)
			return;

		if (!TCPInstance.Instance.m_cRoomState.m_bIsRoomOwner)
			return;

		TCPInstance.Instance.sendInviteUser();

		m_cInviteDelayTimer.gameObject.SetActive(true);
		m_lblIviteGuild.enabled = false;
		m_cInviteDelayTimer.StartCooltime(1f, false);

		if (!IsInvoking("CheckLabelEnable"))
			InvokeRepeating("CheckLabelEnable", 13f, 0.5f);
	}

	private void AttachElementInfoPopup()
	{
		// The popup is loaded once and reused on later opens.
		if (m_gObjElementInfoPopup != null)
			return;

		m_gObjElementInfoPopup = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, this.gameObject, "UILobbyElementInfoPopup", "UI_Lobby_ElementInfo");
		m_gObjElementInfoPopup.transform.parent = m_gObjElementInfoPopupRoot.transform;

		// 팝업 밑에 콜라이더
		GameObject gObjBGColldier = new GameObject();
		gObjBGColldier.transform.parent = m_gObjElementInfoPopup.transform;
		gObjBGColldier.transform.localScale = Vector3.one;
		gObjBGColldier.transform.localPosition = Vector3 .zero;
		BoxCollider cBGBoxCollider = gObjBGColldier.AddComponent<BoxCollider>();
		if (cBGBoxCollider != null)
		{
			cBGBoxCollider.size = new Vector3(2880f, 2048f, 1f);
		}
		// 팝업 밑에 조도 낮추는 이미지
		UITexture cBGTexture = gObjBGColldier.AddComponent<UITexture>();
		if (cBGTexture != null)
		{
			Common.Util.MakeBGTexture(ref cBGTexture, -1);
		}

		// Retargets every UIButtonMessage, including those on inactive children, to this object so
		// the popup's buttons reach this class.
		UIButtonMessage[] arrBtnMsg = m_gObjElementInfoPopup.GetComponentsInChildren<UIButtonMessage>(true);
		if (arrBtnMsg != null)
		{
			for (int i = 0; i < arrBtnMsg.Length; i++)
			{
				arrBtnMsg[i].target = this.gameObject;
			}
		}

		Transform tmp = m_gObjElementInfoPopup.transform.FindChild("UIBaseInstanceTween");
		if (tmp != null)
			tmp.gameObject.SetActive(true);
	}

	private void OnClickElementInfoPop()
	{
		AttachElementInfoPopup();

		AudioSource aud = sAudioManager.getInstance().EffectSoundPlay("ui_common_window_open", true);

		m_gObjElementInfoPopup.SetActive(true);

		// Resets the tween so the popup replays its opening animation from the start on every
		// open.
		UITweener _UITween = m_gObjElementInfoPopup.GetComponent<UITweener>();
		if (_UITween != null)
		{
			_UITween.ResetToBeginning();
			_UITween.Play(true);
		}

		m_queCloseEscUI.Enqueue(m_gObjElementInfoPopup);

		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("UI/Screen/WorldBoss/MemberWindow/ElementWindow");
	}

	private void OnClose_ElementInfoPop()
	{
		if (m_gObjElementInfoPopup == null)
			return;

		// Hides whatever sits at the front of the Esc queue, which OnClickElementInfoPop enqueued
		// when it opened.
		GameObject obj = m_queCloseEscUI.Dequeue();

		obj.SetActive(false);
	}

	/// <summary>
	/// Invoked repeatedly from OnInviteGuildmember. It shows the label again once the invite
	/// timer's object is inactive, then cancels itself.
	/// </summary>
	public void CheckLabelEnable()
	{
		if (m_cInviteDelayTimer.gameObject.activeSelf)
			return;

		m_lblIviteGuild.enabled = true;
		CancelInvoke("CheckLabelEnable");
	}

	public void CloseInfoPop()
	{
		// Called by the 2 s Invoke from OnUserClick and by CloseWorldBoss.
		m_gObjInfoPop.SetActive(false);
	}

	//**************************************************
	// 소멸
	//**************************************************
	public override void OnDestroy()
	{
		base.OnDestroy();

		// Unregisters from TCPRecver when its singleton still exists.
		if (SingletonTemplate<TCPRecver>.Instance != null)
			SingletonTemplate<TCPRecver>.Instance.RemoveWorldBossContents(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);
	}
}
