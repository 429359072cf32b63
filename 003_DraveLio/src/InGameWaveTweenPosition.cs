using System.Collections.Generic;

/// <summary>
/// The UI tweens that slide out while a wave changes and slide back when it starts.
/// TweenPlay(true) plays them forward (UI in), TweenPlay(false) backward (UI out).
/// </summary>
public class InGameWaveTweenPosition
{
	private List<UITweener> m_listTween = new List<UITweener>();

	public void AddTweenPos(UITweener _cTween)
	{
		if (_cTween != null && m_listTween.Contains(_cTween) == false)
			m_listTween.Add(_cTween);
	}

	public void TweenPlay(bool _bForward = true)
	{
		for (int i = 0; i < m_listTween.Count; ++i)
		{
			if (m_listTween[i] == null)
				continue;
			if (_bForward)
				m_listTween[i].PlayForward();
			else
				m_listTween[i].PlayReverse();
		}
	}
}
