using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the combo skills passed in: one row per skill with its icon, name and description.
/// Rows are cloned from an original row and reused on every open.
/// </summary>
public class UIComboSkillPopup : UIPopupBase
{
	public UIScrollView m_cScrollView;
	public UIGrid m_cGrid;
	public GameObject m_gObjOriSkillRow;
	public UILabel m_lblEmpty;

	private List<GameObject> m_listRow = new List<GameObject>();

	/// <summary>
	/// A null or empty list opens the popup with the empty notice.
	/// </summary>
	public void ShowPopup(List<SkillInfo> _listSkill)
	{
		OpenPopup();

		int nCount = (_listSkill == null) ? 0 : _listSkill.Count;
		m_lblEmpty.gameObject.SetActive(nCount == 0);

		for (int i = 0; i < nCount; ++i)
		{
			if (m_listRow.Count <= i)
			{
				GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriSkillRow);
				gObj.name = string.Format("ComboSkill{0:D2}", i);
				m_listRow.Add(gObj);
			}

			GameObject gObjRow = m_listRow[i];
			gObjRow.SetActive(true);
			SetRow(gObjRow, _listSkill[i]);
		}

		for (int i = nCount; i < m_listRow.Count; ++i)
			m_listRow[i].SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// The row's icon script shows the skill icon, and its labels named "Name" and "Desc" take
	/// the skill's name and description.
	/// </summary>
	private void SetRow(GameObject _gObjRow, SkillInfo _cSkill)
	{
		UISkillIconOnlyDesc cIcon = _gObjRow.GetComponentInChildren<UISkillIconOnlyDesc>(true);
		if (cIcon != null)
			cIcon.SetInfo(_cSkill);

		UILabel[] arrLabel = _gObjRow.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < arrLabel.Length; ++i)
		{
			if (arrLabel[i].name.Contains("Name"))
				arrLabel[i].text = _cSkill.m_strName;
			else if (arrLabel[i].name.Contains("Desc"))
				arrLabel[i].text = _cSkill.m_strDesc;
		}
	}

	private void OnClose()
	{
		ClosePopup();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_gObjOriSkillRow);
		Common.Util.Del(ref m_lblEmpty);
		Common.Util.Del(ref m_listRow);
		base.OnDestroy();
	}
}
