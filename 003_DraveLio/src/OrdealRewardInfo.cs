/// <summary>
/// One row of the ordeal sea reward table, as OrdealSeaTableManager parses it: the stage range it
/// covers, two rewards (type, code, count) and the row's text key.
/// </summary>
public class OrdealRewardInfo
{
	public int						m_nMin_Stage;
	public int						m_nMax_Stage;
	public COMMONTYPE.eREWARDTYPE	m_eRewardType_1;
	public int						m_nRewardCode_1;
	public int						m_nRewardCount_1;
	public COMMONTYPE.eREWARDTYPE	m_eRewardType_2;
	public int						m_nRewardCode_2;
	public int						m_nRewardCount_2;
	public string					m_str;
}
