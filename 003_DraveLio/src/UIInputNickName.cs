using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nickname input: shown with Open, confirmed by its OK button (or the back key), then the
/// close function runs.
/// </summary>
public class UIInputNickName : MonoBehaviour
{
	public UIInput m_cInput;
	public BaseDelegate.delegateFunc m_func;

	private bool m_bActive = false;

	public bool Active
	{
		get { return m_bActive; }
	}

	/// <summary>
	/// Shows the input; _bClear empties the text first.
	/// </summary>
	public void Open(bool _bClear = true)
	{
		m_bActive = true;
		gameObject.SetActive(true);
		if (_bClear && m_cInput != null)
			m_cInput.value = string.Empty;
	}

	/// <summary>
	/// Confirms the input as if OK had been pressed.
	/// </summary>
	public void OnAutoOkayInput()
	{
		m_bActive = false;
		gameObject.SetActive(false);
		if (m_func != null)
			m_func(m_cInput != null ? m_cInput.value : string.Empty);
	}
}
