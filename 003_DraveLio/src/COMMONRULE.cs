/// <summary>
/// Fixed game rules shared by the table readers. NUM_CRAFTMATERIAL is the number of material
/// columns (MATERIAL1.., MATERIAL1_NUM..) of a craft row, as the shipped CRAFT_INFO table has them.
/// </summary>
public static class COMMONRULE
{
	public const int NUM_CRAFTMATERIAL = 5;
}
