/*
 * Shows one item in a popup: the item slot, its name, a description and, for jewelry, its fixed
 * options. The left button is always shown, and the right button appears only after one of the
 * SetLockButton overloads runs. Opening the popup resets the texts and attaches the slot. The
 * caller then passes an item or its UID to SetInfo and may also call SetEvent, SetFinishDelegate
 * or SetLockButton. SetInfo stores the item in m_cItemBase, which the parameterless SetLockButton
 * and OnMove read, so it must run before them.
 */
using UnityEngine;

using System.Collections.Generic;


public class UIPopup_ItemSlot_1 : UIPopupBase
{
	/// <summary>
	/// Parents of the left and right buttons; InitMessage centres the left one, and SetLockButton
	/// moves both sideways to make room for two.
	/// </summary>
	public Transform m_tmLeft = null;
	public Transform m_tmRight = null;

	public GameObject m_gObjItemSlotDM = null;
	/// <summary>
	/// Found lazily under m_gObjItemSlotDM by AttachItemSlot and reused for every later item.
	/// </summary>
	private UIItemSlot m_cItemSlot = null;

	public UILabel m_lblMessage = null;
	public UILabel m_lblMessage2 = null;
	public UILabel m_lblTitle = null;
	public UILabel m_lblItemName = null;
	public UILabel m_lblRightButton = null;
	public UISprite m_sprRightButtonLock = null;

	/// <summary>
	/// Optional target and method name for the left button; when both are set, OnOK(GameObject)
	/// sends this message instead of running OnOK().
	/// </summary>
	GameObject m_gObjEventTargetLeft = null;
	string m_strEventNameLeft = string.Empty;

	/// <summary>
	/// Runs at most once per assignment, because OnMove invokes it and then clears it.
	/// </summary>
	private BaseDelegate.delegateFunc m_dgWhenFinishMove = null;

	private ItemBase m_cItemBase = null;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OpenPopup()
	{
		base.OpenPopup();

		Init();
	}


	public override void ClosePopup()
	{
		base.ClosePopup();
	}

	public override void Init()
	{
		InitMessage();

		AttachItemSlot();
	}

	/// <summary>
	/// Resets everything tied to the previous item, so each SetInfo starts from the one-button
	/// layout: the left button goes back to x = 0 and the right one is hidden. m_lblMessage2 is not
	/// cleared here because SetInfo overwrites it.
	/// </summary>
	private void InitMessage()
	{
		m_cItemBase = null;

		m_gObjEventTargetLeft = null;

		m_strEventNameLeft = string.Empty;

		m_tmLeft.localPosition = new Vector3(0.0f, m_tmLeft.localPosition.y, 0.0f);
		m_tmRight.gameObject.SetActive(false);

		m_lblTitle.text = StringsManager.getInstance().getStrings((int)StringsManager.COMMON_STRING_EVENT_KEY_START + 15);

		m_lblMessage.text = m_lblItemName.text = string.Empty;
	}

	public void SetFinishDelegate(BaseDelegate.delegateFunc _func)
	{
		m_dgWhenFinishMove = _func;
	}

	private void AttachItemSlot()
	{
		// The slot is searched for only once; later calls keep the cached one.
		if (m_cItemSlot == null)
		{
			UIItemSlotAttachDummy cItemSlotAttachDummy = m_gObjItemSlotDM.GetComponent<UIItemSlotAttachDummy>();

			if (cItemSlotAttachDummy != null)
			{
				// The dummy's Init runs before the child search, so a slot it creates can be found
				// on the next line.
				cItemSlotAttachDummy.Init();
			}

			m_cItemSlot = m_gObjItemSlotDM.GetComponentInChildren<UIItemSlot>();

			if (m_cItemSlot != null)
			{
				m_cItemSlot.Init();
				m_cItemSlot.IsDefaultEventSlot = false;
				// Hidden until an item is assigned to it.
				m_cItemSlot.gameObject.SetActive(false);
			}
		}
	}

	public void SetString(string _strTitle, string _strMsg)
	{
		m_lblTitle.text = _strTitle;
		m_lblMessage.text = _strMsg;		
	}

	public void SetTitle(string _strTitle)
	{
		m_lblTitle.text = _strTitle;
	}

	/// <summary>
	/// Looks up the item by UID and goes through the ItemBase overload, which closes the popup if
	/// no item has that UID.
	/// </summary>
	public void SetInfo(int _nUID)
	{
		SetInfo(ItemManager.getInstance().getItem<ItemBase>(_nUID));
	}

