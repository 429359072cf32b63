using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One guide quest row.
/// </summary>
public class AchievementGuideInfo
{
	public enum eActionType
	{
		PLAY_COUNT,
		OBTAIN_COUNT,
		KILL_MONSTER_COUNT,
		CLEAR_COUNT,
		MANUAL_SKILL_USAGE_COUNT,
		CLEAR_INFINITY,
		EQUIP_COUNT,
		ENCHANT_COUNT,
		UPGRADE_COUNT,
		CRAFT_COUNT,
		POLISHING_COUNT,
		SKILL_LEVEL_UP_COUNT,
	}

	public enum eConditionType
	{
		NONE,
		SKILLARMOR,
		WEAPON_AND_ARMOR,
		MONSTER_ALL,
		BOSS_MONSTER,
		YELLOW_STAR,
		RAINBOW_STAR,
		NORMAL_STAGE,
		BOSS_STAGE,
		ATTRIBUTE_SKILL,
		ACTIVE_SKILL_OF_SKILLARMOR,
		GOLD,
		EXP,
		KEY,
		CERTAIN_STAGE,
		ACCESSORY,
		EPIC_JEWEL,
		GEM,
		ALL_JEWEL,
		NORMAL_JEWEL,
		SKILL_OF_SKILLARMOR,
	}

	public enum eContentsType
	{
		DAILY_RAID_ALL,
		ADVENTURE,
		NONE,
		ARENA_ALL,
		HERO_HOUSE,
		INFINITY_TOWER,
		DEFENCE,
		SMITHY_EPICSWORD_ALL,
		SMITHY_EPICSWORD_1,
		SMITHY_EPICSWORD_2,
		SMITHY_EPICSWORD_3,
		ARENA_RANKING_MATCH,
		ARENA_FREE_MATCH,
	}

	public enum eGradeType
	{
		NONE,
		S,
		SS,
		SSS,
		MAX,
		NO_MATTER,
	}

	public enum eType
	{
		NORMAL,
		COMPLETE_QUEST,
		MAX,
	}

	public enum eMoveType
	{
	}

	public enum ePopupActiveType
	{
	}

}
