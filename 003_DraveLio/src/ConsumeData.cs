using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A consume request for a purchase.
/// </summary>
public class ConsumeData
{
}
