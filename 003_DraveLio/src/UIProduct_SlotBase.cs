using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the shop product slots.
/// </summary>
public class UIProduct_SlotBase : MonoBehaviour
{
}
