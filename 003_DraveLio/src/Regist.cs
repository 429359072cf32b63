using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A registration record.
/// </summary>
public class Regist
{
}
