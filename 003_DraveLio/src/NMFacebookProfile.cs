/*
 * Holds one Facebook profile as three read-only strings set once in the constructor, and derives
 * Graph picture URLs from the Facebook ID.
 */
using UnityEngine;

public class NMFacebookProfile {
	
	#region Members
	
	private string playerID;
	private string facebookID;
	private string name;
	
	#endregion
	
	
	#region Constructor
	
	public NMFacebookProfile(string playerID, string facebookID, string name){
		this.playerID = playerID;
		this.facebookID = facebookID;
		this.name = name;		
	}
	
	#endregion

	#region Functions
			
	public override string ToString () {
		return "[playerID=" + playerID + ", facebookID=" + facebookID + ", name=" + name + "]";
	}
	
	#endregion
	
	#region Properties
	
	public string PlayerID {
		get { return playerID; }
	}
	
	public string FacebookID {
		get { return facebookID; }
	}
	
	public string Name {
		get { return name; }
	}

	/// <summary>
	/// For facebookID "123" the result ends in /123/picture?type=large; the thumbnail property
	/// differs only in type=thumbnail.
	/// </summary>
	public string ProfileImageURL {
		get {
			if (facebookID == null) return null;
			return "http://graph.facebook.com/" + facebookID + "/picture?type=large";
		}
	}

	public string ProfileThumbnailImageURL {
		get {
			if (facebookID == null) return null;
			return "http://graph.facebook.com/" + facebookID + "/picture?type=thumbnail";
		}
	}

	/// <summary>
	/// A null facebookID gives null for both choices, matching the two properties this method picks
	/// between.
	/// </summary>
	public string GetProfileImageURL(bool isThumbnail) {
		if (facebookID == null) return null;
		if (isThumbnail) return ProfileThumbnailImageURL;
		return ProfileImageURL;
	}
	
	#endregion
}
