/*
 * Plays a sprite animation with one line of text under it; Init clears the text and hides the
 * part, and each show restarts the animation.
 */
using UnityEngine;
using Common;

/// <summary>
/// A running unit animation with a line of text under it.
/// </summary>
public class UILoadingUnitAnimation : UILoadingBase
{
	public UISpriteAnimation	m_cAnimation		= null;
	public UILabel				m_lblLoadingText	= null;

	public override void Init()
	{
		m_lblLoadingText.text = string.Empty;

		base.Init();
	}

	public void ShowLoadingText(string _str)
	{
		m_lblLoadingText.text = _str;
	}

	public override void SetShow(bool _bShow)
	{
		base.SetShow(_bShow);

		// Hiding leaves the animation where it stopped; only a show rewinds it to the beginning.
		if (_bShow && m_cAnimation != null)
			m_cAnimation.ResetToBeginning();
	}

	public override void OnDestroy()
	{
		Util.Del<UISpriteAnimation>(ref m_cAnimation);
		Util.Del<UILabel>(ref m_lblLoadingText);
	}
}
