/// <summary>
/// Result codes of the battle replies: 0 is success, as in every other reply.
/// </summary>
public static class ProtocolError
{
	public const string SUCCESS = "0";
}
