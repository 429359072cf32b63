using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The channel selection popup.
/// </summary>
public class UISelectChannel : MonoBehaviour
{
}
