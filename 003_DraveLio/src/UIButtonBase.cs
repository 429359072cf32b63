using UnityEngine;
using Common;

/// <summary>
/// A button that reports its click to m_gObjEventTarget by sending m_strEvent with this
/// GameObject. The owner that loads the button sets the target.
/// </summary>
public class UIButtonBase : MonoBehaviour
{
	public GameObject	m_gObjEventTarget	= null;
	public string		m_strEvent			= "OnClickChapter";

	void OnClick()
	{
		if (m_gObjEventTarget != null && !string.IsNullOrEmpty(m_strEvent))
		{
			m_gObjEventTarget.SendMessage(m_strEvent, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnDestroy()
	{
		Util.Del<GameObject>(ref m_gObjEventTarget);
	}
}
