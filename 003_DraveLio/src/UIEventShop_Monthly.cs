/*
 * Purchase panel for a monthly event product. OnBuy finds the open event shop and shows the
 * timeout popup if its countdown has run out. Otherwise it buys straight away for any country code
 * but "KR". For "KR" it first shows a confirmation popup with price and refund details, and that
 * popup's buy button calls BuyProduct.
 */
using DraveLio.IAP;
using UnityEngine;

public class UIEventShop_Monthly : MonoBehaviour
{
	public UISprite m_sprProductImg;

	public UISprite m_sprCostType;

	public UILabel m_lblCostValue;

	public UILabel m_lblCostUnit;

	private long m_lShopSequence;

	private string m_strShopKey = string.Empty;

	/// <summary>
	/// Clears the shop key and the cost labels so an earlier product's key can no longer match a
	/// SKU.
	/// </summary>
	public void Init()
	{
		m_lShopSequence = 0L;
		m_strShopKey = string.Empty;
		m_lblCostUnit.text = string.Empty;
		m_lblCostValue.text = string.Empty;
	}

	public void SetProductInfo(ref float _fLeftTime)
	{
	}

	private void OnBuy(GameObject _gObjsender)
	{
		UIEventShop uI_Script = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);
		if (uI_Script == null)
		{
			return;
		}
		if (uI_Script.m_fEventLeftTime <= 0f)
		{
			uI_Script.EventShopTimeOut();
		}
		else if (SDKManager.getInstance.getCountryCode() != "KR")
		{
			BuyProduct();
		}
		else
		{
			ShowRefundPopup();
		}
	}

	private void ShowRefundPopup()
	{
		IAPSku iAPSku = null;
		// The first SKU whose item ID equals m_strShopKey supplies the currency code and amount
		// shown in the popup.
		for (int i = 0; i < IAPInstance.m_listSkuList.Count; i++)
		{
			if (m_strShopKey == IAPInstance.m_listSkuList[i].getItemId())
			{
				iAPSku = IAPInstance.m_listSkuList[i];
				break;
			}
		}
		UIPopup_Searching uIPopup_Searching = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_POPUP_TITLE_CHECK_PURCHASE"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("POPUP_SHOP_BUY_DESC"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_POPUP_BTN_INFO_ALERT"), 0, COMMONTYPE.eCOSTTYPE.IAP);
		uIPopup_Searching.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_BUTTON_RIGHT_CANCEL"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("COMMON_BUTTON_RIGHT_BUY"), null, BuyProduct);
		// Without a matching SKU the refund details are switched off and m_lblCash is left
		// untouched.
		if (iAPSku != null)
		{
			uIPopup_Searching.SetRefundObject(true, iAPSku.getCurrencyCd());
			uIPopup_Searching.m_lblCash.text = iAPSku.getAmount();
		}
		else
		{
			uIPopup_Searching.SetRefundObject(false, string.Empty);
		}
	}

	private void BuyProduct(params object[] _arglist)
	{
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprProductImg);
		Common.Util.Del(ref m_sprCostType);
		Common.Util.Del(ref m_lblCostValue);
		Common.Util.Del(ref m_strShopKey);
	}
}
