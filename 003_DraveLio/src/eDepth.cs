/// <summary>
/// Depth layers of the lobby screen parts, in drawing order.
/// </summary>
public enum eDepth : int
{
	CHARACTER,
	ITEM_TOOLTIP,
}
