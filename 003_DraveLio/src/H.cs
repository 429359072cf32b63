/// <summary>
/// Hidden strings of PacketBook. They are not decoded: each carries its own name.
/// </summary>
public static class H
{
	public const string бʷ = "бʷ";
	public const string บ = "บ";
	public const string Ⲯʬ = "Ⲯʬ";
	public const string Ⲯʲ = "Ⲯʲ";
	public const string Ⲯʳ = "Ⲯʳ";
	public const string Ⲯʷ = "Ⲯʷ";
	public const string Ⲯʸ = "Ⲯʸ";
	public const string ⲯʭ = "ⲯʭ";
	public const string ⲯʲ = "ⲯʲ";
	public const string ⲯʳ = "ⲯʳ";
}
