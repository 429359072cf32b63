using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using DraveLio.IAP;

public class IAPShop :MonoBehaviour
{
	private string mStoreType = string.Empty;
	private string mGameCode = string.Empty;
	private string mPlatformUserKey = string.Empty;
	private string mPlatformCode = "2";
	
	private User mUser;
	private Regist mRegist;
	
	private enum VerifyType
	{
		Purchase,
		Remain
	};	
	private VerifyType mVerifyType;	
	private List<IAPSku> mSkuList;
	
	private string mAccessToken = "DUMMY_ACCESS_TOKEN";
	static string GAME_SVR_REGIST = "https://api.game-test.example/payment/registration";
	static string GAME_SVR_VERIFY = "https://api.game-test.example/payment/verification";
	
	GUIStyle displayFont;
	GUIStyle textFont;
	
	int layoutBase = 50;

	string guiItemCode = "ITEM01";
	string guiItemAmount = string.Empty;
	string guiItemDesc = string.Empty;
	
	int selStoreType = 0;
	
	string logViewBottom = string.Empty;
	string logViewRight = string.Empty;
	
	string loading = string.Empty;
	Vector2 scrollView = Vector2.zero;
	Vector2 scrollViewVectorBottom = Vector2.zero;
	Vector2 scrollViewVectorRight= Vector2.zero;
	
	bool isSkuFinished = false;
	public string[] itemList;
	
	void Awake() {
		mGameCode = Config.getGameCode();
		mStoreType = Config.getStoreType();
		mPlatformUserKey = Config.getUserKey();
		
		Console.WriteLine("gameCode : " + mGameCode);
		Console.WriteLine("storeType : " + mStoreType);
		Console.WriteLine("mPlatformUserKey : " + mPlatformUserKey);
	}
	
	void Start() {

		displayFont = new GUIStyle();
		displayFont.fontSize = 70;

		textFont = new GUIStyle();
		textFont.fontSize = 20;
		textFont.normal.textColor = Color.white;
		
		DisplayItemList();
		// mUser must be built before createIAP. OnCreateIAP can lead to sendVerify for remaining
		// transactions, which reads mUser.
		SetBillingUserData();
		
		// Leftover transactions are checked only after the store reports a successful setup, in
		// OnCreateIAP.
		IAP.createIAP (mStoreType, true, OnCreateIAP);				
	}
	
	//현재 씬에 대한 스크린을 Draw한다. 매 frame마다 호출
	void OnGUI() {
		SetContentView();
		SetUpdateValue();
	}
	
