/// <summary>
/// Packet keys (request paths) of the guild join requests.
/// </summary>
public static class FruitOfGlory
{
	/// <summary>Join request: nickname and guild sequence.</summary>
	public const string NET_REQUEST_GUILD_JOIN = "game/guild/request";

	/// <summary>Join request cancel: guild sequence.</summary>
	public const string NET_REQUEST_GUILD_JOIN_CANCEL = "game/guild/requestcancel";
}
