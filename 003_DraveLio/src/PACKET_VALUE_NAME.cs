/// <summary>
/// Keys of the values in the server's replies, as the structures' Set methods read them. Each
/// key is the field name the reply carries; the fp_ (friend provide) and fr_ (friend recommend)
/// prefixes only keep the names apart here and are not sent.
/// </summary>
public static class PACKET_VALUE_NAME
{
	public const string cn = "cn";
	public const string exp = "exp";
	public const string gameDB = "gameDB";
	public const string character = "character";
	public const string items = "items";

	public const string fp_toCn = "toCn";
	public const string fp_remainSecond = "remainSecond";

	public const string fr_nickName = "nickName";
	public const string fr_representChar = "representChar";

	public const string billingEventId = "billingEventId";
	public const string purchaseEventId = "purchaseEventId";
	public const string pushEventId = "pushEventId";
	public const string shopId = "shopId";
	public const string addPercentage = "addPercentage";
	public const string percentage = "percentage";
	public const string eventType = "eventType";
	public const string startDate = "startDate";
	public const string endDate = "endDate";
	public const string eventIcon = "eventIcon";
	public const string eventTag = "eventTag";
	public const string eventTitle = "eventTitle";
	public const string eventContents = "eventContents";
	public const string isEnable = "isEnable";
	public const string messageTitle = "messageTitle";
	public const string messageContents = "messageContents";
	public const string rewardItemType = "rewardItemType";
	public const string rewardItemId = "rewardItemId";
	public const string rewardItemCount = "rewardItemCount";
}
