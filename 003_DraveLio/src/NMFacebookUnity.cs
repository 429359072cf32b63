/*
 * Wraps the Facebook SDK (FB.Init, FB.Login, FB.API, FB.AppRequest) behind the NMFacebookManager
 * overrides: sign-in, profile and friends lookup, invites, reading and deleting app requests, and
 * posting to the feed or photos. Each public request stores its handler number in a field, starts
 * an SDK call, and the matching private On* callback turns the FBResult into an NMResult for that
 * handler. A second request of the same kind started before the first reply overwrites the stored
 * number, so requests of one kind should run one at a time. Friends and inviters lists are routed
 * through NMAuthManager.GetFacebookPlayerID before the handler sees them, and DeleteInviters
 * chains NMAuthManager.GetChannelIDs, a request listing, and per-request DELETE calls. Successful
 * replies also send a platform log through NMLogManager.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;
using Facebook;

using App.StaticHolders;

/// <summary>
/// Facebook SDK implementation of NMFacebookManager. Each request stores its handler number in a
/// field, and the reply looks the handler up in BribeZaController.sHandlerMap; a missing handler or
/// one of the wrong delegate type drops the reply without a log.
/// </summary>
public class NMFacebookUnity : NMFacebookManager {
	/// <summary>
	/// Channel IDs to delete requests from. OnGetChannelIDs sets it and OnDeletableInviters reads
	/// it, so it only holds a value once a DeleteInviters chain has reached the channel-ID step.
	/// </summary>
	List<string> deleteChannelIDList;

	
	public NMFacebookUnity() {
	}

	/// <summary>
	/// Reply from NMGMC2ServiceManager.Initialize. The caller's callback runs first, for success
	/// and failure alike; only a successful result also sends the platform log with the game code.
	/// </summary>
	private void OnInitialize(NMResult result) {
		initializeCallback(result);
		
		if(result.IsSuccess()) {
			Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
			dict.Add("cl", NMConfiguration.GetGameCode());
			dict.Add("pi", 100);
			
			NMLogManager.Instance.SendPlatformLog(3, 1, dict);
			
			NMLog.Log("[NMFacebook] OnSignIn : Privilege Check Success ");
		}
	}
	
	/// <summary>
	/// Initialization goes through NMGMC2ServiceManager and never touches the Facebook SDK; FB.Init
	/// is called only from SignIn.
	/// </summary>
	public override void Initialize(string cbGameObject, InitializeDelegate callback) {
		initializeCallback		=	callback;
		
		WWW www	=	NMGMC2ServiceManager.Instance.Initialize(OnInitialize);
	}
	
	/// <summary>
	/// Runs once FB.Init completes and asks at once for a login with the publish_actions
	/// permission, so SignIn shows the login step right after the SDK starts.
	/// </summary>
	private void OnInit() {
		NMLog.Log("[NMFacebook] Signed in, IsLoggedIn = " + FB.IsLoggedIn + " , access token ");
		
		FB.Login("publish_actions", OnSignIn);
	}

	/// <summary>
	/// Success is decided by FB.IsLoggedIn, not by fbResult; on success the access token and user
	/// ID are copied into the base-class fields before the caller is told.
	/// </summary>
	private void OnSignIn(FBResult fbResult) {
		if(FB.IsLoggedIn) {
			isSigned		=	true;

			accessToken		=	FB.AccessToken;
			facebookID		=	FB.UserId;

			if(signInCallback != null && signInCallback is SignInDelegate) {
				NMResult		result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Login success!");
				signInCallback(result);

				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("pi", NMPlatform.PlatformType.FACEBOOK);
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pm", string.Empty);
				
				NMLogManager.Instance.SendPlatformLog(1, 2, dict);
				
				NMLog.Log("[NMFacebook] OnSignIn : Login success! ");
			}
		} else if(signInCallback != null && signInCallback is SignInDelegate) {
			NMResult		result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Text);
			signInCallback(result);
			
			NMLog.Log("[NMFacebook] OnSignIn : " + result + ".");
		}
	}

	/// <summary>
	/// Keeps the callback for OnSignIn, then starts the chain FB.Init, OnInit, FB.Login, OnSignIn.
	/// </summary>
	public override void SignIn(SignInDelegate callback) {

		signInCallback		=	callback;
		
		FB.Init(OnInit, null, StringStore.Text);
	}

	/// <summary>
	/// The handler is fetched before the error check, so both branches report to the same handler
	/// number.
	/// </summary>
	private void OnRequestMyProfile(FBResult fbResult) {
		object		handler		=	BribeZaController.sHandlerMap[requestMyProfileHandlerNum];
		
		if(fbResult.Error == null) {
			if(handler != null && handler is NMFacebook.RequestMyProfileDelegate) {
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
				
				// The reply is parsed only when Error is null; the JSON must carry string "id" and
				// "name" members.
				JsonData	fbJson		=	JsonMapper.ToObject(fbResult.Text);
				
				string		id			=	(string)fbJson["id"];
				string		name		=	(string)fbJson["name"];
				
				// The profile joins the current session's player ID with the Facebook id and name
				// from the reply.
				NMFacebookProfile	facebookProfile		=	new NMFacebookProfile(NMSession.GetInstance().GetPlayerID(), id,	name);
				
				((NMFacebook.RequestMyProfileDelegate)handler)(result, facebookProfile);

				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 7, dict);
				
				NMLog.Log("[NMFacebook] OnRequestMyProfile : Success ");
			}
		} else if(handler != null && handler is NMFacebook.RequestMyProfileDelegate) {
			// On error the handler receives the shared FacebookProfileHolder.FacebookProfileRef
			// object, not a newly built profile.
			NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
			
			((NMFacebook.RequestMyProfileDelegate)handler)(result, FacebookProfileHolder.FacebookProfileRef);

			NMLog.Log("[NMFacebook] OnRequestMyProfile : " + result + ".");
		}
	}

	/// <summary>
	/// Reads the signed-in user's own node ("/me") with the shared StringMapHolder.Map as
	/// parameters.
	/// </summary>
	public override void RequestMyProfile(int handlerNum) {
		requestMyProfileHandlerNum		=	handlerNum;
		
		FB.API("/me", Facebook.HttpMethod.GET, OnRequestMyProfile, StringMapHolder.Map);
	}
	
	/// <summary>
	/// Callback from NMAuthManager.GetFacebookPlayerID for the friends list; it, not
	/// OnRequestFriends, delivers a non-empty list to the handler.
	/// </summary>
	private void OnGetProfiles(NMResult result, List<NMFacebookProfile> facebookProfileList) {
		object		handler		=	BribeZaController.sHandlerMap[requestFriendsHandlerNum];
		
		if(handler != null && handler is NMFacebook.RequestFriendsDelegate) {
			((NMFacebook.RequestFriendsDelegate)handler)(result, facebookProfileList);

			if(result.IsSuccess()) {
				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				// "cf" records how many profiles came back, for example 12 friends gives 12; the
				// empty-list path in OnRequestFriends logs 0.
				dict.Add("cf", facebookProfileList.Count);
				dict.Add("cp", 0);
				
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 1, dict);
				
				NMLog.Log("[NMFacebook] OnGetProfiles : Count of entire profile = " + facebookProfileList.Count + ".");
			}
		}
	}
	
	/// <summary>
	/// A non-empty "data" array is sent on to NMAuthManager; an empty one is answered here as a
	/// success with an empty list and no NMAuthManager call.
	/// </summary>
	private void OnRequestFriends(FBResult fbResult) {
		if(fbResult.Error == null) {
			JsonData	fbJson		=	JsonMapper.ToObject(fbResult.Text);
			
			List<NMFacebookProfile> facebookProfileList		=	new List<NMFacebookProfile>();
			
			if(fbJson["data"].Count > 0) {
			
				for(int i = 0; i < fbJson["data"].Count; i++) {
					string		id			=	(string)fbJson["data"][i]["id"];
					string		name		=	(string)fbJson["data"][i]["name"];
					
					// Profiles start with a null player ID; the list is then handed to
					// GetFacebookPlayerID, whose reply reaches OnGetProfiles.
					NMFacebookProfile	facebookProfile		=	new NMFacebookProfile(null, id, name);
					facebookProfileList.Add(facebookProfile);
				}
				
				NMAuthManager.Instance.GetFacebookPlayerID(facebookProfileList, OnGetProfiles);
			} else {
				object		handler		=	BribeZaController.sHandlerMap[requestFriendsHandlerNum];
				
				if(handler != null && handler is NMFacebook.RequestFriendsDelegate) {
			
					NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
					
					((NMFacebook.RequestFriendsDelegate)handler)(result, facebookProfileList);

					Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
					dict.Add("cf", 0);
					dict.Add("cp", 0);
					
					dict.Add("cl", NMConfiguration.GetGameCode());
					dict.Add("pi", 1);
					
					NMLogManager.Instance.SendPlatformLog(101, 1, dict);
					
					NMLog.Log("[NMFacebook] OnGetProfiles : success ");
				}
			}
		} else {
			// On an SDK error the handler gets the shared
			// FacebookProfileListHolder.FacebookProfileList instead of the empty list built above.
			object		handler		=	BribeZaController.sHandlerMap[requestFriendsHandlerNum];
			
			if(handler != null && handler is NMFacebook.RequestFriendsDelegate) {
			
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
				
				((NMFacebook.RequestFriendsDelegate)handler)(result, FacebookProfileListHolder.FacebookProfileList);

				NMLog.Log("[NMFacebook] OnRequestFriends : " + result + ".");
			}
		}
	}
	
	/// <summary>
	/// Asks for "/me/friends"; the handler number is stored first so every reply path, including
	/// the NMAuthManager round trip, finds it.
	/// </summary>
	public override void RequestFriends(int handlerNum) {
		requestFriendsHandlerNum		=	handlerNum;

		FB.API("/me/friends", Facebook.HttpMethod.GET, OnRequestFriends, StringMapHolder.Map);
	}

	/// <summary>
	/// Handles the result of the app request dialog; a reply without an error is still checked for
	/// cancellation.
	/// </summary>
	private void OnInviteFriends(FBResult fbResult) {
		object		handler		=	BribeZaController.sHandlerMap[InviteFriendsHandlerNum];
		
		if(fbResult.Error == null) {
			if(handler != null && handler is NMFacebook.InviteFriendsDelegate) {
				// Any reply text containing "cancel" anywhere counts as a cancelled dialog and
				// gets CANCEL with the shared StringListHolder.Items list.
				if(!fbResult.Text.Contains("cancel")) {
					NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
					
					JsonData	fbJson		=	JsonMapper.ToObject(fbResult.Text);
					
					List<string>		requestIdList		=	new List<string>();
					
					// Each entry of the "to" array becomes one list item; a reply with three
					// recipients yields three IDs and logs "ci" as 3.
					for(int i = 0; i < fbJson["to"].Count; i++) {
						requestIdList.Add((string)fbJson["to"][i]);
					}
					
					((NMFacebook.InviteFriendsDelegate)handler)(result, requestIdList);

					Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
					dict.Add("ci", requestIdList.Count);
					
					dict.Add("cl", NMConfiguration.GetGameCode());
					dict.Add("pi", 1);
					
					NMLogManager.Instance.SendPlatformLog(101, 6, dict);
					
					NMLog.Log("[NMFacebook] OnInviteFriends : Success ");
				} else {
					NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.CANCEL, "Cancel to request");
					((NMFacebook.InviteFriendsDelegate)handler)(result, StringListHolder.Items);
					
					NMLog.Log("[NMFacebook] OnInviteFriends : " + result + ".");
				}
			}
		} else if(handler != null && handler is NMFacebook.InviteFriendsDelegate) {
			NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
			((NMFacebook.InviteFriendsDelegate)handler)(result, StringListHolder.Items);

			NMLog.Log("[NMFacebook] OnInviteFriends : " + result + ".");
		}
	}

	/// <summary>
	/// Only the message and title are supplied to the dialog; the other arguments are left null or
	/// empty.
	/// </summary>
	public override void InviteFriends(string message, string title, int handlerNum) {
		InviteFriendsHandlerNum		=	handlerNum;

		FB.AppRequest(message, null, null, null, null, "", title, OnInviteFriends);
	}
	
	/// <summary>
	/// Callback from NMAuthManager.GetFacebookPlayerID for the inviters list, the counterpart of
	/// OnGetProfiles for RequestInviters.
	/// </summary>
	private void OnGetProfiles2(NMResult result, List<NMFacebookProfile> facebookProfileList) {
		object		handler		=	BribeZaController.sHandlerMap[requestInvitersHandlerNum];
		
		if(handler != null && handler is NMFacebook.RequestInvitersDelegate) {
			((NMFacebook.RequestInvitersDelegate)handler)(result, facebookProfileList);

			if(result.IsSuccess()) {
				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 8, dict);
				
				NMLog.Log("[NMFacebook] OnGetProfiles : success ");
			}
		}
	}
	
	/// <summary>
	/// Collects the senders ("from") of the user's app requests, keeping one profile per sender.
	/// </summary>
	private void OnRequestInviters(FBResult fbResult) {
		if(fbResult.Error == null) {
			JsonData	fbJson				=	JsonMapper.ToObject(fbResult.Text);
			
			List<string>				playerIDList		=	new List<string>();
			List<NMFacebookProfile>		facebookProfileList	=	new List<NMFacebookProfile>();
			
			if(fbJson["data"].Count > 0) {
			
				for(int i = 0; i < fbJson["data"].Count; i++) {
					string		id			=	(string)fbJson["data"][i]["from"]["id"];
					string		name		=	(string)fbJson["data"][i]["from"]["name"];
					
					// Senders are deduplicated by id, so requests from A, B and A yield two
					// profiles, A then B, in order of first appearance.
					if((playerIDList.Count == 0) || (playerIDList.Contains(id) == false)) {
						playerIDList.Add(id);
					
						NMFacebookProfile	facebookProfile		=	new NMFacebookProfile(null, id, name);
						facebookProfileList.Add(facebookProfile);
					}
				}
				
				// As with friends, a non-empty list is passed to NMAuthManager and reaches the
				// handler through OnGetProfiles2.
				NMAuthManager.Instance.GetFacebookPlayerID(facebookProfileList, OnGetProfiles2);
			} else {
				object		handler		=	BribeZaController.sHandlerMap[requestInvitersHandlerNum];
				
				if(handler != null && handler is NMFacebook.RequestInvitersDelegate) {
			
					// With no requests at all the handler gets success and an empty list directly,
					// and the same platform log as OnGetProfiles2 is sent.
					NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
					
					((NMFacebook.RequestInvitersDelegate)handler)(result, new List<NMFacebookProfile>());

					Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
					dict.Add("cl", NMConfiguration.GetGameCode());
					dict.Add("pi", 1);
					
					NMLogManager.Instance.SendPlatformLog(101, 8, dict);
					
					NMLog.Log("[NMFacebook] OnGetProfiles : success ");
				}
			}
		} else {
			object		handler		=	BribeZaController.sHandlerMap[requestInvitersHandlerNum];
			
			if(handler != null && handler is NMFacebook.RequestInvitersDelegate) {
			
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
				
				((NMFacebook.RequestInvitersDelegate)handler)(result, FacebookProfileListHolder.FacebookProfileList);

				NMLog.Log("[NMFacebook] OnRequestInviters : " + result + ".");
			}
		}
	}
	
	/// <summary>
	/// Lists "/me/apprequests"; OnDeletableInviters reads the same endpoint for deletion.
	/// </summary>
	public override void RequestInviters(int handlerNum) {
		requestInvitersHandlerNum		=	handlerNum;
		
		FB.API("/me/apprequests", Facebook.HttpMethod.GET, OnRequestInviters, StringMapHolder.Map);
	}
	
	/// <summary>
	/// Reply to each single DELETE call; it only logs the reply text and reaches no handler.
	/// </summary>
	private void OnDeleteInviters(FBResult fbResult) {
		NMLog.Log("[NMFacebook] Delete Inviters: " + fbResult.Text);
	}
	
	/// <summary>
	/// Third step of DeleteInviters: for each pending request, sends a DELETE for it when its
	/// sender id equals one of the channel IDs stored in deleteChannelIDList.
	/// </summary>
	private void OnDeletableInviters(FBResult fbResult) {
		if(fbResult.Error == null) {
			JsonData	fbJson				=	JsonMapper.ToObject(fbResult.Text);

			if(fbJson["data"].Count > 0) {
			
				for(int i = 0; i < fbJson["data"].Count; i++) {
					string		id			=	(string)fbJson["data"][i]["from"]["id"];
					string		requestId	=	(string)fbJson["data"][i]["id"];
					
					// Every request is compared with every channel ID, so 3 requests and 2 channel
					// IDs make 6 comparisons.
					foreach(string channelID in deleteChannelIDList) {
						if(id.Equals(channelID)) {							
							// The request id is appended to PROTOCOL to form the path of the
							// DELETE call.
							FB.API(PROTOCOL + requestId, HttpMethod.DELETE, OnDeleteInviters, StringMapHolder.Map);
							
							NMLog.Log("[NMFacebook] DeleteRequest from " + requestId);
						}
					}
				}
			}
			
			// Success is reported right after the DELETE calls are issued; their replies arrive
			// later in OnDeleteInviters and do not change this result.
			object		handler		=	BribeZaController.sHandlerMap[deleteInvitersHandlerNum];
			
			if(handler != null && handler is NMFacebook.DeleteInvitersDelegate) {
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
				
				((NMFacebook.DeleteInvitersDelegate)handler)(result);

				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 9, dict);
				
				NMLog.Log("[NMFacebook] OnDeletableInviters : Success ");
			}
		} else {
			object		handler		=	BribeZaController.sHandlerMap[deleteInvitersHandlerNum];
			
			if(handler != null && handler is NMFacebook.DeleteInvitersDelegate) {
			
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
				
				((NMFacebook.DeleteInvitersDelegate)handler)(result);

				NMLog.Log("[NMFacebook] OnDeleteInviters : " + result + ".");
			}
		}
	}
	
	/// <summary>
	/// Second step of DeleteInviters: on success the returned channel IDs are stored and the
	/// request list is fetched; on failure NMAuthManager's result goes to the handler unchanged.
	/// </summary>
	private void OnGetChannelIDs(NMResult result, List<string> channelIDList) {
		if(result.IsSuccess()) {

			// Must be set before the FB.API call below, because OnDeletableInviters reads it when
			// the reply arrives.
			deleteChannelIDList		=	channelIDList;
			
			FB.API("/me/apprequests", Facebook.HttpMethod.GET, OnDeletableInviters, StringMapHolder.Map);
		} else {
			object		handler		=	BribeZaController.sHandlerMap[deleteInvitersHandlerNum];
			
			if(handler != null && handler is NMFacebook.DeleteInvitersDelegate) {
				((NMFacebook.DeleteInvitersDelegate)handler)(result);
				
				NMLog.Log("[NMFacebook] OnDeleteInviters : " + result + ".");
			}
		}
	}
	
	/// <summary>
	/// First step of the delete chain: turns player IDs into channel IDs through
	/// NMAuthManager.GetChannelIDs, whose reply goes to OnGetChannelIDs.
	/// </summary>
	public override void DeleteInviters(List<string> playerIDList, int handlerNum) {
		deleteInvitersHandlerNum		=	handlerNum;
		
		// An empty list is answered with FAILURE_REQUEST and the method returns here, before any
		// NMAuthManager call.
		if(playerIDList.Count == 0) {
			object		handler		=	BribeZaController.sHandlerMap[deleteInvitersHandlerNum];
			
			if(handler != null && handler is NMFacebook.DeleteInvitersDelegate) {
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.FAILURE_REQUEST, "No players to delete");
				
				((NMFacebook.DeleteInvitersDelegate)handler)(result);
				
				NMLog.Log("[NMFacebook] OnDeleteInviters : " + result + ".");
				return;
			}
		}
		
		NMAuthManager.Instance.GetChannelIDs(playerIDList, OnGetChannelIDs);
	}

	/// <summary>
	/// Reports the feed post result; successful feed posts and photo posts send the same platform
	/// log codes.
	/// </summary>
	private void OnPostStatusUpdate(FBResult fbResult) {
		object		handler		=	BribeZaController.sHandlerMap[postStatusUpdateHandlerNum];
		
		if(fbResult.Error == null) {
			if(handler != null && handler is NMFacebook.PostStatusUpdateDelegate) {
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
				
				((NMFacebook.PostStatusUpdateDelegate)handler)(result);

				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 3, dict);
				
				NMLog.Log("[NMFacebook] OnPostStatusUpdate : Success ");
			}
		} else if(handler != null && handler is NMFacebook.PostStatusUpdateDelegate) {
			NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
			
			((NMFacebook.PostStatusUpdateDelegate)handler)(result);

			NMLog.Log("[NMFacebook] OnPostStatusUpdate : " + result + ".");
		}
	}
	
	/// <summary>
	/// The six text values are sent as form fields of a POST to the user's feed under the keys
	/// shown.
	/// </summary>
	public override void PostStatusUpdate(string message, string name, string picture, string link, string caption, string description, int handlerNum) {
		postStatusUpdateHandlerNum	=	handlerNum;
		
		Dictionary<string, string> formData = new Dictionary<string, string>(); 
    	formData.Add("message", message); 
		formData.Add("name", name);
    	formData.Add("picture", picture);
		formData.Add("link", link);
    	formData.Add("caption", caption); 
    	formData.Add("description", description);

		FB.API("me/feed", Facebook.HttpMethod.POST, OnPostStatusUpdate, formData);
	}
	
	private void OnPostPhoto(FBResult fbResult) {
		object		handler		=	BribeZaController.sHandlerMap[postPhotoHandlerNum];
		
		if(fbResult.Error == null) {
			if(handler != null && handler is NMFacebook.PostPhotoDelegate) {
				NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.SUCCESS, "Success");
				
				((NMFacebook.PostPhotoDelegate)handler)(result);

				Dictionary<string,	object>		dict		=	new Dictionary<string,	object>();
				dict.Add("cl", NMConfiguration.GetGameCode());
				dict.Add("pi", 1);
				
				NMLogManager.Instance.SendPlatformLog(101, 3, dict);
				
				NMLog.Log("[NMFacebook] OnPostPhoto : Success ");
			}
		} else if(handler != null && handler is NMFacebook.PostPhotoDelegate) {
			NMResult	result		=	new NMResult(NMResult.TYPE_SIGN_IN, (int)NMResult.ERROR, fbResult.Error);
			
			((NMFacebook.PostPhotoDelegate)handler)(result);

			NMLog.Log("[NMFacebook] OnPostPhoto : " + result + ".");
		}
	}
	
	/// <summary>
	/// Encodes the texture as PNG and posts it as the "image" field with the message to the user's
	/// photos.
	/// </summary>
	public override void PostPhoto(string message, Texture2D texture, int handlerNum) {
		postPhotoHandlerNum		=	handlerNum;
		
		WWWForm		wwwForm		=	new WWWForm();
		
		wwwForm.AddBinaryData("image", texture.EncodeToPNG(), "image/png");
		wwwForm.AddField("message", message);
	
		FB.API("me/photos", Facebook.HttpMethod.POST, OnPostPhoto, wwwForm);
	}
}
