using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading scene.
/// </summary>
public class LoadingSceneScript : MonoBehaviour
{
	public enum eLOADINGSCENE
	{
		/// <summary>The game scene: one loading task.</summary>
		GAMESCENE = 1,
	}

}
