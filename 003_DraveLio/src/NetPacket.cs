/// <summary>
/// Arena request names (REQ_ARENA_), request keys (REQ_PARAM_) and reply keys (RESPONE_PARAM_) of
/// PacketArena. The request names the arena screens send are the keys they pass to
/// NetworkInstance.sendPacket; the others carry their own name.
/// </summary>
public static class NetPacket
{
	/// <summary>
	/// REQ_ARENA_INFO and REQ_ARENA_RANK_END hold their own names. The other REQ_ARENA_ values
	/// differ from their constant names, so the constant name can change freely, but a change to
	/// one of those strings changes the request name that goes out.
	/// </summary>
	public const string REQ_ARENA_INFO = "REQ_ARENA_INFO";
	public const string REQ_ARENA_MATCH_LIST = "ArenaPlayerListReq";
	public const string REQ_ARENA_RANK_END = "REQ_ARENA_RANK_END";
	public const string REQ_ARENA_RANK_HONOR = "ArenaHallOfFameListReq";
	public const string REQ_ARENA_RANK_LIST = "ArenaRankingListReq";
	public const string REQ_ARENA_RANK_REWARD_LIST = "ArenaSasonRewardReq";
	public const string REQ_ARENA_RANK_START = "SrReqArenaRankBattle";
	/// <summary>
	/// Request keys: each value is the constant's own name, and no two of them share a string, so
	/// each key stays distinct within one request.
	/// </summary>
	public const string REQ_PARAM_ENEMY_UIID = "REQ_PARAM_ENEMY_UIID";
	public const string REQ_PARAM_LIST_TYPE = "REQ_PARAM_LIST_TYPE";
	public const string REQ_PARAM_PARTY_IDX = "REQ_PARAM_PARTY_IDX";
	public const string REQ_PARAM_RESULT = "REQ_PARAM_RESULT";
	public const string REQ_PARAM_RUNE_IDX = "REQ_PARAM_RUNE_IDX";
	public const string REQ_PARAM_SEASON_UIID = "REQ_PARAM_SEASON_UIID";
	/// <summary>
	/// Reply keys are read back from arena answers; like the request keys, each holds its own name,
	/// so code that looks a field up must use the same constant.
	/// </summary>
	public const string RESPONE_PARAM_ACCOUNT = "RESPONE_PARAM_ACCOUNT";
	public const string RESPONE_PARAM_ARENA_INFO = "RESPONE_PARAM_ARENA_INFO";
	public const string RESPONE_PARAM_ARENA_SCORE = "RESPONE_PARAM_ARENA_SCORE";
	public const string RESPONE_PARAM_CHAR = "RESPONE_PARAM_CHAR";
	public const string RESPONE_PARAM_ENTER_POSSIBLE_COUNT = "RESPONE_PARAM_ENTER_POSSIBLE_COUNT";
	public const string RESPONE_PARAM_ENTRY = "RESPONE_PARAM_ENTRY";
	public const string RESPONE_PARAM_ITEM = "RESPONE_PARAM_ITEM";
	public const string RESPONE_PARAM_MAIL = "RESPONE_PARAM_MAIL";
	public const string RESPONE_PARAM_MY_RANK = "RESPONE_PARAM_MY_RANK";
	public const string RESPONE_PARAM_RANKING = "RESPONE_PARAM_RANKING";
	public const string RESPONE_PARAM_RANK_HONOR = "RESPONE_PARAM_RANK_HONOR";
	public const string RESPONE_PARAM_RANK_SEASON = "RESPONE_PARAM_RANK_SEASON";
	public const string RESPONE_PARAM_RATE_LOSE = "RESPONE_PARAM_RATE_LOSE";
	public const string RESPONE_PARAM_RATE_WIN = "RESPONE_PARAM_RATE_WIN";
	public const string RESPONE_PARAM_SCORE = "RESPONE_PARAM_SCORE";
	public const string RESPONE_PARAM_SUCCESSIVE_CNT = "RESPONE_PARAM_SUCCESSIVE_CNT";
}
