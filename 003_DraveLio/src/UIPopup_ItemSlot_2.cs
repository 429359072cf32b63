/*
 * Shows one item with its name, a description or jewelry option list, a cost with its currency
 * icon, and two buttons whose labels and actions the caller supplies. Opening the popup attaches
 * the item slot. The caller then fills it through a SetTargetItemInfo overload (gold sell price)
 * or SetShopBuyInfo (given cost type and value), and calls SetBtn. Each button runs its delegate
 * once and clears it; a button with no delegate closes the popup.
 */
using UnityEngine;

public class UIPopup_ItemSlot_2 : UIPopupBase
{
	public UILabel m_lblPopTitle = null;

	public GameObject m_gObjItemSlotDM = null;
	private UIItemSlot m_cItemSlot = null;
	public UISprite m_sprCostType = null;
	public UILabel m_lblCostValue = null;

	public UILabel m_lblLeft = null;
	public UILabel m_lblRight = null;

	public UILabel m_lblItemName_Nomal = null;

	public UILabel m_lblItemDesc = null;

	/// <summary>
	/// Button actions set by SetBtn; each is cleared after it runs.
	/// </summary>
	public BaseDelegate.delegateFunc m_dgLeft = null;
	public BaseDelegate.delegateFunc m_dgRight = null;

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
		// Attaches the slot once; if m_gObjItemSlotDM is null or has no UIItemSlot child, the Set
		// methods skip the slot and fill only the labels.
		if (m_cItemSlot == null)
		{
			if (m_gObjItemSlotDM != null)
			{
				UIItemSlotAttachDummy cItemSlotAttachDummy = m_gObjItemSlotDM.GetComponent<UIItemSlotAttachDummy>();

				if (cItemSlotAttachDummy != null)
				{
					cItemSlotAttachDummy.Init();
				}

				m_cItemSlot = m_gObjItemSlotDM.GetComponentInChildren<UIItemSlot>();

				if (m_cItemSlot != null)
				{
					m_cItemSlot.Init();
					m_cItemSlot.IsDefaultEventSlot = false;
					m_cItemSlot.gameObject.SetActive(false);
				}
			}
		}
	}


	public void SetPopTitle(string _strTitleKey)
	{
		m_lblPopTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_strTitleKey);
	}

	public void SetTargetItemInfo(InvenItemBase _cInvenItemBase)
	{
		if (_cInvenItemBase == null)
		{
			return;
		}

		// Only the InvenItemInfo subtype is handled; other InvenItemBase types return without
		// changing the popup.
		InvenItemInfo cInvenItemInfo = _cInvenItemBase as InvenItemInfo;

		if (cInvenItemInfo == null)
		{
			return;
		}

		ItemBase cItemBase = _cInvenItemBase.getItemInfo((ITEMTYPE.eBASE)cInvenItemInfo.cItem.type);

		if (cInvenItemInfo == null || cItemBase == null)
		{
			return;
		}

		if (m_cItemSlot != null)
		{
			m_cItemSlot.Init();
			m_cItemSlot.SetItemSlot(ref cInvenItemInfo, false);
		}

		SetTargetItemInfoBase(ref cItemBase);

		// Inventory and item-data targets both show the item's gold sell price; shop purchases
		// pass their own cost through SetShopBuyInfo.
		SetCostInfo(COMMONTYPE.eCOSTTYPE.GOLD, cItemBase.m_nSellPrice);
	}

	public void SetTargetItemInfo(ItemBase _cItemBase)
	{
		if (_cItemBase== null)
		{
			return;
		}

		if (m_cItemSlot != null)
		{
			m_cItemSlot.Init();
			m_cItemSlot.SetItemSlot_Base(ref _cItemBase, false);
		}

		SetTargetItemInfoBase(ref _cItemBase);

		SetCostInfo(COMMONTYPE.eCOSTTYPE.GOLD, _cItemBase.m_nSellPrice);
	}

	public void SetShopBuyInfo(ref ItemBase _cItemBase,
		COMMONTYPE.eCOSTTYPE _eCostType,
		int _nCostValue)
	{
		if (_cItemBase == null)
		{
			return;
		}

		if (m_cItemSlot != null)
		{
			m_cItemSlot.Init();
			m_cItemSlot.SetItemSlot_Base(ref _cItemBase, false);
		}

		SetTargetItemInfoBase(ref _cItemBase);

		SetCostInfo(_eCostType, _nCostValue);
	}

	private void SetTargetItemInfoBase(ref ItemBase _cItemBase)
	{
		if (_cItemBase == null)
		{
			return;
		}

		// "[ffff00]" is NGUI colour markup, so the name shows in yellow.
		m_lblItemName_Nomal.text = string.Format("[ffff00]{0}", _cItemBase.m_strName);

		if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
		{
			string strOpName = string.Empty;
			string strOpValue = string.Empty;
			string strOpDesc = string.Empty;

			// Each fixed option becomes a line "Name  :  value%" with the value in yellow; for
			// example, options A = 5 and B = 10 give "A  :  5%\nB  :  10%" apart from the colour
			// tags. Non-jewelry items show their description instead.
			int nOpCnt = _cItemBase.getFixedOptionCount();

			for (int i = 0; i < nOpCnt; ++i)
			{
				strOpName = _cItemBase.getFixedOptionInfoList()[i].getOptionName();
				strOpValue = string.Format("[{0}]{1}%[-]",
					NGUIText.EncodeColor(Color.yellow),
					_cItemBase.getFixedOptionInfoList()[i].m_fValue);

				if (i > 0)
					strOpDesc += "\n";

				strOpDesc += string.Format("{0}  :  {1}", strOpName, strOpValue);
			}

			m_lblItemDesc.text = strOpDesc;
		}
		else
		{
			m_lblItemDesc.text = _cItemBase.getDescription();
		}
	}

	public void SetCostInfo(COMMONTYPE.eCOSTTYPE _eCostType, int _nCostValue)
	{
		Common.Util.SetCostTypeAtlasImg(ref m_sprCostType, _eCostType);

		// "n0" adds group separators and drops decimals; for example, 12345 becomes "12,345" under
		// an English culture.
		m_lblCostValue.text = string.Format("{0:n0}", _nCostValue);
	}

    public void SetBtn(string _strLeftBtnName, string _strRightBtnName, BaseDelegate.delegateFunc _funcLeftBtn, BaseDelegate.delegateFunc _funcRightBtn)
    {
        m_lblLeft.text = _strLeftBtnName;
        m_lblRight.text = _strRightBtnName;

        m_dgLeft = _funcLeftBtn;
        m_dgRight = _funcRightBtn;
    }

	private void OnLeft(GameObject _gObjsender)
	{
        // The delegate does not close the popup itself; once it is cleared, a second press falls
        // through to ClosePopup.
        if (m_dgLeft != null)
        {
            m_dgLeft(new object[0]);

			m_dgLeft = null;
        }
        else
        {
            ClosePopup();
        }
	}

	private void OnRight(GameObject _gObjsender)
	{
		if (m_dgRight != null)
		{
			m_dgRight(new object[0]);

			m_dgRight = null;
		}
        else
        {
            ClosePopup();
        }
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblPopTitle);

		Common.Util.Del(ref m_gObjItemSlotDM);
		Common.Util.Del(ref m_cItemSlot);
		Common.Util.Del(ref m_sprCostType);
		Common.Util.Del(ref m_lblCostValue);

		Common.Util.Del(ref m_lblLeft);
		Common.Util.Del(ref m_lblRight);

		Common.Util.Del(ref m_lblItemName_Nomal);
		Common.Util.Del(ref m_lblItemDesc);

		Common.Util.Del(ref m_dgLeft);
		Common.Util.Del(ref m_dgRight);

		Common.Util.Del(ref m_colBack);

		Common.Util.Del(ref m_dgSetAfterOpen);

		base.OnDestroy();
	}
}
