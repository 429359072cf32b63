/// <summary>
/// Request keys the main lobby sends through NetworkInstance; each key is registered with the
/// packet handler that serves it.
/// </summary>
public partial class Protocol
{
	public static class Cmd
	{
		public const string E_REQ_ATTENDANCE_TABLE			= "E_REQ_ATTENDANCE_TABLE";
		public const string E_REQ_BUILDINGSTATE_MAINLOBBY	= "E_REQ_BUILDINGSTATE_MAINLOBBY";
		public const string E_REQ_SHOP_BUY_EVENT_TYPE_LIST	= "E_REQ_SHOP_BUY_EVENT_TYPE_LIST";
		public const string E_REQ_HERO_BUILD_INFO			= "E_REQ_HERO_BUILD_INFO";
		public const string E_REQ_ACHIEVEMENT_LIST			= "E_REQ_ACHIEVEMENT_LIST";
		public const string E_REQ_REP_SET					= "E_REQ_REP_SET";
	}
}
