/*
 * Purchase data key names. APP_ID, PRODUCT_ID, AMOUNT and PLATFORM_ID reuse the Protocol
 * constants, and APP_KEY, ACCESS_TOKEN and URL_INFO reuse the JSON constants. Changing one of
 * those constants renames the key here as well.
 */
namespace DraveLio.IAP
{
    /// <summary>
    /// Keys of the purchase data handed to the store (PurchaseData.toJSONString).
    /// </summary>
    public static class ItemKeys
    {
        public const string APP_ID = Protocol.APPLICATION_ID;
        public const string PRODUCT_ID = Protocol.PRODUCT;
        public const string ACCOUNT_SEQ = "accountSeq";
        public const string USER_ID = "userId";
        public const string AMOUNT = Protocol.AMOUNT;
        public const string APP_KEY = JSON.ITEM_URL_INFO.APPLICATION_KEY;
        /// <summary>
        /// This takes the underscore spelling "access_token", not the camel-case
        /// JSON.ITEM_URL_INFO.ACCESSTOKEN.
        /// </summary>
        public const string ACCESS_TOKEN = JSON.ITEM_URL_INFO.ACCESS_TOKEN;
        public const string PLATFORM_CD = "platformCd";
        public const string PLATFORM_ID = Protocol.PLATFORM_ID;
        public const string SERVER_RESP = "serverResponse";
        public const string COUNTRY_CD = "countryCd";
        public const string URL_INFO = JSON.KEY_URL_INFO;
    }
}
