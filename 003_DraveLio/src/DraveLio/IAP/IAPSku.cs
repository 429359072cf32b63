/*
 * Holds one purchasable catalog entry as plain text fields plus a list of reward items. It also
 * publishes the key names and fixed values that request builders use for SKUs. The PARAM_ fields
 * copy their text from Protocol, so each wire key is defined once there, and SkuData reads several
 * of them to build its request body. IAPSku does no parsing or formatting of its own: callers fill
 * it through the full constructor or the setters and read it back through the getters.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public class IAPSku : ISku
    {
        /// <summary>
        /// These fields are public static and not readonly, so assigning one at run time changes
        /// the key every later request uses. PARAM_SOURCE and PARAM_SKU_SOURCE both take
        /// Protocol.SKU_SOURCE and so hold the same key.
        /// </summary>
        public static string PARAM_PRODUCT_ID = Protocol.PRODUCT;
        public static string PARAM_MARKET_ID = Protocol.MARKET_PRODUCTID;
        public static string PARAM_AMOUNT = Protocol.AMOUNT;
        public static string PARAM_CURRENCY_CD = Protocol.CURRENCY_CD;
        public static string PARAM_CURRENCY_SMB = Protocol.CURRENCY_SMB;
        public static string PARAM_DISP_AMOUNT = Protocol.DISP_AMOUNT;
        public static string PARAM_DISP_NAME = Protocol.DISP_NAME;
        public static string PARAM_DISP_NOTE = Protocol.DISP_NOTE;
        public static string PARAM_IMG_URL = Protocol.IMG_URL;
        public static string PARAM_DSNT_RATE = Protocol.DSNT_RATE;
        public static string PARAM_REWARD_ITEM = Protocol.SKU_REWARD_ITEM;
        public static string PARAM_REWARD_ITEM_ID = Protocol.SKU_REWARD_ITEM_ID;
        public static string PARAM_REWARD_ITEM_NAME = Protocol.SKU_REWARD_ITEM_NAM;
        public static string PARAM_SOURCE = Protocol.SKU_SOURCE;
        public static string PARAM_GAME_CD = Protocol.GAME_CD;
        public static string PARAM_PLATFORM_ID = Protocol.PLATFORM_ID;
        public static string PARAM_STORE_CD = Protocol.STORE_CD;
        public static string PARAM_KIND_TYPE = Protocol.KIND_TYPE;
        public static string PARAM_NATION_CD = Protocol.NATION_CD;
        public static string PARAM_LANG_CD = Protocol.LANG_CD;
        public static string PARAM_EXPIRE_HOUR = Protocol.EXPIRE_HOUR;
        public static string PARAM_SKU_SOURCE = Protocol.SKU_SOURCE;
        public static string PARAM_USE_VERSION = Protocol.USE_VERSION;
        public static string PARAM_GROUP_CD = Protocol.GROUP_CD;


        /// <summary>
        /// Fixed values for the kind type and for the SKU source; SkuData starts its source as
        /// SKU_SOURCE_STORE.
        /// </summary>
        public static string KIND_TYPE_DEFAULT = "now";
        public static string KIND_TYPE_PRIVATE = "future";
        public static string SKU_SOURCE_FENRETO = "dravelio";
        public static string SKU_SOURCE_STORE = "store";

        /// <summary>
        /// Every text field starts as an empty string, so an IAPSku built with the parameterless
        /// constructor returns empty text, not null, from each getter until a setter runs. Amount
        /// and discount rate are kept as text, so any numeric use needs parsing by the caller.
        /// </summary>
        private string itemId = string.Empty;
        private string productId = string.Empty;
        private string amount = string.Empty;
        private string currencyCd = string.Empty;
        private string currencySymbol =string.Empty;
        private string dispAmount = string.Empty;
        private string dispName = string.Empty;
        private string dispNote = string.Empty;
        private string dsntRate = string.Empty;
        private string imgUrl = string.Empty;
        private string source =string.Empty;
        /// <summary>
        /// The parameterless constructor leaves this empty list in place. The full constructor and
        /// setRewards replace it with the caller's list reference, which may be null.
        /// </summary>
        private List<Reward> rewards = new List<Reward>();

        public IAPSku()
        {
        }
        /// <summary>
        /// Stores each argument as given, with no null checks, so a null argument makes the
        /// matching getter return null instead of the empty-string default.
        /// </summary>
        public IAPSku(string itemId, string productId, string amount, string currencyCd, string currencySymbol,
                string dispAmount, string dispName, string dispNote, string dsntRate, string imgUrl, string source,
                                List<Reward> rewards)
        {
            this.itemId = itemId;
            this.productId = productId;
            this.amount = amount;
            this.currencyCd = currencyCd;
            this.currencySymbol = currencySymbol;
            this.dispAmount = dispAmount;
            this.dispName = dispName;
            this.dispNote = dispNote;
            this.dsntRate = dsntRate;
            this.imgUrl = imgUrl;
            this.source = source;
            this.rewards = rewards;
        }

        public string getItemId() {
            return itemId;
        }
        public string getProductId() {
            return productId;
        }
        public string getAmount() {
            return amount;
        }
        public string getCurrencyCd() {
            return currencyCd;
        }
        public string getCurrencySymbol() {
            return currencySymbol;
        }
        public string getDispAmount() {
            return dispAmount;
        }
        public string getDispName() {
            return dispName;
        }
        public string getDispNote() {
            return dispNote;
        }
        public string getDsntRate() {
            return dsntRate;
        }
        public string getImgUrl() {
            return imgUrl;
        }
        public string getSource() {
            return source;
        }
        /// <summary>
        /// Returns the stored list itself, so adding to or removing from the result changes this
        /// SKU's rewards.
        /// </summary>
        public List<Reward> getRewards()    {
            return rewards;
        }

        public void setItemId(string itemId) {
            this.itemId = itemId;
        }
        public void setProductId(string productId) {
            this.productId = productId;
        }
        public void setAmount(string amount) {
            this.amount = amount;
        }
        public void setCurrencyCd(string currencyCd) {
            this.currencyCd = currencyCd;
        }
        public void setCurrencySymbol(string currencySymbol) {
            this.currencySymbol = currencySymbol;
        }
        public void setDispAmount(string dispAmount) {
            this.dispAmount = dispAmount;
        }
        public void setDispName(string dispName) {
            this.dispName = dispName;
        }
        public void setDispNote(string dispNote) {
            this.dispNote = dispNote;
        }
        public void setDsntRate(string dsntRate) {
            this.dsntRate = dsntRate;
        }
        public void setImgUrl(string imgUrl) {
            this.imgUrl = imgUrl;
        }
        public void setSource(string source) {
            this.source = source;
        }
        public void setRewards(List<Reward> rewards) {
            this.rewards = rewards;
        }

        /// <summary>
        /// Pairs an item id with an item name. Both are set once by the constructor and have no
        /// setters, so a Reward does not change after creation.
        /// </summary>
        public class Reward
        {

            private string itemId = string.Empty;
            private string itemName = string.Empty;

            public Reward(string itemId, string itemName)
            {
                this.itemId = itemId;
                this.itemName = itemName;
            }
            public string getItemId()
            {
                return itemId;
            }
            public string getItemName()
            {
                return itemName;
            }
        }
    }
}
