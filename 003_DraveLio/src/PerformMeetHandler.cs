using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Which classes the player has obtained.
/// </summary>
public class PerformMeetHandler
{
}
