using UnityEngine;

/// <summary>
/// Slides a label that is wider than its clip so that the whole text is seen: after a wait the
/// label moves left until its end shows, then, by the tween style, stays (Once), starts over
/// (Loop) or moves back (PingPong).
/// </summary>
public class UISlideLabel : MonoBehaviour
{
	public enum eSlideType
	{
		/// <summary>Moves to the end of the text and stays there.</summary>
		MOVE_FIX,
		/// <summary>Moves the text out of the clip and brings it in again from the right.</summary>
		MOVE_THROUGH,
	}

	public UILabel m_lblMessage;
	public UIPanel m_cClipPanel;

	private UITweener.Style m_eStyle = UITweener.Style.Once;
	private float m_fMoveTime = 0.0f;
	private float m_fWaitTime = 0.0f;
	private float m_fElapsed = 0.0f;
	private bool m_bForward = true;
	private Vector3 m_vStartPos = Vector3.zero;
	private float m_fDistance = 0.0f;

	public void SetMessage(eSlideType _eSlideType, string _strMessage, float _fMoveTime, float _fWaitTime, UITweener.Style _eStyle)
	{
		m_eStyle = _eStyle;
		m_fMoveTime = Mathf.Max(0.01f, _fMoveTime);
		m_fWaitTime = Mathf.Max(0.0f, _fWaitTime);
		m_fElapsed = 0.0f;
		m_bForward = true;

		m_lblMessage.text = _strMessage;
		m_vStartPos = m_lblMessage.transform.localPosition;

		float fClipWidth = (m_cClipPanel != null) ? m_cClipPanel.width : 0.0f;
		float fTextWidth = m_lblMessage.printedSize.x;
		m_fDistance = (_eSlideType == eSlideType.MOVE_THROUGH) ? fTextWidth + fClipWidth : Mathf.Max(0.0f, fTextWidth - fClipWidth);
	}

	void Update()
	{
		if (m_fDistance <= 0.0f)
			return;

		m_fElapsed += Time.deltaTime;
		if (m_fElapsed < m_fWaitTime)
			return;

		float fFactor = Mathf.Clamp01((m_fElapsed - m_fWaitTime) / m_fMoveTime);
		float fOffset = m_bForward ? fFactor : 1.0f - fFactor;
		m_lblMessage.transform.localPosition = m_vStartPos - new Vector3(m_fDistance * fOffset, 0.0f, 0.0f);

		if (fFactor < 1.0f)
			return;

		switch (m_eStyle)
		{
			case UITweener.Style.Loop:
				m_fElapsed = 0.0f;
				break;
			case UITweener.Style.PingPong:
				m_bForward = !m_bForward;
				m_fElapsed = 0.0f;
				break;
			default:
				m_fDistance = 0.0f;
				break;
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblMessage);
		Common.Util.Del(ref m_cClipPanel);
	}
}
