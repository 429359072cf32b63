using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that calls its handler once per click.
/// </summary>
public class UIOneButtonInstance : MonoBehaviour
{
}
