/// <summary>
/// Groups one world's three push settings (notice, game and night notice) under a world ID, and all
/// four can be changed through the properties. ToString builds JSON-shaped text: it quotes worldID
/// and inserts each setting through its own ToString. A null setting or ID adds empty text, because
/// string concatenation treats null as empty.
/// </summary>
public class NMWorldAllowPushNotification
{
	private string worldID;
	private NMAllowPushNotification notice;
	private NMAllowPushNotification game;
	private NMAllowPushNotification nightNotice;

	public NMWorldAllowPushNotification(string worldID, NMAllowPushNotification notice, NMAllowPushNotification game, NMAllowPushNotification nightNotice)
	{
		this.worldID = worldID;
		this.notice = notice;
		this.game = game;
		this.nightNotice = nightNotice;
	}
	
	public override string ToString()
	{
		return "{" + "\"worldID\":\"" + worldID + "\", \"notice\":" + notice + ", \"game\":" + game + ", \"nightNotice\":" + nightNotice + "}";
	}
	
	public string WorldID {
		get {
			return worldID;
		}
		set {
			worldID = value;
		}
	}
	public NMAllowPushNotification Notice {
		get {
			return notice;
		}
		set {
			notice = value;
		}
	}
	public NMAllowPushNotification Game {
		get {
			return game;
		}
		set {
			game = value;
		}
	}
	public NMAllowPushNotification NightNotice {
		get {
			return nightNotice;
		}
		set {
			nightNotice = value;
		}
	}	
}
