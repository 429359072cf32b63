using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the XML table parsers.
/// </summary>
public class XMLParser
{
}
