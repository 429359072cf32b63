/// <summary>
/// Daily mission sub types of the item counters.
/// </summary>
public enum DAILY_MISSION_TYPE
{
	DMT_COUNT_CRAFT_EPICSWORD = 1,
	DMT_COUNT_ENCHANT_EQUIP,
	DMT_COUNT_LEVELUP_EPICSWORD,
	DMT_COUNT_LEVELUP_EQUIP,
	DMT_COUNT_LEVELUP_SKILLARMOR,
}
