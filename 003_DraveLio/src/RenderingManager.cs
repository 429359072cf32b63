/// <summary>
/// Resource folders of the models that are loaded onto heroes: the hero house furniture and the
/// character (avatar and weapon) models. The first commit gives them no value.
/// </summary>
public static class RenderingManager
{
	public static string PATH_HOME_FURNITURE;
	public static string PATH_CHARACTER;
}
