/// <summary>Screen the player returns to after a battle (the number the result screens pass on).</summary>
public enum eReturnMainID
{
	STAGE_MAIN = 0,
	DUNGEON_MAIN = 1,
	ARENA_MAIN = 2,
	SHOP_MAIN = 3,
}

/// <summary>Return id of the main lobby.</summary>
public static class ReturnMainLobbyID
{
	public const int LOBBY = (int)eReturnMainID.STAGE_MAIN;
}

/// <summary>Scene names of the in-game flow.</summary>
public static class SceneInfo
{
	/// <summary>The main game scene that holds the lobby and the menus.</summary>
	public const string IN_GAME_MAIN = "2_MainGame";
}

/// <summary>Scene names of the world flow.</summary>
public static class WorldManager
{
	public const string STR_INGAME_SCENE_NAME = Common.Define.INGAME_SCENE_NAME;
}

/// <summary>Loading image of an in-game scene load (the task count argument of LoadLevel).</summary>
public enum eLOADING_INGAME_IMAGE
{
	NORMAL = 1,
	EVENT = 2,
}

/// <summary>Result jingles of the modes.</summary>
public static class SoundManager
{
	public enum E_RESULT_SOUND
	{
		NORMAL = 0,
		RAID = 1,
	}
}

/// <summary>How a monster's AI pattern table is searched: NONE is the plain AIPatternInfo table.</summary>
public enum TrickyCreateMode
{
	NONE = 0,
}
