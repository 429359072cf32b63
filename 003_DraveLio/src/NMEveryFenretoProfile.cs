/// <summary>
/// Holds one profile of the kind passed to NMEveryFenreto's callbacks: player ID, service ID,
/// nickname, two image URLs and a status message. The constructor sets all of them once, and they
/// are exposed through getters only. The images are URL strings rather than textures, so callers
/// must load them themselves. ToString joins all six fields and prints nulls as empty text.
/// </summary>
public class NMEveryFenretoProfile
{
	private string playerID;
	private string everyFenretoID;
	private string nickname;
	private string profileImageURL;
	private string profileThumbnailImageURL;
	private string statusMessage;
	
	
	public NMEveryFenretoProfile (string playerID, string everyFenretoID, string nickname, string profileImageURL, string profileThumbnailImageURL, string statusMessage)  
	{
		this.playerID = playerID;
		this.everyFenretoID = everyFenretoID;
		this.nickname = nickname;
		this.profileImageURL = profileImageURL;
		this.profileThumbnailImageURL = profileThumbnailImageURL;
		this.statusMessage = statusMessage;
	}
	
	public override string ToString()
	{
		return "{playerID = " + playerID + ", everyFenretoID = " + everyFenretoID + ", nickname = " + nickname + ", profileImageURL = " + profileImageURL + ", profileThumbnailImageURL = " + profileThumbnailImageURL + ", statusMessage = " + statusMessage + "}";
	}
	
	public string PlayerID
	{
		get
		{
			return playerID;
		}
	}
	
	public string EveryFenretoID
	{
		get
		{
			return everyFenretoID;
		}
	}
	
	public string Nickname
	{
		get
		{
			return nickname;
		}
	}
	
	public string ProfileImageURL
	{
		get
		{
			return profileImageURL;
		}
	}
	
	public string ProfileThumbnailImageURL
	{
		get
		{
			return profileThumbnailImageURL;
		}
	}
	
	public string StatusMessage
	{
		get
		{
			return statusMessage;
		}
	}
}
