/*
 * Stores the SkillInfo handed over by UIHelperMemberSlot and shows a skill tooltip when the icon
 * is clicked. The tooltip shows the level, name and maximum level, using string table entry 171166
 * with yellow and green colour codes, plus the level-1 description.
 */
using UnityEngine;
using App.StaticHolders;

public class UIHelperSkill : MonoBehaviour {

	private SkillInfo			m_cSkillInfo			= null;

	public void SetSkillSlot(SkillInfo _cSkillInfo)
	{
		m_cSkillInfo		= _cSkillInfo;
	}

	void	OnClick()
	{
		if (m_cSkillInfo == null)
						return;

		// A missing skill or a UID of zero or less makes the click do nothing.
		if ( m_cSkillInfo.m_nUID <= 0 )
						return;

		string _strInGameSkillInfo = string.Format( StringTable.Get(171166),
		                                           NGUIText.EncodeColor( new Color( 1.0f, 1.0f, 0.0f, 1.0f ) ),
		                                           m_cSkillInfo.m_shLevel,
		                                           m_cSkillInfo.m_strName,
		                                           NGUIText.EncodeColor( new Color( 0.0f, 1.0f, 0.0f, 1.0f ) ),
		                                           m_cSkillInfo.m_shMaxLevel);

		GameTooltip.Show(eTooltipType.SKILL_GAIN_SKILLINFO,
		                 _strInGameSkillInfo,
		                 m_cSkillInfo.GetSkillDescription(1),
		                 this.transform.position);
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del<SkillInfo>( ref m_cSkillInfo );
	}
}
