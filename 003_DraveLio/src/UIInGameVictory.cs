using UnityEngine;

/// <summary>The victory title of the win panel; m_sprVictoryText is enabled while it shows.</summary>
public class UIInGameVictory : MonoBehaviour
{
	public UISprite m_sprVictoryText = null;
	public UITweener m_twVictory = null;

	public void Play()
	{
		if (m_sprVictoryText != null)
			m_sprVictoryText.enabled = true;
		if (m_twVictory != null)
		{
			m_twVictory.ResetToBeginning();
			m_twVictory.PlayForward();
		}
	}
}
