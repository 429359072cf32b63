using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One reward item row.
/// </summary>
public class RewardItemInfo
{
}
