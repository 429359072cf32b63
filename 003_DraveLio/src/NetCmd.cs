/// <summary>
/// Achievement guide request names (CMD_STR_) and reply keys (KEY_) of PacketAchieveGuide.
/// Values the code does not fix carry their own name.
/// </summary>
public static class NetCmd
{
	public const string CMD_STR_ACHIEVE_GUIDE_LIST = "CMD_STR_ACHIEVE_GUIDE_LIST";
	public const string CMD_STR_ACHIEVE_GUIDE_REWARD = "CMD_STR_ACHIEVE_GUIDE_REWARD";
	public const string CMD_STR_ACHIEVE_GUIDE_UPDATE = "CMD_STR_ACHIEVE_GUIDE_UPDATE";
	public const string EMPTY_STRING = "";
	public const string KEY_ACCOUNT = "KEY_ACCOUNT";
	public const string KEY_ACHIEVE_GUIDE_CODE = "KEY_ACHIEVE_GUIDE_CODE";
	public const string KEY_ACHIEVE_GUIDE_GROUPTYPE = "KEY_ACHIEVE_GUIDE_GROUPTYPE";
	public const string KEY_ACHIEVE_GUIDE_INDEX = "KEY_ACHIEVE_GUIDE_INDEX";
	public const string KEY_ACHIEVE_GUIDE_INFO = "KEY_ACHIEVE_GUIDE_INFO";
	public const string KEY_ACHIEVE_GUIDE_LIST = "KEY_ACHIEVE_GUIDE_LIST";
	public const string KEY_ACHIEVE_GUIDE_SMALLID = "KEY_ACHIEVE_GUIDE_SMALLID";
	public const string KEY_ACHIEVE_GUIDE_TYPE = "KEY_ACHIEVE_GUIDE_TYPE";
	public const string KEY_ERROR_CODE = "KEY_ERROR_CODE";
	public const string KEY_ERROR_MESSAGE = "KEY_ERROR_MESSAGE";
	public const string KEY_ITEM = "KEY_ITEM";
	public const string KEY_TYPE = "KEY_TYPE";
}
