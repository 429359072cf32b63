/*
 * Fills an upgrade panel for an item: a label with the skill level cap, a row of skill slots
 * collected from every grade the item has reached, and up to two skill slots for a gained item.
 * Init hides the panel and every slot, and SetUpGradeInfo calls it first. It then re-shows only
 * the slots it fills and moves them so one slot sits centred and two sit side by side.
 */
using System.Collections.Generic;
using App.StaticHolders;
using UnityEngine;


public class UIEnchant_AvatarUpGradeInfo : MonoBehaviour
{
	private static float SKILL_LEFT_X;

	private static float SKILL_RIGHT_X;

	public UILabel m_lblSkillLevelUP;

	public UIAvatarSkill_BaseSlot[] m_cLevelUpSkill;

	public UIAvatarSkill_BaseSlot[] m_cGetSkill;


	/// <summary>
	/// Hides the panel and all slots so that slots shown by an earlier call do not stay visible.
	/// </summary>
	public void Init()
	{
		base.gameObject.SetActive(false);
		for (int i = 0; i < this.m_cLevelUpSkill.Length; i++)
		{
			this.m_cLevelUpSkill[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < this.m_cGetSkill.Length; i++)
		{
			this.m_cGetSkill[i].gameObject.SetActive(false);
		}
	}

	public void SetUpGradeInfo(ItemBase _cItem)
	{
		this.Init();
		base.gameObject.SetActive(true);
		int num = 1;
		int num2 = 2;

		// The second item, found by _cItem.m_nGainItemUID, gives the level cap and the two skill
		// groups for the second row; its grade minus one selects the skill group UID.
		ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cItem.m_nGainItemUID);

		SkillGroupInfo item2 = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>(2, item.getSkillGroupUID((int)(item.m_eGrade - 1)));

		List<int> skillGroup = item2.getSkillGroup((byte)num);

		List<int> skillGroup2 = item2.getSkillGroup((byte)num2);

		this.m_lblSkillLevelUP.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(224703)), item.m_nSkillMaxLevel);
        int num3 = 0;
        // Index of the last filled level-up slot; it stays at -1 when no skill is found.
        int num4 = -1;
        SkillInfo item3;
		// Grade G covers indices 0 to G-1, and slots fill in order across all grades, so
		// m_cLevelUpSkill needs at least as many slots as skills found.
		for (;num3 < (int)_cItem.m_eGrade;num3++)
		{
			SkillGroupInfo item4 = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>(2, _cItem.getSkillGroupUID(num3));
			if (item4 != null)
			{
				List<int> skillGroup3 = item4.getSkillGroup(1);
                if ((skillGroup3 != null))
                {
                    for (int j = 0; j < skillGroup3.Count; j++)
                    {
                        item3 = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, skillGroup3[j]);
                        if(item3 != null)
                        {
                            num4++;
                            this.m_cLevelUpSkill[num4].gameObject.SetActive(true);
                            this.m_cLevelUpSkill[num4].SetSkillSlot(item3);
                            this.m_cLevelUpSkill[num4].m_shAvatarMaxSkillLv = (short)item.m_nSkillMaxLevel;
                        }
                   }
                }
			}
		}
		
		// With two skills, num4 ends at 1, so slot 0 moves to x -51 and slot 1 to x 51.
		if(num4 > 0)
		{
			this.m_cLevelUpSkill[num4 - 1].transform.localPosition = new Vector3(-51f,this.m_cLevelUpSkill[num4 - 1].transform.localPosition.y , 0f);
			this.m_cLevelUpSkill[num4].transform.localPosition = new Vector3(51f,this.m_cLevelUpSkill[num4].transform.localPosition.y , 0f);
		}
		else if (num4 == 0)
		{
			this.m_cLevelUpSkill[num4].transform.localPosition = new Vector3(0f, this.m_cLevelUpSkill[num4].transform.localPosition.y, 0f);
		}

		// A null group gives UID 0, which the checks below treat as no skill.
		int skillUID;
        if ((skillGroup != null))
        {
             skillUID = skillGroup[0];
        }
        else
        {
             skillUID = 0;
        }
		int skillUID2;
        if ((skillGroup2 != null))
        {
             skillUID2 = skillGroup2[0];
        }
        else
        {
             skillUID2 = 0;
        }

		if (skillUID != 0)
		{
			item3 = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, skillUID);
			if (item3 != null)
			{
				this.m_cGetSkill[num - 1].gameObject.SetActive(true);
				this.m_cGetSkill[num - 1].SetSkillSlot(item3);
				this.m_cGetSkill[num - 1].m_shAvatarMaxSkillLv = (short)item.m_nSkillMaxLevel;
			}
		}

		if (skillUID2 != 0)
		{
			item3 = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, skillUID2);
			if (item3 != null)
			{
				this.m_cGetSkill[num2 - 1].gameObject.SetActive(true);
				this.m_cGetSkill[num2 - 1].SetSkillSlot(item3);
			}
		}

		// With both skills, slot 1 sits on the left and slot 0 on the right; otherwise both are
		// centred.
		if (skillUID != 0 && skillUID2 != 0)
		{
			this.m_cGetSkill[num2 - 1].transform.localPosition = new Vector3(-51f, m_cGetSkill[num2 - 1].transform.localPosition.y, 0f);
			this.m_cGetSkill[num - 1].transform.localPosition = new Vector3(51f, m_cGetSkill[num - 1].transform.localPosition.y, 0f);
		}
		else
		{
			this.m_cGetSkill[num2 - 1].transform.localPosition = new Vector3(0f, m_cGetSkill[num2 - 1].transform.localPosition.y, 0f);
			this.m_cGetSkill[num - 1].transform.localPosition = new Vector3(0f, m_cGetSkill[num - 1].transform.localPosition.y, 0f);
		}
	}
}
