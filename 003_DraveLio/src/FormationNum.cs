/// <summary>
/// Slots of the formation array; MAX is the slot count.
/// </summary>
public enum FormationNum
{
	FORMATION1 = 0,
	FORMATION2,
	FORMATION3,
	FORMATION4,
	MAX,
}
