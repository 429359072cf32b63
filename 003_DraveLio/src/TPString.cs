namespace Constants
{
	/// <summary>
	/// String values the data classes reset their text fields to.
	/// </summary>
	public static class TPString
	{
		public const string Empty = "";
	}
}
