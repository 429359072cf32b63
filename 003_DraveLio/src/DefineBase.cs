using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base constants of the game.
/// </summary>
public static class DefineBase
{
}
