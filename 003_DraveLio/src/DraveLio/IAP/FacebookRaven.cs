using UnityEngine;

using LitJson;
using System.Text;

namespace DraveLio.IAP {
	//----------------------------------------------------------------------
	// Android/Android-AM/Unity Editor

#if (UNITY_ANDROID || UNITY_EDITOR)
	internal sealed class FacebookRaven : MonoBehaviour, IIAP {
		private static FacebookRaven _instance;
		private OnCallback callback;

		private string storeType;
		private string applicationId;
		private long transactionId;
		private string userId;
		private string itemId;

		private static string objectName = "FacebookRaven";

		#region DO_NOT_USE_METHOD
		private void Awake() {
		}	// end of Awake

		public static FacebookRaven Instance {
			get {
				if(null == _instance) {
					_instance = GameObject.FindObjectOfType(typeof(FacebookRaven)) as FacebookRaven;

					if(null == _instance) {
						_instance = new GameObject(objectName).AddComponent<FacebookRaven>();
						DontDestroyOnLoad(_instance);
					}	// end of if
				}	// end of if

				return _instance;
			}	// end of get
		}	// end of Instance
		#endregion	// DO_NOT_USE_METHOD




		#region IIAP_IMPLEMENTATION
		public void setZone(string zone) {
		}	// end of setZone

		public void setUseNmsLog(bool isUsed) {
		}	// end of setUseNmsLog

		public void setUseSkuAlert(bool isUsed) {
		}	// end of setUseSkuAlert

		public void setNmsLogUrl(string url) {
		}	// end of setNmsLogUrl

		public void createIAP(StoreType storeType, bool debuggable, OnCallback listener) {
			this.storeType = storeType.ToString();
			this.callback = listener;

			IAPResult result = new IAPResult(ResultCode.NO_SUPPORTED_API, "IAP does not supported on this operation system.");
			callback.onResponse(CallbackType.CREATE, result.toJSONString());
		}	// end of createIAP

		public void createIAP(string storeType, bool debuggable, OnCallback listener) {
			this.callback = listener;

			IAPResult result = new IAPResult(ResultCode.NO_SUPPORTED_API, "IAP does not supported on this operation system.");
			callback.onResponse(CallbackType.CREATE, result.toJSONString());
		}	// end of createIAP

		public void getRemainTransactions(OnCallback listener) {
			this.callback = listener;
		}	// end of getRemainTransactions

		public void consumeItems(ConsumeData consumeData, OnCallback listener) {
			this.callback = listener;
		}	// end of consumeItems

		public void purchase(PurchaseData purchaseData, OnCallback listener) {
			this.callback = listener;

			transactionId = purchaseData.getTransactionId();
			userId = purchaseData.getAccountSeq();
			itemId = purchaseData.getProductId();

			if(0 == transactionId || null == userId || userId.Length <= 0 ||
				null == itemId || itemId.Length <= 0) {
				IAPResult result = new IAPResult(ResultCode.PARAMETER_INVALIDATE, "PurchaseData value is wrong.");
				callback.onResponse(CallbackType.PURCHASE, result.toJSONString());
				return;
			}	// end of if
		}	// end of purchase

		public void skuList(SkuData skuData, OnCallback listener) {
			this.callback = listener;

			IAPResult result = new IAPResult(ResultCode.NO_SUPPORTED_API, "IAP does not supported on this operation system.");
			callback.onResponse(CallbackType.SKULIST, result.toJSONString());
		}	// end of skuList

		public void antiFraud(TransactionData transactionData, OnCallback listener) {
			this.callback = listener;
		}	// end of antiFraud
		#endregion	// IIAP_IMPLEMENTATION




		public string makePurchaseData(ref JsonData data) {
			string price = string.Empty;
			string currenceCode = string.Empty;

			price = data["price"].ToString();
			currenceCode = data["currency_code"].ToString();

			// for backOffice Infomation data
			StringBuilder builder = new StringBuilder();
			JsonWriter writer = new JsonWriter(builder);
			writer.WriteObjectStart();
			writer.WritePropertyName("applicationId");		writer.Write(applicationId);
			writer.WritePropertyName("userId");				writer.Write(userId);
			writer.WritePropertyName("adid");				writer.Write(data["adid"].ToString());
			writer.WritePropertyName("campaign");			writer.Write(data["campaign"].ToString());
			writer.WritePropertyName("click_time");			writer.Write(data["click_time"].ToString());
			writer.WritePropertyName("install_time");		writer.Write(data["install_time"].ToString());
			writer.WriteObjectEnd();

			// purchase data.
			Purchase purchase = new Purchase(storeType,
				applicationId, transactionId,
				itemId, price,
				builder.ToString(),
				currenceCode, currenceCode,
				string.Empty, string.Empty,
				"m", "QUASAREN", string.Empty,
				userId, string.Empty);

			return purchase.toJSONString();
		}	// end of makePurchaseData
	}	// end of FacebookRaven
#endif	// UNITY_ANDROID || UNITY_EDITOR // AND-AM/EDITOR
	//----------------------------------------------------------------------





