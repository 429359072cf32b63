using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One craft recipe row.
/// </summary>
public class CraftInfo
{
}
