/// <summary>
/// One map of the ordeal sea: its resource and how many stage patterns it has.
/// </summary>
public class OrdealMapInfo
{
	public int m_nUID;
	public string m_strMapResource = string.Empty;
	public short m_shStagePatternCount;
}
