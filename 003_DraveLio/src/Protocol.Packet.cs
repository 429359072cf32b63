/// <summary>
/// Request names and JSON keys of the battle, infinity tower and invite handlers (PacketBattle,
/// PacketInfinityTower, PacketInvite). Values the code does not fix carry their own name; TID is
/// the billing key of the same name.
/// </summary>
public partial class Protocol
{
	// Requests
	public const string ARENA_FREE_JOIN = "ARENA_FREE_JOIN";
	public const string ARENA_OPPONENT_INFO = "ARENA_OPPONENT_INFO";
	public const string ARENA_JOIN = "ARENA_JOIN";

	// Request keys
	public const string TID = DraveLio.IAP.Protocol.TID;
	public const string AUTO_SUPPORT = "AUTO_SUPPORT";
	public const string ARENA = "ARENA";
	public const string INVITE_TARGET = "INVITE_TARGET";
	public const string INVITE_PID_LIST = "INVITE_PID_LIST";
	public const string INFINITY_TOWER_STAGE = "INFINITY_TOWER_STAGE";
	public const string INFINITY_TOWER_DIFFICULTY = "INFINITY_TOWER_DIFFICULTY";
	public const string INFINITY_TOWER_MISSION_ITEM_INDEX = "INFINITY_TOWER_MISSION_ITEM_INDEX";
	public const string INFINITY_TOWER_MISSION_ITEM_COUNT = "INFINITY_TOWER_MISSION_ITEM_COUNT";

	// Reply keys
	public const string ERROR_CODE = "ERROR_CODE";
	public const string ALERT_MSG = "ALERT_MSG";
	public const string RESULT_CODE = "RESULT_CODE";
	public const string ERROR = "ERROR";
	public const string ERROR_MESSAGE = "ERROR_MESSAGE";
	public const string ARENA_FREE_JOIN_COUNT = "ARENA_FREE_JOIN_COUNT";
	public const string USER_PLAYER = "USER_PLAYER";
	public const string CHARACTER_LIST = "CHARACTER_LIST";
	public const string ITEM_LIST = "ITEM_LIST";
	public const string DATA = "DATA";
	public const string ITEM = "ITEM";
	public const string INVITED_PIDS = "INVITED_PIDS";
}
