/// <summary>
/// Request keys of the in-game preloading requests; NetworkInstance routes each key to its packet
/// handler and calls the success / fail delegates set for the same key.
/// </summary>
public static class ResultCommand
{
	public const string STAGE_DATA_LOADING = "STAGE_DATA_LOADING";
	public const string WEEK_RAID_DATA_LOADING = "WEEK_RAID_DATA_LOADING";
	public const string ORDEAL_SEA_PLAY_READY = "ORDEAL_SEA_PLAY_READY";
	public const string INFINITY_TOWER_READY_GAME = "INFINITY_TOWER_READY_GAME";
	public const string DEFENCE_RAID_READY_GAME = "DEFENCE_RAID_READY_GAME";
	public const string ARENA_PLAY_READY = "ARENA_PLAY_READY";
	public const string ARENA_RANKING_READY_GAME = "ARENA_RANKING_READY_GAME";
	/// <summary>Return id (see eReturnMainID) that opens the shop after the battle.</summary>
	public const int REQ_PLAY_SHOP_MAIN = (int)eReturnMainID.SHOP_MAIN;
}
