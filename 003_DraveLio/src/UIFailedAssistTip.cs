using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tip shown over the result of a lost battle.
/// </summary>
public class UIFailedAssistTip : MonoBehaviour
{
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
