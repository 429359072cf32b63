/// <summary>
/// The background music slots of a stage's intro row: lobby, common battle and boss battle. MAX
/// is the number of slots.
/// </summary>
public enum STAGE_BGM_TYPE
{
	LOBBY = 0,
	COMMON_BATTLE,
	BOSS_BATTLE,
	MAX,
}
