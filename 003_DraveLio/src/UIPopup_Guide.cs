using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guide popup: the pages of one guide, each a title and a help picture, turned with the
/// previous and next buttons. Only the pages whose conditions are met are shown.
/// </summary>
public class UIPopup_Guide : UIPopupBase
{
	public UILabel m_lblTitle;
	public UISprite m_sprGuideImg;
	public UILabel m_lblPage;
	public GameObject m_gObjBtnPrev;
	public GameObject m_gObjBtnNext;

	private List<GuideInfo> m_listPage = new List<GuideInfo>();
	private int m_nPageIdx = 0;

	/// <summary>
	/// _nStartPage counts from 1; a page outside the guide starts at the first page.
	/// </summary>
	public void SetPopup(List<GuideInfo> _listGuide, int _nStartPage)
	{
		m_listPage.Clear();
		if (_listGuide != null)
		{
			for (int i = 0; i < _listGuide.Count; ++i)
			{
				if (_listGuide[i] != null && _listGuide[i].IsActiveGuide())
					m_listPage.Add(_listGuide[i]);
			}
		}
		m_listPage.Sort((a, b) => a.m_nPageValue.CompareTo(b.m_nPageValue));

		m_nPageIdx = (_nStartPage >= 1 && _nStartPage <= m_listPage.Count) ? _nStartPage - 1 : 0;
		OpenPopup();
		ShowPage();
	}

	private void ShowPage()
	{
		bool bHasPage = m_nPageIdx < m_listPage.Count;
		m_gObjBtnPrev.SetActive(bHasPage && m_nPageIdx > 0);
		m_gObjBtnNext.SetActive(bHasPage && m_nPageIdx < m_listPage.Count - 1);
		if (!bHasPage)
		{
			m_lblTitle.text = string.Empty;
			m_lblPage.text = string.Empty;
			return;
		}

		GuideInfo cPage = m_listPage[m_nPageIdx];
		m_lblTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(cPage.m_strGuideTitleKey);
		Common.Util.SetAtlasImg(ref m_sprGuideImg, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(cPage.m_strResKey), MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(cPage.m_strResKey), false);
		m_lblPage.text = string.Format("{0}/{1}", m_nPageIdx + 1, m_listPage.Count);
	}

	private void OnPrev()
	{
		if (m_nPageIdx <= 0)
			return;
		m_nPageIdx--;
		ShowPage();
	}

	private void OnNext()
	{
		if (m_nPageIdx >= m_listPage.Count - 1)
			return;
		m_nPageIdx++;
		ShowPage();
	}

	private void OnClose()
	{
		ClosePopup();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblTitle);
		Common.Util.Del(ref m_sprGuideImg);
		Common.Util.Del(ref m_lblPage);
		Common.Util.Del(ref m_gObjBtnPrev);
		Common.Util.Del(ref m_gObjBtnNext);
		Common.Util.Del(ref m_listPage);
		base.OnDestroy();
	}
}
