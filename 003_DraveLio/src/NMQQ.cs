using UnityEngine;
using System.Collections.Generic;

public class NMQQ
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMQQProfile qqProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMQQProfile> appFriendProfileList, List<NMQQProfile> nonAppFriendProfileList);
	
	/// <summary>
	/// Requests the user's profile information.
	/// </summary>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log("called NMQQ.RequestMyProfile : ");
		
		// Stays -1 when no callback is given, so nothing is added to the handler map for this
		// request.
		int delegateIndex = -1;
		if(null != callback)
		{
			delegateIndex = BribeZaController.getHandlerNum();
			// Registered before the request is sent, keyed by the same index that goes along with
			// it.
			BribeZaController.sHandlerMap.Add(delegateIndex, callback);
		}
		BribeZaController.nm_qq_requestMyProfile(delegateIndex);
	}
	
	/// <summary>
	/// Requests the user's friends information. Only about ones who played this game and ones who didn't.
	/// </summary>
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log("called NMQQ.RequestFriends : ");
		
		// As in RequestMyProfile, -1 means no callback and no map entry.
		int delegateIndex = -1;
		if(null != callback)
		{
			delegateIndex = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(delegateIndex, callback);
		}
		BribeZaController.nm_qq_requestFriends(delegateIndex);
	}
	
}
