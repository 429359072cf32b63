/// <summary>
/// Personal town request names and keys of PacketPersonalTown. Values the code does not fix carry their own name.
/// </summary>
public static class PacketDefine
{
	/// <summary>
	/// Town resource requests and their keys.
	/// </summary>
	public static class LODResourceHandler
	{
		public const string BUILDING_ID = "BUILDING_ID";
		public const string LOAD_RESOURCE = "LOAD_RESOURCE";
		public const string LOAD_TOWN = "LOAD_TOWN";
		public const string NIGHTWATCH = "NIGHTWATCH";
	}

	/// <summary>
	/// Status keys of the replies.
	/// </summary>
	public static class eCommon
	{
		public const string ERROR_MSG = "ERROR_MSG";
		public const string RESULT_MSG = "RESULT_MSG";
	}
}
