using UnityEngine;
using DraveLio.IAP;

/// <summary>
/// Game-wide settings. The addresses the game reaches (CDN, game server) start on the local host
/// and are set by the host that runs the game; the server's config and setting table overwrite the
/// join counts and costs at login.
/// </summary>
public static class Settings
{
	public enum eFIELD_INDEX : int
	{
		NARROW = 0,
		NORMAL = 1,
		WIDE = 2,
	}

	/// <summary>
	/// One row of the power-gap table: the first row whose powerGap is at least the gap is used.
	/// </summary>
	public class PowerPenaltyInfo
	{
		public float powerGap;
		public float powerPenalty;
		public Color viewColor;

		public PowerPenaltyInfo(float _powerGap, float _powerPenalty, Color _viewColor)
		{
			powerGap = _powerGap;
			powerPenalty = _powerPenalty;
			viewColor = _viewColor;
		}
	}

	// Addresses: set by the host; the CDN config overwrites GAME_SERVER_URL with its service URL.
	public static string CDN_URL = "http://127.0.0.1/";
	public static string GAME_SERVER_URL = "http://127.0.0.1/";
	public static string FENRETO_API_URL = "http://127.0.0.1/";

	public static AssetBundleManager.eBUILD_VER_TYPE BUILD_VER_TYPE = AssetBundleManager.eBUILD_VER_TYPE.EB_VER_QA_DEV;
	public static string CLIENT_LANGUAGE = "ko";
	public static string CLIENT_GAME_CODE = string.Empty;
	public static string GAMECODE = string.Empty;
	public static StoreType BILLING_STORETYPE = StoreType.GooglePlay;

	public static bool USE_SECURE_APP = true;
	public static bool USE_CIPHER_PACKET = true;
	public static bool USE_AI_PATTERN_TABLE = true;
	public static bool USE_CHATTING_DEV = false;
	public static bool USE_FENRETO_API_USE_DEV = false;
	public static bool USE_DIALOG_IN_GAME = false;
	public static bool COUPON_FUNCTION_ON = false;
	public static bool SHOW_REPORT = false;
	public static bool ENABLE_DP_FPS = false;
	public static bool INGAME_TEST_DUMMY = false;
	public static bool INVERSE_DMG_OBJ = false;
	public static GlobalVars.eNOTICE_VIEW_STATE NOTICE_VIEW_STATE = GlobalVars.eNOTICE_VIEW_STATE.NONE;
	public static int INTRO_VIEW_FLAG = 0;

	// Join counts and cash costs (from the server's setting table at login).
	public static int DEFAULT_FREE_ARENA_JOIN_COUNT = 5;
	public static int DEFAULT_RANK_ARENA_JOIN_COUNT = 5;
	public static int DEFAULT_WEEKRAID_JOIN_COUNT = 3;
	public static int DEFAULT_DEFENCE_MODE_JOIN_COUNT = 3;
	public static int DEFAULT_WORLDBOSS_JOIN_COUNT = 3;
	public static int NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA = 10;
	public static int NUM_OF_LIMIT_JOIN_CASH_RANK_ARENA = 10;
	public static int NUM_OF_LIMIT_JOIN_CASH_RAID_EASY = 10;
	public static int NUM_OF_LIMIT_JOIN_CASH_RAID_NORMAL = 20;
	public static int NUM_OF_LIMIT_JOIN_CASH_RAID_HARD = 30;
	public static int NUM_OF_LIMIT_JOIN_CASH_RAID_VERY_HARD = 40;
	public static int SOUL_CASH_JOIN_COST = 10;
	public static int MADON_CASH_JOIN_COST = 20;
	public static int ADVENTURE_CHALLENGE_CASH_JOIN_COST = 10;
	public static int ADVENTURE_LAST_CASH_JOIN_COST = 20;
	public static int NUM_OF_MAX_BATTLE_INCREASE_COUNT = 0;
	public static int NUM_OF_MAX_SUMMONSTAGE_INCREASE_COUNT = 0;
	public static int NUM_OF_MAX_BOSS_INCREASE_COUNT = 0;
	public static int NUM_OF_MAX_ARENA_INCREASE_COUNT = 0;
	public static int NUM_OF_MAX_DUNGEON_INCREASE_COUNT = 0;
	public static int MAX_INVEN_PAGE_COUNT = 5;

