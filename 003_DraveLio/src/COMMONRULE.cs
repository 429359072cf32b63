/// <summary>
/// Fixed game rules shared by the table readers. NUM_CRAFTMATERIAL is the number of material
/// columns (MATERIAL1.., MATERIAL1_NUM..) of a craft row; the first commit gives it no value.
/// </summary>
public static class COMMONRULE
{
	public static int NUM_CRAFTMATERIAL;
}
