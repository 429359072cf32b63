/// <summary>
/// Request keys of the item sell popup and the bag: selling a list of items.
/// </summary>
public static class PacketSpec
{
	public const string eRECV_ITEM_SELL_V110	= "eRECV_ITEM_SELL_V110";
}
