/// <summary>
/// Values sent with the stat and item logs.
/// </summary>
public static class STAT
{
	/// <summary>
	/// The kind of a polishing: 1 normal, 2 with gold, 3 with cash, 4 restore.
	/// </summary>
	public enum eITEM_POLISHING_OP_TYPE
	{
		NORMAL = 1,
		GOLD = 2,
		CASH = 3,
		RESTORE = 4,
	}
}
