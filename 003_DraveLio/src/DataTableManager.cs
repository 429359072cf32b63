/// <summary>
/// Names given to screen parts loaded from the data bundles.
/// </summary>
public static class DataTableManager
{
	public const string strUI_ELITE_BTNS = "UIEliteBtns";
}
