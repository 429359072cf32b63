using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of list items.
/// </summary>
public class ListItemBase : MonoBehaviour
{
}
