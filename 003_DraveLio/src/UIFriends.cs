using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friends screen.
/// </summary>
public class UIFriends : MonoBehaviour
{
}
