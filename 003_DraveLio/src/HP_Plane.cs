using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HP plane over an actor.
/// </summary>
public class HP_Plane : MonoBehaviour
{
}
