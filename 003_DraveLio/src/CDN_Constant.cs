/// <summary>
/// String keys of the texts the CDN download shows.
/// </summary>
public static class CDN_Constant
{
	public const string DATA_DOWN_ERROR_TITLE = "DATA_DOWN_ERROR_TITLE";
	public const string DATA_DOWN_ERROR_TEXT = "DATA_DOWN_ERROR_TEXT";
}
