namespace Common
{
	/// <summary>
	/// Scene, layer, tag and path names and the log texts of the in-game loaders.
	/// </summary>
	public static class Define
	{
		public const string LOBBY_SCENE_NAME = "Lobby";
		public const string INGAME_SCENE_NAME = "InGameMainScene";
		public const string BATTLETEMPLE_SCENE_NAME = "BattleStory";

		/// <summary>Last layer index of the two battle sides; the layer after it holds summons.</summary>
		public const int END_SIDE = 9;
		public const string NAME_LAYER_FRIEND = "PLAYER_ATK";
		public const string INGAME_TAGNAME_HERO = "Player";
		public const string INGAME_UIPIVOT_HERO = "Model(ingame)";

		public const string INGAME_BACKGROUND_ROOT = "BackGround";
		public const string EFFECT_OBJECT_D = "Graphic";
		public const string RESOURCE_BUNDLE_PATH = "Battle_BG/{0}";
		public const string RESOURCE_PREFABS_PATH = "Prefabs/";
		/// <summary>Key of a borrowed hero: nickname, hero id, taking part (0/1), slot.</summary>
		public const string OTHERHEROPLAYINFO_FORMAT = "{0},{1},{2},{3}";

		public const string ERROR_MSG_INGAMELOAD = "Can't get in-game objects.";
		public const string ERROR_MSG_NO_USERINFO = "Can't get UserInfo.";
		public const string ERROR_MSG_INGAME_NO_BG = "Can't find the background.";
		public const string ERROR_MSG_NO_PLAYHERO_BASE = "No hero base info for code ";
		public const string ERROR_MSG_NO_MOBINFO = "No monster info.";
		public const string ERROR_MSG_NO_OBJTAG = " has no object at ";
		public const string ERROR_MSG_NO_MOBSCRIPT = "No monster script.";
		public const string ERROR_MSG_NO_RESULT = "ResultUI is null.";
	}
}
