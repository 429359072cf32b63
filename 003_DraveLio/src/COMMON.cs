/// <summary>
/// Hero house request and reply keys of PacketHeroHouse. Values the code does not fix carry their own name.
/// </summary>
public static class COMMON
{
	public const string KEY_CHARACTER_IDX = "KEY_CHARACTER_IDX";
	public const string KEY_DEFAULT_NULL = "KEY_DEFAULT_NULL";
	public const string KEY_HERO_HOUSE_IDX = "KEY_HERO_HOUSE_IDX";
	public const string KEY_RESULT_CODE = "KEY_RESULT_CODE";
	public const string KEY_RESULT_DESC = "KEY_RESULT_DESC";
}
