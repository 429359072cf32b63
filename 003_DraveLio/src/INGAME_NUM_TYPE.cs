/// <summary>The image fonts of in-game numbers, in the order InGameLoader loads them.</summary>
public enum INGAME_NUM_TYPE
{
	NUM_CAPABILITY,
	NUM_CAPABILITY_RESULT,
	NUM_HIT,
	NUM_BONUS_GOLD,
	NUM_BONUS_EXP,
	NUM_BONUS_SOCIAL_EXP,
	NUM_BONUS_TOTAL_EXP,
	NUM_RESULT_HP,
	NUM_RESULT_MP,
	NUM_INGAME_GOLD,
}
