/// <summary>
/// Child paths inside the aligned info popup (BaseInstantiateObject.PATH_UI_POPUP_ALIGN).
/// </summary>
public static class UIPopupAlign
{
	/// <summary>The close button, hidden in the prefab and shown by the screen that loads it.</summary>
	public const string PATH_BUTTON_CLOSE	= "Btn_Close";
}
