/// <summary>
/// Packet keys of the enchant screen, under the item packet's request names.
/// </summary>
public static class PACKETHEADER
{
	/// <summary>Enchant: target sequence and the list of material sequences.</summary>
	public static readonly string GS_ITEM_ITEM_ENCHANT_REQ = PacketItem.C2S_ITEM_ENCHANT_REQ;

	/// <summary>Upgrade: target sequence and the cost type.</summary>
	public static readonly string GS_ITEM_ITEM_UPGRADE_REQ = PacketItem.C2S_ITEM_SUPER_LEVELUP_REQ;
}
