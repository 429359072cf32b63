/// <summary>
/// Colours of the request logs.
/// </summary>
public static class LogColor
{
	public const string sendPacket = "cyan";
}
