using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Status codes of billing results.
/// </summary>
public static class ResultStatusCode
{
}
