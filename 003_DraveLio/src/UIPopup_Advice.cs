using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The advice popup: a title, a scrolling text and one button.
/// </summary>
public class UIPopup_Advice : UIPopupBase
{
	public UIPanel m_cPanel;
	public UIPanel m_cScrollPanel;
	public UILabel m_lblTitle;
	public UILabel m_lblDesc;
	public UILabel m_lblButton;

	/// <summary>
	/// The advice of the row (its text key).
	/// </summary>
	public void SetContents(AdviceInfo _cInfo)
	{
		if (_cInfo == null)
			return;
		SetContents(string.Empty, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cInfo.m_strDescKey), false, string.Empty);
	}

	public void SetContents(string _strTitle, string _strDesc, bool _bShowButton, string _strButton)
	{
		if (m_lblTitle != null) m_lblTitle.text = _strTitle;
		if (m_lblDesc != null) m_lblDesc.text = _strDesc;
		if (m_lblButton != null)
		{
			m_lblButton.text = _strButton;
			m_lblButton.gameObject.SetActive(_bShowButton);
		}
	}
}
