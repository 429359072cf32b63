using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives across scenes: keeps the server time (advancing with the local clock from the moment the
/// server sent it) and runs the delayed calls other objects hand it.
/// </summary>
public class DontDestroyInstance : SingletonTemplate<DontDestroyInstance>
{
	private DateTime m_dtServerTime = DateTime.MinValue;
	private DateTime m_dtReceivedAt = DateTime.MinValue;

	/// <summary>
	/// The server's time now: the value last set, plus the time passed since. DateTime.MinValue
	/// before the server has sent one.
	/// </summary>
	public DateTime ServerTime
	{
		get
		{
			if (m_dtServerTime == DateTime.MinValue)
				return DateTime.MinValue;
			return m_dtServerTime + (DateTime.Now - m_dtReceivedAt);
		}
		set
		{
			m_dtServerTime = value;
			m_dtReceivedAt = DateTime.Now;
		}
	}

	public void Init()
	{
		DontDestroyOnLoad(gameObject);
		StopAllCoroutines();
	}

	/// <summary>
	/// Calls the function after the delay (seconds).
	/// </summary>
	public void SetCommonCoroutine(BaseDelegate.delegateFunc _dgFunc, float _fDelay)
	{
		if (_dgFunc != null)
			StartCoroutine(CommonCoroutine(_dgFunc, _fDelay));
	}

	private IEnumerator CommonCoroutine(BaseDelegate.delegateFunc _dgFunc, float _fDelay)
	{
		if (_fDelay > 0f)
			yield return new WaitForSeconds(_fDelay);
		else
			yield return null;
		_dgFunc();
	}

	/// <summary>
	/// Calls the function once the scene loading has finished.
	/// </summary>
	public void SetWaitingLoadingCoroutine(BaseDelegate.delegateFunc _dgFunc)
	{
		if (_dgFunc != null)
			StartCoroutine(WaitingLoadingCoroutine(_dgFunc));
	}

	private IEnumerator WaitingLoadingCoroutine(BaseDelegate.delegateFunc _dgFunc)
	{
		yield return null;
		while (SceneManager.Instance != null && SceneManager.Instance.IsDone == false)
			yield return null;
		_dgFunc();
	}

	/// <summary>
	/// Stops the pending calls and forgets the server time (before a restart).
	/// </summary>
	public void Terminate()
	{
		StopAllCoroutines();
		m_dtServerTime = DateTime.MinValue;
		m_dtReceivedAt = DateTime.MinValue;
	}
}
