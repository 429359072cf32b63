using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The purchases returned by the store.
/// </summary>
public class Purchases
{
}
