namespace Common
{
	/// <summary>
	/// Folder formats of the resources the UI loads, and the default object name and effect folder
	/// of the crafting result.
	/// </summary>
	public static class SystemConst
	{
		/// <summary>Atlas path of a resource key, under the global data folder.</summary>
		public const string SC_PREVIOUS_PATH_OF_ATLASE_IN_RESOURCE_FOLDER		= "Global_data/{0}";
		/// <summary>Prefab path of a resource key, under the graphic object bundle's folder.</summary>
		public const string SC_PREVIOUS_PATH_OF_GRAPHIC_RESOURCE_FOLDER		= "Graphic_Object/{0}";

		/// <summary>Name given to objects loaded from the resources.</summary>
		public const string DEF_RESOURCES_PATH								= "Assets";
		/// <summary>Folder of the effect prefabs in the graphic object bundle.</summary>
		public const string DEF_BUNDLE_RESOURCES_PATH						= "Graphic_Object/Effect/";
	}
}
