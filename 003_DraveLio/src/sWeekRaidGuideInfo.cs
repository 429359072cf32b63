/*
 * Plain value struct holding one hero's guide data: three skill and level pairs matched by suffix
 * number, a description, and a set item with its grade.
 */
using UnityEngine;

public struct sWeekRaidGuideInfo
{
	public int m_nHero_UID;
	public int m_nHero_SkillUID_1;
	public int m_nHero_SkillLv_1;
	public int m_nHero_SkillUID_2;
	public int m_nHero_SkillLv_2;
	public int m_nHero_SkillUID_3;
	public int m_nHero_SkillLv_3;
	public string m_strHero_HeroDesc;
	public int m_nHero_RecommendSetItemUID;
	public int m_nHero_SetItemGrade;
}
