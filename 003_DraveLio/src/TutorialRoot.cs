using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the tutorial UI: the out-game tutorial (NPC, indicator, tip, dialog) and the event
/// block that swallows touches while a tutorial step waits.
/// </summary>
public class TutorialRoot : MonoBehaviour
{
	public OutGameTutorial m_cOutGameTutorial = null;
	public GameObject m_gObjEventBlock = null;

	private List<TutorialInfo> m_listInfo = new List<TutorialInfo>();

	/// <summary>Starts the steps of one tutorial.</summary>
	public void InitTutorial(List<TutorialInfo> _listInfo, bool _bCustom, BaseDelegate.delegateFunc _func)
	{
		m_listInfo = _listInfo != null ? _listInfo : new List<TutorialInfo>();
		if (m_cOutGameTutorial != null)
		{
			m_cOutGameTutorial.gameObject.SetActive(true);
			m_cOutGameTutorial.StartTutorial(m_listInfo, _bCustom, _func);
		}
	}

	public List<TutorialInfo> getTutorialInfoList()
	{
		return m_listInfo;
	}

	public void EnableEventBlock(bool _bEnable)
	{
		if (m_gObjEventBlock != null)
			m_gObjEventBlock.SetActive(_bEnable);
	}

	/// <summary>Hides every tutorial part and lets touches through.</summary>
	public void DisableAll()
	{
		EnableEventBlock(false);
		if (m_cOutGameTutorial != null)
		{
			m_cOutGameTutorial.Reset();
			m_cOutGameTutorial.gameObject.SetActive(false);
		}
	}

	/// <summary>The skip button: the manager skips the current tutorial, then the UI closes.</summary>
	public void OnSkipTutorial()
	{
		TutorialManager.Instance.SkipTutorial();
		DisableAll();
	}
}
