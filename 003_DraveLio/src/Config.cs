using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The billing SDK's configuration.
/// </summary>
public static class Config
{
}
