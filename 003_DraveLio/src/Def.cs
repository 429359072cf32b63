/// <summary>
/// Shared strings: an empty string and the colours of the loading logs.
/// </summary>
public static class Def
{
	public const string NONE_STRING = "";
	public const string colorLoading = "cyan";
	public const string colorWhiteRed = "red";
}
