/// <summary>
/// Names the login flow uses: the requests it sends (as the network layer routes them), its
/// scenes, analytics names, preference keys and string keys.
/// </summary>
public static class DefineBase
{
	// Requests of the login flow.
	public const string SENDTYPE_LOGIN = PacketBase.ePACKET_API.PACKET_API_ACCOUNT_SIGNIN;
	public const string SENDTYPE_BUILD = PacketBase.ePACKET_API.PACKET_API_INIT;
	// The names the handlers apply the server time, account and arena replies under.
	public const string SENDTYPE_REQ_GAMETIME = PacketBase.ePACKET_API.PACKET_API_SYNC_TIME;
	public const string SENDTYPE_REQ_ACCOUNT_INFO = "account/read";
	public const string SENDTYPE_REQ_ACCOUNTHAVE = "game/account/have";
	public const string SENDTYPE_REQ_RAID_INFO = "game/raid/info";
	// The name PacketAccountInfo applies the attendance reply under.
	public const string SENDTYPE_REQ_ATTENDANCE = "account/attendance/read";
	public const string SENDTYPE_REQ_ARENA_LIST = NetPacket.REQ_ARENA_INFO;

	/// <summary>
	/// The list requests, by GETTYPE, under the names their handlers apply the replies under.
	/// </summary>
	public static readonly string[] COMMAND_GETLIST = {
		"game/achievement/list",
		"account/event/read",
		H.Ⲯʳ,
		"game/guild/info",
	};

	/// <summary>
	/// The main scene loaded after login.
	/// </summary>
	public const string EXLOAD_MAIN = SceneInfo.IN_GAME_MAIN;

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
