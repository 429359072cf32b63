/// <summary>
/// String table keys of the ranking season reward popup.
/// </summary>
public static class STRING_CACHE
{
	public const string POPUP_RANKING_SEASON_REWARD_TOP		= "POPUP_RANKING_SEASON_REWARD_TOP";
	public const string POPUP_RANKING_SEASON_REWARD_PERCENT	= "POPUP_RANKING_SEASON_REWARD_PERCENT";
	public const string POPUP_RANKING_SEASON_REWARD_MY_RANK	= "POPUP_RANKING_SEASON_REWARD_MY_RANK";
}
