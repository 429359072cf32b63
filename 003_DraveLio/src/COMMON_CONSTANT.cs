/// <summary>
/// Constants shared by the intro and the login.
/// </summary>
public static class COMMON_CONSTANT
{
	/// <summary>
	/// Sound key of the intro music.
	/// </summary>
	public const string INTRO_BGM = "INTRO_BGM";
}
