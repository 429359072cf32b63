/// <summary>
/// The isGet value of an attendance record: GET while today's reward is waiting to be taken,
/// NONE once it has been taken (the attendance screen sets it back to 0).
/// </summary>
public enum eAttendanceGetState
{
	NONE = 0,
	GET = 1,
}
