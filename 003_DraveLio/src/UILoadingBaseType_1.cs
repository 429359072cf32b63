using UnityEngine;
using Common;

/// <summary>
/// The plain loading layout: a title and a background.
/// </summary>
public class UILoadingBaseType_1 : UILoadingBase
{
	public UILabel		m_lblTitle	= null;
	public UITexture	m_texBG		= null;

	public override void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblTitle);
		Util.Del<UITexture>(ref m_texBG);
	}
}
