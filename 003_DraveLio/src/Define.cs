using UnityEngine;

/// <summary>
/// Most members are plain static fields, not const or readonly, so any code can reassign them at
/// runtime and every reader sees the new value.
/// </summary>
public static class Define
{
	public static bool GUILD_SEASON_REALTIME = false;

	/// <summary>
	/// NONE, FALSE and FAILE all equal 0, so a comparison against any one of them also matches the
	/// others.
	/// </summary>
	public static int			NONE							= 0;
	public static int			TRUE							= 1;
	public static int			FALSE							= 0;
	public static int			NUM_OF_ALLY_CHARACTER			= 3;
	public static int			NUM_OF_RANK_ARENA_ALLY_CHARACTER= 5;
	//2014.11.18 아레나 슬롯갯수 늘림.
	public static int			NUM_OF_ARENA_SLOT				= 10;
	
	// 아레나 갱신 시간.
	public static int			NUM_OF_ARENA_REFRESH_COOL_TIME	= 600;
	public static int			LEADER_HERO_INDEX				= 0;
	public static int			IDX_DETAIL_ARMOR				= 2;
	public static int			BASE_KEY_MAX_COUNT				= 10;
	
	/// <summary>
	/// Tags must exist in the project's tag list; Unity rejects a tag name that is not defined
	/// there.
	/// </summary>
	public static string		TAG_OBJ_PLAYER					= "Player";
	public static string		TAG_OBJ_ENEMY					= "Enemy";
	public static string		TAG_OBJ_EFFECT					= "Effect";
	public static string		TAG_OBJ_PROJECTILE				= "Projectile";
	public static string		GAMEOBJ_EFFECT_BODY				= "EffectAnchorBody";
	public static string		GAMEOBJ_EFFECT_WEAPON			= "EffectAnchorWeapon";
	
	/// <summary>
	/// Layer names must match the project's layers; LayerMask.NameToLayer returns -1 for an unknown
	/// name.
	/// </summary>
	public static string		STR_LAYER_GUI					= "GUI";
	public static string		STR_LAYER_BACKGROUND			= "Background";
	public static string		STR_LAYER_BLOCK					= "Block";
	public static string		STR_LAYER_ENEMIES				= "Enemies";
	public static string		STR_LAYER_PLAYERS				= "Players";
	public static string		STR_LAYER_PROJECTILE			= "Projectile";
	public static string		STR_LAYER_EFFECT				= "Effect";
	public static string		STR_LAYER_LOADING				= "Loading";
	/// <summary>
	/// Unity appends "(Clone)" to objects created by Instantiate, so this name matches the spawned
	/// copy, not the prefab.
	/// </summary>
	public static string		STR_OBJECT_GAMEMAIN				= "NGUI_GameMain(Clone)";
	public static string		STR_PARENT_EFFECT_OBJ			= "EffectObjects";
	public static string		STR_PARENT_CHAR_OBJ				= "CharacterObjects";
	public static string		STR_PARENT_WORLD_BOSS_CHAR_OBJ	= "WorldBossObjects";
	public static string		STR_PARENT_CHAR_PLAYERS			= "PlayerObjects";
	public static string		STR_PARENT_CHAR_ENEMIES			= "EnemyObjects";	
	public static string		STR_PARENT_PROJECTILE			= "Projectile";
	public static string		STR_PARENT_NGUI_OBJ_IN_MAIN		= "NGUI Root(ObjectsInMain)";
	public static string		STR_PARENT_HP_BAR				= "HpBars";

	public static string		STR_PARENT_BACKGROUND			= "BackGround";
	
	public static string		STR_PARENT_DMG_FONT				= "DmgFonts";
	
	/// <summary>
	/// Index 0 and index 1 form a pair across both arrays. readonly fixes only the array reference;
	/// its elements can still be overwritten, and every user would see the change.
	/// </summary>
	public static readonly Vector3[] DIR_SCALE = new Vector3[2]{  new Vector3(1,1,1) , new Vector3(-1,-1,-1) } ;
	public static readonly Vector3[] DIR_ROTATION = new Vector3[2]{  new Vector3(0,180,0) , new Vector3(0,0,180) } ;
		
	public static string			ATTRIBUTE_TREE		= "Tree";
	public static string			ATTRIBUTE_WATER		= "Water";
	public static string			ATTRIBUTE_LIGHTNING	= "Lightning";
	public static string			ATTRIBUTE_FIRE		= "Fire";
	public static string			ATTRIBUTE_HOLY		= "Holy";
	public static string			ATTRIBUTE_DARK		= "Dark";

