/// <summary>
/// Event categories and actions sent to the analytics.
/// </summary>
public static class GOOGLE_ANLYTICS_CONST
{
	public const string EVENT = "Event";
	public const string EVENT_COSTUME_BUY = "Costume_Buy";
}
