/// <summary>
/// Fixed layout values of the damage fonts.
/// </summary>
public static class DefineDB
{
	/// <summary>
	/// The depth bands of the damage fonts, one for each eDamageDepthType in its order.
	/// </summary>
	public enum eFONT_PLACE_TYPE
	{
		ONLY_NUMBER,
		ONLY_IMAGEFONT,
		NORMAL_ATTRIBUTE,
		NORMAL_DAMAGE,
		CRITICAL_DAMAGE,
		SUPERIOR_ATTRIBUTE,
		HEAL,
		MAX,
	}
}
