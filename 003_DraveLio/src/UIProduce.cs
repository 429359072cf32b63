using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The craft screen body under UIProduceRoot: the NPC main page, the blueprint sub page, the craft
/// checker (which recipes can be made now), the craft performance and the last crafted item.
/// </summary>
public class UIProduce : MonoBehaviour
{
	/// <summary>
	/// The left tab. The values match CRAFT.eCRAFTTYPE, since UIProduceRoot casts one to the other.
	/// GUARD is the jewel page.
	/// </summary>
	public enum eMainTitleItemType
	{
		NONE = 0,
		WEAPON = 1,
		ARMOR = 2,
		GUARD = 4,
		EPIC = 5,
	}

	public enum eProduceType
	{
		SOUL_CRAFT,
		NONE,
		JEWEL,
	}

	[HideInInspector]
	public UIProduceRoot m_cParent;

	/// <summary>The NPC page shown before a tab is chosen.</summary>
	public UINpcMain m_cNpcMain;

	/// <summary>The blueprint page of the chosen tab.</summary>
	public GameObject m_gObjSubPage;

	public UIProduceBluePrintItemGroup m_cBluePrintItemGroup;

	public UIProducePerform m_cPerformance;

	public UIProduceOptionListPopup m_cOptionList;

	[HideInInspector]
	public string m_strCurrentTitle = string.Empty;

	/// <summary>Index of the chosen tab on the sub page; -1 for none.</summary>
	[HideInInspector]
	public int m_nCurrentTabIndex = -1;

	/// <summary>The recipe chosen on the blueprint page.</summary>
	[HideInInspector]
	public CraftInfo m_cCurrnetProduct;

	/// <summary>The item made by the last craft, and the one before it.</summary>
	[HideInInspector]
	public InvenItemInfo m_cResultItem;
	[HideInInspector]
	public InvenItemInfo m_cBeforeItem;
	[HideInInspector]
	public int m_nResultUID;

	private UIProduceChecker m_cChecker;
	private eProduceType m_eProduceType = eProduceType.NONE;
	private eMainTitleItemType m_eTabType = eMainTitleItemType.NONE;
	private int m_nSelectUID = -1;

	/// <summary>Which recipes can be made now. Created on first use.</summary>
	public UIProduceChecker CHECKER
	{
		get
		{
			if (m_cChecker == null)
				m_cChecker = new UIProduceChecker();
			return m_cChecker;
		}
	}

	/// <summary>Item UID to select when the blueprint page opens; -1 for none.</summary>
	public int SelectUID
	{
		get { return m_nSelectUID; }
		set { m_nSelectUID = value; }
	}

	public void Init()
	{
		m_nCurrentTabIndex = -1;
		m_cCurrnetProduct = null;
		m_cResultItem = null;
		m_cBeforeItem = null;
		m_nResultUID = 0;
		m_nSelectUID = -1;
		CHECKER.CheckAll();

		if (m_cBluePrintItemGroup != null)
			m_cBluePrintItemGroup.m_cProduceRoot = this;
		if (m_cOptionList != null)
			m_cOptionList.gameObject.SetActive(false);
	}

	public void SetProduceType(eProduceType _eType)
	{
		m_eProduceType = _eType;
	}

	public void SetProduceTabType(eMainTitleItemType _eType)
	{
		m_eTabType = _eType;
		UIProduceRoot.m_eSubType = _eType;
	}

	public eMainTitleItemType GetProduceTabType()
	{
		return m_eTabType;
	}

	public UINpcMain GetNpcMain()
	{
		return m_cNpcMain;
	}

	/// <summary>Opens the page that fits the produce type: jewels start on GUARD.</summary>
	public void OpenProperMainPage(eProduceType _eType)
	{
		SetProduceType(_eType);
		if (_eType == eProduceType.JEWEL && m_eTabType == eMainTitleItemType.NONE)
			SetProduceTabType(eMainTitleItemType.GUARD);
		CHECKER.CheckAll();
	}

