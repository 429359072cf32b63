using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar at the top of the lobby screens: the player's goods (one UITopBarCostInfo each), the
/// screen's title and mark, its style per content, and the bottom menu with its "new" marks.
/// </summary>
public class UITopBar : MonoBehaviour
{
	public enum eRefreshType
	{
		RT_NONE = -1,
		RT_ALL,
		RT_AP,
		RT_CASH,
		RT_GOLD,
		RT_RAID_P,
		RT_ARENA_P,
		RT_GUILD_P,
		RT_DEFENCE_MODE_JOIN_COUNT,
	}

	public enum eTopBarTitleType
	{
		TTT_HERO,
		TTT_COLLECTION,
		TTT_CRAFT,
	}

	public enum eTopBarType
	{
		ETBT_NORMAL,
		ETBT_ARENA,
		ETBT_RAID,
		ETBT_ORDEAL_SEA_WORLD,
		ETBT_INFINITY_TOWER,
		ETBT_DEFENCE_MODE,
	}

	/// <summary>
	/// The bottom menu of the lobby: shown or hidden, its buttons' "new" marks and the inventory.
	/// </summary>
	public class UIBottomMenu : MonoBehaviour
	{
		public bool m_bPositionDone = false;
		public GameObject[] m_arrNewMark;

		public void MenuOnOff(bool _bOn)
		{
			gameObject.SetActive(_bOn);
		}

		public void SetMenuNew(eBottomMenuItem _eItem, bool _bNew)
		{
			int nIndex = (int)_eItem;
			if (m_arrNewMark != null && nIndex >= 0 && nIndex < m_arrNewMark.Length && m_arrNewMark[nIndex] != null)
				m_arrNewMark[nIndex].SetActive(_bNew);
		}

