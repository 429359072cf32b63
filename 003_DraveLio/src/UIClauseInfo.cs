using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The terms popup.
/// </summary>
public class UIClauseInfo : MonoBehaviour
{
}
