using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The account info panel.
/// </summary>
public class UIAccountInfo : MonoBehaviour
{
}
