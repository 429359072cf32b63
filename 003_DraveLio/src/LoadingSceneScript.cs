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
		GAMESCENE,
	}

}
