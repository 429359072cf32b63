using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the AI patterns.
/// </summary>
public class PatternBase
{
}
