/// <summary>
/// Names, Strings keys and log texts of the team skill direction (TeamSkillDirectionMachine).
/// Values the code does not fix carry their own name; NO_OPERATION names no handler, so an event
/// set to it does nothing.
/// </summary>
public partial class Protocol
{
	// Event / object names
	public const string NO_OPERATION = "NO_OPERATION";
	public const string GRAPHIC_OBJECT_NAME = "GRAPHIC_OBJECT_NAME";
	public const string DIRECTION_CUTSCENE_POS_GROUP = "DIRECTION_CUTSCENE_POS_GROUP";

	// Strings keys of the tooltip
	public const string ENABLE_TEAM_SKILL = "ENABLE_TEAM_SKILL";
	public const string NO_DECK_TEAM_SKILL = "NO_DECK_TEAM_SKILL";
	public const string TS_PICK_NOT_HERO = "TS_PICK_NOT_HERO";
	public const string NO_TEAM_SKILL_PVP = "NO_TEAM_SKILL_PVP";
	public const string WEEK_RAID_CANNOT_USE_SKILL = "WEEK_RAID_CANNOT_USE_SKILL";

	// Log texts and their colours (Debug.ColorLog)
	public const string CUTSCENE_TEXT_POS_NULL_ERROR = "CUTSCENE_TEXT_POS_NULL_ERROR";
	public const string FORCE_EDIT_STAGECLEAR_COL_1 = "FORCE_EDIT_STAGECLEAR_COL_1";
	public const string DEFAULT_COLOR = "white";
	public const string RED_COLOR = "red";
}
