/// <summary>
/// Enums for the game's UI and presentation: start events, tutorial link modes, per-class weapon
/// strings, bottom menu slots, animation clips, audio IDs and button sounds. Most of them use
/// implicit numbering, so inserting a member shifts the value of every member after it.
/// </summary>
public enum eAPPEAR_EVENT		//게임시작 동작 이벤트
{
	APPEAR = 0,
	END
}

public enum eACHIEVEMENT_TUTORIAL_LINK_TYPE
{
	NONE = 0,
	IMMEDIATELY, // 즉시 진행
	CHANGE_SCENE, // 씬을 넘어가며 튜토리얼 진행	
	CHANGE_FULL_UI, // 전체 인터페이스를 바꾸며 튜토리얼 진행
}

/// <summary>
/// Every member except UNKNOWN carries a StringValue. Several members share the same string, so a
/// lookup from string back to member cannot tell those members apart.
/// </summary>
public enum eBasicWeaponForAvatar
{
	UNKNOWN = 0,
	[StringValue( "811182055" )] KNIGHT,//전사
	[StringValue( "814182055" )] ROGUE,//도적
	[StringValue( "818182055" )] ARCHER,//궁수
	[StringValue( "816182055" )] WIZARD,//마법사
	[StringValue( "813182055" )] PRIEST,//사제
	[StringValue( "813182055" )] HOLY_KNIGHT,//성기사
	[StringValue( "813182055" )] NECROMENCER,//흑마법사
	[StringValue( "813182055" )] SHAMAN,//주술사
	[StringValue( "813182055" )] DRUID,//드루이드
	[StringValue( "813182055" )] DEATH_KNIGHT,    //사신
	[StringValue( "813182055" )] DRAGON,
	[StringValue( "813182055" )] GILGAMESH,
	[StringValue( "813182055" )] ALL,
}
public enum eBottomMenuItem
{
	BMI_NONE = 0,
	BMI_HERO_MANAGE,//용병관리
	BMI_SOUL_MANAGE,//문양관리
	BMI_JEWEL,//보석세공
	BMI_EQUIPMENT_BOOK,//장비도감
	BMI_ACHIEVEMENT,//업적
}


public enum eANIMATIONCLIP
{
	ERROR = -1,
	UNKNOWN = 0,
	Idle_001,
	Idle_002,
	Idle_003,
	Attack_001,
	Attack_002,
	Attack_003,
	Move,
	KnockBack,
	Dead,
	Dodge,
	Win,
	Skill_Attack_001,
	Skill_Attack_002,
	Skill_Attack_003,
	Skill_Attack_004,
	Skill_Attack_005,
	Skill_Attack_006,
	Att_Breath_001,
	Att_Swing_001,
	Mouse_Open,
	Mouse_Close,
	Mouse_Talk,
	Skill_Cast,
	Appear,
	Disappear,
	Laugh,
	Cry,
	Ready,
	Walk_Slip,
	Walk_Yawn,
	Walk_Doze,
	Walk_Coin,
	Walk_Broom,
	Walk_Butterfly,
	Walk_Free,
	Walk_Fire,
	Walk_Pray,
	Intro_Down,
	Room_Fishing_Rod,
	Room_Mine_Pick,
	ProgressAni_1,
	ProgressAni_2,
	Back_Jump_Knife,
	Front_Jump_Swing,
	Back_Jump_Arrow,
	Ice_Guard,
	Ice_Attck_001,
	Ice_Broken,
	Crash2_001,
	CastLoop,
	Skill_001,
	Skill_006,
	Gilgamesh_ActiveSkill_Ready,
	Gilgamesh_ActiveSkill_Loop,
	/// <summary>
	/// ERROR is -1 and UNKNOWN is 0, so this None is 55 and MAX is 56. MAX stays last only if new
	/// clips are added before it.
	/// </summary>
	None,
	MAX,
}
/// <summary>
/// The first member is set to 1, so no member has 0, and ES_CARD_SELECT_01 comes to 20.
/// </summary>
public enum eAudioDefine
{		
	ES_ARROW_ATTACK = 1,
	ES_ATTACK_BOSS,
	ES_DEATH_ARCHER,
	ES_DEATH_BOSS,
	ES_DEATH_KNIGHT,
	ES_DEATH_ORC,
	ES_DEATH_WIZARD,
	ES_DMG_BOSS,
	ES_METALHEAVYSLICEFLESH,
	ES_SKILL_ARCHER,
	ES_SKILL_WIZARD,
	ES_BGM_BATTLE,
	ES_BGM_SELECT,
	ES_BGM_STAGE,
	ES_BUTTON_DEFAULT,
	ES_BUTTON_INDECK,
	ES_BUTTON_OUTDECK,
	ES_BUTTON_START,
	ES_COIN_DROP,		
	ES_CARD_SELECT_01,
	
	/// <summary>
	/// This member jumps to 46, which leaves 21 to 45 unnamed; casting those ints gives values that
	/// match no member.
	/// </summary>
	ES_CARD_SELECT_27 = 46,		
}

public enum eButtonSoundType
{
	BS_DEFAULT,
	BS_OUTDECK,
	BS_INDECK,
	BS_START,
}
