using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps secure values in a scrambled form.
/// </summary>
public static class CTorraLorWrapper
{
}
