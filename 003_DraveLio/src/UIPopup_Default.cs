using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The default message popup: a title, a message and one to four buttons (by
/// UIPopup_Common.eDetailPopupType), each calling its handler and closing the popup.
/// </summary>
public class UIPopup_Default : UIPopupBase
{
	public UILabel m_lblTitle;
	public UILabel m_lblMessage;
	public GameObject m_gObjClose;
	public UIPanel m_cPanel;

	/// <summary>
	/// One button group per eDetailPopupType (one to four buttons), with their labels in order.
	/// </summary>
	public GameObject[] m_arrBtnGroup;
	public UILabel[] m_arrBtnOneLabel;
	public UILabel[] m_arrBtnTwoLabel;
	public UILabel[] m_arrBtnThreeLabel;
	public UILabel[] m_arrBtnFourLabel;

	private UIPopup_Common.eDetailPopupType m_eType = UIPopup_Common.eDetailPopupType.DPT_ONE_BTN;
	private BaseDelegate.delegateFunc[] m_arrBtnFunc = new BaseDelegate.delegateFunc[4];
	private GameObject m_gObjEffect;
	private List<IDefaultCommonInfos> m_listChildInterface;

	public override void Awake()
	{
		base.Awake();
		if (m_cPanel == null)
			m_cPanel = GetComponent<UIPanel>();
		if (m_listChildInterface == null)
		{
			m_listChildInterface = new List<IDefaultCommonInfos>();
			m_listChildInterface.Add(new IServerTimeOut(this));
		}
	}

	public void SetContents(UIPopup_Common.eDetailPopupType _eType, string _strTitle, string _strMessage)
	{
		m_eType = _eType;
		for (int i = 0; i < m_arrBtnFunc.Length; ++i)
			m_arrBtnFunc[i] = null;

		if (m_lblTitle != null) m_lblTitle.text = _strTitle;
		if (m_lblMessage != null) m_lblMessage.text = _strMessage;

		if (m_arrBtnGroup != null)
		{
			for (int i = 0; i < m_arrBtnGroup.Length; ++i)
			{
				if (m_arrBtnGroup[i] != null)
					m_arrBtnGroup[i].SetActive(i == (int)_eType);
			}
		}
	}

	public void ShowCloseButton(bool _bShow)
	{
		if (m_gObjClose != null)
			m_gObjClose.SetActive(_bShow);
	}

	/// <summary>
	/// Shows or hides the button group of the current type and the close button.
	/// </summary>
	public void ShowButtons(bool _bShow)
	{
		ShowCloseButton(_bShow);
		if (m_arrBtnGroup != null && (int)m_eType < m_arrBtnGroup.Length && m_arrBtnGroup[(int)m_eType] != null)
			m_arrBtnGroup[(int)m_eType].SetActive(_bShow);
	}

	/// <summary>
	/// Handlers of the buttons, left to right; a null handler just closes the popup.
	/// </summary>
	public void SetBtnEvent(UIPopup_Common.eDetailPopupType _eType, params BaseDelegate.delegateFunc[] _arrFunc)
	{
		m_eType = _eType;
		for (int i = 0; i < m_arrBtnFunc.Length; ++i)
			m_arrBtnFunc[i] = (_arrFunc != null && i < _arrFunc.Length) ? _arrFunc[i] : null;
	}

	public void SetBtnName(UIPopup_Common.eDetailPopupType _eType, string _strName1, string _strName2 = null, string _strName3 = null, string _strName4 = null)
	{
		UILabel[] arrLabel = GetBtnLabels(_eType);
		string[] arrName = { _strName1, _strName2, _strName3, _strName4 };
		if (arrLabel == null)
			return;
		for (int i = 0; i < arrLabel.Length && i < arrName.Length; ++i)
		{
			if (arrLabel[i] != null && arrName[i] != null)
				arrLabel[i].text = arrName[i];
		}
	}

	/// <summary>
	/// Button names given as string keys (looked up in the Strings table) when _bKey is set.
	/// </summary>
	public void SetBtnName(UIPopup_Common.eDetailPopupType _eType, string _strName1, string _strName2, string _strName3, bool _bKey)
	{
		if (_bKey == false)
		{
			SetBtnName(_eType, _strName1, _strName2, _strName3, (string)null);
			return;
		}
		StringsManager cStrings = MultiTypeBaseListManager<StringsManager>.getInstance();
		SetBtnName(_eType, KeyText(cStrings, _strName1), KeyText(cStrings, _strName2), KeyText(cStrings, _strName3), (string)null);
	}

	private static string KeyText(StringsManager _cStrings, string _strKey)
	{
		if (_strKey == null)
			return null;
		return _cStrings.getServerFailStrings(_strKey) ?? _strKey;
	}

	private UILabel[] GetBtnLabels(UIPopup_Common.eDetailPopupType _eType)
	{
		switch (_eType)
		{
			case UIPopup_Common.eDetailPopupType.DPT_ONE_BTN:	return m_arrBtnOneLabel;
			case UIPopup_Common.eDetailPopupType.DPT_TWO_BTN:	return m_arrBtnTwoLabel;
			case UIPopup_Common.eDetailPopupType.DPT_THREE_BTN:	return m_arrBtnThreeLabel;
			case UIPopup_Common.eDetailPopupType.DPT_FOUR_BTN:	return m_arrBtnFourLabel;
		}
		return null;
	}

	/// <summary>
	/// Button click (index from the left): closes the popup, then runs the button's handler.
	/// </summary>
	public void OnClickButton(int _nIndex)
	{
		BaseDelegate.delegateFunc dgFunc = (_nIndex >= 0 && _nIndex < m_arrBtnFunc.Length) ? m_arrBtnFunc[_nIndex] : null;
		ClosePopup();
		if (dgFunc != null)
			dgFunc(_nIndex);
	}

	/// <summary>
	/// The back key: the first (cancel) button's handler for two buttons or more, else the only one.
	/// </summary>
	public void OnEscapeDefaultEvent()
	{
		OnClickButton(0);
	}

	public void Cancel(params object[] _arglist)
	{
		ClosePopup();
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
		if (m_dgSetClose != null)
		{
			BaseDelegate.delegateFunc dgClose = m_dgSetClose;
			m_dgSetClose = null;
			dgClose();
		}
	}

	public void SetEffect(GameObject _gObjEffect)
	{
		if (m_gObjEffect != null && m_gObjEffect != _gObjEffect)
			Destroy(m_gObjEffect);
		m_gObjEffect = _gObjEffect;
		if (m_gObjEffect != null)
		{
			m_gObjEffect.transform.parent = transform;
			m_gObjEffect.transform.localPosition = Vector3.zero;
		}
	}

	public void SetPopupInfos<T>(params object[] _arglist)
	{
		if (m_listChildInterface == null)
			return;

		for (int i = 0; i < m_listChildInterface.Count; i++)
		{
			if (m_listChildInterface[i] is T)
			{
				m_listChildInterface[i].SetChildInfos(_arglist);
				break;
			}
		}
	}

	// Bag-full buttons: open the hero screen at the bag's tab, at its first or last page.
	public void OpenInven(params object[] _arglist)				{ OpenInventory(UIHeroManage.eHeroManageTabState.EHMTS_BAG, UIInventoryItemList.eItemListType.ILT_EQUIPMENT, false); }
	public void OpenInvenBag(params object[] _arglist)			{ OpenInventory(UIHeroManage.eHeroManageTabState.EHMTS_BAG, UIInventoryItemList.eItemListType.ILT_EQUIPMENT, false); }
	public void OpenInvenBagToLastPage(params object[] _arglist)	{ OpenInventory(UIHeroManage.eHeroManageTabState.EHMTS_BAG, UIInventoryItemList.eItemListType.ILT_EQUIPMENT, true); }
	public void OpenInvenSkillArmor(params object[] _arglist)		{ OpenInventory(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR, UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, false); }
	public void OpenInvenSkillArmorTohLastPage(params object[] _arglist) { OpenInventory(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR, UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, true); }

	private void OpenInventory(UIHeroManage.eHeroManageTabState _eTab, UIInventoryItemList.eItemListType _eListType, bool _bLastPage)
	{
		ClosePopup();
		UIHeroManage cHeroManage = UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE) as UIHeroManage;
		if (cHeroManage == null)
			return;

		cHeroManage.ChangeTab(_eTab, true);
		UIInventoryItemList cList = cHeroManage.GetComponentInChildren<UIInventoryItemList>();
		if (cList != null)
			cList.TabSortRefresh(_eListType, _bLastPage ? Settings.MAX_INVEN_PAGE_COUNT - 1 : 0);
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_arrBtnFunc);
		Common.Util.Del(ref m_listChildInterface);
		base.OnDestroy();
	}
}
