using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ordeal sea screen.
/// </summary>
public class UIOrdealSea : MonoBehaviour
{
}
