/// <summary>
/// Keys of the sound effects played when a crafted item is revealed, by grade.
/// </summary>
public static class E_AROUSE_SFX
{
	public const string E_SFX_PRODUCT_ITEM_GRADE_01	= "E_SFX_PRODUCT_ITEM_GRADE_01";
}
