/*
 * Key names for the URL info object, which is nested under KEY_URL_INFO.
 */
namespace DraveLio.IAP
{
    /// <summary>
    /// Keys of the verification server's purchase data.
    /// </summary>
    public static class JSON
    {
        public const string KEY_URL_INFO = "urlInfo";

        public static class ITEM_URL_INFO
        {
            public const string APPLICATION_KEY = "applicationKey";
            /// <summary>
            /// This key and ACCESSTOKEN differ only in spelling, so both spellings can be addressed
            /// separately.
            /// </summary>
            public const string ACCESS_TOKEN = "access_token";
            public const string ACCESSTOKEN = "accessToken";
            public const string AMOUNT = "amount";
        }
    }
}
