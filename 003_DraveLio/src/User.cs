using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A user record.
/// </summary>
public class User
{
}
