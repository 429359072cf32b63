namespace Common
{
	/// <summary>
	/// Path prefixes of the resources and the names given to loaded objects. Resource keys are
	/// already full paths, so RESOURCE adds nothing.
	/// </summary>
	public static class Path
	{
		public const string RESOURCE = "";
		public const string RESOURCE_FX = "FX";
		public const string RESOURCE_PREFAB = "Prefab";
	}
}
