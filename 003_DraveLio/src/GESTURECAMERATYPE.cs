/// <summary>
/// Reward kinds of the dungeon replies; ITEM is an equipment item (ITEMTYPE.eBASE.EQUIPMENT).
/// </summary>
public enum GESTURECAMERATYPE : int
{
	ITEM = ITEMTYPE.eBASE.EQUIPMENT,
}
