using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a test battle once the data is loaded (the test scene's "InGameStarter" object).
/// </summary>
public class InGameTestStarter : MonoBehaviour
{
	public eGAMEMODE m_eGameMode = eGAMEMODE.NORMAL;

	public void InitTest()
	{
		Settings.INGAME_TEST_DUMMY = true;
		GlobalVariables.g_eGameMode = m_eGameMode;
		SceneManager.Instance.LoadLevelInGame(m_eGameMode);
	}
}
