/*
 * Gives the Game Center calls on a platform that has no Game Center. Each method logs that it was
 * called and then answers at once without keeping any state. The request and authenticate methods
 * invoke their callback synchronously with a fixed "Not support for this platform." result and
 * null data. The plain getters return false or null, and ObserveAuthStatus reports Logout. Because
 * nothing is stored, calls can come in any order and can repeat.
 */
using System.Collections.Generic;
using UnityEngine;

public class NMAppleGameCenter
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMAppleGameCenterProfile appleGameCenterProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMAppleGameCenterProfile> appFriendProfileList, List<NMAppleGameCenterProfile> nonAppFriendProfileList);
	public delegate void AuthenticateDelegate(NMResult result);
	public delegate void ObserveAuthStatusDelegate(NMAppleGameCenterAuthStatus authStatus);
	
	
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log("NMAppleGameCenter.requestMyProfile() is called.");
		
		// The callback runs before this method returns, so the caller gets the result inside this
		// call and not in a later frame.
		NMResult result = new NMResult(NMResultCode.NONE, 196611, "Not support for this platform.");
		callback(result, null);
	}
	
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log("NMAppleGameCenter.requestFriends() is called.");
		
		NMResult result = new NMResult(NMResultCode.NONE, 196611, "Not support for this platform.");
		// Both friend lists arrive as null, not empty, so a callback that iterates them has to
		// check for null first.
		callback(result, null, null);
	}

	public static void Authenticate(AuthenticateDelegate callback)
	{
		NMLog.Log("NMAppleGameCenter.Authenticate() is called.");

		NMResult result = new NMResult(NMResultCode.NONE, 196611, "Not support for this platform.");
		callback(result);
	}
	
	public static bool IsAuthenticated ()
	{
		NMLog.Log("NMAppleGameCenter.isAuthenticated() is called.");
		NMLog.Log("No effect for this platform.");
		
		// This is false on every call, so code that gates on authentication always takes the
		// unauthenticated branch here.
		return false;
	}
	
	public static string PlayerID()
	{
		NMLog.Log("NMAppleGameCenter.playerID() is called.");
		NMLog.Log("No effect for this platform.");
		
		// The result is null, not an empty string.
		return null;
	}
	
	public static void OpenGameCenterApp()
	{
		NMLog.Log("NMAppleGameCenter.openGameCenterApp() is called.");
		NMLog.Log("No effect for this platform.");
	}

	public static void ObserveAuthStatus (ObserveAuthStatusDelegate callback)
	{
		NMLog.Log("NMAppleGameCenter.ObserveAuthStatus() is called.");
		NMLog.Log("No effect for this platform.");

		// The callback runs once with Logout, and because nothing is kept, no later status change
		// is ever reported to it.
		callback(NMAppleGameCenterAuthStatus.Logout);
	}
}
