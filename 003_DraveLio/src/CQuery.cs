using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds the SQL queries of the tables.
/// </summary>
public static class CQuery
{
}
