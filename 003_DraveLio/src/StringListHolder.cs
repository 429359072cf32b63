using System.Collections.Generic;

/// <summary>
/// A shared list of strings handed to callers that need one (empty unless filled).
/// </summary>
public static class StringListHolder
{
	public static List<string> Items = new List<string>();
}
