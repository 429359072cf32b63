using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One option group row.
/// </summary>
public class OptionGroupInfo
{
}
