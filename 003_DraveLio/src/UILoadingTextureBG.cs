using UnityEngine;
using Common;

/// <summary>
/// The background picture of the loading screen.
/// </summary>
public class UILoadingTextureBG : UILoadingBase
{
	public UITexture	m_texBG	= null;

	public override void OnDestroy()
	{
		Util.Del<UITexture>(ref m_texBG);
	}
}
