/// <summary>
/// Packet keys of the equip screen, under the item packet's request names.
/// </summary>
public static class PacketMgr
{
	/// <summary>Equip: the sequences to put on, the sequences to take off, and the hero.</summary>
	public static readonly string DT17_HEROEQUIP = PacketItem.C2S_ITEM_EQUIP_ON_REQ;
}
