/// <summary>
/// Ordeal sea request names of PacketOrdealSea. Values the code does not fix carry their own name.
/// </summary>
public static class PACKETNAME
{
	public const string BUY_ORDEAL_SEA_SAIL = "BUY_ORDEAL_SEA_SAIL";
	public const string CHANGE_ORDEAL_SEA_SHIP = "CHANGE_ORDEAL_SEA_SHIP";
	public const string OPEN_ORDEAL_DATA = "OPEN_ORDEAL_DATA";
	public const string OPEN_ORDEAL_HERO = "OPEN_ORDEAL_HERO";
	public const string OPEN_ORDEAL_SEA = "OPEN_ORDEAL_SEA";
	public const string ORDEAL_HERO_LIST = "ORDEAL_HERO_LIST";
	public const string ORDEAL_SEA_BOSS_SWEEP = "ORDEAL_SEA_BOSS_SWEEP";
	public const string ORDEAL_SEA_CHANGE_USER = "ORDEAL_SEA_CHANGE_USER";
}
