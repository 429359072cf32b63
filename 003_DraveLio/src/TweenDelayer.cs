/*
 * Inserts a pause between repeats of the UITweener on the same GameObject. The tween's original
 * style is saved and replaced with Once, so each pass ends with the tween disabling itself.
 * OnFinishTween, registered as its finish callback, marks a pass as done; for PingPong this
 * happens only after the reverse pass. Update then counts m_Value seconds while the tween is
 * disabled and replays it. Settings come from the inspector through Awake or at run time through
 * SetEnv, and StopAction and StartAction halt and restart the cycle.
 */
using UnityEngine;

[RequireComponent(typeof(UITweener))]
public class TweenDelayer : MonoBehaviour
{
	public bool		m_EnableDelay = false;
	public float	m_Value = 0f;

	private float			m_fChecker = 0f;
	private bool			m_bRepeat = false;
	private bool			m_bPlayForward = true;
	/// <summary>
	/// Style the tween had before being forced to Once; it decides which replay path Update and
	/// OnFinishTween take.
	/// </summary>
	private UITweener.Style	m_cOriginStyle;

	private UITweener		m_cTarget;

	void Awake()
	{
		m_cTarget			= GetComponent<UITweener> ();
		m_cOriginStyle		= m_cTarget.style;
		m_cTarget.style		= UITweener.Style.Once;
		m_bPlayForward		= true;
		m_bRepeat			= false;
		m_fChecker			= 0;
		
		// A tween that was already Once has no repeat to delay, so the delayer turns itself off.
		if (UITweener.Style.Once == m_cOriginStyle)
		{
			m_EnableDelay = false;
		}

		if (false == m_EnableDelay)
			return;
		if (0 == m_Value)
			return;
		m_cTarget.SetOnFinished(OnFinishTween);
	}

	void OnEnable()
	{
		if (false == m_EnableDelay || null == m_cTarget)
			return;
		
		m_bPlayForward		= true;
		m_bRepeat			= true;
		m_fChecker			= 0;
		m_cTarget.enabled	= true;
		m_cTarget.tweenFactor = 0f;
		m_cTarget.PlayForward ();
	}

	void Update()
	{
		if (false == m_EnableDelay)
			return;
		if (UITweener.Style.Once == m_cOriginStyle)
			return;

		if (true == m_bRepeat)
		{
			if (false == m_cTarget.enabled)
			{
				// Example: with m_Value 2, the tween replays on the first frame on which more than
				// 2 seconds have added up since it stopped.
				if ((m_fChecker += Time.deltaTime) > m_Value)
				{
					if (UITweener.Style.Loop == m_cOriginStyle)
					{
						m_cTarget.tweenFactor = 0f;
						m_cTarget.PlayForward ();
					}
					else if (UITweener.Style.PingPong == m_cOriginStyle)
					{
						m_cTarget.PlayForward ();
						m_bPlayForward = true;
					}
					m_bRepeat	= false;
					m_fChecker	= 0;
				}
			}
		}
	}

	void OnFinishTween()
	{
		if (UITweener.Style.PingPong == m_cOriginStyle)
		{
			if (true == m_bPlayForward)
			{
				m_cTarget.PlayReverse();
				m_bPlayForward = !m_bPlayForward;
			}
			else
			{
				m_bRepeat = true;
			}
		}
		else
		{
			m_bRepeat = true;
		}
	}

	public void SetEnv(float _fDelayTime, bool _bEnableDelay = true)
	{
		if (null == m_cTarget)
		{
			m_cTarget = GetComponent<UITweener>();
		}
		// Once means the style was already saved by an earlier call, so the saved one is kept.
		if (UITweener.Style.Once != m_cTarget.style)
			m_cOriginStyle = m_cTarget.style;
		m_cTarget.style = UITweener.Style.Once;
		m_bPlayForward = true;
		m_bRepeat = false;
		m_fChecker = 0;
		if (UITweener.Style.Once == m_cOriginStyle)
		{
			m_EnableDelay = false;
		}
		
		// Returning here leaves m_Value and m_EnableDelay as they were, and no finish callback is
		// registered.
		if (false == _bEnableDelay || 0 == _fDelayTime)
			return;
		
		m_Value = _fDelayTime;
		m_EnableDelay = _bEnableDelay;
		
		m_cTarget.SetOnFinished(OnFinishTween);
	}

	public void StopAction()
	{
		if (false == m_EnableDelay || null == m_cTarget)
			return;
		this.enabled = false;
		m_cTarget.enabled = false;
	}

	public void StartAction()
	{
		if (false == m_EnableDelay || null == m_cTarget)
			return;
		m_bPlayForward			= true;
		m_bRepeat				= false;
		m_fChecker				= 0;
		m_cTarget.enabled		= true;
		m_cTarget.ResetToBeginning ();
		m_cTarget.PlayForward ();
		this.enabled			= true;
	}
}
