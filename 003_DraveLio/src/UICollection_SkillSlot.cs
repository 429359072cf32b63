using UnityEngine;
using Common;

/// <summary>
/// One skill cell of the collection and soul armor popups: the skill's icon, name and level, or a
/// lock mark when the item has no skill for this cell.
/// </summary>
public class UICollection_SkillSlot : MonoBehaviour
{
	public UISprite		m_sprSkillIcon	= null;
	public UILabel		m_lblSkillName	= null;
	public UILabel		m_lblSkillLevel	= null;
	public GameObject	m_gObjLock		= null;


	public void SetSkillInfo(SkillInfo _cSkillInfo)
	{
		if (m_gObjLock != null)
			m_gObjLock.SetActive(false);

		if (m_sprSkillIcon != null)
		{
			m_sprSkillIcon.gameObject.SetActive(true);
			Util.SetAtlasImg(ref m_sprSkillIcon, _cSkillInfo.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), _cSkillInfo.getResPath(SkillInfo.IDX_RES_ICON_NAME), false);
		}

		if (m_lblSkillName != null)
			m_lblSkillName.text = _cSkillInfo.m_strName;

		if (m_lblSkillLevel != null)
			m_lblSkillLevel.text = string.Format("{0}/{1}", _cSkillInfo.m_shLevel, _cSkillInfo.m_shMaxLevel);
	}

	public void OnLock()
	{
		if (m_gObjLock != null)
			m_gObjLock.SetActive(true);

		if (m_sprSkillIcon != null)
			m_sprSkillIcon.gameObject.SetActive(false);

		if (m_lblSkillName != null)
			m_lblSkillName.text = string.Empty;

		if (m_lblSkillLevel != null)
			m_lblSkillLevel.text = string.Empty;
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprSkillIcon);
		Util.Del<UILabel>(ref m_lblSkillName);
		Util.Del<UILabel>(ref m_lblSkillLevel);
		Util.Del<GameObject>(ref m_gObjLock);
	}
}
