/// <summary>
/// Values shared across scenes.
/// </summary>
public class GlobalVars
{
	/// <summary>
	/// Whether the lobby's notice has been shown: NONE until the notice view has run, so the lobby
	/// world holds its entry effect until then.
	/// </summary>
	public enum eNOTICE_VIEW_STATE
	{
		NONE,
	}
}
