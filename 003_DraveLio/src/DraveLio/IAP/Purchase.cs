/*
 * Carries one store purchase between device and server as a numeric transaction id plus a flat set
 * of text fields, and converts it to and from LitJson text. Objects come from the field-by-field
 * constructor or from a JSON string. Both set sdkVersion from IAP.getVersion() instead of taking
 * it from the caller or the input. toJSONString and toJSONWriter emit the same keys in the same
 * order, and their output can be fed back to the JSON constructor. Failures while parsing or
 * writing are printed to the console and not rethrown.
 */
namespace DraveLio.IAP
{
    using System;

    using LitJson;

    public class Purchase : IPurchase
    {
        /// <summary>
        /// On output, KEY_TID and KEY_TRANACTIONID both carry the transaction id, and KEY_ITEMID
        /// and KEY_PRODUCTID both carry the product id. The JSON constructor never reads KEY_TID,
        /// and it reads KEY_ITEMID only as a fallback.
        /// </summary>
        public static string KEY_TID = Protocol.TID;
        public static string KEY_TRANACTIONID = Protocol.TRANSACTIONID;
        public static string KEY_STORE_TYPE = Protocol.STORE_TYPE;
        public static string KEY_APPID = Protocol.APPLICATION_ID;
        public static string KEY_ITEMID = Protocol.ITEMID;
        public static string KEY_PRODUCTID = Protocol.PRODUCT;
        public static string KEY_TRANACTIONID_ONMARKET = Protocol.MARKET_TRANSACTIONID;
        public static string KEY_CURRENCY_CODE_ONMARKET = Protocol.MARKET_CURRENCY_CODE;
        public static string KEY_AMOUNT_MICROS_ONMARKET = Protocol.MARKET_AMOUNT_MICROS;
        public static string KEY_IP_ADDR = Protocol.IP_ADDR;
        public static string KEY_PURCHASEDATA = Protocol.PURCHASEDATA;
        public static string KEY_SIGNATURE = Protocol.SIGNATURE;
        public static string KEY_RECEIPT = Protocol.RECEIPT;
        public static string KEY_PROMO_FLAG = Protocol.PROMO_FLAG;
        public static string KEY_ADID = Protocol.ADID;
        public static string KEY_SDK_VER = Protocol.SDK_VERSION;
        public static string KEY_PLATFORM_ID = Protocol.PLATFORM_ID;
        public static string KEY_NMDEVICE_KEY = Protocol.NMDEVICE_KEY;

        /// <summary>
        /// Text fields default to empty strings and promoFlag to "0". An object from the
        /// parameterless constructor, or from null JSON, therefore serializes with these values and
        /// an empty sdkVersion.
        /// </summary>
        private long transactionId = 0;
        private string storeType = string.Empty;
        private string applicationId = string.Empty;
        private string productId = string.Empty;
        private string transactionIdOnMarket = string.Empty;
        private string currencyCodeOnMarket = string.Empty;
        private string amountMicrosOnMarket = string.Empty;
        private string ipaddr = string.Empty;
        private string purchaseData = string.Empty;
        private string receipt = string.Empty;
        private string signature = string.Empty;
        private string promoFlag = "0";
        private string adid = string.Empty;
        private string sdkVersion =  string.Empty;
        private string platformId = string.Empty;
        private string nmDeviceKey = string.Empty;
        public Purchase()
        {
        }
        /// <summary>
        /// Null arguments are skipped, so the field keeps its default: a null promoFlag stays "0"
        /// and other null texts stay empty. transactionId is a long and is always copied.
        /// </summary>
        public Purchase(string storeType, string applicationId, long transactionId, string productId, string transactionIdOnMarket,
                    string purchaseData, string receipt, string signature, string currencyCodeOnMarket, string amountMicrosOnMarket,
                        string ipaddr, string promoFlag, string adid, string platformId, string nmDeviceKey)
        {
            this.transactionId = transactionId;
            if(storeType!=null) this.storeType = storeType;
            if(applicationId != null) this.applicationId = applicationId;
            if(productId != null) this.productId = productId;
            if(transactionIdOnMarket != null) this.transactionIdOnMarket = transactionIdOnMarket;
            if(currencyCodeOnMarket != null) this.currencyCodeOnMarket = currencyCodeOnMarket;
            if(amountMicrosOnMarket != null) this.amountMicrosOnMarket = amountMicrosOnMarket;
            if(ipaddr != null) this.ipaddr = ipaddr;
            if(signature != null) this.signature = signature;
            if(receipt != null) this.receipt = receipt;
            if(purchaseData != null) this.purchaseData = purchaseData;
            if(promoFlag != null) this.promoFlag = promoFlag;
            if(adid != null) this.adid = adid;
            if(platformId != null) this.platformId = platformId;
            if(nmDeviceKey != null) this.nmDeviceKey = nmDeviceKey;
            // sdkVersion is not a parameter; it takes the running library's version at
            // construction time.
            this.sdkVersion = IAP.getVersion();
        }

