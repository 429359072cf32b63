/// <summary>
/// Shared values of the UI scripts.
/// </summary>
public static class UNITYg_VALUES
{
	/// <summary>Removes every character that is not a digit, leaving the number in an object name.</summary>
	public const string REGEX_NUMBER_PATTERN	= "[^0-9]";
}
