/// <summary>
/// Value type bundling one guild's summary for display: its identity and sequence, level and
/// experience, mark image, leader, registration time, member count, intro and notice texts, and two
/// option flags.
/// </summary>
public struct stGuildSlotInfo_Small
{
    public int m_nGuildLevel;
    public long m_nGuildExp;

    public string m_strGuildName;

    public int m_nGuildMark;
    public string m_strGuildMarkAtlasPath;
    public string m_strGuildMarkSpriteName;

    public string m_strLeaderName;
    public long m_lRegDate;

    public int m_nGuildSeq;
    public int m_nGuildMemberCount;

    public string m_strGuildIntro;
    public string m_strGuildNotice;

    public bool m_bIsAutoJoinEnable;
    public bool m_bIsPublicizeEnable;

    /// <summary>
    /// Strings become string.Empty rather than the null a default struct holds; numbers become 0
    /// and flags false.
    /// </summary>
    public void Init()
    {
        m_nGuildLevel = 0;
        m_nGuildExp = 0;

        m_strGuildName = string.Empty;

        m_nGuildMark = 0;
        m_strGuildMarkAtlasPath = string.Empty;
        m_strGuildMarkSpriteName = string.Empty;

        m_strLeaderName = string.Empty;
        m_nGuildMemberCount = 0;

        m_lRegDate = 0;

        m_nGuildSeq = 0;

        m_strGuildIntro = string.Empty;
        m_strGuildNotice = string.Empty;

        m_bIsAutoJoinEnable = false;
        m_bIsPublicizeEnable = false;
    }
}
