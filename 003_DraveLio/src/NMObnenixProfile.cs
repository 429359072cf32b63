/*
 * Holds one Obnenix profile read-only, with five strings and two flags fixed at construction. It
 * is the type carried by the profile and friend delegates, and the one SendMessage takes, reading
 * its ObnenixID.
 */
using UnityEngine;

public class NMObnenixProfile {
	
	#region Members
	
	private string playerID;
	private string obnenixID;
	private string nickname;
	private string profileImageURL;
	private string hashedUserKey;
	private bool messageBlocked;
	private bool supportedDevice;
	
	#endregion
	
	#region Constructor
	
	/// <summary>
	/// Every value is stored as given with no null checks; a null string prints as empty in
	/// ToString.
	/// </summary>
	public NMObnenixProfile(string playerID, string obnenixID, string nickname, string profileImageURL, string hashedUserKey, bool messageBlocked, bool supportedDevice){
		this.playerID = playerID;
		this.obnenixID = obnenixID;
		this.nickname = nickname;
		this.profileImageURL = profileImageURL;
		this.hashedUserKey = hashedUserKey;
		this.messageBlocked = messageBlocked;
		this.supportedDevice = supportedDevice;
	}

	#endregion
	

	#region Functions
			
	public override string ToString () {
		// The two flags print differently. messageBlocked goes through the ternary and shows as
		// lowercase true or false, while supportedDevice is concatenated and shows as True or
		// False, giving for example "messageBlocked=false, supportedDevice=True]".
		return "[playerID=" + playerID + ", obnenixID=" + obnenixID + ", name=" + nickname + ", profileImageURL=" + profileImageURL +  ", hashedUserKey=" + hashedUserKey + string.Format(", messageBlocked={0}", (messageBlocked ? "true" : "false")) + ", supportedDevice=" + supportedDevice + "]";
	}
	
	#endregion
	
	#region Properties
	
	public string PlayerID {
		get { return playerID; }
	}
	
	public string ObnenixID {
		get { return obnenixID; }
	}
	
	public string Nickname {
		get { return nickname; }
	}
	
	public string ProfileImageURL {
		get { return profileImageURL; }
	}
	
	public string HashedUserKey {
		get { return hashedUserKey; }
	}
	
	public bool MessageBlocked {
		get { return messageBlocked; }
	}
	
	public bool SupportedDevice {
		get { return supportedDevice; }
	}
	
	#endregion
}
