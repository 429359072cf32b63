using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keys of an item's JSON.
/// </summary>
public static class ItemKeys
{
}
