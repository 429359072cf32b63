/// <summary>Names shared by the story battle: camera, groups, paths and tags.</summary>
public static class SharedGlobals
{
	public const string MAIN_CAMERA = "Main Camera";
	public const string GRAPHIC_GROUP_NAME = "Graphic";
	public const string INGAME_DIRECTRY_PATH = "Battle_BG/";
	public const string TAG_INVINCIBLE = "Invincible";
}
