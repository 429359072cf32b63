using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The channel (sign-in account) selection of the login screen: its list, and the login popup over
/// it that the back key closes.
/// </summary>
public class UISelectChannel : MonoBehaviour
{
	public GameObject m_gObjChannelList;
	public LoginPopup m_cLoginPopup;

	public void OpenChannelList()
	{
		gameObject.SetActive(true);
		if (m_gObjChannelList != null)
			m_gObjChannelList.SetActive(true);
	}

	/// <summary>
	/// The back key: closes the login popup, else the channel list.
	/// </summary>
	public void OnBackButtonEvent()
	{
		if (m_cLoginPopup != null && m_cLoginPopup.m_gObjUI != null && m_cLoginPopup.m_gObjUI.activeSelf)
		{
			m_cLoginPopup.m_gObjUI.SetActive(false);
			m_cLoginPopup.m_bLogin = false;
			return;
		}
		if (m_gObjChannelList != null)
			m_gObjChannelList.SetActive(false);
	}
}
