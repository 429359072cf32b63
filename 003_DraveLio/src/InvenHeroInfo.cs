using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One hero the player owns (or another player's hero) with its level, equipment and stats.
/// </summary>
public class InvenHeroInfo
{
}
