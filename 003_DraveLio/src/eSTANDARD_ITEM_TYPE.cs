namespace COMMONTYPE
{
	/// <summary>
	/// Item kinds outside the item table's (ITEMTYPE.eBASE): they are numbered from its MAX on.
	/// </summary>
	public enum eSTANDARD_ITEM_TYPE : int
	{
		ITEM_TYPE_SKILLBOOK = ITEMTYPE.eBASE.MAX,
	}
}
