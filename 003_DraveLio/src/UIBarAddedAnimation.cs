using UnityEngine;

/// <summary>
/// An experience bar that fills from one ratio to another, running full once for every level
/// gained on the way and counting the level label up each time it wraps.
/// </summary>
public class UIBarAddedAnimation : MonoBehaviour
{
	public UISprite m_sprBar;
	public UILabel m_lblLevel;
	public float m_fSpeed = 1.0f;

	private int m_nLevel = 0;
	private int m_nLeftLevelUp = 0;
	private float m_fCurRatio = 0.0f;
	private float m_fEndRatio = 0.0f;
	private bool m_bPlaying = false;

	/// <summary>
	/// Ratios above 1 (the callers pass 100 for a full bar) are clamped to a full bar.
	/// </summary>
	public void SetBarAnimationValues(int _nLevel, int _nLevelUpCount, float _fStartRatio, float _fEndRatio)
	{
		m_nLevel = _nLevel;
		m_nLeftLevelUp = Mathf.Max(0, _nLevelUpCount);
		m_fCurRatio = Mathf.Clamp01(_fStartRatio);
		m_fEndRatio = Mathf.Clamp01(_fEndRatio);

		Refresh();
		m_bPlaying = (m_nLeftLevelUp > 0 || m_fCurRatio < m_fEndRatio);
	}

	void Update()
	{
		if (!m_bPlaying)
			return;

		float fTarget = (m_nLeftLevelUp > 0) ? 1.0f : m_fEndRatio;
		m_fCurRatio = Mathf.MoveTowards(m_fCurRatio, fTarget, m_fSpeed * Time.deltaTime);

		if (m_fCurRatio >= fTarget)
		{
			if (m_nLeftLevelUp > 0)
			{
				// A full bar wraps to empty at the next level.
				m_nLeftLevelUp--;
				m_nLevel++;
				m_fCurRatio = 0.0f;
			}
			else
			{
				m_bPlaying = false;
			}
		}

		Refresh();
	}

	private void Refresh()
	{
		m_sprBar.fillAmount = m_fCurRatio;
		if (m_lblLevel != null)
			m_lblLevel.text = string.Format("{0}", m_nLevel);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprBar);
		Common.Util.Del(ref m_lblLevel);
	}
}
