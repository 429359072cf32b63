using UnityEngine;

namespace DraveLio.IAP
{
	// Purchase를 통합하기 위한 인터페이스
	internal interface IPurchase
	{
		// 트렌젝션 아이디 (nPurchase.aid)
		long             getTransactionId();

		/// <summary>
		/// This is the only setter in the interface. The transaction id can be assigned through it,
		/// while every other value is read-only.
		/// </summary>
		void             setTransactionId(long transactionId);

		// 상품 식별자
		string           getProductId();

		// 마켓에서 제고하는 트렌젝션 ID 
		string           getTransactionIdOnMarket();

		// 상품가격 조회 국가 코드
		string           getCurrencyCodeOnMarket();

		// Micros 단위의 상품 금액 
		string           getAmountMicrosOnMarket();

		// 사용자의 단말기 IP
		string           getIpaddr();

		// 마켓에서 받은 구매영수증정보
		string           getPurchaseData();

		// 마켓에서 구매영수증을 서명한 서명값
		string           getSignature();

		// FYI. 사용안함
		string           getReceipt();

		// 구매 프로모션 정보 ( 'AD' or 'TV' or 'SH' )
		string           getPromoFlag();

		// FYI. 사용안함
		string           getAdid();

		// SDK 버젼 ( getVersion() )
		string           getSdkVersion();

		// Platform ID ( "App" )
		string           getPlatformId();

		// NMSDK에서 가져온 DeviceKey
		string           getNMDeviceKey();

		// 객체를 조합한 JSON 형태의 string을 리턴
		string           toJSONString();

	}
}