        /// <summary>
        /// Null input returns at once and leaves every default, including an empty sdkVersion.
        /// Fields are read in order, and each is assigned before the next read. If a read throws,
        /// for example when Convert.ToInt64 cannot parse the transaction id, the earlier fields
        /// stay filled and the later ones keep their defaults. sdkVersion stays empty in that case
        /// because it is set last.
        /// </summary>
        public Purchase( string json )
        {
            if(json == null)
                return;

            try
            {
                JsonData itp = JsonMapper.ToObject(json);

                // The transaction id is parsed from text, so it accepts the string form
                // toJSONString writes; "12345" becomes 12345L.
                transactionId =  Convert.ToInt64(itp[KEY_TRANACTIONID].ToString());
                storeType = itp[KEY_STORE_TYPE].ToString();
                applicationId = itp[KEY_APPID].ToString();
                productId = itp[KEY_PRODUCTID].ToString();
                // An empty product id falls back to the item id key, so input that fills only
                // KEY_ITEMID still yields a product id.
                if (null == productId || productId.Length <= 0)
                {   productId = itp[KEY_ITEMID].ToString(); }
                transactionIdOnMarket = itp[KEY_TRANACTIONID_ONMARKET].ToString();
                currencyCodeOnMarket = itp[KEY_CURRENCY_CODE_ONMARKET].ToString();
                amountMicrosOnMarket = itp[KEY_AMOUNT_MICROS_ONMARKET].ToString();
                ipaddr = itp[KEY_IP_ADDR].ToString();
                // An empty IP address is replaced by a fixed default value, so a parsed purchase
                // does not carry an empty address.
                if (null == ipaddr || ipaddr.Length <= 0)
                {   ipaddr = "127.0.0.1"; }
                promoFlag = itp[KEY_PROMO_FLAG].ToString();
                // An empty promo flag reverts to "0", the same default the field starts with.
                if (null == promoFlag || promoFlag.Length <= 0)
                {
                    promoFlag = "0";
                }
                purchaseData = itp[KEY_PURCHASEDATA].ToString();
                signature = itp[KEY_SIGNATURE].ToString();
                receipt = itp[KEY_RECEIPT].ToString();
                adid = itp[KEY_ADID].ToString();
                platformId = itp[KEY_PLATFORM_ID].ToString();
                nmDeviceKey = itp[KEY_NMDEVICE_KEY].ToString();
                // Any sdk version present in the input is ignored and replaced by the running
                // library's value. This line runs only when every earlier read succeeded.
                this.sdkVersion = IAP.getVersion();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public long getTransactionId() {
            return transactionId;
        }
        public void setTransactionId(long transactionId) {
            this.transactionId =transactionId;
        }

        public string getStoreType() {
            return storeType;
        }
        public string getApplicationId() {
            return applicationId;
        }
        public string getProductId() {
            return productId;
        }
        public string getTransactionIdOnMarket() {
            return transactionIdOnMarket;
        }
        public string getCurrencyCodeOnMarket() {
            return currencyCodeOnMarket;
        }
        public string getAmountMicrosOnMarket() {
            return amountMicrosOnMarket;
        }
        public string getIpaddr() {
            return ipaddr;
        }
        public string getPurchaseData() {
            return purchaseData;
        }
        public string getSignature() {
            return signature;
        }
        public string getReceipt() {
            return receipt;
        }
        public string getPromoFlag() {
            return promoFlag;
        }
        public string getAdid() {
            return adid;
        }
        public string getSdkVersion() {
            return sdkVersion;
        }

        public string getPlatformId() {
            return platformId;
        }

        public string getNMDeviceKey() {
            return nmDeviceKey;
        }

    // ////////////////////////////////////////////////////////////
    // Serialize
    // ////////////////////////////////////////////////////////////

    // JSON
    public string toJSONString() {

        // Builds the object into a StringBuilder. If writing throws, the exception is printed and
        // the text written so far is returned, which may be an unfinished object.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        try
        {
            JsonWriter writer = new JsonWriter(sb);

            writer.WriteObjectStart();

            // The transaction id is written as a string, not a number, under both transaction id
            // keys. Readers must parse it, as the JSON constructor does with Convert.ToInt64.
            writer.WritePropertyName(KEY_TRANACTIONID);
            writer.Write( Convert.ToString(transactionId) );

            writer.WritePropertyName(KEY_TID);
            writer.Write( Convert.ToString(transactionId) );

            writer.WritePropertyName(KEY_STORE_TYPE);
            writer.Write(storeType);

            writer.WritePropertyName(KEY_APPID);
            writer.Write(applicationId);

            // The product id is written twice, under the item id key and the product key, so a
            // receiver using either name gets the same value.
            writer.WritePropertyName(KEY_ITEMID);
            writer.Write(productId);

            writer.WritePropertyName(KEY_PRODUCTID);
            writer.Write(productId);

            writer.WritePropertyName(KEY_TRANACTIONID_ONMARKET);
            writer.Write(transactionIdOnMarket);

            writer.WritePropertyName(KEY_CURRENCY_CODE_ONMARKET);
            writer.Write(currencyCodeOnMarket);

            writer.WritePropertyName(KEY_AMOUNT_MICROS_ONMARKET);
            writer.Write(amountMicrosOnMarket);

            writer.WritePropertyName(KEY_IP_ADDR);
            writer.Write(ipaddr);

            writer.WritePropertyName(KEY_PURCHASEDATA);
            writer.Write(purchaseData);

            writer.WritePropertyName(KEY_SIGNATURE);
            writer.Write(signature);

            writer.WritePropertyName(KEY_RECEIPT);
            writer.Write(receipt);

            writer.WritePropertyName(KEY_PROMO_FLAG);
            writer.Write(promoFlag);

            writer.WritePropertyName(KEY_ADID);
            writer.Write(adid);

            writer.WritePropertyName(KEY_SDK_VER);
            writer.Write(sdkVersion);

            writer.WritePropertyName(KEY_PLATFORM_ID);
            writer.Write(platformId);

            writer.WritePropertyName(KEY_NMDEVICE_KEY);
            writer.Write(nmDeviceKey);


            writer.WriteObjectEnd();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }

        return sb.ToString();
    }


    /// <summary>
    /// Writes the same object as toJSONString into a writer the caller owns, so a purchase can be
    /// placed inside a larger document such as an array. This key list duplicates toJSONString, and
    /// the two must be changed together to keep their output identical. If an exception occurs, it
    /// is printed and the object may be left unclosed in the caller's writer.
    /// </summary>
    public void toJSONWriter(ref JsonWriter writer)
    {
        try
        {
            writer.WriteObjectStart();

            writer.WritePropertyName(KEY_TRANACTIONID);
            writer.Write( Convert.ToString(transactionId) );

            writer.WritePropertyName(KEY_TID);
            writer.Write( Convert.ToString(transactionId) );

            writer.WritePropertyName(KEY_STORE_TYPE);
            writer.Write(storeType);

            writer.WritePropertyName(KEY_APPID);
            writer.Write(applicationId);

            writer.WritePropertyName(KEY_ITEMID);
            writer.Write(productId);

            writer.WritePropertyName(KEY_PRODUCTID);
            writer.Write(productId);

            writer.WritePropertyName(KEY_TRANACTIONID_ONMARKET);
            writer.Write(transactionIdOnMarket);

            writer.WritePropertyName(KEY_CURRENCY_CODE_ONMARKET);
            writer.Write(currencyCodeOnMarket);

            writer.WritePropertyName(KEY_AMOUNT_MICROS_ONMARKET);
            writer.Write(amountMicrosOnMarket);

            writer.WritePropertyName(KEY_IP_ADDR);
            writer.Write(ipaddr);

            writer.WritePropertyName(KEY_PURCHASEDATA);
            writer.Write(purchaseData);

            writer.WritePropertyName(KEY_SIGNATURE);
            writer.Write(signature);

            writer.WritePropertyName(KEY_RECEIPT);
            writer.Write(receipt);

            writer.WritePropertyName(KEY_PROMO_FLAG);
            writer.Write(promoFlag);

            writer.WritePropertyName(KEY_ADID);
            writer.Write(adid);

            writer.WritePropertyName(KEY_SDK_VER);
            writer.Write(sdkVersion);

            writer.WritePropertyName(KEY_PLATFORM_ID);
            writer.Write(platformId);

            writer.WritePropertyName(KEY_NMDEVICE_KEY);
            writer.Write(nmDeviceKey);

            writer.WriteObjectEnd();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }
    }
}
