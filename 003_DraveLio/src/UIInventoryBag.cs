using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag of the hero screen: the inventory list, the sort and sell buttons, the material pick
/// notice of the enchant screen, and the choice sell mode in which touched items are gathered
/// and sold together.
/// </summary>
public class UIInventoryBag : MonoBehaviour
{
	public UIInventoryItemList m_cItemList;

	public GameObject m_gObjBtnSort_N_Cancel;
	public UILabel m_lblSort_N_Cancel;
	public UIOneButtonInstance m_cOneBtnInstChoiceSell_N_Sell;
	public UILabel m_lblChoiceSell_N_Sell;
	public GameObject m_gObjSelectMaterial;

	[HideInInspector]
	public bool m_bIsChoiceSell = false;

	[HideInInspector]
	public List<sChoiceSell_Info> m_cChoiceSellList = new List<sChoiceSell_Info>();

	public void SetActiveState(bool _bActive)
	{
		gameObject.SetActive(_bActive);
	}

	/// <summary>
	/// Shown while the enchant screen picks its materials from the bag.
	/// </summary>
	public void SetSelectMaterialUI(bool _bShow)
	{
		m_gObjSelectMaterial.SetActive(_bShow);
	}

	public void SetActiveSellButton(bool _bActive)
	{
		m_cOneBtnInstChoiceSell_N_Sell.gameObject.SetActive(_bActive);
	}

	/// <summary>
	/// Enters or leaves choice sell mode. Either way the picks so far are dropped and the list
	/// redrawn without marks.
	/// </summary>
	public void SetChoiceSellEnv(bool _bChoiceSell)
	{
		m_bIsChoiceSell = _bChoiceSell;
		m_cChoiceSellList.Clear();

		m_lblSort_N_Cancel.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_bChoiceSell ? "GLOBAL_BTN_CANCEL" : "inventory_sort");
		m_lblChoiceSell_N_Sell.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_bChoiceSell ? "inventory_sell" : "inventory_choice_sell");

		m_cItemList.Refresh();
	}

	/// <summary>
	/// Sends the picked items to be sold. Called by the sell popup once the sale is confirmed.
	/// </summary>
	public void ChoiceSell()
	{
		if (m_cChoiceSellList.Count <= 0)
			return;

		List<Dictionary<string, object>> listSell = new List<Dictionary<string, object>>();
		for (int i = 0; i < m_cChoiceSellList.Count; ++i)
		{
			Dictionary<string, object> dicItem = new Dictionary<string, object>();
			dicItem.Add("seq", m_cChoiceSellList[i].m_lSeqID);
			dicItem.Add("count", m_cChoiceSellList[i].m_nTotalCount);
			listSell.Add(dicItem);
		}

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketSpec.eRECV_ITEM_SELL_V110, DelegateChoiceSell);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketSpec.eRECV_ITEM_SELL_V110, listSell);
	}

	private void DelegateChoiceSell(params object[] _arglist)
	{
		AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay("SE_GUI_ITEM_COIN_GET", true);
		UI_Manager.Instance.ClosePopup();
		SetChoiceSellEnv(false);
	}

	/// <summary>
	/// Out of choice sell mode the button enters it. In it, the picks go to the sell popup,
	/// shown with the first pick and the totals.
	/// </summary>
	private void OnChoiceSell_N_Sell()
	{
		if (!m_bIsChoiceSell)
		{
			SetChoiceSellEnv(true);
			return;
		}

		if (m_cChoiceSellList.Count <= 0)
			return;

		int nTotalCount = 0;
		int nTotalCost = 0;
		for (int i = 0; i < m_cChoiceSellList.Count; ++i)
		{
			nTotalCount += m_cChoiceSellList[i].m_nTotalCount;
			nTotalCost += m_cChoiceSellList[i].m_nTotalCost;
		}

		InvenItemInfo cRepresent = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(m_cChoiceSellList[0].m_lSeqID);
		if (cRepresent == null)
			return;

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
		UIPopup_Common cPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if (cPopup_Common == null)
			return;

		UIPopup_ItemSell cSellPopup = (UIPopup_ItemSell)cPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_ITEM_SELL);
		if (cSellPopup != null)
			cSellPopup.SetChoiceSellFinalType(cRepresent, m_cChoiceSellList.Count, nTotalCost);
	}

	/// <summary>
	/// In choice sell mode this button cancels the mode.
	/// </summary>
	private void OnSort_N_Cancel()
	{
		if (m_bIsChoiceSell)
			SetChoiceSellEnv(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cItemList);
		Common.Util.Del(ref m_gObjBtnSort_N_Cancel);
		Common.Util.Del(ref m_lblSort_N_Cancel);
		Common.Util.Del(ref m_cOneBtnInstChoiceSell_N_Sell);
		Common.Util.Del(ref m_lblChoiceSell_N_Sell);
		Common.Util.Del(ref m_gObjSelectMaterial);
		Common.Util.Del(ref m_cChoiceSellList);
	}
}
