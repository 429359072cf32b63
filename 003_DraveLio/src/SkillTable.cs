/// <summary>
/// Table file and column names of the SkillInfo table, as SkillManager reads it.
/// </summary>
public static class SkillTable
{
	/// <summary>
	/// The string, not the identifier, names the table file that is read, so a change to this value
	/// points every reader at a different file.
	/// </summary>
	public const string strTable = "SkillInfo";
	/// <summary>
	/// The row key column; the SkillGroupInfo and SkillLevelUpInfo tables also name their key
	/// column "UID".
	/// </summary>
	public const string key = "UID";
	/// <summary>
	/// The columns run in ordinal, case-sensitive order of their names, with capitals before lower
	/// case: "DAType" comes before "DActiveEffDelay", and "IPGauge" before "ImpactEff". Put new
	/// columns at their place in this order so the list stays easy to search.
	/// </summary>
	public const string AbilityDesc = "AbilityDesc";
	public const string ActionValueFactor = "ActionValueFactor";
	public const string ActiveDelay = "ActiveDelay";
	public const string ActiveEff = "ActiveEff";
	public const string ActiveEffDelay = "ActiveEffDelay";
	public const string ApplyCondition = "ApplyCondition";
	public const string ApplySkillLayer = "ApplySkillLayer";
	public const string ApplyTarget = "ApplyTarget";
	public const string ApplyTargetCount = "ApplyTargetCount";
	public const string AutoBot = "AutoBot";
	public const string BarAni = "BarAni";
	public const string BlockSfx = "BlockSfx";
	public const string BuffClearProb = "BuffClearProb";
	public const string BuffClearPropertyFactor = "BuffClearPropertyFactor";
	public const string BuffProb = "BuffProb";
	public const string BuffPropertyFactor = "BuffPropertyFactor";
	public const string BuffUID = "BuffUID";
	public const string CastTime = "CastTime";
	public const string CastTimeFactor = "CastTimeFactor";
	public const string ChargePoint = "ChargePoint";
	public const string ChargePointSkillLevel = "ChargePointSkillLevel";
	public const string CoolTime = "CoolTime";
	public const string CoolTimeFactor = "CoolTimeFactor";
	public const string DAType = "DAType";
	/// <summary>
	/// Each constant's value spells its own name letter for letter, including mixed-case ones such
	/// as this. A new column should keep that match.
	/// </summary>
	public const string DActiveEffDelay = "DActiveEffDelay";
	/// <summary>Values of the Group column.</summary>
	public enum DEF_GROUP
	{
		NORMAL = 0,
		SKILL_COMBO = 1,
	}
	public const string DamageActionType = "DamageActionType";
	public const string DamageActionValue = "DamageActionValue";
	public const string DamageChar = "DamageChar";
	public const string DamageEff = "DamageEff";
	public const string DamageOutValue = "DamageOutValue";
	public const string DamageOutValueFactor = "DamageOutValueFactor";
	public const string DamageTick = "DamageTick";
	public const string DamageTickFactor = "DamageTickFactor";
	public const string DamageType = "DamageType";
	public const string DamageValue = "DamageValue";
	public const string DamageValueFactor = "DamageValueFactor";
	public const string DeBuffClearProb = "DeBuffClearProb";
	public const string DebuffClearPropertyFactor = "DebuffClearPropertyFactor";
	public const string Desc = "Desc";
	public const string EffSfx = "EffSfx";
	public const string Element = "Element";
	public const string EliSkillRequirement = "EliSkillRequirement";
	public const string GlobalCoolTime = "GlobalCoolTime";
	public const string GlobalCoolTimeFactor = "GlobalCoolTimeFactor";
	/// <summary>
	/// Holds a DEF_GROUP value: 0 is NORMAL and 1 is SKILL_COMBO.
	/// </summary>
	public const string Group = "Group";
	public const string IPGauge = "IPGauge";
	public const string ImpactEff = "ImpactEff";
	/// <summary>
	/// The columns with an "M" prefix repeat DamageOutValue, DamageValue and their Factor columns
	/// under the same names plus that prefix.
	/// </summary>
	public const string MDamageOutValue = "MDamageOutValue";
	public const string MDamageOutValueFactor = "MDamageOutValueFactor";
	public const string MDamageValue = "MDamageValue";
	public const string MDamageValueFactor = "MDamageValueFactor";
	public const string MaxLevel = "MaxLevel";
	public const string Name = "Name";
	public const string ProjMoveSpeed = "ProjMoveSpeed";
	public const string ProjMoveSpeedFactor = "ProjMoveSpeedFactor";
	public const string SPType = "SPType";
	public const string SkillLevelUpUID = "SkillLevelUpUID";
	public const string SkillSoundKey = "SkillSoundKey";
	public const string Type = "Type";
	public const string ViewCameraActing = "ViewCameraActing";
	public const string ViewCameraSfx = "ViewCameraSfx";
	/// <summary>
	/// The values are const strings, so they are copied into each caller when it is compiled. Any
	/// assembly that uses a changed value must be rebuilt before it reads the new column.
	/// </summary>
	public const string ViewDuration = "ViewDuration";
}
