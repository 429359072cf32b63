using UnityEngine;
using Common;

/// <summary>
/// The basic block of the item info popup: grade, limit level, item score and sell price. The
/// difference label compares the item's score with that of the item shown before it, and is shown
/// only when ShowDifferValue(true) is called.
/// </summary>
public class PopupItemInfoBasic : MonoBehaviour
{
	public UILabel		m_lblGrade			= null;
	public UILabel		m_lblLimitLevel		= null;
	public UILabel		m_lblItemScore		= null;
	public UILabel		m_lblSellPrice		= null;
	public UILabel		m_lblDifferValue	= null;
	public GameObject	m_gObjDiffer		= null;

	private int			m_nItemScore		= 0;
	private int			m_nCompareScore		= 0;

	public void SetInfo(ItemBase _cItemBase)
	{
		m_nCompareScore = m_nItemScore;
		m_nItemScore = _cItemBase.m_nItemScore;

		if (m_lblGrade != null)
			m_lblGrade.text = _cItemBase.m_eGrade.ToString();
		if (m_lblLimitLevel != null)
			m_lblLimitLevel.text = _cItemBase.m_nLimitLevel.ToString();
		if (m_lblItemScore != null)
			m_lblItemScore.text = Util.GetCommaString(_cItemBase.m_nItemScore);
		if (m_lblSellPrice != null)
			m_lblSellPrice.text = Util.GetCommaString(_cItemBase.m_nSellPrice);

		RefreshDifferValue();
	}

	public void ShowDifferValue(bool _bShow)
	{
		if (m_gObjDiffer != null)
			m_gObjDiffer.SetActive(_bShow);
		if (m_lblDifferValue != null)
			m_lblDifferValue.gameObject.SetActive(_bShow);
	}

	private void RefreshDifferValue()
	{
		if (m_lblDifferValue == null)
			return;

		int nDiffer = m_nItemScore - m_nCompareScore;
		m_lblDifferValue.text = (nDiffer >= 0 ? "+" : string.Empty) + Util.GetCommaString(nDiffer);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblGrade);
		Util.Del<UILabel>(ref m_lblLimitLevel);
		Util.Del<UILabel>(ref m_lblItemScore);
		Util.Del<UILabel>(ref m_lblSellPrice);
		Util.Del<UILabel>(ref m_lblDifferValue);
		Util.Del<GameObject>(ref m_gObjDiffer);
	}
}
