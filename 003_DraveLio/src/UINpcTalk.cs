using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The NPC dialogue window. Talk steps are queued with AddStepInfo and shown one at a time by
/// StartDialog; each touch (OnClickNext) moves to the next step. When the last step has been
/// shown the window closes and the finish event, if one is set, is called once.
/// </summary>
public class UINpcTalk : UIBaseInstance
{
	/// <summary>
	/// Which NPC speaks. ENT_GUIDE is the guide that leads the player to a menu.
	/// </summary>
	public enum eNpcType
	{
		ENT_NONE = 0,
		ENT_GUIDE,
	}

	/// <summary>
	/// One line of dialogue with the emotions shown on the NPC and on the player's side.
	/// </summary>
	public struct stTalk
	{
		public string m_strScript;
		public eEmotionType m_eNpcEmotion;
		public eEmotionType m_eMyEmotion;

		public stTalk(string _strScript, eEmotionType _eNpcEmotion, eEmotionType _eMyEmotion)
		{
			m_strScript = _strScript;
			m_eNpcEmotion = _eNpcEmotion;
			m_eMyEmotion = _eMyEmotion;
		}
	}

	/// <summary>
	/// One step of the dialogue: its line, and the events run when the step is shown and when the
	/// player leaves it.
	/// </summary>
	public struct stTalkStep
	{
		public stTalk m_sTalk;
		public BaseDelegate.delegateFunc m_dgStart;
		public BaseDelegate.delegateFunc m_dgEnd;

		public stTalkStep(stTalk _sTalk, BaseDelegate.delegateFunc _dgStart = null, BaseDelegate.delegateFunc _dgEnd = null)
		{
			m_sTalk = _sTalk;
			m_dgStart = _dgStart;
			m_dgEnd = _dgEnd;
		}
	}

	public UILabel m_lblNpcName;
	public UILabel m_lblScript;
	public UISprite m_sprEmotion;
	public Transform m_trNpc;
	public Transform m_trFace;
	public Transform m_trTouchArea;
	public Transform m_trEmoticon;

	private Queue<stTalkStep> m_queStep = new Queue<stTalkStep>();
	private bool m_bHasCurStep = false;
	private stTalkStep m_sCurStep;
	private BaseDelegate.delegateFunc m_dgFinish;

	public override void Open()
	{
		base.Open();
		InitDialog();
	}

	public override void Close()
	{
		InitDialog();
		base.Close();
	}

	/// <summary>
	/// Drops every queued step, the step on screen and the finish event.
	/// </summary>
	public void InitDialog()
	{
		m_queStep.Clear();
		m_bHasCurStep = false;
		m_dgFinish = null;
		if (m_lblScript != null)
			m_lblScript.text = string.Empty;
	}

	public void AddStepInfo(stTalkStep _sStep)
	{
		m_queStep.Enqueue(_sStep);
	}

	public void SetFinishEvent(BaseDelegate.delegateFunc _dgFinish)
	{
		m_dgFinish = _dgFinish;
	}

	/// <summary>
	/// Sets who speaks and starts the steps already queued.
	/// </summary>
	public void SetNpcEnv(eNpcType _eNpcType, string _strNpcName)
	{
		if (m_lblNpcName != null)
			m_lblNpcName.text = _strNpcName;

		StartDialog();
	}

	/// <summary>
	/// Sets who speaks, where the NPC, its face, its touch area and its emoticon stand, queues
	/// the given lines after any steps already queued, and starts the dialogue.
	/// </summary>
	public void SetNpcEnv(eNpcType _eNpcType, string _strNpcName, stTalk[] _sTalk, Vector3 _vPos, Vector3 _vFacePos, Vector3 _vNpcTouchArea, Vector3 _vEmoticonPos)
	{
		if (m_trNpc != null) m_trNpc.localPosition = _vPos;
		if (m_trFace != null) m_trFace.localPosition = _vFacePos;
		if (m_trTouchArea != null) m_trTouchArea.localPosition = _vNpcTouchArea;
		if (m_trEmoticon != null) m_trEmoticon.localPosition = _vEmoticonPos;

		if (_sTalk != null)
		{
			for (int i = 0; i < _sTalk.Length; ++i)
				AddStepInfo(new stTalkStep(_sTalk[i]));
		}

		SetNpcEnv(_eNpcType, _strNpcName);
	}

	/// <summary>
	/// Shows the first queued step, unless a step is already on screen.
	/// </summary>
	public void StartDialog()
	{
		if (m_bHasCurStep)
			return;

		ShowNextStep();
	}

	/// <summary>
	/// The touch handler: ends the step on screen and shows the next one.
	/// </summary>
	public void OnClickNext()
	{
		if (m_bHasCurStep)
		{
			m_bHasCurStep = false;
			if (m_sCurStep.m_dgEnd != null)
				m_sCurStep.m_dgEnd();
		}

		ShowNextStep();
	}

	/// <summary>
	/// Closes the window at once; the finish event is not called.
	/// </summary>
	public void ForceClose()
	{
		InitDialog();
		gameObject.SetActive(false);
	}

	private void ShowNextStep()
	{
		if (m_queStep.Count <= 0)
		{
			FinishDialog();
			return;
		}

		m_sCurStep = m_queStep.Dequeue();
		m_bHasCurStep = true;

		if (m_lblScript != null)
			m_lblScript.text = m_sCurStep.m_sTalk.m_strScript;

		if (m_sprEmotion != null)
		{
			m_sprEmotion.gameObject.SetActive(m_sCurStep.m_sTalk.m_eNpcEmotion != eEmotionType.NONE);
			if (m_sCurStep.m_sTalk.m_eNpcEmotion != eEmotionType.NONE)
				m_sprEmotion.spriteName = StringEnum.GetStringValue(m_sCurStep.m_sTalk.m_eNpcEmotion);
		}

		if (m_sCurStep.m_dgStart != null)
			m_sCurStep.m_dgStart();
	}

	private void FinishDialog()
	{
		BaseDelegate.delegateFunc dgFinish = m_dgFinish;
		InitDialog();
		gameObject.SetActive(false);

		if (dgFinish != null)
			dgFinish();
	}
}
