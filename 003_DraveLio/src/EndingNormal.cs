using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The normal ending scene.
/// </summary>
public class EndingNormal : MonoBehaviour
{
}
