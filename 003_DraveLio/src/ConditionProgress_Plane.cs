using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar over an actor counting down a condition (a buff or debuff) from its duration.
/// </summary>
public class ConditionProgress_Plane : MonoBehaviour
{
	public UISprite m_sprGauge;

	private float m_fDuration = 0f;
	private float m_fElapsed = 0f;
	private bool m_bStart = false;

	public bool IsStart
	{
		get { return m_bStart; }
	}

	public void Init(ObjectActor _cActor)
	{
		HideCoolDownBar();
	}

	/// <summary>
	/// Starts a countdown of the duration (seconds).
	/// </summary>
	public void ProgressStart(float _fDuration)
	{
		m_fDuration = Mathf.Max(0f, _fDuration);
		m_fElapsed = 0f;
		m_bStart = m_fDuration > 0f;
		gameObject.SetActive(m_bStart);
		SetGauge(1f);
	}

	public void HideCoolDownBar()
	{
		m_bStart = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (m_bStart == false)
			return;

		m_fElapsed += Time.deltaTime * Time.timeScale;
		SetGauge(1f - m_fElapsed / m_fDuration);
		if (m_fElapsed >= m_fDuration)
			HideCoolDownBar();
	}

	private void SetGauge(float _fRate)
	{
		if (m_sprGauge != null)
			m_sprGauge.fillAmount = Mathf.Clamp01(_fRate);
	}
}
