using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The package page of the event shop: the event package on sale now, the goods it holds, and
/// the time it is still on sale.
/// </summary>
public class UIEventShop_Packege : MonoBehaviour
{
	public UILabel m_lblBuyLimit;
	public UIGrid m_cGrid_Goods;
	public GameObject m_gObjOriGoods;
	public GameObject m_gObjNoPackage;

	private List<GameObject> m_listGoods = new List<GameObject>();

	[HideInInspector]
	public CashPackage m_cCurrentPackage = null;

	/// <summary>
	/// Shows the first package whose sale window holds the server time, and writes the seconds
	/// left of its window. Without such a package the page shows its empty notice and the time
	/// is 0.
	/// </summary>
	public void SetProductInfo(ref float _fLeftTime)
	{
		_fLeftTime = 0.0f;
		m_cCurrentPackage = null;

		DateTime dtNow = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
		Dictionary<long, CashPackage> dicPackage = ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList;
		if (dicPackage != null)
		{
			foreach (KeyValuePair<long, CashPackage> pair in dicPackage)
			{
				if (pair.Value == null)
					continue;

				DateTime dtStart = Common.Util.GetDateTime(pair.Value.startDate);
				DateTime dtEnd = Common.Util.GetDateTime(pair.Value.endDate);
				if (dtStart <= dtNow && dtNow <= dtEnd)
				{
					m_cCurrentPackage = pair.Value;
					_fLeftTime = (float)(dtEnd - dtNow).TotalSeconds;
					break;
				}
			}
		}

		m_gObjNoPackage.SetActive(m_cCurrentPackage == null);
		int nCount = 0;
		if (m_cCurrentPackage != null)
		{
			m_lblBuyLimit.text = (m_cCurrentPackage.buyLimit < 0) ? string.Empty : string.Format("{0}", m_cCurrentPackage.buyLimit);

			List<CashPackage.stDetailProductInfo> listDetail = m_cCurrentPackage.m_stDetailProductInfoList;
			for (int i = 0; listDetail != null && i < listDetail.Count; ++i)
			{
				if (m_listGoods.Count <= nCount)
					m_listGoods.Add(NGUITools.AddChild(m_cGrid_Goods.gameObject, m_gObjOriGoods));

				GameObject gObjGoods = m_listGoods[nCount];
				gObjGoods.SetActive(true);
				SetGoods(gObjGoods, listDetail[i]);
				nCount++;
			}
		}

		for (int i = nCount; i < m_listGoods.Count; ++i)
			m_listGoods[i].SetActive(false);
		m_cGrid_Goods.Reposition();
	}

	/// <summary>
	/// A goods row shows its reward icon and count.
	/// </summary>
	private void SetGoods(GameObject _gObjGoods, CashPackage.stDetailProductInfo _stInfo)
	{
		UISprite sprIcon = _gObjGoods.GetComponentInChildren<UISprite>(true);
		if (sprIcon != null)
			Common.Util.SetRewardTypeAtlasImg(ref sprIcon, (COMMONTYPE.eREWARDTYPE)_stInfo.type, false, _stInfo.code);

		UILabel lblCount = _gObjGoods.GetComponentInChildren<UILabel>(true);
		if (lblCount != null)
			lblCount.text = string.Format("x{0}", _stInfo.count);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblBuyLimit);
		Common.Util.Del(ref m_cGrid_Goods);
		Common.Util.Del(ref m_gObjOriGoods);
		Common.Util.Del(ref m_gObjNoPackage);
		Common.Util.Del(ref m_listGoods);
		m_cCurrentPackage = null;
	}
}
