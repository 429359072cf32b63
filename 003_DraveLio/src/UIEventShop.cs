/*
 * Event shop screen built on UIShop. It shows either a package panel or a scrolling list of
 * limited-sale products, with a countdown to the end of the sale. Open runs InitShopEnv, which
 * toggles the panels for m_eShopType, picks a starting category and calls Refresh. Refresh fills
 * the list or the package panel and sets m_fEventLeftTime. Update then counts that time down each
 * frame; at zero, EventShopTimeOut opens a popup whose button returns to the main lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEventShop : UIShop
{
	public UIEventShop_Packege m_cEventShop_Packege;

	public UILabel m_lblEventLeftTime;

	private string m_strFmtEventShopLeftTimeText = string.Empty;

	// Seconds left of the limited sale; Update counts it down and closes the shop at 0.
	[HideInInspector]
	public float m_fEventLeftTime = 0f;

	public override void ConvertLocalValues()
	{
		// The format suffix is read once at Start and is appended to the day count when much time
		// remains.
		m_strFmtEventShopLeftTimeText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_SHOP_EVENT_TIME");
	}

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_EVENT_SHOP;
		base.Awake();
	}

	public override void Start()
	{
		ConvertLocalValues();
	}

	public override void Open()
	{
		base.Open();
		InitShopEnv();
		GoogleAnalyticsManager instance = SingletonTemplate<GoogleAnalyticsManager>.Instance;
		// Any shop type other than the package shop is logged under the monthly cost screen name.
		string screenName = ((m_eShopType != UIShop.eShopType.EST_EVENT_PACKEGE) ? "Event Shop_Monthly Cost" : "Event Shop_Package");
		instance.LogScreen(screenName);
	}

	public override void OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
	}

	public override void InitShopEnv()
	{
		switch (m_eShopType)
		{
		case UIShop.eShopType.EST_EVENT_PACKEGE:
			m_cEventShop_Packege.gameObject.SetActive(value: true);
			m_cScrollView_ProdectList.gameObject.SetActive(value: false);
			m_gObjBgLayer.SetActive(value: false);
			break;
		default:
			if (m_eShopType == UIShop.eShopType.EST_EVENT_LIMIT)
			{
				m_cEventShop_Packege.gameObject.SetActive(value: false);
			}
			m_gObjBgLayer.SetActive(value: true);
			m_cScrollView_ProdectList.gameObject.SetActive(value: true);
			break;
		}
		// When no category was preset, normal shops open on the cash tab and both event types on
		// the event tab; other types keep ESCT_NONE.
		if (m_eInitCategoryType == UIShop.eShopCategoryType.ESCT_NONE)
		{
			switch (m_eShopType)
			{
			case UIShop.eShopType.EST_NORMAL:
				m_eInitCategoryType = UIShop.eShopCategoryType.ESCT_CASH;
				break;
			case UIShop.eShopType.EST_EVENT_LIMIT:
			case UIShop.eShopType.EST_EVENT_PACKEGE:
				m_eInitCategoryType = UIShop.eShopCategoryType.ESCT_EVENT;
				break;
			}
			Refresh(m_eInitCategoryType);
		}
		else
		{
			Refresh(m_eInitCategoryType);
		}
		SetEventBlock(bActive: false);
	}

	public override void Refresh(UIShop.eShopCategoryType _eTabBtnType)
	{
		m_eShopCategoryType = _eTabBtnType;
		SetTopBarInfo();
		// The package panel writes the remaining time itself through the ref argument, while the
		// list path clears and rebuilds every slot.
		if (m_eShopType == UIShop.eShopType.EST_EVENT_PACKEGE)
		{
			m_cEventShop_Packege.SetProductInfo(ref m_fEventLeftTime);
		}
		else
		{
			ClearList();
			// Only the limit shop gets a list; for other types it is null, and Refresh returns
			// before it updates the countdown label.
			List<ShopDataBase> productList = GetProductList();
			if (productList == null)
			{
				return;
			}
			UIProduct_SlotBase uIProduct_SlotBase = null;
			int num = productList.Count;
			for (int i = 0; i < num; i++)
			{
				GameObject gameObject = null;
				switch (m_eShopType)
				{
				case UIShop.eShopType.EST_EVENT_LIMIT:
					gameObject = NGUITools.AddChild(m_cGrid_ProductList.gameObject, m_cOriProductSlot_Large.gameObject);
					// Slots are named by their index, starting at Slot_0.
					gameObject.name = $"Slot_{i}";
					break;
				}
				uIProduct_SlotBase = gameObject.GetComponent<UIProduct_SlotBase>();
				uIProduct_SlotBase.gameObject.SetActive(value: true);
				bool flag = uIProduct_SlotBase.SetData(productList[i], m_eShopType, _eTabBtnType);
				m_cProductSlot_List.Add(uIProduct_SlotBase);
			}
			m_cGrid_ProductList.Reposition();
			m_cScrollView_ProdectList.ResetPosition();
		}
		if (m_eShopType == UIShop.eShopType.EST_EVENT_LIMIT)
		{
			// Remaining time is measured against the server clock, not the device clock; an end
			// one hour after server time gives 3600 seconds.
			TimeSpan timeSpan = Common.Util.GetDateTime(ManagerBase<ShopDataManager>.getInstance().m_lEventShopEndTime_Limit) - SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
			m_fEventLeftTime = (float)timeSpan.TotalSeconds;
		}
		m_lblEventLeftTime.text = GetEventShopLeftTimeText((int)m_fEventLeftTime);
	}

	protected override List<ShopDataBase> GetProductList()
	{
		m_cScrollView_ProdectList.transform.parent.localPosition = new Vector3(0f, -155f, 0f);
		List<ShopDataBase> result = null;
		ShopDataManager instance = ManagerBase<ShopDataManager>.getInstance();
		if (m_eShopType == UIShop.eShopType.EST_EVENT_LIMIT)
		{
			result = instance.getList(8, m_eShopCategoryType);
		}
		return result;
	}

	private void Update()
	{
		// Counting only while the time is positive means EventShopTimeOut fires once, on the frame
		// the time crosses zero.
		if (!(m_fEventLeftTime <= 0f))
		{
			m_fEventLeftTime -= Time.deltaTime;
			m_lblEventLeftTime.text = GetEventShopLeftTimeText((int)m_fEventLeftTime);
			if (m_fEventLeftTime <= 0f)
			{
				EventShopTimeOut();
			}
		}
	}

	private string GetEventShopLeftTimeText(int _nSec)
	{
		if (0 >= _nSec)
		{
			return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TIME_WEEK_HOUR_MINUTE");
		}
		// Integer division truncates before rounding: 4000 s gives 40 s, 66 min and 1 h, then 6
		// min, shown as "1:06:40".
		int num = _nSec % 60;
		int num2 = Mathf.RoundToInt(_nSec / 60);
		int num3 = Mathf.RoundToInt(num2 / 60);
		num2 -= num3 * 60;
		// From 72 hours up only whole days are shown: 300000 s is 83 h, which gives 3 followed by
		// the format text.
		if (num3 >= 72)
		{
			return string.Format("{0}{1}", (int)(num3 / 24), m_strFmtEventShopLeftTimeText);
		}
		return $"{num3}:{num2:D2}:{num:D2}";
	}

	/// <summary>
	/// Redraws the tab shown after a purchase; the purchase popups run it from their button and
	/// on close.
	/// </summary>
	public void ShopRefresh(params object[] _arglist)
	{
		Refresh(m_eShopCategoryType);
	}

	public void EventShopTimeOut()
	{
		UIPopup_Default openDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "UI_SHOP_POPUP_TIME_TITLE", true, string.Empty, true, true, false, "COMMON_OK", true);
		if (openDefaultPopup != null)
		{
			openDefaultPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EventShopClose, null, null, null);
		}
	}

	/// <summary>
	/// Drops the top full-screen UI entry, if there is one, before switching to the lobby.
	/// </summary>
	public void EventShopClose(params object[] _arglist)
	{
		if (GlobalVariables.g_FullUIOpenList.Count > 0)
		{
			GlobalVariables.g_FullUIOpenList.Pop();
		}
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
	}
}
