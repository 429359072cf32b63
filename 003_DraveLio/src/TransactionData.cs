using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A store transaction.
/// </summary>
public class TransactionData
{
}
