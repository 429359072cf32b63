using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Result of a billing call.
/// </summary>
public class IAPResult
{
}
