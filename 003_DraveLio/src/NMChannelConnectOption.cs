/// <summary>
/// Carries the inputs of one channel connection request: option type, player ID, channel, channel
/// ID and region. All are set once by the constructor, which takes the type first, and are read
/// only through getters. ToString prints the channel as its integer value, while the type appears
/// under its enum name.
/// </summary>
public class NMChannelConnectOption
{
	private string playerID;
	private NMChannel channel;
	private string channelID;
	private NMChannelConnectOptionType type;
	private string region;
	
	
	public NMChannelConnectOption (NMChannelConnectOptionType type, string playerID, NMChannel channel, string channelID, string region)
	{
		this.playerID = playerID;
		this.channel = channel;
		this.channelID = channelID;
		this.type = type;
		this.region = region;
	}
	
	public override string ToString()
	{
		return "{type = " + type + ", playerID = " + playerID + ", channel = " + (int)channel + ", channelID = " + channelID + ", region = " + region;
	}
	
	public NMChannelConnectOptionType Type
	{
		get
		{
			return type;
		}
	}
	
	public string PlayerID
	{
		get
		{
			return playerID;
		}
	}
	
	public NMChannel Channel
	{
		get
		{
			return channel;
		}
	}
	
	public string ChannelID
	{
		get
		{
			return channelID;
		}
	}
	
	public string Region
	{
		get
		{
			return region;
		}
	}

}