	public void SetInfo(ItemBase _cItemBase)
	{
		// Clears the previous item first, so a null item leaves the popup blank before it closes.
		InitMessage();

		if (_cItemBase == null)
		{
			Debug.LogError("[UIPopup_ItemSlot_1::SetInfo] - Invalid ItemInfo!");

			ClosePopup();
			return;
		}

		m_cItemBase = _cItemBase;

		if (m_cItemSlot == null)
		{
			AttachItemSlot();
		}

		m_cItemSlot.Init();
		m_cItemSlot.SetItemSlot_byUID(_cItemBase.m_nUID);

		m_lblItemName.text = _cItemBase.m_strName;
		m_lblMessage.text = string.Empty;

		// Jewelry lists each fixed option on its own line in m_lblMessage; for example, two
		// options A and B give "A\nB", with no newline after the last. Other item types leave
		// m_lblMessage empty. Both branches fill m_lblMessage2 with the description.
		if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
		{
			List<ItemOptionInfo> aOptionInfo = _cItemBase.getFixedOptionInfoList();
			for (int i = 0; i < aOptionInfo.Count; i++)
			{
				ItemOptionInfo itemOptionInfo = aOptionInfo[i];
				if (itemOptionInfo != null)
				{
					string strOption = string.Empty;

					bool bPercent = true;
					// Condition-immunity options get a localized label in front, and their value
					// is formatted without a percent sign; all other options use the percent form.
					if (itemOptionInfo.m_eType == ITEMTYPE.eOPTION.CONDITION_IMMUNE)
					{
						strOption += MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringEnum.GetStringValue(ITEMTYPE.eOPTION.CONDITION_IMMUNE));
						bPercent = false;
					}

					strOption += itemOptionInfo.getOptionInfo(bPercent, true);

					m_lblMessage.text += strOption;
					if (i != aOptionInfo.Count - 1)
					{
						m_lblMessage.text += "\n";
					}
				}
			}

			m_lblMessage2.text = _cItemBase.getDescription();
		}
		else
		{
			m_lblMessage2.text = _cItemBase.getDescription();
		}
	}

	/// <summary>
	/// Shows the right button next to the left one and enables it only when the given chapter is
	/// cleared; otherwise the lock sprite shows and EventActive is false.
	/// </summary>
	public void SetLockButton(int _nChapter)
	{
		m_tmRight.gameObject.SetActive(true);
		m_tmLeft.localPosition = new Vector3(-120.0f, m_tmLeft.localPosition.y, 0.0f);
		m_tmRight.localPosition = new Vector3(137.0f, m_tmRight.localPosition.y, 0.0f);

		bool bIsCleared = UserInfo.getInstance().IsCleareChapter(_nChapter);
		
		m_sprRightButtonLock.enabled = !bIsCleared;
		m_tmRight.GetComponent<UIOneButtonInstance>().EventActive = bIsCleared;
	}

	/// <summary>
	/// 갈 수 있는지 OK 버튼을 비활성 사운드 버튼으로 설정.
	/// </summary>
	public void SetLockButton()
	{
		// Decides from the stored item's first gain place whether the right button is usable; here
		// bIsLock true means enabled. If the item has no gain info or no gain places, or the
		// chapter or raid lookup fails, the method returns before the right button is shown.
		ItemGainInfo cGainInfo = m_cItemBase.getGainInfo();
		if (cGainInfo == null)
		{
			return;
		}

		List<ItemGainInfo.sGainTypeInfo> gainTypeInfo = cGainInfo.m_sGainTypeInfoList;
		if (gainTypeInfo == null || gainTypeInfo.Count == 0)
		{
			return;
		}

		bool bIsLock = false;

		// Gain place types other than ADVENTURE and DAILY_RAID leave bIsLock false, so the right
		// button is shown but disabled.
		switch (gainTypeInfo[0].m_eGainType)
		{
			case ItemGainInfo.eGainPlaceType.ADVENTURE:
				{
					ChapterInfo cChapterInfo = StageManager.getInstance().getItem<ChapterInfo>((int)3, gainTypeInfo[0].m_nValue1);
					if (cChapterInfo == null)
					{
						return;
					}
					// True when the chapter's last stage (index count - 1) is cleared; for a
					// chapter of 10 stages, that is stage index 9.
					bIsLock = UserInfo.getInstance().IsClearStage(gainTypeInfo[0].m_nValue1, cChapterInfo.GetStageListCount() - 1);	
				}
				break;

			case ItemGainInfo.eGainPlaceType.DAILY_RAID:
				{
					WeekRaidInfo cWeekRaidInfo = WeekRaidManager.getInstance().getItem<WeekRaidInfo>((int)0, gainTypeInfo[0].m_nValue1);
					if (cWeekRaidInfo == null)
					{
						return;
					}

					UIMainLobby.eLobbyMenuType type = UIMainLobby.eLobbyMenuType.NONE;

					switch (cWeekRaidInfo.GetDifficulty())
					{
						case COMMONTYPE.eDifficultyOfRaid.EASY:
							type = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY;
							break;

						case COMMONTYPE.eDifficultyOfRaid.NORMAL:
							type = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_NORMAL;
							break;

						case COMMONTYPE.eDifficultyOfRaid.HARD:
							type = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_HARD;
							break;

						case COMMONTYPE.eDifficultyOfRaid.VERY_HARD:
							type = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_VERY_HARD;
							break;

						default:
							Debug.LogError("[UIPopup_ItemSlot_1::SetLockButton] - Invalid Daily Type!");
							break;
					}

					// bisLock is true when the lobby building for this difficulty is not OPEN, and
					// bIsLock takes the opposite, so an OPEN building enables the button. An
					// unknown difficulty keeps type NONE and still reaches this check.
					bool bisLock = Common.Util.LobbyBuildingState(type, false) != Common.Util.BUILDING_STATE.OPEN ? true : false ;

					bIsLock = !bisLock;
				}
				break;
		}		
		
		m_tmRight.gameObject.SetActive(true);
		m_tmLeft.localPosition = new Vector3(-120.0f, m_tmLeft.localPosition.y, 0.0f);
		m_tmRight.localPosition = new Vector3(137.0f, m_tmRight.localPosition.y, 0.0f);

		// The lock sprite and EventActive always take opposite values, so an enabled button hides
		// the sprite.
		m_sprRightButtonLock.enabled = !bIsLock;
		m_tmRight.GetComponent<UIOneButtonInstance>().EventActive = bIsLock;	
	}

	public void SetEvent(GameObject _gObjTarget, string _strEvent)
	{
		m_gObjEventTargetLeft = _gObjTarget;
	
		m_strEventNameLeft = _strEvent;
	}

	/// <summary>
	/// Fills the slot from the inventory entry with this sequence ID; nothing happens if the entry
	/// or its item info is missing, or if the slot was never attached.
	/// </summary>
	public void SetTargetItem_Info(long _lSeqID, bool _bIsStackable)
	{
		InvenItemInfo cInvenItemInfo = null;

		ItemBase cItemBase = null;

		cInvenItemInfo = InvenItemManager.getInstance().getValueWithKey(_lSeqID);		

		if (cInvenItemInfo != null)
		{
			cItemBase = cInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)cInvenItemInfo.cItem.type);
		}

		if (cItemBase != null)
		{
			if (m_cItemSlot != null)
			{
				m_cItemSlot.SetItemSlot(ref cInvenItemInfo, false);
			}
		}
	}

	protected void OnOK(GameObject _gObjsender)
	{
		// A target and event name set through SetEvent take over the OK action; with
		// DontRequireReceiver, SendMessage logs no error when no component has that method.
		if (m_gObjEventTargetLeft != null && !string.IsNullOrEmpty(m_strEventNameLeft))
		{
			m_gObjEventTargetLeft.SendMessage(m_strEventNameLeft, SendMessageOptions.DontRequireReceiver);
			return;
		}

		OnOK();
	}

	protected void OnMove(GameObject _gObjsender)
	{
		if (m_cItemBase == null)
		{
			return;
		}

		// OnOK() runs before navigation starts.
		OnOK();

		ItemGainInfo gainItemInfo = m_cItemBase.getGainInfo();
		if (gainItemInfo != null)
		{
			List<ItemGainInfo.sGainTypeInfo> gainTypeInfo = gainItemInfo.m_sGainTypeInfoList;
			// Returning here, or below when the stage is not found, skips the finish delegate,
			// which stays set.
			if (gainTypeInfo == null || gainTypeInfo.Count == 0)
			{
				Debug.LogError("[UIPopup_ItemSlot_1::OnMove] - Can't find Target Info !");
				return;
			}

			switch (gainTypeInfo[0].m_eGainType)
			{
				case ItemGainInfo.eGainPlaceType.ADVENTURE:
					UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ADVENTURE_STAGE, false);
					UIDungeon_WorldMap uiAdventure = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);

					if (uiAdventure != null)
					{
						int i = 0;
						// i is always 0, so only the first gain place is used: m_nValue2 is the
						// stage looked up here, and m_nValue1 is passed to OnGotoCustomMove.
						StageInfo cStageInfo = StageManager.getInstance().getItem<StageInfo>((int)1, gainTypeInfo[i].m_nValue2);
						if (cStageInfo == null)
						{
							return;
						}

						uiAdventure.m_eWorldMapType = UIDungeon_WorldMap.eDungeonWorldMapType.EDWMT_STAGE_ADVENTURE;
						uiAdventure.OnGotoCustomMove(gainTypeInfo[i].m_nValue1, cStageInfo.m_nUID, 1);
					}
					break;

				case ItemGainInfo.eGainPlaceType.DAILY_RAID:
					UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_RAID, false);
					break;

				default:
					break;
			}
		}

		if (m_dgWhenFinishMove != null)
		{
			// Invoked with an empty argument array, then cleared so that a later move cannot call
			// it again unless SetFinishDelegate is called first.
			m_dgWhenFinishMove(new object[0]);

			m_dgWhenFinishMove = null;
		}
	}


	public override void OnDestroy()
	{
		// m_colBack and m_dgSetAfterOpen belong to UIPopupBase and are released here, along with
		// this popup's own fields, before base.OnDestroy.
		Common.Util.Del(ref m_gObjItemSlotDM);
		Common.Util.Del(ref m_cItemSlot);

		Common.Util.Del(ref m_lblMessage);
		Common.Util.Del(ref m_lblTitle);
		Common.Util.Del(ref m_lblItemName);

		Common.Util.Del(ref m_gObjEventTargetLeft);
		Common.Util.Del(ref m_strEventNameLeft);

		Common.Util.Del(ref m_colBack);

		Common.Util.Del(ref m_dgSetAfterOpen);

		base.OnDestroy();
	}
}
