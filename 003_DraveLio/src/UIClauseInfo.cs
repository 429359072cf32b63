using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The terms popup of the intro: agreeing closes it and runs the agree function.
/// </summary>
public class UIClauseInfo : MonoBehaviour
{
	public delegate void AgreeFunc();

	public AgreeFunc m_AgreeFunc;

	public void OnAgree()
	{
		gameObject.SetActive(false);
		if (m_AgreeFunc != null)
			m_AgreeFunc();
	}
}
