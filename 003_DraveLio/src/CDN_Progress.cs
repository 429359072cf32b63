using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CDN download progress bar: the file being fetched, its number of the total, and its progress.
/// </summary>
public class CDN_Progress : MonoBehaviour
{
	public UISprite m_sprGauge;
	public UILabel m_lblFileName;
	public UILabel m_lblCount;

	public void SetFileInfo(string _strFileName, int _nNow, int _nTotal)
	{
		if (m_lblFileName != null) m_lblFileName.text = _strFileName;
		if (m_lblCount != null) m_lblCount.text = string.Format("{0}/{1}", _nNow, _nTotal);
		SetNowProgress(0f);
	}

	public void SetNowProgress(float _fProgress)
	{
		if (m_sprGauge != null)
			m_sprGauge.fillAmount = Mathf.Clamp01(_fProgress);
	}
}
