/*
 * Key names for the billing JSON, gathered as compile-time string constants so that readers and
 * writers spell each key the same way. ItemKeys builds APP_ID, PRODUCT_ID, AMOUNT and PLATFORM_ID
 * from APPLICATION_ID, PRODUCT, AMOUNT and PLATFORM_ID here. Editing one of those values also
 * changes the purchase data keys.
 */
namespace DraveLio.IAP
{
    /// <summary>
    /// Keys of the billing JSON (purchases, SKUs and the verification answer).
    /// </summary>
    public static class Protocol
    {
        public const string RESULT = "result";
        /// <summary>
        /// TID and TRANSACTIONID are distinct keys with different text. Both stay separate from
        /// MARKET_TRANSACTIONID.
        /// </summary>
        public const string TID = "tid";
        public const string TRANSACTIONID = "transactionId";
        public const string STORE_TYPE = "storeType";
        /// <summary>
        /// ItemKeys.APP_ID is this value.
        /// </summary>
        public const string APPLICATION_ID = "applicationId";
        public const string ITEMID = "itemId";
        /// <summary>
        /// ItemKeys.PRODUCT_ID is this value.
        /// </summary>
        public const string PRODUCT = "productId";
        /// <summary>
        /// ItemKeys.AMOUNT is this value. It has the same text as JSON.ITEM_URL_INFO.AMOUNT, so the
        /// two name the same key.
        /// </summary>
        public const string AMOUNT = "amount";
        /// <summary>
        /// Each of the four OnMarket keys pairs a field with its market-side counterpart. They
        /// differ only by the suffix.
        /// </summary>
        public const string MARKET_TRANSACTIONID = "transactionIdOnMarket";
        public const string MARKET_PRODUCTID = "productIdOnMarket";
        public const string MARKET_CURRENCY_CODE = "currencyCodeOnMarket";
        public const string MARKET_AMOUNT_MICROS = "amountMicrosOnMarket";
        public const string IP_ADDR = "ipaddr";
        public const string PURCHASEDATA = "purchaseData";
        public const string SIGNATURE = "signature";
        public const string RECEIPT = "receipt";
        public const string PROMO_FLAG = "promoFlag";
        public const string ADID = "adid";
        public const string SDK_VERSION = "sdkVersion";
        /// <summary>
        /// ItemKeys.PLATFORM_ID is this value.
        /// </summary>
        public const string PLATFORM_ID = "platformId";
        public const string NMDEVICE_KEY = "nmDeviceKey";
        public const string CURRENCY_CD = "currencyCd";
        public const string CURRENCY_SMB = "currencySmb";
        public const string DISP_AMOUNT = "dispAmount";
        public const string DISP_NAME = "dispName";
        public const string DISP_NOTE = "dispNote";
        public const string IMG_URL = "imgUrl";
        public const string DSNT_RATE = "dsntRate";
        /// <summary>
        /// The three reward keys share the "rewardItem" stem. SKU_REWARD_ITEM, SKU_REWARD_ITEM_ID
        /// and SKU_REWARD_ITEM_NAM are still separate keys.
        /// </summary>
        public const string SKU_REWARD_ITEM = "rewardItem";
        public const string SKU_REWARD_ITEM_ID = "rewardItemId";
        public const string SKU_REWARD_ITEM_NAM = "rewardItemName";
        public const string SKU_SOURCE = "skuSource";
        public const string GAME_CD = "gameCd";
        public const string STORE_CD = "storeCd";
        public const string KIND_TYPE = "kindType";
        public const string NATION_CD = "nationCd";
        public const string LANG_CD = "langCd";
        public const string EXPIRE_HOUR = "expireHour";
        public const string USE_VERSION = "useVersion";
        public const string GROUP_CD = "groupCd";
    }
}
