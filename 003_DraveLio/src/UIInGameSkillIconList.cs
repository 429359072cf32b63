using UnityEngine;

/// <summary>
/// Skill buttons of one formation slot. m_cSkillButtons holds the equipment skill buttons in
/// skill index order; GetSkillButton returns the first one no skill took yet.
/// </summary>
public class UIInGameSkillIconList : MonoBehaviour
{
	public UISkillButton[] m_cSkillButtons = null;
	public UISprite m_sprProfile = null;
	public GameObject m_gObjRevivalUI = null;
	[HideInInspector]
	public int m_nFormation = 0;

	/// <summary>Shows the hero's portrait on the slot.</summary>
	public void SetProfile(ref CharacterBase _cCharInfo)
	{
		gameObject.SetActive(true);
		if (m_sprProfile != null)
		{
			Common.Util.SetAtlasImg(ref m_sprProfile, _cCharInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _cCharInfo.getResPath(ObjectStats.IDX_RES_ICON));
		}
	}

	public UISkillButton GetSkillButton()
	{
		for (int i = 0; i < m_cSkillButtons.Length; ++i)
		{
			if (m_cSkillButtons[i] != null && m_cSkillButtons[i].m_nSkillUID <= 0)
				return m_cSkillButtons[i];
		}
		return m_cSkillButtons[m_cSkillButtons.Length - 1];
	}

	public void SetDead(bool _bDead)
	{
		for (int i = 0; i < m_cSkillButtons.Length; ++i)
		{
			if (m_cSkillButtons[i] != null)
				m_cSkillButtons[i].SetDeadUI(m_nFormation, _bDead);
		}
		if (m_gObjRevivalUI != null && _bDead && ActorRevival.IsRevivalAble)
		{
			m_gObjRevivalUI.SetActive(true);
		}
	}

	public void RevivalUIDisable()
	{
		if (m_gObjRevivalUI != null)
			m_gObjRevivalUI.SetActive(false);
	}

	public void ButtonDisableAll()
	{
		for (int i = 0; i < m_cSkillButtons.Length; ++i)
		{
			if (m_cSkillButtons[i] != null)
				m_cSkillButtons[i].ButtonDisable();
		}
	}
}
