/*
 * Holds a Naver profile read-only: seven values are fixed by the constructor and exposed through
 * getters, with gender converted from an int.
 */
using UnityEngine;

public class NMNaverProfile {
	
	#region Members
	
	private string playerID;
	private string naverID;
	private string encryptID;
	private string email;
	private string nickname;
	private string profileImageURL;
	private NMGender gender;
	
	#endregion
	
	#region Constructor
	
	public NMNaverProfile(string playerID, string naverID, string encryptID, string email, string nickname, string profileImageURL, int gender){
		this.playerID = playerID;
		this.naverID = naverID;
		this.encryptID = encryptID;
		this.email = email;
		this.nickname = nickname;
		this.profileImageURL = profileImageURL;
		// gender arrives as an int and is cast to NMGender with no check, so out-of-range values
		// are kept as they are.
		this.gender = (NMGender) gender;
	}

	#endregion

	#region Functions
			
	public override string ToString () {
		// The output includes email and encryptID along with the IDs, so anything that logs this
		// object logs those values too.
		return "[playerID=" + playerID + ", naverID=" + naverID + ", encryptID=" + encryptID + ", email=" + email + ", name=" + nickname + ", profileImageURL=" + profileImageURL +  ", gender=" + gender + "]";
	}
	
	#endregion
	
	#region Properties
	
	public string PlayerID {
		get { return playerID; }
	}
	
	public string NaverID {
		get { return naverID; }
	}
	
	public string EncryptID {
		get { return encryptID; }
	}
	
	public string Email {
		get { return email; }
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
