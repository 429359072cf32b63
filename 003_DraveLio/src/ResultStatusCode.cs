/// <summary>
/// Billing failure codes as string keys.
/// </summary>
public static class ResultStatusCode
{
	/// <summary>
	/// String key of a billing failure's message; {0} is the result code.
	/// </summary>
	public const string ERROR_MESSAGE_KEY = "IAP_ERROR_{0}";
}
