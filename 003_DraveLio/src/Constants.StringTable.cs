namespace Constants
{
	/// <summary>The own string table under the name the world-boss UI uses.</summary>
	public static class StringTable
	{
		public static string c946e30c7549013d032ba06267fd54ac2(int _nIndex)
		{
			return global::StringTable.Get(_nIndex);
		}
	}
}
