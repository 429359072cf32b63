/// <summary>
/// Named SkillInfo values. Empty is "no skill": passing it to SetSkillCombo clears the combo.
/// </summary>
public static class SkillInfoHolder
{
	public static readonly SkillInfo Empty = null;
}
