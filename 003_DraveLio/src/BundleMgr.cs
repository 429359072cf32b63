/// <summary>
/// Reads texts by their text id from the string table.
/// </summary>
public static class BundleMgr
{
	/// <summary>
	/// The key of a text is its id's name, for example "TEXTID_CHECK".
	/// </summary>
	public static string GetStringWithCode(eTEXTID _eTextID)
	{
		return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_eTextID.ToString());
	}
}
