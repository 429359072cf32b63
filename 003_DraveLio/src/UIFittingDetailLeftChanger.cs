using UnityEngine;

/// <summary>
/// The button panel under the fitting preview. Its type picks which buttons show: none for the
/// bare hero, put on for an owned costume, buy (with the costume's price) for one on sale, and
/// put off for the costume the hero wears. The buttons send their messages to the fitting
/// preview.
/// </summary>
public class UIFittingDetailLeftChanger : MonoBehaviour
{
	public enum eType
	{
		eNaked = 0,
		ePutOn,
		eBuy,
		ePutOff,
	}

	public GameObject m_gObjPutOn;
	public GameObject m_gObjBuy;
	public GameObject m_gObjPutOff;
	public UISprite m_sprCostType;
	public UILabel m_lblCost;
	public UILabel m_lblCostumeName;

	public void ShowProper(eType _eType, CostumeDataInfo _cCostume = null, InvenHeroInfo _cInvenHeroInfo = null)
	{
		m_gObjPutOn.SetActive(_eType == eType.ePutOn);
		m_gObjBuy.SetActive(_eType == eType.eBuy);
		m_gObjPutOff.SetActive(_eType == eType.ePutOff);

		if (_eType == eType.eBuy && _cCostume != null)
		{
			Common.Util.SetCostTypeAtlasImg(ref m_sprCostType, _cCostume.COST_TYPE, true);
			m_lblCost.text = Common.Util.GetCommaString(_cCostume.COST);
		}

		// Putting off shows the costume the hero wears now.
		string strName = string.Empty;
		if (_cCostume == null && _cInvenHeroInfo != null && _cInvenHeroInfo.costumeCode > 0)
			_cCostume = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cInvenHeroInfo.costumeCode);
		if (_cCostume != null)
		{
			ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cCostume.ITEM_UID);
			if (cItemBase != null)
				strName = cItemBase.m_strName;
		}
		m_lblCostumeName.text = strName;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_gObjPutOn);
		Common.Util.Del(ref m_gObjBuy);
		Common.Util.Del(ref m_gObjPutOff);
		Common.Util.Del(ref m_sprCostType);
		Common.Util.Del(ref m_lblCost);
		Common.Util.Del(ref m_lblCostumeName);
	}
}
