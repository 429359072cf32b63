/*
 * Shows loading progress as a bar and a percent label; Init zeroes both, then hides the part
 * through the base class.
 */
using UnityEngine;
using Common;

/// <summary>
/// The loading bar with its percent label.
/// </summary>
public class UILoadingProgressBar : UILoadingBase
{
	public UIProgressBar	m_cProgressBar	= null;
	public UILabel			m_lblPercent	= null;

	public override void Init()
	{
		SetPercent(0);

		base.Init();
	}

	public void SetPercent(int _nPercent)
	{
		// The bar takes 0 to 1, so 45 gives 0.45 and the label "45%".
		m_cProgressBar.value	= _nPercent / 100f;
		m_lblPercent.text		= string.Format("{0}%", _nPercent);
	}

	public override void OnDestroy()
	{
		Util.Del<UIProgressBar>(ref m_cProgressBar);
		Util.Del<UILabel>(ref m_lblPercent);
	}
}
