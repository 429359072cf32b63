using UnityEngine;
using Common;

/// <summary>
/// The state mark of a server in the server select popup: its label and state sprite.
/// </summary>
public class UIServerState : MonoBehaviour
{
	public UILabel	m_lblState	= null;
	public UISprite	m_sprState	= null;

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblState);
		Util.Del<UISprite>(ref m_sprState);
	}
}
