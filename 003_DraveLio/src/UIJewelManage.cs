/*
 * Drives a screen where the player views a hero's equipped jewels and a jewel or gemstone
 * inventory, then selects, equips, sells, upgrades or unlocks slots with cash. Open and the two
 * toggle handlers rebuild the child panels through Initialize and then Refresh. The current hero
 * UID and m_eInvenType decide which panel calls run. Equipping and slot unlocking register a
 * success and a fail delegate on NetworkInstance under a packet name and then send it, so results
 * arrive later in the Success/Fail methods, which read fields set before sending. A successful
 * equip flies an icon from the inventory slot to the target slot, with Update shrinking it, and an
 * event-blocking object stays active until the animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIJewelManage : UIBaseInstance 
{
	/// <summary>
	/// Selects which half of the screen is active; Initialize, Refresh, OnRefreshInventory and
	/// OnAdvice all branch on it.
	/// </summary>
	public enum eInvenType
	{
		JEWEL,
		GEMSTONE,
	}
	/// <summary>
	/// Carries the equip animation's start and end world positions and the jewel UID from OnEquip,
	/// where they are filled before the request is sent, to SuccessOnEquip, which plays the motion
	/// when the reply arrives.
	/// </summary>
	[System.Serializable]
	public class EquipJewelInfoForMotion
	{
		public int			m_nTargetUID;
		public Vector3		m_vFrom;
		public Vector3		m_vTo;
		public Material		m_cMaterial;
	}
	
	/// <summary>
	/// Public, so values set in the inspector replace these defaults; the jewel entries use 0 and
	/// the gemstone entries 1.
	/// </summary>
	public int TAB_IDX_JEWEL_MANAGER = 0;
	public int TAB_IDX_JEWEL = 0;
	public int TAB_IDX_GEMSTONE_MANAGER = 1;
	public int TAB_IDX_GEMSTONE = 1;
	
	public GameObject			m_gObjCharTabListDM;
	/// <summary>
	/// Hidden from the inspector because AttachCharTabList looks it up at runtime under
	/// m_gObjCharTabListDM.
	/// </summary>
	[HideInInspector] public UICharacterTabList			m_cCharacterTabList;
	public UIEquippedJewels		m_cEquippedJewels;
	public UIGemstone			m_cGemstone;
	public UIJewelInventory		m_cInventory;

	/// <summary>
	/// Hero whose jewels are shown; set to 1 in Awake and on every normal Open, and changed
	/// afterwards only by OnSelectHero.
	/// </summary>
	int m_nCurrentHeroUID			= 0;
	/// <summary>
	/// Slot index chosen for a cash unlock, kept so OnOpenSlotWithCash and its success handler can
	/// send and log it after the confirmation popup.
	/// </summary>
	int m_nCurrentCashSlotIndex		= 0;
	/// <summary>
	/// Last jewel picked in the inventory; OnEnchant passes it to the produce screen.
	/// </summary>
	int m_nCurrentJewelUID			= 0;
	/// <summary>
	/// Equipped slot chosen as the equip target, with -1 meaning none; Initialize, Refresh and a
	/// successful equip reset it, and OnEquip sends it to the server.
	/// </summary>
	int m_nCurrentJewelSlotIndex	= 0;
	
	public UISprite		m_sprMotionTargetIcon;
	public TweenPosition	m_cMotionPosition;
	public TweenAlpha		m_cMotionAlpha;
	public TweenScale		m_cMotionScale;
	public ParticleEmitter	m_peDirection;
	public ParticleRenderer	m_peRenderer;

	EquipJewelInfoForMotion	m_cMotion = new EquipJewelInfoForMotion();
	
	/// <summary>
	/// Progress from 0 to 1 of the icon shrink run by Update; it starts at 1 so Update does nothing
	/// until SuccessOnEquip sets it to 0.
	/// </summary>
	float					m_fDirectionCurTime		= 1f;
	/// <summary>
	/// Icon size in pixels: it starts at 110 by 110 and Update shrinks both sides toward
	/// m_nDirectionHeight_To.
	/// </summary>
	int						m_nDirectionWidth_From	= 110;
	int						m_nDirectionHeight_From	= 110;
	int						m_nDirectionHeight_To	= 64;

	/// <summary>
	/// Active while the equip animation plays; Initialize, OnFinishMotionAlpha and
	/// EndEquipDirectionAll turn it off.
	/// </summary>
	public GameObject		m_gObjEventBlock;
	
	/// <summary>
	/// Becomes false at the end of the first full Open; Close clears the identified-jewel list only
	/// after that.
	/// </summary>
	bool					m_bIsFirstLoad			= true;
	
	public eInvenType		m_eInvenType			= eInvenType.JEWEL;
	
	/// <summary>
	/// Shared between the selection and equip handlers and the asynchronous success handlers, which
	/// read it to update the slot's battle power.
	/// </summary>
	UIEquippedJewelSlot	m_cTargetSlot			= null;
	StackableItemInfo		m_cTargetJewelItem		= null;
	
	public GameObject		m_gObjJewelNew;
	public GameObject		m_gObjGemNew;
	
	// Open Process
	int						m_nLockOpenPrice		= 0;
	/// <summary>
	/// One-shot flag set by SetAutoOpenUpgrade and consumed by the next Open.
	/// </summary>
	bool					m_bAutoOpenUpgrade		= false;
	
	public UILabel			m_lblJewelNewCount;
	public UILabel			m_lblGemstoneNewCount;
	
	/// <summary>
	/// The tab list is attached before base.Awake, so it is already found by the time Open and
	/// Initialize call into it.
	/// </summary>
	public override void Awake() 
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_JEWEL;
		m_nCurrentHeroUID = 1;
		
		AttachCharTabList();
		
		base.Awake();
	}

	/// <summary>
	/// Puts the equip animation at rest: icon hidden, particles off and all three tweens disabled.
	/// </summary>
	public override void Start()
	{
		m_sprMotionTargetIcon.enabled	= false;
		
		m_peDirection.emit				= false;
		
		m_cMotionPosition.enabled		= false;
		// Half a second, which matches Update's shrink rate of 2 per second.
		m_cMotionPosition.duration	= 0.5f;
		m_cMotionAlpha.enabled			= false;
		m_cMotionAlpha.Reset_To();
		m_cMotionScale.enabled			= false;
		m_cMotionScale.Reset_To();
	}
	
	public override void Open()
	{
		base.Open();
		
		// 영웅의 보석으로 들어왔을때
		if( m_bAutoOpenUpgrade == true )
		{
			// Cleared first so that only this one Open redirects; the early return skips
			// Initialize and Refresh, so the jewel panels are not rebuilt.
			m_bAutoOpenUpgrade = false;
		
			UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE_JEWEL, false);
			return;
		}
		
		// Every normal Open starts on hero 1, whatever hero was selected before the screen was
		// last closed.
		m_nCurrentHeroUID = 1;
		
		m_cCharacterTabList.InitCharacterTab(true, false);
		m_cCharacterTabList.SelectChar(m_nCurrentHeroUID);
		
		Initialize();
		Refresh();
		
		m_bIsFirstLoad	= false;
		
		RefreshNewMarks();
		
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen( "ITEM : HERO JEWELRY" );
	}

	/// <summary>
	/// Counts entries of the identified-jewel list by inventory item type, skipping IDs not found
	/// in the inventory and any type other than jewelry or gemstone. A zero count hides its mark
	/// but still writes "0"; counts above 9 show as "9+", so 12 shows "9+" and 3 shows "3".
	/// </summary>
	void	RefreshNewMarks()
	{
		int nJewelCount		= 0;
		int nGemstoneCount	= 0;
		
		List<long>	cList	= UserInfo.getInstance().m_Identified_Jewel_List;
		for( int i = 0; i < cList.Count; i++ )
		{
			InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( cList[i] );
			if( cInvenItemInfo == null )
				continue;

			if( cInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.JEWELRY )
			{
				nJewelCount++;
			}
			else if( cInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.GEMSTONE )
			{
				nGemstoneCount++;
			}
		}
		
		m_gObjJewelNew.SetActive( nJewelCount > 0 );
		m_gObjGemNew.SetActive( nGemstoneCount > 0 );
		
		m_lblJewelNewCount.text		=  nJewelCount > 9 ? "9+" :  nJewelCount.ToString();
		m_lblGemstoneNewCount.text	=  nGemstoneCount > 9 ? "9+" :  nGemstoneCount.ToString();
	}
	
	/// <summary>
	/// After the optional list clear, each hero's equipment ability is recalculated, so jewel
	/// changes made on this screen count before the top bar refresh and base.Close.
	/// </summary>
	public override void Close()
	{
		// 닫을 때 보석 리스트 갱신 ( New Marks 사용을 위해서 )
		if( m_bIsFirstLoad == false )
			UserInfo.getInstance().m_Identified_Jewel_List.Clear();
		
		Dictionary<long, InvenHeroInfo> cHeroList = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
		foreach( KeyValuePair<long, InvenHeroInfo> cInvenHeroInfo in cHeroList )
		{
			InvenHeroInfo cInvenHero = cInvenHeroInfo.Value;
			cInvenHero.calcEquipItemAbillity();
		}

		UI_Manager.Instance.TopbarMenuBtnRefresh();
		
		base.Close();
	}
	
	public override void	OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
	}

	/// <summary>
	/// Returns early once the list is found, so the dummy's Init is not run again;
	/// GetComponentInChildren finds the list on the dummy object itself or on any child.
	/// </summary>
	void	AttachCharTabList()
	{
		if( m_cCharacterTabList != null )
			return;

		if( m_gObjCharTabListDM != null )
		{
			UICharacterTabAttachDummy cDummy = m_gObjCharTabListDM.GetComponent<UICharacterTabAttachDummy>();
			if( cDummy != null )
			{
				cDummy.Init();
			}
			
			m_cCharacterTabList = m_gObjCharTabListDM.GetComponentInChildren<UICharacterTabList>();
		}
	}

	/// <summary>
	/// Only the active mode's panel is set up, though the inventory slots are always initialised;
	/// the event block is cleared in case an earlier animation left it on.
	/// </summary>
	void	Initialize()
	{
		m_nCurrentJewelSlotIndex = -1;
		
		m_cInventory.InitSlots();
		
		if( m_eInvenType == eInvenType.JEWEL )
		{
			m_cEquippedJewels.InitSlots();
		}
		else if( m_eInvenType == eInvenType.GEMSTONE )
		{
			m_cGemstone.Init();
		}
		
		m_cCharacterTabList.SelectChar(m_nCurrentHeroUID);
		
		m_gObjEventBlock.SetActive( false );
	}

	/// <summary>
	/// Both modes end with FreeEquipProcess and a cleared slot index, so no equip target survives a
	/// refresh.
	/// </summary>
	public void	Refresh()
	{
		if( m_eInvenType == eInvenType.JEWEL )
		{
			m_cInventory.RefreshInfoJewel(m_nCurrentHeroUID);
			m_cEquippedJewels.RefreshInfo(m_nCurrentHeroUID);
		}
		else if( m_eInvenType == eInvenType.GEMSTONE )
		{
			m_cInventory.RefreshInfoGemstone();
			m_cGemstone.Refresh();
		}
		
		m_cEquippedJewels.FreeEquipProcess();
		m_nCurrentJewelSlotIndex = -1;
	}
	
	/// <summary>
	/// -100 is the index this class passes each time it clears a selection frame.
	/// </summary>
	public void	OnRefreshInventory(GameObject _gObjSender)
	{
		if( m_eInvenType == eInvenType.JEWEL )
		{
			m_cInventory.RefreshInfoJewel( m_nCurrentHeroUID );
			m_cInventory.SetSelectionFrame(-100);
			m_cEquippedJewels.SetSelectionFrame(-100);
			m_cEquippedJewels.ResetBottomInfo();
		}
		else if( m_eInvenType == eInvenType.GEMSTONE )
		{
			m_cInventory.RefreshInfoGemstone();
			m_cInventory.SetSelectionFrame(-100);
			m_cGemstone.Init();
		}
	}

	
	/// <summary>
	/// Assumes the upgrade sprite carries a UIOneButtonInstance; EventActive is switched on that
	/// button.
	/// </summary>
	void	EnableUpgradeButton( bool _bEnable )
	{
		UIOneButtonInstance cScript = m_cEquippedJewels.m_sprUpgrade.gameObject.GetComponent<UIOneButtonInstance>();
		cScript.EventActive = _bEnable;
	}
	
	/// <summary>
	/// Jewelry goes to the equipped-jewels panel and any other base type to the gemstone panel. An
	/// EPIC_JEWEL turns the upgrade button off. The chosen UID is kept for OnEnchant, and the new
	/// marks and the top bar jewel badge are refreshed afterwards.
	/// </summary>
	public void		OnSelectInventoryJewel(GameObject _gObjSender)
	{
		if( _gObjSender == null )
			return;
		
		UIJewelSlot cSlot = _gObjSender.GetComponent<UIJewelSlot>();
		if( cSlot == null || cSlot.m_cItemBase == null )
		{
			Debug.LogError("eero - OnSelectInventoryJewel() : cSlot == null || cSlot.m_cItemBase == null");
			return;
		}
		
		m_cInventory.SetSelectionFrame(cSlot.m_nSlotIndex);
		
		if( cSlot.m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY )
		{
			StackableItemInfo cComposeItem = cSlot.m_cItemBase as StackableItemInfo;
			EnableUpgradeButton( (cComposeItem.m_eJewelType != COMMONTYPE.eJEWELTYPE.EPIC_JEWEL) );
			m_cEquippedJewels.SetSelectionFrame(-100);
			m_cEquippedJewels.DisplayFromInventory(cSlot.m_nJewelUID, cSlot.m_lJewelSeqID);
		}
		else
		{
			m_cGemstone.DisplayFromInventory(cSlot.m_nJewelUID, cSlot.m_lJewelSeqID);
		}
		
		m_nCurrentJewelUID = cSlot.m_nJewelUID;

		RefreshNewMarks();
		UI_Manager.Instance.TopbarMenuBtnRefresh( eBottomMenuItem.BMI_JEWEL, UserInfo.getInstance().m_Identified_Jewel_List.Count > 0 );
	}

	/// <summary>
	/// A null sender or a missing slot component ends the pending equip. The slot index is stored
	/// before branching so that OnEquip sends it. When EQUIP_READY is set, a slot showing its arrow
	/// receives the equip and any other slot cancels. Otherwise an occupied slot shows its details,
	/// and an empty one cancels.
	/// </summary>
	public void		OnSelectEquippedJewel(GameObject _gObjSender)
	{
		if( _gObjSender == null )
		{
			m_cEquippedJewels.FreeEquipProcess();
			return;
		}
		
		m_cTargetSlot = _gObjSender.GetComponent<UIEquippedJewelSlot>();
		if( m_cTargetSlot == null )
		{
			Debug.LogError("eero - OnSelectEquippedJewel() : cSlot == null");
			m_cEquippedJewels.FreeEquipProcess();
			return;
		}
		
		m_nCurrentJewelSlotIndex = m_cTargetSlot.m_nIndex;
		
		if( m_cEquippedJewels.EQUIP_READY == true )
		{
			if( m_cTargetSlot.m_gObjArrow.activeSelf == false)
			{
				m_cEquippedJewels.FreeEquipProcess();
				return;
			}
			
			// The equipped-jewels panel is passed as sender because OnEquip reads the selected
			// jewel UID and sequence ID from its UIEquippedJewels component.
			OnEquip(m_cEquippedJewels.gameObject);
		}
		else
		{
			if( m_cTargetSlot.m_cSlotInfo == null || m_cTargetSlot.m_cItemBase == null )
			{
				m_cEquippedJewels.FreeEquipProcess();
				return;
			}
			
			AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "ui_09", true );
			
			bool bLegendItem = false;
			if( m_cTargetSlot.m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
			{
				StackableItemInfo cComposeItem = m_cTargetSlot.m_cItemBase as StackableItemInfo;
				bLegendItem = ( cComposeItem.m_eJewelType == COMMONTYPE.eJEWELTYPE.EPIC_JEWEL );
			}
			EnableUpgradeButton( !bLegendItem );
			
			m_cEquippedJewels.SetSelectionFrame( m_cTargetSlot.m_nIndex );
			m_cInventory.SetSelectionFrame(-100);
			
			m_cEquippedJewels.DisplayFromEquipped(m_cTargetSlot.m_nIndex, m_cTargetSlot.m_nUID);
		}
	}
	
	/// <summary>
	/// Reselecting the current hero does nothing. Any running equip animation is stopped before the
	/// switch. The equipped panel is refreshed in both modes, but the inventory only in jewel mode,
	/// since the gemstone inventory refresh takes no hero UID.
	/// </summary>
	public void		OnSelectHero( int _nCharUID )
	{
		if( m_nCurrentHeroUID == _nCharUID )
			return;

		EndEquipDirectionAll();
		
		m_nCurrentHeroUID = _nCharUID;
		
		m_cInventory.SetSelectionFrame(-100);
		m_cEquippedJewels.SetSelectionFrame(-100);
		
		m_cEquippedJewels.RefreshInfo(m_nCurrentHeroUID);
		
		if( m_eInvenType == eInvenType.JEWEL )
		{
			m_cInventory.RefreshInfoJewel(m_nCurrentHeroUID);
		}
	}
	
	/// <summary>
	/// The checks run in order: a pending equip is cancelled; a slot that IsOpenByIndex reports as
	/// locked shows the condition popup; a cost above the account's cash opens the shop popup, for
	/// example cost 100 against cash 80. Otherwise the price and index are saved and a confirmation
	/// popup is shown with OnOpenSlotWithCash as its button callback.
	/// </summary>
	public void	OnSelectOpenSlot(GameObject _gObjSender)
	{
		if( m_cEquippedJewels.EQUIP_READY == true )
		{
			m_cEquippedJewels.FreeEquipProcess();
			return;
		}
		
		if( _gObjSender == null )
			return;

		UIEquippedJewelSlot cSlot = _gObjSender.GetComponent<UIEquippedJewelSlot>();
		if( cSlot == null )
			return;

		if( m_cEquippedJewels.IsOpenByIndex( cSlot.m_nIndex ) == false )
		{
			UIPopup_Default cDefault = UI_Manager.Instance.GetOpenDefaultPopup
																(
																UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
																"UI_ITEMJEWEL_OPEN_JEWELSLOT_CONDITION",
																true,
																"UI_SYSTEM_POPUP_BTN_1",
																true,
																true,
																false,
																"TITLE_WORD1_APPLY",
																true
																);
			return;
		}
		
		if( cSlot.m_cSlotInfo.m_nCost > UserInfo.getInstance().m_cAccountInfo.cash )
		{
			UI_Manager.Instance.GetOpenAskGoShopPopup( COMMONTYPE.eCOSTTYPE.CASH, null, 0 );
			return;
		}
		
		m_nLockOpenPrice = cSlot.m_cSlotInfo.m_nCost;
		m_nCurrentCashSlotIndex = cSlot.m_nIndex;

		string strMsg = string.Format( MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_EQUIP_EFFECT_OPENSLOT_2_STINGS"),
										MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_EQUIP_SLOT"),
										MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_EQUIP_ISOPEN")
										);
		
		UIPopup_Searching cPopup =
		UI_Manager.Instance.OpenGoodsIconPopup
							(
							MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UNLOCK"),
							MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_SYSTEM_POPUP_TITLE_1"),
							strMsg,
							cSlot.m_cSlotInfo.m_nCost,
							COMMONTYPE.eCOSTTYPE.CASH,
							false,
							true
							);
		cPopup.SetButton
						(
						MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_SYSTEM_POPUP_BTN_2"),
						MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_SYSTEM_POPUP_BTN_1"),
						null,
						OnOpenSlotWithCash
						);
	}

	/// <summary>
	/// The delegates are registered before sendPacket so the reply is routed here; the hero and
	/// slot index sent are the values saved in OnSelectOpenSlot.
	/// </summary>
	void OnOpenSlotWithCash(params object[] _arglist)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("REQ_EQUIP_EXPANSION_JEWELRY", SuccessOnOpenSlotWithCash);
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("REQ_EQUIP_EXPANSION_JEWELRY", FailOnOpenSlotWithCash);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("REQ_EQUIP_EXPANSION_JEWELRY", m_nCurrentHeroUID, m_nCurrentCashSlotIndex);
	}

	/// <summary>
	/// Logs the spend with the price saved before the request, closes the confirmation popup and
	/// redraws the slots through Refresh.
	/// </summary>
	void SuccessOnOpenSlotWithCash(params object[] _arglist)
	{
		SendLog.SL_AccountBalance(	16,
									COMMONTYPE.eCOSTTYPE.CASH, m_nLockOpenPrice,
									COMMONTYPE.eCOSTTYPE.UNKNOWN, 0,
									-1 );
	
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ExpandBag( ITEMTYPE.eBASE.JEWELRY, m_nCurrentCashSlotIndex, m_nLockOpenPrice );
	
		AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "sys_13", true );
		
		UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_COMMON );
		
		Refresh();
	}
	
	void FailOnOpenSlotWithCash(params object[] _arglist)
	{
		UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_COMMON );
		Debug.Log( "debug - Fail to open slot" );
	}
	
	/// <summary>
	/// Must be called before Open for the redirect to the produce screen to take effect.
	/// </summary>
	public void	SetAutoOpenUpgrade()
	{
		m_bAutoOpenUpgrade = true;
	}
	
	/// <summary>
	/// Targets the jewel from the last inventory selection held in m_nCurrentJewelUID.
	/// </summary>
	public void	OnEnchant()
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_PRODUCE_JEWEL, false);
		
		UIProduceRoot cProduceRoot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE_JEWEL);
		if( cProduceRoot != null )
			cProduceRoot.SetTargetCraftInfo( m_nCurrentJewelUID );
	}
	
	/// <summary>
	/// The sender must carry a UIEquippedJewels with a positive sequence ID. The common popup view
	/// is opened before its script is fetched, and the sell popup gets that sequence ID and the
	/// item's base type.
	/// </summary>
	public void	OnSell(GameObject _gObjSender)
	{
		if( _gObjSender == null )
			return;
		
		UIEquippedJewels cEquippedJewels = _gObjSender.GetComponent<UIEquippedJewels>();
		if( cEquippedJewels == null || cEquippedJewels.m_lSeqenceID <= 0 )
			return;
		
		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON, false );
		
		UIPopup_Common cCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if( cCommon != null )
		{
			UIPopup_ItemSell cItemSell = (UIPopup_ItemSell)cCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_SELL);
			if( cItemSell == null )
				return;
			
			ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( cEquippedJewels.m_nCurrentSelectedJewelUID );
			if( cItemBase == null )
				return;
			
			cItemSell.SetSellEnv( cEquippedJewels.m_lSeqenceID, cItemBase.m_eBaseType );
		}
	}
	
	/// <summary>
	/// Items that are not jewelry are ignored without a log. The motion data is filled before the
	/// request because SuccessOnEquip plays the animation from it once the reply arrives.
	/// </summary>
	public void	OnEquip(GameObject _gObjSender)
	{
		if( _gObjSender == null )
		{
			Debug.LogError("eero - OnEquip() : _gObjSender == null");
			return;
		}
		
		UIEquippedJewels cEquippedJewels = _gObjSender.GetComponent<UIEquippedJewels>();
		if( cEquippedJewels == null )
		{
			Debug.LogError("eero - OnEquip() : cEquippedJewels == null");
			return;
		}
		m_cTargetJewelItem = ManagerBase<ItemManager>.getInstance().getStackableItemInfo( cEquippedJewels.m_nCurrentSelectedJewelUID );
		if( m_cTargetJewelItem == null )
		{
			Debug.LogError("eero - OnEquip() : null == getStackableItemInfo("+cEquippedJewels.m_nCurrentSelectedJewelUID+")");
			return;
		}
		else if( m_cTargetJewelItem.m_eBaseType != ITEMTYPE.eBASE.JEWELRY )
		{
			return;
		}
		
		// EquipJewelInfoForMotion
		{
			m_cMotion.m_nTargetUID	= cEquippedJewels.m_nCurrentSelectedJewelUID;
			// The animation starts at the inventory slot currently marked as selected.
			m_cMotion.m_vFrom		= m_cInventory.m_cSelectedSlot.transform.position;
			
			m_cTargetSlot = m_cEquippedJewels.GetSlotTobeEquipped(m_nCurrentJewelSlotIndex);
			
			if( m_cTargetSlot == null )
			{
			}
			else
			{
				m_cMotion.m_vTo			= m_cTargetSlot.transform.position;
			}
			
			Common.Util.SetAtlasImg( ref m_sprMotionTargetIcon, m_cTargetJewelItem.getResPath(9), m_cTargetJewelItem.getResPath(10), true );
			
			UISpriteData cSpriteData = m_sprMotionTargetIcon.GetAtlasSprite();
			UIAtlas cAtlas = m_sprMotionTargetIcon.atlas;
			
			// The particle material receives the icon's main and alpha textures and the sprite's
			// atlas data, so the trail is drawn with the jewel's own image.
			m_peRenderer.material.SetTexture("_MainTex", m_sprMotionTargetIcon.material.GetTexture("_MainTex"));
			m_peRenderer.material.SetTexture("_AlphaTex", m_sprMotionTargetIcon.material.GetTexture("_AlphaTex"));
			Common.Util.SetSpriteFromAtlasMaterial( m_peRenderer.material, cSpriteData, cAtlas );
		}
		
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("REQ_EQUIP_JEWELRY", SuccessOnEquip);
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("REQ_EQUIP_JEWELRY", FailOnEquip);
		// The request carries the hero UID, the selected jewel's sequence ID and the target slot
		// index chosen in OnSelectEquippedJewel.
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("REQ_EQUIP_JEWELRY", m_nCurrentHeroUID, cEquippedJewels.m_lSeqenceID, m_nCurrentJewelSlotIndex);
	}
	
	/// <summary>
	/// Analytics events go out first because their labels read the slot index, which is then reset
	/// to -1. Next the inventory and bottom panels are updated, the item score is added to the
	/// target slot's battle power, and the fly-in animation starts.
	/// </summary>
	void	SuccessOnEquip(params object[] _arglist)
	{
		// Eqiup Joewel Slot Index
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent( "HERO JEWEL", string.Format("EQUIP JEWEL SLOT INDEX {0}", m_nCurrentJewelSlotIndex), string.Empty, 1, true );
		
		// Eqiup Jewel Slot Area
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent( "HERO JEWEL", string.Format("EQUIP JEWEL SLOT AREA {0}", m_nCurrentJewelSlotIndex), m_cTargetJewelItem.m_nGainArea.ToString(), 1, false );
		
		// Eqiup Jewel Slot Type
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent( "HERO JEWEL", string.Format("EQUIP JEWEL SLOT TYPE {0}", m_nCurrentJewelSlotIndex), m_cTargetJewelItem.m_eJewelType.ToString(), 1, false );
		
		m_nCurrentJewelSlotIndex = -1;
		
		m_cInventory.RefreshInfoJewel(m_nCurrentHeroUID);
		
		m_cEquippedJewels.m_gObjBottomActive.gameObject.SetActive(false);
		m_cEquippedJewels.m_gObjBottomInactive.gameObject.SetActive(true);
		
		if( m_cTargetSlot == null )
		{
		}
		else
		{
			if( m_cTargetJewelItem != null )
			{
				m_cTargetSlot.SetBattlePower(m_cTargetJewelItem.m_nItemScore, true);
			}
		}
		
		m_cMotionPosition.worldSpace = true;
		m_cMotionPosition.from = m_cMotion.m_vFrom;
		m_cMotionPosition.to = m_cMotion.m_vTo;
		m_cMotionPosition.ResetToBeginning();
		
		// NGUI calls the method named in callWhenFinished on eventReceiver, so
		// OnFinishMotionPosition runs when the move ends.
		m_cMotionPosition.eventReceiver	= gameObject;
		m_cMotionPosition.callWhenFinished = "OnFinishMotionPosition";
		
		m_sprMotionTargetIcon.width		= m_nDirectionWidth_From;
		m_sprMotionTargetIcon.height	= m_nDirectionHeight_From;
		m_sprMotionTargetIcon.enabled	= true;
		
		// Restarting progress at 0 lets Update shrink the icon alongside the 0.5 second move.
		m_fDirectionCurTime				= 0f;

		m_peDirection.emit				= true;
		
		m_cMotionPosition.PlayForward();
		
		m_gObjEventBlock.SetActive( true );
		
		m_cEquippedJewels.FreeEquipProcess();
	}
	
	/// <summary>
	/// Only ends the pending equip; nothing was changed locally before the request, so nothing is
	/// rolled back.
	/// </summary>
	void	FailOnEquip(params object[] _arglist)
	{
		Debug.Log( "debug - Fail to equip jewel" );
		
		m_cEquippedJewels.FreeEquipProcess();
	}
	
	/// <summary>
	/// Mirrors SuccessOnEquip by subtracting the item score from the target slot's battle power
	/// after the refresh.
	/// </summary>
	void	SuccessOnUnequip(params object[] _arglist)
	{
		Refresh();
		
		if( m_cTargetSlot == null )
		{
		}
		else
		{
			if( m_cTargetJewelItem != null )
			{
				m_cTargetSlot.SetBattlePower(-m_cTargetJewelItem.m_nItemScore, true);
			}
		}
		
		AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "ui_06", true );
	}
	
	void	FailOnUnequip(params object[] _arglist)
	{
		Debug.Log( "debug - Fail to unequip item" );
	}
	
	/// <summary>
	/// Stops the particle trail and plays the alpha and scale tweens from their start for the
	/// landing effect.
	/// </summary>
	public void	OnFinishMotionPosition()
	{
		m_peDirection.emit			= false;
		
		m_cMotionAlpha.ResetToBeginning();
		m_cMotionAlpha.PlayForward();
		m_cMotionScale.ResetToBeginning();
		m_cMotionScale.PlayForward();
	}
	
	/// <summary>
	/// Hides the flying icon, redraws the equipped panel so the new jewel appears in its slot, and
	/// releases the event block.
	/// </summary>
	public void	OnFinishMotionAlpha()
	{
		m_sprMotionTargetIcon.enabled	= false;
		
		m_cEquippedJewels.RefreshInfo(m_nCurrentHeroUID);
		
		m_gObjEventBlock.SetActive( false );
	}
	
	/// <summary>
	/// Puts the animation back into the state Start leaves it in, and also stops the target slot's
	/// tween and drops the slot reference.
	/// </summary>
	void	EndEquipDirectionAll()
	{
		m_peDirection.emit				= false;
		
		m_cMotionPosition.enabled		= false;
		m_cMotionPosition.duration	= 0.5f;
		m_cMotionAlpha.enabled			= false;
		m_cMotionAlpha.Reset_To();
		m_cMotionScale.enabled			= false;
		m_cMotionScale.Reset_To();
		
		m_sprMotionTargetIcon.enabled	= false;
		
		m_gObjEventBlock.SetActive( false );
		
		if( m_cTargetSlot == null )
		{
		}
		else
		{
			m_cTargetSlot.StopTween();
			
			m_cTargetSlot = null;
		}
	}
	
	void	JewelEquipMoveEnd()
	{
		AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "ui_07", true );
	}
	
	
	/// <summary>
	/// Advances progress at 2 per second. With deltaTime 0.1 it gains 0.2 each frame, and at 0.5
	/// the icon is Lerp(110, 64, 0.5) = 87 pixels on each side with particle size 0.65. Width also
	/// lerps toward m_nDirectionHeight_To, so both sides end at 64. The clamp to 1 makes the next
	/// frame return early.
	/// </summary>
	void Update()
	{
		if( m_fDirectionCurTime >= 1f )
			return;
		
		m_fDirectionCurTime += Time.deltaTime * 2f;
		if( m_fDirectionCurTime >= 1f )
			m_fDirectionCurTime = 1f;
		
		float fWidth		= Mathf.Lerp( m_nDirectionWidth_From, m_nDirectionHeight_To, m_fDirectionCurTime );
		float fHeight	= Mathf.Lerp( m_nDirectionHeight_From, m_nDirectionHeight_To, m_fDirectionCurTime );
		
		m_sprMotionTargetIcon.width		= (int)fWidth;
		m_sprMotionTargetIcon.height	= (int)fHeight;
		
		m_peDirection.minSize = Mathf.Lerp( 0.8f, 0.5f, m_fDirectionCurTime );
		m_peDirection.maxSize = Mathf.Lerp( 0.8f, 0.5f, m_fDirectionCurTime );
	}

	/// <summary>
	/// Toggle handlers also fire when a toggle turns off, so false is ignored. The click sound
	/// plays only on a real mode change, but Initialize and Refresh always run.
	/// </summary>
	public void		OnChangeJewel(UIToggle _cToggle)
	{
		if( _cToggle.value == false )
			return;
		
		if( m_eInvenType != eInvenType.JEWEL )
		{
			m_eInvenType = eInvenType.JEWEL;
		
			AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "UI_Btn1", true );
		}
		
		Initialize();
		Refresh();
	}
	
	public void		OnChangeGemstone(UIToggle _cToggle)
	{
		if( _cToggle.value == false )
			return;
		
		if( m_eInvenType != eInvenType.GEMSTONE )
		{
			m_eInvenType = eInvenType.GEMSTONE;

			AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay( "UI_Btn1", true );
		}
		
		Initialize();
		Refresh();
	}

	/// <summary>
	/// Any mode other than JEWEL shows the gemstone advice.
	/// </summary>
	void OnAdvice()
	{
		if( m_eInvenType == eInvenType.JEWEL )
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.JEWEL, AdviceManager.eAdviceSubType.JEWEL );
		else
			ManagerBase<AdviceManager>.getInstance().ShowAdvicePopup( AdviceManager.eAdviceContentsType.JEMSTONE, AdviceManager.eAdviceSubType.JEWEL );
	}
	
	#region memorycheck
	/// <summary>
	/// Releases every scene reference through Common.Util.Del before the base teardown.
	/// </summary>
	public override void OnDestroy()
	{
		Common.Util.Del(ref m_gObjCharTabListDM);
		Common.Util.Del(ref m_cCharacterTabList);
		Common.Util.Del(ref m_cEquippedJewels);
		Common.Util.Del(ref m_cGemstone);
		Common.Util.Del(ref m_cInventory);
		Common.Util.Del(ref m_cMotion);
		Common.Util.Del(ref m_sprMotionTargetIcon);   
		Common.Util.Del(ref m_cMotionPosition);
		Common.Util.Del(ref m_cMotionAlpha);
		Common.Util.Del(ref m_cMotionScale);
		Common.Util.Del(ref m_peDirection);
		Common.Util.Del(ref m_peRenderer);
		Common.Util.Del(ref m_gObjEventBlock);
		Common.Util.Del(ref m_gObjJewelNew);
		Common.Util.Del(ref m_gObjGemNew);
		base.OnDestroy();
	}
	#endregion
}
