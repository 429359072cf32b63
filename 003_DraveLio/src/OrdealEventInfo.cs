/// <summary>
/// NONE is 0 and is the default value.
/// </summary>
public enum OrdealEventType
{
	NONE = 0,
	PLAY_STAGE,
	UNPLAY_STAGE
}

public enum OrdealEventRewardType
{
	NONE = 0,
	GET_SAIL_POINT,
	LOST_SAIL_POINT,
	GET_GOLD,
	GET_CASH,
	BUFF_ALLY,
	BUFF_ENEMY
}

/// <summary>
/// One row of the ordeal sea event table, as OrdealSeaTableManager parses it: what the event does,
/// its reward or buff and its value, and the keys of its picture, title and description.
/// </summary>
public class OrdealEventInfo
{
	public int						m_nUID;
	public OrdealEventType			m_eEventType;
	public OrdealEventRewardType	m_eRewardType;
	public ITEMTYPE.eOPTION			m_eBuffOptionType;
	public int						m_nRewardValue;
	public string					m_strEventScene;
	public string					m_strEventTitleString;
	public string					m_strEventDescString;
}
