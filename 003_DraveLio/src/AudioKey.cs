/// <summary>
/// Sound keys of the background music.
/// </summary>
public static class AudioKey
{
	public const string pvp_normal = "pvp_normal";
}
