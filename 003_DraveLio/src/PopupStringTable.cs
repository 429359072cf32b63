/// <summary>
/// Popup texts, named by their popup group and key.
/// </summary>
public static class PopupStringTable
{
	/// <summary>
	/// The string table holds popup texts under their own keys, so the group only names where the
	/// text is used.
	/// </summary>
	public static string GetString(string _strGroup, string _strKey)
	{
		return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_strKey);
	}
}
