/// <summary>
/// One stage of the ordeal sea: its type, points and element, its monsters and their level, the
/// stages it leads to, its reward and its background.
/// </summary>
public class OrdealStageInfo
{
	/// <summary>
	/// Monster slots of a stage (columns Ordealasea_Monster_ID1 to ID3).
	/// </summary>
	public const int NUM_MONSTER = 3;

	public int m_nUID;
	public eOrdealStageType m_eStageType;
	public int m_nStagePoint;
	public eELEMENTTYPE m_eElement = eELEMENTTYPE.UNKNOWN;
	public int[] m_arrMonsterUID = new int[NUM_MONSTER];
	public int m_nMonsterLevel;
	public int m_nNextStage1;
	public int m_nNextStage2;
	public short m_shRewardUID;
	public string m_strStageBgImgResKey = string.Empty;
	public string m_strStageBGMResKey = string.Empty;
	public int m_nUserArenaRank;
}
