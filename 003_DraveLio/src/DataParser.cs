using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the parsers that read a data file's rows.
/// </summary>
public class DataParser
{
}
