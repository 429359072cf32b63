using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friends screen and its reward window.
/// </summary>
public class UIFriends : UIBaseInstance
{
	public GameObject m_gObjRewardWindow;

	public bool IsRewardPopupOpen()
	{
		return m_gObjRewardWindow != null && m_gObjRewardWindow.activeSelf;
	}

	public void RewardWindowClose()
	{
		if (m_gObjRewardWindow != null)
			m_gObjRewardWindow.SetActive(false);
	}
}
