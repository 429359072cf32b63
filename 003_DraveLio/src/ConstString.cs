/// <summary>
/// Fixed strings of the achievement screens and packets: the scene in which the completion
/// notice is held back, the keys of one entry of the achievement increase packet, the reward
/// icon sprite names (the same "icon_reward_{type}" names Common.Util.SetRewardTypeAtlasImg
/// uses) and the popup and talk texts. The texts have no value in the first commit and stay so.
/// </summary>
public static class ConstString
{
	public const string DUNGEON_SCENE_NAME = Common.Define.INGAME_SCENE_NAME;

	// One entry of the increase packet, named after the fields of Achieve.
	public const string PACKET_KEY_ACHIEVE_UID = "achieveId";
	public const string PACKET_KEY_ACHIEVE_CURRENT_COUNT = "myConditionCount";
	public const string PACKET_KEY_ACHIEVE_INCREASE_COUNT = "increaseCount";

	public const string REWARD_ICON_UNKNOWN = "icon_reward_unknown";
	public const string REWARD_ICON_NONE = "icon_reward_none";
	public const string REWARD_ICON_GOLD = "icon_reward_gold";
	public const string REWARD_ICON_CASH = "icon_reward_cash";
	public const string REWARD_ICON_ACTION = "icon_reward_action";
	public const string REWARD_ICON_BATTLE = "icon_reward_battle";
	public const string REWARD_ICON_DUNGEON = "icon_reward_dungeon";
	public const string REWARD_ICON_COMMUNITY = "icon_reward_community";
	public const string REWARD_ICON_SUMMON_TICKET = "icon_reward_summon_ticket";

	public static string ACHIEVE_POPUP_BUTTON_TEXT;
	public static string ACHIEVE_REWARD_CASH_OVER_MESSAGE;
	public static string ACHIEVE_REWARD_FAIL_MESSAGE;
	public static string ACHIEVE_LINK_TALK_KEY;
	public static string ACHIEVE_LINK_NPC_NAME_KEY;
	public static string RESPONSE_TIMEOUT_MESSAGE;
}
