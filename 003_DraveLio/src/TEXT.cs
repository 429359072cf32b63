/// <summary>
/// Texts of the in-game skill buttons, read from the string table by key.
/// </summary>
public static class TEXT
{
	/// <summary>Format of a skill tooltip's title: colour, level, name, colour, max level.</summary>
	public static string TIPSUMMARIIZE
	{
		get { return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TIPSUMMARIIZE"); }
	}
}
