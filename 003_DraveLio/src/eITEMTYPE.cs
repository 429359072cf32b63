namespace COMMONTYPE
{
	/// <summary>
	/// Item kinds as stored in Item.type, with the item table's numbers (ITEMTYPE.eBASE).
	/// </summary>
	public enum eITEMTYPE : int
	{
		EQUIPMENT = ITEMTYPE.eBASE.EQUIPMENT,
		JEWEL = ITEMTYPE.eBASE.JEWELRY,
		GEM = ITEMTYPE.eBASE.GEMSTONE,
	}
}
