using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tip shown after a failed battle.
/// </summary>
public class UIFailedAssistTip : MonoBehaviour
{
}
