/// <summary>
/// Paths of the shared prefabs that screens instantiate into themselves.
/// </summary>
public static class BaseInstantiateObject
{
	/// <summary>The aligned info popup (element info, helper info) of the UI contents bundle.</summary>
	public const string PATH_UI_POPUP_ALIGN	= "Prefab/UI_Contents/Common/Popup_Align/Popup_Align";
}
