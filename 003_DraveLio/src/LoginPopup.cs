using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The intro's download prompt: the text (with the Wi-Fi notice or not), a confirm and a cancel
/// button. Confirm passes on whether the bundles need patching (the cache is then cleared).
/// </summary>
public class LoginPopup : MonoBehaviour
{
	public GameObject m_gObjUI;

	/// <summary>
	/// Set while the prompt is up for a sign-in.
	/// </summary>
	public bool m_bLogin = false;
	public UILabel m_lblText;
	public UILabel m_lblConfirm;
	public UILabel m_lblCancel;
	public GameObject m_gObjWifi;
	public GameObject m_gObjCancelBtn;

	private bool m_bNeedPatch = false;
	private BaseDelegate.delegateFunc m_dgConfirm = null;
	private BaseDelegate.delegateFunc m_dgCancel = null;

	/// <summary>
	/// Files must be downloaded: asks the bundle manager to fill this prompt.
	/// </summary>
	public void OpenRecommendWifi(AssetBundleManager _cManager, bool _bNeedPatch)
	{
		m_bNeedPatch = _bNeedPatch;
		if (_cManager != null)
			_cManager.ShowResourceDownloadPopup(this);
	}

	public void Show_WifiText(bool _bWifi, string _strText, string _strConfirm, string _strCancel, BaseDelegate.delegateFunc _dgConfirm, BaseDelegate.delegateFunc _dgCancel)
	{
		if (m_gObjUI != null) m_gObjUI.SetActive(true);
		if (m_gObjWifi != null) m_gObjWifi.SetActive(_bWifi);
		if (m_lblText != null) m_lblText.text = _strText;
		if (m_lblConfirm != null) m_lblConfirm.text = _strConfirm;
		if (m_lblCancel != null) m_lblCancel.text = _strCancel;
		m_dgConfirm = _dgConfirm;
		m_dgCancel = _dgCancel;
	}

	public void ShowCancelBtn(bool _bShow)
	{
		if (m_gObjCancelBtn != null)
			m_gObjCancelBtn.SetActive(_bShow);
	}

	public void OnClickConfirm()
	{
		if (m_dgConfirm != null)
			m_dgConfirm(m_bNeedPatch);
	}

	public void OnClickCancel()
	{
		if (m_dgCancel != null)
			m_dgCancel();
	}
}
