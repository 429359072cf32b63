/// <summary>
/// Epic sword craft counts that reach a new cross (second, fourth, sixth).
/// </summary>
public enum EPICSWORD_CRAFT_COUNT
{
	SEC_CORSS = 2,
	FOURTH_CORSS = 4,
	SIXTH_CORSS = 6,
}
