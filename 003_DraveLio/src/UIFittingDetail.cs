using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fitting room of one hero: the preview on the left and the list of the costumes the hero's
/// class can wear. Touching a costume tries it on; Restore puts the preview back to what the hero
/// wears.
/// </summary>
public class UIFittingDetail : MonoBehaviour
{
	public UIFittingDetailLeft m_cLeft;
	public UIScrollView m_cScrollView;
	public UIGrid m_cGrid;
	public GameObject m_gObjOriCostume;

	private InvenHeroInfo m_cInvenHeroInfo = null;
	private List<UIFittingDetailCostume> m_listCostume = new List<UIFittingDetailCostume>();

	public void SetHeroInfo(InvenHeroInfo _cInvenHeroInfo)
	{
		if (_cInvenHeroInfo == null)
			return;

		m_cInvenHeroInfo = _cInvenHeroInfo;
		m_cLeft.SetParent(this);
		m_cLeft.SetHeroInfo(_cInvenHeroInfo);
		RefreshCostumeList();
	}

	/// <summary>
	/// Lists the enabled costumes of the hero's class, marking the owned and the worn ones.
	/// </summary>
	public void RefreshCostumeList()
	{
		if (m_cInvenHeroInfo == null)
			return;

		COMMONTYPE.eCLASS eClass = m_cInvenHeroInfo.getHeroInfo().m_eClassType;
		Dictionary<int, CostumeDataInfo> dicCostume = ManagerBase<CostumeDataManager>.getInstance().getItemsAll<int, CostumeDataInfo>();
		InvenItemManager cInvenItemMgr = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();

		int nCount = 0;
		if (dicCostume != null)
		{
			foreach (KeyValuePair<int, CostumeDataInfo> pair in dicCostume)
			{
				CostumeDataInfo cInfo = pair.Value;
				if (cInfo == null || !cInfo.ENABEL)
					continue;
				if (cInfo.LIMIT_CLASS != COMMONTYPE.eCLASS.ALL && cInfo.LIMIT_CLASS != eClass)
					continue;

				if (m_listCostume.Count <= nCount)
				{
					GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriCostume);
					m_listCostume.Add(gObj.GetComponent<UIFittingDetailCostume>());
				}

				UIFittingDetailCostume cSlot = m_listCostume[nCount];
				cSlot.gameObject.SetActive(true);
				cSlot.gameObject.name = string.Format("Costume({0})", cInfo.UID);
				cSlot.SetInfo(this, cInfo, cInvenItemMgr.GetItemCountWithUID(cInfo.ITEM_UID) > 0, m_cInvenHeroInfo.costumeCode == cInfo.UID);
				nCount++;
			}
		}

		for (int i = nCount; i < m_listCostume.Count; ++i)
			m_listCostume[i].gameObject.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// Called by the preview once it shows the hero in what the hero wears again: no costume
	/// stays selected in the list.
	/// </summary>
	public void Restore()
	{
		for (int i = 0; i < m_listCostume.Count; ++i)
			m_listCostume[i].Selected = false;
	}

	public void SelectCostume(UIFittingDetailCostume _cCostume)
	{
		for (int i = 0; i < m_listCostume.Count; ++i)
			m_listCostume[i].Selected = (m_listCostume[i] == _cCostume);

		m_cLeft.TryOn(_cCostume);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cLeft);
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_gObjOriCostume);
		Common.Util.Del(ref m_listCostume);
		m_cInvenHeroInfo = null;
	}
}
