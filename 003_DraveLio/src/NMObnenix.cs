/*
 * Wraps the native Obnenix calls on BribeZaController with the same handle pattern as the Facebook
 * wrapper. A supplied delegate is stored in sHandlerMap under a new id, -1 is sent when there is
 * none, and the id travels with the nm_obnenix_* call. Image calls encode the texture to PNG,
 * write it to persistentDataPath/picture.png, then pass that path instead of the bytes.
 * Dictionaries go out as JSON strings, or as empty strings when null. GetExecuteURL makes no
 * native call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class NMObnenix {
	public delegate void RequestMyProfileDelegate(NMResult result, NMObnenixProfile obnenixProfile);
	
	
	public static void RequestMyProfile(RequestMyProfileDelegate callback) {
		NMLog.Log("NMObnenix.RequestMyProfile() called.");	
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_obnenix_requestMyProfile(handleId);
	}
	
	
	
	// ### Friends ###
	public delegate void RequestFriendsDelegate(NMResult result,
	                                            List<NMObnenixProfile> appFriendProfileList,
	                                            List<NMObnenixProfile> nonAppFriendProfileList);
	
	public static void RequestFriends(RequestFriendsDelegate callback) {
		
		NMLog.Log("NMObnenix.RequestFriends() called.");
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_obnenix_requestFriends(handleId);
	}
	
	
	
	/// <summary>
	/// Declared here but used only by Unregister further down.
	/// </summary>
	public delegate void UnregisterDelegate(NMResult result);
	
	// ### Send Message ###
	public delegate void SendMessageDelegate(NMResult result);
	
	/// <summary>
	/// obnenixProfile must not be null, because both the log line and the native call read its
	/// ObnenixID. A null tagDic is sent as an empty string.
	/// </summary>
	public static void SendMessage(NMObnenixProfile obnenixProfile, string templateID, string executeURL, Dictionary<string, string> tagDic, SendMessageDelegate callback) {
		NMLog.Log("NMObnenix.SendMessage() called.: obnenixProfile : " + obnenixProfile.ObnenixID + ", templateID : " + templateID + ", executeURL : " + executeURL + ", tagdictionary : " + tagDic);
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		string tagDictionary = string.Empty;
		if (tagDic != null) {
			tagDictionary = JsonMapper.ToJson(tagDic);
		}
		
		BribeZaController.nm_obnenix_sendMessage(obnenixProfile.ObnenixID, templateID, executeURL, tagDictionary, handleId);
	}	
	

	// ### Send Message with Image ###
	public static void SendMessage(NMObnenixProfile obnenixProfile, string templateID, Texture2D texture, string executeURL, Dictionary<string, string> tagDic, SendMessageDelegate callback) {
		// Same as the overload above plus an image. Both obnenixProfile and texture must be
		// non-null, since ObnenixID is read here and EncodeToPNG is called with no null check.
		NMLog.Log("NMObnenix.SendMessage() called.: obnenixProfile : " + obnenixProfile.ObnenixID + ", templateID : " +
			templateID + ", executeURL : " + executeURL + ", tagdictionary : " + tagDic);
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		string tagDictionary = string.Empty;
		if (tagDic != null) {
			tagDictionary = JsonMapper.ToJson(tagDic);
		}
		
		byte[] bytes = texture.EncodeToPNG();
		
		string photoPath = "";
		// The file name is fixed, so each image call overwrites the previous PNG before its path
		// is passed to the native side.
		photoPath = Application.persistentDataPath + "/picture.png";
		
		System.IO.File.WriteAllBytes(photoPath, bytes);  
		
		BribeZaController.nm_obnenix_sendMessageWithBitmap(obnenixProfile.ObnenixID, templateID, photoPath, executeURL, tagDictionary, handleId);
	}

	
	
	// ### Post Story ###
	public delegate void PostStoryDelegate(NMResult result);
	
	/// <summary>
	/// Takes no profile. texture must be non-null because it is encoded without a check, and the
	/// PNG goes to the same fixed file as the image message.
	/// </summary>
	public static void PostStory(Texture2D texture, string message, string executeURL, PostStoryDelegate callback) {
		
		NMLog.Log("NMObnenix.SendMessage() called.: obnenixProfile : " + message + ", executeURL : " + executeURL);
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		byte[] bytes = texture.EncodeToPNG();
		
		string photoPath = "";
		photoPath = Application.persistentDataPath + "/picture.png";
		
		System.IO.File.WriteAllBytes(photoPath, bytes);  
		
		BribeZaController.nm_obnenix_postStory(photoPath, message, executeURL, handleId);
	}
	

	
	// ### Unregister ###
	public static void Unregister(UnregisterDelegate callback) {
		NMLog.Log("NMObnenix.Unregister() called.");	
		
		int handleId = -1;
		
		if (callback != null) {
			handleId = BribeZaController.getHandlerNum();
			BribeZaController.sHandlerMap.Add(handleId, callback);
		}
		
		BribeZaController.nm_obnenix_unregister(handleId);
	}



	// ### GetExecuteURL ###
	[System.Obsolete]
	public static string GetExecuteURL () {
		NMLog.Log("NMObnenix.GetExecuteURL() called.");
		// Always returns null without contacting native code.
		return null;
	}
}
