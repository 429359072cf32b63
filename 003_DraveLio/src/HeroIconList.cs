using UnityEngine;

/// <summary>
/// The in-game list of hero portraits, one UIHeroIcon per formation slot. The slot index is the
/// actor's m_nUIIconIndex; indices outside the list are ignored.
/// </summary>
public class HeroIconList : MonoBehaviour
{
	public UIHeroIcon[] m_cHeroIcon = null;
	public GameObject m_gObj_FifthSlot = null;
	/// <summary>World position the dropped loot flies to.</summary>
	public Vector3 m_vRogueUIPos = Vector3.zero;

	private bool IsSlot(int _nIdx)
	{
		return m_cHeroIcon != null && _nIdx >= 0 && _nIdx < m_cHeroIcon.Length && m_cHeroIcon[_nIdx] != null;
	}

	/// <summary>Hides every slot until a hero is set on it.</summary>
	public void Init()
	{
		if (m_cHeroIcon == null)
			return;
		for (int i = 0; i < m_cHeroIcon.Length; ++i)
		{
			if (m_cHeroIcon[i] != null)
			{
				m_cHeroIcon[i].m_nFormation = i;
				m_cHeroIcon[i].SetActive(false);
			}
		}
	}

	public void SetHeroSprite(int _nIdx, ref InvenHeroInfo _cInven)
	{
		if (!IsSlot(_nIdx))
			return;
		m_cHeroIcon[_nIdx].SetActive(true);
		m_cHeroIcon[_nIdx].SetHeroSprite(ref _cInven);
		m_cHeroIcon[_nIdx].SetSoulAttributeSprite(ref _cInven);
	}

	public void SetHeroLevel(int _nIdx, int _nLevel)
	{
		if (IsSlot(_nIdx))
			m_cHeroIcon[_nIdx].SetLevel(_nLevel);
	}

	public void SetHeroHP(int _nIdx, float _fCurrentHP, float _fTotalHP)
	{
		if (IsSlot(_nIdx))
			m_cHeroIcon[_nIdx].SetHeroHP(_fCurrentHP, _fTotalHP);
	}

	/// <summary>Shows the buff a skill just used gives.</summary>
	public void SetSkillIcon(int _nIdx, SkillInfo _cSkillInfo)
	{
		if (IsSlot(_nIdx) && _cSkillInfo.m_cBuffInfo != null)
			m_cHeroIcon[_nIdx].AddDeBuffViewIcon(_cSkillInfo.m_cBuffInfo);
	}

	public void SetBuffIcon(int _nIdx, SkillInfo _cSkillInfo, bool _bAdd)
	{
		if (!IsSlot(_nIdx) || _cSkillInfo.m_cBuffInfo == null)
			return;
		if (_bAdd)
			m_cHeroIcon[_nIdx].AddBuffIcon(_cSkillInfo.m_cBuffInfo);
		else
			m_cHeroIcon[_nIdx].RemoveBuffIcon(_cSkillInfo.m_cBuffInfo);
	}

	public void SetDeBuffIcon(int _nIdx, SkillInfo _cSkillInfo, bool _bAdd)
	{
		if (!IsSlot(_nIdx) || _cSkillInfo.m_cBuffInfo == null)
			return;
		if (_bAdd)
			m_cHeroIcon[_nIdx].AddDeBuffIcon(_cSkillInfo.m_cBuffInfo);
		else
			m_cHeroIcon[_nIdx].RemoveDeBuffIcon(_cSkillInfo.m_cBuffInfo);
	}
}
