using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The team skill panel of the team screen: the icons of the combo skills the current formation
/// makes, and their count. A tap opens the combo skill popup with the list.
/// </summary>
public class UIFormationTeamSkill : MonoBehaviour
{
	public UISprite[]	m_arrSkillIcon	= null;
	public UILabel		m_lblSkillCount	= null;

	public List<SkillInfo> GetSkillList()
	{
		return UserInfo.getInstance().m_ComboSkillList;
	}

	public void RefreshInfo()
	{
		List<SkillInfo> listSkill = GetSkillList();
		int nCount = (listSkill != null) ? listSkill.Count : 0;

		if (m_lblSkillCount != null)
			m_lblSkillCount.text = nCount.ToString();

		if (m_arrSkillIcon == null)
			return;

		for (int i = 0; i < m_arrSkillIcon.Length; ++i)
		{
			bool bShow = i < nCount && listSkill[i] != null;
			m_arrSkillIcon[i].gameObject.SetActive(bShow);
			if (bShow)
				Util.SetAtlasImg(ref m_arrSkillIcon[i], listSkill[i].getResPath(SkillInfo.IDX_RES_ICON_ATLAS), listSkill[i].getResPath(SkillInfo.IDX_RES_ICON_NAME), false);
		}
	}

	void OnClick()
	{
		UITeamManage cTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if (cTeamManage != null && cTeamManage.m_cComboSkillPopup != null)
			cTeamManage.m_cComboSkillPopup.ShowPopup(GetSkillList());
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_arrSkillIcon);
		Util.Del<UILabel>(ref m_lblSkillCount);
	}
}
