using UnityEngine;

/// <summary>
/// The base of the enchant panels: the target item slot, the cost label and value, and the
/// enchant screen that drives them.
/// </summary>
public class UIEnchantBase : MonoBehaviour
{
	public UIEnchantMgr m_cEnchantMgr;

	public GameObject m_gObjTargetItemSlotRoot;

	[HideInInspector]
	public UIItemSlot m_cTargetItemSlot;

	public UILabel m_lblEnchantCostValue;

	[HideInInspector]
	public int m_nEnchantCostValue = 0;

	/// <summary>
	/// Loads the target item slot under its root once.
	/// </summary>
	public virtual void AttachItemSlot()
	{
		if (m_cTargetItemSlot != null)
			return;

		Common.Util.LoadGameObjectWithScript(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cTargetItemSlot, m_gObjTargetItemSlotRoot, "UIItemSlot", UI_Manager.Instance.ASSET_BUNDLE_FOLDER_NAME, true);
		m_cTargetItemSlot.Init();
	}

	public virtual void Init()
	{
		m_nEnchantCostValue = 0;
		if (m_cTargetItemSlot != null)
			m_cTargetItemSlot.Init();
	}

	/// <summary>
	/// Shows the enchant screen's target item in the target slot.
	/// </summary>
	public virtual void SetTargetItem()
	{
		InvenItemInfo cInvenItemInfo = m_cEnchantMgr.m_cTargetInvenItemInfo;
		if (cInvenItemInfo == null)
			return;

		m_cTargetItemSlot.SetItemSlot(ref cInvenItemInfo, false);
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del(ref m_cEnchantMgr);
		Common.Util.Del(ref m_gObjTargetItemSlotRoot);
		Common.Util.Del(ref m_cTargetItemSlot);
		Common.Util.Del(ref m_lblEnchantCostValue);
	}
}
