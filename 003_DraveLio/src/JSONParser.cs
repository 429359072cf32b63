using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parses JSON.
/// </summary>
public static class JSONParser
{
}
