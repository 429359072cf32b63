using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kinds of billing verification.
/// </summary>
public static class BillingVerifyType
{
}
