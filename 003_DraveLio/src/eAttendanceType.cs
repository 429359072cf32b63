/// <summary>
/// The values are explicit, NONE 0 to EVENT 4, so NONE is the default.
/// </summary>
public enum eAttendanceType
{
	NONE = 0,
	COMMON = 1,
	RETURN = 2,
	PACKAGE = 3,
	EVENT = 4,
}
