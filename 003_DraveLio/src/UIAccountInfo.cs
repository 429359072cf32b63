using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The account panel of the login screen: the signed-in player's id and the start button.
/// </summary>
public class UIAccountInfo : MonoBehaviour
{
	public UILabel m_lblAccountID;
	public GameObject m_gObjStart;

	public void Init()
	{
		gameObject.SetActive(true);
		if (m_lblAccountID != null)
			m_lblAccountID.text = SDKManager.PID;
		if (m_gObjStart != null)
			m_gObjStart.SetActive(true);
	}
}
