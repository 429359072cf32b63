using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The normal ending cutscene: skipScene ends it and goes back to the lobby.
/// </summary>
public class EndingNormal : MonoBehaviour
{
	private bool m_bSkipped = false;

	public void skipScene()
	{
		if (m_bSkipped)
			return;
		m_bSkipped = true;
		SceneManager.Instance.LoadLevel(DefineBase.EXLOAD_MAIN);
	}
}
