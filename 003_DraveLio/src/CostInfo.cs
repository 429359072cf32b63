using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One cost row.
/// </summary>
public class CostInfo
{
}
