/*
 * Shows a mailbox screen whose mail is kept in a static per-type table, so received mail outlives
 * any one instance of the screen. Open resets the view and asks the server for mail newer than the
 * last sequence seen. The success handler picks the first type that has mail and selects its tab.
 * TabUpdate then drops expired entries and binds the remaining ones to recycled scroll slots.
 * Claiming all mail of a type sends one request. On success, each queued sequence in m_lDels
 * credits the account, is logged and is deleted, and each deletion rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UIPost : UIBaseInstance
{
	public readonly int MAX_HEART_COUNT = 300;
	private ePostType m_eCurrentType = ePostType.NONE;

    public UIScrollView m_cScrollView = null;
    public UITable m_cTable = null;
    public UILabel m_cPostTotalCount = null;
	public GameObject m_gSlotPrefab;

	public GameObject m_gObjBtnGetAll;
	/// <summary>
	/// Sequences queued through AddItemToBeDeleted; SuccessReceiveAll consumes and clears them
	/// after a claim succeeds.
	/// </summary>
	private List<long> m_lDels = new List<long>();

    /// <summary>
    /// Maps mailSequence to the slot currently showing that mail; it is rebuilt whenever a type's
    /// list is bound to the scroll view.
    /// </summary>
    private Dictionary<long, UIPostSlot> m_lPostDatas = new Dictionary<long, UIPostSlot>();

	public UIPostTab m_cTabButtons;

	/// <summary>
	/// Set through RECEIVED_POST_CNT and passed to the reward popup as the count received.
	/// </summary>
	private int m_nGetPostCount = 0;
	/// <summary> 10회 가챠, 1회 가챠 구분용 변수 </summary>
	public int m_nGachaCount = 1;
	/// <summary>
	/// Set through OVER_LIMIT; when true, SuccessReceiveAll shows the community-full notice instead
	/// of the reward popup.
	/// </summary>
	private bool m_bOverMaxCount = false;

	public GameObject m_gObjEtcImg;

	public UIPost()
	{
	}
	/// <summary>
	/// Static, so mail survives Close and re-Open; only clearValues empties it, together with the
	/// polling sequence.
	/// </summary>
	static private Dictionary<ePostType, List<Mail>> m_dicAllMail = new Dictionary<ePostType, List<Mail>>();
	static public void clearValues()
	{
		if (m_dicAllMail != null)
			m_dicAllMail.Clear();
		m_lLastMailSeq = 0;
	}
	/// <summary>
	/// Sequence sent with every list request; AddPost(List) updates it and clearValues resets it to
	/// 0.
	/// </summary>
	static private long m_lLastMailSeq = 0;

	public override void Awake()
	{
        m_eUI_InstanceType = eUI_InstanceType.EUI_MAIL;
		base.Awake();
        m_lPostDatas.Clear();
    }

	public override void Start()
	{
		// Seeds lists only on the first start, so mail already stored by an earlier instance is
		// kept. Only these four types get a list, so AddPost logs and drops mail of any other
		// type.
		if( m_dicAllMail.Count == 0 )
		{
			// 이 시점에서는 ePostType 의 값이 Server에서 사용하는값과 다르고, COMMONTYPE.eREWARDTYPE 이 server member와 동일  
			m_dicAllMail.Add(ePostType.ACTION, new List<Mail>());
			m_dicAllMail.Add(ePostType.GOLD, new List<Mail>());
			m_dicAllMail.Add(ePostType.CASH, new List<Mail>());
			m_dicAllMail.Add(ePostType.SUMMON_TICKET, new List<Mail>());
        }
		base.Start();
	}

	public override void Open()
	{
		base.Open();

		Init();

		RequestPostList();
	}

	public override void Close()
	{
		// Resetting to NONE makes the next TabUpdate call rebuild even if the same tab is chosen
		// again.
		m_eCurrentType = ePostType.NONE;
		((UIExScrollView)m_cScrollView).RemoveAll();

		base.Close();
	}

	public override void OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
	}



	/// <summary>
	/// Resets per-visit claim state and preselects a tab before the server reply arrives.
	/// </summary>
	public void Init()
	{
		m_lPostDatas.Clear();
        m_lDels.Clear();
		m_bOverMaxCount = false;

		m_nGetPostCount = 0;
		m_nGachaCount = 1;

		SetMailTotalCount(0);

		m_gObjBtnGetAll.SetActive(false);

		m_gObjEtcImg.SetActive(false);

		int nFirstIdx = 0;
		// A type's tab index is its enum value minus one. The scan starts at value 1 and finds the
		// first type with mail; if there is none, tab 0 is used.
		for (int i = 1; i < (int)ePostType.MAX; ++i)
		{
			if (m_dicAllMail.ContainsKey((ePostType)i))
			{
				if (m_dicAllMail[(ePostType)i].Count > 0)
				{
					nFirstIdx = i - 1;					
					break;
				}
			}

		}
		if (m_cTabButtons.GetButton(nFirstIdx) != null)
			m_cTabButtons.m_lTabs[nFirstIdx].Active = true;
    }

	public bool OVER_LIMIT {
		set {
			m_bOverMaxCount = value;
		}
	}

	public int RECEIVED_POST_CNT {
		set {
			m_nGetPostCount = value;
		}
	}

	/// <summary>
	/// Requires m_eCurrentType to have a list in m_dicAllMail, since the lookup below indexes it
	/// directly. The claim-all button is never changed here for summon tickets. The empty image
	/// shows only when the current list is empty.
	/// </summary>
	public void Refresh()
	{
		if (m_eCurrentType != ePostType.SUMMON_TICKET)
		{
			bool bActive = false;
			if (m_dicAllMail.ContainsKey(m_eCurrentType) == true)
			{
				if (m_dicAllMail[m_eCurrentType].Count > 0)
				{
					bActive = true;
				}
			}
 			m_gObjBtnGetAll.SetActive(bActive);
		}

		m_cScrollView.ResetPosition();

		bool bEmpty = m_dicAllMail[m_eCurrentType].Count <= 0;
		this.enabled = bEmpty;
		m_gObjEtcImg.SetActive(bEmpty);
    }

	public void TabUpdate( ePostType _eType )
	{
		if (m_eCurrentType == _eType)
			return;

		m_gObjBtnGetAll.SetActive(false);
		m_bOverMaxCount = false;
		m_nGetPostCount = 0;
		m_lDels.Clear();
		m_eCurrentType = _eType;

        SetPostDataWithType( _eType );
	}

    /// <summary>
    /// Entries are removed in place while iterating. Each removal is paired with --i, so the
    /// following ++i revisits the same index, which now holds the next mail.
    /// </summary>
    private void SetPostDataWithType(ePostType _eType)
    {
		if( m_dicAllMail.ContainsKey(_eType) == false )
			return;

		m_lPostDatas.Clear();
		List<Mail> list = m_dicAllMail[_eType];
		int i=0;
		while(i<list.Count)
		{
			long lDate = list[i].deleteDate;
			if( 0 >= lDate )
			{
				list.RemoveAt(i);
				--i;
			}
			else
			{
				// deleteDate is read as milliseconds since the Unix epoch in UTC. A mail counts as
				// expired when that instant is at or before the server time.
				System.DateTime dateTime = new System.DateTime(1970, 01, 01, 0, 0, 0, System.DateTimeKind.Utc);
				System.DateTime returnTime = dateTime.AddMilliseconds(lDate);
				System.TimeSpan span = returnTime - DontDestroyInstance.Instance.ServerTime;
				if (0 >= span.TotalMilliseconds)
				{
					// 서버가 넘어갔는지 체크, 넘어가면 DB 갱신의 문제가 아니면 리스트에서 제거해준다
					list.RemoveAt(i);
					--i;
				}
			}
			++i;
		}

		UIExScrollView pExScroll = m_cScrollView as UIExScrollView;
		if (pExScroll != null)
		{
			Dictionary<string, GameObject> dicTemp = new Dictionary<string, GameObject>();
			// The callback fills a recycled slot for a visible index. The loop only acts when t
			// equals index, so slot 3 is named "03" and shows list[3].
			pExScroll.Init(list.Count, (item, index) =>
			{
				int nCount = 0;
				for (int t = 0; t < list.Count; ++t)
				{
					if (index == nCount)
					{
						item.Target.name = t.ToString("D2");
						if (!dicTemp.ContainsKey(item.Target.name))
							dicTemp.Add(item.Target.name, item.Target);
						else
							dicTemp[item.Target.name] = item.Target;
						UIPostSlot pComp = item.Target.GetComponent<UIPostSlot>();
						if( pComp == null )
						{
							Debug.LogError( "[게시물] pComp is null" );
							return;
						}

						pComp.SetParent(this);
						pComp.SetPostData(list[t]);

						if (!m_lPostDatas.ContainsKey(list[t].mailSequence))
							m_lPostDatas.Add(list[t].mailSequence, pComp);
						else
							m_lPostDatas[list[t].mailSequence] = pComp;
					}
					nCount++;
				}
			});
		}

		// Refreshes the new-mark badge of every type. The tab index is the entry's position in the
		// dictionary's enumeration.
		using (Dictionary<ePostType, List<Mail>>.Enumerator it = m_dicAllMail.GetEnumerator())
		{
			int nCount = 0;
			while (it.MoveNext())
			{
				KeyValuePair<ePostType, List<Mail>> data = it.Current;
				m_cTabButtons.ActiveNewMarkCount(nCount, data.Value.Count);
				nCount++;
			}
		}
		SetMailTotalCount(list.Count);

		Refresh();
    }

	/// <summary>
	/// Handlers are registered under the same packet key before sending, so the reply routes back
	/// to this instance.
	/// </summary>
	public void RequestPostList()
	{
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e, ReceiveFailPostList);
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e, ReceiveSuccessPostList);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e, m_lLastMailSeq);
	}

    /// <summary>
    /// Relies on m_dicAllMail already holding the fetched mail. TabUpdate receives the tab index
    /// plus one, which turns it back into the type value. It returns early if that type is already
    /// selected.
    /// </summary>
    public void ReceiveSuccessPostList(params object[] _arglist)
    {
		// 탭 갱신은 순서에 역행하여 앞에거 처리
		int nFirstIdx = 0;
		for (int i = 1; i < (int)ePostType.MAX; ++i)
		{
			if (m_dicAllMail.ContainsKey((ePostType)i))
			{
				if (m_dicAllMail[(ePostType)i].Count > 0)
				{
					nFirstIdx = i - 1;
					break;
				}
			}

		}
		if (m_cTabButtons.GetButton(nFirstIdx) != null)
		{
			m_cTabButtons.m_lTabs[nFirstIdx].Active = true;
			TabUpdate((ePostType)(nFirstIdx+1));				
		}

		Refresh();
    }

    public void ReceiveFailPostList(params object[] _arglist)
    {
		CommonFailPopup();
    }

	public void AddPost(Mail _cPostData)
	{
		if( _cPostData == null )
			return;

		COMMONTYPE.eREWARDTYPE type = (COMMONTYPE.eREWARDTYPE)_cPostData.attachedType;
		ePostType ePType = GetClientTypeFromServer(type);
		if( m_dicAllMail.ContainsKey(ePType) == false )
		{
			Debug.LogError( "[게시물] wrong Type : ePostType : "+ePType.ToString()+" The Post Data has wrong post type. or protocol is different between server and client " );
			return;
		}
		List<Mail> listMail = m_dicAllMail[ePType];
		listMail.Add(_cPostData);
	}

    /// <summary>
    /// Takes the first element's sequence as the next polling point, so the list is expected to
    /// arrive with its highest sequence first. Expired entries in every type are pruned once after
    /// all mail is added.
    /// </summary>
    public void AddPost(List<Mail> _lPostData)
    {
        if (_lPostData == null || _lPostData.Count < 1)
            return;

		for (int i = 0; i < _lPostData.Count; ++i)
		{
			AddPost(_lPostData[i]);

			// 가장 큰 번호로 메일 서버 폴링
			if(i==0)
			{
				m_lLastMailSeq = _lPostData[i].mailSequence;
			}
		}

		DeleteInvalidData();
	}

	/// <summary>
	/// Same pruning as SetPostDataWithType but over all types, converting deleteDate through
	/// Common.Util.GetDateTime and comparing in seconds.
	/// </summary>
	private void DeleteInvalidData()
	{
		using( Dictionary<ePostType, List<Mail>>.Enumerator it = m_dicAllMail.GetEnumerator() )
		{
			while( it.MoveNext() )
			{
				KeyValuePair<ePostType, List<Mail>> data = it.Current;
				List<Mail> list = data.Value;
				int i=0;
				while(i<list.Count)
				{
					long lDate = list[i].deleteDate;
					if( 0 >= lDate )
					{
						// 데이타가 넘어온게 이상하면 리스트에서 제거해준다.
						list.RemoveAt(i);
						--i;
					}
					else
					{
						System.DateTime tempDateTime = Common.Util.GetDateTime( list[i].deleteDate );
						System.TimeSpan span = tempDateTime - DontDestroyInstance.Instance.ServerTime;

						if (0 >= span.TotalSeconds)
						{
							// 서버가 넘어갔는지 체크, 넘어가면 DB 갱신의 문제가 아니면 리스트에서 제거해준다
							list.RemoveAt(i);
							--i;
						}
					}
					++i;
				}
			}
		}

	}

    public void OnReceiveAll()
    {
		// Gem mail is summed onto the current balance in list order, and the claim is refused as
		// soon as the running total would exceed 9,999,999. Example: a balance of 9,999,000 with
		// mails of 500 and 600 reaches 9,999,500 after the first, and the second would give
		// 10,000,100, so the popup opens and no packet is sent.
		if( m_eCurrentType == ePostType.CASH )
		{
			bool bOver = false;
			if( m_dicAllMail.ContainsKey(m_eCurrentType) == true )
			{
				if( m_dicAllMail[m_eCurrentType] != null )
				{
					// 보석 최대관리 인지
					int nCash = UserInfo.getInstance().m_cAccountInfo.cash;
					for( int i=0; i<m_dicAllMail[m_eCurrentType].Count; ++i )
					{
						if (nCash + m_dicAllMail[m_eCurrentType][i].count > 9999999)
						{
							//보석의 경우 받을 양이 10,000,000 을 넘어갈 경우 팝업 띄우고 처리
							bOver = true;
							break;
						}
						else
						{
							nCash += m_dicAllMail[m_eCurrentType][i].count;
						}
					}
				}
			}
			if( bOver == true )
			{
				UIPopup_Default pPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "CAHT_OVERFLOW_REJECT_2", true );
				return;
			}
		}

        // The server expects its own reward type as an int, not the client tab enum.
        int eType = (int)GetServerTypeFromClient(m_eCurrentType);
		Debug.Log( "[게시물] SetPacket : ePostType :"+eType.ToString());
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b, FailReceiveAll);
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b, SuccessReceiveAll);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b, eType);
    }

    public void SuccessReceiveAll(params object[] _arglist)
    {
		// The flag is cleared here so it affects only this one claim response.
		if (m_bOverMaxCount)
		{
			m_bOverMaxCount = false;

			switch (m_eCurrentType)
			{
			case ePostType.COMMUNITY:
				{
					string strMess = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings ("POPUP_COMMUNITY_FULL_NOTI_TEXT");
					UIPopup_Default pPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strMess, false, string.Empty, true, true, false, "POPUP_REWARD_TITLE_POST_BOX_RECEIVE", true );
				}
				break;
			}
		}
		else
		{
			// 입고 완료 보상 리스트
			UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON);
			UIPopup_Common common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
			if (common != null)
			{
				UIPopup_Reward popup = (UIPopup_Reward)common.ShowPopup(UIPopup_Common.ePopupType.PT_REWARD);
				if (popup != null)
				{
					popup.SetRewardInfo(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("POPUP_REWARD_TITLE_POST_BOX_RECEIVE"), GetServerTypeFromClient(m_eCurrentType), m_nGetPostCount);
				}
			}
		}

		// 값 갱신
		int nGold = UserInfo.getInstance().m_cAccountInfo.gold;
		int nCash = UserInfo.getInstance().m_cAccountInfo.cash;
		int nAction = UserInfo.getInstance().m_cAccountInfo.action;
		int nAdmission = UserInfo.getInstance().m_cAccountInfo.admission;

		List<Mail> listMails = m_dicAllMail[m_eCurrentType];

		foreach (long lMailSeq in m_lDels)
		{
            // 보낸값에 시퀀스가 존재하는 경우만 탐색
            for (int i = 0; i < listMails.Count; ++i)
            {
                if (listMails[i].mailSequence == lMailSeq)
                {
                    switch ((COMMONTYPE.eREWARDTYPE)listMails[i].attachedType)
                    {
                        case COMMONTYPE.eREWARDTYPE.GOLD: UserInfo.getInstance().m_cAccountInfo.gold -= listMails[i].count; break;
                        case COMMONTYPE.eREWARDTYPE.CASH: UserInfo.getInstance().m_cAccountInfo.cash -= listMails[i].count; break;
                        case COMMONTYPE.eREWARDTYPE.ACTION: UserInfo.getInstance().m_cAccountInfo.action -= listMails[i].count; break;
                        case COMMONTYPE.eREWARDTYPE.ADMISSION: UserInfo.getInstance().m_cAccountInfo.admission -= listMails[i].count; break;
                    }
                    break;
                }
            }
		}

		// For each queued sequence, the matching mail's count is added to the account field for
		// its reward type and the mail is logged. DeleteMail does not touch m_lDels, so the
		// foreach keeps going while entries are removed.
		foreach( long lMailSeq in m_lDels )
		{
			for( int i=0; i<listMails.Count; i++ )
			{
				if( listMails[i].mailSequence == lMailSeq )
				{						
					switch( (COMMONTYPE.eREWARDTYPE)listMails[i].attachedType )
					{
					case COMMONTYPE.eREWARDTYPE.GOLD: UserInfo.getInstance().m_cAccountInfo.gold += listMails[i].count; break;
					case COMMONTYPE.eREWARDTYPE.CASH: UserInfo.getInstance().m_cAccountInfo.cash += listMails[i].count; break;
					case COMMONTYPE.eREWARDTYPE.ACTION: UserInfo.getInstance().m_cAccountInfo.action += listMails[i].count; break;
					case COMMONTYPE.eREWARDTYPE.ADMISSION: UserInfo.getInstance().m_cAccountInfo.admission += listMails[i].count; break;
					}

					SendLog.SL_MailRecv( listMails[i], null );

					break;
				}
			}
			// Runs even when no mail matched, so the list view is rebuilt once per queued
			// sequence.
			DeleteMail(lMailSeq);
		}
		m_lDels.Clear();
    }

    public void FailReceiveAll(params object[] _arglist)
    {
		CommonFailPopup();
    }

	public void CommonFailPopup()
	{
		UIPopup_Default pPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "POPUP_REWARD_TITLE_POST_BOX_RECEIVE", true, "POPUP_POSTBOX_NOTI_RECEIVE_BUT_DEADLINE_FINISH_2", true, true, false, "POPUP_REWARD_TITLE_POST_BOX_RECEIVE", true );
		if( pPopup != null )
		{
			pPopup.SetBtnName( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, 
				"CONFIRM",
				"TITLE", 
				null, null);
		}
	}

	public void AddItemToBeDeleted(long _nSeq)
	{
		m_lDels.Add(_nSeq);
	}

	public void SetMailTotalCount( int _nCount )
	{
		// The capacity shown is fixed, e.g. 7 mails gives "(7/100)".
		m_cPostTotalCount.text = string.Format( "({0}/{1})", _nCount, 100 );
	}

	/// <summary>
	/// Removes the first mail with this sequence from the current type's list and forgets its slot.
	/// Sequences of 0 or less are ignored.
	/// </summary>
	public void DeleteMail(long _lMailSeqID)
	{
		if( _lMailSeqID <= 0 )
			return;

		if (m_dicAllMail.ContainsKey(m_eCurrentType) == false)
		{
			Debug.LogError( "[게시물]Post box tpye is wrong. Curtype : "+m_eCurrentType.ToString()+" . Check the protocol between server and client" );
			return;
		}
        List<Mail> lMailData = m_dicAllMail[m_eCurrentType];
		for (int i = 0; i < lMailData.Count; ++i)
		{
			if (lMailData[i].mailSequence == _lMailSeqID)
			{
				lMailData.RemoveAt(i);
				break;
			}
		}

		UIPostSlot postSlot = null;
		if( m_lPostDatas.TryGetValue( _lMailSeqID, out postSlot ) )
		{
			bool bRemove = m_lPostDatas.Remove(_lMailSeqID);

			// The type comes from the removed slot's mail. The range check skips NONE and MAX
			// before the type is turned into a tab index by subtracting one.
			ePostType tType = GetClientTypeFromServer( (COMMONTYPE.eREWARDTYPE)postSlot.m_cPostData.attachedType );
			if( (int)tType > 0 && (int)tType < (int)ePostType.MAX )
			{
				if( ExistPostData( tType ) == false )
				{
					m_gObjBtnGetAll.SetActive(false);
					m_cTabButtons.ActiveNewMark( (int)tType-1, false );
				}
			}
		}

		// Rebinding the current type also re-prunes expired mail and updates the count label and
		// badges.
		SetPostDataWithType( m_eCurrentType );
	}
	/// <summary>
	/// Answers from the whole slot map, whatever type is passed: true while any slot remains bound.
	/// </summary>
	bool ExistPostData(ePostType _eType)
	{
		// 현재 리스트에 데이타가 존재하는 지
		List<UIPostSlot> listSeq = new List<UIPostSlot>(m_lPostDatas.Values);
		if (listSeq.Count > 0)
			return true;
		return false;
    }

	/// <summary>
	/// Turns a tab type into the server reward type; GetClientTypeFromServer does the reverse. Both
	/// return NONE for unmapped values.
	/// </summary>
	public COMMONTYPE.eREWARDTYPE GetServerTypeFromClient( ePostType _eType )
	{
		switch( _eType )
		{
		case ePostType.ACTION: return COMMONTYPE.eREWARDTYPE.ACTION;
		case ePostType.GOLD: return COMMONTYPE.eREWARDTYPE.GOLD;
		case ePostType.CASH: return COMMONTYPE.eREWARDTYPE.CASH;
		case ePostType.COMMUNITY: return COMMONTYPE.eREWARDTYPE.COMMUNITY;
        case ePostType.SUMMON_TICKET: return COMMONTYPE.eREWARDTYPE.SUMMON_TICKET;
        case ePostType.BATTLE: return COMMONTYPE.eREWARDTYPE.BATTLE;
        case ePostType.DUNGEON: return COMMONTYPE.eREWARDTYPE.DUNGEON;
        default: return COMMONTYPE.eREWARDTYPE.NONE;
		}
	}

	public ePostType GetClientTypeFromServer( COMMONTYPE.eREWARDTYPE _eType )
	{
		switch( _eType )
		{
		case COMMONTYPE.eREWARDTYPE.ACTION: return ePostType.ACTION;
		case COMMONTYPE.eREWARDTYPE.GOLD: return ePostType.GOLD;
		case COMMONTYPE.eREWARDTYPE.CASH: return ePostType.CASH;
		case COMMONTYPE.eREWARDTYPE.COMMUNITY: return ePostType.COMMUNITY;
        case COMMONTYPE.eREWARDTYPE.SUMMON_TICKET: return ePostType.SUMMON_TICKET;
        case COMMONTYPE.eREWARDTYPE.BATTLE: return ePostType.BATTLE;
        case COMMONTYPE.eREWARDTYPE.DUNGEON: return ePostType.DUNGEON;
        default: return ePostType.NONE;
		}
	}

	private void OnAdvice()
	{
		// The ACTION tab maps to the KEY advice subtype; COMMUNITY, BATTLE and DUNGEON show no
		// advice.
		switch (m_eCurrentType)
		{
		case ePostType.ACTION: 
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup (AdviceManager.eAdviceContentsType.MAIL, AdviceManager.eAdviceSubType.KEY); 
			break;
		case ePostType.GOLD:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup (AdviceManager.eAdviceContentsType.MAIL, AdviceManager.eAdviceSubType.GOLD); 
			break;
		case ePostType.CASH:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup (AdviceManager.eAdviceContentsType.MAIL, AdviceManager.eAdviceSubType.CASH); 
			break;
		case ePostType.SUMMON_TICKET:
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup (AdviceManager.eAdviceContentsType.MAIL, AdviceManager.eAdviceSubType.SUMMON); 
			break;
		}
	}

	public override void OnDestroy()
	{
		// Only references owned by this instance are released. The static mail table and polling
		// sequence stay until clearValues is called.
		Util.Del(ref m_cScrollView);
		Util.Del(ref m_cTable);
		Util.Del(ref m_cPostTotalCount);
		Util.Del(ref m_gSlotPrefab);
		Util.Del(ref m_gObjBtnGetAll);
		Util.Del(ref m_cTabButtons);

		m_lDels.Clear(); m_lDels = null;
		m_lPostDatas.Clear(); m_lPostDatas = null;

		base.OnDestroy();
	}
}
