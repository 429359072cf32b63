using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Empty values.
/// </summary>
public static class EmptyClass
{
}
