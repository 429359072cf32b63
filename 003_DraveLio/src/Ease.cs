using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Easing functions.
/// </summary>
public static class Ease
{
}
