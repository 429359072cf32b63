/*
 * Holds one Game Center player's player ID, Game Center ID and nickname, which are fixed by the
 * constructor and exposed read-only. Both image loaders answer synchronously with a "Not support
 * for this platform." result and a null texture.
 */
using UnityEngine;

public class NMAppleGameCenterProfile
{
	private string playerID;
	private string appleGameCenterID;
	private string nickname;
	
	private Texture2D profileImage;
	private Texture2D profileThumbnailImage;
	public delegate void LoadProfileImageDelegate(NMResult result, Texture2D profileImage);
	public delegate void LoadProfileThumbnailImageDelegate(NMResult result, Texture2D profileThumbnailImage);
	
	
	public NMAppleGameCenterProfile(string playerID, string appleGameCenterID, string nickname)
	{
		this.playerID = playerID;
		this.appleGameCenterID = appleGameCenterID;
		this.nickname = nickname;
	}
	
	public override string ToString()
	{
		// A null field concatenates as empty text, so a profile without an ID prints
		// "appleGameCenterID = ," and does not throw.
		return "{playerID = " + playerID + ", appleGameCenterID = " + appleGameCenterID + ", nickname = " + nickname + "}";
	}
	
	public void LoadProfileImage(LoadProfileImageDelegate callback)
	{
		NMLog.Log("NMAppleGameCenterProfile.loadProfileImage() is called.");
		
		NMResult result = new NMResult(NMResultCode.NONE, 196611, "Not support for this platform.");
		// The texture passed here is always null, and the callback runs before this method
		// returns.
		callback(result, null);
	}
	
	public void LoadProfileThumbnailImage(LoadProfileThumbnailImageDelegate callback)
	{
		NMLog.Log("NMAppleGameCenterProfile.loadProfileThumbnailImage() is called.");
		
		NMResult result = new NMResult(NMResultCode.NONE, 196611, "Not support for this platform.");
		callback(result, null);
	}
	
	public string PlayerID
	{
		get
		{
			return playerID;
		}
	}
	
	public string AppleGameCenterID
	{
		get
		{
			return appleGameCenterID;
		}
	}
	
	public string Nickname
	{
		get
		{
			return nickname;
		}
	}
}
