namespace DraveLio.IAP
{
    using System;
    using System.Collections.Generic;
    using LitJson;

    /// <summary>
    /// The billing SDK's entry points. Each call goes to the platform's store bridge (IIAP) and its
    /// answer comes back as JSON to the delegate given with the call. createIAP must come first.
    /// </summary>
    public static class IAP
    {
        /// <summary>
        /// Version of this SDK side, stamped on every purchase.
        /// </summary>
        public const string VERSION = "1.0.0";

        public const string KEY_PURCHASES = "purchases";
        public const string KEY_PURCHASE = "purchase";
        public const string KEY_SKU_LIST = "skuList";

        private static string s_strStoreType = string.Empty;
        private static string s_strApplicationId = string.Empty;

        private static OnCreateIAPDelegate s_dgCreate;
        private static OnGetRemainTransactionsDeleate s_dgRemain;
        private static OnConsumeDelegate s_dgConsume;
        private static OnPurchaseDelegate s_dgPurchase;
        private static OnSkuDelegate s_dgSku;

        private static readonly Listener s_cListener = new Listener();

        /// <summary>
        /// The store bridge of this platform.
        /// </summary>
        private static IIAP Bridge
        {
            get
            {
#if UNITY_IOS
                return IOSRaven.Instance;
#else
                return FacebookRaven.Instance;
#endif
            }
        }

        public static string getVersion()         { return VERSION; }
        public static string getStoreType()       { return s_strStoreType; }
        public static string getApplicationId()   { return s_strApplicationId; }

        public static void setZone(string zone)                 { Bridge.setZone(zone); }
        public static void setUseSkuAlert(bool isUsed)          { Bridge.setUseSkuAlert(isUsed); }

        /// <summary>
        /// Starts the store; false when the request could not be made.
        /// </summary>
        public static bool createIAP(StoreType storeType, bool debuggable, OnCreateIAPDelegate callback)
        {
            s_strStoreType = storeType.ToString();
            s_dgCreate = callback;
            try
            {
                Bridge.createIAP(storeType, debuggable, s_cListener);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static void getRemainTransactions(OnGetRemainTransactionsDeleate callback)
        {
            s_dgRemain = callback;
            Bridge.getRemainTransactions(s_cListener);
        }

        public static void consumeItems(ConsumeData consumeData, OnConsumeDelegate callback)
        {
            s_dgConsume = callback;
            Bridge.consumeItems(consumeData, s_cListener);
        }

        public static void purchase(PurchaseData purchaseData, OnPurchaseDelegate callback)
        {
            s_dgPurchase = callback;
            s_strApplicationId = purchaseData != null ? purchaseData.getApplicationId() : s_strApplicationId;
            Bridge.purchase(purchaseData, s_cListener);
        }

        public static void skuList(SkuData skuData, OnSkuDelegate callback)
        {
            s_dgSku = callback;
            Bridge.skuList(skuData, s_cListener);
        }

        /// <summary>
        /// Turns the bridge's JSON answers into results (and purchases or SKUs) for the delegates.
        /// </summary>
        private sealed class Listener : OnCallback
        {
            public void onResponse(CallbackType type, string json)
            {
                IAPResult result = new IAPResult(json);
                JsonData data = null;
                try { data = string.IsNullOrEmpty(json) ? null : JsonMapper.ToObject(json); }
                catch (JsonException) { data = null; }

                switch (type)
                {
                    case CallbackType.CREATE:
                    case CallbackType.INITIALIZE:
                        if (s_dgCreate != null) s_dgCreate(result);
                        break;
                    case CallbackType.GETREMAIN:
                        if (s_dgRemain != null) s_dgRemain(result, readPurchases(data));
                        break;
                    case CallbackType.CONSUME:
                        if (s_dgConsume != null) s_dgConsume(result);
                        break;
                    case CallbackType.PURCHASE:
                        if (s_dgPurchase != null)
                        {
                            Purchase purchase = JSONParser.hasKey(data, KEY_PURCHASE) ? new Purchase(data[KEY_PURCHASE].ToJson()) : null;
                            s_dgPurchase(result, purchase);
                        }
                        break;
                    case CallbackType.SKULIST:
                        if (s_dgSku != null) s_dgSku(result, readSkus(data));
                        break;
                }
            }

            private static List<Purchase> readPurchases(JsonData data)
            {
                List<Purchase> list = new List<Purchase>();
                if (JSONParser.hasKey(data, KEY_PURCHASES) && data[KEY_PURCHASES].IsArray)
                {
                    JsonData array = data[KEY_PURCHASES];
                    for (int i = 0; i < array.Count; ++i)
                        list.Add(new Purchase(array[i].ToJson()));
                }
                return list;
            }

            private static string text(JsonData data, string key)
            {
                return JSONParser.hasKey(data, key) && data[key] != null ? data[key].ToString() : string.Empty;
            }

            private static List<IAPSku> readSkus(JsonData data)
            {
                List<IAPSku> list = new List<IAPSku>();
                if (JSONParser.hasKey(data, KEY_SKU_LIST) && data[KEY_SKU_LIST].IsArray)
                {
                    JsonData array = data[KEY_SKU_LIST];
                    for (int i = 0; i < array.Count; ++i)
                    {
                        JsonData sku = array[i];
                        list.Add(new IAPSku(text(sku, Protocol.ITEMID), text(sku, IAPSku.PARAM_PRODUCT_ID), text(sku, IAPSku.PARAM_AMOUNT),
                            text(sku, IAPSku.PARAM_CURRENCY_CD), text(sku, IAPSku.PARAM_CURRENCY_SMB), text(sku, IAPSku.PARAM_DISP_AMOUNT),
                            text(sku, IAPSku.PARAM_DISP_NAME), text(sku, IAPSku.PARAM_DISP_NOTE), text(sku, IAPSku.PARAM_DSNT_RATE),
                            text(sku, IAPSku.PARAM_IMG_URL), text(sku, IAPSku.PARAM_SKU_SOURCE), new List<IAPSku.Reward>()));
                    }
                }
                return list;
            }
        }
    }
}
