/*
 * Holds a Google+ profile whose five values are fixed by the constructor and exposed through
 * getters only, with gender converted from an int.
 */
using UnityEngine;

public class NMGooglePlusProfile {
	
	#region Members
	
	private string playerID;
	private string googlePlusID;
	private string nickname;
	private string profileImageURL;
	private NMGender gender;
	
	#endregion
	
	#region Constructor
	
	public NMGooglePlusProfile(string playerID, string googlePlusID, string nickname, string profileImageURL, int gender){
		this.playerID = playerID;
		this.googlePlusID = googlePlusID;
		this.nickname = nickname;
		this.profileImageURL = profileImageURL;
		// The int is cast to NMGender without a range check, so a number with no matching enum
		// member is kept and prints as that number in ToString.
		this.gender = (NMGender) gender;
	}

	#endregion
	
	#region Functions
			
	public override string ToString () {
		return "[playerID=" + playerID + ", googlePlusID=" + googlePlusID + ", name=" + nickname + ", profileImageURL=" + profileImageURL +  ", gender=" + gender + "]";
	}
	
	#endregion
	
	#region Properties
	
	public string PlayerID {
		get { return playerID; }
	}
	
	public string GooglePlusID {
		get { return googlePlusID; }
	}
	
	public string Nickname {
		get { return nickname; }
	}
		
	public string ProfileImageURL {
		get { return profileImageURL; }
	}
	
	public NMGender Gender {
		get { return gender; }
	}
		
	#endregion
}
