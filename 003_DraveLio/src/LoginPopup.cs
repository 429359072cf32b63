using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The login popup of the intro.
/// </summary>
public class LoginPopup : MonoBehaviour
{
}
