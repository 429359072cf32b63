using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that sends its event (m_strEvent, with this button's object as the argument) to the
/// target object once per click, with its sound. While EventActive is false clicks do nothing.
/// </summary>
public class UIOneButtonInstance : MonoBehaviour
{
	public GameObject m_gObjEventTarget;
	public string m_strEvent = string.Empty;
	public int m_nBtnIndex = 0;

	public bool m_bUseAudioInstance = true;
	public string m_strButtonSoundKey = "SFX_UI_Button";

	/// <summary>
	/// When set, EventActive changes are ignored and the button stays as it is.
	/// </summary>
	public bool m_bSkipEventActive = false;

	private bool m_bEventActive = true;

	public bool EventActive
	{
		get { return m_bEventActive; }
		set
		{
			if (m_bSkipEventActive)
				return;
			m_bEventActive = value;
		}
	}

	/// <summary>
	/// NGUI's click message.
	/// </summary>
	void OnClick()
	{
		OnPressEvent();
	}

	/// <summary>
	/// Runs the button's event as if it had been clicked.
	/// </summary>
	public void OnPressEvent()
	{
		if (m_bEventActive == false || enabled == false)
			return;

		if (m_bUseAudioInstance && string.IsNullOrEmpty(m_strButtonSoundKey) == false && sAudioManager.getInstance() != null)
			sAudioManager.getInstance().EffectSoundPlay(m_strButtonSoundKey, true);

		if (m_gObjEventTarget != null && string.IsNullOrEmpty(m_strEvent) == false)
			m_gObjEventTarget.SendMessage(m_strEvent, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
