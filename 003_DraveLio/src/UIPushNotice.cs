using UnityEngine;
using Common;

/// <summary>
/// The notice shown when push notifications are turned on or off: the on or off mark and the
/// message with the date. It hides itself after m_fShowTime seconds.
/// </summary>
public class UIPushNotice : MonoBehaviour
{
	public UILabel		m_lblMessage	= null;
	public GameObject	m_gObjOn		= null;
	public GameObject	m_gObjOff		= null;
	public float		m_fShowTime		= 2f;

	public void Init(bool _bOnOff, string _strMessage)
	{
		gameObject.SetActive(true);

		if (m_gObjOn != null)
			m_gObjOn.SetActive(_bOnOff);
		if (m_gObjOff != null)
			m_gObjOff.SetActive(!_bOnOff);

		m_lblMessage.text = _strMessage;

		CancelInvoke("Hide");
		Invoke("Hide", m_fShowTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblMessage);
		Util.Del<GameObject>(ref m_gObjOn);
		Util.Del<GameObject>(ref m_gObjOff);
	}
}
