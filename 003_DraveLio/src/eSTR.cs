/// <summary>
/// String table keys of the crafting result's buttons.
/// </summary>
public static class eSTR
{
	public const string STR_BTN_PRODUCE_OK		= "STR_BTN_PRODUCE_OK";
	public const string STR_BTN_PRODUCE_DETAIL	= "STR_BTN_PRODUCE_DETAIL";
}
