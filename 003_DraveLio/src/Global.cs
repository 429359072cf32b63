using System.Collections.Generic;

/// <summary>
/// Values shared across the game: the root path, the idle animation of player characters, the
/// invited players, and the names of the news/log/ranking web API (whose address is
/// Settings.FENRETO_API_URL).
/// </summary>
public static class Global
{
	public const string GLOBAL_ROOT_PATH = "";
	public const string PC_IdleAnim = "Idle_001";

	public static Dictionary<string, InvitedPid> m_dicInvitedPIds = new Dictionary<string, InvitedPid>();

	public const string strTrue = "true";
	public const string strFalse = "false";

	/// <summary>
	/// Address of the web API (set by the host through Settings).
	/// </summary>
	public static string strFenreToNewsURL { get { return Settings.FENRETO_API_URL; } }
	public const string strFenretoAPIDev = "dev/";
	// The path segment the log requests leave out of the address; the code does not fix its value, so it carries
	// its own name ("//" stripped the scheme's slashes from every log address).
	public const string strFenretoAPISPR = "strFenretoAPISPR";
	public const string strFenreToNewsProcess = "FenreToNewsProcess";

	// Request paths.
	public const string strFenretoLogAPIPathByJDBC = "log/jdbc";
	public const string strFenretoLogAPIPathByRARA = "log/rara";
	public const string strFenretoLogAPIPathByRealATT = "log/realatt";
	public const string strFenretoRankingAPIPathByRank = "ranking/rank";
	public const string strFenretoRankingAPIPathByRankWeek = "ranking/rank/week";
	public const string strFenretoRankingAPIPathByRankMon = "ranking/rank/month";
	public const string strFenretoRankingAPIPathByMyRank = "ranking/myrank";
	public const string strFenretoRankingAPIPathByMyRankWeek = "ranking/myrank/week";
	public const string strFenretoRankingAPIPathByMyRankMon = "ranking/myrank/month";

	// Request and answer keys.
	public const string strFenretoAPIKeyCountryCode = "countryCode";
	public const string strFenretoAPIValueCountryCodeAD = "AD";
	public const string strFenretoAPIKeyLogID = "logId";
	public const string strFenretoAPIKeyDetailLogID = "detailLogId";
	public const string strFenretoAPIKeyLogIDBig = "logIdBig";
	public const string strFenretoAPIKeyLogIDSmall = "logIdSmall";
	public const string strFenretoAPIKeyJDBCJson = "jdbcJson";
	public const string strFenretoAPIKeyGameCode = "gameCode";
	public const string strFenretoAPIValueGameCode = "";
	public const string strFenretoAPIKeyIsBadge = "isBadge";
	public const string strFenretoAPIKeyContentsInfo = "contentsInfo";
	public const string strFenretoAPIKeyNickname = "nickname";
	public const string strFenretoAPKTKeyMyID = "myId";
	public const string strFenretoAPKTKeyYourID = "yourId";
	public const string strFenretoAPKTKeyATTType = "attType";
	public const string strFenretoLogCode = "code";
	public const string strFenretoLogMsg = "msg";
	public const string strFenretoRankingKeyErrCode = "errCode";
}
