using UnityEngine;
using Common;

/// <summary>
/// A popup button whose caption and click handler are set at run time. A click sends m_strEvent to
/// m_gObjEventTarget with the parameter given to SetEvent, or with this GameObject when there is none.
/// </summary>
public class UIButtonModifier : MonoBehaviour
{
	public UILabel		m_lblTitle			= null;

	private GameObject	m_gObjEventTarget	= null;
	private string		m_strEvent			= string.Empty;
	private object		m_objParameter		= null;

	public void SetTitle(string _strTitle)
	{
		if (m_lblTitle != null)
			m_lblTitle.text = _strTitle;
	}

	public void SetEvent(GameObject _gObjTarget, string _strEvent, object _objParameter)
	{
		m_gObjEventTarget	= _gObjTarget;
		m_strEvent			= _strEvent;
		m_objParameter		= _objParameter;
	}

	void OnClick()
	{
		if (m_gObjEventTarget == null || string.IsNullOrEmpty(m_strEvent))
			return;

		m_gObjEventTarget.SendMessage(m_strEvent, m_objParameter != null ? m_objParameter : gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblTitle);
		Util.Del<GameObject>(ref m_gObjEventTarget);
	}
}
