using UnityEngine;

/// <summary>
/// An enchant exp gauge: the exp bar, the exp text (after a prefix the caller gives, a title or
/// a colour code) and the enchant grade stars. A second bar shows exp about to be added.
/// </summary>
public class UIEnchant_ExpInfo : MonoBehaviour
{
	public UISprite m_sprExpBar;
	public UISprite m_sprExpBar_Delta;
	public UILabel m_lblExp;
	public UISprite[] m_sprGradeStars;

	public void Init()
	{
		m_sprExpBar.fillAmount = 0.0f;
		if (m_sprExpBar_Delta != null)
			m_sprExpBar_Delta.fillAmount = 0.0f;
		m_lblExp.text = string.Empty;
		SetGrade(0);
	}

	/// <summary>
	/// A need of 0 or less draws a full bar.
	/// </summary>
	public void SetExp(string _strPrefix, int _nCurExp, int _nNeedExp, int _nGrade)
	{
		m_sprExpBar.fillAmount = GetRatio(_nCurExp, _nNeedExp);
		if (m_sprExpBar_Delta != null)
			m_sprExpBar_Delta.fillAmount = 0.0f;
		m_lblExp.text = string.Format("{0}{1}/{2}", _strPrefix, _nCurExp, _nNeedExp);
		SetGrade(_nGrade);
	}

	/// <summary>
	/// The main bar shows the current exp, and the delta bar the exp after _nAddExp is added.
	/// </summary>
	public void SetExpDelta(string _strPrefix, int _nCurExp, int _nAddExp, int _nNeedExp)
	{
		m_sprExpBar.fillAmount = GetRatio(_nCurExp, _nNeedExp);
		if (m_sprExpBar_Delta != null)
			m_sprExpBar_Delta.fillAmount = GetRatio(_nCurExp + _nAddExp, _nNeedExp);
		m_lblExp.text = string.Format("{0}{1}/{2}", _strPrefix, _nCurExp + _nAddExp, _nNeedExp);
	}

	private float GetRatio(int _nExp, int _nNeedExp)
	{
		if (_nNeedExp <= 0)
			return 1.0f;
		return Mathf.Clamp01((float)_nExp / (float)_nNeedExp);
	}

	private void SetGrade(int _nGrade)
	{
		if (m_sprGradeStars == null)
			return;

		for (int i = 0; i < m_sprGradeStars.Length; ++i)
			m_sprGradeStars[i].gameObject.SetActive(i < _nGrade);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprExpBar);
		Common.Util.Del(ref m_sprExpBar_Delta);
		Common.Util.Del(ref m_lblExp);
		Common.Util.Del(ref m_sprGradeStars);
	}
}
