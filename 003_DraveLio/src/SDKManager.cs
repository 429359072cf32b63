using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the platform SDK: session, sign-in, push and the player's platform data.
/// </summary>
public class SDKManager : MonoBehaviour
{
	private static SDKManager s_instance;

	public static SDKManager getInstance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (SDKManager)FindObjectOfType(typeof(SDKManager));
				if (s_instance == null)
				{
					GameObject gObj = new GameObject("SDKManager");
					s_instance = gObj.AddComponent<SDKManager>();
					DontDestroyOnLoad(gObj);
				}
			}
			return s_instance;
		}
	}
}
