/*
 * Starts profile and friend requests on the native side and routes their results back by handle. A
 * non-null callback is registered in BribeZaController.sHandlerMap under a fresh number from
 * getHandlerNum, and that number goes to the native call. The callback is not invoked in this
 * class.
 */
using System.Collections.Generic;

public class NMEveryFenreto
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMEveryFenretoProfile everyFenretoProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMEveryFenretoProfile> appFriendProfileList, List<NMEveryFenretoProfile> nonAppFriendProfileList);
	
	
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log("NMEveryFenreto.requestMyProfile() is called.");
		
		// -1 marks that no callback was registered, so no map entry exists to receive the answer.
		int handlerNum = -1;
		if (callback != null)
		{
			handlerNum = BribeZaController.getHandlerNum();
			// Registration comes before the native call so that the handle is already mapped by
			// the time a result can come back.
			BribeZaController.sHandlerMap.Add(handlerNum, callback);
		}
		
		BribeZaController.nm_everyFenreto_requestMyProfile(handlerNum);
	}
	
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log("NMEveryFenreto.requestFriends() is called.");
		
		int handlerNum = -1;
		if (callback != null)
		{
			handlerNum = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handlerNum, callback);
		}
		
		BribeZaController.nm_everyFenreto_requestFriends(handlerNum);
	}
}