	//----------------------
	// IOS
	// SendMessage()
#if UNITY_IOS
	internal sealed class IOSRaven : MonoBehaviour, IIAP {
		private static IOSRaven _instance;
		private static OnCallback callback;

		private static string objectName = "IOSRaven";

		#region DO_NOT_USE_METHOD
		private void Awake() {
		}	// end of Awake

		public static IOSRaven Instance {
			get {
				if(null == _instance) {
					_instance = GameObject.FindObjectOfType(typeof(IOSRaven)) as IOSRaven;

					if(null == _instance) {
						_instance = new GameObject(objectName).AddComponent<IOSRaven>();
						DontDestroyOnLoad(_instance);
					}	// end of if
				}	// end of if

				return _instance;
			}	// end of get
		}	// end of Instance
		#endregion	// DO_NOT_USE_METHOD




		#region FUNTION_BY_IOS
		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_setZone(string _zone);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_setUseQuasarenLog(string _used);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_setUseSkuAlert(string _used);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_setQuasarenLogUrl(string _url);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_purchase(string _object, string _callback, string _purchaseInfo);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_getReaminTransactions(string _object, string _callback);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_consume(string _object, string _callback, string _purchasesList);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_skuList(string _object, string _callback, string _skuInfo);

		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void	_antiFraud(string _object, string _callback, string _transactionInfo);
		#endregion	// FUNTION_BY_IOS




		#region IIAP_IMPLEMENTATION
		public void setZone(string zone) {
			_setZone(zone);
		}	// end of setZone

		public void setUseNmsLog(bool isUsed) {
			string used = isUsed ? "true" : "false";
			_setUseQuasarenLog(used);
		}	// end of setUseNmsLog

		public void setUseSkuAlert(bool isUsed) {
			string used = isUsed ? "true" : "false";
			_setUseSkuAlert(used);
		}	// end of setUseSkuAlert

		public void setNmsLogUrl(string url) {
			_setQuasarenLogUrl(url);
		}	// end of setNmsLogUrl

		public void createIAP(StoreType storeType, bool debuggable, OnCallback listener) {
			callback = listener;

			IAPResult result = new IAPResult(ResultCode.OK, "");
			callback.onResponse(CallbackType.CREATE, result.toJSONString());
		}	// end of createIAP

		public void createIAP(string storeType, bool debuggable, OnCallback listener) {
			callback = listener;

			IAPResult result = new IAPResult(ResultCode.OK, "");
			callback.onResponse(CallbackType.CREATE, result.toJSONString());
		}	// end of createIAP

		public void getRemainTransactions(OnCallback listener) {
			callback = listener;
			_getReaminTransactions(objectName, "onGetRemainTransactions");
		}	// end of getRemainTransactions

		public void consumeItems(ConsumeData consumeData, OnCallback listener) {
			callback = listener;
			_consume(objectName, "onConsumeItems", consumeData.toJSONString());
		}	// end of consumeItems

		public void purchase(PurchaseData purchaseData, OnCallback listener) {
			callback = listener;
			_purchase(objectName, "onPurchase", purchaseData.toJSONString());
		}	// end of purchase

		public void skuList(SkuData skuData, OnCallback listener) {
			callback = listener;
			_skuList(objectName, "onSkuList", skuData.toJSONString());
		}	// end of skuList

		public void antiFraud(TransactionData transactionData, OnCallback listener) {
			callback = listener;
			_antiFraud(objectName, "onFraud", transactionData.toJSONString());
		}	// end of antiFraud
		#endregion	// IIAP_IMPLEMENTATION




		#region ON_MESSAGE_LISTENER
		public void onCreateIAP(string response) {
			callback.onResponse(CallbackType.CREATE, response.ToString());
		}	// end of onCreateIAP

		public void onInitialize(string response) {
			callback.onResponse(CallbackType.INITIALIZE, response.ToString());
		}	// end of onInitialize

		public void onGetRemainTransactions(string response) {
			callback.onResponse(CallbackType.GETREMAIN, response.ToString());
		}	// end of onGetRemainTransactions

		public void onConsumeItems(string response) {
			callback.onResponse(CallbackType.CONSUME, response.ToString());
		}	// end of onConsumeItems

		public void onPurchase(string response) {
			callback.onResponse(CallbackType.PURCHASE, response.ToString());
		}	// end of onPurchase

		public void onSkuList(string response) {
			callback.onResponse(CallbackType.SKULIST, response.ToString());
		}	// end of onSkuList

		public void onFraud(string response) {
			callback.onResponse(CallbackType.ANTIFRAUD, response.ToString());
		}	// end of onFraud
		#endregion	// ON_MESSAGE_LISTENER
	}	// end of IOSRaven
#endif	// UNITY_IOS
	//---------------------- IOS
}	// end of namespace DraveLio.IAP
