/// <summary>
/// StringsManager table indexes by name, for getStrings(int, string). The achievement titles
/// and descriptions are in the achievement strings.
/// </summary>
public static class ENUM_STRING_TABLE
{
	public static int CLIENTMESSAGESTRING_TABLE { get { return StringsManager.IDX_ACHIEVEMENT; } }
}
