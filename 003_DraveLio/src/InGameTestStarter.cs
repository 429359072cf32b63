using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a test battle.
/// </summary>
public class InGameTestStarter : MonoBehaviour
{
}
