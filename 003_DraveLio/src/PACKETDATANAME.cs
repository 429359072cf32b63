/// <summary>
/// Ordeal sea request and reply keys of PacketOrdealSea. Values the code does not fix carry their own name.
/// </summary>
public static class PACKETDATANAME
{
	public const string ACCOUNT = "ACCOUNT";
	public const string CASH = "CASH";
	public const string COUNT = "COUNT";
	public const string DATA = "DATA";
	public const string HEROITEMLIST = "HEROITEMLIST";
	public const string HEROLIST = "HEROLIST";
	public const string ORDEAL_MODE = "ORDEAL_MODE";
	public const string ORDEAL_REWARD_UID = "ORDEAL_REWARD_UID";
	public const string ORDEAL_SAIL_POINT = "ORDEAL_SAIL_POINT";
	public const string ORDEAL_SHIP = "ORDEAL_SHIP";
	public const string ORDEAL_SPECIAL = "ORDEAL_SPECIAL";
	public const string REWARD_UID = "REWARD_UID";
	public const string SAIL_POINT = "SAIL_POINT";
	public const string SAIL_REMAIN_SEC = "SAIL_REMAIN_SEC";
	public const string SHIP_ID = "SHIP_ID";
	public const string SPECIAL_REWARD_UID = "SPECIAL_REWARD_UID";
}
