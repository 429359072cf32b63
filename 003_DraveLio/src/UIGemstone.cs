using UnityEngine;
using Common;

/// <summary>
/// The gemstone panel of the jewel screen: the info of the gemstone chosen in the inventory and
/// how many of it the player holds.
/// </summary>
public class UIGemstone : MonoBehaviour
{
	public GameObject	m_gObjInfoActive	= null;
	public GameObject	m_gObjInfoInactive	= null;
	public UISprite		m_sprIcon			= null;
	public UILabel		m_lblName			= null;
	public UILabel		m_lblDesc			= null;
	public UILabel		m_lblCount			= null;

	private int			m_nGemstoneUID		= 0;
	private long		m_lSequenceID		= 0;

	public void Init()
	{
		m_nGemstoneUID	= 0;
		m_lSequenceID	= 0;

		m_gObjInfoActive.SetActive(false);
		m_gObjInfoInactive.SetActive(true);
	}

	/// <summary>
	/// Shows the chosen gemstone again with its current count, or clears the panel when the
	/// player no longer holds it.
	/// </summary>
	public void Refresh()
	{
		if (m_nGemstoneUID <= 0 || BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(m_nGemstoneUID) <= 0)
		{
			Init();
			return;
		}

		DisplayFromInventory(m_nGemstoneUID, m_lSequenceID);
	}

	public void DisplayFromInventory(int _nGemstoneUID, long _lSequenceID)
	{
		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nGemstoneUID);
		if (cItemBase == null)
		{
			Init();
			return;
		}

		m_nGemstoneUID	= _nGemstoneUID;
		m_lSequenceID	= _lSequenceID;

		m_gObjInfoActive.SetActive(true);
		m_gObjInfoInactive.SetActive(false);

		Util.SetAtlasImg(ref m_sprIcon, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItemBase.getResPath(ObjectStats.IDX_RES_ICON));
		m_lblName.text	= cItemBase.m_strName;
		m_lblDesc.text	= cItemBase.m_strDesc;
		m_lblCount.text	= Util.GetCommaString(BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(_nGemstoneUID));
	}

	public void OnDestroy()
	{
		Util.Del<GameObject>(ref m_gObjInfoActive);
		Util.Del<GameObject>(ref m_gObjInfoInactive);
		Util.Del<UISprite>(ref m_sprIcon);
		Util.Del<UILabel>(ref m_lblName);
		Util.Del<UILabel>(ref m_lblDesc);
		Util.Del<UILabel>(ref m_lblCount);
	}
}
