using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nickname input screen.
/// </summary>
public class UIInputNickName : MonoBehaviour
{
}
