/// <summary>
/// The tables of the hero manager. UNKNOWN reads the hero table itself (index 0).
/// </summary>
public enum HEROTYPE : int
{
	UNKNOWN = 0,
}
