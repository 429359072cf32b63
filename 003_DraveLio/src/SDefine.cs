/// <summary>
/// Shared string values.
/// </summary>
public static class SDefine
{
	public const string EMPTY = "";
}
