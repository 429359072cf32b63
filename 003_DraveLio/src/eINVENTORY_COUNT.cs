namespace COMMONTYPE
{
	/// <summary>
	/// The free inventory slots a stage needs before it starts: a stage drops one item, a
	/// soul armor on a boss stage or a piece of equipment on the others.
	/// </summary>
	public enum eINVENTORY_COUNT : int
	{
		EQUIP = 1,
		SOUL_ARMOR = 1,
	}
}
