/// <summary>
/// One member (or join request) shown in the large guild slot: the account, its rank in the
/// guild, the guild exp it gained and its representative hero and avatar.
/// </summary>
public struct stGuildSlotInfo_Large
{
	public long m_lUserSeq;
	public int m_nGameDB;
	public string m_strAccountName;
	public int m_nAccountLv;
	public UIGuild_Main.eGuildAuthorityType m_eAuthType;
	public int m_nGainGuildExp;
	public int m_nRepresentUID;
	public int m_nRepresendAvatar;
	public bool m_bIsFullSecondLeaderSpace;

	/// <summary>
	/// Resets every field; the name becomes empty rather than null.
	/// </summary>
	public void Init()
	{
		m_lUserSeq = 0;
		m_nGameDB = 0;
		m_strAccountName = string.Empty;
		m_nAccountLv = 0;
		m_eAuthType = UIGuild_Main.eGuildAuthorityType.EGMT_NOMAL_MEMBER;
		m_nGainGuildExp = 0;
		m_nRepresentUID = 0;
		m_nRepresendAvatar = 0;
		m_bIsFullSecondLeaderSpace = false;
	}
}
