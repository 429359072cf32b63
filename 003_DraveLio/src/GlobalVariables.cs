using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ctrl + F -> 이걸로 다 찾자!
/// </summary>
public static class GlobalVariables
{
	/// <summary>
	/// All fields are static, so their values persist across scene loads for the life of the
	/// process and change only when some code assigns them.
	/// </summary>
	static public COMMONTYPE.eGRADE g_eCurrentStageGrade;
	static public float g_fFOVSize = 2.4f;
	
	//---------------------------------------------------
	// 추후에 이쪽으로는 낑겨 넣지 말자.
	//---------------------------------------------------

	/// <summary>
	/// 게임상 시간이 흘러가는지 여부
	/// </summary>
	static public bool g_bIsPause = false;

	static public bool g_bNormalSkillDirection_Slow = false;
	static public bool g_bSpecialDirectionTiming = false;
	static public bool g_bRevivalDirection = false;

	// 인게임 상태
	static public eINGAMESTATS g_eInGameState = eINGAMESTATS.NONE;
	static public eUI_InstanceType g_eOpenUIType = eUI_InstanceType.EUI_NONE;
	/// <summary>
	/// Last-in, first-out: the most recently pushed full-screen UI type is on top and is the first
	/// returned by Pop.
	/// </summary>
	static public Stack<eUI_InstanceType> g_FullUIOpenList = new Stack<eUI_InstanceType>();
	
	// 기준 해상도 가로 세로
	static public float g_fWidth = 1280;
	/// <summary>
	/// Reference resolution 1280 x 720, a 16:9 ratio; code that scales from these depends on both
	/// values staying consistent.
	/// </summary>
	static public float g_fHeight = 720;
	
	// Push 알림 사용 true면 사용 false면 사용 X.
	static public bool m_bUsePushAlarm = true;
	static public bool m_bUsePreviewPlayScene = true;

	// 배포언어
	static public COMMONTYPE.eLangCode m_eLanguageCode = COMMONTYPE.eLangCode.ko;

	static public bool g_bIsMovingWave = false;

	//---------------------------------------------------
	// PlayScene
	//---------------------------------------------------
	// Play Type 0이면 Web에서 들어옴, 1이면 정상 접속.	
	static public int g_nPlayType = 1;
	static public string g_strAccountID = string.Empty;

	// 1이면 Real Db, 2면 Test Db
	static public int g_nGameDB = 1;

	static public COMMONTYPE.eDifficultyOfStage g_eCurrentStageDifficult	= COMMONTYPE.eDifficultyOfStage.NORMAL; // 인게임 입장할 때 셋팅 해 줌 (UIStageDataManager).
	static public COMMONTYPE.eDifficultyOfStage g_eCurrentChapterUIDifficult	= COMMONTYPE.eDifficultyOfStage.NORMAL;	// ChapterUI에서 입장할 때 셋팅 해 줌 (UIChapterMainList).
	static public ChapterInfo.eWorldMapType		g_eCurrentWorldMap			= ChapterInfo.eWorldMapType.RAGNAHEIM;	// 월드맵을 판단. 지역에 따라 어빌리티 영향받는 것들이 있음.

	/// <summary>
	/// Starts at -1 so that no stage UID is present until one is assigned on entry.
	/// </summary>
	static public int	g_nCurrentStageUID				= -1;	// DIstinct Stage Data UID
	static public int	g_nCurrentChapter				= 1;	// DisTinct 될 Stage의 속한 챕터
	static public int	g_nCurrentStageNumber			= 1;	// DisTinct 될 Stage의 Stage 넘버	
	static public int	g_nCurrentStageCount			= 1;	// DisTinct 될 Stage의 스테이지 개수
	static public int	g_nCurrentStageAP				= 1;	// DisTinct 될 Stage의 Action Point 인게임 입장때 값 설정됨.
	static public bool	g_bCurrentStageIsBoss			= false; // 현재 입장한 스테이지가 보스 스테이지 여부 (인게임 & 자동진행 연결용.)

	static public int	g_nWeekRaidTargetUID			= 0;	// 선택된 토벌작전 정보 UID
	static public int	g_eCurrentStage_TargetCastleUID	= 0;	// 현재 선택된 석판 UID
	static public int	g_nHashValue				= 0;	// Hash Value
	static public bool	g_bRaidStart_UseCash		= false; // 토벌 작전 보상 교환 입장 시 결제 타입(energy or cash) 체크
	
	// Stage 재입장 용 코드
	// 2015-04-10_신규스테이지시스템_1209-7.
	static public int	g_nCurrentStageCash				= 0; // 반복 실행일 때는 소모,획득한 캐시도 처리해준다. 
	static public float g_fTimeScale					= 1f;
	static public eELEMENTTYPE g_eCurElement			= eELEMENTTYPE.UNKNOWN;
	static public int g_nRaidDayOfWeek					= 0;

	///////////게릴라 토벌 작전 정보////////
	static public COMMONTYPE.eDifficultyOfRaid	g_eRaidStageLevel	= COMMONTYPE.eDifficultyOfRaid.UNKNOWN;
	static public COMMONTYPE.eCOSTTYPE			g_eAdmissionType	= COMMONTYPE.eCOSTTYPE.UNKNOWN;
	static public bool							g_bContinueNormalModePlay = false; // UINGRepeatStart로 이동 시, 연속 플레이 여부.
	///////////////////////////////////////

