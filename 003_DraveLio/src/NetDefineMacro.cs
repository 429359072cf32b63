/// <summary>
/// Billing and login request names (PACKET_), request/reply keys (PROTOCOL_PARAM_) and
/// string keys (STR_) of PacketBilling. Values the code does not fix carry their own name.
/// </summary>
public static class NetDefineMacro
{
	public const string DEFAULT_SUCCESS = "DEFAULT_SUCCESS";
	public const string GAME_GUEST_ACCESS_TOKEN = "GAME_GUEST_ACCESS_TOKEN";
	// The store sync is the purchase verification IAPInstance.RequestBillingVerify sends (its VerifyResult takes this
	// handler's consume list, mails and free-pay check): one request, sent under this key.
	public const string PACKET_BILLING_MARKET_SYNC = "REQUEST_IAP_VERIFY_INFO";
	public const string PACKET_LOGIN_USER_LIST = "PACKET_LOGIN_USER_LIST";
	public const string PROTOCOL_PARAM_ACCESS_TOKEN = "PROTOCOL_PARAM_ACCESS_TOKEN";
	public const string PROTOCOL_PARAM_ACCOUNT_DETAIL = "PROTOCOL_PARAM_ACCOUNT_DETAIL";
	public const string PROTOCOL_PARAM_CONSUME_TRANSACTIONS = "PROTOCOL_PARAM_CONSUME_TRANSACTIONS";
	public const string PROTOCOL_PARAM_FREE_PAY_CHECK = "PROTOCOL_PARAM_FREE_PAY_CHECK";
	public const string PROTOCOL_PARAM_MAILS = "PROTOCOL_PARAM_MAILS";
	public const string PROTOCOL_PARAM_ORDER_NUMBER = "PROTOCOL_PARAM_ORDER_NUMBER";
	public const string PROTOCOL_PARAM_PHONE_NUMBER = "PROTOCOL_PARAM_PHONE_NUMBER";
	public const string PROTOCOL_PARAM_PRODUCT_NAME = "PROTOCOL_PARAM_PRODUCT_NAME";
	public const string PROTOCOL_PARAM_PUBLIC_SELLER_KEY_RSA = "PROTOCOL_PARAM_PUBLIC_SELLER_KEY_RSA";
	public const string PROTOCOL_PARAM_PURCHASES = "PROTOCOL_PARAM_PURCHASES";
	public const string PROTOCOL_PARAM_REGION = "PROTOCOL_PARAM_REGION";
	public const string PROTOCOL_PARAM_REMAIN_DAY = "PROTOCOL_PARAM_REMAIN_DAY";
	public const string PROTOCOL_PARAM_REMAIN_HOUR = "PROTOCOL_PARAM_REMAIN_HOUR";
	public const string PROTOCOL_PARAM_RESULT_CODE = "PROTOCOL_PARAM_RESULT_CODE";
	public const string PROTOCOL_PARAM_RESULT_MESSAGE = "PROTOCOL_PARAM_RESULT_MESSAGE";
	public const string PROTOCOL_PARAM_SELLER_ID = "PROTOCOL_PARAM_SELLER_ID";
	public const string PROTOCOL_PARAM_STORE_TYPE = "PROTOCOL_PARAM_STORE_TYPE";
	public const string PROTOCOL_PARAM_TIME_ZONE = "PROTOCOL_PARAM_TIME_ZONE";
	public const string STR_COMMON_OK = "STR_COMMON_OK";
	public const string STR_ERROR_REMAIN_DAY = "STR_ERROR_REMAIN_DAY";
}
