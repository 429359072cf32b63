/*
 * Fills a pool of hero slots from the hero inventory each time it opens; the pool grows only when
 * there are more heroes than slots, and the spare slots are hidden. A touched slot calls
 * SelectCharacter, which enables the start button. OnStart passes the picked hero's code and the
 * training object type to UIHeroHouse.RequestStart, then hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel that starts a training: the heroes the account owns, each marked when it trains
/// elsewhere, and the start button for the hero picked.
/// </summary>
public class UIHeroHouseStart : MonoBehaviour
{
	public UILabel m_lblTitle;
	public UIGrid m_cGrid;
	public UIScrollView m_cScrollView;
	public GameObject m_gObjOriCharacterSlot;
	public UIButton m_cStartBtn;

	[HideInInspector]
	public UIHeroHouse m_cUIHeroHouse;

	private eHeroHouseObjectType m_eObjectType = eHeroHouseObjectType.NONE;
	private InvenHeroInfo m_cSelectHero = null;
	private List<UIHeroHouseCharacterSlot> m_listSlot = new List<UIHeroHouseCharacterSlot>();

	public void Open(eHeroHouseObjectType _eType)
	{
		m_eObjectType = _eType;
		m_cSelectHero = null;
		// The selection is cleared on every open, so the button stays disabled until a slot
		// reports a hero.
		m_cStartBtn.enabled = false;
		gameObject.SetActive(true);

		HeroHouseObjectData cObjData = ManagerBase<HeroHouseManager>.getInstance().GetObjectData(_eType);
		m_lblTitle.text = (cObjData != null) ? cObjData.m_strObjectName : string.Empty;

		Dictionary<long, InvenHeroInfo> dicHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();
		int nCount = 0;
		if (dicHero != null)
		{
			foreach (KeyValuePair<long, InvenHeroInfo> pair in dicHero)
			{
				if (pair.Value == null)
					continue;

				// The slots are reused from one open to the next: with 5 heroes and 3 pooled
				// slots, two slots are added; with 2 heroes, the loop below hides the third.
				if (m_listSlot.Count <= nCount)
				{
					GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriCharacterSlot);
					m_listSlot.Add(gObj.GetComponent<UIHeroHouseCharacterSlot>());
				}

				UIHeroHouseCharacterSlot cSlot = m_listSlot[nCount];
				cSlot.gameObject.SetActive(true);
				cSlot.m_cStartUI = this;
				cSlot.SetCharacterInfo(pair.Value, _eType);
				cSlot.Selected = false;
				nCount++;
			}
		}

		for (int i = nCount; i < m_listSlot.Count; ++i)
			m_listSlot[i].gameObject.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// Called by the touched hero slot; the start button works from then on.
	/// </summary>
	public void SelectCharacter(InvenHeroInfo _cInvenHeroInfo)
	{
		m_cSelectHero = _cInvenHeroInfo;
		// Passing null disables the button again.
		m_cStartBtn.enabled = (_cInvenHeroInfo != null);
	}

	private void OnStart()
	{
		// A click with no hero picked, or before the house has set itself as the owner, sends
		// nothing.
		if (m_cSelectHero == null || m_cUIHeroHouse == null)
			return;

		m_cUIHeroHouse.RequestStart(m_eObjectType, m_cSelectHero.code);
		gameObject.SetActive(false);
	}

	private void OnClose()
	{
		gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblTitle);
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_gObjOriCharacterSlot);
		Common.Util.Del(ref m_cStartBtn);
		Common.Util.Del(ref m_listSlot);
		m_cSelectHero = null;
		m_cUIHeroHouse = null;
	}
}
