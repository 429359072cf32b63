/// <summary>
/// Popup tags of the main lobby. Values the code does not fix carry their own name.
/// </summary>
public static class MAIN_LOBBY_POPUP
{
	public const string SET_POPUP_CALLBACK = "SET_POPUP_CALLBACK";
}