	private void SetContentView() {
		
		//ScrollBar
		GUI.skin.verticalScrollbarThumb.fixedHeight = 50;
		GUI.skin.verticalScrollbarThumb.fixedWidth = 50;		
		GUI.skin.verticalScrollbar.fixedHeight = 50;
		GUI.skin.verticalScrollbar.fixedWidth = 50;
		 
		GUI.skin.horizontalScrollbarThumb.fixedHeight = 50;
		GUI.skin.horizontalScrollbarThumb.fixedWidth = 50;		
		GUI.skin.horizontalScrollbar.fixedHeight = 50;
		GUI.skin.horizontalScrollbar.fixedWidth = 50;	
		
		// The content rect is twice the screen in each direction, so the whole layout can scroll.
		// Every BeginScrollView here must be closed by an EndScrollView, innermost first.
		scrollView = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), scrollView,
						new Rect(0, 0, Screen.width * 2, Screen.height * 2));
		
		//Guide Title
		GUI.Label(new Rect(150, layoutBase, 100, 50), mStoreType + " Billing", displayFont);
		
		//My Item Info
		GUI.Label(new Rect(20, layoutBase+100, 100, 50), "My Item Info", textFont);
		GUI.Label(new Rect(50, layoutBase+150, Screen.width/2-40 , 70), loading, textFont);
		// The returned index selects into mSkuList in SetUpdateValue. itemList is built with one
		// entry per sku, so the index stays within the list.
		selStoreType = GUI.SelectionGrid(new Rect(20, layoutBase+130, Screen.width/2-40 , 70), selStoreType, itemList, 5);
		GUI.Label(new Rect(60, layoutBase+220, Screen.width/2-40 , 30), guiItemAmount);
		GUI.Label(new Rect(60, layoutBase+260, Screen.width/2-40 , 30), guiItemDesc);

		//Registration
		if (GUI.Button (new Rect(20, layoutBase+420, 500, 100), "Registration"))
		{
			SetBillingRegistData();
			sendRegist(GAME_SVR_REGIST, mStoreType, mGameCode, mUser, mRegist);
		}
		
		//Back Menu
		if (GUI.Button (new Rect(20, layoutBase+540, 500, 100), "Back Menu"))
		{
			// This loads the scene at build index 0.
			Application.LoadLevel(0); //scene ID.
		}
		
		//Output SubView
		scrollViewVectorBottom = GUI.BeginScrollView(new Rect(20, layoutBase+660, 500, 600), 
						scrollViewVectorBottom, new Rect(0, 0, 500, 600));
		logViewBottom = GUI.TextArea(new Rect(0, 0, 500, 600), logViewBottom);
		GUI.EndScrollView();
		
		//Log View
		scrollViewVectorRight = GUI.BeginScrollView(new Rect(550, layoutBase+130, 500, 900), 
					scrollViewVectorRight, new Rect(0, 0, 500, 900));
		logViewRight = GUI.TextArea(new Rect(0, 0, 500, 900), logViewRight);
		GUI.EndScrollView();
		
		// This closes the outer scroll view opened at the top of this method, after both inner log
		// views are closed.
		GUI.EndScrollView();
	}
	
	private void SetUpdateValue() {
		if (isSkuFinished) {
			if (mSkuList != null) {
				if (mSkuList.Count > 0) {
					//초기값 셋팅
					guiItemCode = (mSkuList[selStoreType] as IAPSku).getItemId();
					guiItemAmount = (mSkuList[selStoreType] as IAPSku).getDispAmount();
					guiItemDesc = (mSkuList[selStoreType] as IAPSku).getDispNote();
					return;
				}
			}
			loading = string.Empty;
		} else {
			loading = "loading...";
		}
	}
	
	
	private void SetBillingUserData() {
		
		string userType = "2";					/* 0 = 비회원  2 = 회원인증 */
        string userKey =mPlatformUserKey;			/* 유저 기본키 */		
        string userGameSeq = "testGameSeq";		/* 유저 고유 번호(GameSeq가 없을경우 추후에 확인이 필요할 경우가 있으니, 필수값으로 넣어주세요.) */ 		
		string userIp = "127.0.0.1";			/* 유저 IP */
        string userPhoneNumber = "01000000000";	/* 유져 전화번호(GameSeq가 없을경우 추후에 확인이 필요할 경우가 있으니, 필수값으로 넣어주세요.) */ 			

		mUser = new User(userType, userKey, userGameSeq, userIp, userPhoneNumber);
		
	}
	
	private void SetBillingRegistData() {
		
		// 수신된 샵 데이터 아이템을 기본 설정
		string productId = guiItemCode;
		
		// 수신된 상품이 없는 경우 테스트
		if (productId.Length <= 0) {
			productId = "ITEM01";
		}
		
		//Android의 경우 1 고정
		//iOS 2 = TYPE-1 Consumable용, 4 = TYPE-2 Non Consumable용 서버 확인 필요
		string purchaseType = "1";
		
		string giftFlag = "0";	//0 = 구매,  1 = 선물하기기능, 구매일 경우 그냥 0 입력
		
		string countryCode = "KR"; //@see http://en.wikipedia.org/wiki/ISO_3166-1_alpha-2
		
		//game server language code(not send bank language code)
		//@see http://en.wikipedia.org/wiki/ISO_639-1#List_of_ISO_639-1_codes
		string languageCode = "ko";

		mRegist = new Regist(productId, purchaseType, giftFlag, countryCode, languageCode);
		
	}
	
    public void DisplayItemList() {
    	mSkuList = Config.getItemList();
		
		itemList = new string[ mSkuList.Count ];

		for (int i = 0; i < mSkuList.Count; i++) {
			IAPSku iapSku = mSkuList[i];
			Console.WriteLine("itemId : " + iapSku.getItemId());
			Console.WriteLine("amount : " + iapSku.getAmount());
			Console.WriteLine("currencyCd : " + iapSku.getCurrencyCd());
			Console.WriteLine("currencySymbol : " + iapSku.getCurrencySymbol());
			Console.WriteLine("dispAmount : " + iapSku.getDispAmount());
			Console.WriteLine("dispName : " + iapSku.getDispName());
			Console.WriteLine("dispNote : " + iapSku.getDispNote());
			List<IAPSku.Reward> rewards = iapSku.getRewards();
			for (int j = 0; j < rewards.Count; j++) {
				Console.WriteLine("reward itemId : " + rewards[j].getItemId());
				Console.WriteLine("reward itemName : " + rewards[j].getItemName());
			}
			Console.WriteLine("--------------------");
			itemList[i] = iapSku.getDispName();
		}
		// This reads the first sku, so Config.getItemList() must return at least one item.
		IAPSku initSku =  mSkuList[0];
		guiItemCode = initSku.getDispName();
		guiItemAmount = initSku.getDispAmount();
		guiItemDesc = initSku.getDispNote();
		// Until this is set, SetUpdateValue shows "loading..." and leaves the selection fields
		// alone.
		isSkuFinished = true;
	}
	
	private void ToastLog(String tag, String message) {
		// Both views grow with every call and are never trimmed.
		logViewRight = 
			logViewRight + tag + " : " + message + "\n";
		logViewBottom = 
			logViewBottom + tag + " : " + message + "\n";
	}
	
	public void OnCreateIAP(IAPResult result) {
		Console.WriteLine(" -> " + result.getResponse());
		Console.WriteLine(" -> " + result.getMessage());
		if (result.isSuccess()) {				
			//OK			
			IAP.getRemainTransactions(OnGetRemainTransactions);
		}
	}
	
	/// <summary>
	/// Leftover store transactions are sent to the server with verifyType "RM". Consumption happens
	/// later in onVerify, and only if the server returns items.
	/// </summary>
	public void OnGetRemainTransactions(IAPResult result, List<Purchase> purchases) {		
		Console.WriteLine(" -> " + result.getResponse());
		Console.WriteLine(" -> " + result.getMessage());

		if (result.isSuccess()) {			
			if (purchases != null) {
				if (purchases.Count > 0) {
					Console.WriteLine(" -> " + purchases.Count);
					RemainData remainData = new RemainData(purchases);

					//@See Attention Example		
					//---Business logic---
					List<Purchase> remainList = remainData.getRemainData();
					StringBuilder strPuchaese = new StringBuilder();
					// The purchases are written as one JSON array and sent as a single "purchases"
					// form field.
					LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter(strPuchaese);
					jsonWriter.WriteArrayStart();
					for(int i = 0 ; i < remainList.Count ; i++) {
						Purchase pu = purchases[i];
						pu.toJSONWriter(ref jsonWriter);
					}
					jsonWriter.WriteArrayEnd();

					//Recommending that send all data
					//purchases - Parameter name of the server
					Console.WriteLine(" -> " + strPuchaese.ToString());

					// onVerify and OnConsumeItems read this field later, so it must be set before
					// sendVerify starts the request.
					mVerifyType = VerifyType.Remain;
					if (remainList.Count > 0) {
						sendVerify(GAME_SVR_VERIFY, remainData.getStoreType(), mGameCode,
					           remainData.getApplicationId(), "RM", mUser, 
					           strPuchaese.ToString());
					} else {
						ToastLog("200", "Result Success - Not Exist Data");
					}
					return;
				}
			}
		}
		
		// This is reached when the call failed, or when it succeeded with a null or empty list.
		if (!result.isSuccess()) {
			ToastLog("200", "Error : Check Network Connect Or Certification of SSL");
		} else {
			ToastLog("200", "Result Success - Not Exist Data");
		}
	}
	
	public void OnPurchase (IAPResult result, Purchase purchase) {
		Console.WriteLine(" -> " + result.getResponse());
		Console.WriteLine(" -> " + result.getMessage());

		if (result.isSuccess()) {
			if (purchase != null) {
				StringBuilder strPuchaese = new StringBuilder();
				LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter(strPuchaese);
				// A single purchase is still wrapped in an array, so the server gets the same
				// shape as in the remain flow.
				jsonWriter.WriteArrayStart();
				purchase.toJSONWriter(ref jsonWriter);
				Console.WriteLine(" -> " + purchase.toJSONString());			
				jsonWriter.WriteArrayEnd();
				Console.WriteLine(" -> " + strPuchaese.ToString());
				// Set before sendVerify, because onVerify passes it to ConsumeData and
				// OnConsumeItems branches on it.
				mVerifyType = VerifyType.Purchase;
				Console.WriteLine(" -> " + purchase.getStoreType() + " / " + purchase.getApplicationId());
				sendVerify(GAME_SVR_VERIFY, purchase.getStoreType(), mGameCode,
				           purchase.getApplicationId(), "PU", mUser, 
				           strPuchaese.ToString());
				return;
			}
		}
		ToastLog("200", "ERROR : " + result.getResponse() + "\nMessage : " + result.getMessage() + "\n");
	}
	
	public void OnConsumeItems(IAPResult result) {
		Console.WriteLine(" -> " + result.getResponse());
		Console.WriteLine(" -> " + result.getMessage());

		if (result.isSuccess()) {
			ToastLog("200", "Consume Item Success");

			if (mVerifyType == VerifyType.Purchase) {
				//@See getPurchaseData
				//결과 값을 받지 못했을 경우
				//(response:300, message:주문이 취소되었습니다.) : Activity를 닫았을 경우
				//(response:200, message:구매에 성공하였습니다.) : 구매 성공
				ToastLog("200", "Check Buy - Send purchases Parameter");
			}
		} else {
			ToastLog("200", "Error : Check getPurchaseData response : " + result.getMessage());
		}
	}
		
	/**
	 *  @return 구매 아이템 이름, 가격등 구매창에 필요한 정보
	 *  
	 *  IAPResult result는 서버 통신에 대한 정보 임으로 로그 용도 외에
	 *  정확한 Billing Process를 통과 여 부에 대한 의미는 없음
	 *  
	 *  결제 성공 실패여부는 Json으로 표현 된 StringBuilder response를 parsing해야 한다.
	 *  
	 *  샘플 코드 내 isSuccess는 단순히 서버 통신이 성공했는지 여부이다.
	 *  (네트워크 및 SSL 검증 실패 , 403 Package Name 검증 실패 등)
	 *  
	 *  @see  Demo - BillingResult isSuccess 함수 참조
	 */
	public void onRegist(int errorCode, String response) {
		if (errorCode == 0) {
			//@See getPurchaseData
		} else {
			ToastLog("200" , "Error :" + errorCode + "\n");
			return;
		}

		//token값을 추가로 셋팅해자
		PurchaseData purchaseData = new PurchaseData(mPlatformUserKey, mPlatformCode, response);
		// A result of 0 from the parsed response is the only case that starts a store purchase.
		// Otherwise the code is logged.
		if (purchaseData.getResult() == 0) {
			Console.WriteLine("ApplicationID:" + purchaseData.getApplicationId() + ", "
			             	+ "TransactionID:" + purchaseData.getTransactionId());
			// The access token is attached to purchaseData before it is handed to IAP.purchase.
			purchaseData.setAccessToken(mAccessToken);
			//@See Demo OnGetRemainTransactions
			IAP.purchase (purchaseData, OnPurchase);				
		} else {
			ToastLog("200" , "Error :" + purchaseData.getResult() + "\n");
		}
	}
	
	/**
	 *  Demo onConsumeItems전에 수신 했을 때에 호출 된다.
	 *  
	 *  ConsumeData.getConsumeData()에 데이터가 있는 경우 :
	 *  	Demo IAP.consumeItems(new ConsumeData(response), this);를 호출하여 Native에 Consume 요청
	 *   
	 *  ConsumeData.getConsumeData()에 데이터가 없는 경우 : 
	 *  	Client(IAP-Sample)에서 처리해야 하는 데이터가 없으니 바로 게임 실행
	 *  
	 *  @param int errorCode
	 *  	sendVerify에서 수신한 값
	 *  
	 *  @param String response
	 *  	서버로부터 수신한 결제 검증 응답 값
	 *
	 *  @return void
	 */
	public void onVerify(int errorCode, String response) {
		//서버 전송  www.error == null일 경우 무조건 0
		if (errorCode == -999) {
			// -999 is the value WaitForVerifyRequest keeps when the request reported an error.
			ToastLog("200" , "Verify Error : " + errorCode + "\n");
		} else {
			// The flag tells ConsumeData whether this response belongs to a new purchase or to
			// leftover transactions.
			ConsumeData consumeData = new ConsumeData(mVerifyType == VerifyType.Purchase, response);
			// Nothing is consumed when the server's answer yields no items. The parsed result code
			// is logged instead.
			if (consumeData.getConsumeData().Count > 0) {
				IAP.consumeItems(consumeData, OnConsumeItems);
			} else {
				ToastLog("200", "Verify Error : " + consumeData.getResult() + "\n");
			}
		}
	}
	
	/**
	 *  Data send 모듈을 변경하는데 SDK Side에서 수정할 사항이 딱히 없음.
	 *  Help SDK
	 *  
	 *  Callback - onRegist
	 *  
	 *  @param String url 구매 등록 서버 URL
	 *  
	 *  @param String storeType 마켓 Json String
	 *  
	 *  @param String gameCode 게임 승인코드
	 *  @param User user 인증 Json String
	 *  @param Regist regist 등록 Json String
	 */
	public void sendRegist(string url, string storeType, string gameCode, User user, Regist regist) {
		WWWForm form = new WWWForm();
		form.AddField("version", "0.1");
		form.AddField("storeType", storeType);
		
		form.AddField("gameCode", gameCode);
		form.AddField("userType", user.UserType);
		form.AddField("userKey", user.UserKey);		
		form.AddField("userGameSeq", user.UserGameSeq);		
		form.AddField("userIp", user.UserIp);		
		form.AddField("userPhoneNumber", user.UserPhoneNumber);		
		
		form.AddField("productId", regist.ProductId);		
		form.AddField("purchaseType", regist.PurchaseType);		
		form.AddField("giftFlag", regist.GiftFlag);		
		form.AddField("countryCode", regist.CountryCode);		
		form.AddField("languageCode", regist.LanguageCode);
		
		// The request starts here, and the coroutine waits for it to finish before calling
		// onRegist.
		WWW www = new WWW(url, form);
		StartCoroutine(WaitForRegistRequest(www));
	}
	
	public IEnumerator WaitForRegistRequest(WWW www) {
		yield return www;
		int result = -999;
		if (www.error == null) {
			result = 0;
			Console.WriteLine("Register success : " + www.text);
		} else {
			Console.WriteLine("Register error : " + www.error);			
		}

		onRegist(result, www.text);
	}
	
	/**
	*  @param String storeType The Market Type such as Google.
	*  @param String gameCode The Game Code
	*  @param String applicationId String is received from SDK. 
	*  @param String verifyType If Purchase, "PU" or if Remain, "RM".
	*  @param User user User is type defined by IAPSDK
	*  @param String purchases If Purchase, return of Demo.OnPurchase(IAPResult result, Purchase purchase)'s purchase.toJSONString() 
	*  							If Remain, return of Demo.OnGetRemainTransactoins(IAPResult result, List<Purchase> purchases)'s remainList's json string 
	*/
	
	public void sendVerify(string url, string storeType, string gameCode,
	            string applicationId, string verifyType,
				User user, string purchases) {

		WWWForm form = new WWWForm();
		form.AddField("version", "0.1"); //String from SDK
		// The store type is lowercased for verification only. sendRegist sends it unchanged.
		form.AddField("storeType", storeType.ToLower());
		form.AddField("gameCode", gameCode);
		
		form.AddField("applicationId", applicationId);
		// This is "PU" for a new purchase or "RM" for leftover transactions, matching mVerifyType.
		form.AddField("verifyType", verifyType);
		
		//用户信息
		form.AddField("userType", user.UserType);
		form.AddField("userKey", user.UserKey);		
		form.AddField("userPhoneNumber", user.UserPhoneNumber);		
		
		form.AddField("purchases", purchases);

		WWW www = new WWW(url, form);
		StartCoroutine(WaitForVerifyRequest(www));
	}
	
	public IEnumerator WaitForVerifyRequest(WWW www) {
		yield return www;
		
		int result = -999;
		if (www.error == null) {
			result = 0;
			Console.WriteLine("Verify success : " + www.text);
		} else {
			Console.WriteLine("Verify error : " + www.error);			
		}
		
		onVerify(result, www.text);
	}
}
