namespace COMMONTYPE
{
	/// <summary>
	/// Where a counted action took place; All counts it everywhere.
	/// </summary>
	public enum ePLACE : int
	{
		All = 0,
	}
}
