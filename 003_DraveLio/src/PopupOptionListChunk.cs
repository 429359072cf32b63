using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The scrolling option list of the equipment and crafting popups. Each row is a copy of
/// m_lblOriOption showing an option's name and value; rows are rebuilt on each Set call.
/// </summary>
public class PopupOptionListChunk : MonoBehaviour
{
	public UIScrollView		m_ScrollView				= null;
	public UIGrid			m_cGrid						= null;
	public UILabel			m_lblOriOption				= null;

	public List<UILabel>	m_cResultOptionSlotList		= new List<UILabel>();

	public void ResetInfo()
	{
		for (int i = 0; i < m_cResultOptionSlotList.Count; ++i)
		{
			if (m_cResultOptionSlotList[i] != null)
				Destroy(m_cResultOptionSlotList[i].gameObject);
		}
		m_cResultOptionSlotList.Clear();

		if (m_lblOriOption != null)
			m_lblOriOption.gameObject.SetActive(false);
	}

	/// <summary>
	/// The fixed options of the item's table info.
	/// </summary>
	public void SetFixedOptionInfo(ItemBase _cItemBase)
	{
		ResetInfo();

		AddOptionRows(_cItemBase.getFixedOptionInfoList());

		Reposition();
	}

	public void SetTotalOptionInfo(InvenItemInfo _cInvenItem)
	{
		SetTotalOptionInfo(_cInvenItem, null, ItemOptionInfo.eOptionCategoryType.OpType_None);
	}

	/// <summary>
	/// The item's fixed options and its polishing options; with OpType_Fixed the option groups the
	/// crafting may give are listed after them.
	/// </summary>
	public void SetTotalOptionInfo(InvenItemInfo _cInvenItem, List<int> _listGroupUIDs, ItemOptionInfo.eOptionCategoryType _eCategory)
	{
		ResetInfo();

		ItemBase cItemBase = _cInvenItem.getItemInfo((ITEMTYPE.eBASE)_cInvenItem.cItem.type);
		if (cItemBase != null)
			AddOptionRows(cItemBase.getFixedOptionInfoList());

		AddOptionRows(_cInvenItem.getPolishingOptionList());

		if (_eCategory == ItemOptionInfo.eOptionCategoryType.OpType_Fixed && _listGroupUIDs != null)
			AddGroupRows(_listGroupUIDs, false);

		Reposition();
	}

	/// <summary>
	/// One row per option group; with _bShowValue the group's UID follows its name. Returns false
	/// when there was nothing to list.
	/// </summary>
	public bool SetOptionInfoWithGroupID(List<int> _listGroupUIDs, bool _bShowValue)
	{
		ResetInfo();

		if (_listGroupUIDs != null)
			AddGroupRows(_listGroupUIDs, _bShowValue);

		Reposition();

		return m_cResultOptionSlotList.Count > 0;
	}

	private void AddOptionRows(List<ItemOptionInfo> _listOptions)
	{
		if (_listOptions == null)
			return;

		for (int i = 0; i < _listOptions.Count; ++i)
		{
			ItemOptionInfo cOption = _listOptions[i];
			string strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(cOption.m_eType.ToString());
			AddRow(string.Format("{0} +{1}", strName, cOption.m_fValue));
		}
	}

	private void AddGroupRows(List<int> _listGroupUIDs, bool _bShowValue)
	{
		for (int i = 0; i < _listGroupUIDs.Count; ++i)
		{
			string strName = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(string.Format("OPTION_GROUP_{0}", _listGroupUIDs[i]));
			AddRow(_bShowValue ? string.Format("{0} ({1})", strName, _listGroupUIDs[i]) : strName);
		}
	}

	private void AddRow(string _strText)
	{
		GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_lblOriOption.gameObject);
		gObj.SetActive(true);

		UILabel lblRow = gObj.GetComponent<UILabel>();
		lblRow.text = _strText;
		m_cResultOptionSlotList.Add(lblRow);
	}

	private void Reposition()
	{
		m_cGrid.Reposition();
		m_ScrollView.ResetPosition();
	}

	public void OnDestroy()
	{
		Util.Del<UIScrollView>(ref m_ScrollView);
		Util.Del<UIGrid>(ref m_cGrid);
		Util.Del<UILabel>(ref m_lblOriOption);
		Util.Del<UILabel>(ref m_cResultOptionSlotList);
	}
}