	//2014.11.18 스테이지 파워값을 잠시 저장해 뒀다가 보상 받을 갯수 계산할 때 사용해야 함.
	static public int g_nPlayStageBattlePower = 0;
	
	// Skill Remain Time
	static public int	g_nActionPointSec	= 0; // 캐시를 통해 AP를 구매할 시점의 시간을 저장해둔다. (mode:2)
	static public int	g_nSkillRemainSec	= 0; // 스킬 쿨타임 잔여 시간.
	static public int	g_nSailRemainSec	= 0; // 항해 잔여 시간.

	//-- Arena (아레나)----------------------------
	static public eGAMEMODE g_eGameMode = eGAMEMODE.GAMEMODE_UNKNOWN;
	static public UIArena.eMode g_eArenaMode = UIArena.eMode.NONE;

	//-- Etc --------------------------------

	// 인벤토리 구분 변수- 일반 강화하기에서 소재로 사용될 타입 설정
	static public bool g_bOtherStringInven = false;

	// 자동진행 스킬 사용 여부.
	static public bool g_bAutoSkillPlay = false;

	/// <summary>
	/// 2016-02-02 음량설명 추가 - 이팩트 음량설정
	/// </summary>
	static public float g_fEffectVolume = 1.0f;

	/// <summary>
	/// 2016-02-02 음량설명 추가 - BGM 음량설정
	/// </summary>
	static public float g_fBGMVolume = 1.0f;


	//-- 길드관련
	static public UIGuild_Main.eScreenDepth_Guild g_eGuildScreenDepth = UIGuild_Main.eScreenDepth_Guild.ESDG_GUILD_MANAGE;

	//-- NoticeTag --
	static public bool INGAME_SKILL_COOL_BAR = true;
	static public bool INGAME_MONSTER_SKILL_BUBBLE = true;
	static public bool HELPER_AUTO_SELECT = false;
	static public int TOWN_REWARD_COOL_TIME = 3600;
	//-- NoticeTag --

	//-- 아레나 관련 --
	static public int MAX_ARENA_BONUS_POINT = 18;

	/// <summary>
	/// g_cStageInfo and g_cRetryStageInfo start as separate instances; they share state only if one
	/// reference is later assigned to the other.
	/// </summary>
	static public StageInfo g_cStageInfo = new StageInfo();
	static public StageInfo g_cRetryStageInfo = new StageInfo();
	// 2015-12-31 월드보스
	static public List<WorldBossInfo> g_listWorldBossInfo = new List<WorldBossInfo>();
	/// <summary>
	/// Holds a single world boss entry, independent of the list above unless an element of that
	/// list is assigned here.
	/// </summary>
	static public WorldBossInfo		g_cWorldBossInfo = new WorldBossInfo();

	static public int OPEN_LIMIT_CHAPTER = 999;

	/// <summary>
	/// 토벌무림 변이체 로직을 위한 변수 - 기본 -1
	/// </summary>
	static public int RAID_LEVEL_IDX = -1;

	// 2015-12-17 항해 컨텐츠 추가.
	static public OrdealStageInfo		g_cOrdealSeaStageInfo = new OrdealStageInfo();

	// 2015-12-17 무한의 탑
	static public InfinityTowerStageInfo g_cInfinityTowerStageInfo = new InfinityTowerStageInfo();

	// 2016-01-31 성벽 방어전
	static public DefenceStageInfo		g_cDefenceStageInfo = new DefenceStageInfo();
	
	// 2016-02-22 업적 달성 정보 (UIWorldMap 업적버튼 상태SPR 표시 용)
	static public eACHIEVEMENT_TYPE		g_CompletedAchievementType = eACHIEVEMENT_TYPE.UNKNOWN;

	/// <summary>
	/// Because this is an extension method, it is a static call, so it can be invoked on a null
	/// string and returns true instead of throwing. It gives the same result as
	/// string.IsNullOrEmpty.
	/// </summary>
	public static bool IsNullorEmpty(this string _str)
	{
		return _str == null || _str.Length == 0 ? true : false;
	}

	/// <summary>Name of the battle scene (the scene of eGAMEMODE.NORMAL).</summary>
	public const string SCENE_INGAME = "InGameMainScene";

	/// <summary>Prefab of the combo skill popup in the UI contents bundle.</summary>
	public const string NAME_ComboSkillPopup = "Prefabs/UIComboSkillPopup";

	/// <summary>Sound key played when a popup's cancel button is enabled.</summary>
	public const string CANCEL_ENABLE_SOUND = "Btn_Cancel";

	/// <summary>Shown instead of a cost of zero. Read from the Strings table.</summary>
	public static string NAME_FREE
	{
		get { return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("NAME_FREE"); }
	}

	/// <summary>Format of the remaining-join-count label; {0} is the count. Read from the Strings table.</summary>
	public static string STR_PROCESS_REMAIN_JOINCOUNT
	{
		get { return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_PROCESS_REMAIN_JOINCOUNT"); }
	}
}
