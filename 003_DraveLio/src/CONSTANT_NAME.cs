/// <summary>
/// Keys of the CDN's version list: the data files and the asset bundles.
/// </summary>
public static class CONSTANT_NAME
{
	public const string DATA_INFO = "DATA_INFO";
	public const string BUNDLE_INFO = "BUNDLE_INFO";
}
