/// <summary>
/// eNORMAL through eDefenceMode are 0 to 5, and eMAX is 6, the number of members before it.
/// </summary>
public enum UI_WIN_LOSE_TYPE
{
	eNORMAL = 0,
	ePVP,
	eRaid,
	eOrdealSea,
	eInfinityTower,
	eDefenceMode,
	eMAX
}