	public static int FAILE = 0;
	public static int SUCCESS = 1;

	public static readonly int NUM_MAX_GUILD_MEMBER_COUNT = 20;
	public static readonly int NUM_MAX_JOIN_REQUEST_COUNT = 30;

	public static readonly int NUM_CASTLE_COUNT_PER_AREA = 6;	// 2015-01-19 한 지역에 6개의 도시가 있다.

	// 2015-03-06 캐릭터 스텟 입력 / 협력전투 구매창 처리
	public static readonly int FIRST_NICKNAME_INPUT_CHAPTER = 1;
	public static readonly int FIRST_NICKNAME_INPUT_STAGE = 8;

	/// <summary>
	/// 2016-01-19 Ring Ring 버튼 표시용 정보 로딩 등을 위한 uicamera 경로
	/// </summary>
	public static readonly string UI_ROOT = Global.GLOBAL_ROOT_PATH + "UICamera";
	/// <summary>
	/// Concatenated once, when Define's static fields initialize, using the value GLOBAL_ROOT_PATH
	/// holds at that moment.
	/// </summary>
	public static readonly string UI_MANAGER = Global.GLOBAL_ROOT_PATH + "UI_Manage";
	public static readonly string UI_STAGE_JOIN_BTN = Global.GLOBAL_ROOT_PATH + "CoopBtn_Slot";

	// 2016-02-03_UI리뉴얼 -클래스 텍스트, 인챈트 수치 텍스트 칼라값
    public static readonly Color COLOR_FONT_ENCHANT = new Color(0f, 255f / 255f, 244f / 255f);
    /// <summary>
    /// Color takes channels from 0 to 1, so byte values are divided by 255. For example, 140/255 ≈
    /// 0.549.
    /// </summary>
    public static readonly Color COLOR_CLASS_KNIGHT = new Color(140f / 255f, 55f / 255f, 50f / 255f);
    /// <summary>
    /// 150/ 255f still divides as float because the int is promoted, giving ≈ 0.588 rather than 0.
    /// </summary>
    public static readonly Color COLOR_CLASS_WIZARD = new Color(75f / 255f, 50f / 255f, 150/ 255f);
    public static readonly Color COLOR_CLASS_ROGUE = new Color(125f / 255f, 85f / 255f, 45f / 255f);
    public static readonly Color COLOR_CLASS_ARCHER = new Color(50f / 255f, 95f / 255f, 45f / 255f);
    public static readonly Color COLOR_CLASS_PRIEST = new Color(45f / 255f, 65f / 255f, 140f / 255f);

	// Names of objects in the battle scene, looked up with GameObject.Find / getFindChild.
	public static string		InGameMain						= "InGameMain";
	public static string		BASE_PRELOAD_NAME				= "PreloadContainer";
	public static string		OBJ_NAME_UI_TARGETED_DAMAGE		= "UI_TargetedDamage";
	public static string		OBJ_NAME_UI_MAIN_CAMERA			= "UI_MainCamera";
	public static string		OBJ_NAME_SkillBtnPanel_UI		= "SkillBtnPanel_UI";
	public static string		OBJ_NAME_Gold_UI				= "Gold_UI";
	public static string		TAG_WORLD_MAIN_CAMERA			= "WorldMainCamera";

	// PlayerPrefs keys.
	public static string		DEBUG_MODE						= "DEBUG_MODE";
	public static string		ADVENTURE_CH					= "ADVENTURE_CH";
	public static string		ADVENTURE_STAGE					= "ADVENTURE_STAGE";

	/// <summary>
	/// Google Play Games ids of the level leaderboard and of the equipment event. They belong to
	/// the store listing, so they are empty here until the host sets them.
	/// </summary>
	public static string		GOOGLE_LEADERBOARD_LEVEL_ID		= string.Empty;
	public static string		GOOGLE_EVT_ID_GET_EQUIP			= string.Empty;

	/// <summary>
	/// A numbered log message. The text is the Strings entry for the number when the table has
	/// one, else "MSG n".
	/// </summary>
	public static string GetMsg(int _nMsgID)
	{
		string strMsg = MultiTypeBaseListManager<StringsManager>.getInstance().getServerFailStrings(_nMsgID.ToString());
		return string.IsNullOrEmpty(strMsg) ? "MSG " + _nMsgID : strMsg;
	}
}
