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
	// PacketBook sends a request under the lower-case name and reads its reply under the upper-case
	// one; both name the same request, so each pair holds one value.
	public const string ⲯʲ = Ⲯʲ;
	public const string ⲯʳ = Ⲯʳ;
}
