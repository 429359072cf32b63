/// <summary>
/// The bag a bag expansion ticket enlarges; the values follow UIInventoryItemList.eItemListType, so
/// a full bag's list type converts to its ticket.
/// </summary>
public enum eEXPAND_BAG_TICKET
{
	EQUIPMENT	= 0,
	SOUL_ARMOR	= 1,
}
