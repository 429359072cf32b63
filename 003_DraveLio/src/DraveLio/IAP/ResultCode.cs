/*
 * Integer status codes that IAPResult carries to OnCallback listeners, where 0 means success.
 */
namespace DraveLio.IAP {
	public class ResultCode {
		public static int OK = 0;
		public static int INITIALIZE_FAIL = 1;
		public static int PARAMETER_INVALIDATE = 2;
		public static int MARKET_ERROR = 3;
		/// <summary>
		/// The Android/editor FacebookRaven returns this from createIAP and skuList.
		/// </summary>
		public static int NO_SUPPORTED_API = 4;
		public static int EXCEPTION_OCCURE = 6;
		public static int NO_SUPPORTED_GOOGLEPLAY = 8;
		public static int ITEM_INVALIDATE = 8;
		public static int PURCHASE_INCOMPLETE = 9;
	}	// end of class ResultCode
}	// end of namespace DraveLio.IAP
