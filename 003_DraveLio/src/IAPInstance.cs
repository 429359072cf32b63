/*
 * Runs the in-app purchase flow for a Google Play store SDK and ties it to the game server and the
 * shop UI. Init creates the store connection, and its callback loads the SKU catalogue. BuyProduct
 * registers an order with the server, and RegisterResult then starts the store purchase.
 * OnPurchase converts the receipt and asks the server to verify it, VerifyResult consumes the
 * verified items, and OnConsumeItems grants the product and sends purchase logs.
 * RemainTransactionsItemCheck sends pending store transactions down the same verify-and-consume
 * path, marked Remain instead of Purchase. The steps share state through fields, so a second
 * purchase started before the first finishes overwrites the current product, sequence and verify
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DraveLio.IAP;

public class IAPInstance : SingletonTemplate<IAPInstance>
{
    public long m_lTransactionID;
    /// <summary>
    /// Product id of the order in progress, set by BuyProduct and used to match a SKU and to grant
    /// the item in OnConsumeItems.
    /// </summary>
    public string m_strInGameProductID;
    /// <summary>
    /// Raw server reply that RegisterResult and VerifyResult parse; no method of this class assigns
    /// it, so code outside the class must fill it before those callbacks run.
    /// </summary>
    public string m_strServerResponse;
    public string m_strStoreType;
    /// <summary>
    /// Records which path started verification, Purchase from OnPurchase or Remain from
    /// OnGetRemainTransactions; VerifyResult passes it to ConsumeData and OnConsumeItems grants and
    /// logs only for Purchase.
    /// </summary>
    private VerifyType m_eVerifyType;
    /// <summary>
    /// Static, so every instance shares it; it is filled by OnSkuList with copies of the store SKUs
    /// or, on failure, with the default list from SkuDummyListManager.
    /// </summary>
    public static List<IAPSku> m_listSkuList;
    /// <summary>
    /// Store Purchase objects for the current verification, either the single new purchase or the
    /// whole pending list.
    /// </summary>
    public static List<Purchase> m_listVerifyResult;
    private bool m_bUseStoreSku;
    /// <summary>
    /// Set only when OnSkuList receives a non-empty successful list; while false, StartSkuList
    /// requests the catalogue again.
    /// </summary>
    private bool m_bIsSkuFinished;
    /// <summary>
    /// False for a fresh purchase, true for pending-transaction checks; when true, VerifyFailed and
    /// the empty-consume branch of VerifyResult stay silent instead of showing popups.
    /// </summary>
    public bool m_bIsRemainVerify;
    private ShopDataManager.eBillingShopType m_eBillingShopType;
    private long m_lShopSequence;
    /// <summary>
    /// Static shop entry that is only read here; OnConsumeItems uses its product type and count to
    /// split the charge log into cash and gold amounts.
    /// </summary>
    public static ShopDataBase m_cShopData;
    /// <summary>
    /// Verify type string sent with the last REQUEST_IAP_VERIFY_INFO; VerifyResult checks it for
    /// "COUPON" to branch away from consuming.
    /// </summary>
    private string m_strVerifyType;
    /// <summary>
    /// Mail list from the second verify-result argument, forwarded to the charge and coupon logs.
    /// </summary>
    private List<Mail> mailList;
    /// <summary>
    /// First-monthly value from the third verify-result argument, reset to zero on every
    /// VerifyResult and passed to SuccessBuyIAP.
    /// </summary>
    private int nFirstMonthly;
    public string m_strMarketID = "A10";
    public string m_strApplicationID = "A1062";
    public string m_strProductName = string.Empty;
    private string m_strPlatformUserKey = string.Empty;
    /// <summary>
    /// Platform code sent with both the SKU request and the purchase data.
    /// </summary>
    private string m_strPlatformCode = "92";

    /// <summary>
    /// Server-side copies of store purchases in the Purchases shape; Init creates it, so Init must
    /// run before OnPurchase or OnGetRemainTransactions call Clear on it.
    /// </summary>
    public static List<Purchases> m_listPurchases = null;

    /// <summary>
    /// The lists are created only when null because they are static and may already exist from an
    /// earlier instance.
    /// </summary>
    public void Init(params object[] _arglist)
    {
        Debug.Log("IAP Init Start");
        if (m_listPurchases == null)
        {
            m_listPurchases = new List<Purchases>();
        }

        if (m_listVerifyResult == null)
        {
            m_listVerifyResult = new List<Purchase>();
        }

        m_strStoreType = "GooglePlay";

        // The test flag comes from the SDK zone name containing "TEST"; the SKU list loads later
        // through the OnCreateIAP callback, not during Init.
        bool isSuccess = IAP.createIAP(StoreType.GooglePlay, SDKManager.getInstance.SDK_ZONE.Contains("TEST"), OnCreateIAP);
        Settings.CLIENT_GAME_CODE = SDKManager.getInstance.getGameCode();
        // The store type string is reread from the SDK after creation and replaces the placeholder
        // assigned just above.
        m_strStoreType = IAP.getStoreType();
        m_strPlatformUserKey = SDKManager.PID;
        SDKManager.COUNTRY_CODE = SDKManager.getInstance.getCountryCode();
        SDKManager.LANGUAGE_CODE = SDKManager.getInstance.getLanguageCode();

        Debug.Log("IAP Init CLIENT_GAME_CODE = " + Settings.CLIENT_GAME_CODE);
        Debug.Log("IAP Init m_strStoreType = " + m_strStoreType);
        Debug.Log("IAP Init m_strPlatformUserKey = " + m_strPlatformUserKey);
        Debug.Log("IAP Init m_bUseStoreSku = " + m_bUseStoreSku);

        Debug.Log("IAP Init COUNTRY_CODE = " + SDKManager.COUNTRY_CODE);
        Debug.Log("IAP Init LANGUAGE_CODE = " + SDKManager.getInstance.getLanguage());

        // Resets the per-purchase state so a later verification never sees a stale shop type,
        // sequence or verify type.
        m_eBillingShopType = ShopDataManager.eBillingShopType.EBST_IAP;
        m_lShopSequence = 0;
        m_strVerifyType = string.Empty;
        m_bIsSkuFinished = false;

        // Advances the login sequence right away, without waiting for the OnCreateIAP callback, so
        // the catalogue may still be loading when login continues.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN);
    }

    /// <summary>
    /// Only sends the order registration; the store purchase itself starts in RegisterResult once
    /// the server replies, and RegisterFailed handles a failed reply.
    /// </summary>
    public void BuyProduct(ShopDataManager.eBillingShopType _eType, string _strProductID, long _lShopSequence = 0)
    {
        // The loading overlay is held until a failure, an SDK error or VerifyResult releases it.
        SetShopEventBlock(true);
        m_eBillingShopType = _eType;
        m_lShopSequence = _lShopSequence;
        m_strInGameProductID = _strProductID;

        // Delegates are registered per packet name before each send, so they replace any handlers
        // set earlier for REGIST_IN_APP_PURCHASE.
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("REGIST_IN_APP_PURCHASE", RegisterFailed);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("REGIST_IN_APP_PURCHASE", RegisterResult);

        Debug.Log("IAP REGIST_IN_APP_PURCHASE = " + m_strInGameProductID);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("REGIST_IN_APP_PURCHASE", m_strInGameProductID);

        Debug.Log("Register IAP PRODUCT sendPacket done");
    }

    /// <summary>
    /// Failure goes to IAPErrorProcess and the SKU list is not requested.
    /// </summary>
    public void OnCreateIAP(IAPResult result)
    {
        Debug.Log("IAP OnCreateIAP result.getResponse() : " + result.getResponse());
        Debug.Log("IAP OnCreateIAP result.getMessage() : " + result.getMessage());

        if (result.isSuccess())
        {
            StartSkuList();
        }
        else
        {
            IAPErrorProcess(result);
        }
    }

    public void RemainTransactionsItemCheck()
    {
        IAP.getRemainTransactions(new OnGetRemainTransactionsDeleate(OnGetRemainTransactions));
    }

    /// <summary>
    /// Receives purchases the store still holds unconsumed and sends them to the server for
    /// verification as a Remain batch.
    /// </summary>
    public void OnGetRemainTransactions(IAPResult result, List<Purchase> purchases)
    {
        Debug.Log("IAP OnGetRemainTransactions result.getResponse() : " + result.getResponse());
        Debug.Log("IAP OnGetRemainTransactions result.getMessage() : " + result.getMessage());

        if (result.isSuccess() && purchases != null && purchases.Count > 0)
        {
            Debug.Log("purchases.Count : " + purchases.Count);

            // m_listVerifyResult is cleared and then pointed at the SDK's own list, so later
            // changes to either list affect both.
            m_listPurchases.Clear();
            m_listVerifyResult.Clear();
            m_listVerifyResult = purchases;

            // Each store Purchase is copied field by field into a Purchases record, the shape kept
            // for the verify request and the charge log.
            for (int i = 0; i < purchases.Count; i++)
            {
                Purchases p = new Purchases();

                p.transactionId = purchases[i].getTransactionId().ToString();
                p.purchaseData = purchases[i].getPurchaseData();
                p.signature = purchases[i].getSignature();
                p.receiptData = purchases[i].getReceipt();
                p.marketTID = purchases[i].getTransactionIdOnMarket();
                p.storeType = purchases[i].getStoreType();
                p.applicationId = purchases[i].getApplicationId();
                p.productId = purchases[i].getProductId();
                p.currencyCodeOnMarket = purchases[i].getCurrencyCodeOnMarket();
                p.amountMicrosOnMarket = purchases[i].getAmountMicrosOnMarket();
                p.ipaddr = purchases[i].getIpaddr();
                p.promoFlag = purchases[i].getPromoFlag();
                p.adid = purchases[i].getAdid();
                p.sdkVersion = purchases[i].getSdkVersion();
                p.platformId = purchases[i].getPlatformId();
                p.nmDeviceKey = purchases[i].getNMDeviceKey();

                m_listPurchases.Add(p);
            }

            m_eVerifyType = VerifyType.Remain;

            if (m_listPurchases.Count > 0)
            {
                // Uses the default of true for the remain flag, so failures of this background
                // check show no popup.
                RequestBillingVerify(BillingVerifyType.BILLING_VERIFY_REMAIN);
            }
            else
            {
                Debug.Log("IAP OnGetRemainTransactions Remain 보류건 없음");
            }
        }
        else if (!result.isSuccess())
        {
            Debug.Log("결제 보류건 검사실패");
        }
        else
        {
            Debug.Log("IAP OnGetRemainTransactions Remain 보류건 없음");
        }
    }

    /// <summary>
    /// Converts the one completed store purchase the same way OnGetRemainTransactions does,
    /// replaces both lists with it alone, and starts verification with the remain flag false so
    /// failures reach the user.
    /// </summary>
    public void OnPurchase(IAPResult result, Purchase purchases)
    {
        Debug.Log("IAP OnPurchase result.getResponse() : " + result.getResponse());
        Debug.Log("IAP OnPurchase result.getMessage() : " + result.getMessage());

        if (result.isSuccess() && purchases != null)
        {
            m_listPurchases.Clear();
            Purchases p = new Purchases();
            p.transactionId = purchases.getTransactionId().ToString();
            p.purchaseData = purchases.getPurchaseData();
            p.signature = purchases.getSignature();
            p.receiptData = purchases.getReceipt();
            p.marketTID = purchases.getTransactionIdOnMarket();
            p.storeType = purchases.getStoreType();
            p.applicationId = purchases.getApplicationId();
            p.productId = purchases.getProductId();
            p.currencyCodeOnMarket = purchases.getCurrencyCodeOnMarket();
            p.amountMicrosOnMarket = purchases.getAmountMicrosOnMarket();
            p.ipaddr = purchases.getIpaddr();
            p.promoFlag = purchases.getPromoFlag();
            p.adid = purchases.getAdid();
            p.sdkVersion = purchases.getSdkVersion();
            p.platformId = purchases.getPlatformId();
            p.nmDeviceKey = purchases.getNMDeviceKey();

            m_listPurchases.Add(p);
            m_listVerifyResult.Clear();
            m_listVerifyResult.Add(purchases);

            m_eVerifyType = VerifyType.Purchase;

            RequestBillingVerify(BillingVerifyType.BILLING_VERIFY_PURCHSE, false);
        }
        else
        {
            // Any failure, including a successful result with a null purchase, goes through
            // IAPErrorProcess, which releases the shop block.
            Debug.Log("포즈 일 경우 앱 실행이 느림  Response : " + result.getResponse() + "/" + "Message : " + result.getMessage());
            IAPErrorProcess(result);
        }
    }

    /// <summary>
    /// Final step after the store has consumed the verified items; only a Purchase verification
    /// grants the product and sends logs, while a Remain consume only logs success.
    /// </summary>
    public void OnConsumeItems(IAPResult result)
    {
        Debug.Log("IAP OnConsumeItems result.getResponse() : " + result.getResponse());
        Debug.Log("IAP OnConsumeItems result.getMessage() : " + result.getMessage());

        if (result.isSuccess())
        {
            Debug.Log("OnConsumeItems Success");

            if (m_eVerifyType == VerifyType.Purchase)
            {
                Debug.Log("OnConsumeItems VerifyType.Purchase Success");

                // Grants the product through ShopDataManager using the shop type, product id and
                // sequence stored by BuyProduct and the first-monthly value from VerifyResult.
                ManagerBase<ShopDataManager>.getInstance().SuccessBuyIAP(m_eBillingShopType, m_strInGameProductID, m_lShopSequence, nFirstMonthly);

                if (nFirstMonthly > 0)
                {
                    SendLog.SL_FirstMonthly(nFirstMonthly);
                }

                UserInfo.getInstance().recentlyData.charging = 1;

                if (m_eVerifyType == VerifyType.Purchase && m_listPurchases != null)
                {
                    if (m_listPurchases.Count > 0)
                    {
                        IAPSku sku = null;

                        // The loop assigns each entry before testing it and stops at the first
                        // item id equal to the product id; with no match, sku is left as the last
                        // entry.
                        foreach (var item in m_listSkuList)
                        {
                            sku = item;
                            if (sku.getItemId() ==  m_strInGameProductID)
                            {
                                break;
                            }
                        }

                        if (m_cShopData != null)
                        {
                            // For cash products the count goes in the cash slot, except that
                            // periodic products and the growth package report zero; gold products
                            // put the count in the gold slot; everything else reports zero for
                            // both.
                            if (m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_CASH)
                            {
                                CashGrowth gp = ManagerBase<ShopDataManager>.getInstance().m_cGrowthPackage;
                                ShopIAPData iapData = m_cShopData as ShopIAPData;
                                if (iapData.m_eProvideType == ShopIAPData.eProvieType.PERIOD)
                                {
                                    SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), 0, 0, mailList);
                                }
                                else if (iapData.m_strShopKey == gp.shopKey)
                                {
                                    SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), 0, 0, mailList);
                                }
                                else
                                {
                                    SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), m_cShopData.m_nCount, 0, mailList);
                                }
                            }
                            else if(m_cShopData.m_eProductType == UIShop.eShopCategoryType.ESCT_GOLD)
                            {
                                SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), 0, m_cShopData.m_nCount, mailList);
                            }
                            else
                            {
                                SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), 0, 0, mailList);
                            }
                        }
                        else
                        {
                            SendLog.SL_CashCharge(m_listPurchases[0], sku.getAmount(), 0, 0, mailList);
                        }

                        // Analytics and Facebook purchase events use the SKU's product id, amount
                        // and currency code.
                        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_Purchase(m_eBillingShopType, sku.getProductId(), sku.getCurrencyCd());

                        SendLog.SL_FB_Purchases(sku.getItemId(), sku.getAmount(), sku.getCurrencyCd());
                    }
                }
            }
        }
        else
        {
            Debug.Log("OnConsumeItems fail : " + result.getMessage());
        }
    }

    public void SetZone(string _strZone)
    {
        IAP.setZone(_strZone);
    }

    public void setUseSkuAlert(bool _bUsed)
    {
        IAP.setUseSkuAlert(_bUsed);
    }

    /// <summary>
    /// Returns at once once a real catalogue has loaded; after a failure it requests the list
    /// again.
    /// </summary>
    public void StartSkuList()
    {
        if (m_bIsSkuFinished == true)
        {
            return;
        }
        else
        {
            GetLocalBillingSkuData(IAP.getStoreType());
        }
    }

    void GetLocalBillingSkuData(string storeType)
    {
        SkuData skuData = new SkuData(storeType, Settings.CLIENT_GAME_CODE, m_strPlatformCode);
        IAP.skuList(skuData, new OnSkuDelegate(OnSkuList));
    }

    /// <summary>
    /// The list is rebuilt on every call, and the flag starts false so it is set only when a
    /// successful non-empty list arrives.
    /// </summary>
    public void OnSkuList(IAPResult result, List<IAPSku> skuList)
    {
        Debug.Log("IAP OnSkuList result.getResponse() : " + result.getResponse());
        Debug.Log("IAP OnSkuList result.getMessage() : " + result.getMessage());

        if (m_listSkuList == null)
        {
            m_listSkuList = new List<IAPSku>();
        }
        m_listSkuList.Clear();
        m_bIsSkuFinished = false;

        if (result.isSuccess() && skuList.Count > 0)
        {
            m_bIsSkuFinished = true;

            Debug.Log("IAP skulist is success");

            for (int i = 0; i < skuList.Count; i++)
            {
                // Each SKU and its rewards are copied into new objects, so the stored list does
                // not hold the SDK's instances.
                IAPSku skuTemp = new IAPSku();

                IAPSku skuItem = skuList[i];

                skuTemp.setItemId(skuItem.getItemId());
                skuTemp.setProductId(skuItem.getProductId());
                skuTemp.setAmount(skuItem.getAmount());
                skuTemp.setCurrencyCd(skuItem.getCurrencyCd());
                skuTemp.setCurrencySymbol(skuItem.getCurrencySymbol());
                skuTemp.setDispAmount(skuItem.getDispAmount());
                skuTemp.setDispName(skuItem.getDispName());
                skuTemp.setDispNote(skuItem.getDispNote());

                Debug.Log("IAP setItemId : " + skuItem.getItemId());
                Debug.Log("IAP setProductId : " + skuItem.getProductId());
                Debug.Log("IAP setAmount : " + skuItem.getAmount());
                Debug.Log("IAP setCurrencyCd : " + skuItem.getCurrencyCd());
                Debug.Log("IAP setCurrencySymbol : " + skuItem.getCurrencySymbol());
                Debug.Log("IAP setDispAmount: " + skuItem.getDispAmount());
                Debug.Log("IAP setDispName : " + skuItem.getDispName());
                Debug.Log("IAP setDispNote : " + skuItem.getDispNote());

                List<IAPSku.Reward> rewardListOnTemp = skuItem.getRewards();
                List<IAPSku.Reward> rewardList = new List<IAPSku.Reward>();
                for (int j = 0; j < rewardListOnTemp.Count; j++)
                {
                    IAPSku.Reward rewardTemp = new IAPSku.Reward(rewardListOnTemp[j].getItemId(), rewardListOnTemp[j].getItemName());
                    Debug.Log("IAP rewardTemp.setItemId : " + rewardListOnTemp[j].getItemId());
                    Debug.Log("IAP rewardTemp.setItemName : " + rewardListOnTemp[j].getItemName());
                    rewardList.Add(rewardTemp);
                }

                skuTemp.setRewards(rewardList);

                m_listSkuList.Add(skuTemp);

                Debug.Log("IAP End Setting!!");
            }
        }
        else
        {
            Debug.Log("SkuList fail : " + result.getMessage());
            // On failure the default SKU list stands in, and the finished flag stays false so
            // StartSkuList will ask the store again.
            m_listSkuList = ManagerBase<SkuDummyListManager>.getInstance().getDefaultSkuList();
        }
    }

    /// <summary>
    /// Success reply to REGIST_IN_APP_PURCHASE; it builds the store's purchase data from the server
    /// reply and starts the store purchase, which reports to OnPurchase.
    /// </summary>
    public void RegisterResult(params object[] _arglist)
    {
        Debug.Log("IAP Request Success");

        // Every occurrence of the text OrderData": is removed, then every }} becomes }, and the
        // result is handed to PurchaseData unchanged.
        string strPurchaseData = m_strServerResponse.Replace("OrderData\":", "");
        strPurchaseData = strPurchaseData.Replace("}}", "}");

        PurchaseData pData = new PurchaseData(m_strPlatformUserKey, m_strPlatformCode, strPurchaseData);

        // m_strApplicationID starts as a fixed non-null value, so this test blocks the purchase
        // only if other code sets it to null.
        if (m_strApplicationID != null)
        {
            Debug.Log("IAP Start Purchase AppID = " + m_strApplicationID);

            IAP.purchase(pData, new OnPurchaseDelegate(OnPurchase));
        }
    }

    public void RegisterFailed(params object[] _arglist)
    {
        Debug.Log("IAP Request Failed");
        // Releases the shop block first, so the overlay is cleared even when no error code is
        // supplied.
        SetShopEventBlock(false);

        if (_arglist == null)
        {
            return;
        }

        if (_arglist[0] == null)
        {
            return;
        }

        // The first argument must be an integer error code; int.Parse throws on anything else.
        int nErrCode = int.Parse(_arglist[0].ToString());
        UIPopup_Default ui_popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
            string.Format("구매에 실패하였습니다.\nErrorCode : {0}", nErrCode), true);
        // For event packages, closing the error popup refreshes the event package data from the
        // server.
        if (ui_popup != null && m_eBillingShopType == ShopDataManager.eBillingShopType.EBST_EVENT_PACKEGE)
        {
            ui_popup.m_dgSetClose = RefreshEventPackage;
        }
    }

    private void RefreshEventPackage(params object[] _arglist)
    {
        // Sends REQ_EVENT_PACKAGE_INFO and, on success, shows a notice popup keyed
        // "wp_event_shop_287".
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("REQ_EVENT_PACKAGE_INFO", RecvEventPackageRefresh);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("REQ_EVENT_PACKAGE_INFO");
    }

    private void RecvEventPackageRefresh(params object[] _arglist)
    {
        UIEventShop ui = UI_Manager.Instance.GetUI_Script<UIEventShop>(eUI_InstanceType.EUI_EVENT_SHOP);
        UIPopup_Default ui_popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
            "wp_event_shop_287", true);
        if (ui_popup != null && ui != null)
        {
            // Both the button and closing the popup refresh the event shop when it is open.
            ui_popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, ui.ShopRefresh);
            ui_popup.m_dgSetClose = ui.ShopRefresh;
        }

    }

    /// <summary>
    /// Success reply to REQUEST_IAP_VERIFY_INFO; arguments are read as consume transactions, a mail
    /// list and a first-monthly value, so when the first is non-null at least three entries are
    /// needed.
    /// </summary>
    public void VerifyResult(params object[] _arglist)
    {
        // Event package purchases keep the loading block here; every other shop type is released
        // as soon as verification returns.
        if (m_eBillingShopType != ShopDataManager.eBillingShopType.EBST_EVENT_PACKEGE)
        {
            SetShopEventBlock(false);
        }

        nFirstMonthly = 0;

        if (_arglist == null)
        {
            return;
        }

        if (_arglist[0] != null)
        {
            if(_arglist[1] != null)
            {
                mailList = _arglist[1] as List<Mail>;
            }
            else
            {
                mailList = null;
            }

            // Coupon verifications log the coupon reward once, guarded by
            // SDKManager.COUPON_REWARD, and return before anything is consumed.
            if (m_strVerifyType.Contains("COUPON"))
            {
                if(SDKManager.COUPON_REWARD)
                {
                    SDKManager.COUPON_REWARD = false;
                    SendLog.SL_EventCoupon(mailList, string.Empty);
                }

                return;
            }

            if (_arglist[2] != null)
            {
                nFirstMonthly = int.Parse(_arglist[2].ToString());
            }

            List<ConsumeTransaction> ctList = _arglist[0] as List<ConsumeTransaction>;
            if (ctList != null)
            {
                if (ctList.Count > 0)
                {
                    Debug.Log("ctList.Count : " + ctList.Count);

                    // Only the OrderData": prefix is removed here; RegisterResult also collapses
                    // }} to }, but this path does not.
                    string strPurchaseData = m_strServerResponse.Replace("OrderData\":", "");

                    // The boolean tells ConsumeData whether the data came from a new purchase
                    // (true) or a pending-transaction check (false).
                    ConsumeData cData = new ConsumeData(m_eVerifyType == VerifyType.Purchase, strPurchaseData);

                    if (cData.getConsumeData().Count > 0)
                    {
                        UserInfo.getInstance().recentlyData.charging = 1;

                        // Store consumption is asynchronous, and granting and logging wait for
                        // OnConsumeItems.
                        IAP.consumeItems(cData, OnConsumeItems);
                    }
                    else
                    {
                        // An empty consume list shows an error popup only for a fresh purchase;
                        // pending checks fail quietly.
                        if (m_bIsRemainVerify == false)
                        {
                            Debug.Log("getResult : " + cData.getResult() + "\n 로그인 오류가 발생하였습니다.");

                            UIPopup_Default ui_popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
                                "문제가 발생하였습니다.\n 잠시 후 다시 시도해 주시기 바랍니다.", true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every verification, from a purchase, a pending check or elsewhere, goes through here; the
    /// remain flag defaults to true, so only callers that pass false get failure popups.
    /// </summary>
    public void RequestBillingVerify(string _strVerifyType, bool _bIsRemainVerify = true)
    {
        m_bIsRemainVerify = _bIsRemainVerify;
        m_strVerifyType = _strVerifyType;

        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("REQUEST_IAP_VERIFY_INFO", VerifyFailed);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("REQUEST_IAP_VERIFY_INFO", VerifyResult);

        SingletonTemplate<NetworkInstance>.Instance.sendPacket("REQUEST_IAP_VERIFY_INFO", _strVerifyType);
    }

    public void VerifyFailed(params object[] _arglist)
    {
        // Clears the coupon reward flag so a failed verification cannot later trigger the coupon
        // log in VerifyResult.
        SDKManager.COUPON_REWARD = false;

        Debug.Log("IAP Verify Failed");
        SetShopEventBlock(false);

        // Pending-transaction checks run in the background, so their failures are not shown.
        if (m_bIsRemainVerify == true)
        {
            return;
        }

        if (_arglist == null)
        {
            return;
        }

        if (_arglist[0] == null)
        {
            return;
        }

        int nErrCode = int.Parse(_arglist[0].ToString());
        UIPopup_Default ui_popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
            string.Format("구매에 실패하였습니다.\nErrorCode : {0}", nErrCode), true);
    }

    /// <summary>
    /// Releases the shop block and shows a popup only for the response codes listed; any other code
    /// is logged and ignored.
    /// </summary>
    private void IAPErrorProcess(IAPResult _result)
    {
        SetShopEventBlock(false);
        string sErrMsg = string.Empty;

        Debug.Log("IAP Error result.getResponse():" + _result.getResponse() +
            "result.getMessage():" + _result.getMessage());

        switch (_result.getResponse())
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 6:
            case 7:
            case 8:
            case 9:
            case -1008:
            case -1007:
            case -1006:
            case -1004:
            case -1002:
            case -1001:
                // Codes in this group become a string key built from
                // ResultStatusCode.ERROR_MESSAGE_KEY and the code itself, so response 3 looks up
                // the key formatted with 3.
                sErrMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(string.Format(ResultStatusCode.ERROR_MESSAGE_KEY, _result.getResponse()));
                break;
            case 5:
            case -1005:
                // Responses 5 and -1005 share the "PaymentCanceled" message.
                sErrMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PaymentCanceled");
                break;
            default:
                break;
        }

        // An empty lookup result, or a code that is not listed, shows no popup.
        if (!string.IsNullOrEmpty(sErrMsg))
        {
            UIPopup_Default ui_popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, sErrMsg, false, useButton: true);
            ui_popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "확인", null, null, null);
        }
    }

    /// <summary>
    /// Sets the retain flag on the loading indicator's centre element and then starts or ends
    /// loading, so a blocking call and a releasing call must come in pairs.
    /// </summary>
    public void SetShopEventBlock(bool _bActive)
    {
        SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_cCenterRound.m_bIsRetain = _bActive;
        if (_bActive)
        {
            SingletonTemplate<LoadingInstance>.Instance.StartLoading(0);
        }
        else
        {
            SingletonTemplate<LoadingInstance>.Instance.EndLoading(0);
        }
    }
    
    /// <summary>
    /// The lists and shop data are static, so handing them to Common.Util.Del affects every
    /// instance, and Init recreates only the two lists it checks for null.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del(ref m_listPurchases);
        Common.Util.Del(ref m_listSkuList);
        Common.Util.Del(ref m_listVerifyResult);
        Common.Util.Del(ref m_cShopData);
        Common.Util.Del(ref mailList);
    }

    enum VerifyType
    {
        Purchase,
        Remain
    }
}
