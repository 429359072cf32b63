using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One guide quest: what to do (content, action, condition, grade, values), its reward, the quests
/// before and after it, and the player's progress on it.
/// </summary>
public class AchievementGuideInfo
{
	public enum eType
	{
		NORMAL,
		COMPLETE_QUEST,
		MAX,
	}

	public enum eContentsType
	{
		NONE,
		ADVENTURE,
		ARENA_ALL,
		ARENA_FREE_MATCH,
		ARENA_RANKING_MATCH,
		DAILY_RAID_ALL,
		DEFENCE,
		HERO_HOUSE,
		INFINITY_TOWER,
		SMITHY_EPICSWORD_1,
		SMITHY_EPICSWORD_2,
		SMITHY_EPICSWORD_3,
		SMITHY_EPICSWORD_ALL,
	}

	public enum eActionType
	{
		CLEAR_COUNT,
		CLEAR_INFINITY,
		CRAFT_COUNT,
		ENCHANT_COUNT,
		EQUIP_COUNT,
		KILL_MONSTER_COUNT,
		MANUAL_SKILL_USAGE_COUNT,
		OBTAIN_COUNT,
		PLAY_COUNT,
		POLISHING_COUNT,
		SKILL_LEVEL_UP_COUNT,
		UPGRADE_COUNT,
	}

	public enum eConditionType
	{
		NONE,
		ACCESSORY,
		ACTIVE_SKILL_OF_SKILLARMOR,
		ALL_JEWEL,
		ATTRIBUTE_SKILL,
		BOSS_MONSTER,
		BOSS_STAGE,
		CERTAIN_STAGE,
		EPIC_JEWEL,
		EXP,
		GEM,
		GOLD,
		KEY,
		MONSTER_ALL,
		NORMAL_JEWEL,
		NORMAL_STAGE,
		RAINBOW_STAR,
		SKILLARMOR,
		SKILL_OF_SKILLARMOR,
		WEAPON_AND_ARMOR,
		YELLOW_STAR,
	}

	public enum eGradeType
	{
		NONE,
		NO_MATTER,
		S,
		SS,
		SSS,
		MAX,
	}

	public enum eMoveType
	{
		NONE,
	}

	public enum ePopupActiveType
	{
		NONE,
	}

	/// <summary>
	/// The player's progress: the count reached and the state.
	/// </summary>
	public class ConditionInfo
	{
		public int COUND = 0;
		/// <summary>The count that completes the condition.</summary>
		public int MAX_COUNT = 0;
		public AchieveGuide.eStatus STATUS = AchieveGuide.eStatus.NONE;
	}

	/// <summary>
	/// The answer to a reward request: the guides as they now stand and the reward given.
	/// </summary>
	public class RewardReceiveInfo
	{
		public List<AchieveGuide> achieveGuildeList = new List<AchieveGuide>();
		public int type;
		public int code;
		public int count;
	}

	public int UID;
	public eType TYPE;
	public eContentsType CONTENTS_TYPE;
	public eActionType ACTION_TYPE;
	public eConditionType CONDITION_TYPE;
	public eGradeType GRADE_TYPE;
	public eMoveType MOVE_TYPE;
	public ePopupActiveType POPUP_ACTIVE_TYPE;
	public int VALUE_1 = -1;
	public int VALUE_2 = -1;
	public int PREV_ACHIEVE_UID = -1;
	public int NEXT_ACHIEVE_UID = -1;
	public COMMONTYPE.eREWARDTYPE REWARD_TYPE;
	public int REWARD_CODE = -1;
	public int REWARD_COUNT = -1;
	public string TITLE = string.Empty;
	public string CONTENTS = string.Empty;
	public string STORY = string.Empty;

	public ConditionInfo CURRENT_CONDITION = new ConditionInfo();

	private AchievementGuideInfo m_cPrev = null;
	private AchievementGuideInfo m_cNext = null;

	public void SetLinkedInfo(AchievementGuideInfo _cPrev, AchievementGuideInfo _cNext)
	{
		m_cPrev = _cPrev;
		m_cNext = _cNext;
	}

	public AchievementGuideInfo GetPrevInfo()
	{
		return m_cPrev;
	}

	/// <summary>
	/// Whether the quest waits for its reward.
	/// </summary>
	public bool IsAbleToReceiveReward()
	{
		return CURRENT_CONDITION.STATUS == AchieveGuide.eStatus.AVAILABLE_REWARD;
	}
}