		/// <summary>
		/// Opens the hero screen at the bag (its load steps, which run over the next frames, show the tab).
		/// </summary>
		public void OpenInventory()
		{
			UIHeroManage cHeroManage = UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE) as UIHeroManage;
			if (cHeroManage != null)
				cHeroManage.m_eInitHeroManageTabState = UIHeroManage.eHeroManageTabState.EHMTS_BAG;
		}
	}

	public UITopBarCostInfo[] m_arrCostInfo;
	public UILabel m_lblTitle;
	public UISprite m_sprTitleMark;
	public UISprite m_sprCurrentElement;
	public UIBottomMenu m_cUIBottomMenu;
	public GameObject m_gObjTopMenuBtnDisable;
	public Font m_cArialFont;

	/// <summary>
	/// Goods shown per style: the first three cost entries.
	/// </summary>
	private static eRefreshType[] GetStyleCosts(eTopBarType _eType)
	{
		switch (_eType)
		{
			case eTopBarType.ETBT_ARENA:			return new eRefreshType[] { eRefreshType.RT_ARENA_P, eRefreshType.RT_GOLD, eRefreshType.RT_CASH };
			case eTopBarType.ETBT_RAID:				return new eRefreshType[] { eRefreshType.RT_RAID_P, eRefreshType.RT_GOLD, eRefreshType.RT_CASH };
			case eTopBarType.ETBT_DEFENCE_MODE:		return new eRefreshType[] { eRefreshType.RT_DEFENCE_MODE_JOIN_COUNT, eRefreshType.RT_GOLD, eRefreshType.RT_CASH };
		}
		return new eRefreshType[] { eRefreshType.RT_AP, eRefreshType.RT_GOLD, eRefreshType.RT_CASH };
	}

	public void SetTopBarStyle(eTopBarType _eType)
	{
		eRefreshType[] arrTypes = GetStyleCosts(_eType);
		if (m_arrCostInfo == null)
			return;
		for (int i = 0; i < m_arrCostInfo.Length; ++i)
		{
			if (m_arrCostInfo[i] != null)
				m_arrCostInfo[i].SetInfo(i < arrTypes.Length ? arrTypes[i] : eRefreshType.RT_NONE);
		}
	}

	/// <summary>
	/// Shows the goods of the type again (every entry for RT_ALL).
	/// </summary>
	public void Refresh(eRefreshType _eType = eRefreshType.RT_ALL)
	{
		if (m_arrCostInfo == null)
			return;
		foreach (UITopBarCostInfo cInfo in m_arrCostInfo)
		{
			if (cInfo == null)
				continue;
			if (_eType == eRefreshType.RT_ALL || cInfo.m_eRefreshType == _eType)
				cInfo.SetInfo(cInfo.m_eRefreshType);
		}
	}

	/// <summary>
	/// The goods spent (_bUse) or gained: changes the account's amount and shows it.
	/// </summary>
	public void UpdateCost(bool _bUse, COMMONTYPE.eCOSTTYPE _eCostType, int _nCost)
	{
		AccountDetail cAccount = UserInfo.getInstance().m_cAccountInfo;
		if (cAccount == null)
			return;

		int nDelta = _bUse ? -_nCost : _nCost;
		switch (_eCostType)
		{
			case COMMONTYPE.eCOSTTYPE.CASH:		cAccount.cash = Mathf.Max(0, cAccount.cash + nDelta);		Refresh(eRefreshType.RT_CASH);	break;
			case COMMONTYPE.eCOSTTYPE.GOLD:		cAccount.gold = Mathf.Max(0, cAccount.gold + nDelta);		Refresh(eRefreshType.RT_GOLD);	break;
			case COMMONTYPE.eCOSTTYPE.ACTION:	cAccount.action = Mathf.Max(0, cAccount.action + nDelta);	Refresh(eRefreshType.RT_AP);	break;
			case COMMONTYPE.eCOSTTYPE.BATTLE:	cAccount.battle = Mathf.Max(0, cAccount.battle + nDelta);	Refresh(eRefreshType.RT_ARENA_P);	break;
			case COMMONTYPE.eCOSTTYPE.DUNGEON:	cAccount.dungeon = Mathf.Max(0, cAccount.dungeon + nDelta);	Refresh(eRefreshType.RT_RAID_P);	break;
		}
	}

	public void SetUI_TitleName(string _strTitle)
	{
		if (m_lblTitle != null)
			m_lblTitle.text = _strTitle;
	}

	public void SetTitleMark(eTopBarTitleType _eType)
	{
		if (m_sprTitleMark != null)
			m_sprTitleMark.spriteName = string.Format("Title_Mark_{0}", _eType);
	}

	/// <summary>Shows the sprite as the title mark; an empty name hides it.</summary>
	public void SetTitleMark(string _strSpriteName)
	{
		if (m_sprTitleMark == null)
			return;
		m_sprTitleMark.gameObject.SetActive(string.IsNullOrEmpty(_strSpriteName) == false);
		m_sprTitleMark.spriteName = _strSpriteName;
	}

	public void SetCurrentElement(string _strSpriteName)
	{
		if (m_sprCurrentElement == null)
			return;
		m_sprCurrentElement.gameObject.SetActive(string.IsNullOrEmpty(_strSpriteName) == false);
		m_sprCurrentElement.spriteName = _strSpriteName;
	}

	/// <summary>
	/// Writes the title with the Arial font (names in any script) or the language's own font.
	/// </summary>
	public void SetArialFont(bool _bArial)
	{
		if (m_lblTitle == null)
			return;
		m_lblTitle.trueTypeFont = _bArial && m_cArialFont != null ? m_cArialFont : UI_Manager.CurrentLocalFont;
	}

	public void SetMenuNew(eBottomMenuItem _eItem, bool _bNew)
	{
		if (m_cUIBottomMenu != null)
			m_cUIBottomMenu.SetMenuNew(_eItem, _bNew);
	}

	public void CloseMenu()
	{
		if (m_cUIBottomMenu != null)
			m_cUIBottomMenu.MenuOnOff(false);
	}
}
