/// <summary>
/// Kinds of billing verification sent with REQUEST_IAP_VERIFY_INFO.
/// </summary>
public static class BillingVerifyType
{
	/// <summary>A purchase just made.</summary>
	public const string BILLING_VERIFY_PURCHSE = "PURCHASE";
	/// <summary>Purchases left unfinished earlier.</summary>
	public const string BILLING_VERIFY_REMAIN = "REMAIN";
}
