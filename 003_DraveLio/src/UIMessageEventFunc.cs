/*
 * On click, sends m_strEvent to the target with SendMessage. It passes the parameter array as a
 * single argument when that array is set, and this GameObject otherwise. A missing target, an
 * empty name or a missing receiver does nothing.
 */
using UnityEngine;
using Common;

public class UIMessageEventFunc : MonoBehaviour
{


	public GameObject m_gObjEventTarget = null;
	public string m_strEvent;
	public object[] m_objEventParameters = null;

	void OnClick()
	{
		if (null != m_gObjEventTarget)
		{
			if (!string.IsNullOrEmpty(m_strEvent))
			{
				if (null != m_objEventParameters)
				{
					m_gObjEventTarget.SendMessage(m_strEvent, m_objEventParameters, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					m_gObjEventTarget.SendMessage(m_strEvent, this.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

    public void OnDestroy()
    {
        Util.Del(ref m_gObjEventTarget);
    }

}
