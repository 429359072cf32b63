using UnityEngine;

/// <summary>
/// One skill of the week raid boss: icon, name, level and description.
/// </summary>
public class UIBossSkillSlot : MonoBehaviour
{
	public UISprite m_sprSkillIcon;
	public UILabel m_lblSkillName;
	public UILabel m_lblSkillLevel;
	public UILabel m_lblSkillDesc;

	/// <summary>
	/// Returns false for a missing skill, leaving the slot for the next one.
	/// </summary>
	public bool SetSlot(SkillInfo _cSkillInfo, short _shLevel)
	{
		if (_cSkillInfo == null)
			return false;

		Common.Util.SetAtlasImg(ref m_sprSkillIcon, _cSkillInfo.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), _cSkillInfo.getResPath(SkillInfo.IDX_RES_ICON_NAME), false);
		m_lblSkillName.text = _cSkillInfo.m_strName;
		m_lblSkillLevel.text = string.Format("Lv.{0}", _shLevel);
		m_lblSkillDesc.text = _cSkillInfo.m_strDesc;
		return true;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprSkillIcon);
		Common.Util.Del(ref m_lblSkillName);
		Common.Util.Del(ref m_lblSkillLevel);
		Common.Util.Del(ref m_lblSkillDesc);
	}
}
