/// <summary>
/// One row of the invite reward table: the reward for reaching an invite grade.
/// </summary>
public class InviteRewardInfo
{
	public int m_nGrade;
	public int m_nCode;
	public int m_nCount;
	public COMMONTYPE.eREWARDTYPE m_eRewardType;
}
