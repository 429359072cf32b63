using UnityEngine;
using Common;

/// <summary>
/// A small hero portrait with the hero's element and level; its owner fills the widgets.
/// </summary>
public class UIBasicHeroSlot : MonoBehaviour
{
	public UISprite	m_sprProfile	= null;
	public UISprite	m_sprElement	= null;
	public UILabel	m_lblLevel		= null;

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprProfile);
		Util.Del<UISprite>(ref m_sprElement);
		Util.Del<UILabel>(ref m_lblLevel);
	}
}
