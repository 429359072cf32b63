/// <summary>
/// Table file and column names of the SkillGroupInfo table, as SkillManager reads it.
/// </summary>
public static class SkillGroupTable
{
	public const string strTable = "SkillGroupInfo";
	public const string key = "UID";
	public const string GroupID = "GroupID";
	public const string SkillGroup = "SkillGroup{0}";
}
