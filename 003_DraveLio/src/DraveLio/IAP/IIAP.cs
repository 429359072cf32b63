using UnityEngine;

namespace DraveLio.IAP
{
    /// <summary>
    /// Every request reports back through its OnCallback listener rather than a return value, since
    /// all methods are void. By its own summary, purchase needs IAP initialised first, so createIAP
    /// comes before the calls below. createIAP has two overloads: one takes the StoreType enum, the
    /// other a store name as a string. The summaries say purchase, skuList and antiFraud answer
    /// with the PURCHASE, SKULIST and ANTIFRAUD callback types. antiFraud registers purchases left
    /// unfinished when the app was closed mid-purchase.
    /// </summary>
    internal interface IIAP
    {
        /// <summary>
        /// 서버의 zone을 설정한다.
        ///
        /// @param zone
        ///            조회할 서버의 zone. ('alpha' or 'beta' or 'real')
        /// </summary>
        void setZone(string zone);


        /// <summary>
        /// NMS 로그 설정을 변경한다.  
        ///
        /// @param isUsed
        ///            NMS 로그 사용 여부. (true(default) or false)
        /// </summary>
        void setUseNmsLog(bool isUsed);


        /// <summary>
        /// SKU 조회에 에러가 발생했을 때의 AS 팝업 설정을 변경한다.  
        ///
        /// @param isUsed
        ///            AS 팝업 설정. (true(default) or false)
        /// </summary>
        void setUseSkuAlert(bool isUsed);


        /// <summary>
        /// NMS 로그 URL 설정을 변경한다.  
        ///
        /// @param url
        /// </summary>
        void setNmsLogUrl(string url);


        /// <summary>
        /// 전달된 마켓 타입에 맞게 IAP의 초기화 및 마켓상점의 초기화를 요청한다.
        /// @param storeType
        ///            StoreType의 멤버
        ///            (@see StoreType)
        /// @param debuggable
        ///            상점 서버통신시 서버의 Debug level을 설정
        /// @param listener
        ///            CreateIAP callback을 받는 인터페이스 (@see
        ///            OnCallback)
        /// </summary>
        void createIAP(StoreType storeType, bool debuggable, OnCallback listener);


        /// <summary>
        /// 전달된 마켓 타입에 맞게 IAP의 초기화 및 마켓상점의 초기화를 요청한다.
        /// @param storeType
        /// @param debuggable
        /// @param listener
        /// </summary>
        void createIAP(string storeType, bool debuggable, OnCallback listener);


        /// <summary>
        /// 서버에서 지정된 재시도까지 트랜잭션 내역을 요청한다.
        /// @since 2.10.0
        /// @param listener
        ///            OnCallback
        /// </summary>
        void getRemainTransactions(OnCallback listener);


        /// <summary>
        /// 서버에게 소모형으로 상품정보 등록을 요청한다.
        /// @param consumeData
        /// @see ConsumeData
        /// @param listener
        /// @since 2.10.0
        ///
        /// </summary>
        void consumeItems(ConsumeData consumeData, OnCallback listener);


        /// <summary>
        /// 소모성 상품에 대하여 상품상세정보를 서버에 보고하고, 서버로부터 html과 nmCode를 받아온다.
        /// 이 과정을 수행하기 위해 IAP를 초기화 해야 하며, 성공할 경우 callback으로 데이터가 전달 된다.
        /// 구매 결과는 {@link CallbackType#PURCHASE} 콜백함수를 통해 결과값을 받는다.
        /// @param purchaseData
        /// @see PurchaseData
        /// @param listener
        /// @see OnCallback
        /// @since 2.12.0
        /// </summary>
        void purchase(PurchaseData purchaseData, OnCallback listener);


        /// <summary>
        /// 이용유저별 상품별 구매횟수증가 정보를 조회 한다.
        /// SKU 조회 시도 결과는 {@link CallbackType#SKULIST} 콜백함수를 통해 결과값을 받는다.
        /// @param skuData
        /// @see SkuData
        /// @param listener
        /// @see OnCallback
        /// @since 2.12.0
        /// </summary>
        void skuList(SkuData skuData, OnCallback listener);


        /// <summary>
        /// 구매 요청(IAP.purchase 호출) 이후 구매 처리 완료 전 사용자가 앱을 강제 종료할 수 있는 케이스에서
        /// 처리되지 않은 구매 건들을 서버에 등록한다.(Case 3)
        /// 구매 처리 결과는 {@link CallbackType#ANTIFRAUD} 콜백함수를 통해 확인 가능하다.
        /// @param transactionData
        /// @see TransactionData
        /// @param listener
        /// @see OnCallback
        /// @since 2.12.0
        /// </summary>
        void antiFraud(TransactionData transactionData, OnCallback listener);
    }
}