	/// <summary>True shows the NPC main page, false the blueprint sub page.</summary>
	public void ShowMainPage(bool _bMain)
	{
		if (m_cNpcMain != null)
			m_cNpcMain.gameObject.SetActive(_bMain);
		if (m_gObjSubPage != null)
			m_gObjSubPage.SetActive(!_bMain);
	}

	/// <summary>Opens the blueprint page of a tab. A tab index below 0 keeps the first tab.</summary>
	public void OpenMainPage(eMainTitleItemType _eType, int _nTabIndex)
	{
		SetProduceTabType(_eType);
		m_nCurrentTabIndex = _nTabIndex < 0 ? 0 : _nTabIndex;
		ShowMainPage(false);
		RefreshBluePrint();
	}

	public void CloseNpc()
	{
		if (m_cNpcMain != null)
			m_cNpcMain.CloseNpc();
	}

	/// <summary>True while the craft performance plays; the root ignores back then.</summary>
	public bool IsOnProgress()
	{
		return m_cPerformance != null && m_cPerformance.m_bOnPerforming;
	}

	/// <summary>A tab dummy was clicked: remember its recipe and show it on the blueprint.</summary>
	public void OnItemClicked(CraftInfo _cInfo, GameObject _gObj)
	{
		if (_cInfo == null)
			return;
		m_cCurrnetProduct = _cInfo;
		m_nSelectUID = _cInfo.m_nUID;
		RefreshBluePrint();
		if (m_cBluePrintItemGroup != null)
			m_cBluePrintItemGroup.SetBluePrintItemGroupInfo(_cInfo);
	}

	/// <summary>
	/// The craft button of a blueprint was touched: short of gold, the go-to-shop popup; with the
	/// materials, the craft request (the recipe and the stacks of its materials).
	/// </summary>
	public void OnProudceTouched(CraftInfo _cInfo)
	{
		if (_cInfo == null || IsOnProgress())
			return;
		m_cCurrnetProduct = _cInfo;
		if (!UserInfo.getInstance().IsEnoughCost(COMMONTYPE.eCOSTTYPE.GOLD, _cInfo.COST))
		{
			UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.GOLD, null, _cInfo.COST);
			return;
		}
		if (!_cInfo.IsEnoughMaterial())
			return;
		List<long> listMaterial = new List<long>();
		foreach (CraftMaterial cMaterial in _cInfo.getCraftMaterialList())
			foreach (int nUID in cMaterial.m_MaterialUidList)
				BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemSequenceListWithUID(nUID, ref listMaterial);
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketBase.C2S_ITEM_COMPOSE_REQ, OnProduced);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketBase.C2S_ITEM_COMPOSE_REQ, _cInfo.m_nUID, listMaterial);
	}

	/// <summary>The craft's reply (PacketItem has set the made item): the performance plays, then its result shows the item.</summary>
	private void OnProduced(params object[] _arglist)
	{
		m_cPerformance.m_cResult.SetResult(m_cCurrnetProduct, m_nResultUID, m_cResultItem);
		m_cPerformance.m_bOnPerforming = true;
		RefreshBluePrint();
	}

	/// <summary>Craft once more from the result popup; _lSequence is the last result item.</summary>
	public void OnAdditionalProduce(long _lSequence)
	{
		if (m_cCurrnetProduct == null)
			return;
		OnProudceTouched(m_cCurrnetProduct);
	}

	/// <summary>Checks the recipes again after the inventory changed.</summary>
	public void RefreshBluePrint()
	{
		CHECKER.CheckAll();
	}

	public void OnDestroy()
	{
		if (m_cChecker != null)
		{
			m_cChecker.DestroyClass();
			m_cChecker = null;
		}
		Common.Util.Del(ref m_cParent);
		Common.Util.Del(ref m_cNpcMain);
		Common.Util.Del(ref m_gObjSubPage);
		Common.Util.Del(ref m_cBluePrintItemGroup);
		Common.Util.Del(ref m_cOptionList);
		m_cCurrnetProduct = null;
		m_cResultItem = null;
		m_cBeforeItem = null;
	}
}