	// Battle.
	public static float TIME_KNOCK_BACK = 0.3f;
	public static float[] KNOCK_BACK_DISTANCE = { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
	public static float RANGE_ACTOR_ATK_MOVE_GAP = 0.5f;
	public static float RAID_BOSS_HP_FACTOR = 1f;
	public static float SKILL_DIRECTION_TIME_SCALE = 0.2f;
	public static float INGAME_MAX_FOV = 4f;
	public static int FOV_ZOOM_IN_INDEX = (int)eFIELD_INDEX.WIDE;
	public static PowerPenaltyInfo[] POWER_PENALTY = {
		new PowerPenaltyInfo(0.1f, 0f, Color.white),
		new PowerPenaltyInfo(0.3f, 0f, Color.white),
		new PowerPenaltyInfo(0.5f, 0f, Color.white),
	};
	public static int POWER_PENALTY_TYPE = 0;

	// Lobby camera, kept between visits of the lobby.
	public static float LOBBY_WORLD_CARMERA_FOV = 0f;
	public static Vector3 LOBBY_WORLD_CARMERA_POSITION = Vector3.zero;

	/// <summary>
	/// Cash to join once the free joins are used up: the type's base cost (times the chapter), one
	/// step more for every paid join up to the type's max increase count.
	/// </summary>
	public static int GetJoinCash(eLIMIT_CASH_COUNT _eType, int _nJoinCount, int _nLimitCount, int _nChapter)
	{
		int nBase = 0;
		int nMaxIncrease = 0;
		switch (_eType)
		{
			case eLIMIT_CASH_COUNT.eFREE_MATCH:		nBase = NUM_OF_LIMIT_JOIN_CASH_FREE_ARENA;		nMaxIncrease = NUM_OF_MAX_BATTLE_INCREASE_COUNT;		break;
			case eLIMIT_CASH_COUNT.eARENA_RANKING:	nBase = NUM_OF_LIMIT_JOIN_CASH_RANK_ARENA;		nMaxIncrease = NUM_OF_MAX_ARENA_INCREASE_COUNT;			break;
			case eLIMIT_CASH_COUNT.eSOUL_DUNGEON:	nBase = SOUL_CASH_JOIN_COST;					nMaxIncrease = NUM_OF_MAX_SUMMONSTAGE_INCREASE_COUNT;	break;
			case eLIMIT_CASH_COUNT.eMARDON_DUNGEON:	nBase = MADON_CASH_JOIN_COST;					nMaxIncrease = NUM_OF_MAX_BOSS_INCREASE_COUNT;			break;
			case eLIMIT_CASH_COUNT.eRAID_EASY:		nBase = NUM_OF_LIMIT_JOIN_CASH_RAID_EASY;		nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;		break;
			case eLIMIT_CASH_COUNT.eRAID_NORMAL:	nBase = NUM_OF_LIMIT_JOIN_CASH_RAID_NORMAL;		nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;		break;
			case eLIMIT_CASH_COUNT.eRAID_HARD:		nBase = NUM_OF_LIMIT_JOIN_CASH_RAID_HARD;		nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;		break;
			case eLIMIT_CASH_COUNT.eADVENTURE_CHALLENGE:	nBase = ADVENTURE_CHALLENGE_CASH_JOIN_COST;	nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;	break;
			case eLIMIT_CASH_COUNT.eADVENTURE_LAST:		nBase = ADVENTURE_LAST_CASH_JOIN_COST;		nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;	break;
			case eLIMIT_CASH_COUNT.eRAID_VERY_HARD:	nBase = NUM_OF_LIMIT_JOIN_CASH_RAID_VERY_HARD;	nMaxIncrease = NUM_OF_MAX_DUNGEON_INCREASE_COUNT;		break;
		}

		int nPaidCount = Mathf.Max(0, _nJoinCount - _nLimitCount);
		int nStep = Mathf.Min(nPaidCount, nMaxIncrease);
		return nBase * Mathf.Max(1, _nChapter) * (nStep + 1);
	}

	/// <summary>
	/// The title of the bag-full popup; it is the same string for every bag.
	/// </summary>
	public static string ExpandBagAlert(eEXPAND_BAG_TICKET _eTicket)
	{
		return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(328);
	}
}
