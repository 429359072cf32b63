/// <summary>
/// One purchase as sent to the game server for verification (the store's purchase fields as text).
/// </summary>
public class Purchases
{
	public string transactionId = string.Empty;
	public string purchaseData = string.Empty;
	public string signature = string.Empty;
	public string receiptData = string.Empty;
	public string marketTID = string.Empty;
	public string storeType = string.Empty;
	public string applicationId = string.Empty;
	public string productId = string.Empty;
	public string currencyCodeOnMarket = string.Empty;
	public string amountMicrosOnMarket = string.Empty;
	public string ipaddr = string.Empty;
	public string promoFlag = string.Empty;
	public string adid = string.Empty;
	public string sdkVersion = string.Empty;
	public string platformId = string.Empty;
	public string nmDeviceKey = string.Empty;
}
