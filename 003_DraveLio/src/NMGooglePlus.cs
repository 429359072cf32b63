using System.Collections.Generic;

public class NMGooglePlus
{
	/// <summary>
	/// Callbacks are stored untyped in sHandlerMap under a numeric id, so the native layer reports
	/// back with that id, not the delegate.
	/// </summary>
	public delegate void RequestMyProfileDelegate (NMResult result, NMGooglePlusProfile googlePlusProfile);
	/// <summary>
	/// Friends arrive split into two lists: those who have the app and those who do not.
	/// </summary>
	public delegate void RequestFriendsDelegate (NMResult result, List<NMGooglePlusProfile> appFriendProfileList, List<NMGooglePlusProfile> nonAppFriendProfileList);

	/// <summary>
	/// Requests user game profile info to google plus server.
	/// </summary>
	public static void RequestMyProfile (RequestMyProfileDelegate callback)
	{
		NMLog.Log ("RequestMyProfile");
		
		// -1 is sent when no callback is given, so nothing is stored in the map for this request.
		int callbackId = -1;
		
		if (callback != null) {
			callbackId = BribeZaController.getHandlerNum ();
			// Dictionary.Add throws on a duplicate key, so each id from getHandlerNum must be
			// unused in sHandlerMap.
			BribeZaController.sHandlerMap.Add (callbackId, callback);
		}
		
		BribeZaController.nm_googlePlus_requestMyProfile (callbackId);
	}

	/// <summary>
	/// Requests list of friends who currently login google plus.
	/// </summary>
	public static void RequestFriends (RequestFriendsDelegate callback)
	{
		NMLog.Log ("RequestFriends");
		
		int callbackId = -1;
		
		if (callback != null) {
			callbackId = BribeZaController.getHandlerNum ();
			BribeZaController.sHandlerMap.Add (callbackId, callback);
		}
		
		BribeZaController.nm_googlePlus_requestFriends (callbackId);
	}
}
