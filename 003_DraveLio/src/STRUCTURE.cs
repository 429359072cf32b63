/// <summary>
/// JSON keys of the server's structures, by structure: each key is the name of the field it fills.
/// </summary>
public static class STRUCTURE
{
	/// <summary>
	/// SHOPID and LASTDATE have the same text here and in SHOP_ACTION, so either class's constant
	/// names the same JSON field; REMAINSEC is the only key a summon shop adds.
	/// </summary>
	public static class SHOP_SUMMON
	{
		public const string SHOPID = "shopId";
		public const string LASTDATE = "lastDate";
		public const string REMAINSEC = "remainSec";
	}

	public static class SHOP_ACTION
	{
		public const string SHOPID = "shopId";
		public const string LASTDATE = "lastDate";
	}

	public static class CONSUME_TRANSACTION
	{
		public const string RESULT = "result";
		public const string TRANSACTIONID = "transactionId";
	}

	public static class ARENA_INFO
	{
		/// <summary>
		/// USERSEQ is "userSeq" in ARENA_INFO, ARENA_SCORE and RANKING_HONOR alike, and RATEWIN,
		/// RATELOSE and SUCCESSIVE repeat in RANKING with the same text, so these constants are
		/// interchangeable.
		/// </summary>
		public const string USERSEQ = "userSeq";
		public const string SUCCESSIVE = "successive";
		public const string RATEWIN = "rateWin";
		public const string RATELOSE = "rateLose";
		public const string REWARD = "reward";
	}

	public static class ARENA_SCORE
	{
		public const string SCORE = "score";
		public const string USERSEQ = "userSeq";
	}

	public static class RANK_SEASON
	{
		/// <summary>
		/// STARTDATE and ENDDATE carry the same two keys here, in LIMITSHOP and in CONTINUE_SHOP.
		/// </summary>
		public const string SEASON = "season";
		public const string STARTDATE = "startDate";
		public const string ENDDATE = "endDate";
	}

	public static class RANKING
	{
		public const string SCORE = "score";
		public const string RANK = "rank";
		public const string RANK_RATE = "rankRate";
		public const string RANK_PERCENT = "rankPercent";
		public const string REWARDFLAG = "rewardFlag";
		public const string RATEWIN = "rateWin";
		public const string RATELOSE = "rateLose";
		public const string SUCCESSIVE = "successive";
	}

	public static class RANKING_HONOR
	{
		public const string RANK = "rank";
		public const string USERSEQ = "userSeq";
		public const string GAMEDB = "gameDb";
		public const string SCORE = "score";
	}

	public static class LIMITSHOP
	{
		/// <summary>
		/// Each key is the server's field name letter for letter, so case matters: LISTITEMCODE and
		/// LISTCOSTCOUNT here, and BUNDLELIST in CONTINUE_SHOP, are all lower case, unlike the
		/// camel-case keys of the other structures.
		/// </summary>
		public const string SEQUENCE = "sequence";
		public const string LISTITEMCODE = "listitemcode";
		public const string LISTCOSTTYPE = "tmInfo";
		public const string LISTCOSTCOUNT = "listcostcount";
		public const string STARTDATE = "startDate";
		public const string ENDDATE = "endDate";
	}

	public static class LIMIT_USER_DATA
	{
		public const string SEQUENCE = "sequence";
		public const string ITEM = "item";
		public const string REGDATE = "regDate";
	}

	public static class CONTINUE_SHOP
	{
		public const string SEQUENCE = "sequence";
		public const string TYPE = "type";
		public const string STARTDATE = "startDate";
		public const string ENDDATE = "endDate";
		public const string BUNDLELIST = "bundlelist";
	}

}
