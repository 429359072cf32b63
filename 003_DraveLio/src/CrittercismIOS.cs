using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The crash reporter on iOS.
/// </summary>
public static class CrittercismIOS
{
}
