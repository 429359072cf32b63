/// <summary>
/// UI text by id: each eTEXT id is the key of its text in the localised strings.
/// </summary>
public static class UI_StringTable
{
	public enum eTEXT
	{
		UITEXT_CONFIRM = 0,
	}

	public static string get(eTEXT _eText)
	{
		return StringsManager.getInstance().getStrings(_eText.ToString());
	}
}
