/// <summary>
/// Forwards a profile request to the native bridge, first storing any given callback under a new
/// handler number so the response can reach it.
/// </summary>
public class NMNaver
{
	public delegate void RequestMyProfileDelegate (NMResult result, NMNaverProfile naverProfile);

	/// <summary>
	/// Requests the user's profile information.
	/// </summary>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("RequestMyProfile");
		
		// Stays -1 when no callback is given, and no handler map entry is added.
		int callbackId = -1;
		
		if (callback != null) 
		{
			callbackId = BribeZaController.getHandlerNum ();
			BribeZaController.sHandlerMap.Add (callbackId, callback);
		}
		
		BribeZaController.nm_naver_requestMyProfile (callbackId);
	}
}
