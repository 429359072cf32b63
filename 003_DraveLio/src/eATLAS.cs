/// <summary>
/// Keys of the UI atlases that StringsManager.getAtlasName resolves to an atlas path.
/// </summary>
public static class eATLAS
{
	public const string ATLAS_UI_NORMAL_5	= "ATLAS_UI_NORMAL_5";
}
