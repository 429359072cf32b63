/// <summary>
/// NONE is 0 and is the default value.
/// </summary>
public enum OrdealEventType
{
	NONE = 0,
	PLAY_STAGE,
	UNPLAY_STAGE
}

public enum OrdealEventRewardType
{
	NONE = 0,
	GET_SAIL_POINT,
	LOST_SAIL_POINT,
	GET_GOLD,
	GET_CASH,
	BUFF_ALLY,
	BUFF_ENEMY
}
