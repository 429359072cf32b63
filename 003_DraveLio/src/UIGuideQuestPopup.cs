using UnityEngine;
using Common;

/// <summary>
/// The guide quest popup of the main lobby. It opens on the current normal guide and closes on its
/// close button; with no guide left it does not open.
/// </summary>
public class UIGuideQuestPopup : MonoBehaviour
{
	public GameObject				m_gObjRoot		= null;

	private AchievementGuideInfo	m_cGuideInfo	= null;

	public void OpenPopup()
	{
		m_cGuideInfo = ManagerBase<AchievementGuideManager>.getInstance().GetCurrentGuide(AchievementGuideInfo.eType.NORMAL);
		if (m_cGuideInfo == null)
			return;

		gameObject.SetActive(true);
		if (m_gObjRoot != null)
			m_gObjRoot.SetActive(true);
	}

	void OnClose()
	{
		m_cGuideInfo = null;

		if (m_gObjRoot != null)
			m_gObjRoot.SetActive(false);
		gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Util.Del<GameObject>(ref m_gObjRoot);
		m_cGuideInfo = null;
	}
}
