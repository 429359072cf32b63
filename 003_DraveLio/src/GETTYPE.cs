using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ways a reward is obtained.
/// </summary>
public static class GETTYPE
{
}
