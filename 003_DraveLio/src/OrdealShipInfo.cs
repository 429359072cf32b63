/// <summary>
/// One row of the ordeal sea ship table (ORDEALASEA_SHIP_ELEMENT), as OrdealSeaTableManager
/// parses it: the ship's name and description keys, what it costs, how many sail points it
/// holds and how fast they come back, its resource and the ship that follows it.
/// </summary>
public class OrdealShipInfo
{
	public int m_nUID;
	public string m_strName;
	public string m_strDesc;
	public COMMONTYPE.eCOSTTYPE m_eCostType;
	public int m_nPriceValue;
	public short m_shMaxSailPoint;
	public int m_nActionRecover;
	public string m_strResource;
	public int m_nNextShipUID;
}
