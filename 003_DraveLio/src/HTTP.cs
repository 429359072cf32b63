/// <summary>
/// Packet keys of the item info popup, under the item packet's request names.
/// </summary>
public static class HTTP
{
	public static class ePROTOCOL
	{
		/// <summary>Polishing restore: the item sequence and the polishing recipe.</summary>
		public static readonly string REQ_INVEN_ITEM_POLISHING = PacketItem.C2S_ITEM_OPTION_RE_RAND_REQ;
	}
}
