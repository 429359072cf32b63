/*
 * Click target placed over a tutorial's highlighted control. SetEvent records the real control and
 * the message to forward, and SetParent arms the box. The first click after that runs the optional
 * delegate once, forwards the message to the real control and turns off the parent indicator's
 * spot.
 */
using UnityEngine;

public class TutorialEventBox : MonoBehaviour 
{
	public delegate void ProcessingExp();

    private GameObject				m_gObjParent;
    private GameObject				m_gObjEventSender;
    private string					m_strEventName;
	private TutorialInfo			m_cInfo;
    private bool					m_bAlreadyDone 	= false;
	public	ProcessingExp			m_dg = null;

    public void SetEvent(GameObject _gObjSender, string _strEventName)
    {
        m_gObjEventSender   = _gObjSender;
        m_strEventName      = _strEventName;

        // Copies the real control's BoxCollider size so this box covers the same area.
        BoxCollider cBox = m_gObjEventSender.GetComponent<BoxCollider>();
        if(cBox != null)
        {
            BoxCollider cBoxSelf = gameObject.GetComponent<BoxCollider>();
            if(cBoxSelf != null)
            {
                cBoxSelf.size = cBox.size;
            }
        }
    }

	public void SetInfo(TutorialInfo _cInfo)
	{
		m_cInfo = _cInfo;
	}

	public void SetParent(GameObject _gObjParent)
	{
		m_gObjParent = _gObjParent;
		m_bAlreadyDone = false;
	}

	public void SetTutorialEventBoxDelegate(ProcessingExp _func)
	{
		m_dg = null;
		m_dg = _func;
	}

    private void OnClick()
    {
        // Later clicks are ignored until SetParent rearms the box.
        if(m_bAlreadyDone)
            return;

		// 다른 처리를 해준다.
		if(null != m_dg) // 엔진 버그로 인해 Playframe가 밀릴시 Invoke 되지 않는 버그 예상
		{
			m_dg ();
			m_dg = null;
		}

		if (null != m_cInfo) 
		{
			// For the STORE tutorial's terminating step the message is not forwarded.
			if( m_cInfo.m_eIndex == TutorialInfo.eIndex.STORE && m_cInfo.m_eKind == TutorialInfo.eKind.TERMINATE)
			{
				// 없는 버튼을 찾아서 처리하다보니 발생하는 버그처리용.. Skip!!
			}
			else
			{
				if (m_gObjEventSender != null)
				    m_gObjEventSender.SendMessage(m_strEventName, m_gObjEventSender, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			if (m_gObjEventSender != null)
				m_gObjEventSender.SendMessage(m_strEventName, m_gObjEventSender, SendMessageOptions.DontRequireReceiver);
		}


		// 끌때 이펙트 끄기
		TutorialIndicator cTuto = Common.Util.GetComponentInGameObject<TutorialIndicator>(m_gObjParent);
		if(null != cTuto)
		{
			cTuto.SetSpotActive(false);
		}

        m_bAlreadyDone = true;
		m_gObjEventSender = null;
    }

	void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref m_gObjParent);
		Common.Util.Del<GameObject>(ref m_gObjEventSender);
		Common.Util.Del<string>(ref m_strEventName);
		Common.Util.Del<ProcessingExp>(ref m_dg);
	}
}
