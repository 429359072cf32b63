using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's hidden strings, looked up by number.
/// </summary>
public static class StringTable
{
}
