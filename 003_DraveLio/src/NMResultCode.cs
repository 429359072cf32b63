// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
/// <summary>
/// Kinds of SDK results that belong to no request type.
/// </summary>
public static class NMResultCode
{
	public const int NONE = 0;
}
