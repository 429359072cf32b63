/*
 * Wraps the native Facebook calls on BribeZaController. Each method logs, stores any supplied
 * delegate in BribeZaController.sHandlerMap under a fresh id from getHandlerNum, turns list or
 * dictionary arguments into LitJson strings, and passes everything with that id to one
 * nm_facebook_* function. The delegate types declare what each reply carries, but none is invoked
 * here. AddPermissions is the one call with no delegate and no id.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class NMFacebook {
	public delegate void RequestMyProfileDelegate(NMResult result, NMFacebookProfile facebookProfile);
	
	public static void RequestMyProfile(RequestMyProfileDelegate callback) {
		NMLog.Log("NMFacebook.RequestMyProfile() called.");
		
		// -1 is the id sent when no callback is given, so nothing is stored in the handler map for
		// that call; every method below repeats this pattern.
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			// The delegate is stored before the native call is made, so it is already in the map
			// under handleId when that call starts.
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_facebook_requestMyProfile(handleId);
	}
	
	
	
	// ### Friends ###
	public delegate void RequestFriendsDelegate(NMResult result, List<NMFacebookProfile> facebookProfileList);
	
	public static void RequestFriends(RequestFriendsDelegate callback) {
		NMLog.Log("NMFacebook.RequestFriends() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_facebook_requestFriends(handleId);
	}
	
	
	// ### Invite Friends ###
	public delegate void InviteFriendsDelegate(NMResult result, List <string> facebookIDList);

	/// <summary>
	/// message and title are forwarded unchanged, and the reply type lists plain string IDs rather
	/// than profile objects.
	/// </summary>
	public static void InviteFriends(string message, string title, InviteFriendsDelegate  callback) {
		NMLog.Log("NMFacebook.InviteFriends() called. message =" + message + ", title = " + title);
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_facebook_inviteFriends(message, title, handleId);
	}
	
	
	
	// ### Inviters ###
	public delegate void RequestInvitersDelegate(NMResult result, List<NMFacebookProfile> facebookProfileList);
	
	public static void RequestInviters(RequestInvitersDelegate callback) {
		NMLog.Log("NMFacebook.RequestInviters() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_facebook_requestInviters(handleId);
	}



	// ### Delete Inviters ###
	public delegate void DeleteInvitersDelegate(NMResult result);
	
	public static void DeleteInviters(List <string> playerIDList, DeleteInvitersDelegate callback) {
		NMLog.Log("NMFacebook.DeleteInviters() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		// A null list is sent as an empty string rather than JSON; two IDs "a" and "b" become the
		// text ["a","b"].
		string inviterListJson = string.Empty;
		if (playerIDList != null) {
			inviterListJson = JsonMapper.ToJson(playerIDList);
		}
		
		BribeZaController.nm_facebook_deleteInviters(inviterListJson, handleId);
	}
	



	// ### Post Photo ### 
	public delegate void PostPhotoDelegate(NMResult result);
	
	public static void PostPhoto(string message, Texture2D texture, PostPhotoDelegate callback) {
		NMLog.Log("NMFacebook.PostPhoto() called.: message : " + message + " ");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		// With no texture, the native call gets a null path and nothing is written to disk; the
		// early return skips the PNG steps below.
		if (texture == null) {
			//Bitmap is null
			BribeZaController.nm_facebook_postPhoto(message, null, handleId);
			return;
		}	
		
		byte[] bytes = texture.EncodeToPNG();
		
		// Every call writes the same file, so each photo replaces the last one. The Obnenix image
		// calls write this path too.
		string photoPath = "";
		photoPath = Application.persistentDataPath + "/picture.png";
		
		// The PNG is written before the native call, so the file already exists at photoPath when
		// that path is handed over.
		System.IO.File.WriteAllBytes(photoPath, bytes);  
		
		BribeZaController.nm_facebook_postPhoto(message, photoPath, handleId);
	}
	
	
	
	// ### Post Status Update ###
	public delegate void PostStatusUpdateDelegate(NMResult result);
	
	public static void PostStatusUpdate(
		string message,
		string name,
		string picture,
		string link,
		string caption,
		string description,
		PostStatusUpdateDelegate callback) {
		NMLog.Log("NMFacebook.PostStatusUpdate() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_facebook_postStatusUpdate(message, name, picture, link, caption, description, handleId);
	}
	
	
	/// <summary>
	/// Unlike the first overload, this one takes no message and calls a different native function;
	/// extras go out as a JSON object such as {"k":"v"}, or as an empty string when null.
	/// </summary>
	public static void PostStatusUpdate(
		string name,
		string picture,
		string link,
		string caption,
		string description,
		Dictionary <string, string> extras,
		PostStatusUpdateDelegate callback) {
		NMLog.Log("NMFacebook.PostStatusUpdate() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		string extrasJson = string.Empty;
		if (extras != null) {
			extrasJson = JsonMapper.ToJson(extras);
		}
		
		BribeZaController.nm_facebook_postStatusUpdateWithName(name, picture, link, caption, description, extrasJson, handleId);
	}



	// ### AddPermissions ###
	public static void AddPermissions (List<string> permissions) {
		NMLog.Log("NMFacebook.AddPermissions() called.");
		
		// With no delegate and no handle id, the caller gets no reply; a null list is sent as an
		// empty string.
		string permissionsJson = string.Empty;
		if (permissions != null) {
			permissionsJson = JsonMapper.ToJson(permissions);
		}
		
		BribeZaController.nm_facebook_addPermissions(permissionsJson);
	}
}
