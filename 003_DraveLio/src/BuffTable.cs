/// <summary>
/// Table file and column names of the BuffInfo table, as SkillManager reads it.
/// </summary>
public static class BuffTable
{
	public const string strTable = "BuffInfo";
	/// <summary>
	/// Key column of each row.
	/// </summary>
	public const string key = "UID";
	public const string BodyEff = "BodyEff";
	public const string BuffTick = "BuffTick";
	public const string BuffTickFactor = "BuffTickFactor";
	/// <summary>
	/// Format pattern rather than a plain column name: string.Format fills {0}, so 1 gives
	/// "BuffType1"; BuffValue and BuffValueFactor below work the same way.
	/// </summary>
	public const string BuffType = "BuffType{0}";
	public const string BuffValue = "BuffValue{0}";
	public const string BuffValueFactor = "BuffValueFactor{0}";
	public const string DurationTime = "DurationTime";
	public const string DurationTimeFactor = "DurationTimeFactor";
	public const string Icon = "Icon";
	public const string TickValue = "TickValue";
	public const string TickValueFactor = "TickValueFactor";
	public const string Token = "Token";
	public const string Type = "Type";
}
