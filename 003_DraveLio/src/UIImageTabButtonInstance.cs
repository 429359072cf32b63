using UnityEngine;
using Common;

/// <summary>
/// A tab button drawn with an "on" and an "off" image. A click turns this tab on and its sibling
/// tabs off, then sends m_strEvent with this GameObject to m_gObjEventTarget; the receiver reads
/// m_nBtnIdx to know which tab was chosen.
/// </summary>
public class UIImageTabButtonInstance : MonoBehaviour
{
	public int			m_nBtnIdx			= 0;

	public GameObject	m_gObjOn			= null;
	public GameObject	m_gObjOff			= null;

	public GameObject	m_gObjEventTarget	= null;
	public string		m_strEvent			= string.Empty;

	public bool			m_bDefaultActive	= false;		// 시작할 때 켜진 상태로 둔다.
	public bool			m_bForceActive		= false;		// 켜진 상태로 고정한다.

	private bool		m_bActive			= false;
	private bool		m_bActiveSet		= false;		// 화면이 이미 상태를 정했는지.

	public bool Active
	{
		get { return m_bActive; }
		set
		{
			// A forced tab stays on whatever it is told.
			m_bActive = m_bForceActive ? true : value;
			m_bActiveSet = true;

			if (m_gObjOn != null)
				m_gObjOn.SetActive(m_bActive);
			if (m_gObjOff != null)
				m_gObjOff.SetActive(!m_bActive);
		}
	}

	/// <summary>
	/// Takes the default state unless the screen already set one.
	/// </summary>
	void Start()
	{
		if (!m_bActiveSet)
			Active = m_bDefaultActive;
	}

	/// <summary>
	/// Turns this tab on and every other tab under the same parent off.
	/// </summary>
	public void OnTabActive()
	{
		if (transform.parent != null)
		{
			UIImageTabButtonInstance[] arrTabs = transform.parent.GetComponentsInChildren<UIImageTabButtonInstance>(true);
			for (int i = 0; i < arrTabs.Length; ++i)
			{
				if (arrTabs[i] != this)
					arrTabs[i].Active = false;
			}
		}

		Active = true;
	}

	void OnClick()
	{
		OnTabActive();

		if (m_gObjEventTarget != null && !string.IsNullOrEmpty(m_strEvent))
		{
			m_gObjEventTarget.SendMessage(m_strEvent, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnDestroy()
	{
		Util.Del<GameObject>(ref m_gObjOn);
		Util.Del<GameObject>(ref m_gObjOff);
		Util.Del<GameObject>(ref m_gObjEventTarget);
	}
}
