/// <summary>
/// Names the login flow uses: the requests it sends (as the network layer routes them), its
/// scenes, analytics names, preference keys and string keys.
/// </summary>
public static class DefineBase
{
	// Requests of the login flow.
	public const string SENDTYPE_LOGIN = "game/login/session";
	public const string SENDTYPE_BUILD = "game/login/account";
	public const string SENDTYPE_REQ_GAMETIME = "SERVER_TIME_PACKET";
	public const string SENDTYPE_REQ_ACCOUNT_INFO = "game/account/info";
	public const string SENDTYPE_REQ_ACCOUNTHAVE = "game/account/have";
	public const string SENDTYPE_REQ_RAID_INFO = "game/raid/info";
	public const string SENDTYPE_REQ_ATTENDANCE = "game/account/attendance/read";
	public const string SENDTYPE_REQ_ARENA_LIST = "game/arena/open";

	/// <summary>
	/// The list requests, by GETTYPE.
	/// </summary>
	public static readonly string[] COMMAND_GETLIST = {
		"game/achievement/list",
		"game/event/list",
		"game/book/list",
		"game/guild/info",
	};

	/// <summary>
	/// The main scene loaded after login.
	/// </summary>
	public const string EXLOAD_MAIN = "04_Scenes";

	public const string SCREENSTRING_BATTLE = "Battle";
	public const string EVENTSTRING_TUTORIAL = "Tutorial";

	/// <summary>
	/// Preference key: set when the device has signed in with more than one id.
	/// </summary>
	public const string PREFS_MULTIPLEIDS = "PREFS_MULTIPLEIDS";

	/// <summary>
	/// String keys of the login popups; FAIL_SESSION takes the error code.
	/// </summary>
	public static class GameStr
	{
		public const string ERROR = "ERROR";
		public const string FAIL_SESSION = "FAIL_SESSION_{0}";
		public const string REBOOT = "REBOOT";
		public const string SKIP = "SKIP";
		public const string UPDATE = "UPDATE";
	}
}
