/// <summary>
/// Reply values and popup keys of PacketOrdealSea. Values the code does not fix carry their own name.
/// </summary>
public static class STRING_CONFIG
{
	public const string CONFIRM = "CONFIRM";
	public const string ORDEAL_SUCCESS = "ORDEAL_SUCCESS";
}
