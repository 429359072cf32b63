using UnityEngine;

/// <summary>
/// One category row of the week raid detail panel. Its category type picks which of its views
/// is shown: the boss attribute text, the boss skills, the default rewards or the boss rewards.
/// </summary>
public class UIDetailCategorySlot : MonoBehaviour
{
	public enum eDetailCategoryType
	{
		EDCT_NONE = -1,
		EDCT_BossAttribute,
		EDCT_BossSkill,
		EDCT_DefaultReward,
		EDCT_Reward,
	}

	[HideInInspector]
	public eDetailCategoryType m_eCategoryType = eDetailCategoryType.EDCT_NONE;

	public UIDetailDayInfo m_cDetailDayInfo;

	public UILabel m_lblCategoryTitle;
	public UITextType m_cTextType;
	public UIBossSkillType m_cBossSkillType;
	public UIDefaultRewardType m_cDefaultRewardType;
	public UIRewardType m_cRewardType;

	/// <summary>
	/// Only the view of the current category is left active.
	/// </summary>
	public void Refresh(WeekRaidInfo _cWeekRaidInfo, StageInfo _cStageInfo, MonsterInfo _cBossInfo)
	{
		m_cTextType.gameObject.SetActive(false);
		m_cBossSkillType.gameObject.SetActive(false);
		m_cDefaultRewardType.gameObject.SetActive(false);
		m_cRewardType.gameObject.SetActive(false);

		switch (m_eCategoryType)
		{
			case eDetailCategoryType.EDCT_BossAttribute:
				m_lblCategoryTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WEEK_RAID_BOSS_ATTRIBUTE");
				m_cTextType.SetSlot(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cWeekRaidInfo.m_strBossPatternDescKey));
				break;
			case eDetailCategoryType.EDCT_BossSkill:
				m_lblCategoryTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WEEK_RAID_BOSS_SKILL");
				m_cBossSkillType.SetSlot(_cBossInfo);
				break;
			case eDetailCategoryType.EDCT_DefaultReward:
				m_lblCategoryTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WEEK_RAID_DEFAULT_REWARD");
				m_cDefaultRewardType.SetSlot(_cBossInfo.m_nGameMoney, _cStageInfo.m_nAccExp, _cStageInfo.m_nCharExp, (int)_cStageInfo.m_eLvOfDifficulty);
				break;
			case eDetailCategoryType.EDCT_Reward:
				m_lblCategoryTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WEEK_RAID_REWARD");
				m_cRewardType.SetSlot(_cBossInfo.getRewardAllList());
				break;
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cDetailDayInfo);
		Common.Util.Del(ref m_lblCategoryTitle);
		Common.Util.Del(ref m_cTextType);
		Common.Util.Del(ref m_cBossSkillType);
		Common.Util.Del(ref m_cDefaultRewardType);
		Common.Util.Del(ref m_cRewardType);
	}
}
