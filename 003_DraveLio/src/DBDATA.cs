/// <summary>
/// Table and column names of the achievement table that AchievementManager reads.
/// </summary>
public static class DBDATA
{
	/// <summary>
	/// Each value here is matched as text against the data's own table and column names, so
	/// renaming a constant's value must be matched in the data.
	/// </summary>
	public const string TABLE_NAME_ACHIEVE = "Achievement";
	/// <summary>
	/// This is the same text as TABLE_FIELD_UID, so the key and the achievement id are one column;
	/// changing one of the two constants alone would point them at different columns.
	/// </summary>
	public const string INDEX_NAME_ACHIEVE = "Achieve_ID";

	public const string TABLE_FIELD_UID = "Achieve_ID";
	public const string TABLE_FIELD_ACHIEVE_CATEGORY = "Achieve_Category";
	public const string TABLE_FIELD_LIMIT_ACCOUNT_LEVEL = "Limit_Account_Level";
	public const string TABLE_FIELD_PRE_ACHIEVE_UID = "Pre_Achieve_ID";
	public const string TABLE_FIELD_NEXT_ACHIEVE_UID = "Next_Achieve_ID";
	public const string TABLE_FIELD_ACHIEVE_TITLE = "Achieve_Title";
	public const string TABLE_FIELD_ACHIEVE_DESC = "Achieve_Desc";
	public const string TABLE_FIELD_ACHIEVE_CONDITION_DETAIL = "Achieve_Condition_Detail";
	public const string TABLE_FIELD_ACHIEVE_CONDITION_SUB_ID = "Achieve_Condition_Sub_ID";
	public const string TABLE_FIELD_ACHIEVE_CONDITION_VALUE = "Achieve_Condition_Value";
	public const string TABLE_FIELD_COMPLETE_REWARD_TYPE = "Complete_Reward_Type";
	public const string TABLE_FIELD_COMPLETE_REWARD_ID = "Complete_Reward_ID";
	public const string TABLE_FIELD_COMPLETE_REWARD_VALUE = "Complete_Reward_Value";
	public const string TABLE_FIELD_ISENABLE = "IsEnable";
	public const string TABLE_FIELD_ACHIEVE_LINK_TYPE = "Achieve_Link_Type";
	public const string TABLE_FIELD_MARKET_ACHIEVE_ID = "Market_Achieve_ID";
	public const string TABLE_FIELD_ACHIEVE_ATLAS = "Achieve_Atlas";
}
