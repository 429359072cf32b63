/// <summary>
/// Holds a UID with the user level, chapter and stage needed to unlock it.
/// </summary>
public class MainRobbyUnlockInfo
{
	public int m_nUID;
	public int m_nNeedLevel;
	public int m_nNeedClearChapter;
	public int m_nNeedClearStage;
}
