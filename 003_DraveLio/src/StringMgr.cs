/// <summary>
/// Text by key: the localised strings that StringsManager loads.
/// </summary>
public class StringMgr
{
	public static readonly StringMgr Instance = new StringMgr();

	public string GetText(string _strKey)
	{
		return StringsManager.getInstance().getStrings(_strKey);
	}
}
