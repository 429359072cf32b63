/// <summary>
/// One cost row: what a use costs (goods and amount).
/// </summary>
public class CostInfo
{
	public int m_nUID;
	public COMMONTYPE.eCOSTTYPE m_eCostType = COMMONTYPE.eCOSTTYPE.UNKNOWN;
	public int m_nCost;
}
