/// <summary>
/// Request keys grouped by service: the item service's skill ability level up.
/// </summary>
public static class NetWorkType
{
	public static class PACKET_STYPE
	{
		public static class ITEMSERVICE
		{
			public const string ITEM_SKILL_ABILITY_UP_REQ	= "ITEM_SKILL_ABILITY_UP_REQ";
		}
	}
}
