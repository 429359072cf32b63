using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The opponent found for an arena match.
/// </summary>
public class ArenaMatchingInfo
{
}
