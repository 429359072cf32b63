using UnityEngine;
using Common;

/// <summary>
/// The pub screen. Its pages are switched by SetPageType; the NPC of the pub plays its button tween
/// when the screen is entered from the lobby.
/// </summary>
public class UIPub : UIBaseInstance
{
	public enum ePubPageType
	{
		PUB,
		MAX,
	}

	public UINpcMain		m_cNpcMain		= null;
	public GameObject[]		m_arrPage		= null;		// ePubPageType 순서.

	private ePubPageType	m_ePageType		= ePubPageType.PUB;

	public ePubPageType SetPageType
	{
		set
		{
			m_ePageType = value;

			if (m_arrPage == null)
				return;

			for (int i = 0; i < m_arrPage.Length; ++i)
			{
				if (m_arrPage[i] != null)
					m_arrPage[i].SetActive(i == (int)m_ePageType);
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<UINpcMain>(ref m_cNpcMain);
		Util.Del<GameObject>(ref m_arrPage);
	}
}
