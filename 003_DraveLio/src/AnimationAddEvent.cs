using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds events to animation clips.
/// </summary>
public class AnimationAddEvent : MonoBehaviour
{
}
