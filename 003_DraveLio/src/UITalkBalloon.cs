using UnityEngine;

/// <summary>
/// A speech balloon of the battle gauge. It shows a line of text, pops in with the gauge's talk
/// tween, and hides itself after its show time.
/// </summary>
public class UITalkBalloon : MonoBehaviour
{
	public UILabel m_lblText;
	public UISprite m_sprBalloon;
	public float m_fShowTime = 2.0f;
	public int m_nBalloonPadding = 30;

	private float m_fLeftTime = 0.0f;

	public void SetBalloonText(string _strText, TweenScale _cTweenScale)
	{
		gameObject.SetActive(true);
		m_lblText.text = _strText;
		// The balloon is stretched to the printed text.
		m_sprBalloon.width = (int)m_lblText.printedSize.x + m_nBalloonPadding;

		if (_cTweenScale != null)
		{
			_cTweenScale.ResetToBeginning();
			_cTweenScale.PlayForward();
		}

		m_fLeftTime = m_fShowTime;
	}

	void Update()
	{
		if (m_fLeftTime <= 0.0f)
			return;

		m_fLeftTime -= Time.deltaTime;
		if (m_fLeftTime <= 0.0f)
			gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblText);
		Common.Util.Del(ref m_sprBalloon);
	}
}
