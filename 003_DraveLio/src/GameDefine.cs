/// <summary>
/// Resource paths shared by the game screens.
/// </summary>
public static class GameDefine
{
	/// <summary>The folder of the effect prefabs in the graphic bundle.</summary>
	public const string GAME_EFFECT_PREFAB_PATH = "Prefabs/Effect/";
}
