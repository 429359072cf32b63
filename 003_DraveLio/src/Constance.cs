/// <summary>
/// Shared resource names of the guild screens.
/// </summary>
public static class Constance
{
	/// <summary>The atlas of the common icons.</summary>
	public const string ATLAS_ICON = "atlas_icon";
}
