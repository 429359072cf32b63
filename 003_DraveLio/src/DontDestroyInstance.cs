using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives across scenes: keeps the server time and the shared fonts.
/// </summary>
public class DontDestroyInstance : SingletonTemplate<DontDestroyInstance>
{
}
