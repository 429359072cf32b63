using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An option slot.
/// </summary>
public class UIOptionSlot : MonoBehaviour
{
}
