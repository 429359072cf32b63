/// <summary>
/// Hero house request names of PacketHeroHouse. Values the code does not fix carry their own name.
/// </summary>
public static class REQ
{
	public const string ON_CHARACTER_TRAINING = "ON_CHARACTER_TRAINING";
	public const string ON_CHARACTER_TRAINING_CANCLE = "ON_CHARACTER_TRAINING_CANCLE";
	public const string ON_CHARACTER_TRAINING_INSTANT_SUCCESS = "ON_CHARACTER_TRAINING_INSTANT_SUCCESS";
	public const string ON_CHARACTER_TRAINING_RESULT = "ON_CHARACTER_TRAINING_RESULT";
	public const string ON_HERO_HOUSE_LIST = "ON_HERO_HOUSE_LIST";
}
