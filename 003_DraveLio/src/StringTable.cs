using System.Collections.Generic;

/// <summary>
/// The game's hidden strings, looked up by number in the table the host loads into
/// App.StaticHolders.StringTableStore; a number the table lacks gives an empty string. Also the
/// column names of the guide-quest table and its two socket commands.
/// </summary>
public static class StringTable
{
	public static string Get(int _nKey)
	{
		Dictionary<int, string> dic = App.StaticHolders.StringTableStore.StringTable;
		string strValue;
		if (dic != null && dic.TryGetValue(_nKey, out strValue))
			return strValue;
		return string.Empty;
	}

	public static string GetString(int _nKey)
	{
		return Get(_nKey);
	}

	public static string c946e30c7549013d032ba06267fd54ac2(int _nKey)
	{
		return Get(_nKey);
	}

	// Guide-quest table.
	public const string ACHIEVEMENT_GUIDE = "ACHIEVEMENT_GUIDE";
	public const string ID = "ID";
	public const string TYPE = "TYPE";
	public const string NAME = "NAME";
	public const string CONTENTS_TYPE = "CONTENTS_TYPE";
	public const string CONDITION_TYPE = "CONDITION_TYPE";
	public const string ACTION_TYPE = "ACTION_TYPE";
	public const string GRADE_TYPE = "GRADE_TYPE";
	public const string MOVE_TYPE = "MOVE_TYPE";
	public const string POPUP_ACTIVE_TYPE = "POPUP_ACTIVE_TYPE";
	public const string VALUE_1 = "VALUE_1";
	public const string VALUE_2 = "VALUE_2";
	public const string PREV_ACHIEVE_UID = "PREV_ACHIEVE_UID";
	public const string NEXT_ACHIEVE_UID = "NEXT_ACHIEVE_UID";
	public const string REWARD_TYPE = "REWARD_TYPE";
	public const string REWARD_CODE = "REWARD_CODE";
	public const string REWARD_COUNT = "REWARD_COUNT";
	public const string CONTENT_SUMMARY = "CONTENT_SUMMARY";
	public const string CONTENT_STORY = "CONTENT_STORY";

	// Guide-quest commands (the names the network layer routes).
	public const string SOCKET_COMMAND_ACHIEVE_GUIDE_QUEST_UPDATE = NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE;
	public const string SOCKET_COMMAND_ACHIEVE_GUIDE_REWARD_RECEIVE = NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD;

	/// <summary>
	/// Sound key of the guide voice.
	/// </summary>
	public const string SE_VOICE = "SE_VOICE";
}
