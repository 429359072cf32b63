using UnityEngine;

/// <summary>
/// One material slot of the enchant screen: the item slot put under it, its number, and the
/// exp the material gives.
/// </summary>
public class UIEnchant_Material : MonoBehaviour
{
	public UILabel m_lblMatNum;

	[HideInInspector]
	public UIItemSlot m_cItemSlot;

	[HideInInspector]
	public int m_nEnchantGainExp = 0;

	/// <summary>
	/// Empties the slot. An empty slot has item sequence 0.
	/// </summary>
	public void Init()
	{
		m_nEnchantGainExp = 0;
		if (m_cItemSlot == null)
			return;

		m_cItemSlot.Init();
		m_cItemSlot.ItemSeq = 0;
	}

	/// <summary>
	/// An unknown sequence leaves the slot empty.
	/// </summary>
	public void SetMaterialSlot(long _lMaterialSeq)
	{
		InvenItemInfo cInvenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_lMaterialSeq);
		if (cInvenItemInfo == null)
		{
			Init();
			return;
		}

		m_cItemSlot.SetItemSlot(ref cInvenItemInfo, false);
		m_nEnchantGainExp = (m_cItemSlot.m_cItemBase != null) ? m_cItemSlot.m_cItemBase.m_nGainExp : 0;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblMatNum);
		Common.Util.Del(ref m_cItemSlot);
	}
}
