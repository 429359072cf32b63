/// <summary>
/// Holds six chat and alert on/off flags, each read and written through a plain property with no
/// checks or side effects. A new instance starts with every flag on until a caller turns one off.
/// </summary>
public class ChatOption
{
	private bool				m_bNormalChatOn;
	private bool				m_bGuildChatOn;
	private bool				m_bStoreAlertOn;
	private bool				m_bCraftAlertOn;
	private bool				m_bGuildAlertOn;
	private bool				m_bOptionContentsOn;

	public ChatOption()
	{
		// A new flag must be added to this chain too, or it will start as false.
		m_bNormalChatOn = m_bGuildChatOn = m_bStoreAlertOn = m_bCraftAlertOn = m_bGuildAlertOn = m_bOptionContentsOn = true;
	}

	public bool NORMAL_CHAT
	{
		get { return m_bNormalChatOn; }
		set { m_bNormalChatOn = value; }
	}

	public bool GUILD_CHAT
	{
		get { return m_bGuildChatOn; }
		set { m_bGuildChatOn = value; }
	}

	public bool STORE_ALERT
	{
		get { return m_bStoreAlertOn; }
		set { m_bStoreAlertOn = value; }
	}

	public bool CRAFT_ALERT
	{
		get { return m_bCraftAlertOn; }
		set { m_bCraftAlertOn = value; }
	}

	public bool GUILD_ALERT
	{
		get { return m_bGuildAlertOn; }
		set { m_bGuildAlertOn = value; }
	}

	public bool OPTION_CONTENTS
	{
		get { return m_bOptionContentsOn; }
		set { m_bOptionContentsOn = value; }
	}
}
