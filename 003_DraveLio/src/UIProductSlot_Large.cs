/*
 * Shows one large shop product slot and runs its purchase flow. SetData first calls Init to reset
 * every widget. It then fills the background, the period text, the icon or item slot, the cost
 * display and the free-summon countdown, choosing each from the shop data's category, shop type
 * and cost type. Update keeps the countdown in step with DontDestroyInstance server time. OnBuy
 * sends IAP products to store billing and other products through cost and inventory checks into a
 * confirm popup that ends in BuyProcess. BuyProcess registers EndBuy before sending a
 * category-specific packet, and EndBuy shows the result and writes purchase logs. The cooldown
 * fields are shared by the display, the purchase routing and the logging.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DraveLio.IAP;
using COMMONTYPE;


public class UIProductSlot_Large : UIProduct_SlotBase
{
	/// <summary>
	/// Label that replaces the cost info when a free summon can be claimed; Init hides it and the
	/// summon branch of SetData, Update and EndBuy switch it.
	/// </summary>
	public UILabel			m_lblBtnFreeSummon;
	public UISprite			m_sprSlotBG;					//이미지 품질에 따른 배경색 변화, 상점 종류에 따른 색변화.

	/// <summary>
	/// Active only for cash-category data whose provide type is PERIOD; SetData switches it off for
	/// every other category.
	/// </summary>
	public GameObject		m_gObjPeriodType;						//기간/건수 타입
	public UILabel			m_lblPeriodDesc;						//남은 기간/구매 건수 텍스트.
	public UISprite			m_sprPeriodDescBG;						//남은 기간/구매 BG.

	/// <summary>
	/// Holder whose child UIItemSlot Awake resolves; the slot is shown only for the EST_EVENT_LIMIT
	/// shop type.
	/// </summary>
	public UIItemSlotAttachDummy m_cAttachItemSlotDM;
	/// <summary>
	/// Resolved once in Awake and stays null if the dummy has no UIItemSlot child. SetData sets its
	/// active state for the normal, event-limit and event-package shop types, so the dummy must
	/// carry a slot for those.
	/// </summary>
	private UIItemSlot		m_cItemSlot;
	/// <summary>
	/// Gold amount saved just before a raid or arena purchase whose target is a goods item. In
	/// EndBuy it is subtracted from gold after the purchase: 1200 before and 1700 after gives 500
	/// shown as the result.
	/// </summary>
	private int				m_nBeforeValue;


	//구매 관련.
	public GameObject		m_gObjBtnBuy;							//구매버튼
	public UISprite			m_sprBuyBtnBG;							//구매버튼색상.
	public GameObject		m_gObjBtnBuy_Complete;					//구매완료버튼.

	public GameObject		m_gObjCostInfo;							//재화표시부분.
	public UILabel			m_lblCostType;                          //가격 타입 String으로 출력.
	public UILabel			m_lblFreeBuyCoolTime;					//무료타입 구매시 시간표시.
	/// <summary>
	/// Server time at which the free summon becomes available. Init sets it to the current server
	/// time, meaning no pending cooldown. SetData and EndBuy move it into the future, and OnBuy and
	/// Summon_BuyOneMore treat the item as free once it is not later than server time.
	/// </summary>
	private DateTime		m_dtNextFreeCoolTime;					//무료소환시 다음에 구매 가능한 시간초 리턴 받음.
	/// <summary>
	/// Remaining cooldown. It stays positive while the countdown runs and is zero or negative once
	/// free. BuyProcess and the equipment and jewelry logging in EndBuy read its sign to tell a
	/// free pull from a paid one, so it must be current when those run.
	/// </summary>
	private TimeSpan		m_tsLeftFreeCoolTime;					//서버의 시간과 다음리필시간을 뺀 잔여시간.

	public GameObject		m_gObjNewmark;
	/// <summary>
	/// Target item UID copied from raid, arena or event-limit data in SetData; OnClick opens item
	/// info only when it is nonzero. Init leaves it unchanged, so other categories keep whatever
	/// value was set before.
	/// </summary>
	private int				m_nUID;

	private ItemBase		m_cItemBase = null;

	
	
	/// <summary>
	/// Prepares the attached item slot once per object. It initialises the dummy, finds the first
	/// UIItemSlot among its children, initialises and activates that slot, and moves the dummy
	/// hierarchy to the UI layer. If either object is missing, m_cItemSlot stays null.
	/// </summary>
	void Awake()
	{
		if (m_cAttachItemSlotDM != null)
		{
			if (m_cAttachItemSlotDM != null)
				m_cAttachItemSlotDM.Init();
			
			m_cItemSlot = m_cAttachItemSlotDM.GetComponentInChildren<UIItemSlot>();

			if (m_cItemSlot != null)
			{
				m_cItemSlot.Init();
				m_cItemSlot.IsDefaultEventSlot = false;
				
				m_cItemSlot.gameObject.SetActive(true);
				
				// The layer is applied from the dummy's root, not from the slot, so every child of
				// the dummy ends up on the layer named "UI".
				Common.Util.setLayerRecursively(m_cAttachItemSlotDM.gameObject, LayerMask.NameToLayer("UI"));
			}
		}
	}


	/// <summary>
	/// Resets the slot to a neutral state before each rebind. Text is cleared, the cost info is
	/// shown with both the currency sprite and the cost-type label hidden, the buy button is shown,
	/// the complete button is hidden and the free-summon label is hidden. SetData calls this first,
	/// so nothing from a previous product carries over except m_nUID and the slot background.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_lblProductName.text		= string.Empty;
		m_sprProductImg.spriteName	= string.Empty;
		m_sprCostType.spriteName	= string.Empty;
		m_lblCostValue.text			= string.Empty;

		m_lblDisableInfo.gameObject.SetActive(false);

		m_gObjCostInfo.SetActive(true);
		m_sprCostType.gameObject.SetActive(false);
		m_lblCostType.gameObject.SetActive(false);

		m_lblBtnFreeSummon.gameObject.SetActive(false);
		// Using the current server time with zero remaining makes the compare in Update return 0,
		// not more than 0, so Update stays idle until SetData or EndBuy sets a future time.
		m_dtNextFreeCoolTime = DontDestroyInstance.Instance.ServerTime;
		m_tsLeftFreeCoolTime = TimeSpan.Zero;

		m_gObjBtnBuy.SetActive(true);
		m_gObjBtnBuy_Complete.SetActive(false);
	}


	void Update()
	{ 
		// The countdown is refreshed while the cooldown end lies ahead of server time, and once
		// more after it has passed so the free button comes back. Then this method idles.
		if (DateTime.Compare(m_dtNextFreeCoolTime, DontDestroyInstance.Instance.ServerTime) > 0 || m_tsLeftFreeCoolTime.Ticks > 0)
		{
			// Recomputed from live server time each frame rather than counted down locally, so it
			// follows any server time correction. When it reaches zero or less, the countdown
			// label hides and the free button replaces the cost info.
			m_tsLeftFreeCoolTime = m_dtNextFreeCoolTime - DontDestroyInstance.Instance.ServerTime;

			if (m_tsLeftFreeCoolTime.Ticks <= 0)
			{
				m_lblFreeBuyCoolTime.gameObject.SetActive(false);
				m_lblBtnFreeSummon.gameObject.SetActive(true);
				m_gObjCostInfo.SetActive(false);
			}
			else
			{
				// Days are folded into hours so cooldowns longer than a day still read correctly:
				// 1 day, 2 h, 5 m, 9 s becomes "26:05:09". D2 pads to two digits but does not cap,
				// so 100 hours or more shows three digits.
				m_lblFreeBuyCoolTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}"
														 , (m_tsLeftFreeCoolTime.Hours + (24 * m_tsLeftFreeCoolTime.Days))
														 , m_tsLeftFreeCoolTime.Minutes
														 , m_tsLeftFreeCoolTime.Seconds);
			}
		}
	}
	
	
	/// <summary>
	/// Binds shop data to the slot in fixed stages: chapter lock, backgrounds, period panel, name
	/// and image, category details, then cost. It returns false for null data, or when summon or
	/// event data is not of the expected subclass. Those returns happen after earlier stages have
	/// already run, so the slot is left partly filled. Otherwise it returns true.
	/// </summary>
	public override bool SetData(ShopDataBase _shopData, UIShop.eShopType _eShopType, UIShop.eShopCategoryType _eShopCategoryType)
	{
		this.Init();
		
		// Init has already run, so null data leaves a blank, reset slot.
		if (_shopData == null)
			return false;
		
		// Stored before any other step because every later stage, and every purchase handler,
		// reads m_cShopData rather than the argument.
		this.m_cShopData = _shopData;

		//--------------------------------------------------------------------------//


		if(_shopData.m_nClearChapter > 0)
		{
			// The lock message appears only when a required chapter is set (greater than 0) and
			// the user has not cleared it. The localized format string receives the chapter number
			// as its only argument.
			if(!UserInfo.getInstance().IsCleareChapter(_shopData.m_nClearChapter))
			{
				m_lblDisableInfo.gameObject.SetActive(true);
				
				string sFormat = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3575);

				m_lblDisableInfo.text = string.Format(sFormat, _shopData.m_nClearChapter);
			}
		}

		//--------------------------------------------------------------------------//				
		if (m_sprBuyBtnBG != null)
			m_sprBuyBtnBG.spriteName = (m_cShopData.m_eImpactImageType == ShopDataBase.eImpactImageType.IMPACT_NORMAL ? "n_btn6_17" : "n_btn6_18");

		// Picks the slot background by category. Raid and arena choose by grade (unique, legend,
		// any other). Soul chooses by impact image type. The event category sets no sprite and
		// keeps the previous one. Every other category picks between two sprites by whether the
		// impact type is normal.
		switch (_eShopCategoryType)
		{
			case UIShop.eShopCategoryType.ESCT_RAID:
				if (_shopData.m_nItemGrade == (int)COMMONTYPE.eGRADE.UNIQUE)
					m_sprSlotBG.spriteName = "pd_l_03";
				else if (_shopData.m_nItemGrade == (int)COMMONTYPE.eGRADE.LEGEND)
					m_sprSlotBG.spriteName = "pd_l_04";
				else
					m_sprSlotBG.spriteName = "pd_l_05";
				
				// Captures the target item UID that OnClick later uses for the item info popup; a
				// data object of another subclass leaves m_nUID unchanged.
				ShopRaidData shop_raid = m_cShopData as ShopRaidData;
				if (shop_raid != null)
					m_nUID = shop_raid.m_nTargetUID;
			break;
			
			case UIShop.eShopCategoryType.ESCT_ARENA:
				if (_shopData.m_nItemGrade == (int)COMMONTYPE.eGRADE.UNIQUE)
					m_sprSlotBG.spriteName = "pd_l_06";
				else if (_shopData.m_nItemGrade == (int)COMMONTYPE.eGRADE.LEGEND)
					m_sprSlotBG.spriteName = "pd_l_07";
				else
					m_sprSlotBG.spriteName = "pd_l_08";
				
				ShopArenaData shop_arena = _shopData as ShopArenaData;
				if (shop_arena != null)
					m_nUID = shop_arena.m_nTargetUID;
			break;

			// Event data only supplies the UID here; its buy or complete buttons are set further
			// down.
			case UIShop.eShopCategoryType.ESCT_EVENT:
				ShopEventLimitData shop_event_limit = m_cShopData as ShopEventLimitData;
				if (shop_event_limit != null)
					m_nUID = shop_event_limit.m_nTargetUID;
			break;

			case UIShop.eShopCategoryType.ESCT_SOUL:
				switch(m_cShopData.m_eImpactImageType)
				{
					case ShopDataBase.eImpactImageType.IMPACT_KNIGHT :
						m_sprSlotBG.spriteName = "pd_l_09";
						break;

					case ShopDataBase.eImpactImageType.IMPACT_ROGUE :
						m_sprSlotBG.spriteName = "pd_l_10";
						break;

					case ShopDataBase.eImpactImageType.IMPACT_ARCHER :
						m_sprSlotBG.spriteName = "pd_l_11";
						break;

					case ShopDataBase.eImpactImageType.IMPACT_WIZARD :
						m_sprSlotBG.spriteName = "pd_l_12";
						break;

					case ShopDataBase.eImpactImageType.IMPACT_PRIEST :
						m_sprSlotBG.spriteName = "pd_l_13";
						break;
					
					default:
						// Impact types with no class-specific sprite fall back to the same normal
						// or non-normal pair as the outer default.
						m_sprSlotBG.spriteName = (m_cShopData.m_eImpactImageType == ShopDataBase.eImpactImageType.IMPACT_NORMAL ? "n_pd_weapon_03_1" : "n_pd_weapon_03_2");
						break;
				}
				break;

			default:
				m_sprSlotBG.spriteName = (m_cShopData.m_eImpactImageType == ShopDataBase.eImpactImageType.IMPACT_NORMAL ? "n_pd_weapon_03_1" : "n_pd_weapon_03_2");
				break;
		}
		
		//------------------------------------------------------------------------//
		switch (_eShopCategoryType)
		{
			// 특이 케이스는 기간제인 골드 상점만 기간제 설명이 붙음.				
			case UIShop.eShopCategoryType.ESCT_CASH :
				// Only cash-category IAP data with the PERIOD provide type shows the period panel;
				// non-IAP data in this category leaves the panel as it was.
				ShopIAPData shop = m_cShopData as ShopIAPData;
				if (shop != null)
				{
					m_gObjPeriodType.SetActive(shop.m_eProvideType == ShopIAPData.eProvieType.PERIOD ? true : false);
				}
				break;
			
			default :
				m_gObjPeriodType.SetActive(false);
				break;
		}
		
		//--------------------------------------------------------------------------//

		this.m_lblProductName.text = m_cShopData.m_strName;		


		// Event-limit products show the item slot and hide the icon. Normal and event-package
		// products show the atlas icon and hide the item slot. Any other shop type leaves both
		// objects in their earlier active state.
		if (_eShopType == UIShop.eShopType.EST_NORMAL || _eShopType == UIShop.eShopType.EST_EVENT_LIMIT || _eShopType == UIShop.eShopType.EST_EVENT_PACKEGE )
		{
			m_sprProductImg.gameObject.SetActive(_eShopType != UIShop.eShopType.EST_EVENT_LIMIT ? true : false);
			m_cItemSlot.gameObject.SetActive(_eShopType == UIShop.eShopType.EST_EVENT_LIMIT ? true : false);
	
			if (_eShopType == UIShop.eShopType.EST_EVENT_LIMIT)
			{
				ShopEventLimitData shop_event_limit = m_cShopData as ShopEventLimitData;
				if (shop_event_limit != null)
				{
					// The item slot fills itself from the target UID alone, so the shop's own icon
					// fields are not used for event-limit products.
					m_cItemSlot.SetItemSlot_byUID(shop_event_limit.m_nTargetUID);
				}
			}
			else
			{
				// Starts from the shop's own atlas path and icon name. For ITEM-element arena or
				// raid products it swaps in the target item's navigation and icon resource paths,
				// but only when the UID is positive and the item exists. The direct casts require
				// the data to be of the matching subclass.
				string sAtlasPath = m_cShopData.m_strIconAtlasPath;
				string sAtlasName = m_cShopData.m_strIconName;

				int nArenaUID = 0;
				if (m_cShopData.m_eElementType == UIShop.eShopProductType.ITEM)
				{
					if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_ARENA)
						nArenaUID = ((ShopArenaData)m_cShopData).m_nTargetUID;
					else if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_RAID)
						nArenaUID = ((ShopRaidData)m_cShopData).m_nTargetUID;

					if (nArenaUID > 0)
					{
						ItemBase cItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(nArenaUID);
						if (cItem != null)
						{
							sAtlasPath = cItem.getResPath((int)ITEM.BASE_RES_IDX.eRES_NAV);
							sAtlasName = cItem.getResPath((int)ITEM.BASE_RES_IDX.eRES_ICON);
						}
					}
			
				}
			
				Common.Util.SetAtlasImg(ref m_sprProductImg, sAtlasPath, sAtlasName);			
			}
		}

		// Hidden by default; only the summon branch below shows it again, and only while a
		// cooldown is running.
		m_lblFreeBuyCoolTime.gameObject.SetActive(false);
		//------------------------------------------------------------------------//
		switch (_eShopCategoryType)
		{
			//기간제 , 구매수 Text 설명 해당(골드 상점 만 사용됨) , 캐쉬 상점 전부
			case UIShop.eShopCategoryType.ESCT_CASH :
				ShopIAPData cash_shop = m_cShopData as ShopIAPData;
				if (cash_shop != null)
				{
					// Period layout has two fixed presets. Bought: label at y -80, height 66, 1
					// line, background 80, showing the remaining period value. Not bought: label
					// at y -70, height 90, up to 4 lines, background 100, showing count and
					// sub-count.
					if ((int)cash_shop.m_eProvideType == (int)ShopIAPData.eProvieType.PERIOD)
					{
						m_lblPeriodDesc.transform.localPosition =  new Vector3(0f, (cash_shop.m_bIsBuyComplete ? -80 : -70));
						m_lblPeriodDesc.height = cash_shop.m_bIsBuyComplete ? 66 : 90;
						m_lblPeriodDesc.maxLineCount = cash_shop.m_bIsBuyComplete ? 1 : 4;
						m_sprPeriodDescBG.height = cash_shop.m_bIsBuyComplete ? 80 : 100;
					
						if(cash_shop.m_bIsBuyComplete)
							m_lblPeriodDesc.text = string.Format( MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2494), cash_shop.m_lLeftPeriodValue);
						else
							m_lblPeriodDesc.text = string.Format( MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3578),cash_shop.m_nCount,cash_shop.m_nSubCount);
					}
				
					// The text is prepared for every cash product, but the label is only made
					// visible later when the cost type is IAP.
					m_lblCostType.text = cash_shop.m_strCostType;
				}
			break;
			
			//무료상자
			case UIShop.eShopCategoryType.ESCT_SOUL : 
			case UIShop.eShopCategoryType.ESCT_SUMMON :
				// Soul and summon categories require ShopSummonData; any other subclass makes
				// SetData return false at this point.
				ShopSummonData shop_summon = m_cShopData as ShopSummonData;

				if(shop_summon == null)
					return false;

				
				// A positive max cooldown marks a free gacha. The free button is shown by default
				// and is replaced by the countdown only if the user's summon list holds this
				// product with time still left.
				bool bIsFreeGacha = shop_summon.m_lMaxFreeCoolTime > 0 ? true : false;
				
				m_gObjCostInfo.SetActive(!bIsFreeGacha);
				m_lblBtnFreeSummon.gameObject.SetActive(bIsFreeGacha);

				UserInfo _cUserInfo = UserInfo.getInstance();

				int nListCont = _cUserInfo.m_cShopSummonList.Count;

				// Scans the user's summon list for the first entry whose shopId equals this
				// product's UID. The next free time becomes server time plus m_fLeftCoolTime
				// seconds, so 3725 seconds shows "01:02:05". Without a match the default state set
				// above stays.
				if(nListCont > 0)
				{
					for(int i = 0; i < nListCont ; i++)
					{
						if(_cUserInfo.m_cShopSummonList[i].shopId == m_cShopData.m_nUID)
						{
							m_dtNextFreeCoolTime = DontDestroyInstance.Instance.ServerTime.AddSeconds(shop_summon.m_fLeftCoolTime);

							// Zero or negative time left means the free pull is ready now: the
							// countdown is hidden and the free button replaces the cost info.
							if (shop_summon.m_fLeftCoolTime <= 0f)
							{
								m_lblFreeBuyCoolTime.gameObject.SetActive(false);
								m_gObjCostInfo.SetActive(false);
								m_lblBtnFreeSummon.gameObject.SetActive(true);
							}
							else
							{
								m_lblFreeBuyCoolTime.gameObject.SetActive(true);
								m_tsLeftFreeCoolTime = m_dtNextFreeCoolTime - DontDestroyInstance.Instance.ServerTime;

								m_lblFreeBuyCoolTime.text = string.Format(
															"{0:D2}:{1:D2}:{2:D2}", (m_tsLeftFreeCoolTime.Hours + (24 * m_tsLeftFreeCoolTime.Days)) ,m_tsLeftFreeCoolTime.Minutes, m_tsLeftFreeCoolTime.Seconds);

								m_gObjCostInfo.SetActive(true);
								m_lblBtnFreeSummon.gameObject.SetActive(false);
							}

							break;
						}
					}
				}

				// Jewel summons check IsClearStage(1,16) and equipment summons check
				// IsClearStage(1,8). When the check fails, the lock text shows; when it passes,
				// the new mark shows. The lock text is assigned in both cases, even while hidden.
				if(shop_summon.m_eItemInvenType == UIInventoryItemList.eItemListType.ILT_JEWEL)
				{
					bool booOpen = UserInfo.getInstance().IsClearStage(1,16);

					m_lblDisableInfo.gameObject.SetActive(!booOpen);

					if(m_gObjNewmark)
						m_gObjNewmark.SetActive(booOpen);

					
					m_lblDisableInfo.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3219);
				}
				
				if(shop_summon.m_eItemInvenType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
				{
					bool booOpen = UserInfo.getInstance().IsClearStage(1,8);
					

					m_lblDisableInfo.gameObject.SetActive(!booOpen);
					

					if(m_gObjNewmark)
						m_gObjNewmark.SetActive(booOpen);

					m_lblDisableInfo.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(3220);
				}

			break;

			// Event data must be ShopEventLimitData or SetData returns false. Otherwise the bought
			// flag chooses between the buy button and the complete button.
			case UIShop.eShopCategoryType.ESCT_EVENT:
				ShopEventLimitData shop_eventlimit = m_cShopData as ShopEventLimitData;
				
				if(shop_eventlimit == null)
					return false;
				
				m_gObjBtnBuy.SetActive(!shop_eventlimit.m_bIsBuyComplete);
				m_gObjBtnBuy_Complete.SetActive(shop_eventlimit.m_bIsBuyComplete);
			break;
		}
		
		//--------------------------------------------------------------------------//
		bool isCash = (m_cShopData.m_eCostType == COMMONTYPE.eCOSTTYPE.IAP ? true : false);

		m_sprCostType.gameObject.SetActive(!isCash);
		m_lblCostType.gameObject.SetActive( isCash);

		if(!isCash)
		{
			Common.Util.SetCostTypeAtlasImg(ref this.m_sprCostType, m_cShopData.m_eCostType);

			Common.Util.SetAtlasRatio(ref m_sprCostType, 60, 60);
			int nCost = (int)m_cShopData.getCost();

			// While the tutorial is on, the entry whose UID is 6 displays a cost of 0; getCost
			// itself is unchanged.
			if(TutorialManager.Instance.ON_TUTORIAL == true)
            {
                if ((m_cShopData.m_nUID == 6) == true)
                {
                    nCost = (int)0;
                }
            }

			m_lblCostValue.text	= String.Format(" {0}", nCost);
		}
		else
		{			
			// Starts from getCost and then replaces it with the store's formatted amount from the
			// first SKU whose item id equals the shop key. If no SKU matches, the raw cost stays.
			string strCost = String.Format("{0}", m_cShopData.getCost());
			m_lblCostValue.text = strCost;

			ShopIAPData shop = m_cShopData as ShopIAPData;
		  	if(shop != null)
			{
				for(int i = 0 ; i < IAPInstance.m_listSkuList.Count ; i++)
				{
					if (shop.m_strShopKey == IAPInstance.m_listSkuList[i].getItemId())
					{
						m_lblCostValue.text = IAPInstance.m_listSkuList[i].getAmount();
						break;
					}
				}				
			}
		}
	
		//--------------------------------------------------------------------------//	
		return true;
	}


	/// <summary>
	/// 구매버튼 누를시 구매창에 띄위는 처리에 대한 함수
	/// </summary>
	private void ShowRefundPopup(params object[] _arglist)
	{
		//$$ 미국이 아니면 여기를 타지 않게함.
		if(SDKManager.getInstance.getCountryCode() != "US")		
		{
			// Every country code other than "US" skips the confirmation popup and starts billing
			// directly; EventBuyCash ignores its argument list.
			EventBuyCash(null);
			return;
		}
		//-----

		DraveLio.IAP.IAPSku sku = null;
		// Same SKU lookup as in SetData. sku stays null for non-IAP data or an unmatched key, and
		// that later hides the refund section.
		ShopIAPData shop = m_cShopData as ShopIAPData;
		if (shop != null)
		{
			for(int i = 0 ; i < IAPInstance.m_listSkuList.Count ; i++)
			{
				if (shop.m_strShopKey == IAPInstance.m_listSkuList[i].getItemId())
				{
					sku = IAPInstance.m_listSkuList[i];
					break;
				}
			}				
		}

		// The confirm popup shows the product name and the cost from getCost with its cost type.
		// Both button labels use the same string entry, and confirming calls EventBuyCash.
		UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(168)
																		 ,m_cShopData.m_strName
																		 ,MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2493)/*소모*/
																		 ,(int)m_cShopData.getCost(), m_cShopData.m_eCostType, false, true);
	
		cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(95), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(95),null, EventBuyCash);

		// With a matching SKU, the refund section shows its currency code and the popup's cash
		// label shows the store amount instead of getCost.
		if (sku != null)
		{
			cPopup.SetRefundObject(true, sku.getCurrencyCd());
			cPopup.m_lblCash.text = sku.getAmount();
		}
		else
		{
			cPopup.SetRefundObject(false, string.Empty);
		}
	}

	private void EventBuyCash(params object[] _arglist)
	{
		// Only IAP data can be billed; anything else returns before touching the store.
		ShopIAPData shop = m_cShopData as ShopIAPData;

		if(shop == null)
			return;

		// Requests the store purchase by shop key, then records the product in the shared
		// IAPInstance.m_cShopData.
		SingletonTemplate<IAPInstance>.Instance.BuyProduct(ShopDataManager.eBillingShopType.EBST_IAP, shop.m_strShopKey ,0);
		IAPInstance.m_cShopData = m_cShopData;
	}


	
	void OnBuy(GameObject _gObjsender)
	{
		// IAP products never reach the cost and inventory checks below; they go through
		// ShowRefundPopup, directly or after the login prompt.
		if (m_cShopData.m_eCostType == COMMONTYPE.eCOSTTYPE.IAP)
		{
			//IAP 상품 구매 시도 중지 기능

			ShopIAPData shop_loc = m_cShopData as ShopIAPData;
		  	if(shop_loc == null)
				return;

			if ( shop_loc.m_eProvideType == ShopIAPData.eProvieType.PERIOD)		// 기간제 상품 이면서.
			{
				// A PERIOD product with no connected channel first shows a two-button prompt. Its
				// first button continues to ShowRefundPopup, and its second cancels.
				if ( SDKManager.getInstance.bIsChannelConnected() == false) 	// 로그인 하지 않은 계정 이면.
				{
					UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, 3550, true, 3551, true, true, true, 168);
					cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, ShowRefundPopup, cPopup.Cancel);
					cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "Google +", "1174", null, null);
					return;
				}
			}

			// IAP products that are not period-based, or that have a connected channel, go
			// straight to the refund or confirm step.
			ShowRefundPopup(null);
			return;
			//----------------------------------
		}
		else
		{
			// Summon products are checked for inventory space first. A free pull whose cooldown
			// has passed then skips both the cost check and the confirm popup and buys at once.
			if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_SOUL || m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_SUMMON)
			{
				ShopSummonData shop = m_cShopData as ShopSummonData;
				if(shop == null)
					return;

				// 인벤토리 공간이 없으면 리턴.
				if (bCheckInventorySpace(shop.m_eItemInvenType ,shop.m_nCount) == false)
					return;

				// 무료 가챠 타입일 경우에는 비용이 차감되지 않음으로 재확인 하지 않음.
				// 소환할 수 있는지 체크하는 로직이 이 메서드에 있음.
				if (shop.m_lMaxFreeCoolTime > 0L)
				{
					// Ready means the stored next free time is not later than server time, the
					// same rule Summon_BuyOneMore uses.
					if (DateTime.Compare(m_dtNextFreeCoolTime, DontDestroyInstance.Instance.ServerTime) <= 0)
					{
						BuyProcess();
						return;
					}
				}
			}

			//이벤트 스톱과 아레나 구매는 이벤트 내에서 자체적으로 재화 검사함 
			//	여기서 재래 검사 하지 않음. 그냥 프로세스 돌림
			if ( m_cShopData.m_eProductType != UIShop.eShopCategoryType.ESCT_EVENT &&
				 m_cShopData.m_eProductType != UIShop.eShopCategoryType.ESCT_RAID &&
				 m_cShopData.m_eProductType != UIShop.eShopCategoryType.ESCT_ARENA)
			{
				// On a shortfall, the local popup is loaded and given a cancel sound before the
				// message opens. Cash and gold offer a jump to the store via BuyCost; dungeon,
				// battle and other currencies show a one-button message. Nothing is bought.
				if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
				{
					UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
					UIPopup_Local cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
					if (cPopup)
						cPopup.m_strSoundKey = "Btn_Cancel";

					switch (m_cShopData.m_eCostType)
					{
						case eCOSTTYPE.CASH:	
						case eCOSTTYPE.GOLD:	
							UI_Manager.Instance.GetOpenAskGoShopPopup(m_cShopData.m_eCostType, BuyCost);
							break;
							
						case eCOSTTYPE.DUNGEON:	
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1340, true, 3547, true, true, false, 3069);
							break;

						case eCOSTTYPE.BATTLE:	
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1348, true, 3548, true, true, false, 3069);
							break;

						default:		
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
							break;
					}

					return;
				}	
			}
		}

		// Only event, arena and raid products resolve an inventory tab here. For event products
		// the tab comes from the target item's tab index. Every other category checks space with
		// ILT_NONE.
		UIInventoryItemList.eItemListType invenType = UIInventoryItemList.eItemListType.ILT_NONE;

		switch (m_cShopData.m_eProductType)
		{
			case UIShop.eShopCategoryType.ESCT_EVENT:
				ShopEventLimitData eventlimit = m_cShopData as ShopEventLimitData;
				if(eventlimit == null)
					return;
				
				ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(eventlimit.m_nTargetUID);
				if (cItemBase != null)
					invenType = (UIInventoryItemList.eItemListType)cItemBase.m_nInvenTabIdx;	
				break;

			case UIShop.eShopCategoryType.ESCT_ARENA:
				ShopArenaData shop = m_cShopData as ShopArenaData;
				if(shop != null)
					invenType = shop.m_eItemInvenType;
			break;

			case UIShop.eShopCategoryType.ESCT_RAID:
				ShopRaidData shop_raid = m_cShopData as ShopRaidData; 
				if(shop_raid != null)
					invenType = shop_raid.m_eItemInvenType;
			break;
		}

		// 인벤토리 공간이 없으면 리턴.
		if (bCheckInventorySpace(invenType ,m_cShopData.m_nCount) == false)
			return;

		// Every non-IAP purchase that passes the checks ends in this confirm popup, and confirming
		// reaches BuyProcess through BuyProcessEvnet.
		UIPopup_Searching cPopup1 = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(168)
																		  ,m_cShopData.m_strName
																		  ,MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2493)/*소모*/
																		  ,(int)m_cShopData.getCost(), m_cShopData.m_eCostType, false, true);
		
		cPopup1.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(95), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(95),null, BuyProcessEvnet);
	}


	void OnCloseEvent(params object[] _arglist)
	{
		// Closes the top popup through UI_Manager; the overload below does the same for callers
		// with no argument list.
		UI_Manager.Instance.ClosePopup();
	} 


	void OnClose()
	{
		UI_Manager.Instance.ClosePopup();
	} 

	void SuccessTutorialGacha(params object[] _agrlist)
	{
	}
	
	//---------------------------- method ----------------//
	//확인창버튼 누른 후 실제로 로직상 구매처리 
	private void BuyProcessEvnet(params object[] _arglist)
	{
		// Adapts the popup callback signature to BuyProcess.
		BuyProcess();
	}
	
	
	/// <summary>
	/// Sends the purchase packet for the current product. It first closes the common popup, then
	/// acts only while the shop or the event shop view is current, and does nothing for any other
	/// view. Each branch registers EndBuy as the success handler for the same key just before
	/// sending the packet.
	/// </summary>
	private void BuyProcess()
	{
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
		
		if(UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_SHOP)
		{
			UIShop cUIShop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
			
			if (cUIShop == null)
				return;


			// Gold, AP, summon, raid and arena categories each use their own protocol key; any
			// other category sends nothing.
			switch(m_cShopData.m_eProductType)
			{
				case UIShop.eShopCategoryType.ESCT_GOLD :

					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("NT_1107", EndBuy	);
					SingletonTemplate<NetworkInstance>.Instance.sendPacket("NT_1107",m_cShopData.m_nUID);
				
					break;
				
				case UIShop.eShopCategoryType.ESCT_AP:

					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("NT_1121", EndBuy	);
					SingletonTemplate<NetworkInstance>.Instance.sendPacket("NT_1121",m_cShopData.m_nUID);
				
					break;


				case UIShop.eShopCategoryType.ESCT_SOUL :
				case UIShop.eShopCategoryType.ESCT_SUMMON :
					
					ShopSummonData shop = m_cShopData as ShopSummonData;
					if(shop == null)
						return;


					//무료 타입 상품 구매시.
					//-----------------
					if (shop.m_lMaxFreeCoolTime > 0L)
					{
						// Chooses the free protocol when the remaining cooldown is zero or less.
						// This reads the value that Update keeps current, not a fresh comparison
						// with server time.
						if (m_tsLeftFreeCoolTime.Ticks <= 0L)
						{
							SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("NT_1115", EndBuy	);
							SingletonTemplate<NetworkInstance>.Instance.sendPacket("NT_1115",m_cShopData.m_nUID);
						}
						else
						{
							SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(AppConfig.PROTOCOL_SHOP_I_GACHA, EndBuy	);
							SingletonTemplate<NetworkInstance>.Instance.sendPacket(AppConfig.PROTOCOL_SHOP_I_GACHA,m_cShopData.m_nUID);
						}
					}
					else //일반 타입 구매시.
					{
						SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(AppConfig.PROTOCOL_SHOP_I_GACHA, EndBuy	);
						SingletonTemplate<NetworkInstance>.Instance.sendPacket(AppConfig.PROTOCOL_SHOP_I_GACHA,m_cShopData.m_nUID);
					}
				//-----------------
				break;

				case UIShop.eShopCategoryType.ESCT_RAID:

					//$$ 상점 조건이 맞지 않을 경우, 캐시/골드 구입창을 띄워주고 해당 상점 페이지로 강제 이동 시킴.
					if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
					{
						switch (m_cShopData.m_eCostType)
						{
							case eCOSTTYPE.CASH:
							case eCOSTTYPE.GOLD:
								UI_Manager.Instance.GetOpenAskGoShopPopup(m_cShopData.m_eCostType, BuyCost);
								break;

							case eCOSTTYPE.DUNGEON:
								UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
								UIPopup_Local cPopup1 = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
								if (cPopup1)
									cPopup1.m_strSoundKey = "Btn_Cancel";
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1340, true, string.Empty, true, true, false, 3069);
								break;

							case eCOSTTYPE.BATTLE:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1348, true, string.Empty, true, true, false, 3069);
								break;

							default:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
								break;
						}

						return;
					}
					//----------------
					// 구매 전 골드 체크.
					ShopRaidData raid_data = m_cShopData as ShopRaidData;
					// Integer division by 1000000 takes the leading group of the UID, so 4000123
					// gives 4. When that matches the goods base type, current gold is saved so
					// EndBuy can show how much was gained.
					if (raid_data != null && (raid_data.m_nTargetUID / 1000000) == (int)ITEMTYPE.eBASE.GOODS)
					{
						m_nBeforeValue = UserInfo.getInstance().m_cAccountInfo.gold;
					}

					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("NT_1118"	, EndBuy	);
					SingletonTemplate<NetworkInstance>.Instance.sendPacket("NT_1118"			, m_cShopData.m_nUID);
				break;

				case UIShop.eShopCategoryType.ESCT_ARENA:
					//$$ 상점 조건이 맞지 않을 경우, 캐시/골드 구입창을 띄워주고 해당 상점 페이지로 강제 이동 시킴.
					if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
					{
						switch (m_cShopData.m_eCostType)
						{
							case eCOSTTYPE.CASH:
							case eCOSTTYPE.GOLD:
								UI_Manager.Instance.GetOpenAskGoShopPopup(m_cShopData.m_eCostType, BuyCost);
								break;

							case eCOSTTYPE.DUNGEON:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1340, true, string.Empty, true, true, false, 3069);
								break;

							case eCOSTTYPE.BATTLE:
								UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
								UIPopup_Local cPopup2 = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
								if (cPopup2)
									cPopup2.m_strSoundKey = "Btn_Cancel";
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1348, true, string.Empty, true, true, false, 3069);
								break;

							default:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
								break;
						}

						return;
					}
					//----------------
					// 구매 전 골드 체크.
					ShopArenaData arena_data = m_cShopData as ShopArenaData;
					// Same goods check as the raid branch; arena purchases of goods also save gold
					// for EndBuy.
					if (arena_data != null && (arena_data.m_nTargetUID / 1000000) == (int)ITEMTYPE.eBASE.GOODS)
					{
						m_nBeforeValue = UserInfo.getInstance().m_cAccountInfo.gold;
					}

					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("NT_1114"	, EndBuy	);
					SingletonTemplate<NetworkInstance>.Instance.sendPacket("NT_1114"			, m_cShopData.m_nUID);
				break;

			} 
			
		}
		else if(UI_Manager.Instance.UI_CurInstanceType ==  eUI_InstanceType.EUI_EVENT_SHOP)
		{
			UIEventShop cUIEventShop = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);
			if (cUIEventShop == null)
				return;

			// Only the limited event shop type sends a packet; other event shop types fall through
			// without doing anything.
			switch (cUIEventShop.m_eShopType)
			{
				case UIShop.eShopType.EST_EVENT_LIMIT:

					// A negative remaining event time stops the purchase and hands over to the
					// event shop's timeout handling before any cost check.
					if (cUIEventShop.m_fEventLeftTime < 0f)	
					{
						cUIEventShop.EventShopTimeOut();		// 시간 초과로 처리 불가 처리
						break;	
					}

					//$$ 상점 조건이 맞지 않을 경우, 캐시/골드 구입창을 띄워주고 해당 상점 페이지로 강제 이동 시킴.
					if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
					{
						switch (m_cShopData.m_eCostType)
						{
							case eCOSTTYPE.CASH:
							case eCOSTTYPE.GOLD:
								UI_Manager.Instance.GetOpenAskGoShopPopup(m_cShopData.m_eCostType, BuyCost);
								break;

							case eCOSTTYPE.DUNGEON:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1340, true, string.Empty, true, true, false, 3069);
								break;

							case eCOSTTYPE.BATTLE:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1348, true, string.Empty, true, true, false, 3069);
								break;

							default:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
								break;
						}

						return;
					}
					//----------------
					
					ShopEventLimitData cShopEventLimit = m_cShopData as ShopEventLimitData;
					if(cShopEventLimit == null)
						return;

					SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS			, EndBuy	);
					// The limited event packet carries the sequence and the target UID rather than
					// the product UID.
					SingletonTemplate<NetworkInstance>.Instance.sendPacket(AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS					, cShopEventLimit.m_nSequence, cShopEventLimit.m_nTargetUID);
					break;
			}
		}
	}
	
	//구매하려는 화폐가 부족할 때 해당 상점 페이지로 이동한다.
	private void BuyCost(params object[] _arglist)
	{
		// Cash and gold shortfalls open the matching normal store tab. Other cost types only close
		// the common popup.
		switch (m_cShopData.m_eCostType)
		{
			case eCOSTTYPE.CASH:
			UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_CASH);
				break;
			
			case eCOSTTYPE.GOLD:
			UI_Manager.Instance.MoveToNormalStore(UIShop.eShopCategoryType.ESCT_GOLD);
				break;
		}
		
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}


	/// <summary>
	/// Success handler for every packet BuyProcess sends; it reads m_cShopData, which must still
	/// describe the bought product. Gold and AP show a name-formatted message, and event products
	/// are marked as bought. Summon, raid and arena results fill the gacha result popup. Each
	/// branch writes its own purchase log, then the analytics event goes out.
	/// </summary>
	private void EndBuy(params object[] _arglist)
	{
		//아이템 구매 완료 메시지 nType:op_itempayment / type:item_type / idx:product_id / cost:cash_idx / vip_point:gold_idx
		//									- 상점의 골드/캐쉬 구매 startweek,startday,endweek,endday,discount,payment_idx

		string strTemp = string.Empty;

		switch(m_cShopData.m_eProductType)
		{
			case UIShop.eShopCategoryType.ESCT_GOLD:
				strTemp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2495);
				// Every "mh" is replaced with "h" in both the format string and the product name
				// before formatting.
				strTemp = strTemp.Replace("mh", "h"); 
				strTemp = string.Format( strTemp, m_cShopData.m_strName.Replace("mh", "h") );
			
				UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strTemp, false, string.Empty, true, true, false, 3069);
				
				AudioSource tmp = sAudioManager.getInstance().EffectSoundPlay("Buy_Cash");
				
				// Gold purchases log the count in the fgold_count slot; the AP branch below logs
				// it in exitem_count instead.
				SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
								, m_cShopData.m_nUID					// product_id
								, m_cShopData.m_nCount					// fgold_count
								, 0										// fgold
								, 0										// fcash_count 
								, (int)m_cShopData.getCost()			// fcash
								, 0										// exitem_count
								, 0										// exitem_exp
								, 0										// exitem_cash
								, 0										// exitem_gold
								, null );								// shopPay
			break;

			case UIShop.eShopCategoryType.ESCT_AP:
				strTemp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2495);
				/*Strings.csv에 2줄정리*/
				strTemp = strTemp.Replace("mh", "h"); 
				strTemp = string.Format( strTemp, m_cShopData.m_strName.Replace("mh", "h") );
					
				UIPopup_Default cPopup1 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strTemp, false, string.Empty, true, true, false, 3069);
					
				AudioSource tmp1 = sAudioManager.getInstance().EffectSoundPlay("Buy_Cash");
					
				SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
					             , m_cShopData.m_nUID					// product_id
					             , 0									// fgold_count
					             , 0									// fgold
					             , 0									// fcash_count 
					             , (int)m_cShopData.getCost()			// fcash
					             , m_cShopData.m_nCount					// exitem_count
					             , 0									// exitem_exp
					             , 0									// exitem_cash
					             , 0									// exitem_gold
					             , null );								// shopPay
						
				break;
			
			case UIShop.eShopCategoryType.ESCT_SOUL :
			case UIShop.eShopCategoryType.ESCT_SUMMON :
				// Summon results need a non-empty List<int> of result ids at index 0 and a
				// non-empty List<Item> at index 1. Any missing or empty part returns before the
				// popup and the logging.
				if (_arglist == null || _arglist.Length <= 0 || _arglist[0] == null)
					return;

				// 서버로 받은 결과 유아이 셋팅.
				List<int> shop_result_list = _arglist[0] as List<int>;
				if (shop_result_list.Count <= 0)
					return;

				if (_arglist[1] == null)
					return;

				List<Item> itemslot_list = _arglist[1] as List<Item>;
				if (itemslot_list.Count <= 0)
					return;
				
				UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
				
				UIPopup_Common cUIPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
				UIPopup_Gacha_Result cPopup_Gacha_Result = (UIPopup_Gacha_Result)cUIPopup.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
	
				if (cPopup_Gacha_Result != null)
				{
					cPopup_Gacha_Result.m_dgBtnAgain = Summon_BuyOneMore;
					// One returned item sets the single-result mode and shows that item's code;
					// several set the group mode and show the whole list.
					cPopup_Gacha_Result.SetCost(m_cShopData.m_eCostType, (int)m_cShopData.getCost(), itemslot_list.Count == 1 ? UIPopup_Gacha_Result.eGachaType.EGT_ONLY_ONE : UIPopup_Gacha_Result.eGachaType.EGT_GROUP);
						
					//결과 셋팅.
					if (itemslot_list.Count == 1)
						cPopup_Gacha_Result.SetGachaResult(itemslot_list[0].code, true, m_cShopData.m_strIconName);
					else
						cPopup_Gacha_Result.SetGachaResult(itemslot_list, m_cShopData.m_strIconName, true);
				
	
					//서버 결과 창에 표시.
					cPopup_Gacha_Result.SetGachaDataInfo(shop_result_list, /*"소환이 완료되었습니다."*/MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2497));
				}
				
				//Log
				ShopSummonData shop_logsummon = m_cShopData as ShopSummonData;
				// The first result id decides how the purchase is logged: avatar, equipment and
				// jewelry each take a separate path, and other base types are not logged.
				ItemBase cItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(shop_result_list[0]);

				if (_arglist[1] != null )
				{
					List<Item> items = (List<Item>)_arglist[1];

					if (cItem.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
					{

						SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
										   , m_cShopData.m_nUID					// product_id
										   , 0									// fgold_count
										   , 0									// fgold
										   , 0									// fcash_count
										   , (int)m_cShopData.getCost()			// fcash
										   , 0									// exitem_count
										   , 0									// exitem_exp
										   , 0									// exitem_cash
										   , 0									// exitem_gold
										   , items );							// shopPay
					}
					else if (cItem.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT)
					{	
						shop_logsummon = m_cShopData as ShopSummonData;
						if (shop_logsummon != null)
						{
							// 무료의 경우
							if (shop_logsummon.m_lMaxFreeCoolTime > 0L)
							{
								// Tells a free pull from a paid one by the remaining cooldown. It
								// is read before the refresh further down, so it still describes
								// the state from before this purchase.
								if (m_tsLeftFreeCoolTime.Ticks <= 0L)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count (무료는 사용하지 않아 0)
													   , 0									// fcash
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , items );							// shopPay
								}
								else	// 유료
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , (int)m_cShopData.getCost()			// fgold
													   , 0									// fcash_count 
													   , 0									// fcash
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , items );							// shopPay
								}
							}
							else	// 무료, 유료 타입 , 골드 뽑기
							{									
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType			// op_itempayment
											   , m_cShopData.m_nUID							// product_id
											   , 0											// fgold_count
											   , (int)m_cShopData.getCost()						// fgold
											   , 0											// fcash_count 
											   , 0											// fcash
											   , 0											// exitem_count
											   , 0											// exitem_exp
											   , 0											// exitem_cash
											   , 0											// exitem_gold
											   , items );									// shopPay
							}
						}
					}
					else if (cItem.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
					{	
						shop_logsummon = m_cShopData as ShopSummonData;
						// Jewelry purchases are logged only for gold or cash cost; other cost
						// types write no log.
						if (shop_logsummon != null && m_cShopData.m_eCostType == eCOSTTYPE.GOLD)	// 골드 뽑기
						{
							//$$ 무료의 경우
							if (shop_logsummon.m_lMaxFreeCoolTime > 0L)
							{
								if (m_tsLeftFreeCoolTime.Ticks <= 0L)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count (무료는 사용하지 않아 0)
													   , 0									// fcash
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , items );							// shopPay
								}
								else	// 유료
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , (int)m_cShopData.getCost()			// fgold
													   , 0									// fcash_count 
													   , 0									// fcash
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , items );							// shopPay
								}
							}
							else	// 무료, 유료 타입, 골드 뽑기
							{									
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType			// op_itempayment
											   , m_cShopData.m_nUID							// product_id
											   , 0											// fgold_count
											   , (int)m_cShopData.getCost()						// fgold
											   , 0											// fcash_count 
											   , 0											// fcash
											   , 0											// exitem_count
											   , 0											// exitem_exp
											   , 0											// exitem_cash
											   , 0											// exitem_gold
											   , items );									// shopPay
							}

						}
						else if (shop_logsummon != null && m_cShopData.m_eCostType == eCOSTTYPE.CASH)	// CASH 뽑기
						{
							SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , 0									// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , (int)m_cShopData.getCost()			// fcash
											   , 0									// exitem_count
											   , 0									// exitem_exp
											   , 0									// exitem_cash
											   , 0									// exitem_gold
											   , items );							// shopPay
						}
					}
				}

				// For free gachas, the countdown restarts from the list entry's last date plus the
				// max cooldown. With a cooldown of 86400, the next free time is one day after the
				// last date. The loop does not stop at a match, so the last matching entry wins.
				if(shop_logsummon != null)
				{
					if (shop_logsummon.m_lMaxFreeCoolTime > 0L)
					{
						List<ShopSummon> _tempShopSummonList = UserInfo.getInstance().m_cShopSummonList;

						int nShopSummonListCount = _tempShopSummonList.Count;
						for (int nIdx = 0; nIdx < nShopSummonListCount; nIdx++)
						{
							if (m_cShopData.m_nUID == _tempShopSummonList[nIdx].shopId)
							{
								m_dtNextFreeCoolTime = Common.Util.GetDateTime(_tempShopSummonList[nIdx].lastDate).AddSeconds(shop_logsummon.m_lMaxFreeCoolTime);
							
								m_tsLeftFreeCoolTime = m_dtNextFreeCoolTime - DontDestroyInstance.Instance.ServerTime;
								m_lblFreeBuyCoolTime.gameObject.SetActive(true);
								m_lblFreeBuyCoolTime.text = string.Format(
															"{0:D2}:{1:D2}:{2:D2}", (m_tsLeftFreeCoolTime.Hours + (24 * m_tsLeftFreeCoolTime.Days)),m_tsLeftFreeCoolTime.Minutes, m_tsLeftFreeCoolTime.Seconds);
								m_gObjCostInfo.SetActive(true);
								m_lblBtnFreeSummon.gameObject.SetActive(false);
							}
						}
					}
				}
				
				UINormalShop cUINormalShop = UI_Manager.Instance.GetUI_Script<UINormalShop>(eUI_InstanceType.EUI_SHOP);
				// Only the summon category refreshes the summon tab new mark; soul purchases skip
				// it.
				if(cUINormalShop && m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_SUMMON)
				{
					cUINormalShop.SummonTabNewMarkRefresh();
				}
				//-------------

				
				break;
				
			case UIShop.eShopCategoryType.ESCT_EVENT:
				AudioSource tmp2 = sAudioManager.getInstance().EffectSoundPlay("Buy_Cash");
				//--------------

				ShopEventLimitData eventlimit = ManagerBase<ShopDataManager>.getInstance().getItem<ShopEventLimitData>(ShopDataManager.TYPE_EVENT_LIMIT, m_cShopData.m_nUID);
				if (eventlimit != null)
				{
					eventlimit.m_bIsBuyComplete = true;

					m_gObjBtnBuy.SetActive(!eventlimit.m_bIsBuyComplete);
					m_gObjBtnBuy_Complete.SetActive(eventlimit.m_bIsBuyComplete);

					//-----
					ShopLimit InsertShopLimitTemp = new ShopLimit();
					InsertShopLimitTemp.sequence = eventlimit.m_nSequence;
					InsertShopLimitTemp.item = eventlimit.m_nTargetUID;

					// Records the purchase in the manager's already-limited list, keyed by
					// sequence. The first purchase for a sequence creates the list; later ones
					// append to it.
					if(ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList.ContainsKey(InsertShopLimitTemp.sequence))
					{
						ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList[InsertShopLimitTemp.sequence].Add(InsertShopLimitTemp);
					}
					else
					{
						List<ShopLimit> tempList = new List<ShopLimit>();
						tempList.Add(InsertShopLimitTemp);
						ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList.Add(InsertShopLimitTemp.sequence, tempList);
					}
					//-----
				}
				
				UIPopup_Default cPopup2 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 2495, true, string.Empty, true, true, false, 3069);						

				if (m_cShopData.m_eCostType == eCOSTTYPE.CASH)
				{
					SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
								   , m_cShopData.m_nUID					// product_id
								   , 0									// fgold_count
								   , 0									// fgold
								   , 0									// fcash_count
								   , (int)m_cShopData.getCost()			// fcash
								   , 0									// exitem_count
								   , 0									// exitem_exp
								   , 0									// exitem_cash
								   , 0									// exitem_gold
								   , null	);							// shopPay
				}
				else
				{
					SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
								   , m_cShopData.m_nUID					// product_id
								   , 0									// fgold_count
								   , (int)m_cShopData.getCost()			// fgold
								   , 0									// fcash_count
								   , 0									// fcash
								   , 0									// exitem_count
								   , 0									// exitem_exp
								   , 0									// exitem_cash
								   , 0									// exitem_gold
								   , null	);							// shopPay
				}

				break;

			case UIShop.eShopCategoryType.ESCT_ARENA:
			case UIShop.eShopCategoryType.ESCT_RAID:


				int nTargetUID = -1;

				if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_RAID)
				{
					UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_RAID_P);

					ShopRaidData shop_raid = m_cShopData as ShopRaidData;
					if (shop_raid != null)
						nTargetUID = shop_raid.m_nTargetUID;
				}
				if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_ARENA)
				{
					UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ARENA_P);

					ShopArenaData shop_arena = m_cShopData as ShopArenaData;
					if (shop_arena != null)
						nTargetUID = shop_arena.m_nTargetUID;
				}

				// Same UID division as in BuyProcess: a leading group equal to the goods base type
				// marks a goods product, which changes both the result popup and the logging
				// below.
				bool bIsGevtun = (nTargetUID / 1000000) == (int)ITEMTYPE.eBASE.GOODS ? true : false;

				//-------------
				switch (m_cShopData.m_eElementType)
				{
					case UIShop.eShopProductType.SUMMON :		
						// 아이템 뽑기 결과창으로 날아감.

						//$$ 가챠 상품일 경우 가챠 결과창에 표시함.
						if (bIsGevtun == true)
						{
							UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);

							UIPopup_Common cPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
							UIPopup_Gacha_Result popup_result = (UIPopup_Gacha_Result)cPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
							// Gold gained is current gold minus the value saved in BuyProcess
							// before the packet. This is only meaningful after a goods purchase,
							// where that value was saved.
							int nIncrease = UserInfo.getInstance().m_cAccountInfo.gold - m_nBeforeValue;

							if (popup_result != null)
							{
								popup_result.m_dgBtnAgain = Summon_BuyOneMore;
								popup_result.SetCost(m_cShopData.m_eCostType, (int)m_cShopData.getCost(), UIPopup_Gacha_Result.eGachaType.EGT_ONLY_ONE);
								popup_result.SetGachaResult(COMMONTYPE.eCOSTTYPE.GOLD, nIncrease, true, m_cShopData.m_strIconName);
							}


							if (m_cShopData.m_eCostType == eCOSTTYPE.BATTLE)
							{
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , nIncrease							// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , (int)m_cShopData.getCost()			// exitem_exp
											   , 0									// exitem_cash
											   , 0									// exitem_gold
											   , null );							// shopPay
							}
							else if (m_cShopData.m_eCostType == eCOSTTYPE.DUNGEON)
							{
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , nIncrease							// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , 0									// exitem_exp
											   , (int)m_cShopData.getCost()			// exitem_cash
											   , 0									// exitem_gold
											   , null );							// shopPay
							}
						}
						else	// 아이템 가챠
						{
							// Item gacha results need a non-empty List<Item> at index 0. Only the
							// first item is shown and logged with it.
							if (_arglist == null || _arglist.Length <= 0 || _arglist[0] == null)
								return;
							
							List<Item> result_list = _arglist[0] as List<Item>;
							if (result_list.Count <= 0)
								return;
							
							UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
							
							UIPopup_Common cUIPopupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
							UIPopup_Gacha_Result cPopup_Result = (UIPopup_Gacha_Result)cUIPopupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT);
							
							if (cPopup_Result != null)
							{
								cPopup_Result.m_dgBtnAgain = Summon_BuyOneMore;
								cPopup_Result.SetCost(m_cShopData.m_eCostType, (int)m_cShopData.getCost(),  UIPopup_Gacha_Result.eGachaType.EGT_ONLY_ONE);	
								cPopup_Result.SetGachaResult(result_list[0].code, true, m_cShopData.m_strIconName);
							}

							ItemBase cResultItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(result_list[0].code);

							if (m_cShopData.m_eCostType == eCOSTTYPE.BATTLE)
							{
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType	// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , 0									// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , (int)m_cShopData.getCost()			// exitem_exp
											   , 0									// exitem_cash
											   , 0									// exitem_gold
											   , result_list );						// shopPay
							}
							else if (m_cShopData.m_eCostType == eCOSTTYPE.DUNGEON)
							{
								SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType	// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , 0									// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , 0									// exitem_exp
											   , (int)m_cShopData.getCost()			// exitem_cash
											   , 0									// exitem_gold
											   , result_list );						// shopPay
							}
						}
						break;
					

					case UIShop.eShopProductType.ITEM :
						//nod, 골드, 크리스탈
						if (_arglist == null || _arglist.Length <= 0 || _arglist[0] == null)
							return;

						// ITEM products expect a List<Item> at index 0, which is passed to the log
						// as the payment detail.
						List<Item> items = (List<Item>)_arglist[0];

						AudioSource tmp3 = sAudioManager.getInstance().EffectSoundPlay("Buy_Cash");
						
						strTemp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2495);
						/*Strings.csv에 2줄정리*/
						strTemp = strTemp.Replace("mh", "h"); 
						strTemp = string.Format( strTemp, m_cShopData.m_strName.Replace("mh", "h") );
						
						UIPopup_Default cPopup3 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strTemp, false, string.Empty, true, true, false, 3069);

						if (m_cShopData.m_eCostType == eCOSTTYPE.BATTLE)
						{
							SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , 0									// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , (int)m_cShopData.getCost()			// exitem_exp
											   , 0									// exitem_cash
											   , 0									// exitem_gold
											   , items );							// shopPay
						}
						else if (m_cShopData.m_eCostType == eCOSTTYPE.DUNGEON)
						{
							SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
											   , m_cShopData.m_nUID					// product_id
											   , 0									// fgold_count
											   , 0									// fgold
											   , 0									// fcash_count
											   , 0									// fcash 
											   , 0									// exitem_count
											   , 0									// exitem_exp
											   , (int)m_cShopData.getCost()			// exitem_cash
											   , 0									// exitem_gold
											   , items );							// shopPay
						}
						break;

					default :
						// Any other element type refreshes user info before the message. It logs
						// only non-goods products, and only for battle or dungeon cost with an AP,
						// cash or gold element.
						UserInfo.getInstance().RefreshUI();

						AudioSource tmp4 = sAudioManager.getInstance().EffectSoundPlay("Buy_Cash");
						
						strTemp = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(2495);
						/*Strings.csv에 2줄정리*/
						strTemp = strTemp.Replace("mh", "h"); 
						strTemp = string.Format( strTemp, m_cShopData.m_strName.Replace("mh", "h") );
						
						UIPopup_Default cPopup4 = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strTemp, false, string.Empty, true, true, false, 3069);

						if ( bIsGevtun == false )
						{
							if (m_cShopData.m_eCostType == eCOSTTYPE.BATTLE)
							{
								if(m_cShopData.m_eElementType == UIShop.eShopProductType.AP)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count
													   , 0									// fcash 
													   , m_cShopData.m_nCount				// exitem_count
													   , (int)m_cShopData.getCost()			// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay
								}

								else if(m_cShopData.m_eElementType == UIShop.eShopProductType.CASH)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , m_cShopData.m_nCount				// fcash_count
													   , 0									// fcash 
													   , 0									// exitem_count
													   , (int)m_cShopData.getCost()			// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay 
								}
								else if(m_cShopData.m_eElementType == UIShop.eShopProductType.GOLD)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , m_cShopData.m_nCount				// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count
													   , 0									// fcash 
													   , 0									// exitem_count
													   , (int)m_cShopData.getCost()			// exitem_exp
													   , 0									// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay
								}
							}
							else if (m_cShopData.m_eCostType == eCOSTTYPE.DUNGEON)
							{
								if(m_cShopData.m_eElementType == UIShop.eShopProductType.AP)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count
													   , 0									// fcash 
													   , m_cShopData.m_nCount				// exitem_count
													   , 0									// exitem_exp
													   , (int)m_cShopData.getCost()			// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay
								}
								else if(m_cShopData.m_eElementType == UIShop.eShopProductType.CASH)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , 0									// fgold_count
													   , 0									// fgold
													   , m_cShopData.m_nCount				// fcash_count
													   , 0									// fcash 
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , (int)m_cShopData.getCost()			// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay 
								}
								else if(m_cShopData.m_eElementType == UIShop.eShopProductType.GOLD)
								{
									SendLog.SL_ItemBuy((int)m_cShopData.m_eProductType		// op_itempayment
													   , m_cShopData.m_nUID					// product_id
													   , m_cShopData.m_nCount				// fgold_count
													   , 0									// fgold
													   , 0									// fcash_count
													   , 0									// fcash 
													   , 0									// exitem_count
													   , 0									// exitem_exp
													   , (int)m_cShopData.getCost()			// exitem_cash
													   , 0									// exitem_gold
													   , null );							// shopPay
								}
							}
						}
						break;
						
				} //switch (m_cShopData.m_eElementType)
				
			break;

		}
		
		//구글 로그를 위해서 가장 마지막에 체치.
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("BUY", m_cShopData.m_eProductType.ToString().Replace("ESCT_",string.Empty), m_cShopData.m_nUID.ToString(), m_cShopData.m_nCount, false);

	}
	
	private void EndBuy_Fail(params object[] _arglist)
	{
		UIShop cUINormalShop = UI_Manager.Instance.GetUI_Script<UIShop>(eUI_InstanceType.EUI_SHOP);
				
		if (cUINormalShop == null)
		{
			return;
		}					
	}
	
	//-------------- 한번 더하기 버튼 처리 -----------------
	private void Summon_BuyOneMore(params object[] _arglist)
	{
		// Handles the buy-again button of the gacha result popup. It resets and closes the common
		// popup, then pops the popup stack only if the gacha result popup is on top. It repeats
		// the cost and inventory checks per category and calls BuyProcess directly, with no
		// confirm popup.
		UIPopup_Common cUIPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if ( cUIPopup != null )
		{
			cUIPopup.Init();
		}

		// 구매결과창 팝입
		// 생성된 팝업 닫아줌.
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);

		// '소환결과' 창에서만 팝 처리.
		if (UI_Manager.Instance.m_StackUIPopupBase.Count > 0)
		{
			UIPopupBase cPopup = UI_Manager.Instance.m_StackUIPopupBase.Peek();

			UIPopup_Common cUIPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common> (eUI_InstanceType.EUI_POPUP_COMMON);
			
			// 여는 팝업 오브젝트 정보를 비교해서 팝 처리.
			if (cPopup != null && cUIPopup_Common != null)
			{
				if (cPopup == (cUIPopup_Common.GetPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT)))
				{
					UIPopupBase popup = UI_Manager.Instance.m_StackUIPopupBase.Pop(); 
				}
			}
		}

		switch (m_cShopData.m_eProductType)
		{
			case UIShop.eShopCategoryType.ESCT_ARENA:
			case UIShop.eShopCategoryType.ESCT_RAID:

				//$$ 비용 확인.
				if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
				{
					switch (m_cShopData.m_eCostType)
					{
						case eCOSTTYPE.DUNGEON:
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1340, true, 3547, true, true, false, 3069);
							break;

						case eCOSTTYPE.BATTLE:
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 1348, true, 3548, true, true, false, 3069);
							break;

						default:
							UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
							break;
					}

					return;
				}

				//$$ 인벤토리 확인.
					UIInventoryItemList.eItemListType cInvenType = UIInventoryItemList.eItemListType.ILT_NONE;
					if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_ARENA)
					{
						ShopArenaData shop_arena = m_cShopData as ShopArenaData;
						if (shop_arena != null)
							cInvenType = shop_arena.m_eItemInvenType;
					}
					else
					{
						ShopRaidData shop_raid = m_cShopData as ShopRaidData;
						if (shop_raid != null)
							cInvenType = shop_raid.m_eItemInvenType;
					}

					if (bCheckInventorySpace(cInvenType, m_cShopData.m_nCount) == false)
						return;
				break;

			case UIShop.eShopCategoryType.ESCT_SOUL:
			case UIShop.eShopCategoryType.ESCT_SUMMON:
				ShopSummonData shop = m_cShopData as ShopSummonData;
				if(shop == null)
					return;

				//$$ 무료 구매 가능 확인.
				bool bIsFree = false;
				// A free gacha counts as free once its next free time is not later than server
				// time; a free pull skips the cost check but still needs inventory space.
				if( shop.m_lMaxFreeCoolTime > 0L )
					bIsFree = DateTime.Compare(m_dtNextFreeCoolTime, DontDestroyInstance.Instance.ServerTime) <= 0 ? true : false;

				if (bIsFree == false)
				{
					//$$ 비용 확인.
					if (Common.Util.IsCostEnough(m_cShopData.m_eCostType, (int)m_cShopData.getCost()) == false)
					{
						switch (m_cShopData.m_eCostType)
						{
							case eCOSTTYPE.CASH:
							case eCOSTTYPE.GOLD:
								UI_Manager.Instance.GetOpenAskGoShopPopup(m_cShopData.m_eCostType, BuyCost);
								break;

							default:
								UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 3549, true, string.Empty, true, true, false, 3069);
								break;
						}

						return;
					}
				}

				//$$ 인벤토리 확인.
				if (bCheckInventorySpace(shop.m_eItemInvenType, shop.m_nCount) == false)
					return;
				break;
		}
		
		//구매 전문.
		BuyProcess(); 
	}

	//---- inven check method
	private bool bCheckInventorySpace(UIInventoryItemList.eItemListType _eInvenType, int _nCount)
	{
		// Returns true when the inventory tab can take the count. When it is full, it opens a
		// popup and returns false so the caller stops. If the bag can be expanded, the popup has
		// three buttons (cancel, open, open at the last page); otherwise it has two (cancel,
		// open).
		if (BaseListManager<InvenItemManager, InvenItemInfo, Int64>.getInstance().IsFull_Inventory(_eInvenType, _nCount) == true)
		{
			BaseDelegate.delegateFunc ok = null;
			BaseDelegate.delegateFunc noorok = null;

			if (UserInfo.getInstance().IsPossibleExpandBag(_eInvenType))
			{
				UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, 2499, true, 2500, true, true, true, 168);
				
				// 가방 / 무장,장비,장신구 처리
				if (_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
				{
					ok = cPopup.OpenInvenBag;
					noorok = cPopup.OpenInvenBagToLastPage;
				}
				else
				{
					ok = cPopup.OpenInvenSkillArmor;
					noorok = cPopup.OpenInvenSkillArmorTohLastPage;
				}
				
				cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, cPopup.Cancel, ok, noorok, null);
				cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, "319", "2363", "1754", null);
			}
			else
			{
				UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, 2499, true, 2500, true, true, true, 168);
				
				// 가방 / 무장,장비,장신구 처리
				if (_eInvenType == UIInventoryItemList.eItemListType.ILT_ITEM)
				{
					ok = cPopup.OpenInvenBag;
				}
				else
				{
					ok = cPopup.OpenInvenSkillArmor;
				}
				
				cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, cPopup.Cancel, ok, null);
				cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "319", "2363", null, null);
			}

			return false;
		}

		return true;
	}
	//----

	private void OnClick()
	{
		// Item info opens only when SetData stored a target UID and the product's element type is
		// ITEM; other products ignore clicks.
		if(m_nUID != 0)
		{
			if(m_cShopData.m_eElementType == UIShop.eShopProductType.ITEM)
			{
				AudioSource tmp = sAudioManager.getInstance().EffectSoundPlay("Btn_ItemErnest");

				ItemBase cItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( m_nUID );
				if (cItem == null)
					return;
				
				switch (cItem.m_eBaseType)
				{
					// Equipment, avatar and epic-sword items open the detailed info popup with
					// differ values shown and no close button. Every other base type opens the
					// single item slot popup.
					case ITEMTYPE.eBASE.EQUIPMENT:
					case ITEMTYPE.eBASE.AVATAR:
					case ITEMTYPE.eBASE.EPIC_SWORD:
						UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
						UIPopup_Common uipopup_common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
						if (uipopup_common != null)
						{
							UIPopup_ItemInfo cPopup_ItemInfo = (UIPopup_ItemInfo)uipopup_common.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_INFO);
							if (cPopup_ItemInfo != null)
							{
								cPopup_ItemInfo.SetInfo(UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE, cItem);
								cPopup_ItemInfo.m_cBasicInfo.ShowDifferValue(true);
								cPopup_ItemInfo.ShowCloseButton(false);
							}
						}
					break;
					
					default:
						UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
						UIPopup_Common uipopup_common2 = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
						if (uipopup_common2 != null)
						{
							UIPopup_ItemSlot_1 cPopup_ItemSlot_1 = (UIPopup_ItemSlot_1)uipopup_common2.ShowPopup(UIPopup_Common.ePopupType.PT_ITEMSLOT_1);
							if (cPopup_ItemSlot_1 != null)
							{
								cPopup_ItemSlot_1.SetInfo(cItem);
							}
						}
					break;
				}			
			}
			
		}
	} 
	
	
	private void PopupClose()
	{
		UI_Manager.Instance.ClosePopup();
	}
	
	/// <summary>
	/// Releases the slot's own references and the ones it uses from the base class through
	/// Common.Util.Del, including the shop data, then calls the base cleanup last.
	/// </summary>
	public override void OnDestroy()
	{
		Common.Util.Del<UILabel>(ref m_lblBtnFreeSummon);
		Common.Util.Del<UISprite>(ref m_sprSlotBG);

		Common.Util.Del<GameObject>(ref m_gObjPeriodType);
		Common.Util.Del<UILabel>(ref m_lblPeriodDesc);

		Common.Util.Del<UIItemSlotAttachDummy>(ref m_cAttachItemSlotDM);
		Common.Util.Del<UIItemSlot>(ref m_cItemSlot);

		Common.Util.Del<GameObject>(ref m_gObjBtnBuy);
		Common.Util.Del<GameObject>(ref m_gObjBtnBuy_Complete);

		Common.Util.Del<GameObject>(ref m_gObjCostInfo);
		Common.Util.Del<UILabel>(ref m_lblCostType);
		Common.Util.Del<UILabel>(ref m_lblFreeBuyCoolTime);

		Common.Util.Del<ShopDataBase>(ref m_cShopData);
		Common.Util.Del<UILabel>(ref m_lblProductName);
		Common.Util.Del<UISprite>(ref m_sprProductImg);
		Common.Util.Del<UISprite>(ref m_sprCostType);
		Common.Util.Del<UILabel>(ref m_lblCostValue);
		Common.Util.Del<UILabel>(ref m_lblDisableInfo);
		
		base.OnDestroy();
	}

}
