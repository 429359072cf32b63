/// <summary>
/// The tutorial NPC: a tutorial dialog whose bubble lines come in as subtitles of the NPC.
/// </summary>
public class TutorialNPC : TutorialDialog
{
	public void AddSubTitles(TutorialInfo _cInfo)
	{
		AddData(_cInfo);
	}
}
