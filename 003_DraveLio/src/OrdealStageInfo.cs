using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One ordeal sea stage row.
/// </summary>
public class OrdealStageInfo
{
}
