using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Names of the analytics events and screens.
/// </summary>
public static class AnalysisConstant
{
}
