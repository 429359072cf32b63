/// <summary>
/// Reply keys of the hero house replies.
/// </summary>
public static class PktInfoHeroHouse
{
	/// <summary>
	/// The JSON keys, as named.
	/// </summary>
	public static class eInfo
	{
		public const string account = "account";
		public const string character = "character";
		public const string heroHouseInfo = "heroHouseInfo";
		public const string heroHouseList = "heroHouseList";
		public const string rewardType = "rewardType";
		public const string rewardValue = "rewardValue";
	}
}
