using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Names of the table columns.
/// </summary>
public static class STRUCTURE
{
}
