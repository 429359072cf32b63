using UnityEngine;

/// <summary>
/// The skill cut-in: the caster's portrait and skill name slide in for m_fShowTime seconds. A
/// new cut-in replaces the one on screen.
/// </summary>
public class SkillCutIn : MonoBehaviour
{
	public UISprite m_sprPortrait = null;
	public UILabel m_lblSkillName = null;
	public UITweener m_twSlide = null;
	public float m_fShowTime = 1.0f;
	private float m_fElapsed = -1f;

	public void StartSkillCutIn(CharacterBase _cCharInfo, SkillInfo _cSkillInfo = null)
	{
		gameObject.SetActive(true);
		if (m_sprPortrait != null && _cCharInfo != null)
			Common.Util.SetAtlasImg(ref m_sprPortrait, _cCharInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _cCharInfo.getResPath(ObjectStats.IDX_RES_ICON));
		if (m_lblSkillName != null)
			m_lblSkillName.text = _cSkillInfo != null ? _cSkillInfo.m_strName : string.Empty;
		if (m_twSlide != null)
		{
			m_twSlide.ResetToBeginning();
			m_twSlide.PlayForward();
		}
		m_fElapsed = 0f;
	}

	void Update()
	{
		if (m_fElapsed < 0f)
			return;
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed >= m_fShowTime)
		{
			m_fElapsed = -1f;
			gameObject.SetActive(false);
		}
	}
}
