/// <summary>
/// Renderer sorting orders. Effects drawn over the UI are placed relative to SO_UI_BASE.
/// </summary>
public static class SORT_ORDER
{
	public const int SO_UI_BASE	= 300;
}
