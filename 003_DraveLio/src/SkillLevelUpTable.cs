/// <summary>
/// Table file and column names of the SkillLevelUpInfo table, as SkillManager reads it.
/// </summary>
public static class SkillLevelUpTable
{
	public const string strTable = "SkillLevelUpInfo";
	public const string key = "UID";
	public const string Cost = "Cost";
	public const string CostType = "CostType";
	public const string Level = "Level";
	public const string MAmount = "MAmount{0}";
	public const string MType = "MType{0}";
	public const string TargetUID = "TargetUID";
}
