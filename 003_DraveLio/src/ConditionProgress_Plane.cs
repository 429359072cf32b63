using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A progress plane over an actor.
/// </summary>
public class ConditionProgress_Plane : MonoBehaviour
{
}
