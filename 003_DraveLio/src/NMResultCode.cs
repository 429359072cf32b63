/// <summary>
/// Kinds of SDK results that belong to no request type.
/// </summary>
public static class NMResultCode
{
	public const int NONE = 0;
}
