using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One ordeal sea map row.
/// </summary>
public class OrdealMapInfo
{
}
