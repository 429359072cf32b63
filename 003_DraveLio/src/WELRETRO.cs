/// <summary>
/// Language keys of the item replies. Values the code does not fix carry their own name.
/// </summary>
public static class WELRETRO
{
	public const string LANG_COMN_0001 = "LANG_COMN_0001";
}
