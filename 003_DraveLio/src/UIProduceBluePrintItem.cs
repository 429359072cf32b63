using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// One cell of a crafting blueprint: either the product (its item icon and name) or a material
/// (its icon and "held / needed" count, red while short). RefreshItem shows the counts again after
/// the inventory changed; DisableItem greys the cell out.
/// </summary>
public class UIProduceBluePrintItem : MonoBehaviour
{
	public UISprite		m_sprIcon			= null;
	public UILabel		m_lblName			= null;
	public UILabel		m_lblCount			= null;
	public UISprite		m_sprDisableCover	= null;

	private List<int>	m_listMaterialUIDs	= null;
	private int			m_nNeedAmount		= 0;

	/// <summary>
	/// The product of the recipe, or the given item when one is passed.
	/// </summary>
	public void SetInfoIfCraft(CraftInfo _cCraftInfo, ItemBase _cItemBase, bool _bForceDisable)
	{
		m_listMaterialUIDs	= null;
		m_nNeedAmount		= 0;

		ItemBase cItemBase = (_cItemBase != null) ? _cItemBase : ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cCraftInfo.m_nMaxGradeItemUID);
		SetItem(cItemBase);

		if (m_lblCount != null)
			m_lblCount.gameObject.SetActive(false);

		SetDisable(_bForceDisable);
	}

	/// <summary>
	/// A material: the first of its UIDs gives the icon, all of them count toward the amount held.
	/// </summary>
	public void SetInfoIfMaterial(List<int> _listMaterialUIDs, int _nNeedAmount, bool _bForceDisable)
	{
		m_listMaterialUIDs	= _listMaterialUIDs;
		m_nNeedAmount		= _nNeedAmount;

		ItemBase cItemBase = (_listMaterialUIDs != null && _listMaterialUIDs.Count > 0) ? ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_listMaterialUIDs[0]) : null;
		SetItem(cItemBase);

		if (m_lblCount != null)
			m_lblCount.gameObject.SetActive(true);

		RefreshItem();
		SetDisable(_bForceDisable);
	}

	public void RefreshItem()
	{
		SetDisable(false);

		if (m_listMaterialUIDs == null || m_lblCount == null)
			return;

		int nHave = 0;
		for (int i = 0; i < m_listMaterialUIDs.Count; ++i)
			nHave += BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(m_listMaterialUIDs[i]);

		string strColor = NGUIText.EncodeColor(nHave >= m_nNeedAmount ? Color.white : Color.red);
		m_lblCount.text = string.Format("{0}{1}[-]/{2}", strColor, nHave, m_nNeedAmount);
	}

	public void DisableItem()
	{
		SetDisable(true);
	}

	private void SetItem(ItemBase _cItemBase)
	{
		if (_cItemBase == null)
		{
			m_sprIcon.gameObject.SetActive(false);
			if (m_lblName != null)
				m_lblName.text = string.Empty;
			return;
		}

		m_sprIcon.gameObject.SetActive(true);
		Util.SetAtlasImg(ref m_sprIcon, _cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);

		if (m_lblName != null)
			m_lblName.text = _cItemBase.m_strName;
	}

	private void SetDisable(bool _bDisable)
	{
		if (m_sprDisableCover != null)
			m_sprDisableCover.enabled = _bDisable;
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprIcon);
		Util.Del<UILabel>(ref m_lblName);
		Util.Del<UILabel>(ref m_lblCount);
		Util.Del<UISprite>(ref m_sprDisableCover);
		m_listMaterialUIDs	= null;
	}
}
