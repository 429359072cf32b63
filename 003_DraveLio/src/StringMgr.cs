/// <summary>
/// Text by key: the localised strings that StringsManager loads.
/// </summary>
public class StringMgr
{
	private static StringMgr s_instance;

	public static StringMgr Instance
	{
		get
		{
			if (s_instance == null)
				s_instance = new StringMgr();
			return s_instance;
		}
	}

	public string GetText(string _strKey)
	{
		return StringsManager.getInstance().getStrings(_strKey);
	}
}
