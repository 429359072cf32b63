/// <summary>
/// Shop request names (PROTOCOL_) and reply keys (KEY_) of PacketShop.
/// Values the code does not fix carry their own name.
/// </summary>
public static class AppConfig
{
	/// <summary>
	/// Being const, each value is copied into the code that uses it when that code is compiled, so
	/// an edited value reaches another assembly only after that assembly is rebuilt.
	/// </summary>
	public const string KEY_ACCOUNT = "KEY_ACCOUNT";
	public const string KEY_ALREADY_ACQUIRED_SOUL_LIST = "KEY_ALREADY_ACQUIRED_SOUL_LIST";
	public const string KEY_CACULATE_RESULT = "KEY_CACULATE_RESULT";
	public const string KEY_COST_TYPE = "KEY_COST_TYPE";
	public const string KEY_GROWTH_STEP = "KEY_GROWTH_STEP";
	public const string KEY_NEED_CASH = "KEY_NEED_CASH";
	public const string KEY_N_COMMODITY_LIST = "KEY_N_COMMODITY_LIST";
	public const string KEY_N_COMMODITY_UID_LIST = "KEY_N_COMMODITY_UID_LIST";
	public const string KEY_N_HERO_LIST = "KEY_N_HERO_LIST";
	public const string KEY_N_MAIL = "KEY_N_MAIL";
	public const string KEY_RESULT_CODE = "KEY_RESULT_CODE";
	public const string KEY_RESULT_MSG = "KEY_RESULT_MSG";
	public const string KEY_SHOP_SERIAL_BUY_HISTORY_LIST = "KEY_SHOP_SERIAL_BUY_HISTORY_LIST";
	public const string KEY_SHOP_SERIAL_LIST = "KEY_SHOP_SERIAL_LIST";
	public const string KEY_SHOP_SOUL = "KEY_SHOP_SOUL";
	/// <summary>
	/// The value keeps the mixed-case Growth of its name, so it will not equal a fully upper-case
	/// spelling wherever strings are compared exactly.
	/// </summary>
	public const string KEY_SHOP_SOUL_Growth = "KEY_SHOP_SOUL_Growth";
	public const string KEY_SHOP_SOUL_LIST = "KEY_SHOP_SOUL_LIST";
	public const string KEY_SUCCESS = "KEY_SUCCESS";
	public const string KEY_SUMMON_SEQ = "KEY_SUMMON_SEQ";
	public const string KEY_UID = "KEY_UID";
	public const string KEY_USE_SP = "KEY_USE_SP";
	/// <summary>
	/// Request names start here. No PROTOCOL_ value equals any KEY_ value above, so one table can
	/// hold both groups without clashes.
	/// </summary>
	public const string PROTOCOL_SHOP_I_ACCESS = "PROTOCOL_SHOP_I_ACCESS";
	public const string PROTOCOL_SHOP_I_BUY_PRODUCT = "PROTOCOL_SHOP_I_BUY_PRODUCT";
	public const string PROTOCOL_SHOP_I_BUY_RAID = "PROTOCOL_SHOP_I_BUY_RAID";
	public const string PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT = "PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT";
	public const string PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD = "PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD";
	public const string PROTOCOL_SHOP_I_GACHA = "PROTOCOL_SHOP_I_GACHA";
	public const string PROTOCOL_SHOP_I_GACHA_10 = "PROTOCOL_SHOP_I_GACHA_10";
	public const string PROTOCOL_SHOP_I_SOUL_POINT = "PROTOCOL_SHOP_I_SOUL_POINT";
	public const string PROTOCOL_SHOP_I_SOUL_POINT_10 = "PROTOCOL_SHOP_I_SOUL_POINT_10";
	public const string PROTOCOL_SHOP_I_SOUL_POINT_LIST = "PROTOCOL_SHOP_I_SOUL_POINT_LIST";
	public const string PROTOCOL_SHOP_I_SUMMON_HERO = "PROTOCOL_SHOP_I_SUMMON_HERO";
	public const string PROTOCOL_SHOP_I_SUMMON_HERO_10 = "PROTOCOL_SHOP_I_SUMMON_HERO_10";
	/// <summary>
	/// The value keeps the double underscore after PROTOCOL, so only a name written exactly that
	/// way matches it; a single-underscore spelling would not.
	/// </summary>
	public const string PROTOCOL__SECRET_SHOP_I_ACCESS = "PROTOCOL__SECRET_SHOP_I_ACCESS";
}
