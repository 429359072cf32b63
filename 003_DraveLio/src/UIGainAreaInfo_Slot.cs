using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the gain area info.
/// </summary>
public class UIGainAreaInfo_Slot : MonoBehaviour
{
}
