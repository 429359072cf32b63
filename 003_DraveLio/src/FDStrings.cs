/// <summary>
/// Resolves a message key of the game server's table into its text through the string tables.
/// </summary>
public static class FDStrings
{
	public static string Get(string _strKey)
	{
		return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_strKey);
	}
}
