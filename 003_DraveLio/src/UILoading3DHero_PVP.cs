using UnityEngine;
using Common;

/// <summary>
/// The PVP part of the 3D hero loading: the two players' names and representative heroes' faces.
/// Init and Reset clear it; the arena loading fills it.
/// </summary>
public class UILoading3DHero_PVP : MonoBehaviour
{
	public UILabel	m_lblMyName			= null;
	public UILabel	m_lblEnemyName		= null;
	public UISprite	m_sprMyHero			= null;
	public UISprite	m_sprEnemyHero		= null;

	public void Init()
	{
		Reset();
	}

	public void Reset()
	{
		m_lblMyName.text	= string.Empty;
		m_lblEnemyName.text	= string.Empty;

		m_sprMyHero.gameObject.SetActive(false);
		m_sprEnemyHero.gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblMyName);
		Util.Del<UILabel>(ref m_lblEnemyName);
		Util.Del<UISprite>(ref m_sprMyHero);
		Util.Del<UISprite>(ref m_sprEnemyHero);
	}
}
