using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The billing SDK's entry points.
/// </summary>
public static class IAP
{
}
